/*
 * Gathers shared helpers for web pages: small string, date and hash utilities, a lookup of an
 * address from an outside service, a MIME type lookup, FTP directory creation, and a builder that
 * turns posted row text into SQL parameters. Most of the file loads and writes cargo records. Each
 * loader creates a new Pr, calls one of its parameter methods with a mode code and arguments,
 * passes pr.pname and pr.pvalue with the CARGO connection name to the one shared siud, and copies
 * the returned DataSet rows field by field into nested lists of string DTOs. The Draberex and kwes
 * sections follow one pattern: code "0" reads a summary table and a detail table, "1" is sent once
 * per posted item, "4" reads the items of one MAWB and "2" is sent for one MAWB. reDraberex,
 * reKwes, inputDraberex and inputKwes read values from HttpContext.Current.Session, so they must
 * run inside a request that has session state.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using System.IO;
using System.Net;
using System.Web.SessionState;
using System.Data.SqlClient;
using System.Text;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace IXROLIX.cs
{
    /// <summary>
    /// Mau and ConvertNgay are instance methods and need an object to be called on; every other
    /// method here is static and is called on the type.
    /// </summary>
    public class HamDungChung
    {
        /// <summary>
        /// Created once when the type initializes and used for every stored-procedure call below;
        /// because the field is static, all requests in the process go through this one instance.
        /// </summary>
        private static SIUD siud = new SIUD();
        /// <summary>
        /// These four names are public, static and not readonly, so any code that assigns one
        /// changes the value that every later call reads.
        /// </summary>
        public static string _connectionStringChamCong = "ChamCongConnectionString";
        /// <summary>
        /// Every siud call in this class passes this value as its first argument, so reassigning it
        /// redirects all Draberex, kwes and export reads and writes at once.
        /// </summary>
        public static string _connectionStringCARGO = "CARGOConnectionString";
        public static string _connectionStringVatTu = "VatTuConnectionString";
        public static string _connectionStringERP = "ERPConnectionString";
        /// <summary>
        /// ajaxGet and ajaxGet2 to ajaxGet7 are plain holders of one to seven string properties
        /// with no logic; a property left unset stays null.
        /// </summary>
        public class ajaxGet
        {
            public string get { get; set; }
        }
        /// <summary>
        /// Has no members; in this file only responseDataToTable derives from it, so a reference of
        /// this type exposes nothing until it is cast.
        /// </summary>
        public class responseData
        {
        }
        /// <summary>
        /// Adds the two string properties ttsbd and hc to the empty base.
        /// </summary>
        public class responseDataToTable : responseData
        {
            public string ttsbd { get; set; }
            public string hc { get; set; }
        }
        public class ajaxGet2
        {
            public string get1 { get; set; }
            public string get2 { get; set; }
        }
        public class ajaxGet3
        {
            public string get1 { get; set; }
            public string get2 { get; set; }
            public string get3 { get; set; }
        }
        public class ajaxGet4
        {
            public string get1 { get; set; }
            public string get2 { get; set; }
            public string get3 { get; set; }
            public string get4 { get; set; }
        }
        public class ajaxGet5
        {
            public string get1 { get; set; }
            public string get2 { get; set; }
            public string get3 { get; set; }
            public string get4 { get; set; }
            public string get5 { get; set; }
        }
        public class ajaxGet6
        {
            public string get1 { get; set; }
            public string get2 { get; set; }
            public string get3 { get; set; }
            public string get4 { get; set; }
            public string get5 { get; set; }
            public string get6 { get; set; }
        }
        public class ajaxGet7
        {
            public string get1 { get; set; }
            public string get2 { get; set; }
            public string get3 { get; set; }
            public string get4 { get; set; }
            public string get5 { get; set; }
            public string get6 { get; set; }
            public string get7 { get; set; }
        }

        /// <summary>
        /// Maps a status code string to a pair: index 0 holds a colour name and index 1 a
        /// Vietnamese label. Only "0", "1" and "2" are recognised; any other value, including null,
        /// returns the two empty strings rather than failing.
        /// </summary>
        public string[] Mau(string so)
        {
            // Both slots start as empty strings, and that is what an unrecognised code returns.
            string[] a = new string[] { "", "" };
            // The comparisons are exact string matches, so " 1" or "01" fall through to the empty
            // pair.
            if (so == "0") { a[0] = "yellow"; a[1] = "Chưa"; }
            else if (so == "1") { a[0] = "green"; a[1] = "Đã"; }
            else if (so == "2") { a[0] = "red"; a[1] = "Không"; }
            return a;
        }

        /// <summary>
        /// Downloads the reply from the URL held in the CheckIPServer app setting and returns the
        /// first dotted four-part number found in it. Any failure, such as a missing setting, a
        /// network error or a reply with no match, is swallowed and yields null, so callers must
        /// check for null.
        /// </summary>
        public static string getExternalIp()
        {
            try
            {
                string externalIP;
                // A new WebClient is created for each call, and the whole reply body is read into
                // memory before matching.
                externalIP = (new System.Net.WebClient()).DownloadString(System.Configuration.ConfigurationManager.AppSettings["CheckIPServer"]);
                // Each part may have one to three digits, so the number is found even inside a
                // longer page of text; when nothing matches, indexing [0] throws and the catch
                // below returns null.
                externalIP = (new System.Text.RegularExpressions.Regex(@"\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}")).Matches(externalIP)[0].ToString();
                return externalIP.Trim();
            }
            catch { return null; }
        }

        /// <summary>
        /// Returns the span from date1 to date2 as "&lt;hours&gt;h&lt;minutes&gt;p". Both strings
        /// must be "day/month/year hour:minute" with a space before the time, and seconds are never
        /// read. A date2 hour above 23 means that many hours past midnight into the next day, so
        /// "26:30" means 02:30 on the following day. Hours of 48 or more are still above 23 after
        /// subtracting 24, and the DateTime constructor then throws.
        /// </summary>
        public static string CalDate(string date1, string date2)
        {
            string time = "";
            // If either value is blank after trimming, the method returns the empty string without
            // parsing; a null argument throws on Trim instead, because nothing here catches it.
            if (date1.Trim() != "" && date2.Trim() != "")
            {
                // Split(' ')[1] throws IndexOutOfRangeException when a value has no space; day,
                // month and year are taken from parts 0, 1 and 2 in that order, and
                // Convert.ToInt32 throws on parts that are not numbers.
                string[] d1 = date1.Split(' ')[0].Split('/');
                string[] t1 = date1.Split(' ')[1].Split(':');
                string[] d2 = date2.Split(' ')[0].Split('/');
                string[] t2 = date2.Split(' ')[1].Split(':');
                // date1 gets no hour rollover, so 24:00 there makes the DateTime constructor throw
                // ArgumentOutOfRangeException, as does any impossible day, month or minute.
                DateTime datetime1 = new DateTime(Convert.ToInt32(d1[2]), Convert.ToInt32(d1[1]), Convert.ToInt32(d1[0]), Convert.ToInt32(t1[0]), Convert.ToInt32(t1[1]), 0);
                int hOfDate2 = 0;
                int days = 0;
                // Only date2 rolls over: "26:30" becomes hour 2 with days = 1, and AddDays below
                // moves the result to the next calendar day.
                if (Convert.ToInt32(t2[0]) > 23)
                {
                    hOfDate2 = Convert.ToInt32(t2[0]) - 24;
                    days = 1;
                }
                else
                {
                    hOfDate2 = Convert.ToInt32(t2[0]);
                }
                // Day, month and year come from date2's own date part, and AddDays crosses month
                // and year ends; the last day of a year at 24:10 becomes 00:10 on the first day of
                // the next year.
                DateTime datetime2 = new DateTime(Convert.ToInt32(d2[2]), Convert.ToInt32(d2[1]), Convert.ToInt32(d2[0]), hOfDate2, Convert.ToInt32(t2[1]), 0).AddDays(days);
                // The span is negative when date2 is earlier than date1.
                TimeSpan mm = datetime2 - datetime1;
                // The C# % operator keeps the sign of its left operand, so a negative span gives a
                // negative remainder; flipping it keeps the minutes positive while the hours part
                // below keeps the minus sign.
                double tt = mm.TotalMinutes % 60;
                if (tt < 0) { tt = tt * (-1); }
                // The hours are total minutes divided by 60, with the fraction cut off by
                // splitting the string at '.'. For example, 08:15 to 17:45 on one day is 570
                // minutes: 570/60 = 9.5 gives "9" and 570 % 60 = 30, so the result is "9h30p". A
                // span of exactly 540 minutes prints "9h0p", and a span of -90 minutes prints
                // "-1h30p".
                time = (mm.TotalMinutes / 60).ToString().Split('.')[0] + "h" + tt + "p";
            }
            // An empty result means at least one input was blank, not a zero span; a zero span
            // gives "0h0p".
            return time;
        }

        /// <summary>
        /// Swaps the first and third slash-separated parts, turning "day/month/year" into
        /// "year/month/day". Parts after the third are dropped, fewer than three parts throw
        /// IndexOutOfRangeException, and a time written after the year stays attached to the year
        /// part and moves to the front with it.
        /// </summary>
        public string ConvertNgay(string ngay)
        {
            string[] arr; string result = "";
            arr = ngay.Split('/');

            result = arr[2] + "/" + arr[1] + "/" + arr[0];
            return result;
        }

        /// <summary>
        /// Returns the 16-byte MD5 hash of the UTF-8 bytes of data, a one-way digest rather than a
        /// reversible transformation; a null string throws ArgumentNullException from GetBytes.
        /// </summary>
        public static byte[] encryptData(string data)
        {
            // A new hasher is created on every call, so the method keeps no state between calls.
            System.Security.Cryptography.MD5CryptoServiceProvider md5Hasher = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] hashedBytes;
            UTF8Encoding encoder = new UTF8Encoding();
            hashedBytes = md5Hasher.ComputeHash(encoder.GetBytes(data));
            return hashedBytes;
        }
        /// <summary>
        /// Formats that hash as 32 lowercase hexadecimal characters: BitConverter writes
        /// dash-separated pairs such as "0A-FF", which become "0aff" once the dashes are removed
        /// and the case is lowered.
        /// </summary>
        public static string md5(string data)
        {
            return BitConverter.ToString(encryptData(data)).Replace("-", "").ToLower();
        }

        /// <summary>
        /// Replaces "&lt;*&gt;" with "+" and "&lt;**&gt;" with "-", so "1&lt;*&gt;2&lt;**&gt;3"
        /// gives "1+2-3". The two replacements cannot interfere, because "&lt;**&gt;" does not
        /// contain "&lt;*&gt;"; a null argument throws NullReferenceException.
        /// </summary>
        public static string convertTxt(string data)
        {
            string a = data.Replace("<*>", "+").Replace("<**>", "-");
            return a;
        }

        #region draberex
        /// <summary>
        /// Result shape of reDraberex: se holds the rows of the first result table and dese those
        /// of the second, all copied as strings.
        /// </summary>
        public class draberex
        {
            /// <summary>
            /// Both lists are initialised, so a draberex built without them still reads as empty
            /// lists rather than null.
            /// </summary>
            public List<draberexSelect> se { get; set; } = new List<draberexSelect>();
            public List<draberexDetailSelect> dese { get; set; } = new List<draberexDetailSelect>();
        }
        /// <summary>
        /// Each property is the string form of one column of the detail table; a database NULL
        /// arrives as the empty string, because DBNull.ToString returns an empty string.
        /// </summary>
        public class draberexDetailSelect
        {
            public string id { get; set; }
            public string mawb { get; set; }
            public string modelno { get; set; }
            public string cipl { get; set; }
            public string hawb { get; set; }
            public string pallet { get; set; }
            public string palletid { get; set; }
            public string gw { get; set; }
            public string kichthuoc { get; set; }
            public string ngaynhap { get; set; }
            public string gionhap { get; set; }
        }
        /// <summary>
        /// Holds the string form of one row of the first table; compared with the detail rows it
        /// carries flight and remark columns instead of pallet and size columns.
        /// </summary>
        public class draberexSelect
        {
            public string mawb { get; set; }
            public string pcs { get; set; }
            public string gw { get; set; }
            public string flightno { get; set; }
            public string flightdate { get; set; }
            public string flighttime { get; set; }
            public string cutot { get; set; }
            public string cute { get; set; }
            public string fwd { get; set; }
            public string warehouse { get; set; }
            public string dest { get; set; }
            public string remark { get; set; }
        }
        /// <summary>
        /// Reads the session group, calls the procedure with code "0", and returns the summary and
        /// detail rows wrapped in a one-element list, or an empty list when the group is not
        /// allowed. The query runs and both tables are copied before the group check, even for
        /// users who get nothing back.
        /// </summary>
        public static List<draberex> reDraberex()
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            List<draberex> result = new List<draberex>();

            List<draberexSelect> se = new List<draberexSelect>();
            List<draberexDetailSelect> dese = new List<draberexDetailSelect>();

            // Throws NullReferenceException when there is no current HTTP context, no session or
            // no WUGroup value, so this can only be called during a request with session state.
            string wug = HttpContext.Current.Session["WUGroup"].ToString();

            pr.InputDraberexParameter("0", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            // The result must contain at least two tables, because both Tables[0] and Tables[1]
            // are indexed below; with fewer tables indexing throws.
            ds = siud.ScripSIUD(_connectionStringCARGO, "Web_S_Draberex_Input", "swp", pr.pname, pr.pvalue);
            // Columns are looked up by name, and a column missing from the table makes the row
            // indexer throw ArgumentException.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                se.Add(new draberexSelect
                {
                    mawb = ds.Tables[0].Rows[i]["MAWB"].ToString(),
                    pcs = ds.Tables[0].Rows[i]["PCS"].ToString(),
                    gw = ds.Tables[0].Rows[i]["GW"].ToString(),
                    flightno = ds.Tables[0].Rows[i]["FLIGHTNO"].ToString(),
                    flightdate = ds.Tables[0].Rows[i]["FLIGHTDATE"].ToString(),
                    flighttime = ds.Tables[0].Rows[i]["FLIGHTTIME"].ToString(),
                    cutot = ds.Tables[0].Rows[i]["CUTOT"].ToString(),
                    cute = ds.Tables[0].Rows[i]["CUTE"].ToString(),
                    fwd = ds.Tables[0].Rows[i]["FWD"].ToString(),
                    warehouse = ds.Tables[0].Rows[i]["WAREHOUSE"].ToString(),
                    dest = ds.Tables[0].Rows[i]["DEST"].ToString(),
                    remark = ds.Tables[0].Rows[i]["REMARK"].ToString(),
                });
            }

            // The second table supplies the detail rows; an empty table leaves dese empty rather
            // than null.
            for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
            {
                dese.Add(new draberexDetailSelect
                {
                    id = ds.Tables[1].Rows[i]["ID"].ToString(),
                    mawb = ds.Tables[1].Rows[i]["MAWB"].ToString(),
                    modelno = ds.Tables[1].Rows[i]["MODELNO"].ToString(),
                    cipl = ds.Tables[1].Rows[i]["CIPL"].ToString(),
                    hawb = ds.Tables[1].Rows[i]["HAWB"].ToString(),
                    pallet = ds.Tables[1].Rows[i]["PALLET"].ToString(),
                    palletid = ds.Tables[1].Rows[i]["PALLETID"].ToString(),
                    gw = ds.Tables[1].Rows[i]["GW"].ToString(),
                    kichthuoc = ds.Tables[1].Rows[i]["KICHTHUOC"].ToString(),
                    ngaynhap = ds.Tables[1].Rows[i]["NGAYNHAP"].ToString(),
                    gionhap = ds.Tables[1].Rows[i]["GIONHAP"].ToString(),
                });
            }

            // Only WUGroup values "10", "1" and "38" receive data, compared as exact strings;
            // reKwes also allows "37", so the two sections are gated differently.
            if (wug == "10" || wug == "1" || wug == "38")
            {
                // se and dese are the same list objects built above, not copies.
                result.Add(new draberex { se = se, dese = dese });
            }

            return result;
        }
        /// <summary>
        /// Body that inputDraberex accepts: a list of items, empty by default, so a post without
        /// items leads to no stored-procedure calls.
        /// </summary>
        public class dataInputDraberex
        {
            public List<itemInputDraberex> items { get; set; } = new List<itemInputDraberex>();
        }
        /// <summary>
        /// Not every property reaches the database. inputDraberex forwards model_no, cipl, pallet,
        /// mawb, hawb, hawb_des, the flight fields and remark, and ignores id, visible, user_input
        /// and time_input. returnPantoswMawb fills id but leaves hawb_des, visible, user_input and
        /// time_input null.
        /// </summary>
        public class itemInputDraberex
        {
            public string id { get; set; }
            public string model_no { get; set; }
            public string cipl { get; set; }
            public string pallet { get; set; }
            public string mawb { get; set; }
            public string hawb { get; set; }
            public string hawb_des { get; set; }
            public string flight_no { get; set; }
            public string flight_date { get; set; }
            public string flight_time { get; set; }
            public string flight_des { get; set; }
            public string visible { get; set; }
            public string user_input { get; set; }
            public string time_input { get; set; }
            public string remark { get; set; }
        }
        /// <summary>
        /// Sends each posted item to the procedure with code "1", one UpdateSIUD call per item in
        /// list order, tagging each with the session WebUID. It returns "Complete" once the loop
        /// ends, whatever the calls did; an exception on a later item propagates and leaves the
        /// earlier items already sent, since this method wraps the calls in no transaction.
        /// </summary>
        public static string inputDraberex(dataInputDraberex dataInputDraberex)
        {
            Pr pr = new Pr();
            // Read once before the loop, so a missing WebUID throws before any item is sent.
            string useridDraberex = HttpContext.Current.Session["WebUID"].ToString();

            // An empty items list skips the loop and still returns "Complete".
            foreach (itemInputDraberex o in dataInputDraberex.items)
            {
                // The one Pr is reused for every item; its pname and pvalue are read right after
                // each parameter call, so the parameter call and UpdateSIUD must stay paired in
                // this order.
                pr.InputDraberexParameter("1", "", o.model_no, o.cipl, o.pallet, o.mawb, o.hawb, o.hawb_des, o.flight_no, o.flight_date, o.flight_time, o.flight_des, "", useridDraberex, "", o.remark);
                siud.UpdateSIUD(_connectionStringCARGO, "Web_S_Draberex_Input", "", pr.pname, pr.pvalue);
            }
            return "Complete";
        }
        /// <summary>
        /// Reads the items stored for one MAWB with code "4" and always returns a list with exactly
        /// one dataInputDraberex, whose items list is empty when nothing matches.
        /// </summary>
        public static List<dataInputDraberex> returnPantoswMawb(string mawb)
        {
            Pr pr = new Pr();
            List<dataInputDraberex> result = new List<dataInputDraberex>();
            List<itemInputDraberex> items = new List<itemInputDraberex>();
            DataSet ds = new DataSet();
            // Only the mawb slot is filled, and the value is passed as given, so any leading or
            // trailing spaces are sent too.
            pr.InputDraberexParameter("4", "", "", "", "", mawb, "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(_connectionStringCARGO, "Web_S_Draberex_Input", "swp", pr.pname, pr.pvalue);
            // These rows are read with FLIGHTNO, FLIGHTDATE, FLIGHTTIME and FLIGHTDES columns,
            // which the code "0" detail mapping does not read; no column is read into hawb_des.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                items.Add(new itemInputDraberex
                {
                    id = ds.Tables[0].Rows[i]["ID"].ToString(),
                    model_no = ds.Tables[0].Rows[i]["MODELNO"].ToString(),
                    cipl = ds.Tables[0].Rows[i]["CIPL"].ToString(),
                    pallet = ds.Tables[0].Rows[i]["PALLET"].ToString(),
                    mawb = ds.Tables[0].Rows[i]["MAWB"].ToString(),
                    hawb = ds.Tables[0].Rows[i]["HAWB"].ToString(),
                    flight_no = ds.Tables[0].Rows[i]["FLIGHTNO"].ToString(),
                    flight_date = ds.Tables[0].Rows[i]["FLIGHTDATE"].ToString(),
                    flight_time = ds.Tables[0].Rows[i]["FLIGHTTIME"].ToString(),
                    flight_des = ds.Tables[0].Rows[i]["FLIGHTDES"].ToString(),
                    remark = ds.Tables[0].Rows[i]["REMARK"].ToString(),
                });
            }
            // Added even when no rows came back, so callers always get exactly one element to read
            // items from.
            result.Add(new dataInputDraberex { items = items });
            return result;
        }

        /// <summary>
        /// Sends code "2" with only the MAWB filled and returns "Complete" without checking any
        /// outcome; an exception from UpdateSIUD propagates to the caller.
        /// </summary>
        public static string updatePantoswMawb(string mawb)
        {
            Pr pr = new Pr();
            pr.InputDraberexParameter("2", "", "", "", "", mawb, "", "", "", "", "", "", "", "", "", "");
            siud.UpdateSIUD(_connectionStringCARGO, "Web_S_Draberex_Input", "", pr.pname, pr.pvalue);
            return "Complete";
        }
        #endregion

        #region kwes
        /// <summary>
        /// Result shape of reKwes, parallel to draberex: sekwe comes from the first result table
        /// and desekwe from the second.
        /// </summary>
        public class kwes
        {
            public List<kwesSelect> sekwe { get; set; } = new List<kwesSelect>();
            public List<kwesDetailSelect> desekwe { get; set; } = new List<kwesDetailSelect>();
        }
        /// <summary>
        /// Differs from draberexDetailSelect by carrying cnee, shipper and ctn instead of modelno
        /// and cipl; ctn is read from the column spelled "Ctn".
        /// </summary>
        public class kwesDetailSelect
        {
            public string id { get; set; }
            public string mawb { get; set; }
            public string cnee { get; set; }
            public string shipper { get; set; }
            public string hawb { get; set; }
            public string pallet { get; set; }
            public string ctn { get; set; }
            public string palletid { get; set; }
            public string gw { get; set; }
            public string kichthuoc { get; set; }
            public string ngaynhap { get; set; }
            public string gionhap { get; set; }
        }
        public class kwesSelect
        {
            public string mawb { get; set; }
            public string pcs { get; set; }
            public string gw { get; set; }
            public string flightno { get; set; }
            public string flightdate { get; set; }
            public string flighttime { get; set; }
            public string cutot { get; set; }
            public string cute { get; set; }
            public string fwd { get; set; }
            public string warehouse { get; set; }
            public string dest { get; set; }
            public string remark { get; set; }
        }
        /// <summary>
        /// Same flow as reDraberex against the Web_S_Quararia_Input procedure: the session group is
        /// read, code "0" is sent, the first two result tables are copied, and data is returned
        /// only to allowed groups.
        /// </summary>
        public static List<kwes> reKwes()
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            List<kwes> result = new List<kwes>();

            List<kwesSelect> sekwe = new List<kwesSelect>();
            List<kwesDetailSelect> desekwe = new List<kwesDetailSelect>();

            // As in reDraberex, a missing context, session or WUGroup throws before any query
            // runs.
            string wug = HttpContext.Current.Session["WUGroup"].ToString();

            pr.InputKwesParameter("0", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            // Two result tables are expected here too; both are indexed below.
            ds = siud.ScripSIUD(_connectionStringCARGO, "Web_S_Quararia_Input", "swp", pr.pname, pr.pvalue);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                sekwe.Add(new kwesSelect
                {
                    mawb = ds.Tables[0].Rows[i]["MAWB"].ToString(),
                    pcs = ds.Tables[0].Rows[i]["PCS"].ToString(),
                    gw = ds.Tables[0].Rows[i]["GW"].ToString(),
                    flightno = ds.Tables[0].Rows[i]["FLIGHTNO"].ToString(),
                    flightdate = ds.Tables[0].Rows[i]["FLIGHTDATE"].ToString(),
                    flighttime = ds.Tables[0].Rows[i]["FLIGHTTIME"].ToString(),
                    cutot = ds.Tables[0].Rows[i]["CUTOT"].ToString(),
                    cute = ds.Tables[0].Rows[i]["CUTE"].ToString(),
                    fwd = ds.Tables[0].Rows[i]["FWD"].ToString(),
                    warehouse = ds.Tables[0].Rows[i]["WAREHOUSE"].ToString(),
                    dest = ds.Tables[0].Rows[i]["DEST"].ToString(),
                    remark = ds.Tables[0].Rows[i]["REMARK"].ToString(),
                });
            }

            for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
            {
                desekwe.Add(new kwesDetailSelect
                {
                    id = ds.Tables[1].Rows[i]["ID"].ToString(),
                    mawb = ds.Tables[1].Rows[i]["MAWB"].ToString(),
                    cnee = ds.Tables[1].Rows[i]["CNEE"].ToString(),
                    shipper = ds.Tables[1].Rows[i]["SHIPPER"].ToString(),
                    hawb = ds.Tables[1].Rows[i]["HAWB"].ToString(),
                    pallet = ds.Tables[1].Rows[i]["PALLET"].ToString(),
                    ctn = ds.Tables[1].Rows[i]["Ctn"].ToString(),
                    palletid = ds.Tables[1].Rows[i]["PALLETID"].ToString(),
                    gw = ds.Tables[1].Rows[i]["GW"].ToString(),
                    kichthuoc = ds.Tables[1].Rows[i]["KICHTHUOC"].ToString(),
                    ngaynhap = ds.Tables[1].Rows[i]["NGAYNHAP"].ToString(),
                    gionhap = ds.Tables[1].Rows[i]["GIONHAP"].ToString(),
                });
            }

            // Groups "10", "1", "38" and "37" are allowed here; any other group gets an empty list
            // although the query has already run.
            if (wug == "10" || wug == "1" || wug == "38" || wug == "37")
            {
                result.Add(new kwes { sekwe = sekwe, desekwe = desekwe });
            }

            return result;
        }
        public class dataInputKwes
        {
            public List<itemInputKwes> items { get; set; } = new List<itemInputKwes>();
        }
        /// <summary>
        /// inputKwes forwards shipper, cnee, pallet, mawb, hawb, hawb_des, the flight fields,
        /// remark and ctn; id, visible, user_input and time_input are not sent.
        /// </summary>
        public class itemInputKwes
        {
            public string id { get; set; }
            public string cnee { get; set; }
            public string shipper { get; set; }
            public string pallet { get; set; }
            public string ctn { get; set; }
            public string mawb { get; set; }
            public string hawb { get; set; }
            public string hawb_des { get; set; }
            public string flight_no { get; set; }
            public string flight_date { get; set; }
            public string flight_time { get; set; }
            public string flight_des { get; set; }
            public string visible { get; set; }
            public string user_input { get; set; }
            public string time_input { get; set; }
            public string remark { get; set; }
        }
        /// <summary>
        /// Sends each item with code "1", one UpdateSIUD call per item, and returns "Complete"
        /// after the loop. The local useridDraberex holds the session WebUID here as well.
        /// </summary>
        public static string inputKwes(dataInputKwes dataInputKwes)
        {
            Pr pr = new Pr();
            string useridDraberex = HttpContext.Current.Session["WebUID"].ToString();

            // Items are sent in list order; an exception stops the loop with the earlier items
            // already sent.
            foreach (itemInputKwes o in dataInputKwes.items)
            {
                // Argument position matters: shipper goes before cnee, the reverse of their order
                // in itemInputKwes, and ctn is the last argument, after remark. Swapping any two
                // would send each value in the other's slot.
                pr.InputKwesParameter("1", "", o.shipper, o.cnee, o.pallet, o.mawb, o.hawb, o.hawb_des, o.flight_no, o.flight_date, o.flight_time, o.flight_des, "", useridDraberex, "", o.remark, o.ctn);
                siud.UpdateSIUD(_connectionStringCARGO, "Web_S_Quararia_Input", "", pr.pname, pr.pvalue);
            }
            return "Complete";
        }
        /// <summary>
        /// Reads the items of one MAWB with code "4" and always returns a one-element list; its
        /// items list is empty when nothing matches, and hawb_des, visible, user_input and
        /// time_input stay null.
        /// </summary>
        public static List<dataInputKwes> returnKweswMawb(string mawb)
        {
            Pr pr = new Pr();
            List<dataInputKwes> result = new List<dataInputKwes>();
            List<itemInputKwes> items = new List<itemInputKwes>();
            DataSet ds = new DataSet();
            pr.InputKwesParameter("4", "", "", "", "", mawb, "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(_connectionStringCARGO, "Web_S_Quararia_Input", "swp", pr.pname, pr.pvalue);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                items.Add(new itemInputKwes
                {
                    id = ds.Tables[0].Rows[i]["ID"].ToString(),
                    cnee = ds.Tables[0].Rows[i]["CNEE"].ToString(),
                    shipper = ds.Tables[0].Rows[i]["SHIPPER"].ToString(),
                    pallet = ds.Tables[0].Rows[i]["PALLET"].ToString(),
                    ctn = ds.Tables[0].Rows[i]["Ctn"].ToString(),
                    mawb = ds.Tables[0].Rows[i]["MAWB"].ToString(),
                    hawb = ds.Tables[0].Rows[i]["HAWB"].ToString(),
                    flight_no = ds.Tables[0].Rows[i]["FLIGHTNO"].ToString(),
                    flight_date = ds.Tables[0].Rows[i]["FLIGHTDATE"].ToString(),
                    flight_time = ds.Tables[0].Rows[i]["FLIGHTTIME"].ToString(),
                    flight_des = ds.Tables[0].Rows[i]["FLIGHTDES"].ToString(),
                    remark = ds.Tables[0].Rows[i]["REMARK"].ToString(),
                });
            }
            result.Add(new dataInputKwes { items = items });
            return result;
        }

        /// <summary>
        /// Sends code "2" for one MAWB to the kwes procedure and returns "Complete" without
        /// checking the outcome.
        /// </summary>
        public static string updateKweswMawb(string mawb)
        {
            Pr pr = new Pr();
            pr.InputKwesParameter("2", "", "", "", "", mawb, "", "", "", "", "", "", "", "", "", "", "");
            siud.UpdateSIUD(_connectionStringCARGO, "Web_S_Quararia_Input", "", pr.pname, pr.pvalue);
            return "Complete";
        }
        #endregion

        #region Export
        /// <summary>
        /// Groups export rows by stage; each list receives one result table of WEB_S_EXPORT, in the
        /// fixed order booking, pre-accept, accepted, loading on truck, trucking, airport and
        /// complete.
        /// </summary>
        public class export
        {
            public List<exportBooking> exportBooking { get; set; } = new List<exportBooking>();
            public List<exportPreAccept> exportPreAccept { get; set; } = new List<exportPreAccept>();
            public List<exportAccepted> exportAccepted { get; set; } = new List<exportAccepted>();
            public List<exportLoadingOnTruck> exportLoadingOnTruck { get; set; } = new List<exportLoadingOnTruck>();
            public List<exportTruckingToNBA> exportTruckingToNBA { get; set; } = new List<exportTruckingToNBA>();
            public List<exportAirPort> exportAirPort { get; set; } = new List<exportAirPort>();
            public List<exportComplete> exportComplete { get; set; } = new List<exportComplete>();
        }
        /// <summary>
        /// Booking rows carry ten properties, fewer than the other stages, with no destination,
        /// SLI, plate, export time or remark columns.
        /// </summary>
        public class exportBooking
        {
            public string mawb { get; set; }
            public string pcs { get; set; }
            public string gw { get; set; }
            public string flightNo { get; set; }
            public string flightDate { get; set; }
            public string flightTime { get; set; }
            public string cutot { get; set; }
            public string cute { get; set; }
            public string fwd { get; set; }
            public string warehouse { get; set; }
        }
        /// <summary>
        /// exportPreAccept and the five stage classes after it declare the same seventeen string
        /// properties, so a change to one usually has to be repeated in all six, together with the
        /// matching block in reExport.
        /// </summary>
        public class exportPreAccept
        {
            public string mawb { get; set; }
            public string pcs { get; set; }
            public string gw { get; set; }
            public string flightNo { get; set; }
            public string flightDate { get; set; }
            public string flightTime { get; set; }
            public string dest { get; set; }
            public string sliDate { get; set; }
            public string sliTime { get; set; }
            public string numberPlate { get; set; }
            public string exportDate { get; set; }
            public string exportTime { get; set; }
            public string fwd { get; set; }
            public string remark { get; set; }
            public string cutot { get; set; }
            public string cute { get; set; }
            public string warehouse { get; set; }
        }
        public class exportAccepted
        {
            public string mawb { get; set; }
            public string pcs { get; set; }
            public string gw { get; set; }
            public string flightNo { get; set; }
            public string flightDate { get; set; }
            public string flightTime { get; set; }
            public string dest { get; set; }
            public string sliDate { get; set; }
            public string sliTime { get; set; }
            public string numberPlate { get; set; }
            public string exportDate { get; set; }
            public string exportTime { get; set; }
            public string fwd { get; set; }
            public string remark { get; set; }
            public string cutot { get; set; }
            public string cute { get; set; }
            public string warehouse { get; set; }
        }
        public class exportLoadingOnTruck
        {
            public string mawb { get; set; }
            public string pcs { get; set; }
            public string gw { get; set; }
            public string flightNo { get; set; }
            public string flightDate { get; set; }
            public string flightTime { get; set; }
            public string dest { get; set; }
            public string sliDate { get; set; }
            public string sliTime { get; set; }
            public string numberPlate { get; set; }
            public string exportDate { get; set; }
            public string exportTime { get; set; }
            public string fwd { get; set; }
            public string remark { get; set; }
            public string cutot { get; set; }
            public string cute { get; set; }
            public string warehouse { get; set; }
        }
        public class exportTruckingToNBA
        {
            public string mawb { get; set; }
            public string pcs { get; set; }
            public string gw { get; set; }
            public string flightNo { get; set; }
            public string flightDate { get; set; }
            public string flightTime { get; set; }
            public string dest { get; set; }
            public string sliDate { get; set; }
            public string sliTime { get; set; }
            public string numberPlate { get; set; }
            public string exportDate { get; set; }
            public string exportTime { get; set; }
            public string fwd { get; set; }
            public string remark { get; set; }
            public string cutot { get; set; }
            public string cute { get; set; }
            public string warehouse { get; set; }
        }
        public class exportAirPort
        {
            public string mawb { get; set; }
            public string pcs { get; set; }
            public string gw { get; set; }
            public string flightNo { get; set; }
            public string flightDate { get; set; }
            public string flightTime { get; set; }
            public string dest { get; set; }
            public string sliDate { get; set; }
            public string sliTime { get; set; }
            public string numberPlate { get; set; }
            public string exportDate { get; set; }
            public string exportTime { get; set; }
            public string fwd { get; set; }
            public string remark { get; set; }
            public string cutot { get; set; }
            public string cute { get; set; }
            public string warehouse { get; set; }
        }
        public class exportComplete
        {
            public string mawb { get; set; }
            public string pcs { get; set; }
            public string gw { get; set; }
            public string flightNo { get; set; }
            public string flightDate { get; set; }
            public string flightTime { get; set; }
            public string dest { get; set; }
            public string sliDate { get; set; }
            public string sliTime { get; set; }
            public string numberPlate { get; set; }
            public string exportDate { get; set; }
            public string exportTime { get; set; }
            public string fwd { get; set; }
            public string remark { get; set; }
            public string cutot { get; set; }
            public string cute { get; set; }
            public string warehouse { get; set; }
        }
        /// <summary>
        /// Loads every export stage in one stored-procedure call with code "0" and maps result
        /// tables 0 to 6 onto the seven lists in order; the returned list always holds exactly one
        /// export. Unlike the Draberex and kwes loaders, it reads no session value and applies no
        /// group check.
        /// </summary>
        public static List<export> reExport()
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            List<export> result = new List<export>();
            List<exportBooking> b = new List<exportBooking>();
            List<exportPreAccept> pa = new List<exportPreAccept>();
            List<exportAccepted> a = new List<exportAccepted>();
            List<exportLoadingOnTruck> lot = new List<exportLoadingOnTruck>();
            List<exportTruckingToNBA> to = new List<exportTruckingToNBA>();
            List<exportAirPort> ap = new List<exportAirPort>();
            List<exportComplete> c = new List<exportComplete>();

            pr.exportParameter("0");
            // The DataSet must hold at least seven tables; if the procedure returns fewer,
            // indexing Tables[n] throws before any result is returned.
            ds = siud.ScripSIUD(_connectionStringCARGO, "WEB_S_EXPORT", "swp", pr.pname, pr.pvalue);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // flightTime is not read for bookings, so it stays null in every exportBooking.
                b.Add(new exportBooking
                {
                    mawb = ds.Tables[0].Rows[i]["mawb"].ToString(),
                    pcs = ds.Tables[0].Rows[i]["pcs"].ToString(),
                    gw = ds.Tables[0].Rows[i]["gw"].ToString(),
                    flightNo = ds.Tables[0].Rows[i]["flightNo"].ToString(),
                    flightDate = ds.Tables[0].Rows[i]["flightDate"].ToString(),
                    cutot = ds.Tables[0].Rows[i]["cutot"].ToString(),
                    cute = ds.Tables[0].Rows[i]["cute"].ToString(),
                    fwd = ds.Tables[0].Rows[i]["fwd"].ToString(),
                    warehouse = ds.Tables[0].Rows[i]["warehouse"].ToString()
                });
            }
            // Table 1 feeds the pre-accept list. The position of each table, not its content,
            // decides which stage a row lands in.
            for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
            {
                pa.Add(new exportPreAccept
                {
                    mawb = ds.Tables[1].Rows[i]["mawb"].ToString(),
                    pcs = ds.Tables[1].Rows[i]["pcs"].ToString(),
                    gw = ds.Tables[1].Rows[i]["gw"].ToString(),
                    flightNo = ds.Tables[1].Rows[i]["flightNo"].ToString(),
                    flightDate = ds.Tables[1].Rows[i]["flightDate"].ToString(),
                    flightTime = ds.Tables[1].Rows[i]["flightTime"].ToString(),
                    dest = ds.Tables[1].Rows[i]["dest"].ToString(),
                    sliDate = ds.Tables[1].Rows[i]["sliDate"].ToString(),
                    sliTime = ds.Tables[1].Rows[i]["sliTime"].ToString(),
                    numberPlate = ds.Tables[1].Rows[i]["numberPlate"].ToString(),
                    exportDate = ds.Tables[1].Rows[i]["exportDate"].ToString(),
                    exportTime = ds.Tables[1].Rows[i]["exportTime"].ToString(),
                    fwd = ds.Tables[1].Rows[i]["fwd"].ToString(),
                    remark = ds.Tables[1].Rows[i]["remark"].ToString(),
                    cutot = ds.Tables[1].Rows[i]["cutot"].ToString(),
                    cute = ds.Tables[1].Rows[i]["cute"].ToString(),
                    warehouse = ds.Tables[1].Rows[i]["warehouse"].ToString()
                });
            }
            // Table 2 holds accepted rows; tables 3 to 6 below follow with identical column names
            // for loading on truck, trucking, airport and complete.
            for (int i = 0; i < ds.Tables[2].Rows.Count; i++)
            {
                a.Add(new exportAccepted
                {
                    mawb = ds.Tables[2].Rows[i]["mawb"].ToString(),
                    pcs = ds.Tables[2].Rows[i]["pcs"].ToString(),
                    gw = ds.Tables[2].Rows[i]["gw"].ToString(),
                    flightNo = ds.Tables[2].Rows[i]["flightNo"].ToString(),
                    flightDate = ds.Tables[2].Rows[i]["flightDate"].ToString(),
                    flightTime = ds.Tables[2].Rows[i]["flightTime"].ToString(),
                    dest = ds.Tables[2].Rows[i]["dest"].ToString(),
                    sliDate = ds.Tables[2].Rows[i]["sliDate"].ToString(),
                    sliTime = ds.Tables[2].Rows[i]["sliTime"].ToString(),
                    numberPlate = ds.Tables[2].Rows[i]["numberPlate"].ToString(),
                    exportDate = ds.Tables[2].Rows[i]["exportDate"].ToString(),
                    exportTime = ds.Tables[2].Rows[i]["exportTime"].ToString(),
                    fwd = ds.Tables[2].Rows[i]["fwd"].ToString(),
                    remark = ds.Tables[2].Rows[i]["remark"].ToString(),
                    cutot = ds.Tables[2].Rows[i]["cutot"].ToString(),
                    cute = ds.Tables[2].Rows[i]["cute"].ToString(),
                    warehouse = ds.Tables[2].Rows[i]["warehouse"].ToString()
                });
            }
            for (int i = 0; i < ds.Tables[3].Rows.Count; i++)
            {
                lot.Add(new exportLoadingOnTruck
                {
                    mawb = ds.Tables[3].Rows[i]["mawb"].ToString(),
                    pcs = ds.Tables[3].Rows[i]["pcs"].ToString(),
                    gw = ds.Tables[3].Rows[i]["gw"].ToString(),
                    flightNo = ds.Tables[3].Rows[i]["flightNo"].ToString(),
                    flightDate = ds.Tables[3].Rows[i]["flightDate"].ToString(),
                    flightTime = ds.Tables[3].Rows[i]["flightTime"].ToString(),
                    dest = ds.Tables[3].Rows[i]["dest"].ToString(),
                    sliDate = ds.Tables[3].Rows[i]["sliDate"].ToString(),
                    sliTime = ds.Tables[3].Rows[i]["sliTime"].ToString(),
                    numberPlate = ds.Tables[3].Rows[i]["numberPlate"].ToString(),
                    exportDate = ds.Tables[3].Rows[i]["exportDate"].ToString(),
                    exportTime = ds.Tables[3].Rows[i]["exportTime"].ToString(),
                    fwd = ds.Tables[3].Rows[i]["fwd"].ToString(),
                    remark = ds.Tables[3].Rows[i]["remark"].ToString(),
                    cutot = ds.Tables[3].Rows[i]["cutot"].ToString(),
                    cute = ds.Tables[3].Rows[i]["cute"].ToString(),
                    warehouse = ds.Tables[3].Rows[i]["warehouse"].ToString()
                });
            }
            for (int i = 0; i < ds.Tables[4].Rows.Count; i++)
            {
                to.Add(new exportTruckingToNBA
                {
                    mawb = ds.Tables[4].Rows[i]["mawb"].ToString(),
                    pcs = ds.Tables[4].Rows[i]["pcs"].ToString(),
                    gw = ds.Tables[4].Rows[i]["gw"].ToString(),
                    flightNo = ds.Tables[4].Rows[i]["flightNo"].ToString(),
                    flightDate = ds.Tables[4].Rows[i]["flightDate"].ToString(),
                    flightTime = ds.Tables[4].Rows[i]["flightTime"].ToString(),
                    dest = ds.Tables[4].Rows[i]["dest"].ToString(),
                    sliDate = ds.Tables[4].Rows[i]["sliDate"].ToString(),
                    sliTime = ds.Tables[4].Rows[i]["sliTime"].ToString(),
                    numberPlate = ds.Tables[4].Rows[i]["numberPlate"].ToString(),
                    exportDate = ds.Tables[4].Rows[i]["exportDate"].ToString(),
                    exportTime = ds.Tables[4].Rows[i]["exportTime"].ToString(),
                    fwd = ds.Tables[4].Rows[i]["fwd"].ToString(),
                    remark = ds.Tables[4].Rows[i]["remark"].ToString(),
                    cutot = ds.Tables[4].Rows[i]["cutot"].ToString(),
                    cute = ds.Tables[4].Rows[i]["cute"].ToString(),
                    warehouse = ds.Tables[4].Rows[i]["warehouse"].ToString()
                });
            }
            for (int i = 0; i < ds.Tables[5].Rows.Count; i++)
            {
                ap.Add(new exportAirPort
                {
                    mawb = ds.Tables[5].Rows[i]["mawb"].ToString(),
                    pcs = ds.Tables[5].Rows[i]["pcs"].ToString(),
                    gw = ds.Tables[5].Rows[i]["gw"].ToString(),
                    flightNo = ds.Tables[5].Rows[i]["flightNo"].ToString(),
                    flightDate = ds.Tables[5].Rows[i]["flightDate"].ToString(),
                    flightTime = ds.Tables[5].Rows[i]["flightTime"].ToString(),
                    dest = ds.Tables[5].Rows[i]["dest"].ToString(),
                    sliDate = ds.Tables[5].Rows[i]["sliDate"].ToString(),
                    sliTime = ds.Tables[5].Rows[i]["sliTime"].ToString(),
                    numberPlate = ds.Tables[5].Rows[i]["numberPlate"].ToString(),
                    exportDate = ds.Tables[5].Rows[i]["exportDate"].ToString(),
                    exportTime = ds.Tables[5].Rows[i]["exportTime"].ToString(),
                    fwd = ds.Tables[5].Rows[i]["fwd"].ToString(),
                    remark = ds.Tables[5].Rows[i]["remark"].ToString(),
                    cutot = ds.Tables[5].Rows[i]["cutot"].ToString(),
                    cute = ds.Tables[5].Rows[i]["cute"].ToString(),
                    warehouse = ds.Tables[5].Rows[i]["warehouse"].ToString()
                });
            }
            for (int i = 0; i < ds.Tables[6].Rows.Count; i++)
            {
                c.Add(new exportComplete
                {
                    mawb = ds.Tables[6].Rows[i]["mawb"].ToString(),
                    pcs = ds.Tables[6].Rows[i]["pcs"].ToString(),
                    gw = ds.Tables[6].Rows[i]["gw"].ToString(),
                    flightNo = ds.Tables[6].Rows[i]["flightNo"].ToString(),
                    flightDate = ds.Tables[6].Rows[i]["flightDate"].ToString(),
                    flightTime = ds.Tables[6].Rows[i]["flightTime"].ToString(),
                    dest = ds.Tables[6].Rows[i]["dest"].ToString(),
                    sliDate = ds.Tables[6].Rows[i]["sliDate"].ToString(),
                    sliTime = ds.Tables[6].Rows[i]["sliTime"].ToString(),
                    numberPlate = ds.Tables[6].Rows[i]["numberPlate"].ToString(),
                    exportDate = ds.Tables[6].Rows[i]["exportDate"].ToString(),
                    exportTime = ds.Tables[6].Rows[i]["exportTime"].ToString(),
                    fwd = ds.Tables[6].Rows[i]["fwd"].ToString(),
                    remark = ds.Tables[6].Rows[i]["remark"].ToString(),
                    cutot = ds.Tables[6].Rows[i]["cutot"].ToString(),
                    cute = ds.Tables[6].Rows[i]["cute"].ToString(),
                    warehouse = ds.Tables[6].Rows[i]["warehouse"].ToString()
                });
            }

            // All seven lists go into one export object; an empty table leaves its list empty,
            // never null.
            result.Add(new export { exportBooking = b, exportPreAccept = pa, exportAccepted = a, exportLoadingOnTruck = lot, exportTruckingToNBA = to, exportAirPort = ap, exportComplete = c });

            return result;
        }
        #endregion

        #region Values
        /// <summary>Turns the rows that a page posts as ('a', 'b'), ('c', 'd') into a VALUES list of parameters on the command.</summary>
        public static string ValuesParameters(SqlCommand command, string rows)
        {
            // Collects one parenthesised group of parameter names per matched row.
            List<string> values = new List<string>();
            // A row matches only as a parenthesised, comma-separated list of single-quoted values,
            // with any quote inside a value written doubled. Text between rows is skipped, and so
            // is any row with an unquoted or empty value list; "(1, 'a')" therefore adds nothing.
            foreach (Match row in Regex.Matches(rows, @"\((\s*'(?:[^']|'')*'\s*(?:,\s*'(?:[^']|'')*'\s*)*)\)"))
            {
                // Parameter names for this one row, in the order its values appear.
                List<string> names = new List<string>();
                // Pulls each quoted value out of the row, keeping doubled quotes for the unescape
                // below.
                foreach (Match value in Regex.Matches(row.Groups[1].Value, @"'((?:[^']|'')*)'"))
                {
                    // Names come from the command's current parameter count, so they stay unique
                    // across rows and across repeated calls on the same command. For "('a', 'b'),
                    // ('c', 'd')" on a command with no parameters, the names are @v0, @v1, @v2 and
                    // @v3.
                    names.Add("@v" + command.Parameters.Count);
                    // A doubled quote becomes one, so 'it''s' is stored as it's; the value travels
                    // as a parameter value, not as part of the command text.
                    command.Parameters.AddWithValue(names[names.Count - 1], value.Groups[1].Value.Replace("''", "'"));
                }
                // Wraps this row's names in parentheses, such as "(@v0, @v1)"; rows keep the order
                // they had in the posted text.
                values.Add("(" + string.Join(", ", names) + ")");
            }
            // The example above returns "(@v0, @v1), (@v2, @v3)"; input with no matching row
            // returns the empty string and adds no parameters.
            return string.Join(", ", values);
        }
        #endregion

        #region MimeType
        /// <summary>
        /// Looks up a MIME type from MimeTypeMap using the text after the last dot, so
        /// "report.final.pdf" is looked up as "pdf"; a name with no dot is passed whole, and a null
        /// name throws.
        /// </summary>
        public static string GetMimeType(string fileName)
        {
            string result = "";

            // Split keeps empty parts, so a name ending in a dot yields an empty extension.
            string[] parts = fileName.Split('.');
            if (parts.Length > 0)
            {
                result = MimeTypes.MimeTypeMap.GetMimeType(parts[parts.Length - 1]);
            }

            return result;
        }
        #endregion

        #region OneFTP
        /// <summary>
        /// Creates one directory on an FTP server by sending MKD to the URI formed from ftp +
        /// directory. It returns true on success and also when the server replies with status 550
        /// (ActionNotTakenFileUnavailable), so a caller cannot tell a new directory from that
        /// reply; other FTP failures return false.
        /// </summary>
        public static bool CreateFTPDirectory(string ftp, string directory, string user, string pass)
        {
            try
            {
                // The two strings are joined with no separator, so ftp must end with "/" or
                // directory must start with one. An invalid URI throws UriFormatException, and a
                // non-FTP scheme fails the cast; neither is caught here, so both reach the caller.
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new Uri(ftp + directory));
                request.Method = WebRequestMethods.Ftp.MakeDirectory;
                request.Credentials = new NetworkCredential(user, pass);
                // Passive mode has the client open the data connection, binary mode sends bytes
                // unchanged, and KeepAlive false closes the control connection after this one
                // request.
                request.UsePassive = true;
                request.UseBinary = true;
                request.KeepAlive = false;
                // GetResponse sends the command and throws WebException when the server refuses
                // it; the catch below sorts these by status.
                FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                Stream ftpStream = response.GetResponseStream();
                // The response stream and the response are both closed before returning, so the
                // connection is released.
                ftpStream.Close();
                response.Close();

                return true;
            }
            catch (WebException ex)
            {
                // A WebException without a response, such as a failed name lookup or a refused
                // connection, gives null here and yields false.
                FtpWebResponse response = (FtpWebResponse)ex.Response;
                if (response == null)
                {
                    return false;
                }
                // Status 550 counts as success, every other FTP status is reported as false, and
                // the response is closed on both paths.
                if (response.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
                {
                    response.Close();
                    return true;
                }
                else
                {
                    response.Close();
                    return false;
                }
            }
        }
        #endregion
    }
}

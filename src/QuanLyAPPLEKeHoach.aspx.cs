/*
 * Page methods for a planning table kept through the stored procedure Web_s_phanphoiapple_kehoach.
 * Two reads map result rows into APPLEKeHoach objects, one write inserts or updates a list of
 * them, and one write deletes by ID. All four go through the shared static SIUD field: reads use
 * ScripSIUD and writes use UpdateSIUD. Each fills its parameters first with a 25-argument Pr call
 * whose first argument chooses the mode. The writes read the user ID from session, and the reads
 * do not check for a missing result table.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using System.Data;
using IXROLIX.cs;

namespace IXROLIX
{
    public partial class QuanLyAPPLEKeHoach : System.Web.UI.Page
    {
        /// <summary>
        /// Does nothing on load; the page's server work is in the static page methods.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Because this field is static, one instance is shared by all requests, and every page
        /// method in this class calls through it instead of creating its own.
        /// </summary>
        private static SIUD siud = new SIUD();

        /// <summary>
        /// Returns all rows for mode "0" with every other slot empty. Unlike the by-HAWB read, it
        /// also fills CTNTT and GWTT.
        /// </summary>
        [WebMethod]
        public static List<APPLEKeHoach> aPPLEKeHoaches(HamDungChung.ajaxGet ajaxGet)
        {
            List<APPLEKeHoach> cnl = new List<APPLEKeHoach>();
            DataSet ds = new DataSet();
            Pr pr = new Pr();
            pr.APPLE_KeHoach_Parameter("0", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_phanphoiapple_kehoach", "swp", pr.pname, pr.pvalue);
            // No guard on the result: if the procedure returns no table, Tables[0] throws, while
            // zero rows give an empty list. DBNull values become "" and nothing is trimmed.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                cnl.Add(new APPLEKeHoach
                {
                    Id = ds.Tables[0].Rows[i]["Id"].ToString(),
                    HAWB = ds.Tables[0].Rows[i]["HAWB"].ToString(),
                    CONSIGNEE_NAME = ds.Tables[0].Rows[i]["CONSIGNEE_NAME"].ToString(),
                    Type = ds.Tables[0].Rows[i]["Type"].ToString(),
                    DN = ds.Tables[0].Rows[i]["DN"].ToString(),
                    ETD = ds.Tables[0].Rows[i]["ETD"].ToString(),
                    ETA = ds.Tables[0].Rows[i]["ETA"].ToString(),
                    PLT = ds.Tables[0].Rows[i]["PLT"].ToString(),
                    GW = ds.Tables[0].Rows[i]["GW"].ToString(),
                    CTN = ds.Tables[0].Rows[i]["CTN"].ToString(),
                    STATUS = ds.Tables[0].Rows[i]["STATUS"].ToString(),
                    DUE_FOR_CUSTOMS_CLEARANCE = ds.Tables[0].Rows[i]["DUE_FOR_CUSTOMS_CLEARANCE"].ToString(),
                    ACTUAL_CUSTOMS_CLEARANCE = ds.Tables[0].Rows[i]["ACTUAL_CUSTOMS_CLEARANCE"].ToString(),
                    ESTIMATE_WH_ARRIVAL_TIME = ds.Tables[0].Rows[i]["ESTIMATE_WH_ARRIVAL_TIME"].ToString(),
                    DEIVERY_TRUCK_PLATE = ds.Tables[0].Rows[i]["DEIVERY_TRUCK_PLATE"].ToString(),
                    DRIVER_NAME = ds.Tables[0].Rows[i]["DRIVER_NAME"].ToString(),
                    DRIVER_PHONE = ds.Tables[0].Rows[i]["DRIVER_PHONE"].ToString(),
                    CARGO_ASSISTANT_NAME = ds.Tables[0].Rows[i]["CARGO_ASSISTANT_NAME"].ToString(),
                    CARGO_ASSISTANT_PHONE = ds.Tables[0].Rows[i]["CARGO_ASSISTANT_PHONE"].ToString(),
                    CTNTT = ds.Tables[0].Rows[i]["CTNTT"].ToString(),
                    GWTT = ds.Tables[0].Rows[i]["GWTT"].ToString()
                });
            }
            return cnl;
        }

        /// <summary>
        /// Same mapping, filtered by the client value in the third slot, the slot
        /// insertKeHoachApple fills with HAWB. CTNTT, GWTT, iu, HIENTHI and the NGAY/NGUOI
        /// properties are not read here and come back null.
        /// </summary>
        [WebMethod]
        public static List<APPLEKeHoach> aPPLEKeHoachesbyhawb(HamDungChung.ajaxGet ajaxGet)
        {
            List<APPLEKeHoach> cnl = new List<APPLEKeHoach>();
            DataSet ds = new DataSet();
            Pr pr = new Pr();
            pr.APPLE_KeHoach_Parameter("1", "", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_phanphoiapple_kehoach", "swp", pr.pname, pr.pvalue);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                cnl.Add(new APPLEKeHoach
                {
                    Id = ds.Tables[0].Rows[i]["Id"].ToString(),
                    HAWB = ds.Tables[0].Rows[i]["HAWB"].ToString(),
                    CONSIGNEE_NAME = ds.Tables[0].Rows[i]["CONSIGNEE_NAME"].ToString(),
                    Type = ds.Tables[0].Rows[i]["Type"].ToString(),
                    DN = ds.Tables[0].Rows[i]["DN"].ToString(),
                    ETD = ds.Tables[0].Rows[i]["ETD"].ToString(),
                    ETA = ds.Tables[0].Rows[i]["ETA"].ToString(),
                    PLT = ds.Tables[0].Rows[i]["PLT"].ToString(),
                    GW = ds.Tables[0].Rows[i]["GW"].ToString(),
                    CTN = ds.Tables[0].Rows[i]["CTN"].ToString(),
                    STATUS = ds.Tables[0].Rows[i]["STATUS"].ToString(),
                    DUE_FOR_CUSTOMS_CLEARANCE = ds.Tables[0].Rows[i]["DUE_FOR_CUSTOMS_CLEARANCE"].ToString(),
                    ACTUAL_CUSTOMS_CLEARANCE = ds.Tables[0].Rows[i]["ACTUAL_CUSTOMS_CLEARANCE"].ToString(),
                    ESTIMATE_WH_ARRIVAL_TIME = ds.Tables[0].Rows[i]["ESTIMATE_WH_ARRIVAL_TIME"].ToString(),
                    DEIVERY_TRUCK_PLATE = ds.Tables[0].Rows[i]["DEIVERY_TRUCK_PLATE"].ToString(),
                    DRIVER_NAME = ds.Tables[0].Rows[i]["DRIVER_NAME"].ToString(),
                    DRIVER_PHONE = ds.Tables[0].Rows[i]["DRIVER_PHONE"].ToString(),
                    CARGO_ASSISTANT_NAME = ds.Tables[0].Rows[i]["CARGO_ASSISTANT_NAME"].ToString(),
                    CARGO_ASSISTANT_PHONE = ds.Tables[0].Rows[i]["CARGO_ASSISTANT_PHONE"].ToString()
                });
            }
            return cnl;
        }

        /// <summary>
        /// Saves each plan row in list order, one procedure call per row. An empty Id chooses mode
        /// "2"; any other Id chooses mode "3" and passes that Id. A null Id is not equal to "", so
        /// it also takes mode "3". An empty list writes nothing and still returns "ok". The
        /// attribute asks for a JSON reply.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string insertKeHoachApple(List<APPLEKeHoach> aPPLEKeHoach)
        {
            // Needs WebUID in session; if it is missing, ToString on null throws before any row is
            // written.
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            // One Pr serves every row, and each loop pass calls APPLE_KeHoach_Parameter again
            // before its write.
            Pr pr = new Pr();
            string a = "";
            foreach (APPLEKeHoach APPLEKeHoach in aPPLEKeHoach)
            {
                if (APPLEKeHoach.Id != "")
                {
                    a = "3";
                }
                else
                {
                    a = "2";
                }
                // Slots 21 and 22 are empty, and slots 23 and 25 both carry the user ID. The
                // client's HIENTHI, NGAYTAO, NGUOITAO, NGAYSUA, NGUOISUA, CTNTT and GWTT values
                // are not sent.
                pr.APPLE_KeHoach_Parameter(a,
                    APPLEKeHoach.Id,
                    APPLEKeHoach.HAWB,
                    APPLEKeHoach.CONSIGNEE_NAME,
                    APPLEKeHoach.Type,
                    APPLEKeHoach.DN,
                    APPLEKeHoach.ETD,
                    APPLEKeHoach.ETA,
                    APPLEKeHoach.PLT,
                    APPLEKeHoach.GW,
                    APPLEKeHoach.CTN,
                    APPLEKeHoach.STATUS,
                    APPLEKeHoach.DUE_FOR_CUSTOMS_CLEARANCE,
                    APPLEKeHoach.ACTUAL_CUSTOMS_CLEARANCE,
                    APPLEKeHoach.ESTIMATE_WH_ARRIVAL_TIME,
                    APPLEKeHoach.DEIVERY_TRUCK_PLATE,
                    APPLEKeHoach.DRIVER_NAME,
                    APPLEKeHoach.DRIVER_PHONE,
                    APPLEKeHoach.CARGO_ASSISTANT_NAME,
                    APPLEKeHoach.CARGO_ASSISTANT_PHONE,
                    "",
                    "",
                    userId,
                    "",
                    userId);
                siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_s_phanphoiapple_kehoach", "swp", pr.pname, pr.pvalue);
            }
            return "ok";
        }

        /// <summary>
        /// Runs mode "4" with the ID from ajaxGet.get in the second slot and the session user ID in
        /// the last slot; every other slot is empty. It needs WebUID in session and returns "ok"
        /// once UpdateSIUD returns.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string deleteKeHoachApple(HamDungChung.ajaxGet ajaxGet)
        {
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr();
            pr.APPLE_KeHoach_Parameter("4",
                    ajaxGet.get,
                    "",
                    "",
                    "",
                    "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "",
                    "",
                    "",
                    userId);
            siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_s_phanphoiapple_kehoach", "swp", pr.pname, pr.pvalue);
            return "ok";
        }

        /// <summary>
        /// Serves both as the read result and as the write input deserialized from the client's
        /// JSON list. Property names must therefore match the keys the script sends as well as the
        /// column names read above. Every value is a string, so dates and weights travel as text.
        /// </summary>
        public class APPLEKeHoach
        {
            public string iu { set; get; }
            public string Id { set; get; }
            public string HAWB { set; get; }
            public string CONSIGNEE_NAME { set; get; }
            public string Type { set; get; }
            public string DN { set; get; }
            public string ETD { set; get; }
            public string ETA { set; get; }
            public string PLT { set; get; }
            public string GW { set; get; }
            public string CTN { set; get; }
            public string STATUS { set; get; }
            public string DUE_FOR_CUSTOMS_CLEARANCE { set; get; }
            public string ACTUAL_CUSTOMS_CLEARANCE { set; get; }
            public string ESTIMATE_WH_ARRIVAL_TIME { set; get; }
            public string DEIVERY_TRUCK_PLATE { set; get; }
            public string DRIVER_NAME { set; get; }
            public string DRIVER_PHONE { set; get; }
            public string CARGO_ASSISTANT_NAME { set; get; }
            public string CARGO_ASSISTANT_PHONE { set; get; }
            public string HIENTHI { set; get; }
            public string NGAYTAO { set; get; }
            public string NGUOITAO { set; get; }
            public string NGAYSUA { set; get; }
            public string NGUOISUA { set; get; }
            public string CTNTT { set; get; }
            public string GWTT { set; get; }
        }
    }
}

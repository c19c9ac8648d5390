/*
 * Provides the JSON page methods behind a task board: loading tasks with their progress notes,
 * saving, completing and deleting tasks and notes, listing the entries a task can be assigned to,
 * and emailing a report of the tasks in a shift window. Every method calls one of three stored
 * procedures in the cargo database through the shared SIUD instance and passes a mode code as the
 * first value given to the parameter builder. Access hangs on the session: WUGroup must be "1",
 * and WebUID supplies the current user's id. The report reads two HTML templates from Email_Temp,
 * fills them from the tasks in the window and sends the result to the addresses that the email
 * list procedure returns.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.Data;
using Newtonsoft.Json;
using System.Net.Mail;
using System.Net;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;

namespace IXROLIX.CongViec
{
    public partial class BangTin : System.Web.UI.Page
    {
        #region Method PageLoad
        protected void Page_Load(object sender, EventArgs e)
        {

            string _webGroup = (string)Session["WUGroup"];
            string userid = (string)Session["WebUID"];
            // Sessions whose group is not "1", including those with no WUGroup at all, are sent to
            // the default page before the page renders.
            if (_webGroup != "1")
            {
                Response.Redirect("../Default.aspx");
            }
        }
        #endregion
        #region class 
        /// <summary>
        /// Task row sent to and from the client. Every field is text, so dates and the HoanThanh
        /// percentage travel as strings, exactly as the database returns them.
        /// </summary>
        public class CBangTin
        {
            public string Id { get; set; }
            public string HoanThanh { get; set; }
            public string UuTien { get; set; }
            public string BoPhan { get; set; }
            public string CaNhan { get; set; }
            public string CaNhanId { get; set; }
            public string NgayBatDau { get; set; }
            public string HanKetThuc { get; set; }
            public string SuaNoiDung { get; set; }
            public string PhanLoai { get; set; }
            public string NoiDung { get; set; }
            public string NguoiTao { get; set; }
            public string NguoiTaoId { get; set; }
            public string NgayTao { get; set; }
            public string NguoiSua { get; set; }
            public string NguoiSuaId { get; set; }
            public string NgaySua { get; set; }
        }
        /// <summary>
        /// Progress note tied to a task through BangTinId.
        /// </summary>
        public class CThucHien
        {
            public string Id { get; set; }
            public string BangTinId { get; set; }
            public string UserId { get; set; }
            public string FullName { get; set; }
            public string NoiDung { get; set; }
            public string NgayTao { get; set; }
            public string NgaySua { get; set; }
        }
        /// <summary>
        /// Result of LoadBangTin: tasks from the procedure's first result table and notes from its
        /// second.
        /// </summary>
        public class CBangTinThucHien
        {
            public List<CBangTin> listBangTin { get; set; }
            public List<CThucHien> listThucHien { get; set; }
        }
        #endregion class
        #region CongViec
        #region Method Load/IUD //  
        /// <summary>
        /// One instance shared by all requests; SIUD holds no fields, so concurrent calls share no
        /// state.
        /// </summary>
        private static IXROLIX.cs.SIUD siud = new cs.SIUD();
        #region BangTin
        //BangTin
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static CBangTinThucHien LoadBangTin(cs.HamDungChung.ajaxGet3 ajaxGet3)
        {
            // Throws NullReferenceException when the session has no WebUID, and this happens
            // before the group check below.
            string userid = HttpContext.Current.Session["WebUID"].ToString();
            IXROLIX.cs.Pr pr = new cs.Pr();
            DataSet ds = null;
            string _iu = "";
            CBangTinThucHien result = new CBangTinThucHien();

            // Mode "0" is used when get3 is "0" and mode "4" for any other value, and get3 is also
            // passed as the id. For example, get3 "0" sends mode "0" with id "0", while get3 "15"
            // sends mode "4" with id "15".
            _iu = "0";
            if (ajaxGet3.get3 != "0")
            {
                _iu = "4";
            }
            List<CBangTin> list = new List<CBangTin>();
            List<CThucHien> list1 = new List<CThucHien>();
            // Refused callers get two empty lists, not null.
            if ((string)HttpContext.Current.Session["WUGroup"] != "1") return new CBangTinThucHien { listBangTin = list, listThucHien = list1 };
            // get1, get2 and the user id fill the twelfth to fourteenth slots, after the text
            // fields that IUBangTin fills and that stay empty here.
            pr.CongViecBangTinParameter(_iu, ajaxGet3.get3, "", "", "", "", "", "", "", "", "", ajaxGet3.get1, ajaxGet3.get2, userid, "");
            ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_CongViec_BangTin", "swp", pr.pname, pr.pvalue);
            // ds is null when ScripSIUD caught a database error, and then both lists come back
            // empty.
            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        list.Add(new CBangTin
                        {
                            Id = ds.Tables[0].Rows[i]["Id"].ToString(),
                            HoanThanh = ds.Tables[0].Rows[i]["HoanThanh"].ToString(),
                            UuTien = ds.Tables[0].Rows[i]["UuTien"].ToString(),
                            BoPhan = ds.Tables[0].Rows[i]["BoPhan"].ToString(),
                            CaNhan = ds.Tables[0].Rows[i]["CaNhan"].ToString(),
                            CaNhanId = ds.Tables[0].Rows[i]["CaNhanId"].ToString(),
                            NgayBatDau = ds.Tables[0].Rows[i]["NgayBatDau"].ToString(),
                            HanKetThuc = ds.Tables[0].Rows[i]["HanKetThuc"].ToString(),
                            NoiDung = ds.Tables[0].Rows[i]["NoiDung"].ToString(),
                            SuaNoiDung = ds.Tables[0].Rows[i]["SuaNoiDung"].ToString(),
                            PhanLoai = ds.Tables[0].Rows[i]["PhanLoai"].ToString(),
                            NguoiTao = ds.Tables[0].Rows[i]["NguoiTao"].ToString(),
                            NguoiTaoId = ds.Tables[0].Rows[i]["NguoiTaoId"].ToString(),
                            NgayTao = ds.Tables[0].Rows[i]["NgayTao"].ToString(),
                            NguoiSua = ds.Tables[0].Rows[i]["NguoiSua"].ToString(),
                            NguoiSuaId = ds.Tables[0].Rows[i]["NguoiSuaId"].ToString(),
                            NgaySua = ds.Tables[0].Rows[i]["NgaySua"].ToString()
                        });
                    }
                }
                // Notes are read only when the procedure returned more than one result table, so a
                // single-table result still gives an empty note list.
                if (ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                    {
                        list1.Add(new CThucHien
                        {
                            Id = ds.Tables[1].Rows[i]["Id"].ToString(),
                            BangTinId = ds.Tables[1].Rows[i]["BangTinId"].ToString(),
                            UserId = ds.Tables[1].Rows[i]["UserId"].ToString(),
                            FullName = ds.Tables[1].Rows[i]["FullName"].ToString(),
                            NoiDung = ds.Tables[1].Rows[i]["NoiDung"].ToString(),
                            NgayTao = ds.Tables[1].Rows[i]["NgayTao"].ToString(),
                            NgaySua = ds.Tables[1].Rows[i]["NgaySua"].ToString()
                        });
                    }
                }

            }
            result.listBangTin = list;
            result.listThucHien = list1;
            return result;
        }
        //
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string IUBangTin(CBangTin cBangTin)
        {
            if ((string)HttpContext.Current.Session["WUGroup"] != "1") return "";
            string userid = HttpContext.Current.Session["WebUID"].ToString();
            IXROLIX.cs.Pr pr = new cs.Pr();
            // An Id of "0" or empty selects mode "1"; any other Id, including null, selects mode
            // "2".
            string _iu = "1";
            if (cBangTin.Id != "0" && cBangTin.Id != "")
            {
                _iu = "2";
            }
            // Blank or whitespace-only NoiDung skips the database call and "ok" is still returned;
            // a null NoiDung throws on Trim.
            if (cBangTin.NoiDung.Trim() != "")
            {
                // The user id goes in the eleventh slot, and the three slots that LoadBangTin uses
                // for get1, get2 and its user id stay empty.
                pr.CongViecBangTinParameter(_iu, cBangTin.Id, cBangTin.HoanThanh, cBangTin.NgayBatDau, cBangTin.HanKetThuc, cBangTin.UuTien, cBangTin.SuaNoiDung, cBangTin.NoiDung, cBangTin.BoPhan, cBangTin.CaNhan, userid, "", "", "", cBangTin.PhanLoai);
                // The returned DataSet is not inspected, so the answer is "ok" whatever the
                // procedure did.
                siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_CongViec_BangTin", "swp", pr.pname, pr.pvalue);
            }
            return "ok";
        }
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string IHoanThanh(cs.HamDungChung.ajaxGet2 ajaxGet2)
        {
            if ((string)HttpContext.Current.Session["WUGroup"] != "1") return "";
            string userid = HttpContext.Current.Session["WebUID"].ToString();
            IXROLIX.cs.Pr pr = new cs.Pr();
            // Mode "5" receives get1 in the id slot, get2 in the HoanThanh slot and the user id in
            // the eleventh; neither value is checked here.
            pr.CongViecBangTinParameter("5", ajaxGet2.get1, ajaxGet2.get2, "", "", "", "", "", "", "", userid, "", "", "", "");
            siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_CongViec_BangTin", "swp", pr.pname, pr.pvalue);
            return "ok";
        }
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string DBangTin(cs.HamDungChung.ajaxGet ajaxGet)
        {
            if ((string)HttpContext.Current.Session["WUGroup"] != "1") return "";
            string userid = HttpContext.Current.Session["WebUID"].ToString();
            IXROLIX.cs.Pr pr = new cs.Pr();
            // Mode "3" receives the id from get and the user id in the eleventh slot.
            pr.CongViecBangTinParameter("3", ajaxGet.get, "", "", "", "", "", "", "", "", userid, "", "", "", "");
            siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_CongViec_BangTin", "swp", pr.pname, pr.pvalue);
            return "ok";
        }
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string BanGiaoCa(cs.HamDungChung.ajaxGet3 ajaxGet3)
        {
            if ((string)HttpContext.Current.Session["WUGroup"] != "1") return "";
            IXROLIX.cs.Pr pr = new cs.Pr();
            DataSet ds = null;
            #region Kiem tra ngày, ca
            // The window always ends today. A get1 equal to "Ngày" gives yesterday 18:00 to today
            // 08:00, and any other value gives today 08:00 to 18:00. For example, called at 02:00
            // on the 5th with "Ngày", the window is 18:00 on the 4th to 08:00 on the 5th; called
            // at 20:00 on the 5th with another value, it is 08:00 to 18:00 on the 5th.
            DateTime _dtNow = DateTime.Now;
            DateTime _dtNowNegative1 = _dtNow.AddDays(-1);
            TimeSpan _time8am = new TimeSpan(8, 0, 0);
            TimeSpan _time18pm = new TimeSpan(18, 0, 0);
            DateTime _current8am = _dtNow.Date + _time8am;
            DateTime _negative1_18pm = _dtNowNegative1.Date + _time18pm;
            DateTime _current18pm = _dtNow.Date + _time18pm;
            DateTime? _from = null;
            DateTime? _to = null;
            if (ajaxGet3.get1 == "Ngày")
            {
                _from = _negative1_18pm;
                _to = _current8am;
            }
            else
            {
                _from = _current8am;
                _to = _current18pm;
            }
            // báo cáo bàn giao ca ngày, ca 30/1/2019
            string dayMonthYear = _dtNow.Day.ToString() + "/" + _dtNow.Month.ToString() + "/" + _dtNow.Year.ToString();
            #endregion
            // The catch only rethrows, so any template, database or SMTP exception reaches the
            // caller unchanged.
            try
            {
                using (MailMessage mm = new MailMessage())
                {
                    #region Noi dung mail 
                    string checkMail = "";//kiem nội dung email
                    string table_tr = "";//td của chuyến chưa hoàn thành
                    string table_tr_temp = "";
                    string table_tr_temp_OK_100persent = "";//td của chuyến chưa 100%
                    string table_tr_100persent = "";//td của chuyến đạt 100% 
                    // Both templates are read from the site's Email_Temp folder through MapPath; a
                    // missing file throws FileNotFoundException.
                    using (StreamReader reader = new StreamReader(System.Web.Hosting.HostingEnvironment.MapPath("~/Email_Temp/BangTinBaoCaoTemp.html")))//đọc template email
                    {
                        checkMail = reader.ReadToEnd();//đưa nội dung về đây
                    }
                    using (StreamReader reader2 = new StreamReader(System.Web.Hosting.HostingEnvironment.MapPath("~/Email_Temp/BangTinBaoCaoTrTemp.html")))//đọc template email
                    {
                        table_tr_temp = reader2.ReadToEnd();//đưa nội dung về đây
                        // The row template is kept untouched in table_tr_temp_OK_100persent so
                        // that each row can start again from it, because Replace returns a new
                        // string.
                        table_tr_temp_OK_100persent = table_tr_temp;
                    }
                    #endregion

                    // Mode "6" receives _from and _to as text in the current culture's DateTime
                    // format, in the fourth and fifth slots.
                    pr.CongViecBangTinParameter("6", "", "", _from.ToString(), _to.ToString(), "", "", "", "", "", "", "", "", "", "");
                    ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_CongViec_BangTin", "swp", pr.pname, pr.pvalue);
                    // The two tables are numbered separately, so each one starts at 1.
                    int _stt = 1;
                    int _stt2 = 1;
                    if (ds != null)
                    {
                        #region Lệnh chưa hoàn thành
                        if (ds.Tables[0].Rows.Count > 0)
                        {

                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {

                                // Rows whose HoanThanh is not exactly the text "100" go to the
                                // first table and show the percentage. Rows at "100" go to the
                                // second table and show NgayHoanThanh in that column instead. A
                                // value such as "100.0" would count as unfinished.
                                if (ds.Tables[0].Rows[i]["HoanThanh"].ToString() != "100")
                                {
                                    table_tr_temp = table_tr_temp_OK_100persent;
                                    table_tr_temp = table_tr_temp.Replace("{stt}", _stt.ToString());
                                    table_tr_temp = table_tr_temp.Replace("{hanketthuc}", ds.Tables[0].Rows[i]["HanKetThuc"].ToString());
                                    table_tr_temp = table_tr_temp.Replace("{hoanthanh}", ds.Tables[0].Rows[i]["HoanThanh"].ToString() + "%");
                                    table_tr_temp = table_tr_temp.Replace("{phanloai}", ds.Tables[0].Rows[i]["PhanLoai"].ToString());
                                    table_tr_temp = table_tr_temp.Replace("{noidung}", ds.Tables[0].Rows[i]["NoiDung"].ToString());
                                    _stt++;
                                    table_tr = table_tr + table_tr_temp;
                                }
                                else
                                {
                                    table_tr_temp = table_tr_temp_OK_100persent;
                                    table_tr_temp = table_tr_temp.Replace("{stt}", _stt2.ToString());
                                    table_tr_temp = table_tr_temp.Replace("{hanketthuc}", ds.Tables[0].Rows[i]["HanKetThuc"].ToString());
                                    table_tr_temp = table_tr_temp.Replace("{hoanthanh}", ds.Tables[0].Rows[i]["NgayHoanThanh"].ToString());
                                    table_tr_temp = table_tr_temp.Replace("{phanloai}", ds.Tables[0].Rows[i]["PhanLoai"].ToString());
                                    table_tr_temp = table_tr_temp.Replace("{noidung}", ds.Tables[0].Rows[i]["NoiDung"].ToString());
                                    _stt2++;
                                    table_tr_100persent = table_tr_100persent + table_tr_temp;
                                }
                            }
                        }
                        #endregion
                        #region Gửi mail                       
                        // Each placeholder is replaced once, after the loop, with all of its rows;
                        // when there are no rows, both tbody placeholders become empty.
                        checkMail = checkMail.Replace("{bangiao_tbody}", table_tr);
                        checkMail = checkMail.Replace("{hoanthanh_tbody}", table_tr_100persent);
                        // For example, get1 "Ngày" puts "ca Ngày " followed by the date into the
                        // report.
                        checkMail = checkMail.Replace("{ngaybaocao}", "ca " + ajaxGet3.get1 + " " + dayMonthYear);
                        checkMail = checkMail.Replace("{nguoibangiao}", ajaxGet3.get2);
                        checkMail = checkMail.Replace("{nguoinhanca}", ajaxGet3.get3);


                        mm.From = new MailAddress("Export<export@company.example> ");
                        mm.Subject = "Báo cáo bàn giao ca " + ajaxGet3.get1 + " " + dayMonthYear;
                        mm.Body = checkMail;
                        mm.IsBodyHtml = true;

                        string listemail = "";
                        string email;
                        string email_name;
                        string type_;
                        // Mode "10" of the email list procedure returns rows with email,
                        // email_name and type_. Only a type_ of "to", "cc" or "bcc" adds the
                        // address to the message; rows with any other type_ are left out.
                        pr.EmailListParameter("10", "", "", "", "", "", "", "", "");
                        ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_s_emaillist", "swp", pr.pname, pr.pvalue);
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {
                                email = ds.Tables[0].Rows[i]["email"].ToString().Trim();

                                email_name = ds.Tables[0].Rows[i]["email_name"].ToString().Trim();
                                type_ = ds.Tables[0].Rows[i]["type_"].ToString().Trim();
                                if (listemail == "")
                                {
                                    listemail += email;
                                }
                                else
                                {
                                    listemail = listemail + ";" + email;
                                }

                                if (type_ == "to")
                                {
                                    // A malformed address makes MailAddress throw FormatException,
                                    // which aborts the whole report.
                                    mm.To.Add(new MailAddress(email, email_name));
                                }
                                if (type_ == "cc")
                                {
                                    mm.CC.Add(new MailAddress(email, email_name));
                                }
                                if (type_ == "bcc")
                                {
                                    mm.Bcc.Add(new MailAddress(email, email_name));
                                }
                            }
                        }

                        // Host, port and password come from the appSettings keys SMTPServer and
                        // SMTPPort and from an SMTPPassword key suffixed with the sender's user
                        // name. A missing SMTPPort makes int.Parse throw.
                        SmtpClient smtp = new SmtpClient();
                        smtp.Host = System.Configuration.ConfigurationManager.AppSettings["SMTPServer"];
                        NetworkCredential NetworkCred = new NetworkCredential();
                        NetworkCred.UserName = "export@company.example";//ten mail

                        NetworkCred.Password = System.Configuration.ConfigurationManager.AppSettings["SMTPPassword." + NetworkCred.UserName];//mat khau
                        smtp.UseDefaultCredentials = false;
                        smtp.Credentials = NetworkCred;
                        smtp.Port = int.Parse(System.Configuration.ConfigurationManager.AppSettings["SMTPPort"]);
                        // ds now holds the email list result, so sending depends on that list
                        // having rows; a window with no tasks still sends a report with empty
                        // tables.
                        if (ds != null && ds.Tables[0].Rows.Count > 0)
                        {
                            smtp.Send(mm);
                        }
                        #endregion gửi mail
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return "ok";
        } // OK
        #endregion BangTin
        #region ThucHien 
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<CThucHien> LoadThucHien(cs.HamDungChung.ajaxGet2 ajaxGet2)
        {
            List<CThucHien> list1 = new List<CThucHien>();
            if ((string)HttpContext.Current.Session["WUGroup"] != "1") return list1;
            IXROLIX.cs.Pr pr = new cs.Pr();
            DataSet ds = null;
            // Mode "0" is used when get1 is "0" and mode "4" otherwise. get1 goes in as the id and
            // get2 in the next slot, mirroring LoadBangTin.
            string _iu = "0";
            if (ajaxGet2.get1 != "0")
            {
                _iu = "4";
            }
            pr.CongViecThucHienParameter(_iu, ajaxGet2.get1, ajaxGet2.get2, "", "", "", "");
            ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_CongViec_ThucHien", "swp", pr.pname, pr.pvalue);
            // A null result, a result with no tables or a first table with no rows gives an empty
            // list.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // The for has no braces; its body is the single list.Add statement below.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                list1.Add(new CThucHien
                {
                    Id = ds.Tables[0].Rows[i]["Id"].ToString(),
                    BangTinId = ds.Tables[0].Rows[i]["BangTinId"].ToString(),
                    UserId = ds.Tables[0].Rows[i]["UserId"].ToString(),
                    FullName = ds.Tables[0].Rows[i]["FullName"].ToString(),
                    NoiDung = ds.Tables[0].Rows[i]["NoiDung"].ToString(),
                    NgayTao = ds.Tables[0].Rows[i]["NgayTao"].ToString(),
                    NgaySua = ds.Tables[0].Rows[i]["NgaySua"].ToString()
                });
            }
            return list1;
        }
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string IUThucHien(CThucHien cThucHien)
        {
            if ((string)HttpContext.Current.Session["WUGroup"] != "1") return "";
            string userid = HttpContext.Current.Session["WebUID"].ToString();
            IXROLIX.cs.Pr pr = new cs.Pr();
            // An Id of "0" or empty selects mode "1"; any other Id, including null, selects mode
            // "2".
            string _iu = "1";
            if (cThucHien.Id != "0" && cThucHien.Id != "")
            {
                _iu = "2";
            }
            // Blank NoiDung skips the save but still returns "ok"; a null NoiDung throws on Trim.
            if (cThucHien.NoiDung.Trim() != "")
            {
                // The user id comes from the session, and the UserId, FullName and date fields
                // sent by the client are not passed on.
                pr.CongViecThucHienParameter(_iu, cThucHien.Id, cThucHien.BangTinId, userid, cThucHien.NoiDung, "", "");
                siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_CongViec_ThucHien", "swp", pr.pname, pr.pvalue);
            }

            return "ok";
        }
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string DThucHien(cs.HamDungChung.ajaxGet ajaxGet)
        {
            if ((string)HttpContext.Current.Session["WUGroup"] != "1") return "";
            string userid = HttpContext.Current.Session["WebUID"].ToString();
            IXROLIX.cs.Pr pr = new cs.Pr();
            // Mode "3" receives the id from get and the session user id.
            pr.CongViecThucHienParameter("3", ajaxGet.get, "", userid, "", "", "");
            siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_CongViec_ThucHien", "swp", pr.pname, pr.pvalue);

            return "ok";
        }
        #endregion ThucHien
        // doitung
        public class CDoiTuong
        {
            public string Id { get; set; }
            public string BoPhan { get; set; }
            public string CaNhan { get; set; }
            public string Admin { get; set; }
            public string GhiChu { get; set; }
            public string HienThi { get; set; }
            public string NguoiTao { get; set; }
            public string NgayTao { get; set; }
            public string NguoiSua { get; set; }
            public string NgaySua { get; set; }
        }
        /// <summary>
        /// Pair filled from the procedure's _Value and _Text columns.
        /// </summary>
        public class CDoiTuongSelect
        {
            public string _Value { get; set; }
            public string _Text { get; set; }
        }

        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<CDoiTuongSelect> LoadDoiTuong(cs.HamDungChung.ajaxGet ajaxGet)
        {
            // Throws NullReferenceException when the session has no WebUID, before the group check
            // runs.
            string userid = HttpContext.Current.Session["WebUID"].ToString();
            IXROLIX.cs.Pr pr = new cs.Pr();
            DataSet ds = null;
            List<CDoiTuongSelect> list = new List<CDoiTuongSelect>();
            if ((string)HttpContext.Current.Session["WUGroup"] != "1") return list;
            // Mode "0" receives the user id in the last slot.
            pr.CongViecDoiTuongParameter("0", "", "", "", "", "", "", userid);
            ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_s_congviec_doituong", "swp", pr.pname, pr.pvalue);
            if (ds != null && ds.Tables.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    list.Add(new CDoiTuongSelect
                    {
                        _Value = ds.Tables[0].Rows[i]["_Value"].ToString(),
                        _Text = ds.Tables[0].Rows[i]["_Text"].ToString()
                    });
                }
            }
            // Rows of the second result table are appended after those of the first in the same
            // list, with no de-duplication, so an entry present in both tables appears twice.
            if (ds != null && ds.Tables.Count > 1)
            {
                for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                {
                    list.Add(new CDoiTuongSelect
                    {
                        _Value = ds.Tables[1].Rows[i]["_Value"].ToString(),
                        _Text = ds.Tables[1].Rows[i]["_Text"].ToString()
                    });
                }
            }
            return list;
        }// danh sách đối tượng 
        #endregion 
        #endregion
    }
}

/*
 * Backs an ASP.NET WebForms page for payment records: a page load that turns away users not on an
 * admin list, plus JSON web methods called from script. Each web method checks the session user id
 * against a static id list. It then fills parameter names and values through pr and runs a named
 * stored procedure through siud on the CARGO connection, mapping the returned DataSet rows into
 * string-only classes. Attachment methods list, size and delete files on an FTP server below a
 * fixed ThanhToan folder, passing each URL through IsUnderFtpRoot first. Request state such as pr,
 * ds and the FTP objects lives in HttpContext.Current.Items behind static properties, so each pr
 * setter call must be followed, within the same request, by the siud call that reads pr.pname and
 * pr.pvalue.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Script.Services;
using IXROLIX.cs;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.IO;


using DevExpress.XtraReports.Web;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Data.OleDb;
using Microsoft.Win32;
namespace IXROLIX.ThanhToan
{
    public partial class ThanhToan : System.Web.UI.Page
    {
        /// <summary>
        /// User ids, as strings, that may open the page and call every web method except ReThongKe.
        /// Checks compare the session value WebUID by exact string equality, so a missing session
        /// entry casts to null and matches none.
        /// </summary>
        private static List<string> listIdAdmin = new List<string>(new string[] { "1", "8", "9", "20", "83", "84", "103", "12", "111", "122", "94", "130", "186", "195","203","204","209" });

        /// <summary>
        /// Static in form but stored in HttpContext.Current.Items, so each request sees its own
        /// value. It starts empty and is set from the session by the methods that write or filter
        /// by user.
        /// </summary>
        private static string userid { get { return PerRequest("ThanhToan.userid", () => ""); } set { HttpContext.Current.Items["ThanhToan.userid"] = value; } }
        /// <summary>
        /// Created on first use within a request and reused for the rest of it, so parameters set
        /// by one call stay in place until the next setter call replaces them.
        /// </summary>
        private static SIUD siud { get { return PerRequest("ThanhToan.siud", () => new SIUD()); } }
        private static Pr pr { get { return PerRequest("ThanhToan.pr", () => new Pr()); } }
        /// <summary>
        /// Replaced by every ScripSIUD call, so each method reads its tables right after its own
        /// call and before any other procedure runs.
        /// </summary>
        private static DataSet ds { get { return PerRequest("ThanhToan.ds", () => new DataSet()); } set { HttpContext.Current.Items["ThanhToan.ds"] = value; } }
        /// <summary>
        /// The FTP request, response and stream are kept per request so directoryList and
        /// DeleteFile can close them and reset the request to null. Each is null until assigned.
        /// </summary>
        private static FtpWebRequest ftpRequest { get { return PerRequest<FtpWebRequest>("ThanhToan.ftpRequest", () => null); } set { HttpContext.Current.Items["ThanhToan.ftpRequest"] = value; } }
        private static FtpWebResponse ftpResponse { get { return PerRequest<FtpWebResponse>("ThanhToan.ftpResponse", () => null); } set { HttpContext.Current.Items["ThanhToan.ftpResponse"] = value; } }
        private static Stream ftpStream { get { return PerRequest<Stream>("ThanhToan.ftpStream", () => null); } set { HttpContext.Current.Items["ThanhToan.ftpStream"] = value; } }

        /// <summary>
        /// Lazily creates a per-request value under key: the first access in a request runs create
        /// and stores the result, and later accesses in that request return the stored object.
        /// ASP.NET gives each request a fresh Items dictionary, so nothing carries over between
        /// requests.
        /// </summary>
        private static T PerRequest<T>(string key, Func<T> create)
        {
            System.Collections.IDictionary items = HttpContext.Current.Items;
            // Tests Contains rather than null, so a factory that yields null, as the FTP
            // properties do, runs once and its stored null is returned afterward.
            if (!items.Contains(key))
            {
                items[key] = create();
            }
            return (T)items[key];
        }
        /// <summary>
        /// Read once when the type is initialised and shared by all requests, unlike the
        /// per-request properties above.
        /// </summary>
        private static string user = System.Configuration.ConfigurationManager.AppSettings["FTPUsername"];
        private static string pass = System.Configuration.ConfigurationManager.AppSettings["FTPPassword"];
        /// <summary>
        /// Every FTP URL on this page is built from this root, and IsUnderFtpRoot parses it as the
        /// base that targets must lie under.
        /// </summary>
        private static string ftp = System.Configuration.ConfigurationManager.AppSettings["FTPServer"] + "ThanhToan/";
        private static string folder { get { return PerRequest("ThanhToan.folder", () => ""); } set { HttpContext.Current.Items["ThanhToan.folder"] = value; } }
        /// <summary>
        /// Narrower list used only by ReThongKe. Ids on listIdAdmin but not here can use the rest
        /// of the page but get empty statistics.
        /// </summary>
        private static List<string> listIdAdminThongKe = new List<string>(new string[] { "1", "8", "9", "20", "83", "84", "111", "94" });

        /// <summary>
        /// Sends users whose session id is not on listIdAdmin back to the default page. The web
        /// methods repeat the check themselves because script can call them without loading the
        /// page.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            string uid = (string)Session["WebUID"];
            if (!listIdAdmin.Any(x => x == uid))
            {
                this.Response.Redirect("../Default.aspx");
            }
        }

        #region Data
        /// <summary>
        /// Returns an empty list instead of an error when the user is not on listIdAdmin, so a
        /// caller sees denial the same way as no matching rows.
        /// </summary>
        [WebMethod, ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<cThanhToan> LoadData(IXROLIX.cs.HamDungChung.ajaxGet4 ajaxGet4)
        {

            List<cThanhToan> cThanhToan = new List<cThanhToan>();
            if (!listIdAdmin.Any(x => x == (string)HttpContext.Current.Session["WebUID"])) return cThanhToan;

            // get1 becomes the procedure's first argument, get2 the payment-type argument, and
            // get3 and get4 the month and year. The id argument is sent empty, unlike in
            // LoadDatawId.
            cThanhToan = reData(ajaxGet4.get1, "", ajaxGet4.get3, ajaxGet4.get4, ajaxGet4.get2);


            return cThanhToan;
        }

        /// <summary>
        /// Runs Web_s_thanhtoan_congno for the posted value and splits its two result tables into
        /// monthly rows per customer and a single previous-year figure per customer. Tables[1] is
        /// read without a table-count check, so the procedure is expected to return both tables.
        /// </summary>
        [WebMethod, ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static GroupCongNo ReCongNo(IXROLIX.cs.HamDungChung.ajaxGet ajaxGet)
        {
            GroupCongNo groupCongNo = new GroupCongNo();
            List<CongNo> listCongno = new List<CongNo>();
            List<CongNoNamTruoc> listCongnNamTruoc = new List<CongNoNamTruoc>();
            if (!listIdAdmin.Any(x => x == (string)HttpContext.Current.Session["WebUID"])) return groupCongNo;


            // The first argument is fixed at "0"; only ajaxGet.get varies between calls.
            pr.ThanhToanCongNoParameter("0", ajaxGet.get);

            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_thanhtoan_congno", "swp", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count > 0)
            {


                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {

                    // Values are copied as ToString text, so a DBNull cell arrives in the JSON as
                    // an empty string rather than null.
                    listCongno.Add(new CongNo
                    {
                        khachhang = ds.Tables[0].Rows[i]["khachhang"].ToString(),
                        thang = ds.Tables[0].Rows[i]["thang"].ToString(),
                        giatri = ds.Tables[0].Rows[i]["giatri"].ToString(),

                    });
                }
            }

            if (ds.Tables[1].Rows.Count > 0)
            {


                for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                {

                    listCongnNamTruoc.Add(new CongNoNamTruoc
                    {
                        khachhang = ds.Tables[1].Rows[i]["khachhang"].ToString(),
                        giatri = ds.Tables[1].Rows[i]["giatri"].ToString()
                    });
                }
            }

            groupCongNo.CongNo = listCongno;
            groupCongNo.CongNoNamTruoc = listCongnNamTruoc;
            return groupCongNo;
        }

        /// <summary>
        /// Uses listIdAdminThongKe instead of listIdAdmin. A user outside it gets a ThongKe holding
        /// two empty lists rather than nulls, because the lists are assigned after the if.
        /// </summary>
        [WebMethod, ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static ThongKe ReThongKe(IXROLIX.cs.HamDungChung.ajaxGet6 ajaxGet6)
        {
            ThongKe thongKe = new ThongKe();
            List<ThongKeNamHienTai> thongKeNamHienTais = new List<ThongKeNamHienTai>();
            List<ThongKeNamTruoc> thongKeNamTruocs = new List<ThongKeNamTruoc>();

            // Unlike the other methods, this calls ToString on the session value instead of
            // casting, so it needs WebUID to be present in the session.
            userid = HttpContext.Current.Session["WebUID"].ToString();
            if (listIdAdminThongKe.Any(x => x == userid))
            {
                // The six posted values pass straight through in order; their meaning is defined
                // by the parameter setter and the Web_s_thanhtoan_thongke procedure.
                pr.ThanhToanThongKeParameter(ajaxGet6.get1, ajaxGet6.get2, ajaxGet6.get3, ajaxGet6.get4, ajaxGet6.get5, ajaxGet6.get6);
                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_thanhtoan_thongke", "swp", pr.pname, pr.pvalue);
                if (ds.Tables[0].Rows.Count > 0)
                {


                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {

                        thongKeNamHienTais.Add(new ThongKeNamHienTai
                        {
                            khachhang = ds.Tables[0].Rows[i]["khachhang"].ToString(),
                            thang = ds.Tables[0].Rows[i]["thang"].ToString(),
                            nam = ds.Tables[0].Rows[i]["nam"].ToString(),
                            giatri = ds.Tables[0].Rows[i]["giatri"].ToString(),

                        });
                    }
                }

                // The second table is optional here: when the procedure returns only one table,
                // thongKeNamTruocs stays empty.
                if (ds.Tables.Count > 1)
                {
                    if (ds.Tables[1].Rows.Count > 0)
                    {

                        for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                        {

                            thongKeNamTruocs.Add(new ThongKeNamTruoc
                            {
                                khachhang = ds.Tables[1].Rows[i]["khachhang"].ToString(),
                                giatri = ds.Tables[1].Rows[i]["giatri"].ToString()
                            });
                        }
                    }
                }

            }
            thongKe.thongKeNamHienTais = thongKeNamHienTais;
            thongKe.thongKeNamTruocs = thongKeNamTruocs;
            return thongKe;
        }

        /// <summary>
        /// Fetches the records for one id by calling reData with the fixed first argument "4".
        /// Month, year and payment type are sent empty.
        /// </summary>
        [WebMethod, ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<cThanhToan> LoadDatawId(IXROLIX.cs.HamDungChung.ajaxGet ajaxGet)
        {

            List<cThanhToan> cThanhToan = new List<cThanhToan>();
            if (!listIdAdmin.Any(x => x == (string)HttpContext.Current.Session["WebUID"])) return cThanhToan;

            cThanhToan = reData("4", ajaxGet.get, "", "", "");


            return cThanhToan;
        }

        /// <summary>
        /// Returns the id and name list for the posted kind through returnKHDT, or an empty list
        /// for users not on listIdAdmin.
        /// </summary>
        [WebMethod, ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<KHDT> LoadKHDT(IXROLIX.cs.HamDungChung.ajaxGet ajaxGet)
        {

            List<KHDT> cKHDT = new List<KHDT>();
            if (!listIdAdmin.Any(x => x == (string)HttpContext.Current.Session["WebUID"])) return cKHDT;

            cKHDT = returnKHDT(ajaxGet.get);


            return cKHDT;
        }

        /// <summary>
        /// Loads id and name pairs from Web_S_ThanhToan_KHDT, passing khdt as the fourth of seven
        /// parameters with the first fixed at "0". DataInput calls it with "KH" and "DT" to turn
        /// names into ids. loai is never filled here.
        /// </summary>
        public static List<KHDT> returnKHDT(string khdt)
        {

            List<KHDT> cKHDT = new List<KHDT>();

            pr.KHDTParameter("0", "", "", khdt, "", "", "");

            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_ThanhToan_KHDT", "swp", pr.pname, pr.pvalue);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {

                cKHDT.Add(new KHDT
                {
                    id = ds.Tables[0].Rows[i]["id"].ToString(),
                    ten = ds.Tables[0].Rows[i]["ten"].ToString(),
                });
            }

            return cKHDT;
        }

        /// <summary>
        /// Shared reader behind LoadData and LoadDatawId. It sends only five caller values to
        /// Web_S_ThanhToan, fills the rest of the 39-position argument list with fixed values, and
        /// maps every row of the first result table to a cThanhToan.
        /// </summary>
        public static List<cThanhToan> reData(string r_iu, string r_id, string r_thang, string r_nam, string r_loai_thanhtoan)
        {
            List<cThanhToan> cThanhToan = new List<cThanhToan>();

            // Position matters: the same setter serves UpdateDatabase and DataInput. Here r_iu is
            // position 1, r_id 2, r_thang 5, r_nam 6 and r_loai_thanhtoan 26. Date positions get
            // "2017-01-01" and positions 10 to 12 and 29 get "0", whatever the input.
            pr.ThanhToanParameter(r_iu, r_id, "", "", r_thang, r_nam, "", "2017-01-01", "2017-01-01", "0", "0", "0", "2017-01-01", "", "2017-01-01", "", "2017-01-01", "", "2017-01-01", "", "2017-01-01", "", "2017-01-01", "", "", r_loai_thanhtoan, "", "2017-01-01", "0", "", "2017-01-01", "", "", "", "", "2017-01-01", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_ThanhToan", "swp", pr.pname, pr.pvalue);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {

                // Each column is read by name and trimmed. The DataRow indexer throws
                // ArgumentException for an unknown column, so the procedure's result must keep
                // these names, including ChiHo, which maps to chiho.
                cThanhToan.Add(new cThanhToan
                {
                    id = ds.Tables[0].Rows[i]["id"].ToString().Trim(),
                    makh = ds.Tables[0].Rows[i]["makh"].ToString().Trim(),
                    loaihinh = ds.Tables[0].Rows[i]["loaihinh"].ToString().Trim(),
                    thang = ds.Tables[0].Rows[i]["thang"].ToString().Trim(),
                    nam = ds.Tables[0].Rows[i]["nam"].ToString().Trim(),
                    ky = ds.Tables[0].Rows[i]["ky"].ToString().Trim(),
                    ngay_bd_ky = ds.Tables[0].Rows[i]["ngay_bd_ky"].ToString().Trim(),
                    ngay_kt_ky = ds.Tables[0].Rows[i]["ngay_kt_ky"].ToString().Trim(),
                    sanluong = ds.Tables[0].Rows[i]["sanluong"].ToString().Trim(),
                    giatri = ds.Tables[0].Rows[i]["giatri"].ToString().Trim(),
                    giatrisauthue = ds.Tables[0].Rows[i]["giatrisauthue"].ToString().Trim(),
                    soso = ds.Tables[0].Rows[i]["soso"].ToString().Trim(),
                    ngaygio_gui_bangke = ds.Tables[0].Rows[i]["ngaygio_gui_bangke"].ToString().Trim(),
                    nguoi_gui_bangke = ds.Tables[0].Rows[i]["nguoi_gui_bangke"].ToString().Trim(),
                    ngaygio_xacnhan_bangke = ds.Tables[0].Rows[i]["ngaygio_xacnhan_bangke"].ToString().Trim(),
                    nguoi_xacnhan_bangke = ds.Tables[0].Rows[i]["nguoi_xacnhan_bangke"].ToString().Trim(),
                    ngay_chuyen_sl_ketoan = ds.Tables[0].Rows[i]["ngay_chuyen_sl_ketoan"].ToString().Trim(),
                    nguoi_chuyen_sl_ketoan = ds.Tables[0].Rows[i]["nguoi_chuyen_sl_ketoan"].ToString().Trim(),
                    sohoadon = ds.Tables[0].Rows[i]["sohoadon"].ToString().Trim(),
                    ngay_phathanh = ds.Tables[0].Rows[i]["ngay_phathanh"].ToString().Trim(),
                    nguoi_phathanh = ds.Tables[0].Rows[i]["nguoi_phathanh"].ToString().Trim(),
                    ngay_chuyenphat = ds.Tables[0].Rows[i]["ngay_chuyenphat"].ToString().Trim(),
                    nguoi_chuyenphat = ds.Tables[0].Rows[i]["nguoi_chuyenphat"].ToString().Trim(),
                    ngay_thanhtoan = ds.Tables[0].Rows[i]["ngay_thanhtoan"].ToString().Trim(),
                    nguoi_thanhtoan = ds.Tables[0].Rows[i]["nguoi_thanhtoan"].ToString().Trim(),
                    ghichu = ds.Tables[0].Rows[i]["ghichu"].ToString().Trim(),
                    loai_thanhtoan = ds.Tables[0].Rows[i]["loai_thanhtoan"].ToString().Trim(),
                    hienthi = ds.Tables[0].Rows[i]["hienthi"].ToString().Trim(),
                    dinhkem = ds.Tables[0].Rows[i]["dinhkem"].ToString().Trim(),
                    hoanthanh = ds.Tables[0].Rows[i]["hoanthanh"].ToString().Trim(),
                    danhanhdgoc_ngaygio = ds.Tables[0].Rows[i]["danhanhdgoc_ngaygio"].ToString().Trim(),
                    danhanhdgoc_sohd = ds.Tables[0].Rows[i]["danhanhdgoc_sohd"].ToString().Trim(),
                    danhanhdgoc_loaithanhtoan = ds.Tables[0].Rows[i]["danhanhdgoc_loaithanhtoan"].ToString().Trim(),
                    danhanhdgoc_nguoinhan = ds.Tables[0].Rows[i]["danhanhdgoc_nguoinhan"].ToString().Trim(),
                    danhanhdgoc_nguoichitra = ds.Tables[0].Rows[i]["danhanhdgoc_nguoichitra"].ToString().Trim(),
                    dachuyenhdketoan_ngaygio = ds.Tables[0].Rows[i]["dachuyenhdketoan_ngaygio"].ToString().Trim(),
                    dachuyenhdketoan_nguoichuyen = ds.Tables[0].Rows[i]["dachuyenhdketoan_nguoichuyen"].ToString().Trim(),
                    nguoitao = ds.Tables[0].Rows[i]["nguoitao"].ToString().Trim(),
                    ngaytao = ds.Tables[0].Rows[i]["ngaytao"].ToString().Trim(),
                    nguoisua = ds.Tables[0].Rows[i]["nguoisua"].ToString().Trim(),
                    ngaysua = ds.Tables[0].Rows[i]["ngaysua"].ToString().Trim(),
                    chiho = ds.Tables[0].Rows[i]["ChiHo"].ToString().Trim()
                });
            }


            return cThanhToan;
        }

        /// <summary>
        /// Row shape shared by reads and by UpdateDatabase's input. Every field is a string, so
        /// dates and amounts travel as text in the JSON and are handed unchanged to the stored
        /// procedure.
        /// </summary>
        public class cThanhToan
        {
            public string id { get; set; }
            public string makh { get; set; }
            public string loaihinh { get; set; }
            public string thang { get; set; }
            public string nam { get; set; }
            public string ky { get; set; }
            public string ngay_bd_ky { get; set; }
            public string ngay_kt_ky { get; set; }
            public string sanluong { get; set; }
            public string giatri { get; set; }
            public string giatrisauthue { get; set; }
            public string ngaygio_gui_bangke { get; set; }
            public string nguoi_gui_bangke { get; set; }
            public string ngaygio_xacnhan_bangke { get; set; }
            public string nguoi_xacnhan_bangke { get; set; }
            public string ngay_chuyen_sl_ketoan { get; set; }
            public string nguoi_chuyen_sl_ketoan { get; set; }
            public string sohoadon { get; set; }
            public string ngay_phathanh { get; set; }
            public string nguoi_phathanh { get; set; }
            public string ngay_chuyenphat { get; set; }
            public string nguoi_chuyenphat { get; set; }
            public string ngay_thanhtoan { get; set; }
            public string nguoi_thanhtoan { get; set; }
            public string ghichu { get; set; }
            public string loai_thanhtoan { get; set; }
            public string hienthi { get; set; }
            public string ngaytao { get; set; }
            public string nguoitao { get; set; }
            public string ngaysua { get; set; }
            public string nguoisua { get; set; }

            public string dinhkem { get; set; }
            public string hoanthanh { get; set; }

            public string danhanhdgoc_ngaygio { get; set; }
            public string danhanhdgoc_sohd { get; set; }
            public string danhanhdgoc_loaithanhtoan { get; set; }
            public string danhanhdgoc_nguoinhan { get; set; }
            public string danhanhdgoc_nguoichitra { get; set; }

            public string dachuyenhdketoan_ngaygio { get; set; }

            public string dachuyenhdketoan_nguoichuyen { get; set; }
            public string soso { get; set; }

            public string chiho { get; set; }

        }

        /// <summary>
        /// id and name pair for a customer or partner entry. DataInput matches on ten to find id.
        /// </summary>
        public class KHDT
        {
            public string id { get; set; }
            public string ten { get; set; }
            public string loai { get; set; }
        }

        /// <summary>
        /// update_type carries one of the letters UpdateDatabase recognises; only the first element
        /// of listThanhToan is read.
        /// </summary>
        public class UpdateDb
        {
            public string update_type { get; set; }
            public List<cThanhToan> listThanhToan { get; set; }
        }

        /// <summary>
        /// Wraps the two ReCongNo tables so the client receives both in one JSON response.
        /// </summary>
        public class GroupCongNo
        {
            public List<CongNo> CongNo { get; set; }
            public List<CongNoNamTruoc> CongNoNamTruoc { get; set; }
        }

        public class CongNo
        {
            public string khachhang { get; set; }
            public string thang { get; set; }
            public string giatri { get; set; }
        }

        public class CongNoNamTruoc
        {
            public string khachhang { get; set; }
            public string giatri { get; set; }
        }

        /// <summary>
        /// Wraps the two ReThongKe tables. Both lists are always assigned, possibly empty.
        /// </summary>
        public class ThongKe
        {
            public List<ThongKeNamHienTai> thongKeNamHienTais { get; set; }
            public List<ThongKeNamTruoc> thongKeNamTruocs { get; set; }
        }

        public class ThongKeNamHienTai
        {
            public string khachhang { get; set; }
            public string thang { get; set; }
            public string nam { get; set; }
            public string giatri { get; set; }
        }

        public class ThongKeNamTruoc
        {
            public string khachhang { get; set; }
            public string giatri { get; set; }
        }

        #region New

        /// <summary>
        /// Maps the letter code to the numeric first argument of Web_S_ThanhToan: i to 1, u to 2, d
        /// to 3 and ht to 5. Any other value, including an upper-case letter, returns the error
        /// text and makes no database call.
        /// </summary>
        [WebMethod, ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string UpdateDatabase(UpdateDb updatedb)
        {
            if (!listIdAdmin.Any(x => x == (string)HttpContext.Current.Session["WebUID"])) return "";
            string result = "";
            string update_type = "";
            bool error = false;

            if (updatedb.update_type == "i")
            {
                update_type = "1";
                result = "Đã thêm mới thành công!";
            }
            else if (updatedb.update_type == "u")
            {
                update_type = "2";
                result = "Đã cập nhật thành công!";
            }
            else if (updatedb.update_type == "d")
            {
                update_type = "3";
                result = "Đã xóa thành công!";
            }
            else if (updatedb.update_type == "ht")
            {
                update_type = "5";
                result = "Đã cập nhật trạng thái!";
            }
            else
            {
                error = true;
                result = "Có lỗi xảy ra!";
            }

            // The success text was chosen before the call and is returned without reading
            // UpdateSIUD's result.
            if (error == false)
            {
                userid = HttpContext.Current.Session["WebUID"].ToString();
                // Only listThanhToan[0] is sent, so the list must hold at least one element.
                // Positions 27 and 28 go empty and 29 carries the session user id. sohoadon
                // follows at 30, and soso and chiho end the list at 38 and 39.
                pr.ThanhToanParameter(update_type, updatedb.listThanhToan[0].id, updatedb.listThanhToan[0].makh, updatedb.listThanhToan[0].loaihinh, updatedb.listThanhToan[0].thang, updatedb.listThanhToan[0].nam, updatedb.listThanhToan[0].ky, updatedb.listThanhToan[0].ngay_bd_ky, updatedb.listThanhToan[0].ngay_kt_ky, updatedb.listThanhToan[0].sanluong, updatedb.listThanhToan[0].giatri, updatedb.listThanhToan[0].giatrisauthue, updatedb.listThanhToan[0].ngaygio_gui_bangke, updatedb.listThanhToan[0].nguoi_gui_bangke, updatedb.listThanhToan[0].ngaygio_xacnhan_bangke, updatedb.listThanhToan[0].nguoi_xacnhan_bangke, updatedb.listThanhToan[0].ngay_chuyen_sl_ketoan, updatedb.listThanhToan[0].nguoi_chuyen_sl_ketoan, updatedb.listThanhToan[0].ngay_phathanh, updatedb.listThanhToan[0].nguoi_phathanh, updatedb.listThanhToan[0].ngay_chuyenphat, updatedb.listThanhToan[0].nguoi_chuyenphat, updatedb.listThanhToan[0].ngay_thanhtoan, updatedb.listThanhToan[0].nguoi_thanhtoan, updatedb.listThanhToan[0].ghichu, updatedb.listThanhToan[0].loai_thanhtoan, "", "", userid, updatedb.listThanhToan[0].sohoadon, updatedb.listThanhToan[0].danhanhdgoc_ngaygio, updatedb.listThanhToan[0].danhanhdgoc_sohd, updatedb.listThanhToan[0].danhanhdgoc_loaithanhtoan, updatedb.listThanhToan[0].danhanhdgoc_nguoinhan, updatedb.listThanhToan[0].danhanhdgoc_nguoichitra, updatedb.listThanhToan[0].dachuyenhdketoan_ngaygio, updatedb.listThanhToan[0].dachuyenhdketoan_nguoichuyen, updatedb.listThanhToan[0].soso, updatedb.listThanhToan[0].chiho);


                siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_S_ThanhToan", "swp", pr.pname, pr.pvalue);
            }
            return result;
        }

        #endregion New

        #endregion Data

        #region ExcelInput

        /// <summary>
        /// items starts as an empty list, so when the posted object omits items the Count check
        /// below sees zero rather than null.
        /// </summary>
        public class ListThanhToanExcel
        {
            public List<ThanhToanExcel> items { get; set; } = new List<ThanhToanExcel>();
        }

        /// <summary>
        /// Flat row posted from an imported sheet. khachhang holds a name, not an id, and DataInput
        /// resolves it before inserting.
        /// </summary>
        public class ThanhToanExcel
        {
            public string khachhang { get; set; }
            public string loaihinh { get; set; }
            public string thang { get; set; }
            public string nam { get; set; }
            public string ky { get; set; }
            public string ngaybdky { get; set; }
            public string ngayktky { get; set; }
            public string sanluong { get; set; }
            public string giatri { get; set; }
            public string ngaygioguibangke { get; set; }
            public string nguoiguibangke { get; set; }
            public string ngaygioxnbangke { get; set; }
            public string nguoixnbangke { get; set; }
            public string ngaychuyenketoan { get; set; }
            public string nguoichuyenketoan { get; set; }
            public string sohd { get; set; }
            public string ngayxuathd { get; set; }
            public string nguoixuathd { get; set; }
            public string ngaychuyenhd { get; set; }
            public string nguoichuyenhd { get; set; }
            public string ngaythanhtoan { get; set; }
            public string nguoithanhtoan { get; set; }
            public string ghichu { get; set; }
            public string loaithanhtoan { get; set; }
            public string soSO { get; set; }
        }

        /// <summary>
        /// Inserts each imported row as a new payment record, one stored-procedure call per row. It
        /// returns an empty string both on success and for a user not on listIdAdmin.
        /// </summary>
        [WebMethod, ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string DataInput(ListThanhToanExcel dataInput)
        {
            if (!listIdAdmin.Any(x => x == (string)HttpContext.Current.Session["WebUID"])) return "";
            string result = "";
            userid = HttpContext.Current.Session["WebUID"].ToString();

            // Both lookup lists are loaded once per call, before the loop, so each row resolves
            // its name without another database round trip.
            List<KHDT> customer = returnKHDT("KH");
            List<KHDT> supplier = returnKHDT("DT");

            KHDT kh = new KHDT();

            if (dataInput.items.Count > 0)
            {
                foreach (ThanhToanExcel item in dataInput.items)
                {
                    kh = new KHDT();
                    // When loaithanhtoan is "DT", the name is searched in the list from
                    // returnKHDT("KH"); otherwise it is searched in the list from
                    // returnKHDT("DT"). The match is exact and case-sensitive on ten, and the
                    // first hit wins.
                    kh = item.loaithanhtoan == "DT" ? customer.Find(ix => ix.ten == item.khachhang) : supplier.Find(ix => ix.ten == item.khachhang);

                    // First argument "1" is the insert code UpdateDatabase uses for "i", and the
                    // id argument is empty. The resolved id goes in position 3, where
                    // UpdateDatabase puts makh. giatrisauthue is sent as "0", the user id sits at
                    // 29, sohd at 30 and soSO at 38.
                    pr.ThanhToanParameter("1", "", kh.id, item.loaihinh, item.thang, item.nam, item.ky, item.ngaybdky, item.ngayktky, item.sanluong, item.giatri, "0",
                    item.ngaygioguibangke, item.nguoiguibangke, item.ngaygioxnbangke, item.nguoixnbangke, item.ngaychuyenketoan, item.nguoichuyenketoan, item.ngayxuathd,
                    item.nguoixuathd, item.ngaychuyenhd, item.nguoichuyenhd, item.ngaythanhtoan, item.nguoithanhtoan, item.ghichu, item.loaithanhtoan, "", "", userid, item.sohd, "", "", "", "", "", "", "", item.soSO, "");


                    // The DataSet returned here is not read; the call is made only for its effect.
                    siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_ThanhToan", "swp", pr.pname, pr.pvalue);
                }
            }

            return result;
        }

        #endregion ExcelInput

        #region FileDinhKem

        /// <summary>
        /// Lists the files in one attachment folder with their sizes, or returns an empty list for
        /// users not on listIdAdmin.
        /// </summary>
        [WebMethod, ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<FileInfo> reFileDinhKemDGR(IXROLIX.cs.HamDungChung.ajaxGet ajaxGet)
        {
            List<FileInfo> fileInfo = new List<FileInfo>();
            if (!listIdAdmin.Any(x => x == (string)HttpContext.Current.Session["WebUID"])) return fileInfo;
            WebClient request = new WebClient();
            string fileNameUrl = "";
            byte[] fileContents = null;

            // Stored in the per-request folder property so the URL built below uses the same
            // trimmed name that was listed.
            folder = ajaxGet.get.Trim();

            string[] directories = directoryList(folder);

            request.Credentials = new NetworkCredential(user, pass);

            foreach (string filename in directories)
            {
                // directoryList always ends its array with an empty entry, and returns a single
                // empty entry on failure, so blank names are skipped here.
                if (filename != "")
                {
                    fileNameUrl = ftp + folder + "/" + filename;

                    // A name that would lead outside the ThanhToan root is dropped silently rather
                    // than failing the whole listing.
                    if (!IsUnderFtpRoot(fileNameUrl))
                    {
                        continue;
                    }


                    // The size is measured by downloading the whole file. A WebException for one
                    // file leaves that file out of the result, and the loop moves on to the next.
                    try
                    {
                        fileContents = request.DownloadData(fileNameUrl);

                        fileInfo.Add(new FileInfo
                        {
                            filename = filename,
                            filesize = fileContents.Length.ToString()
                        });
                    }
                    catch (WebException)
                    {
                    }
                }
            }
            return fileInfo;
        }

        /// <summary>
        /// JSON shape for one attachment. filesize is the byte count as text. filebyte and
        /// filethump are not filled by reFileDinhKemDGR.
        /// </summary>
        public class FileInfo
        {
            public string filename { get; set; }
            public string filesize { get; set; }
            public string filebyte { get; set; }
            public string filethump { get; set; }
        }

        /// <summary>
        /// Deletes one attachment over FTP and, when the folder is left with no files, calls
        /// Web_s_thanhtoan_dinhkem to update the record named by the folder. Errors come back as
        /// the returned text instead of being thrown.
        /// </summary>
        [WebMethod, ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string DeleteFile(IXROLIX.cs.HamDungChung.ajaxGet2 ajaxGet2)
        {
            if (!listIdAdmin.Any(x => x == (string)HttpContext.Current.Session["WebUID"])) return "";
            string r_folder = ajaxGet2.get1;
            string r_filename = ajaxGet2.get2;
            string result = "";
            string url_filename = "";

            url_filename = ftp + r_folder + "/" + r_filename;

            try
            {
                // A path that fails the root check throws here, so the catch below returns the
                // exception text and no FTP request is made.
                if (!IsUnderFtpRoot(url_filename))
                {
                    throw new ArgumentException("Invalid file path.");
                }
                ftpRequest = (FtpWebRequest)WebRequest.Create(url_filename);
                ftpRequest.Credentials = new NetworkCredential(user, pass);
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;
                ftpRequest.Method = WebRequestMethods.Ftp.DeleteFile;
                // GetResponse performs the delete; an FTP error raises a WebException that ends up
                // in the catch below.
                ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                ftpResponse.Close();
                ftpRequest = null;
                result = "Đã xóa thành công!";

                // Re-lists the folder after the delete to decide whether any attachment remains.
                string[] directories = directoryList(r_folder);

                // With one file left, the listing "a.pdf|" splits into two entries, so the update
                // is skipped. With none left, the names stay null, the split fails inside
                // directoryList and it returns one empty entry, so the update runs. A failed
                // listing also yields one entry and triggers the update.
                if (directories.Length < 2)
                {
                    // Marks the record for r_folder through the dinhkem procedure, with "0" in the
                    // first and third positions.
                    pr.ThanhToanDinhKemParameter("0", r_folder, "0");
                    siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_s_thanhtoan_dinhkem", "u", pr.pname, pr.pvalue);
                }
            }
            catch (Exception ex)
            {
                // Returns the full exception text as the result, so the client receives it in
                // place of the success message.
                result = ex.ToString();
            }

            return result;
        }

        /// <summary>
        /// Accepts a URL only if it parses as absolute, lies under the ftp root according to
        /// Uri.IsBaseOf, and has no ".." path segment.
        /// </summary>
        private static bool IsUnderFtpRoot(string url)
        {
            Uri root = new Uri(ftp);
            Uri target;
            if (!Uri.TryCreate(url, UriKind.Absolute, out target) || !root.IsBaseOf(target))
            {
                return false;
            }
            // Unescaping before the split means a ".." written with percent escapes is caught too,
            // and backslashes count as separators as well as slashes.
            return !Uri.UnescapeDataString(target.AbsolutePath).Split('/', '\\').Any(s => s == "..");
        }

        /// <summary>
        /// Returns the names in an FTP folder as split from one "|"-joined string, so the last
        /// entry is always empty. Any failure, or an unsafe path, yields a single empty entry, and
        /// callers treat blank names as absent.
        /// </summary>
        public static string[] directoryList(string directory)
        {
            try
            {
                // Checked before any request is created, so a rejected folder never reaches the
                // server.
                if (!IsUnderFtpRoot(ftp + "/" + directory))
                {
                    return new string[] { "" };
                }
                ftpRequest = (FtpWebRequest)WebRequest.Create(ftp + "/" + directory);
                ftpRequest.Credentials = new NetworkCredential(user, pass);
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;
                // ListDirectory returns bare names one per line, which the loop below reads.
                ftpRequest.Method = WebRequestMethods.Ftp.ListDirectory;
                ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                ftpStream = ftpResponse.GetResponseStream();
                StreamReader reader = new StreamReader(ftpStream);
                string names = null;
                try
                {
                    // Each name is followed by "|". For a folder holding a.pdf and b.jpg, names
                    // becomes "a.pdf|b.jpg|".
                    while (reader.Peek() != -1)
                    {
                        names = names + reader.ReadLine() + "|";
                    }
                }
                catch (Exception e1)
                {
                    Console.WriteLine(e1.ToString());
                }

                // Closed reader first, then stream, then response. The request is reset to null so
                // later code in the same request does not reuse it.
                reader.Close();
                ftpStream.Close();
                ftpResponse.Close();
                ftpRequest = null;
                try
                {
                    // Splitting "a.pdf|b.jpg|" gives ["a.pdf", "b.jpg", ""]. For an empty folder
                    // names is still null, so Split throws and control falls through to the
                    // single-empty-entry return.
                    string[] arr = names.Split("|".ToCharArray());
                    return arr;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            // Reached after any caught failure. It returns one empty entry rather than an empty
            // array, which DeleteFile counts as fewer than two.
            return new string[] { "" };
        }

        #endregion
    }
}

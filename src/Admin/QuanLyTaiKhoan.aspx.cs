/*
 * Backs a page, restricted to sessions whose WebUID is "1", that lists, reads, saves and deletes
 * rows of Web_S_TaiKhoan and fills lists from Web_S_TaiKhoan_Nhom and Web_S_TaiKhoan_HoSoNhanSu.
 * Page_Load redirects any other session, and every static JSON page method first asks LaQuanTri
 * the same question, returning an empty result when it fails. Each method fills parameter arrays
 * on a fresh Pr, runs a stored procedure through the shared SIUD instance, and copies the first
 * result table into the nested classes. Saving hashes MatKhau with md5 before sending it. Save and
 * delete swallow database errors and always return an empty string.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Web.Script.Serialization;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Web.Script.Services;
using System.Web.Configuration;
using System.Security.Cryptography;

namespace IXROLIX.Admin
{
    public partial class QuanLyTaiKhoan : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The explicit cast throws on a non-string value; a missing value gives null, which
            // fails the check and redirects.
            userId = (string)Session["WebUID"];
            if(userId != "1")
            {
                Response.Redirect("/default.aspx");
            }
        }

        #region Tai khoan
        //Lấy danh sách tài khoản.
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<ThongTinTaiKhoan> ReDanhSachTaiKhoanView(IXROLIX.cs.HamDungChung.ajaxGet ajaxGet)
        {
            List<ThongTinTaiKhoan> rowCollection = new List<ThongTinTaiKhoan>();
            // With no context or no session, LaQuanTri returns false and the caller gets an empty
            // list without any database call.
            if (!LaQuanTri())
            {
                return rowCollection;
            }
            DataSet ds = new DataSet();
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();

            // Code "0" with every other field blank; all rows of the first table are returned.
            pr.TaiKhoanParameter("0", "", "", "", "", "", "");
            ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_TaiKhoan", "swp", pr.pname, pr.pvalue);

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Fills the name columns TenNhom and HoSoNhanSuTen; NhomId, HoSoNhanSuId and
                // MatKhau stay null in list results.
                rowCollection.Add(new ThongTinTaiKhoan
                {
                    Id = ds.Tables[0].Rows[i]["Id"].ToString(),
                    TaiKhoan = ds.Tables[0].Rows[i]["TaiKhoan"].ToString().Trim(),
                    TenHienThi = ds.Tables[0].Rows[i]["TenHienThi"].ToString().Trim(),
                    TenNhom = ds.Tables[0].Rows[i]["TenNhom"].ToString().Trim(),
                    HoSoNhanSuTen = ds.Tables[0].Rows[i]["HoSoNhanSuTen"].ToString().Trim(),
                });
            }
            return rowCollection;
        }

        //Lấy tài khoản
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static ThongTinTaiKhoan ReTaiKhoanView(IXROLIX.cs.HamDungChung.ajaxGet ajaxGet)
        {
            // On refusal the caller gets an object whose properties are all null rather than an
            // error.
            ThongTinTaiKhoan rowCollection = new ThongTinTaiKhoan();
            if (!LaQuanTri())
            {
                return rowCollection;
            }

            DataSet ds = new DataSet();
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
            // Code "4" with ajaxGet.get as the Id; at least one row is expected, since an empty
            // result makes Rows[0] throw.
            pr.TaiKhoanParameter("4", ajaxGet.get, "", "", "", "", "");
            ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_TaiKhoan", "swp", pr.pname, pr.pvalue);

            rowCollection.Id = ds.Tables[0].Rows[0]["Id"].ToString();
            rowCollection.TaiKhoan = ds.Tables[0].Rows[0]["TaiKhoan"].ToString().Trim();
            rowCollection.TenHienThi = ds.Tables[0].Rows[0]["TenHienThi"].ToString().Trim();
            // Unlike the list method, this fills the Id columns NhomId and HoSoNhanSuId rather
            // than the name columns.
            rowCollection.NhomId = ds.Tables[0].Rows[0]["NhomId"].ToString().Trim();
            rowCollection.HoSoNhanSuId = ds.Tables[0].Rows[0]["HoSoNhanSuId"].ToString().Trim();
            return rowCollection;
        }

        //Lấy danh sách nhóm tài khoản.
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<ThongTinTaiKhoanNhom> ReDanhSachNhomTaiKhoanView(IXROLIX.cs.HamDungChung.ajaxGet ajaxGet)
        {
            List<ThongTinTaiKhoanNhom> rowCollection = new List<ThongTinTaiKhoanNhom>();
            if (!LaQuanTri()) return rowCollection;
            DataSet ds = new DataSet();
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();

            // Eight parameters, all blank except the "0" code.
            pr.TaiKhoanNhomParameter("0", "", "", "", "", "", "","");
            ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_TaiKhoan_Nhom", "swp", pr.pname, pr.pvalue);

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                rowCollection.Add(new ThongTinTaiKhoanNhom
                {
                    Id = ds.Tables[0].Rows[i]["Id"].ToString(),
                    MaNhom = ds.Tables[0].Rows[i]["MaNhom"].ToString().Trim(),
                    TenNhom = ds.Tables[0].Rows[i]["TenNhom"].ToString().Trim(),
                    DienGiai = ds.Tables[0].Rows[i]["DienGiai"].ToString().Trim(),
                    NhomCha = ds.Tables[0].Rows[i]["NhomCha"].ToString().Trim(),
                    ThemTaiKhoan = ds.Tables[0].Rows[i]["ThemTaiKhoan"].ToString().Trim(),
                    ThuTu = ds.Tables[0].Rows[i]["ThuTu"].ToString().Trim(),
                });
            }
            return rowCollection;
        }

        //Lấy danh sách hồ sơ nhân sự.
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<HoSoNhanSu> ReDanhSachHoSoNhanSuView(IXROLIX.cs.HamDungChung.ajaxGet ajaxGet)
        {
            List<HoSoNhanSu> rowCollection = new List<HoSoNhanSu>();
            if (!LaQuanTri()) return rowCollection;
            DataSet ds = new DataSet();
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();

            pr.HoSoNhanSuParameter("0");
            ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_TaiKhoan_HoSoNhanSu", "swp", pr.pname, pr.pvalue);

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // These three values are copied without trimming, unlike the other list methods.
                rowCollection.Add(new HoSoNhanSu {
                    HoSoNhanSuId = ds.Tables[0].Rows[i]["HoSoNhanSuId"].ToString(),
                    HoSoNhanSuTen = ds.Tables[0].Rows[i]["HoSoNhanSuTen"].ToString(),
                    HoSoNhanSuTenPhong = ds.Tables[0].Rows[i]["HoSoNhanSuTenPhong"].ToString(),
                });
            }
            return rowCollection;
        }

        //Insert/Update tài khoản
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string IUTaiKhoan(ThongTinTaiKhoan ThongTinTaiKhoan)
        {
            string matKhauCryt = "";
            string iu;
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
            if (!LaQuanTri())
            {
                return "";
            }

            // A blank Id picks code "1", any other Id picks code "2".
            if (ThongTinTaiKhoan.Id.Trim() == "")
            {
                iu = "1";
            }
            else
            {
                iu = "2";
            }

            // A blank password leaves matKhauCryt empty, and that empty string is what gets passed
            // on.
            if (ThongTinTaiKhoan.MatKhau.Trim() != "")
            {
                matKhauCryt = md5(ThongTinTaiKhoan.MatKhau.Trim());
            }

            // && binds tighter than ||, so this reads (code "1" and a password given) or code "2".
            // Examples: Id "" with password "abc" is sent with its 32-character hash; Id "12" with
            // a blank password is sent with an empty hash; Id "" with a blank password is dropped
            // with no message.
            if (iu == "1" && matKhauCryt != "" ||
                iu == "2")
            {
                // A blank TaiKhoan also drops the request with no message.
                if (ThongTinTaiKhoan.TaiKhoan.Trim() != "")
                {
                    pr.TaiKhoanParameter(iu, ThongTinTaiKhoan.Id.Trim(), ThongTinTaiKhoan.TaiKhoan.Trim(), matKhauCryt, ThongTinTaiKhoan.TenHienThi.Trim(), ThongTinTaiKhoan.NhomId.Trim(), ThongTinTaiKhoan.HoSoNhanSuId.Trim());
                    // Errors from the stored procedure are swallowed, so the caller sees the same
                    // empty string whether or not the write happened.
                    try
                    {
                        siud.UpdateSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_TaiKhoan", "swp", pr.pname, pr.pvalue);
                    }
                    catch { }
                }
            }
            return "";
        }
        //Delete tài khoản
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string DTaiKhoan(IXROLIX.cs.HamDungChung.ajaxGet ajaxGet)
        {
            if (!LaQuanTri())
            {
                return "";
            }
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
            // Code "3" with ajaxGet.get as the Id; as with saving, failures are swallowed and the
            // return value is always empty.
            pr.TaiKhoanParameter("3", ajaxGet.get, "", "", "", "", "");
            try
            {
                siud.UpdateSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_TaiKhoan", "swp", pr.pname, pr.pvalue);
            }
            catch { }

            return "";
        }

        /// <summary>
        /// Shared guard for every page method here: true only when a current HttpContext and
        /// session exist and WebUID is the string "1"; the as-cast turns a non-string value into
        /// null, so the check fails instead of throwing.
        /// </summary>
        private static bool LaQuanTri()
        {
            HttpContext context = HttpContext.Current;
            return context != null && context.Session != null && (context.Session["WebUID"] as string) == "1";
        }

        #region Ma hoa mat khau vao CSDL
        /// <summary>
        /// UTF-8 encodes the text and returns the 16-byte MD5 digest.
        /// </summary>
        public static byte[] encryptData(string data)
        {
            MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();
            byte[] hashedBytes;
            UTF8Encoding encoder = new UTF8Encoding();
            hashedBytes = md5Hasher.ComputeHash(encoder.GetBytes(data));
            return hashedBytes;
        }

        /// <summary>
        /// BitConverter gives dash-separated uppercase pairs, so removing the dashes and
        /// lowercasing yields 32 lowercase hex characters; for example, bytes 0x0A, 0xFF become
        /// "0A-FF" and then "0aff".
        /// </summary>
        public static string md5(string data)
        {
            return BitConverter.ToString(encryptData(data)).Replace("-", "").ToLower();
        }
        #endregion
        #endregion
        #region Class
        /// <summary>
        /// Serves both as the save payload for IUTaiKhoan and as the read result; MatKhau is only
        /// read on the way in and never filled on the way out.
        /// </summary>
        public class ThongTinTaiKhoan
        {
            public string Id { get; set; }
            public string TaiKhoan { get; set; }
            public string MatKhau { get; set; }
            public string TenHienThi { get; set; }
            public string NhomId { get; set; }
            public string TenNhom { get; set; }
            public string HoSoNhanSuId { get; set; }
            public string HoSoNhanSuTen { get; set; }
        }
        /// <summary>
        /// Row of Web_S_TaiKhoan_Nhom as returned, with every column kept as trimmed text, ThuTu
        /// included.
        /// </summary>
        public class ThongTinTaiKhoanNhom
        {
            public string Id { get; set; }
            public string MaNhom { get; set; }
            public string TenNhom { get; set; }
            public string DienGiai { get; set; }
            public string NhomCha { get; set; }
            public string ThemTaiKhoan { get; set; }
            public string ThuTu { get; set; }
        }
        /// <summary>
        /// Row of Web_S_TaiKhoan_HoSoNhanSu, kept as untrimmed text.
        /// </summary>
        public class HoSoNhanSu
        {
            public string HoSoNhanSuId { get; set; }
            public string HoSoNhanSuTen { get; set; }
            public string HoSoNhanSuTenPhong { get; set; }
        }
        #endregion
        #region Khai bao bien he thong
        /// <summary>
        /// Set per request in Page_Load from the session; the static page methods check the session
        /// through LaQuanTri instead.
        /// </summary>
        private string userId = "";
        /// <summary>
        /// Static so the static page methods can reach it; one instance is shared by every request.
        /// </summary>
        private static IXROLIX.cs.SIUD siud = new IXROLIX.cs.SIUD();
        #endregion
    }
}

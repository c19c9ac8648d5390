/*
 * Serves AJAX page methods that list, look up, check, add, update and delete supplier
 * payment-on-behalf records through the single stored procedure Web_S_ThanhToan_ChiHo_NCC. Each
 * method first fills the shared pr parameter object; the first argument selects the operation ("0"
 * list, "4" by Id, "5" by NCC, "7" by KiHieuHoaDon1, "1"/"2" insert/update, "3" delete, "6"
 * check). It then runs the procedure through siud.ScripSIUD against _connectionStringCARGO and
 * reads the first table of the returned DataSet. The write methods take the user from
 * Session["WebUID"].
 */
using IXROLIX.cs;
using DevExpress.XtraReports.UI;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Mail;
using static IXROLIX.cs.HamDungChung;


namespace IXROLIX
{
    public class QuanLyChiHoNCC : System.Web.UI.Page
    {
        /// <summary>
        /// These properties are static only in syntax: each getter resolves through
        /// HttpContext.Current.Items, so every request gets its own instances. Calls within one
        /// request share them.
        /// </summary>
        static SIUD siud { get { return PerRequest<SIUD>("QuanLyChiHoNCC.siud"); } }
        static Pr pr { get { return PerRequest<Pr>("QuanLyChiHoNCC.pr"); } }
        /// <summary>
        /// The setter replaces the cached DataSet. Each query method stores the procedure's result
        /// here before reading Tables[0].
        /// </summary>
        static DataSet ds { get { return PerRequest<DataSet>("QuanLyChiHoNCC.ds"); } set { HttpContext.Current.Items["QuanLyChiHoNCC.ds"] = value; } }
        /// <summary>
        /// Returns "" until a write method stores the session user for this request.
        /// </summary>
        static string userid { get { return (string)HttpContext.Current.Items["QuanLyChiHoNCC.userid"] ?? ""; } set { HttpContext.Current.Items["QuanLyChiHoNCC.userid"] = value; } }

        /// <summary>
        /// Creates a T on the first access under key and returns that same object on later accesses
        /// in the request. A value of another type stored under the same key would make the cast
        /// throw.
        /// </summary>
        private static T PerRequest<T>(string key) where T : new()
        {
            var items = HttpContext.Current.Items;
            if (items[key] == null)
            {
                items[key] = new T();
            }
            return (T)items[key];
        }
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Id is only filled by reNCC, and bin and content only by reChiHoByHoaDonKH. The other
        /// lookups leave those properties null.
        /// </summary>
        public class ChiHo_NCC
        {
            public string Id { get; set; }
            public string NCC { get; set; }
            public string TenCty { get; set; }
            public string SoTK { get; set; }
            public string NganHang { get; set; }
            public string NguoiHuongThu { get; set; }
            public string KiHieuHoaDon1 { get; set; }
            public string KiHieuHoaDon2 { get; set; }
            public string bin { get; set; }
            public string content { get; set; }
        }
        [System.Web.Services.WebMethod]
        public static List<ChiHo_NCC> reNCC(HamDungChung.ajaxGet ajaxGet)
        {
            List<ChiHo_NCC> c = new List<ChiHo_NCC>();

            // Mode "0" with every other slot empty asks the procedure for the full list.
            pr.ChiHoNCCPrameter("0", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(_connectionStringCARGO, "Web_S_ThanhToan_ChiHo_NCC", "swp", pr.pname, pr.pvalue);

            if (ds.Tables[0].Rows.Count > 0)
            {
                // ToString turns a DBNull column into "", so list entries never carry null
                // strings. An empty table yields an empty list.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    c.Add(new ChiHo_NCC()
                    {
                        Id = dr["Id"].ToString(),
                        NCC = dr["NCC"].ToString(),
                        TenCty = dr["TenCty"].ToString(),
                        SoTK = dr["SoTK"].ToString(),
                        NganHang = dr["NganHang"].ToString(),
                        NguoiHuongThu = dr["NguoiHuongThu"].ToString(),
                        KiHieuHoaDon1 = dr["KiHieuHoaDon1"].ToString(),
                        KiHieuHoaDon2 = dr["KiHieuHoaDon2"].ToString()
                    });
                }
            };

            return c;
        }
        [System.Web.Services.WebMethod]
        public static ChiHo_NCC reNCCById(HamDungChung.ajaxGet ajaxGet)
        {
            ChiHo_NCC c = new ChiHo_NCC();

            // The Id goes in the second slot. With no rows, an object with all properties null is
            // returned, and Id is never copied back.
            pr.ChiHoNCCPrameter("4", ajaxGet.get, "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(_connectionStringCARGO, "Web_S_ThanhToan_ChiHo_NCC", "swp", pr.pname, pr.pvalue);

            if (ds.Tables[0].Rows.Count > 0)
            {
                c.NCC = ds.Tables[0].Rows[0]["NCC"].ToString();
                c.TenCty = ds.Tables[0].Rows[0]["TenCty"].ToString();
                c.SoTK = ds.Tables[0].Rows[0]["SoTK"].ToString();
                c.NganHang = ds.Tables[0].Rows[0]["NganHang"].ToString();
                c.NguoiHuongThu = ds.Tables[0].Rows[0]["NguoiHuongThu"].ToString();
                c.KiHieuHoaDon1 = ds.Tables[0].Rows[0]["KiHieuHoaDon1"].ToString();
                c.KiHieuHoaDon2 = ds.Tables[0].Rows[0]["KiHieuHoaDon2"].ToString();
            }

            return c;
        }

        [System.Web.Services.WebMethod]
        public static ChiHo_NCC reNCCByNCC(HamDungChung.ajaxGet ajaxGet)
        {
            ChiHo_NCC c = new ChiHo_NCC();

            // The NCC value goes in the third slot, the same position InsertUpdateNCC uses for
            // NCC.
            pr.ChiHoNCCPrameter("5", "", ajaxGet.get, "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(_connectionStringCARGO, "Web_S_ThanhToan_ChiHo_NCC", "swp", pr.pname, pr.pvalue);

            if (ds.Tables[0].Rows.Count > 0)
            {
                c.NCC = ds.Tables[0].Rows[0]["NCC"].ToString();
                c.TenCty = ds.Tables[0].Rows[0]["TenCty"].ToString();
                c.SoTK = ds.Tables[0].Rows[0]["SoTK"].ToString();
                c.NganHang = ds.Tables[0].Rows[0]["NganHang"].ToString();
                c.NguoiHuongThu = ds.Tables[0].Rows[0]["NguoiHuongThu"].ToString();
                c.KiHieuHoaDon1 = ds.Tables[0].Rows[0]["KiHieuHoaDon1"].ToString();
                c.KiHieuHoaDon2 = ds.Tables[0].Rows[0]["KiHieuHoaDon2"].ToString();
            }

            return c;
        }

        [System.Web.Services.WebMethod]
        public static ChiHo_NCC reChiHoByHoaDonKH(HamDungChung.ajaxGet ajaxGet)
        {
            ChiHo_NCC c = new ChiHo_NCC();

            // The lookup value goes in the KiHieuHoaDon1 slot. Only the bank fields plus bin and
            // content are read from the first row.
            pr.ChiHoNCCPrameter("7", "", "", "", "", "", "", ajaxGet.get, "", "", "");
            ds = siud.ScripSIUD(_connectionStringCARGO, "Web_S_ThanhToan_ChiHo_NCC", "swp", pr.pname, pr.pvalue);

            if (ds.Tables[0].Rows.Count > 0)
            {
                c.SoTK = ds.Tables[0].Rows[0]["SoTK"].ToString();
                c.NganHang = ds.Tables[0].Rows[0]["NganHang"].ToString();
                c.NguoiHuongThu = ds.Tables[0].Rows[0]["NguoiHuongThu"].ToString();
                c.bin = ds.Tables[0].Rows[0]["bin"].ToString();
                c.content = ds.Tables[0].Rows[0]["content"].ToString();
            }

            return c;
        }
        [System.Web.Services.WebMethod]
        public static string InsertUpdateNCC(ChiHo_NCC chiHo_NCC)
        {
            // Mode "1" inserts. An Id of "" keeps it, while any other Id, null included, switches
            // to "2" (update). For example, Id "" gives "1" and Id "15" gives "2".
            var iu = "1";
            // nếu id có dữ liệu
            userid = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            if (chiHo_NCC.Id != "")
            {
                iu = "2";
            }
            // Any exception from the procedure call becomes the string "lỗi" instead of
            // propagating. Callers must compare the returned text against "ok".
            try
            {
                pr.ChiHoNCCPrameter(iu, chiHo_NCC.Id, chiHo_NCC.NCC, chiHo_NCC.TenCty, chiHo_NCC.SoTK, chiHo_NCC.NganHang, chiHo_NCC.NguoiHuongThu, chiHo_NCC.KiHieuHoaDon1, chiHo_NCC.KiHieuHoaDon2, userid, "");
                siud.ScripSIUD(_connectionStringCARGO, "Web_S_ThanhToan_ChiHo_NCC", "swp", pr.pname, pr.pvalue);
            }
            catch (Exception)
            {
                return "lỗi";
            }
            return "ok";
        }
        [System.Web.Services.WebMethod]
        public static string DeleteNCC(HamDungChung.ajaxGet ajaxGet)
        {
            userid = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            try
            {
                // xoá NCC : parameter get=@Id, @userId
                pr.ChiHoNCCPrameter("3", ajaxGet.get, "", "", "", "", "", "", "", userid, "");
                siud.ScripSIUD(_connectionStringCARGO, "Web_S_ThanhToan_ChiHo_NCC", "swp", pr.pname, pr.pvalue);
            }
            catch (Exception)
            {
                // Failure is reported only through this string, matching InsertUpdateNCC.
                return "lỗi";
            }
            return "ok";
        }
        [System.Web.Services.WebMethod]
        public static string checkNCC(HamDungChung.ajaxGet ajaxGet)
        {
            // The method returns the checkNCC column of the first row as text.
            string check = "";
            try
            {
                pr.ChiHoNCCPrameter("6", "", ajaxGet.get, "", "", "", "", "", "", "", "");
                ds = siud.ScripSIUD(_connectionStringCARGO, "Web_S_ThanhToan_ChiHo_NCC", "swp", pr.pname, pr.pvalue);
                check = ds.Tables[0].Rows[0]["checkNCC"].ToString();
            }
            catch (Exception)
            {
                // An empty result throws on Rows[0] and lands here too, so "no rows" and a failed
                // call both return "0".
                check = "0";
            }
            return check;
        }
    }
}

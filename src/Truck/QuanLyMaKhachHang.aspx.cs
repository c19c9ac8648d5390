/*
 * Backs a page for the truck customer list. Page_Load sends any session whose WUGroup is not "1"
 * to ../Default.aspx, and each JSON page method repeats that check before touching the database.
 * All three methods build parameters with cs.Pr.TruckKhachHangParameter and call the single
 * procedure Web_S_Truck_KhachHang, choosing the operation with a leading mode code: "0" or "4" to
 * read, "1" or "2" to save, "3" to delete. Reads go through ScripSIUD and return CKhachHang rows,
 * while writes go through UpdateSIUD and answer an empty string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.Web.Services;

namespace IXROLIX.Truck
{
    public partial class QuanLyMaKhachHang : System.Web.UI.Page
    {
        private static cs.SIUD siud = new cs.SIUD();

        protected void Page_Load(object sender, EventArgs e)
        {
            string WUGroup = (string)Session["WUGroup"];
            string userid = (string)Session["WebUID"];
            // A missing session value casts to null, which also differs from "1", so sessions
            // without a group are redirected too.
            if(WUGroup!="1")
            {
                Response.Redirect("../Default.aspx");
            }
        }

        public class CKhachHang
        {
            public string Id { get; set; }
            public string MaKH { get; set; }
            public string TenCongTy { get; set; }
            public string DiaChi { get; set; }
            public string MaSoThue { get; set; }
            public string GhiChu { get; set; }
            public string NguoiTao { get; set; }
            public string NgayTao { get; set; }
            public string NguoiSua { get; set; }
            public string NgaySua { get; set; }
        }

        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<CKhachHang> LoadKhachHang(cs.HamDungChung.ajaxGet ajaxGet)
        {
            List<CKhachHang> model = new List<CKhachHang>();
            // Static page methods do not run Page_Load, so the group check is repeated here; other
            // callers get an empty list.
            if ((string)HttpContext.Current.Session["WUGroup"] != "1") return model;
            string sua = "0";
            // A get value of "0" keeps mode "0". Any other value, such as "15", sends mode "4"
            // with that value as the id argument.
            if (ajaxGet.get != "0")
            {
                sua = "4";
            }
            cs.Pr pr = new cs.Pr();
            pr.TruckKhachHangParameter(sua, ajaxGet.get,"","","","","","");
            System.Data.DataSet ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_Truck_KhachHang", "swp", pr.pname, pr.pvalue);
            // Tables[0] is read without checking the table count, so the procedure must return a
            // result table for both read modes.
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    model.Add(new CKhachHang
                    {
                        Id = ds.Tables[0].Rows[i]["Id"].ToString(),
                        MaKH = ds.Tables[0].Rows[i]["MaKH"].ToString(),
                        TenCongTy = ds.Tables[0].Rows[i]["TenCongTy"].ToString(),
                        DiaChi = ds.Tables[0].Rows[i]["DiaChi"].ToString(),
                        MaSoThue = ds.Tables[0].Rows[i]["MaSoThue"].ToString(),
                        GhiChu = ds.Tables[0].Rows[i]["GhiChu"].ToString(),
                        NguoiTao = ds.Tables[0].Rows[i]["NguoiTao"].ToString(),
                        NgayTao = ds.Tables[0].Rows[i]["NgayTao"].ToString(),
                        NguoiSua = ds.Tables[0].Rows[i]["NguoiSua"].ToString(),
                        NgaySua = ds.Tables[0].Rows[i]["NgaySua"].ToString()

                    });
                }
            }
            return model;
        }
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string ThemSuaKhachHang(CKhachHang cKhachHang)
        {
            if ((string)HttpContext.Current.Session["WUGroup"] != "1")
            {
                return "";
            }
            // Throws if WebUID is absent from the session, even when WUGroup is "1".
            string userid = HttpContext.Current.Session["WebUID"].ToString();
            cs.Pr pr = new cs.Pr();
            string them = "1";
            // Only an empty or "0" Id selects insert mode "1"; any other value, null included,
            // selects update mode "2" with that Id.
            if (cKhachHang.Id != "" && cKhachHang.Id != "0")
            {
                them = "2";
            }
            pr.TruckKhachHangParameter(them,cKhachHang.Id,cKhachHang.MaKH,cKhachHang.TenCongTy,cKhachHang.DiaChi,cKhachHang.MaSoThue,cKhachHang.GhiChu,userid);
            siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_Truck_KhachHang", "swp", pr.pname, pr.pvalue);
            return "";
        }
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string XoaKhachHang(cs.HamDungChung.ajaxGet ajaxGet)
        {
            if ((string)HttpContext.Current.Session["WUGroup"] != "1")
            {
                return "";
            }
            string userid = HttpContext.Current.Session["WebUID"].ToString();
            cs.Pr pr = new cs.Pr();
            // Mode "3" needs only the id and the user, so the other fields are sent as empty
            // strings.
            pr.TruckKhachHangParameter("3", ajaxGet.get, "", "", "", "", "", userid);
            siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_Truck_KhachHang", "swp", pr.pname, pr.pvalue);
            return "";
        }
    }
}

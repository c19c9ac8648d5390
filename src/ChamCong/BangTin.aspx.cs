/*
 * Backs a page that only sessions whose WUGroup is "1" may use: Page_Load redirects everyone else,
 * and each page method repeats the check and answers with an empty result instead. Both page
 * methods go through DanhSachChamCong, which calls Cc_chitietcong in mode "6" with either a
 * clocking id or a day and maps the first result table into ChamCongBangTin objects.
 * ReDanhSachChamCong passes the day and gets every row, while ReChamCongWithId passes the id and
 * keeps only the first row.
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


namespace IXROLIX.ChamCong
{
    public partial class BangTin : System.Web.UI.Page
    {
        #region "Khởi tạo"
        private string WUGroup = "";

        #endregion
        #region Method PageLoad
        protected void Page_Load(object sender, EventArgs e)
        {
            
            // A missing session value casts to null, which also differs from "1", so sessions
            // without any group are redirected too.
            WUGroup = (string)Session["WUGroup"];
            if (WUGroup != "1")
            {
                Response.Redirect("/default.aspx");
            }
        }
        #endregion
        private static IXROLIX.cs.SIUD siud = new cs.SIUD();
        #region class ChamCongBangTin
        public class ChamCongBangTin
        {
            public string Id { get; set; }
            public string NhanVienId { get; set; }
            public string NgayGioChamCong { get; set; }
            public string LoaiChamCong { get; set; }
            public string TenNhanVien { get; set; }
            public string TenChucDanh { get; set; }
            public string PhongBan { get; set; }
            public string TenDiaDiem { get; set; }
            public string GhiChu { get; set; } 
        }
        #endregion
        #region Method Load/IUD // 
        #region Load 
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<ChamCongBangTin> ReDanhSachChamCong(cs.HamDungChung.ajaxGet ajaxGet)
        {
            // Page methods are called straight from script and do not run Page_Load, so the group
            // check has to be repeated here.
            if ((string)HttpContext.Current.Session["WUGroup"] != "1") return new List<ChamCongBangTin>();
            return DanhSachChamCong("", ajaxGet.get);
        }

        // The clockings of a day, or the one clocking of chamCongId.
        private static List<ChamCongBangTin> DanhSachChamCong(string chamCongId, string ngay)
        {
            List<ChamCongBangTin> list = new List<ChamCongBangTin>();
            IXROLIX.cs.Pr pr = new cs.Pr();
            pr.ChiTietCongParameter("6", "", "", "", chamCongId, "", ngay, "", "", "");
            DataSet ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringChamCong, "Cc_chitietcong", "swp", pr.pname, pr.pvalue);
            // Guards against a result with no tables or no rows, which yields an empty list. The
            // Id property is not assigned from the row, so it serializes as null.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow r in ds.Tables[0].Rows)
                {
                    list.Add(new ChamCongBangTin
                    {
                        NhanVienId = r["NhanVienId"].ToString(),
                        NgayGioChamCong = r["NgayGioChamCong"].ToString(),
                        LoaiChamCong = r["LoaiChamCong"].ToString(),
                        TenNhanVien = r["TenNhanVien"].ToString(),
                        TenChucDanh = r["TenChucDanh"].ToString(),
                        PhongBan = r["PhongBan"].ToString(),
                        TenDiaDiem = r["TenDiaDiem"].ToString(),
                        GhiChu = r["GhiChu"].ToString()
                    });
                }
            }
            return list;

        }

        

        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static ChamCongBangTin ReChamCongWithId(cs.HamDungChung.ajaxGet ajaxGet)
        {
            if ((string)HttpContext.Current.Session["WUGroup"] != "1") return new ChamCongBangTin();
            var rs = DanhSachChamCong(ajaxGet.get, "");
            // When no row comes back, an object with all properties null is returned instead of
            // null; if the id matches several rows, only the first is kept.
            return rs.Count > 0 ? rs[0] : new ChamCongBangTin();
        }
        #endregion 
       
        #endregion
    }
}

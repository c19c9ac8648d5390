/*
 * Feeds browser script with JSON from static page methods, while Page_Load lets only session group
 * "1" or "26" see the page itself. The static methods cannot use the page instance, so each read
 * method reads WUGroup from the session again and returns an empty result for other groups.
 * Otherwise it runs a stored procedure through the shared siud and copies each row, column by
 * column, into the string-only classes nested below. LoadChiTietCong and CapNhatChamCong both call
 * Cc_chitietcong, one to read rows plus a log table and one to write a change, and the write is
 * gated by WebUID against listIdAdmin rather than by group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using IXROLIX.cs;
using System.Data;

namespace IXROLIX
{
    public partial class BCC : System.Web.UI.Page
    {
        /// <summary>
        /// Set from the session on each full page request; the static web methods cannot reach this
        /// instance field and read the session themselves.
        /// </summary>
        string WUGroup = "";
        /// <summary>
        /// Static, so one instance is shared by every request and thread that calls this page's
        /// methods.
        /// </summary>
        private static SIUD siud = new SIUD();
        /// <summary>
        /// WebUID values allowed to write through CapNhatChamCong; matching is exact string
        /// equality, so "01" does not match "1".
        /// </summary>
        static List<string> listIdAdmin = new List<string>(new string[] { "1", "12", "94", "103" });



        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing session key gives null here, which fails the check below and leads to the
            // redirect.
            WUGroup = (string)Session["WUGroup"];

            // The empty branch is the allowed case; every other value, null included, falls to the
            // redirect.
            if (WUGroup == "1" || WUGroup == "26")
            {
            }
            else
            {
                // Response.Redirect with one argument ends the response, so the rest of the page
                // lifecycle does not run for other groups.
                Response.Redirect("/default.aspx");
            }
        }

        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<ThongTinChamCong> LoadTrangThaiChamCong(HamDungChung.ajaxGet ajaxGet)
        {
            List<ThongTinChamCong> listChamCongs = new List<ThongTinChamCong>();
            // "as string" yields null when the key is absent, and null fails both comparisons, so
            // a caller without a session gets an empty list rather than an error.
            string wuGroup = HttpContext.Current.Session["WUGroup"] as string;
            if (wuGroup != "1" && wuGroup != "26")
            {
                return listChamCongs;
            }
            Pr pr = new Pr();
            pr.IUParameter("0");
            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringChamCong, "Cc_trangthai", "swp", pr.pname, pr.pvalue);

            // ToString turns DBNull into an empty string and dates into text in the server's
            // culture format, so the client receives only strings.
            foreach (DataRow dataRow in ds.Tables[0].Rows)
            {
                listChamCongs.Add(new ThongTinChamCong()
                {
                    NhanVienID = dataRow["NhanVienID"].ToString(),
                    TenNhanVien = dataRow["TenNhanVien"].ToString(),
                    SDT = dataRow["SDT"].ToString(),
                    NgaySinh = dataRow["NgaySinh"].ToString(),
                    TenChucDanh = dataRow["TenChucDanh"].ToString(),
                    TenDiaDiem = dataRow["TenDiaDiem"].ToString(),
                    BoPhan = dataRow["BoPhan"].ToString(),
                    NgayNghiViec = dataRow["NgayNghiViec"].ToString(),
                    LoaiChamCongCuoi = dataRow["LoaiChamCongCuoi"].ToString(),
                    NgayGioChamCongCuoi = dataRow["NgayGioChamCongCuoi"].ToString()
                }
                );
            }
            return listChamCongs;
        }

        private void LoadData()
        {

        }


        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static TongHopChiTietCong LoadChiTietCong(HamDungChung.ajaxGet4 ajaxGet4)
        {
            TongHopChiTietCong tongHopChiTietCong = new TongHopChiTietCong();
            List<ChiTietCong> listChamCongs = new List<ChiTietCong>();
            List<ChiTietCongLog> listChiTietCongLogs = new List<ChiTietCongLog>();
            // Same group gate as LoadTrangThaiChamCong; both lists are still assigned so the
            // client always gets two arrays rather than null.
            string wuGroup = HttpContext.Current.Session["WUGroup"] as string;
            if (wuGroup != "1" && wuGroup != "26")
            {
                tongHopChiTietCong.chiTietCongs = listChamCongs;
                tongHopChiTietCong.chiTietCongLogs = listChiTietCongLogs;
                return tongHopChiTietCong;
            }
            Pr pr = new Pr();
            // get4 chooses the mode: an empty get4 sends "0", and any other value sends "4" and
            // also passes get4 on. With get4 "" the call runs in mode "0" and the log table is
            // read below; with get4 "17" it runs in mode "4" and only the first table is used.
            pr.ChiTietCongParameter(ajaxGet4.get4 == "" ? "0" : "4", ajaxGet4.get1, ajaxGet4.get2, ajaxGet4.get3, ajaxGet4.get4, "", "", "", "", "");
            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringChamCong, "Cc_chitietcong", "swp", pr.pname, pr.pvalue);

            // An empty or missing first table leaves chiTietCongs as an empty list.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dataRow in ds.Tables[0].Rows)
                {
                    listChamCongs.Add(new ChiTietCong()
                    {
                        ChamCongId = dataRow["ChamCongId"].ToString(),
                        NhanVienId = dataRow["NhanVienId"].ToString(),
                        NgayGioChamCong = dataRow["NgayGioChamCong"].ToString(),
                        LoaiChamCong = dataRow["LoaiChamCong"].ToString(),
                    }
                );
                }
            }

            // The second table is read only in mode "0"; in mode "4" it is ignored even if the
            // procedure returns one.
            if (ajaxGet4.get4 == "" && ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
            {
                foreach (DataRow dataRow in ds.Tables[1].Rows)
                {
                    listChiTietCongLogs.Add(new ChiTietCongLog()
                    {
                        Id = dataRow["Id"].ToString(),
                        NguoiTaoSua = dataRow["NguoiTaoSua"].ToString(),
                        TenNguoiTaoSua = dataRow["TenNguoiTaoSua"].ToString(),
                        NgayTaoSua = dataRow["NgayTaoSua"].ToString(),
                        NhanVienId = dataRow["NhanVienId"].ToString(),
                        LoaiChamCongCu = dataRow["LoaiChamCongCu"].ToString(),
                        LoaiChamCong = dataRow["LoaiChamCong"].ToString(),
                        NgayGioChamCongCu = dataRow["NgayGioChamCongCu"].ToString(),
                        NgayGioChamCong = dataRow["NgayGioChamCong"].ToString(),
                        NoiDung = dataRow["NoiDung"].ToString(),
                        LyDo = dataRow["LyDo"].ToString(),
                    }
                );
                }
            }

            tongHopChiTietCong.chiTietCongs = listChamCongs;
            tongHopChiTietCong.chiTietCongLogs = listChiTietCongLogs;
            return tongHopChiTietCong;
        }

        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string CapNhatChamCong(HamDungChung.ajaxGet6 ajaxGet6)
        {
            // There is no group check in this method; the only gate is the listIdAdmin match
            // below.
            string WebUID = HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr();
            // Stays "error" unless the write branch runs.
            string restream = "error";
            string loaiThaotac = "";
            // get1 is the operation code and is sent unchanged. Codes "1", "2" and "3" also get a
            // label that is stored with the change, and any other code leaves the label empty.
            switch (ajaxGet6.get1)
            {
                case "1":
                    loaiThaotac = "Thêm";
                    break;
                case "2":
                    loaiThaotac = "Sửa";
                    break;
                case "3":
                    loaiThaotac = "Xóa";
                    break;
            }
            // A caller whose WebUID is not in listIdAdmin gets "error", and no database call is
            // made.
            if (listIdAdmin.Any(x => x == WebUID))
            {

                // Arguments are positional: operation code, two blanks where the read path puts
                // its first two filters, get2 to get5, the acting WebUID, the label, then get6.
                // Their order must match ChiTietCongParameter.
                pr.ChiTietCongParameter(ajaxGet6.get1, "", "", ajaxGet6.get2, ajaxGet6.get3, ajaxGet6.get4, ajaxGet6.get5, WebUID, loaiThaotac, ajaxGet6.get6);
                siud.UpdateSIUD(HamDungChung._connectionStringChamCong, "Cc_chitietcong", "swp", pr.pname, pr.pvalue);
                // "ok" means only that UpdateSIUD returned; rows affected are not checked, and an
                // exception from it reaches the client instead.
                restream = "ok";
            }
            return restream;
        }

        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<KPINoiBai> kPINoiBais(HamDungChung.ajaxGet3 ajaxGet3)
        {
            List<KPINoiBai> listKPINoiBais = new List<KPINoiBai>();
            string wuGroup = HttpContext.Current.Session["WUGroup"] as string;
            if (wuGroup != "1" && wuGroup != "26")
            {
                return listKPINoiBais;
            }
            string WebUID = HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr();
            // get1 to get3 pass through unchanged after a leading "0".
            pr.ThongKeKPIThang("0",ajaxGet3.get1,ajaxGet3.get2,ajaxGet3.get3);
            // This method uses the CARGO connection and WEB_S_KPI, unlike the others; the null
            // check below turns a null result into an empty list.
            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "WEB_S_KPI", "swp", pr.pname, pr.pvalue);
            
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dataRow in ds.Tables[0].Rows)
                {
                    listKPINoiBais.Add(new KPINoiBai()
                    {
                        UserName = dataRow["UserName"].ToString(),
                        HoTen = dataRow["HoTen"].ToString(),
                        HX_MAWB_TaiLieu = dataRow["HX_MAWB_TaiLieu"].ToString(),
                        HX_PCS_ChupAnh = dataRow["HX_PCS_ChupAnh"].ToString(),
                        HX_KG_CheckHang = dataRow["HX_KG_CheckHang"].ToString(),
                        HX_KG_CayHang = dataRow["HX_KG_CayHang"].ToString(),
                        HX_Doc_GiaoDoc = dataRow["HX_Doc_GiaoDoc"].ToString(),
                        HN_HAWB_TaiLieu = dataRow["HN_HAWB_TaiLieu"].ToString(),
                        HN_SoKien_KhaiThac = dataRow["HN_SoKien_KhaiThac"].ToString(),
                        HLG_MAWB_LamDoc = dataRow["HLG_MAWB_LamDoc"].ToString(),
                        TK_AirLine_GiaoTKVCDL = dataRow["TK_AirLine_GiaoTKVCDL"].ToString(),
                        MAWB_HangDG = dataRow["MAWB_HangDG"].ToString(),
                    });

                }

            }
            return listKPINoiBais;
        }

        /// <summary>
        /// Property names become the JSON keys, so renaming one changes what the client script
        /// receives.
        /// </summary>
        public class ThongTinChamCong
        {
            public string NhanVienID { get; set; }
            public string TenNhanVien { get; set; }
            public string SDT { get; set; }
            public string NgaySinh { get; set; }
            public string TenChucDanh { get; set; }
            public string TenDiaDiem { get; set; }
            public string BoPhan { get; set; }
            public string NgayNghiViec { get; set; }
            public string LoaiChamCongCuoi { get; set; }
            public string NgayGioChamCongCuoi { get; set; }
        }

        /// <summary>
        /// LoadChiTietCong sets both lists on every path, so neither arrives as null.
        /// </summary>
        public class TongHopChiTietCong
        {
            public List<ChiTietCong> chiTietCongs { get; set; }
            public List<ChiTietCongLog> chiTietCongLogs { get; set; }
        }

        public class ChiTietCong
        {
            public string ChamCongId { get; set; }
            public string NhanVienId { get; set; }
            public string NgayGioChamCong { get; set; }
            public string LoaiChamCong { get; set; }
        }

        /// <summary>
        /// Each column ending in Cu sits beside the same name without it, so one row carries both
        /// values of a change.
        /// </summary>
        public class ChiTietCongLog
        {
            public string Id { get; set; }
            public string NguoiTaoSua { get; set; }
            public string TenNguoiTaoSua { get; set; }
            public string NgayTaoSua { get; set; }
            public string NhanVienId { get; set; }
            public string LoaiChamCongCu { get; set; }
            public string LoaiChamCong { get; set; }
            public string NgayGioChamCongCu { get; set; }
            public string NgayGioChamCong { get; set; }
            public string NoiDung { get; set; }
            public string LyDo { get; set; }
        }

        /// <summary>
        /// Every value arrives as a string, counts included, so any sum or sort on the client must
        /// parse them first.
        /// </summary>
        public class KPINoiBai
        {
            public string UserName { get; set; }
            public string HoTen { get; set; }
            public string HX_MAWB_TaiLieu { get; set; }
            public string HX_PCS_ChupAnh { get; set; }
            public string HX_KG_CheckHang { get; set; }
            public string HX_KG_CayHang { get; set; }
            public string HX_Doc_GiaoDoc { get; set; }
            public string HN_HAWB_TaiLieu { get; set; }
            public string HN_SoKien_KhaiThac { get; set; }
            public string HLG_MAWB_LamDoc { get; set; }
            public string TK_AirLine_GiaoTKVCDL { get; set; }
            public string MAWB_HangDG { get; set; }
        }

    }

}

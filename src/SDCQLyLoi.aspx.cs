/*
 * Serves an admin-only page for managing records, their linked staff entries and their approval
 * steps. Page_Load and every web method first require Session["WUGroup"] to equal "1"; otherwise
 * they redirect or return an empty result. Each web method fills a cs.Pr parameter set with a mode
 * code and field values, then runs a stored procedure through the shared siud instance: ScripSIUD
 * when rows come back, UpdateSIUD when only a write is needed. Read paths copy DataSet rows column
 * by column into string-only classes, which the script-method JSON serializer sends to the client.
 * Saving a record takes two steps: the main row is written first, and its returned SCOPE_IDENTITY
 * keys the follow-up calls for its staff entries.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using IXROLIX.cs;
using System.Data.SqlClient;
using System.Data;


using System.Web.Services;
using System.Web.Script.Services;


namespace IXROLIX
{
    /// <summary>
    /// Page class whose static [WebMethod] members are called from client script. They have no page
    /// instance, so they read the session through HttpContext.Current.
    /// </summary>
    public class QuanLyLoi : System.Web.UI.Page
    {

        /// <summary>
        /// A single static instance is shared by every request and every web method on this page.
        /// </summary>
        private static IXROLIX.cs.SIUD siud = new cs.SIUD();
        protected void Page_Load(object sender, EventArgs e)
        {

            String userGroup;
            // A missing session value gives null, and null != "1", so unauthenticated visitors are
            // redirected as well.
            userGroup = (String)Session["WUGroup"];
            String userid = (String)Session["WebUID"];
            if (userGroup != "1")
            {
                // Response.Redirect(url) ends the current response, so nothing after this runs for
                // users not in group "1".
                Response.Redirect("../Default.aspx");

            }

        }


        /// <summary>
        /// JSON entry point for the record list. It applies the group check and then delegates to
        /// DSExportQLL.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static ExportQLL DanhSachLoi(cs.HamDungChung.ajaxGet3 ajaxGet3)
        {
            // The ExportQLL returned on a failed check has all three lists null, not empty, so
            // client code must handle null.
            if ((String)System.Web.HttpContext.Current.Session["WUGroup"] != "1") return new ExportQLL();

            return DSExportQLL(ajaxGet3);
        }

        /// <summary>
        /// Builds the record list, staff list and approval list from one procedure call. It has no
        /// group check of its own, so callers must check before calling it.
        /// </summary>
        public static ExportQLL DSExportQLL(cs.HamDungChung.ajaxGet3 ajaxGet3)
        {
            String key = "";
            String u = "0";
            // get3 selects the mode. For example, get3 "0" sends mode "0" with an empty key, while
            // get3 "15" sends mode "4" with key "15".
            if (ajaxGet3.get3 != "0")
            {
                u = "4";
                key = ajaxGet3.get3;
            }


            List<CDanhSachLoi> ListCDanhSachLoi = new List<CDanhSachLoi>();
            List<CDanhSachNhanVien> ListCDanhSachNhanVien = new List<CDanhSachNhanVien>();

            List<PheDuyet> ListPheDuyet = new List<PheDuyet>();


            //tham bien
            cs.Pr pr = new cs.Pr();
            // Only the mode, the key and the last two slots (get1, get2) carry values; every other
            // text slot goes as an empty string.
            pr.QuanLyLoiParameter(u, key, "", "", "", "", "", "", "", "", "", ajaxGet3.get1, ajaxGet3.get2);
            //thuc thi store
            DataSet ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_QuanLyLoi_DanhSach", "swp", pr.pname, pr.pvalue);



            // Table 0 holds the records. DBNull.ToString() yields "", so null columns reach the
            // client as empty strings rather than null.
            if (ds.Tables[0].Rows.Count > 0)
                for (int i = 0; i < ds.Tables[0].Rows.Count; ++i)
                {
                    ListCDanhSachLoi.Add(new CDanhSachLoi()
                    {

                        Id = ds.Tables[0].Rows[i]["Id"].ToString().Trim(),
                        MaSo = ds.Tables[0].Rows[i]["MaSo"].ToString().Trim(),
                        BoPhan = ds.Tables[0].Rows[i]["BoPhan"].ToString().Trim(),
                        NgayPhatSinh = ds.Tables[0].Rows[i]["NgayPhatSinh"].ToString().Trim(),
                        NoiDung = ds.Tables[0].Rows[i]["NoiDung"].ToString().Trim(),
                        ViTriPhatSinh = ds.Tables[0].Rows[i]["ViTriPhatSinh"].ToString().Trim(),
                        NguyenNhan = ds.Tables[0].Rows[i]["NguyenNhan"].ToString().Trim(),
                        XuLy = ds.Tables[0].Rows[i]["XuLy"].ToString().Trim(),
                        CaNhanDonViNhanBaoCao = ds.Tables[0].Rows[i]["CaNhanDonViNhanBaoCao"].ToString().Trim(),
                        NgayTao = ds.Tables[0].Rows[i]["NgayTao"].ToString().Trim(),
                        NguoiTao = ds.Tables[0].Rows[i]["NguoiTao"].ToString().Trim(),
                        NgaySua = ds.Tables[0].Rows[i]["NgaySua"].ToString().Trim(),
                        NguoiSua = ds.Tables[0].Rows[i]["NguoiSua"].ToString().Trim(),
                        NguoiTaoID = ds.Tables[0].Rows[i]["NguoiTaoID"].ToString().Trim()

                    });

                }

            // Table 1 is read without checking that it exists, so the procedure must return at
            // least two tables in every mode used here.
            if (ds.Tables[1].Rows.Count > 0)
                for (int i = 0; i < ds.Tables[1].Rows.Count; ++i)
                {
                    ListCDanhSachNhanVien.Add(new CDanhSachNhanVien()
                    {
                        Id = ds.Tables[1].Rows[i]["Id"].ToString().Trim(),
                        DanhSachId = ds.Tables[1].Rows[i]["DanhSachId"].ToString().Trim(),
                        NhanVienId = ds.Tables[1].Rows[i]["NhanVienId"].ToString().Trim(),
                        TenNhanVien = ds.Tables[1].Rows[i]["TenNhanVien"].ToString().Trim(),
                        MaKhachHang = ds.Tables[1].Rows[i]["MaKhachHang"].ToString().Trim(),
                        Loai = ds.Tables[1].Rows[i]["Loai"].ToString().Trim()
                    });
                }

            // Table 2 is optional: when the procedure returns only two tables, dspheduyet stays an
            // empty list.
            if (ds.Tables.Count > 2)
                if (ds.Tables[2].Rows.Count > 0)
                    for (int i = 0; i < ds.Tables[2].Rows.Count; ++i)
                    {
                        ListPheDuyet.Add(new PheDuyet()
                        {
                            Id = ds.Tables[2].Rows[i]["Id"].ToString().Trim(),
                            DanhSachId = ds.Tables[2].Rows[i]["DanhSachId"].ToString().Trim(),
                            PhuongAnXuLy = ds.Tables[2].Rows[i]["PhuongAnXuLy"].ToString().Trim(),
                            LyDo = ds.Tables[2].Rows[i]["LyDo"].ToString().Trim(),
                            NgayYeuCauXuLyXong = ds.Tables[2].Rows[i]["NgayYeuCauXuLyXong"].ToString().Trim(),
                            NguoiPheDuyet = ds.Tables[2].Rows[i]["NguoiPheDuyet"].ToString().Trim(),
                            NgayPheDuyet = ds.Tables[2].Rows[i]["NgayPheDuyet"].ToString().Trim(),
                            NgaySuaPheDuyet = ds.Tables[2].Rows[i]["NgaySuaPheDuyet"].ToString().Trim(),
                            KiemTraXacNhan = ds.Tables[2].Rows[i]["KiemTraXacNhan"].ToString().Trim(),
                            BienPhapTiepTheo = ds.Tables[2].Rows[i]["BienPhapTiepTheo"].ToString().Trim(),
                            NgayKiemTra = ds.Tables[2].Rows[i]["NgayKiemTra"].ToString().Trim(),
                            NguoiKiemTra = ds.Tables[2].Rows[i]["NguoiKiemTra"].ToString().Trim(),
                            NgayCapNhatKiemTra = ds.Tables[2].Rows[i]["NgayCapNhatKiemTra"].ToString().Trim(),
                            NgaySuaCapNhatKiemTra = ds.Tables[2].Rows[i]["NgaySuaCapNhatKiemTra"].ToString().Trim(),
                            XacNhanDongSuVu = ds.Tables[2].Rows[i]["XacNhanDongSuVu"].ToString().Trim(),
                            NguoiXacNhanDongSuVu = ds.Tables[2].Rows[i]["NguoiXacNhanDongSuVu"].ToString().Trim(),
                            NgayXacNhanDongSuVu = ds.Tables[2].Rows[i]["NgayXacNhanDongSuVu"].ToString().Trim(),
                        });
                    }

            // All three lists are always non-null on this path, even when their tables had no
            // rows.
            ExportQLL _ExportQLL = new ExportQLL();
            _ExportQLL.dsloi = ListCDanhSachLoi;
            _ExportQLL.dsnhanvien = ListCDanhSachNhanVien;
            _ExportQLL.dspheduyet = ListPheDuyet;

            return _ExportQLL;


        }
        /// <summary>
        /// Payload for saving one record together with the full set of staff entries submitted for
        /// it.
        /// </summary>
        public class ImportQLL
        {
            public CDanhSachLoi dsloi { get; set; }
            public List<CDanhSachNhanVien> dsnhanvien { get; set; }

        }

        /// <summary>
        /// Response shape of DanhSachLoi: the records plus the staff and approval rows returned by
        /// the same procedure call.
        /// </summary>
        public class ExportQLL
        {
            public List<CDanhSachLoi> dsloi { get; set; }
            public List<CDanhSachNhanVien> dsnhanvien { get; set; }
            public List<PheDuyet> dspheduyet { get; set; }
        }

        /// <summary>
        /// One record row. Every column is carried as a trimmed string, including dates and ids.
        /// </summary>
        public class CDanhSachLoi
        {
            public String Id { get; set; }
            public String MaSo { get; set; }
            public String BoPhan { get; set; }
            public String NgayPhatSinh { get; set; }
            public String NoiDung { get; set; }
            public String ViTriPhatSinh { get; set; }
            public String NguyenNhan { get; set; }
            public String XuLy { get; set; }
            public String CaNhanDonViNhanBaoCao { get; set; }
            public String NgayTao { get; set; }
            public String NguoiTao { get; set; }
            public String NgaySua { get; set; }
            public String NguoiSua { get; set; }
            public String NguoiTaoID { get; set; }
        }

        /// <summary>
        /// Staff entry linked to a record; DanhSachId holds the Id of the owning record.
        /// </summary>
        public class CDanhSachNhanVien
        {
            public String Id { get; set; }
            public String DanhSachId { get; set; }
            public String NhanVienId { get; set; }
            public String TenNhanVien { get; set; }
            public String MaKhachHang { get; set; }
            public String Loai { get; set; }
        }


        /// <summary>
        /// Saves one record and rewrites its staff entries, then returns the record id that the
        /// procedure reports.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string IUQuanLyLoi(ImportQLL ImportQLL)
        {

            if ((String)System.Web.HttpContext.Current.Session["WUGroup"] != "1") return "";
            // WebUID must be present in the session: calling ToString() on a missing value throws
            // before any write happens.
            String userid = System.Web.HttpContext.Current.Session["WebUID"].ToString();

            String u = "1";
            // Id "0" marks a new record and selects mode "1"; any other Id selects mode "2".
            if (ImportQLL.dsloi.Id != "0")
            {
                u = "2";
            }

            cs.Pr pr = new cs.Pr();
            // userid goes into the eleventh slot, and the last two slots stay empty for writes.
            pr.QuanLyLoiParameter(u, ImportQLL.dsloi.Id, ImportQLL.dsloi.MaSo, ImportQLL.dsloi.BoPhan, ImportQLL.dsloi.NgayPhatSinh, ImportQLL.dsloi.NoiDung, ImportQLL.dsloi.ViTriPhatSinh, ImportQLL.dsloi.NguyenNhan, ImportQLL.dsloi.XuLy, ImportQLL.dsloi.CaNhanDonViNhanBaoCao, userid, "", "");
            DataSet ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_QuanLyLoi_DanhSach", "swp", pr.pname, pr.pvalue);

            // The procedure must return a row with a SCOPE_IDENTITY column in both modes.
            // Otherwise Rows[0] throws after the main row is already written.
            string LastInsertId = ds.Tables[0].Rows[0]["SCOPE_IDENTITY"].ToString();
            // The Pr object is refilled before every call, so pname and pvalue always hold the
            // current call's values. Mode "3" is sent once for the record before any entries are
            // added.
            pr.QuanLyLoiDanhSachNhanVienParameter("3", "", LastInsertId, "", "", "");
            siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_QuanLyLoi_DanhSachNhanVien", "swp", pr.pname, pr.pvalue);


            // dsnhanvien must not be null. With an empty list, only the mode "3" call above runs
            // for the staff entries.
            foreach (var item in ImportQLL.dsnhanvien)
            {

                pr.QuanLyLoiDanhSachNhanVienParameter("1", "", LastInsertId, item.NhanVienId, item.MaKhachHang, item.Loai);
                siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_QuanLyLoi_DanhSachNhanVien", "swp", pr.pname, pr.pvalue);

            }

            // The id comes back as the string form of the identity value, which the client can use
            // as the record's Id on the next save.
            return LastInsertId;

        }

        /// <summary>
        /// Sends mode "3" for the record id in ajaxGet.get together with the current user id.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string DQuanLyLoi(cs.HamDungChung.ajaxGet ajaxGet)
        {
            if ((String)System.Web.HttpContext.Current.Session["WUGroup"] != "1") return "";
            String userid = System.Web.HttpContext.Current.Session["WebUID"].ToString();


            cs.Pr pr = new cs.Pr();
            pr.QuanLyLoiParameter("3", ajaxGet.get, "", "", "", "", "", "", "", "", userid, "", "");
            siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_QuanLyLoi_DanhSach", "swp", pr.pname, pr.pvalue);
            // Returns "deleted" whenever UpdateSIUD returns without throwing; the procedure's
            // outcome is not inspected.
            return "deleted";

        }


        /// <summary>
        /// Returns every guidance catalog entry, using mode "0" with all other slots empty.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<CDanhMucHuongDan> ListDanhMucHuongDan(cs.HamDungChung.ajaxGet ajaxGet)
        {

            List<CDanhMucHuongDan> ListCDanhMucHuongDan = new List<CDanhMucHuongDan>();
            // On a failed check the result is an empty list, not null.
            if ((String)System.Web.HttpContext.Current.Session["WUGroup"] != "1") return ListCDanhMucHuongDan;

            //tham bien
            cs.Pr pr = new cs.Pr();
            pr.QuanLyLoiViPhamParameter("0", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            //thuc thi store
            DataSet ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_QuanLyLoi_DanhMucHuongDan", "swp", pr.pname, pr.pvalue);
            // Unlike DSExportQLL, values are not trimmed here, so any padding stored in the
            // database reaches the client unchanged.
            for (int i = 0; i < ds.Tables[0].Rows.Count; ++i)
            {
                ListCDanhMucHuongDan.Add(new CDanhMucHuongDan()
                {

                    Id = ds.Tables[0].Rows[i]["Id"].ToString(),
                    MaSo = ds.Tables[0].Rows[i]["MaSo"].ToString(),
                    NoiDung = ds.Tables[0].Rows[i]["NoiDung"].ToString(),
                    ViTri = ds.Tables[0].Rows[i]["ViTri"].ToString(),
                    NguyenNhan = ds.Tables[0].Rows[i]["NguyenNhan"].ToString(),
                    CacBuocXuLy = ds.Tables[0].Rows[i]["CacBuocXuLy"].ToString(),
                    TrachNhiemXuLy = ds.Tables[0].Rows[i]["TrachNhiemXuLy"].ToString(),
                    TrachNhiemKiemTra = ds.Tables[0].Rows[i]["TrachNhiemKiemTra"].ToString(),
                    CaNhanDonViNhanBaoCao = ds.Tables[0].Rows[i]["CaNhanDonViNhanBaoCao"].ToString(),
                    TrachNhiemTheoDoi = ds.Tables[0].Rows[i]["TrachNhiemTheoDoi"].ToString(),
                    NguoiTao = ds.Tables[0].Rows[i]["NguoiTao"].ToString(),
                    NgayTao = ds.Tables[0].Rows[i]["NgayTao"].ToString(),
                    NguoiSua = ds.Tables[0].Rows[i]["NguoiSua"].ToString(),
                    NgaySua = ds.Tables[0].Rows[i]["NgaySua"].ToString()
                });
            }
            return ListCDanhMucHuongDan;


        }

        /// <summary>
        /// Returns id and name pairs from mode "5" of the staff procedure, for use as the pick list
        /// of staff.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<NhanVien> ListDanhSachNhanVien(cs.HamDungChung.ajaxGet ajaxGet)
        {

            List<NhanVien> ListNhanVien = new List<NhanVien>();
            if ((String)System.Web.HttpContext.Current.Session["WUGroup"] != "1") return ListNhanVien;

            //tham bien
            cs.Pr pr = new cs.Pr();
            pr.QuanLyLoiDanhSachNhanVienParameter("5", "", "", "", "", "");
            //thuc thi store
            DataSet ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_quanlyloi_danhsachNhanVien", "swp", pr.pname, pr.pvalue);
            for (int i = 0; i < ds.Tables[0].Rows.Count; ++i)
            {
                ListNhanVien.Add(new NhanVien()
                {

                    Id = ds.Tables[0].Rows[i]["Id"].ToString(),
                    HoTen = ds.Tables[0].Rows[i]["HoTen"].ToString()
                });
            }
            return ListNhanVien;


        }

        /// <summary>
        /// Minimal staff item: only Id and HoTen are filled.
        /// </summary>
        public class NhanVien
        {
            public String Id { get; set; }
            public String HoTen { get; set; }
        }

        /// <summary>
        /// Catalog entry. MaSo1, MaSo2 and MaSo3 are not filled by either reader in this class, so
        /// they serialize as null.
        /// </summary>
        public class CDanhMucHuongDan
        {
            public String Id { get; set; }
            public String MaSo { get; set; }
            public String MaSo1 { get; set; }
            public String MaSo2 { get; set; }
            public String MaSo3 { get; set; }
            public String NoiDung { get; set; }
            public String ViTri { get; set; }
            public String NguyenNhan { get; set; }
            public String CacBuocXuLy { get; set; }
            public String TrachNhiemXuLy { get; set; }
            public String TrachNhiemKiemTra { get; set; }
            public String CaNhanDonViNhanBaoCao { get; set; }
            public String TrachNhiemTheoDoi { get; set; }
            public String NguoiTao { get; set; }
            public String NgayTao { get; set; }
            public String NguoiSua { get; set; }
            public String NgaySua { get; set; }
        }
        /// <summary>
        /// Loads one catalog entry with mode "4" and the id in ajaxGet.get.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static CDanhMucHuongDan DanhMucHuongDanById(cs.HamDungChung.ajaxGet ajaxGet)
        {
            if ((String)System.Web.HttpContext.Current.Session["WUGroup"] != "1") return new CDanhMucHuongDan();

            DataSet dsdmhuongdan = new DataSet();
            //tham bien
            cs.Pr pr = new cs.Pr();
            // The id goes into the second slot, and the other fourteen slots stay empty.
            pr.QuanLyLoiViPhamParameter("4", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            //thuc thi store
            dsdmhuongdan = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_QuanLyLoi_DanhMucHuongDan", "swp", pr.pname, pr.pvalue);

            // Rows[0] is read directly, so an id with no matching row throws instead of returning
            // an empty object. NguoiTao, NgayTao, NguoiSua and NgaySua are not copied and stay
            // null.
            CDanhMucHuongDan DMHD = new CDanhMucHuongDan()
            {

                Id = dsdmhuongdan.Tables[0].Rows[0]["Id"].ToString(),
                MaSo = dsdmhuongdan.Tables[0].Rows[0]["MaSo"].ToString(),
                NoiDung = dsdmhuongdan.Tables[0].Rows[0]["NoiDung"].ToString(),
                ViTri = dsdmhuongdan.Tables[0].Rows[0]["ViTri"].ToString(),
                NguyenNhan = dsdmhuongdan.Tables[0].Rows[0]["NguyenNhan"].ToString(),
                CacBuocXuLy = dsdmhuongdan.Tables[0].Rows[0]["CacBuocXuLy"].ToString(),
                TrachNhiemXuLy = dsdmhuongdan.Tables[0].Rows[0]["TrachNhiemXuLy"].ToString(),
                TrachNhiemKiemTra = dsdmhuongdan.Tables[0].Rows[0]["TrachNhiemKiemTra"].ToString(),
                CaNhanDonViNhanBaoCao = dsdmhuongdan.Tables[0].Rows[0]["CaNhanDonViNhanBaoCao"].ToString(),
                TrachNhiemTheoDoi = dsdmhuongdan.Tables[0].Rows[0]["TrachNhiemTheoDoi"].ToString(),
            };

            return DMHD;


        }
        /// <summary>
        /// One approval and follow-up row for a record, keyed to it by DanhSachId.
        /// </summary>
        public class PheDuyet
        {
            public String Id { get; set; }
            public String DanhSachId { get; set; }
            public String PhuongAnXuLy { get; set; }
            public String LyDo { get; set; }
            public String NgayYeuCauXuLyXong { get; set; }
            public String NguoiPheDuyet { get; set; }
            public String NgayPheDuyet { get; set; }
            public String NgaySuaPheDuyet { get; set; }
            public String KiemTraXacNhan { get; set; }
            public String BienPhapTiepTheo { get; set; }
            public String NgayKiemTra { get; set; }
            public String NguoiKiemTra { get; set; }
            public String NgayCapNhatKiemTra { get; set; }
            public String NgaySuaCapNhatKiemTra { get; set; }
            public String XacNhanDongSuVu { get; set; }
            public String NguoiXacNhanDongSuVu { get; set; }
            public String NgayXacNhanDongSuVu { get; set; }

        }

        /// <summary>
        /// Writes an approval row. The mode is chosen from which fields the client filled in.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string IUPheDuyet(PheDuyet PheDuyet)
        {
            string u = "";
            if ((String)System.Web.HttpContext.Current.Session["WUGroup"] != "1") return "";
            String userid = System.Web.HttpContext.Current.Session["WebUID"].ToString();

            u = "1";
            // Mode "1" is the default. A non-empty Id plus KiemTraXacNhan gives "2", and a
            // non-empty Id plus XacNhanDongSuVu gives "3", which wins when both are set. For
            // example, Id "7" with both fields set gives "3". The checks compare only against "",
            // so a null field counts as filled.
            if (PheDuyet.KiemTraXacNhan != "" && PheDuyet.Id != "")
            {
                u = "2";
            }
            if (PheDuyet.XacNhanDongSuVu != "" && PheDuyet.Id != "")
            {
                u = "3";
            }

            cs.Pr pr = new cs.Pr();
            // The session user id fills three separate user slots, and the last two slots stay
            // empty.
            pr.QuanLyLoiPheDuyetParameter(u, PheDuyet.Id, PheDuyet.DanhSachId, PheDuyet.PhuongAnXuLy, PheDuyet.LyDo, PheDuyet.NgayYeuCauXuLyXong, userid, PheDuyet.KiemTraXacNhan, PheDuyet.BienPhapTiepTheo, PheDuyet.NgayKiemTra, userid, userid, "", "");
            siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_QuanLyLoi_PheDuyet", "swp", pr.pname, pr.pvalue);

            // Returns "ok" whenever UpdateSIUD does not throw, whichever mode was used.
            return "ok";

        }




    }
}

/*
 * Serves a JSON web method that looks up one salary record. The client posts five values in an
 * ajaxGet5 object, and TraCuu hands them to Pr to build the parameter name and value arrays for
 * the stored procedure Web_s_nhanvien_luong_tracuu. It runs the procedure through the shared
 * static SIUD instance and copies the first returned row, column by column, into a NhanVienLuong
 * object that ASP.NET serializes back as JSON. The page does nothing on load. All work happens in
 * the static method, which has no page instance and so can reach only static members such as siud.
 */
using System;
using System.Web;
using System.Data;
using System.Collections.Generic;
using System.Web.Services;
using System.Web.UI;
using IXROLIX.cs;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using OfficeOpenXml;
using System.Web.Script.Serialization;
using System.Web.UI.WebControls;
using DevExpress.Utils;
using System.Net.Mail;
using static IXROLIX.cs.HamDungChung;
using System.Web.UI.HtmlControls;

namespace IXROLIX.TraCuuLuong
{
    public class Default : System.Web.UI.Page
    {
        /// <summary>
        /// Empty, so the page renders its markup unchanged. The lookup is served only through the
        /// static page method below, which does not run the page lifecycle or this handler.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        #region WebService

        /// <summary>
        /// Callable from client script as a page method. ScriptMethod makes the response JSON, so
        /// the returned object's property names become the keys the caller reads. Pr collects names
        /// and values into pname and pvalue, which are passed as a pair, so the parameters must be
        /// built before ScripSIUD runs.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static NhanVienLuong TraCuu(ajaxGet5 ajaxGet5)
        {
            // Created before the query so the method always returns an object. When the DataSet is
            // null, has no tables, or its first table has no rows, every property stays null and
            // the caller receives a record of nulls rather than an error.
            NhanVienLuong nhanVienLuong = new NhanVienLuong();
            Pr pr = new Pr();
            // The five request values are passed by position, get1 through get5, so their order
            // must match what NhanVienLuongTraCuuParameter expects.
            pr.NhanVienLuongTraCuuParameter(ajaxGet5.get1, ajaxGet5.get2, ajaxGet5.get3, ajaxGet5.get4, ajaxGet5.get5);
            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_nhanvien_luong_tracuu", "swp", pr.pname, pr.pvalue);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Only the first row of the first table is used; further rows are ignored.
                        // Each column is read by name, so a column missing from the result throws
                        // ArgumentException. A database NULL becomes "" because DBNull.ToString()
                        // returns an empty string, and numbers keep their default string form: a
                        // decimal 1500000.00 arrives as "1500000.00".
                        nhanVienLuong.Id = ds.Tables[0].Rows[0]["Id"].ToString();
                        nhanVienLuong.Thang = ds.Tables[0].Rows[0]["Thang"].ToString();
                        nhanVienLuong.Nam = ds.Tables[0].Rows[0]["Nam"].ToString();
                        nhanVienLuong.NhanVienId = ds.Tables[0].Rows[0]["NhanVienId"].ToString();
                        nhanVienLuong.HoTen = ds.Tables[0].Rows[0]["HoTen"].ToString();
                        nhanVienLuong.TenNhanVien = ds.Tables[0].Rows[0]["TenNhanVien"].ToString();
                        nhanVienLuong.ChucDanhQuyChuan = ds.Tables[0].Rows[0]["ChucDanhQuyChuan"].ToString();
                        nhanVienLuong.NgayCongChuan = ds.Tables[0].Rows[0]["NgayCongChuan"].ToString();
                        nhanVienLuong.CongThoiGian = ds.Tables[0].Rows[0]["CongThoiGian"].ToString();
                        nhanVienLuong.CongDaoTao = ds.Tables[0].Rows[0]["CongDaoTao"].ToString();
                        nhanVienLuong.CongHocViec = ds.Tables[0].Rows[0]["CongHocViec"].ToString();
                        nhanVienLuong.CongThuViec = ds.Tables[0].Rows[0]["CongThuViec"].ToString();
                        nhanVienLuong.LamViecNgayNghi = ds.Tables[0].Rows[0]["LamViecNgayNghi"].ToString();
                        nhanVienLuong.LamViecNgayLe = ds.Tables[0].Rows[0]["LamViecNgayLe"].ToString();
                        nhanVienLuong.HoiHopCongTac = ds.Tables[0].Rows[0]["HoiHopCongTac"].ToString();
                        nhanVienLuong.HocTap = ds.Tables[0].Rows[0]["HocTap"].ToString();
                        nhanVienLuong.NghiPhep = ds.Tables[0].Rows[0]["NghiPhep"].ToString();
                        nhanVienLuong.NghiBu = ds.Tables[0].Rows[0]["NghiBu"].ToString();
                        nhanVienLuong.NghiLe = ds.Tables[0].Rows[0]["NghiLe"].ToString();
                        nhanVienLuong.NghiViec_NgungViecHuongLuong100 = ds.Tables[0].Rows[0]["NghiViec_NgungViecHuongLuong100"].ToString();
                        nhanVienLuong.NghiKhongLuong = ds.Tables[0].Rows[0]["NghiKhongLuong"].ToString();
                        nhanVienLuong.TongCongNgay = ds.Tables[0].Rows[0]["TongCongNgay"].ToString();
                        nhanVienLuong.TongCongDem = ds.Tables[0].Rows[0]["TongCongDem"].ToString();
                        nhanVienLuong.TongCong = ds.Tables[0].Rows[0]["TongCong"].ToString();
                        nhanVienLuong.HeSoChatLuong = ds.Tables[0].Rows[0]["HeSoChatLuong"].ToString();
                        nhanVienLuong.LuongDongBaoHiem = ds.Tables[0].Rows[0]["LuongDongBaoHiem"].ToString();
                        nhanVienLuong.LuongThucTe = ds.Tables[0].Rows[0]["LuongThucTe"].ToString();
                        nhanVienLuong.LuongThemGio = ds.Tables[0].Rows[0]["LuongThemGio"].ToString();
                        nhanVienLuong.LuongKhac = ds.Tables[0].Rows[0]["LuongKhac"].ToString();
                        nhanVienLuong.PhuCap = ds.Tables[0].Rows[0]["PhuCap"].ToString();
                        nhanVienLuong.TruyLinh = ds.Tables[0].Rows[0]["TruyLinh"].ToString();
                        nhanVienLuong.TruyThu = ds.Tables[0].Rows[0]["TruyThu"].ToString();
                        nhanVienLuong.TongThuNhap = ds.Tables[0].Rows[0]["TongThuNhap"].ToString();
                        nhanVienLuong.PhuCapAnCaChiTienMat = ds.Tables[0].Rows[0]["PhuCapAnCaChiTienMat"].ToString();
                        nhanVienLuong.LuongChuyenKhoanLan1 = ds.Tables[0].Rows[0]["LuongChuyenKhoanLan1"].ToString();
                        nhanVienLuong.KhauTruBaoHiem = ds.Tables[0].Rows[0]["KhauTruBaoHiem"].ToString();
                        nhanVienLuong.KhauTruThueTNCN = ds.Tables[0].Rows[0]["KhauTruThueTNCN"].ToString();
                        nhanVienLuong.KhauTruDoanPhi = ds.Tables[0].Rows[0]["KhauTruDoanPhi"].ToString();
                        nhanVienLuong.LuongConLaiDuocNhan = ds.Tables[0].Rows[0]["LuongConLaiDuocNhan"].ToString();
                        nhanVienLuong.GhiChu = ds.Tables[0].Rows[0]["GhiChu"].ToString();
                        nhanVienLuong.DaXem = ds.Tables[0].Rows[0]["DaXem"].ToString();
                        nhanVienLuong.NgayTao = ds.Tables[0].Rows[0]["NgayTao"].ToString();
                        nhanVienLuong.NguoiTao = ds.Tables[0].Rows[0]["NguoiTao"].ToString();
                        nhanVienLuong.NgaySua = ds.Tables[0].Rows[0]["NgaySua"].ToString();
                        nhanVienLuong.NguoiSua = ds.Tables[0].Rows[0]["NguoiSua"].ToString();
                    }
                }
            }
            return nhanVienLuong;
        }
        #endregion
        List<string> listIdAdmin = new List<string>(new string[] {
            "1"
        });
        /// <summary>
        /// One SIUD instance shared by every call of the static web method. It has to be static
        /// because TraCuu has no page instance to read an instance field from.
        /// </summary>
        private static SIUD siud = new SIUD();
        /// <summary>
        /// Plain data carrier returned as JSON. Every property is a string, so values reach the
        /// client exactly as TraCuu formatted them, with empty strings for database NULLs.
        /// </summary>
        public class NhanVienLuong
        {
            /// <summary>
            /// Each property is filled from the column of the same name in TraCuu, and the same
            /// names are the JSON keys the client reads. Renaming one means changing the mapping,
            /// the procedure's column and the client script together.
            /// </summary>
            public string Id { get; set; }
            public string Thang { get; set; }
            public string Nam { get; set; }
            public string NhanVienId { get; set; }
            public string HoTen { get; set; }
            public string TenNhanVien { get; set; }
            public string ChucDanhQuyChuan { get; set; }
            public string NgayCongChuan { get; set; }
            public string CongThoiGian { get; set; }
            public string CongDaoTao { get; set; }
            public string CongHocViec { get; set; }
            public string CongThuViec { get; set; }
            public string LamViecNgayNghi { get; set; }
            public string LamViecNgayLe { get; set; }
            public string HoiHopCongTac { get; set; }
            public string HocTap { get; set; }
            public string NghiPhep { get; set; }
            public string NghiBu { get; set; }
            public string NghiLe { get; set; }
            public string NghiViec_NgungViecHuongLuong100 { get; set; }
            public string NghiKhongLuong { get; set; }
            public string TongCongNgay { get; set; }
            public string TongCongDem { get; set; }
            public string TongCong { get; set; }
            public string HeSoChatLuong { get; set; }
            public string LuongDongBaoHiem { get; set; }
            public string LuongThucTe { get; set; }
            public string LuongThemGio { get; set; }
            public string LuongKhac { get; set; }
            public string PhuCap { get; set; }
            public string TruyLinh { get; set; }
            public string TruyThu { get; set; }
            public string TongThuNhap { get; set; }
            public string PhuCapAnCaChiTienMat { get; set; }
            public string LuongChuyenKhoanLan1 { get; set; }
            public string KhauTruBaoHiem { get; set; }
            public string KhauTruThueTNCN { get; set; }
            public string KhauTruDoanPhi { get; set; }
            public string LuongConLaiDuocNhan { get; set; }
            public string GhiChu { get; set; }
            public string DaXem { get; set; }
            public string NgayTao { get; set; }
            public string NguoiTao { get; set; }
            public string NgaySua { get; set; }
            public string NguoiSua { get; set; }
        }
    }
}

/*
 * Declares the row classes that the BaoCao page nests inside itself, one per report layout, with
 * no constructors or methods. Each is a plain set of auto-properties, and some are empty. Rows
 * carry values as given with no validation. A non-nullable int or decimal reads 0 until set, while
 * DateTime?, TimeSpan? and string members read null. Several classes repeat the same member list
 * as separate, unrelated types. Others are empty subclasses that reuse AIR_LUX_AIRMOBILE,
 * AIR_APLITM_IMP or AIR_SFWNC_IMP under another name, so a collection typed to the base class can
 * hold all of them.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Security;
using DevExpress.XtraCharts;
using DevExpress.Utils;
using DevExpress.XtraReports.UI;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Web.Services;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using OfficeOpenXml.Drawing;
using Newtonsoft.Json;
using System.Net.Http;
using System.Windows;

namespace IXROLIX.ThanhToan
{
    public partial class BaoCao : Page
    {
        public partial class HANGTHUONG_FENVEBEX_XUAT
        {
            /// <summary>
            /// Date and time of day are held apart as DateTime? and TimeSpan?, so rebuilding one
            /// moment needs both to be non-null, for example
            /// xuat_ngayxuat.Value.Date.Add(xuat_gioxuat.Value). Nothing bounds the TimeSpan to one
            /// day, so a value of 25:00 added this way lands on the following day.
            /// </summary>
            public DateTime? xuat_ngayxuat { get; set; }
            public TimeSpan? xuat_gioxuat { get; set; }
            public string xuat_tenhang { get; set; }
            public int xuat_sokien { get; set; }
            /// <summary>
            /// The three dimensions are int here, so a fractional measure such as 1.25 can't be
            /// held. HANGTHUONG_ALRATRA_NHAP and the other ALRATRA and IXDAVO rows use decimal for
            /// the same kind of member, and copying from those into this type needs an explicit
            /// cast that drops the fraction.
            /// </summary>
            public int xuat_dai { get; set; }
            public int xuat_rong { get; set; }
            public int xuat_cao { get; set; }
            /// <summary>
            /// sotang is a non-nullable int, so a row where it was never filled reads 0 and looks
            /// the same as one holding a real zero.
            /// </summary>
            public int sotang { get; set; }
            public string xuat_bksxe { get; set; }
            public string xuat_ghichu { get; set; }
        }

        /// <summary>
        /// The carrier fields here are strings except the two unit prices, so xuat_taitrong keeps
        /// whatever text it is given. HANGTHUONG_ALRATRA_XUAT_BOSUNG and
        /// HANGTHUONG_IXDAVO_XUAT_BOSUNG hold these same seven members between vitri and makh, but
        /// neither inherits from this class.
        /// </summary>
        public class HANGTHUONG_FENVEBEX_XUAT_BOSUNG
        {
            public string xuat_donvivanchuyen { get; set; }
            public string xuat_taitrong { get; set; }
            public string xuat_diemgiao { get; set; }
            public string xuat_tinhtrangthanhtoancuoc { get; set; }
            /// <summary>
            /// Both prices are decimal with no null state, so an unset price reads 0 and any sum or
            /// margin built from them counts it as zero rather than skipping the row.
            /// </summary>
            public decimal xuat_dongiamua { get; set; }
            public decimal xuat_dongiaban { get; set; }
            public string xuat_ghichuvanchuyen { get; set; }
        }

        /// <summary>
        /// The member list matches HANGTHUONG_ALRATRA_XUAT once the nhap_ prefix is swapped for
        /// xuat_. It lacks the nhap_mahang member that HANGTHUONG_ALRATRA_NHAP_HT and
        /// HANGTHUONG_IXDAVO_NHAP add.
        /// </summary>
        public class HANGTHUONG_ALRATRA_NHAP
        {
            public DateTime? nhap_ngaynhap { get; set; }
            public TimeSpan? nhap_gionhap { get; set; }
            public string nhap_duan { get; set; }
            public string nhap_tenhang { get; set; }
            public int nhap_sokien { get; set; }
            /// <summary>
            /// The dimensions are decimal, so a measure such as 1.25 is kept as given instead of
            /// being truncated as in the int dimensions of the FENVEBEX and LANVAFEN rows.
            /// </summary>
            public decimal nhap_dai { get; set; }
            public decimal nhap_rong { get; set; }
            public decimal nhap_cao { get; set; }
            public string nhap_bksxe { get; set; }
            public string nhap_ghichu { get; set; }
        }

        /// <summary>
        /// It has the same members, in the same order and with the same types, as
        /// HANGTHUONG_ALRATRA_NHAP_HT. They are still distinct types, so one can't be cast to the
        /// other, and moving data between them means copying each property.
        /// </summary>
        public class HANGTHUONG_IXDAVO_NHAP
        {
            public DateTime? nhap_ngaynhap { get; set; }
            public TimeSpan? nhap_gionhap { get; set; }
            public string nhap_duan { get; set; }
            public string nhap_tenhang { get; set; }
            /// <summary>
            /// nhap_mahang sits between nhap_tenhang and nhap_sokien. It is the only member that
            /// sets this row apart from HANGTHUONG_ALRATRA_NHAP.
            /// </summary>
            public string nhap_mahang { get; set; }
            public int nhap_sokien { get; set; }
            public decimal nhap_dai { get; set; }
            public decimal nhap_rong { get; set; }
            public decimal nhap_cao { get; set; }
            public string nhap_bksxe { get; set; }
            public string nhap_ghichu { get; set; }
        }

        /// <summary>
        /// This is HANGTHUONG_ALRATRA_NHAP plus nhap_mahang, written out in full rather than
        /// derived from it. A change to the shared members has to be made in each of these classes
        /// separately.
        /// </summary>
        public class HANGTHUONG_ALRATRA_NHAP_HT
        {
            public DateTime? nhap_ngaynhap { get; set; }
            public TimeSpan? nhap_gionhap { get; set; }
            public string nhap_duan { get; set; }
            public string nhap_tenhang { get; set; }
            public string nhap_mahang { get; set; }
            public int nhap_sokien { get; set; }
            public decimal nhap_dai { get; set; }
            public decimal nhap_rong { get; set; }
            public decimal nhap_cao { get; set; }
            public string nhap_bksxe { get; set; }
            public string nhap_ghichu { get; set; }
        }

        /// <summary>
        /// It holds only two strings, both null until set. HANGTHUONG_IXDAVO_NHAP_BOSUNG declares
        /// the same pair in the same order as an unrelated type.
        /// </summary>
        public class HANGTHUONG_ALRATRA_NHAP_BOSUNG
        {
            public string vitri { get; set; }
            public string makh { get; set; }
        }

        /// <summary>
        /// Identical in members to HANGTHUONG_ALRATRA_NHAP_BOSUNG, but a separate type, so values
        /// pass between them only by copying vitri and makh one at a time.
        /// </summary>
        public class HANGTHUONG_IXDAVO_NHAP_BOSUNG
        {
            public string vitri { get; set; }
            public string makh { get; set; }
        }

        /// <summary>
        /// It mirrors HANGTHUONG_ALRATRA_NHAP with xuat_ names, and the dimensions are again
        /// decimal. HANGTHUONG_ALRATRA_XUAT_HT adds xuat_mahang to this list.
        /// </summary>
        public class HANGTHUONG_ALRATRA_XUAT
        {
            public DateTime? xuat_ngayxuat { get; set; }
            public TimeSpan? xuat_gioxuat { get; set; }
            public string xuat_duan { get; set; }
            public string xuat_tenhang { get; set; }
            public int xuat_sokien { get; set; }
            public decimal xuat_dai { get; set; }
            public decimal xuat_rong { get; set; }
            public decimal xuat_cao { get; set; }
            public string xuat_bksxe { get; set; }
            public string xuat_ghichu { get; set; }
        }

        /// <summary>
        /// It has the same members as HANGTHUONG_ALRATRA_XUAT_HT, in the same order, but the two
        /// types are not related by inheritance.
        /// </summary>
        public class HANGTHUONG_IXDAVO_XUAT
        {
            public DateTime? xuat_ngayxuat { get; set; }
            public TimeSpan? xuat_gioxuat { get; set; }
            public string xuat_duan { get; set; }
            public string xuat_tenhang { get; set; }
            public string xuat_mahang { get; set; }
            public int xuat_sokien { get; set; }
            public decimal xuat_dai { get; set; }
            public decimal xuat_rong { get; set; }
            public decimal xuat_cao { get; set; }
            public string xuat_bksxe { get; set; }
            public string xuat_ghichu { get; set; }
        }

        /// <summary>
        /// This is HANGTHUONG_ALRATRA_XUAT with xuat_mahang inserted after xuat_tenhang. Any code
        /// that fills these rows by member position sees every later member shift by one.
        /// </summary>
        public class HANGTHUONG_ALRATRA_XUAT_HT
        {
            public DateTime? xuat_ngayxuat { get; set; }
            public TimeSpan? xuat_gioxuat { get; set; }
            public string xuat_duan { get; set; }
            public string xuat_tenhang { get; set; }
            public string xuat_mahang { get; set; }
            public int xuat_sokien { get; set; }
            public decimal xuat_dai { get; set; }
            public decimal xuat_rong { get; set; }
            public decimal xuat_cao { get; set; }
            public string xuat_bksxe { get; set; }
            public string xuat_ghichu { get; set; }
        }

        /// <summary>
        /// This supplementary dispatch row repeats the transport fields of
        /// HANGTHUONG_FENVEBEX_XUAT_BOSUNG and adds vitri and makh.
        /// </summary>
        public class HANGTHUONG_ALRATRA_XUAT_BOSUNG
        {
            public string vitri { get; set; }
            public string xuat_donvivanchuyen { get; set; }
            public string xuat_taitrong { get; set; }
            public string xuat_diemgiao { get; set; }
            public string xuat_tinhtrangthanhtoancuoc { get; set; }
            public decimal xuat_dongiamua { get; set; }
            public decimal xuat_dongiaban { get; set; }
            public string xuat_ghichuvanchuyen { get; set; }
            public string makh { get; set; }
        }

        /// <summary>
        /// Same members and order as HANGTHUONG_ALRATRA_XUAT_BOSUNG, with vitri first and makh last
        /// around the carrier fields of HANGTHUONG_FENVEBEX_XUAT_BOSUNG, declared as its own type.
        /// </summary>
        public class HANGTHUONG_IXDAVO_XUAT_BOSUNG
        {
            public string vitri { get; set; }
            public string xuat_donvivanchuyen { get; set; }
            public string xuat_taitrong { get; set; }
            public string xuat_diemgiao { get; set; }
            public string xuat_tinhtrangthanhtoancuoc { get; set; }
            public decimal xuat_dongiamua { get; set; }
            public decimal xuat_dongiaban { get; set; }
            public string xuat_ghichuvanchuyen { get; set; }
            public string makh { get; set; }
        }

        public class LOGISTICS_MAPLE
        {
            /// <summary>
            /// No is a non-nullable int, so a row that is never numbered reads 0 rather than null.
            /// </summary>
            public int No { get; set; }
            public string SoVanDon { get; set; }
            public string SoHoaDon { get; set; }
            public string SoContainer { get; set; }
            public string MethodOfTrans { get; set; }
            public string Type { get; set; }
            public string Service { get; set; }
            /// <summary>
            /// TruckCode is a decimal here but a string in LOGISTICS_LANNOTOR and AIR_CARGO, so
            /// copying values between these row types needs an explicit conversion, and a code with
            /// letters cannot be stored in this one.
            /// </summary>
            public decimal TruckCode { get; set; }
            public string SoToKhai { get; set; }
            public string LoaiHinhToKhai { get; set; }
            /// <summary>
            /// Clearance and supervision times use split TimeSpan?/DateTime? pairs, each listed
            /// time first, while NgayGioDenNhaMay and NgayGioGiaoHang hold date and time in one
            /// DateTime?. The two styles need different handling when formatted or compared.
            /// </summary>
            public TimeSpan? GioThongQuan { get; set; }
            public DateTime? NgayThongQuan { get; set; }
            public TimeSpan? GioLamGiamSatHaiQuan { get; set; }
            public DateTime? NgayLamGiamSatHaiQuan { get; set; }
            public DateTime? NgayGioDenNhaMay { get; set; }
            public DateTime? NgayGioGiaoHang { get; set; }
            /// <summary>
            /// NgayGiaoHang_Text is a free string next to the DateTime? NgayGioGiaoHang, and
            /// nothing in this class keeps the two in step, so either can be set while the other
            /// stays null.
            /// </summary>
            public string NgayGiaoHang_Text { get; set; }
            public string BienKiemSoat { get; set; }
            /// <summary>
            /// TrongLuong is decimal and defaults to 0, unlike the string weight members of several
            /// other rows, so it can be summed directly.
            /// </summary>
            public decimal TrongLuong { get; set; }
            public string MAWB { get; set; }
            public string GhiChu { get; set; }
            public string KhachHang { get; set; }
            public string DonViVanChuyen { get; set; }
            public string Tuyen { get; set; }
        }

        /// <summary>
        /// The first fourteen members match LOGISTICS_MAPLE in name and order, except that
        /// TruckCode is a string here. The row then carries eleven placeholder strings before
        /// GhiChu.
        /// </summary>
        public class LOGISTICS_LANNOTOR
        {
            public int No { get; set; }
            public string SoVanDon { get; set; }
            public string SoHoaDon { get; set; }
            public string SoContainer { get; set; }
            public string MethodOfTrans { get; set; }
            public string Type { get; set; }
            public string Service { get; set; }
            public string TruckCode { get; set; }
            public string SoToKhai { get; set; }
            public string LoaiHinhToKhai { get; set; }
            public TimeSpan? GioThongQuan { get; set; }
            public DateTime? NgayThongQuan { get; set; }
            public TimeSpan? GioLamGiamSatHaiQuan { get; set; }
            public DateTime? NgayLamGiamSatHaiQuan { get; set; }
            /// <summary>
            /// Blank1 through Blank11 are plain string properties that stay null unless a caller
            /// sets them. They keep GhiChu eleven places after NgayLamGiamSatHaiQuan in the member
            /// order.
            /// </summary>
            public string Blank1 { get; set; }
            public string Blank2 { get; set; }
            public string Blank3 { get; set; }
            public string Blank4 { get; set; }
            public string Blank5 { get; set; }
            public string Blank6 { get; set; }
            public string Blank7 { get; set; }
            public string Blank8 { get; set; }
            public string Blank9 { get; set; }
            public string Blank10 { get; set; }
            public string Blank11 { get; set; }
            public string GhiChu { get; set; }
        }

        /// <summary>
        /// This row has no numbering member, unlike the LOGISTICS_EI family that begins with NO. It
        /// also has no carrier, plate or note members.
        /// </summary>
        public class LOGISTICS_CYVEVO
        {
            public string AWB { get; set; }
            public string ContainerNo { get; set; }
            public string SoToKhai { get; set; }
            public string LoaiHinhToKhai { get; set; }
            public string Type { get; set; }
            public string MethodOfTrans { get; set; }
            public string Service { get; set; }
            /// <summary>
            /// Pcs and Gw are strings, so a value like "12" or "3.5" is stored as text, and any
            /// total needs parsing that can fail on non-numeric input.
            /// </summary>
            public string Pcs { get; set; }
            public string Gw { get; set; }
            public DateTime? NgayGioDenNhaMay { get; set; }
            public DateTime? NgayGioGiaoHang { get; set; }
        }

        public class LOGISTICS_EI
        {
            /// <summary>
            /// NO is upper case here and in the RAM, CALVETO, ALRATRA and ZENLALOR rows, but No
            /// elsewhere. C# treats them as different names, so anything that binds by exact name
            /// sees two keys.
            /// </summary>
            public int NO { get; set; }
            public string AWB { get; set; }
            public string ContainerNo { get; set; }
            public string SoToKhai { get; set; }
            public string LoaiHinhToKhai { get; set; }
            public string Tuyen { get; set; }
            public string Type { get; set; }
            public string MethodOfTrans { get; set; }
            public string Service { get; set; }
            public string Pcs { get; set; }
            public string Gw { get; set; }
            public DateTime? NgayGioDenNhaMay { get; set; }
            public DateTime? NgayGioGiaoHang { get; set; }
            public string BienKiemSoat { get; set; }
            public string GhiChu { get; set; }
            public string DonViVanChuyen { get; set; }
            /// <summary>
            /// KhoTraHang appears only in this row type; otherwise it matches LOGISTICS_RAM,
            /// LOGISTICS_ALRATRA and LOGISTICS_ZENLALOR.
            /// </summary>
            public string KhoTraHang { get; set; }
        }

        /// <summary>
        /// It has the same members and order as LOGISTICS_ALRATRA and LOGISTICS_ZENLALOR. Like
        /// those, it is LOGISTICS_EI without KhoTraHang.
        /// </summary>
        public class LOGISTICS_RAM
        {
            public int NO { get; set; }
            public string AWB { get; set; }
            public string ContainerNo { get; set; }
            public string SoToKhai { get; set; }
            public string LoaiHinhToKhai { get; set; }
            public string Tuyen { get; set; }
            public string Type { get; set; }
            public string MethodOfTrans { get; set; }
            public string Service { get; set; }
            public string Pcs { get; set; }
            public string Gw { get; set; }
            public DateTime? NgayGioDenNhaMay { get; set; }
            public DateTime? NgayGioGiaoHang { get; set; }
            public string BienKiemSoat { get; set; }
            public string GhiChu { get; set; }
            public string DonViVanChuyen { get; set; }
        }

        /// <summary>
        /// It matches LOGISTICS_RAM except for one extra DateTime? placed after NgayGioGiaoHang.
        /// </summary>
        public class LOGISTICS_CALVETO
        {
            public int NO { get; set; }
            public string AWB { get; set; }
            public string ContainerNo { get; set; }
            public string SoToKhai { get; set; }
            public string LoaiHinhToKhai { get; set; }
            public string Tuyen { get; set; }
            public string Type { get; set; }
            public string MethodOfTrans { get; set; }
            public string Service { get; set; }
            public string Pcs { get; set; }
            public string Gw { get; set; }
            public DateTime? NgayGioDenNhaMay { get; set; }
            public DateTime? NgayGioGiaoHang { get; set; }
            /// <summary>
            /// NgayGioDongHangXong is the only member that LOGISTICS_CALVETO adds. It sits between
            /// NgayGioGiaoHang and BienKiemSoat, so member-position mapping from the RAM layout is
            /// off by one from here on.
            /// </summary>
            public DateTime? NgayGioDongHangXong { get; set; }
            public string BienKiemSoat { get; set; }
            public string GhiChu { get; set; }
            public string DonViVanChuyen { get; set; }
        }

        /// <summary>
        /// It is a member-for-member copy of LOGISTICS_RAM, kept as a separate type.
        /// </summary>
        public class LOGISTICS_ALRATRA
        {
            public int NO { get; set; }
            public string AWB { get; set; }
            public string ContainerNo { get; set; }
            public string SoToKhai { get; set; }
            public string LoaiHinhToKhai { get; set; }
            public string Tuyen { get; set; }
            public string Type { get; set; }
            public string MethodOfTrans { get; set; }
            public string Service { get; set; }
            public string Pcs { get; set; }
            public string Gw { get; set; }
            public DateTime? NgayGioDenNhaMay { get; set; }
            public DateTime? NgayGioGiaoHang { get; set; }
            public string BienKiemSoat { get; set; }
            public string GhiChu { get; set; }
            public string DonViVanChuyen { get; set; }
        }

        /// <summary>
        /// It is again the LOGISTICS_RAM member list under another type name. None of these four
        /// logistics rows shares a base class.
        /// </summary>
        public class LOGISTICS_ZENLALOR
        {
            public int NO { get; set; }
            public string AWB { get; set; }
            public string ContainerNo { get; set; }
            public string SoToKhai { get; set; }
            public string LoaiHinhToKhai { get; set; }
            public string Tuyen { get; set; }
            public string Type { get; set; }
            public string MethodOfTrans { get; set; }
            public string Service { get; set; }
            public string Pcs { get; set; }
            public string Gw { get; set; }
            public DateTime? NgayGioDenNhaMay { get; set; }
            public DateTime? NgayGioGiaoHang { get; set; }
            public string BienKiemSoat { get; set; }
            public string GhiChu { get; set; }
            public string DonViVanChuyen { get; set; }
        }

        public class LOGISTICS_JALTALOR
        {
            /// <summary>
            /// Count and weight are typed here, with SoKien as int and SoCan as decimal. Every date
            /// is paired with a separate TimeSpan? time, listed date first, the reverse of
            /// LOGISTICS_MAPLE.
            /// </summary>
            public int No { get; set; }
            public string MaTheoDoi { get; set; }
            public string Mawb { get; set; }
            public string Hawb { get; set; }
            public string ChuyenBay { get; set; }
            public DateTime? NgayBay { get; set; }
            public TimeSpan? GioBay { get; set; }
            public DateTime? NgayXuat { get; set; }
            public TimeSpan? GioXuat { get; set; }
            public int SoKien { get; set; }
            public decimal SoCan { get; set; }
            public string Code { get; set; }
            public string TachBill { get; set; }
            public DateTime? NgayGiao { get; set; }
            public TimeSpan? GioGiao { get; set; }
            public DateTime? NgayGiaoXong { get; set; }
            public TimeSpan? GioGiaoXong { get; set; }
            public string MaKho { get; set; }
            public string Invoice { get; set; }
            /// <summary>
            /// Declarations are held as two fixed pairs, CD1 with LuongToKhai1 and CD2 with
            /// LuongToKhai2, so a row can carry at most two, and a third has nowhere to go.
            /// </summary>
            public string CD1 { get; set; }
            public string LuongToKhai1 { get; set; }
            public string CD2 { get; set; }
            public string LuongToKhai2 { get; set; }
            public DateTime? NgayThongQuan { get; set; }
            public TimeSpan? GioThongQuan { get; set; }
        }

        public class CHI_TIET_VAN_TAI
        {
            /// <summary>
            /// Only Ngay and NgayGioXeVe are typed as DateTime?. Every other member, prices and
            /// counts included, is a string.
            /// </summary>
            public DateTime? Ngay { get; set; }
            public string DonViVanTai { get; set; }
            public string KhachHang { get; set; }
            /// <summary>
            /// The _KeHoach and _ThucTe suffixes give two parallel plate-and-load pairs. All four
            /// are independent strings, so nothing forces them to match or both be filled.
            /// </summary>
            public string BienKiemSoat_KeHoach { get; set; }
            public string TaiTrong_KeHoach { get; set; }
            public string BienKiemSoat_ThucTe { get; set; }
            public string TaiTrong_ThucTe { get; set; }
            public string DiemDongHang { get; set; }
            public string DiemTraHang { get; set; }
            /// <summary>
            /// GiaBan, GiaMua and ChiPhiPhatSinh are strings, so arithmetic on them needs parsing
            /// first. A value such as "1.200.000" parses differently depending on culture, or not
            /// at all.
            /// </summary>
            public string GiaBan { get; set; }
            public string GiaMua { get; set; }
            public string ChiPhiPhatSinh { get; set; }
            public string Ghichu { get; set; }
            public string Loai { get; set; }
            public string MAWB { get; set; }
            public string HAWB { get; set; }
            public string SoKien { get; set; }
            public string TrongLuong { get; set; }
            public string MaDiaDiemNhan { get; set; }
            /// <summary>
            /// NgayGioXeVe combines date and time in one DateTime?, whereas Ngay above is used
            /// alone.
            /// </summary>
            public DateTime? NgayGioXeVe { get; set; }
            /// <summary>
            /// DonViVanTai1 is a second, unrelated string beside DonViVanTai; nothing here links or
            /// defaults one from the other.
            /// </summary>
            public string DonViVanTai1 { get; set; }
        }

        /// <summary>
        /// It wraps a single string named DonViVanChuyen, not DonViVanTai as in CHI_TIET_VAN_TAI,
        /// so mapping by member name does not connect the two classes.
        /// </summary>
        public class CHI_TIET_VAN_TAI_NHA_CUNG_CAP_VAN_TAI
        {
            public string DonViVanChuyen { get; set; }
        }

        public class AIR_CARGO
        {
            /// <summary>
            /// This air-cargo row mixes types. Flight and release times are DateTime?/TimeSpan?
            /// pairs, and counts and charges are int and decimal. The clearance date and time are
            /// plain strings, and NCTS_Fee is a string next to three decimal charges.
            /// </summary>
            public string MAWB { get; set; }
            public string HAWB { get; set; }
            public string ChuyenBayTT { get; set; }
            public DateTime? NgayBayTT { get; set; }
            public TimeSpan? GioBayTT { get; set; }
            public DateTime? NgayYeuCauTraHang { get; set; }
            public TimeSpan? GioYeuCauTraHang { get; set; }
            public DateTime? NgayXuat { get; set; }
            public TimeSpan? GioXuat { get; set; }
            public int SoKienThuc { get; set; }
            public decimal SoCanThuc { get; set; }
            public string Code { get; set; }
            public string TachBill { get; set; }
            public string MaKho { get; set; }
            public string Invoice { get; set; }
            public string TruckCode { get; set; }
            public string SoToKhai { get; set; }
            public string LoaiHinhToKhai { get; set; }
            public string LuongToKhai { get; set; }
            /// <summary>
            /// NgayThongQuan and GioThongQuan are strings here and in AIR_ToKhai, but
            /// DateTime?/TimeSpan? in LOGISTICS_MAPLE and LOGISTICS_JALTALOR. Sorting these as text
            /// orders them by characters, not by time.
            /// </summary>
            public string NgayThongQuan { get; set; }
            public string GioThongQuan { get; set; }
            public string MaGiaoHang { get; set; }
            public string TaiTrong { get; set; }
            /// <summary>
            /// Facility, SplitHAWB and StorageCharge are non-nullable decimals, so a missing charge
            /// reads 0 and adds nothing to a total.
            /// </summary>
            public decimal Facility { get; set; }
            public decimal SplitHAWB { get; set; }
            public decimal StorageCharge { get; set; }
            public string MaDVHN { get; set; }
            public string NCTS_Fee { get; set; }
            public string GhiChu { get; set; }
            public string CM { get; set; }
        }

        public class AIR_ToKhai
        {
            /// <summary>
            /// It carries the declaration members of AIR_CARGO with the same names and string
            /// types, plus container and invoice numbers, so these fields can be copied across by
            /// name without conversion.
            /// </summary>
            public string SoContainer { get; set; }
            public string SoHoaDon { get; set; }
            public string SoToKhai { get; set; }
            public string LoaiHinhToKhai { get; set; }
            public string LuongToKhai { get; set; }
            public string NgayThongQuan { get; set; }
            public string GioThongQuan { get; set; }
        }

        public class AIR_DRAREMEX_IMP
        {
            /// <summary>
            /// It has the same members and order as AIR_TORTEDEX_IMP, as two unrelated types.
            /// </summary>
            public int No { get; set; }
            public string MAWB { get; set; }
            public string HAWB { get; set; }
            public string Invoice { get; set; }
            public string ChuyenBayTT { get; set; }
            public DateTime? NgayBayTT { get; set; }
            public TimeSpan? GioBayTT { get; set; }
            public DateTime? NgayXuat { get; set; }
            public TimeSpan? GioXuat { get; set; }
            public int SoKienThuc { get; set; }
            public decimal SoCanThuc { get; set; }
            public string Code { get; set; }
            public string MaGiaoHang { get; set; }
            public string TachBill { get; set; }
            public string MaKho { get; set; }
            /// <summary>
            /// StorageDayBefore and MaPhieuGiaoHang are ints that default to 0, so a row without a
            /// delivery slip number cannot be told from slip 0.
            /// </summary>
            public int StorageDayBefore { get; set; }
            public int MaPhieuGiaoHang { get; set; }
            public string TaiTrong { get; set; }
            public string GhiChu { get; set; }
            public decimal Facility { get; set; }
            public decimal SplitHAWB { get; set; }
            public decimal StorageCharge { get; set; }
            public string NCTS_Fee { get; set; }
            public string ReMark { get; set; }
            public string CM { get; set; }
        }

        public class AIR_DRAREMEX_AIRMOBILE
        {
            /// <summary>
            /// It has the same members as AIR_LUX_AIRMOBILE but is declared on its own rather than
            /// derived from it. Unlike the empty *_AIRMOBILE subclasses, it can't be placed in a
            /// collection typed to AIR_LUX_AIRMOBILE.
            /// </summary>
            public int No { get; set; }
            /// <summary>
            /// _Type and _By carry a leading underscore, so name-based binding must use those exact
            /// names.
            /// </summary>
            public string _Type { get; set; }
            public string _By { get; set; }
            public DateTime? NgayXuatKho { get; set; }
            public string Shipper { get; set; }
            public string InvoiceNo { get; set; }
            public string MAWB { get; set; }
            public string HAWB { get; set; }
            public string DeliveryTerm { get; set; }
            public string POL { get; set; }
            public string POD { get; set; }
            public decimal PKGS { get; set; }
            /// <summary>
            /// Both weights are decimal, and PKGS is decimal too rather than int, so fractional
            /// package counts are accepted as is.
            /// </summary>
            public decimal Air_G_KG { get; set; }
            public decimal Air_C_KG { get; set; }
        }

        public class AIR_TORTEDEX_IMP
        {
            /// <summary>
            /// It repeats the AIR_DRAREMEX_IMP member list exactly.
            /// </summary>
            public int No { get; set; }
            public string MAWB { get; set; }
            public string HAWB { get; set; }
            public string Invoice { get; set; }
            public string ChuyenBayTT { get; set; }
            public DateTime? NgayBayTT { get; set; }
            public TimeSpan? GioBayTT { get; set; }
            public DateTime? NgayXuat { get; set; }
            public TimeSpan? GioXuat { get; set; }
            public int SoKienThuc { get; set; }
            public decimal SoCanThuc { get; set; }
            public string Code { get; set; }
            public string MaGiaoHang { get; set; }
            public string TachBill { get; set; }
            public string MaKho { get; set; }
            public int StorageDayBefore { get; set; }
            public int MaPhieuGiaoHang { get; set; }
            public string TaiTrong { get; set; }
            public string GhiChu { get; set; }
            public decimal Facility { get; set; }
            public decimal SplitHAWB { get; set; }
            public decimal StorageCharge { get; set; }
            public string NCTS_Fee { get; set; }
            public string ReMark { get; set; }
            public string CM { get; set; }
        }

        public class AIR_LUX_IMP
        {
            public int No { get; set; }
            public string MAWB { get; set; }
            public string HAWB { get; set; }
            public string SoToKhai { get; set; }
            public string ChuyenBayTT { get; set; }
            public DateTime? NgayBayTT { get; set; }
            public TimeSpan? GioBayTT { get; set; }
            public DateTime? NgayXuat { get; set; }
            public TimeSpan? GioXuat { get; set; }
            public DateTime? NgayDenNhaMay { get; set; }
            /// <summary>
            /// GioDenNhaMay and GioGiaoXong are strings beside DateTime? dates, while GioBayTT and
            /// GioXuat in this same row are TimeSpan?. Time values here come in two forms that need
            /// separate parsing or formatting.
            /// </summary>
            public string GioDenNhaMay { get; set; }
            public DateTime? NgayGiaoXong { get; set; }
            public string GioGiaoXong { get; set; }
            public int SoKienThuc { get; set; }
            public decimal SoCanThuc { get; set; }
            public string Code { get; set; }
            public string MaGiaoHang { get; set; }
            public string TachBill { get; set; }
            public string MaKho { get; set; }
            public int StorageDayBefore { get; set; }
            public int MaPhieuGiaoHang { get; set; }
            public string TaiTrong { get; set; }
            public string GhiChu { get; set; }
            public string NguoiNhanTrenMAWB { get; set; }
            public decimal Facility { get; set; }
            public decimal SplitHAWB { get; set; }
            public decimal StorageCharge { get; set; }
            public string NCTS_Fee { get; set; }
            public string ReMark { get; set; }
            public string SoDonDieuXe { get; set; }
            public string CM { get; set; }
        }

        public class AIR_LUX_AIRMOBILE
        {
            /// <summary>
            /// This is the base for the empty AIR_APLITML, AIR_CNCITM, AIR_JDFS, AIR_MAXITML,
            /// AIR_SFMTL, AIR_SFWNC and AIR_SMKHP *_AIRMOBILE classes. Adding or retyping a member
            /// here changes all seven at once.
            /// </summary>
            public int No { get; set; }
            public string _Type { get; set; }
            public string _By { get; set; }
            public DateTime? NgayXuatKho { get; set; }
            public string Shipper { get; set; }
            public string InvoiceNo { get; set; }
            public string MAWB { get; set; }
            public string HAWB { get; set; }
            public string DeliveryTerm { get; set; }
            public string POL { get; set; }
            public string POD { get; set; }
            public decimal PKGS { get; set; }
            public decimal Air_G_KG { get; set; }
            public decimal Air_C_KG { get; set; }
        }

        public class AIR_LANVOTOR_ITM_IMP
        {
            /// <summary>
            /// Unlike AIR_SFWNC_IMP it has no MaPhieuGiaoHang. It adds a return-request date with
            /// its time held as a string, plus carrier, plate and load strings.
            /// </summary>
            public int No { get; set; }
            public string MAWB { get; set; }
            public string HAWB { get; set; }
            public string ChuyenBayTT { get; set; }
            public DateTime? NgayBayTT { get; set; }
            public TimeSpan? GioBayTT { get; set; }
            public DateTime? NgayXuat { get; set; }
            public TimeSpan? GioXuat { get; set; }
            public int SoKienThuc { get; set; }
            public decimal SoCanThuc { get; set; }
            public string Code { get; set; }
            public string MaGiaoHang { get; set; }
            public string TachBill { get; set; }
            public string MaKho { get; set; }
            public int StorageDayBefore { get; set; }
            public string GhiChu { get; set; }
            public decimal Facility { get; set; }
            public decimal SplitHAWB { get; set; }
            public decimal StorageCharge { get; set; }
            public string Invoice { get; set; }
            public DateTime? NgayYeuCauTraHang { get; set; }
            /// <summary>
            /// GioYeuCauTraHang is a string here but a TimeSpan? in AIR_CARGO, so copying between
            /// the two rows needs a parse that can fail.
            /// </summary>
            public string GioYeuCauTraHang { get; set; }
            public string NCTS_Fee { get; set; }
            public string NguoiNhanTrenMAWB { get; set; }
            public string DonViVanTai { get; set; }
            public string BKSXeGiao { get; set; }
            public string TaiTrong { get; set; }
            public string CM { get; set; }
        }

        public partial class AIR_APLITM_IMP
        {
            /// <summary>
            /// These members equal the AIR_SFWNC_IMP list followed by NCTS_Fee and
            /// NguoiNhanTrenMAWB, but the class does not derive from AIR_SFWNC_IMP. AIR_MAXITM_IMP
            /// inherits all of them unchanged.
            /// </summary>
            public int No { get; set; }
            public string MAWB { get; set; }
            public string HAWB { get; set; }
            public string ChuyenBayTT { get; set; }
            public DateTime? NgayBayTT { get; set; }
            public TimeSpan? GioBayTT { get; set; }
            public DateTime? NgayXuat { get; set; }
            public TimeSpan? GioXuat { get; set; }
            public int SoKienThuc { get; set; }
            public decimal SoCanThuc { get; set; }
            public string Code { get; set; }
            public string MaGiaoHang { get; set; }
            public string TachBill { get; set; }
            public string MaKho { get; set; }
            public int StorageDayBefore { get; set; }
            public int MaPhieuGiaoHang { get; set; }
            public string TaiTrong { get; set; }
            public string GhiChu { get; set; }
            public decimal Facility { get; set; }
            public decimal SplitHAWB { get; set; }
            public decimal StorageCharge { get; set; }
            public string Invoice { get; set; }
            public string DVTraHangCode { get; set; }
            public string SoToKhai { get; set; }
            public string NCTS_Fee { get; set; }
            public string NguoiNhanTrenMAWB { get; set; }
        }

        /// <summary>
        /// It adds no members, so it differs from AIR_LUX_AIRMOBILE in type name only.
        /// </summary>
        public class AIR_APLITML_AIRMOBILE : AIR_LUX_AIRMOBILE { }

        public class AIR_ATT_ITM
        {
            /// <summary>
            /// The members are the first twenty-two of AIR_SFWNC_IMP in the same order, without
            /// DVTraHangCode and SoToKhai, declared as a separate type.
            /// </summary>
            public int No { get; set; }
            public string MAWB { get; set; }
            public string HAWB { get; set; }
            public string ChuyenBayTT { get; set; }
            public DateTime? NgayBayTT { get; set; }
            public TimeSpan? GioBayTT { get; set; }
            public DateTime? NgayXuat { get; set; }
            public TimeSpan? GioXuat { get; set; }
            public int SoKienThuc { get; set; }
            public decimal SoCanThuc { get; set; }
            public string Code { get; set; }
            public string MaGiaoHang { get; set; }
            public string TachBill { get; set; }
            public string MaKho { get; set; }
            public int StorageDayBefore { get; set; }
            public int MaPhieuGiaoHang { get; set; }
            public string TaiTrong { get; set; }
            public string GhiChu { get; set; }
            public decimal Facility { get; set; }
            public decimal SplitHAWB { get; set; }
            public decimal StorageCharge { get; set; }
            public string Invoice { get; set; }
        }

        /// <summary>
        /// An empty subclass that only renames AIR_LUX_AIRMOBILE.
        /// </summary>
        public class AIR_CNCITM_AIRMOBILE : AIR_LUX_AIRMOBILE { }

        /// <summary>
        /// It inherits every AIR_SFWNC_IMP member and appends three strings. It ends up with the
        /// AIR_APLITM_IMP members plus CM, without any type relation to AIR_APLITM_IMP.
        /// </summary>
        public class AIR_CNCITM_IMP : AIR_SFWNC_IMP
        {
            public string NCTS_Fee { get; set; }
            public string NguoiNhanTrenMAWB { get; set; }
            public string CM { get; set; }
        }

        public class AIR_EFL
        {
            /// <summary>
            /// Pieces and SoKien are two separate ints, and TotalWeight is an int, so a weight such
            /// as 12.5 can't be held without rounding or truncation.
            /// </summary>
            public string SoMAWB { get; set; }
            public string SoHAWB { get; set; }
            public string ChuyenBay { get; set; }
            public DateTime? NgayBayBK { get; set; }
            public TimeSpan? GioBayBK { get; set; }
            public int Pieces { get; set; }
            public int SoKien { get; set; }
            public int TotalWeight { get; set; }
            public TimeSpan? GioLamSLI { get; set; }
            public DateTime? NgayLamSLI { get; set; }
            public int StorageDay_After { get; set; }
            public string MaPV { get; set; }
            public string Note { get; set; }
            public string FWD { get; set; }
            public string LG_CustomSupervisionNoibai { get; set; }
            public string LG_ProcessingServicesCharge { get; set; }
            public string LG_DispatchCargotoACSV { get; set; }
            public string LG_IssueDOC { get; set; }
            public string LG_Terminal { get; set; }
            public string LG_StorageCharge { get; set; }
            public string GhiChuMaWB { get; set; }
            public DateTime? NgayNhap { get; set; }
            /// <summary>
            /// CW is a string here but a float in AIR_FDI, so moving it between the rows needs a
            /// parse in one direction and a format in the other.
            /// </summary>
            public string CW { get; set; }
            /// <summary>
            /// BiPalet is a float, a binary floating type, so a value like 0.1 is stored only
            /// approximately and sums of many rows can drift in the last digits.
            /// </summary>
            public float BiPalet { get; set; }
        }

        public class AIR_FDI
        {
            /// <summary>
            /// It shares most members with AIR_EFL but places NgayNhap earlier. It holds CW as a
            /// float and adds a storage code, a string weight and a decimal Facility.
            /// </summary>
            public string SoMAWB { get; set; }
            public string SoHAWB { get; set; }
            public string ChuyenBay { get; set; }
            public DateTime? NgayBayBK { get; set; }
            public TimeSpan? GioBayBK { get; set; }
            public int Pieces { get; set; }
            public int SoKien { get; set; }
            public int TotalWeight { get; set; }
            public TimeSpan? GioLamSLI { get; set; }
            public DateTime? NgayLamSLI { get; set; }
            public DateTime? NgayNhap { get; set; }
            public int StorageDay_After { get; set; }
            public string MaPV { get; set; }
            public string Note { get; set; }
            public string FWD { get; set; }
            public string LG_CustomSupervisionNoibai { get; set; }
            public string LG_ProcessingServicesCharge { get; set; }
            public string LG_DispatchCargotoACSV { get; set; }
            public string LG_IssueDOC { get; set; }
            public string LG_Terminal { get; set; }
            public string LG_StorageCharge { get; set; }
            public string GhiChuMaWB { get; set; }
            /// <summary>
            /// CW as float keeps roughly seven significant digits, so a large value such as
            /// 123456.78 is stored as about 123456.78125.
            /// </summary>
            public float CW { get; set; }
            public string MaKho { get; set; }
            public string TrongLuong { get; set; }
            public decimal Facility { get; set; }
        }

        public class AIR_GTT
        {
            /// <summary>
            /// Nearly every count and charge here is a string, unlike the int and decimal members
            /// of the same names in AIR_SFWNC_IMP. Copying between the two needs a parse for each
            /// numeric field.
            /// </summary>
            public string FWDs { get; set; }
            public string MAWB { get; set; }
            public string HAWB { get; set; }
            public string Invoice { get; set; }
            public string SoToKhai { get; set; }
            public string Pic { get; set; }
            public string ChuyenBayTT { get; set; }
            public string DVHQ_NBA { get; set; }
            public DateTime? NgayToKhai { get; set; }
            public DateTime? NgayBayTT { get; set; }
            public TimeSpan? GioBayTT { get; set; }
            public DateTime? NgayXuat { get; set; }
            public TimeSpan? GioXuat { get; set; }
            /// <summary>
            /// SoKienThuc and SoCanThuc are strings, so an empty or non-numeric value is kept as
            /// is, and totals must parse each row first.
            /// </summary>
            public string SoKienThuc { get; set; }
            public string SoCanThuc { get; set; }
            public string masuly { get; set; }
            public string Code { get; set; }
            public string MaGiaoHang { get; set; }
            public string TachBill { get; set; }
            public string MaKho { get; set; }
            public string StorageDayBefore { get; set; }
            public string MaPhieuGiaoHang { get; set; }
            public string BKSXeGiao { get; set; }
            public string TaiTrong { get; set; }
            public string GhiChu { get; set; }
            public string Facility { get; set; }
            public string SplitHAWB { get; set; }
            public string StorageCharge { get; set; }
            public DateTime? NgayXeDenVSip { get; set; }
            public DateTime? NgayGiao { get; set; }
            public DateTime? NgayGiaoXong { get; set; }
            public string ReMark { get; set; }
            /// <summary>
            /// NCTS_Free is spelled differently from NCTS_Fee in other rows and NCTS_FREE in
            /// AIR_SMKHP_IMP, so exact-name binding treats all three as distinct members.
            /// </summary>
            public string NCTS_Free { get; set; }
            public string NguoiNhanTrenMAWB { get; set; }
            public string CM { get; set; }
        }

        /// <summary>
        /// It adds nothing to AIR_LUX_AIRMOBILE beyond a distinct type name.
        /// </summary>
        public class AIR_JDFS_AIRMOBILE : AIR_LUX_AIRMOBILE { }

        /// <summary>
        /// It inherits the AIR_SFWNC_IMP members and adds a delivery date and time as a
        /// DateTime?/TimeSpan? pair, plus two strings.
        /// </summary>
        public class AIR_JDFS_IMP : AIR_SFWNC_IMP
        {
            public string NCTS_Fee { get; set; }
            public DateTime? NgayGiao { get; set; }
            public TimeSpan? GioGiao { get; set; }
            public string CM { get; set; }
        }

        public class AIR_KWE
        {
            /// <summary>
            /// Fees are split by type. PhiThuTuc and PhiXuLy are int, while PhiLuuKho is a string,
            /// so the three can't be summed without a parse.
            /// </summary>
            public string SoMAWB { get; set; }
            public string ChuyenBay { get; set; }
            public DateTime? NgayBayBK { get; set; }
            /// <summary>
            /// giobaybk is lower case, while the same pairing is GioBayBK in AIR_EFL, AIR_FDI and
            /// AIR_UNI, so code that binds by exact name won't find it under that name.
            /// </summary>
            public TimeSpan? giobaybk { get; set; }
            public DateTime? NgayLamSLI { get; set; }
            public TimeSpan? GioLamSLI { get; set; }
            public int SoKien { get; set; }
            public decimal TrongLuong { get; set; }
            /// <summary>
            /// GCR and HEA are ints that read 0 when unset.
            /// </summary>
            public int GCR { get; set; }
            public int HEA { get; set; }
            public string Note { get; set; }
            public string FWD { get; set; }
            public int PhiThuTuc { get; set; }
            public int PhiXuLy { get; set; }
            public string PhiLuuKho { get; set; }
            public string GhiChuMaWB { get; set; }
        }

        /// <summary>
        /// Another empty AIR_LUX_AIRMOBILE subclass.
        /// </summary>
        public class AIR_MAXITML_AIRMOBILE : AIR_LUX_AIRMOBILE { }

        /// <summary>
        /// It adds no members, so it carries exactly the AIR_APLITM_IMP properties.
        /// </summary>
        public class AIR_MAXITM_IMP : AIR_APLITM_IMP { }

        public class AIR_SFMTL_AIRMOBILE : AIR_LUX_AIRMOBILE { }

        /// <summary>
        /// AIR_SFWNC_IMP plus NCTS_Fee and CM, the same additions as AIR_CNCITM_IMP minus
        /// NguoiNhanTrenMAWB.
        /// </summary>
        public class AIR_SFMTL_IMP : AIR_SFWNC_IMP
        {
            public string NCTS_Fee { get; set; }
            public string CM { get; set; }
        }

        /// <summary>
        /// It renames AIR_LUX_AIRMOBILE with no added members.
        /// </summary>
        public class AIR_SFWNC_AIRMOBILE : AIR_LUX_AIRMOBILE { }

        public class AIR_SFWNC_IMP
        {
            /// <summary>
            /// This is the base of AIR_CNCITM_IMP, AIR_JDFS_IMP, AIR_SFMTL_IMP and AIR_SMKHP_IMP,
            /// so its twenty-four members appear in each of them. Those subclasses appear earlier
            /// in the file than this class, which C# allows.
            /// </summary>
            public int No { get; set; }
            public string MAWB { get; set; }
            public string HAWB { get; set; }
            public string ChuyenBayTT { get; set; }
            public DateTime? NgayBayTT { get; set; }
            public TimeSpan? GioBayTT { get; set; }
            public DateTime? NgayXuat { get; set; }
            public TimeSpan? GioXuat { get; set; }
            public int SoKienThuc { get; set; }
            public decimal SoCanThuc { get; set; }
            public string Code { get; set; }
            public string MaGiaoHang { get; set; }
            public string TachBill { get; set; }
            public string MaKho { get; set; }
            public int StorageDayBefore { get; set; }
            public int MaPhieuGiaoHang { get; set; }
            public string TaiTrong { get; set; }
            public string GhiChu { get; set; }
            public decimal Facility { get; set; }
            public decimal SplitHAWB { get; set; }
            public decimal StorageCharge { get; set; }
            public string Invoice { get; set; }
            public string DVTraHangCode { get; set; }
            public string SoToKhai { get; set; }
        }

        /// <summary>
        /// An empty subclass of AIR_LUX_AIRMOBILE.
        /// </summary>
        public class AIR_SMKHP_AIRMOBILE : AIR_LUX_AIRMOBILE { }

        public class AIR_SMKHP_IMP : AIR_SFWNC_IMP
        {
            /// <summary>
            /// The only added member is NCTS_FREE, upper case, unlike NCTS_Fee in the sibling
            /// subclasses of AIR_SFWNC_IMP.
            /// </summary>
            public string NCTS_FREE { get; set; }
        }

        public class AIR_UNI
        {
            /// <summary>
            /// It mirrors AIR_EFL without SoHAWB and the CW/BiPalet pair, ending instead with a
            /// decimal KichThuocTinhGW.
            /// </summary>
            public string SoMAWB { get; set; }
            public string ChuyenBay { get; set; }
            public DateTime? NgayBayBK { get; set; }
            public TimeSpan? GioBayBK { get; set; }
            public int Pieces { get; set; }
            public int SoKien { get; set; }
            public int TotalWeight { get; set; }
            public TimeSpan? GioLamSLI { get; set; }
            public DateTime? NgayLamSLI { get; set; }
            public int StorageDay_After { get; set; }
            public string MaPV { get; set; }
            public string Note { get; set; }
            public string FWD { get; set; }
            public string LG_CustomSupervisionNoibai { get; set; }
            public string LG_ProcessingServicesCharge { get; set; }
            public string LG_DispatchCargotoACSV { get; set; }
            public string LG_IssueDOC { get; set; }
            public string LG_Terminal { get; set; }
            public string LG_StorageCharge { get; set; }
            public string GhiChuMaWB { get; set; }
            public DateTime? NgayNhap { get; set; }
            /// <summary>
            /// KichThuocTinhGW is decimal and defaults to 0, while TotalWeight above is an int, so
            /// the two weight-like members differ in precision.
            /// </summary>
            public decimal KichThuocTinhGW { get; set; }
        }

        /// <summary>
        /// This class and the other HANGTHUONG_FENRATIA_* and HANGTHUONG_ZALNONEX_* classes declare
        /// no members. An instance holds no data, and a serializer emits it as an empty object.
        /// </summary>
        public class HANGTHUONG_FENRATIA_NHAP { }

        public class HANGTHUONG_FENRATIA_XUAT { }

        public class HANGTHUONG_FENRATIA_XUAT_BOSUNG { }

        public class HANGTHUONG_FENVEBEX_NHAP
        {
            /// <summary>
            /// nhap_sokien and sokien are separate ints, both 0 until set, with nothing here
            /// relating one to the other.
            /// </summary>
            public DateTime? nhap_ngaynhap { get; set; }
            public TimeSpan? nhap_gionhap { get; set; }
            public string nhap_tenhang { get; set; }
            public int nhap_sokien { get; set; }
            public int nhap_dai { get; set; }
            public int nhap_rong { get; set; }
            public int nhap_cao { get; set; }
            public int sotang { get; set; }
            public int sokien { get; set; }
            public string nhap_bksxe { get; set; }
            public string nhap_ghichu { get; set; }
        }

        /// <summary>
        /// It derives from HANGTHUONG_FENVEBEX_NHAP with no additions, so both rows share one
        /// member list and change together.
        /// </summary>
        public class HANGTHUONG_LANVAFEN_NHAP : HANGTHUONG_FENVEBEX_NHAP { }

        public class HANGTHUONG_LANVAFEN_XUAT
        {
            /// <summary>
            /// It follows HANGTHUONG_FENVEBEX_NHAP with xuat_ names and adds label. It also carries
            /// sokien and label, which the HANGTHUONG_FENVEBEX_XUAT declaration earlier in the file
            /// does not include.
            /// </summary>
            public DateTime? xuat_ngayxuat { get; set; }
            public TimeSpan? xuat_gioxuat { get; set; }
            public string xuat_tenhang { get; set; }
            public int xuat_sokien { get; set; }
            public int xuat_dai { get; set; }
            public int xuat_rong { get; set; }
            public int xuat_cao { get; set; }
            public int sotang { get; set; }
            public int sokien { get; set; }
            public string xuat_bksxe { get; set; }
            /// <summary>
            /// label is a lower-case string placed before xuat_ghichu. It is the one member of this
            /// row without a counterpart in HANGTHUONG_FENVEBEX_NHAP.
            /// </summary>
            public string label { get; set; }
            public string xuat_ghichu { get; set; }
        }

        /// <summary>
        /// Declares no members.
        /// </summary>
        public class HANGTHUONG_ZALNONEX_NHAP { }

        public class HANGTHUONG_ZALNONEX_XUAT { }

        public class HANGTHUONG_ZALNONEX_XUAT_BOSUNG { }

        public class KN
        {
            /// <summary>
            /// SoKien and TrongLuong are strings. Time and date pairs are listed time first, and a
            /// second export slot, GioXuat2 with NgayXuat2, sits beside the first, so a row holds
            /// at most two export moments.
            /// </summary>
            public string MAWB { get; set; }
            public string HBL { get; set; }
            public string ChuyenBay { get; set; }
            public DateTime? NgayBayBK { get; set; }
            public TimeSpan? GioBayBK { get; set; }
            public string SoKien { get; set; }
            public string TrongLuong { get; set; }
            /// <summary>
            /// TimeIn is a single DateTime? with no separate time member, unlike the split pairs
            /// around it.
            /// </summary>
            public DateTime? TimeIn { get; set; }
            public TimeSpan? GioLamSLI { get; set; }
            public DateTime? NgayLamSLI { get; set; }
            public TimeSpan? GioXuat { get; set; }
            public DateTime? NgayXuat { get; set; }
            public TimeSpan? GioXuat2 { get; set; }
            public DateTime? NgayXuat2 { get; set; }
            public string CD { get; set; }
            public string MaPV { get; set; }
            public string MaKho { get; set; }
            public string FWD { get; set; }
            public string GhiChuMaWB { get; set; }
            public string Factory { get; set; }
            public DateTime? NgayDenNoKia { get; set; }
            public TimeSpan? GioDenNoKia { get; set; }
            /// <summary>
            /// The NhapKho_ members form their own group, a split DateTime?/TimeSpan? pair followed
            /// by two strings, independent of the export pairs above.
            /// </summary>
            public DateTime? NhapKho_NgayRoiNhaMay { get; set; }
            public TimeSpan? NhapKho_GioRoiNhaMay { get; set; }
            public string NhapKho_NhaMayLayHang { get; set; }
            public string NhapKho_TuyenDuong { get; set; }
        }

        public class NgayLe
        {
            /// <summary>
            /// ID is a string, not a number, so sorting by it orders "10" before "9".
            /// </summary>
            public string ID { get; set; }
            /// <summary>
            /// Ngay is nullable, so a row can exist with no date, and code that looks rows up by
            /// day has to skip or handle null.
            /// </summary>
            public DateTime? Ngay { get; set; }
            public string DienGiai { get; set; }
        }
    }
}

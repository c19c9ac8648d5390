/*
 * Serves a page about imported cargo for customers through static page methods that client script
 * calls and that answer in JSON. Each method fills a parameter object by calling a method on a new
 * Pr instance. It then passes that object's pname and pvalue, with a stored procedure name, to
 * SIUD on the cargo connection string. The rows of the returned DataSet are copied into the nested
 * record types, whose property names become the JSON keys the client reads. listAllImport and
 * listThongKeHangNhap read the session group name and map a fixed order of result tables to
 * per-stage lists and to count summaries. The delivery-update methods read and write invoice
 * delivery data with the session user id, and SendEmailGTTvsGTV mails an HTML table of the same
 * rows that rehangNhapGTKGTVs returns unfiltered.
 */
#region Referenced assemblies

using DevExpress.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.Services;

using System.Globalization;
using Newtonsoft.Json;
using IXROLIX.cs;

#endregion

namespace IXROLIX
{
    public partial class QuanLyHangNhapKhachHang : System.Web.UI.Page
    {
        /// <summary>
        /// Static, so one instance is shared by every request. Each web method below declares its
        /// own local named siud, so inside those methods the name refers to the local instance, not
        /// this field.
        /// </summary>
        private static SIUD siud = new SIUD();
        /*----CẬP NHẬT GIAO HẢNG----*/
        public class HangNhapInvoice
        {
            /// <summary>
            /// The only property the reInvoive methods set, and the fourth argument in the mode "2"
            /// and mode "3" write calls.
            /// </summary>
            public string Invoice { set; get; }
            public string ID { set; get; }
            /// <summary>
            /// Sent as text in the third argument of the write calls; no number check is made here,
            /// so whatever the client posts reaches the procedure.
            /// </summary>
            public string SoKien { set; get; }
            /// <summary>
            /// Fifth argument of the write calls, passed as the posted text with no date parsing on
            /// this page.
            /// </summary>
            public string NgayGioGiao { set; get; }
            public string DiaChiGiaoHang { set; get; }
            public string NguoiNhanHang { set; get; }
            public string SoDienThoaiNguoiNhan { set; get; }
            /// <summary>
            /// Ninth argument of the write calls, between SoDienThoaiNguoiNhan and REMARK; the
            /// position decides which procedure parameter receives it.
            /// </summary>
            public string SoBU { set; get; }
            /// <summary>
            /// Tenth argument of the write calls; the eleventh slot after it is always an empty
            /// string.
            /// </summary>
            public string REMARK { set; get; }
            public string HienThi { set; get; }
            public string NguoiTao { set; get; }
            public string NgayTao { set; get; }
            public string NguoiSua { set; get; }
            public string NgaySua { set; get; }

        }
        /// <summary>
        /// Filled by rehangNhapPOD from the first table that Web_S_QuanLyHangNhapGTK returns in
        /// mode "1". All values are kept as text, some trimmed and some not, so several fields may
        /// carry padding from the database.
        /// </summary>
        public class HangNhapPOD
        {
            /// <summary>
            /// Read trimmed, unlike the untrimmed Invoice of HangNhapInvoice returned by reInvoive,
            /// so the same invoice can differ by trailing spaces between the two replies.
            /// </summary>
            public string Invoice { get; set; }
            public string HAWB { get; set; }
            public string MAWB { get; set; }
            public string TenHang { get; set; }
            public string SoKien { get; set; }
            public string TrongLuong { get; set; }
            public string NCC_update_tu_KH { get; set; }
            public string DiaChiGiaoHang { get; set; }
            public string NguoiNhan_update_tu_KH { get; set; }
            public string SoDTNguoiNhan_update_tu_KH { get; set; }
            public string NgayYeuCauTraHang { get; set; }
            /// <summary>
            /// Declared here, but rehangNhapPOD assigns no column to it, so it is null in that
            /// method's JSON.
            /// </summary>
            public string GioYeuCauTraHang { get; set; }
            public string DVTraHang { get; set; }
            public string GhiChuHangTra { get; set; }
            public string ChuyenBayTT { get; set; }
            public string NgayBayTT { get; set; }
            public string GioBayTT { get; set; }
            public string FWDS { get; set; }
            /// <summary>
            /// SoBU and SoKienGiao exist on this type but not on HangNhapGTKGTV. The mode "1"
            /// result set must return both columns, or the DataRow indexer throws
            /// ArgumentException.
            /// </summary>
            public string SoBU { get; set; }
            public string SoKienGiao { get; set; }
        }
        /// <summary>
        /// Filled by rehangNhapGTKGTVs from the same procedure as HangNhapPOD, with every value
        /// left untrimmed. It adds ID and lacks SoBU and SoKienGiao.
        /// </summary>
        public class HangNhapGTKGTV
        {
            /// <summary>
            /// Row ID text; among the two delivery types read from Web_S_QuanLyHangNhapGTK, only
            /// this one carries it.
            /// </summary>
            public string ID { get; set; }
            public string Invoice { get; set; }
            public string HAWB { get; set; }
            public string MAWB { get; set; }
            public string TenHang { get; set; }
            public string SoKien { get; set; }
            public string TrongLuong { get; set; }
            public string NCC_update_tu_KH { get; set; }
            public string DiaChiGiaoHang { get; set; }
            public string NguoiNhan_update_tu_KH { get; set; }
            public string SoDTNguoiNhan_update_tu_KH { get; set; }
            public string NgayYeuCauTraHang { get; set; }
            /// <summary>
            /// Unlike on HangNhapPOD, this field is filled, from the GioYeuCauTraHang column.
            /// </summary>
            public string GioYeuCauTraHang { get; set; }
            public string DVTraHang { get; set; }
            public string GhiChuHangTra { get; set; }
            public string ChuyenBayTT { get; set; }
            public string NgayBayTT { get; set; }
            public string GioBayTT { get; set; }
            public string FWDS { get; set; }
        }
        /*----END CẬP NHẬT GIAO HẢNG----*/
        public class HangNhapArrivalNotice
        {
            public string MawbArrivalNotice { set; get; }
            public string HawbArrivalNotice { set; get; }
            /// <summary>
            /// Set by Convert.ToInt32 on the trimmed column, so " 12 " becomes 12. An empty value,
            /// which is what DBNull gives after ToString, or a decimal text such as "12.0", throws
            /// FormatException and fails the whole call.
            /// </summary>
            public int SoKienTBArrivalNotice { set; get; }
            /// <summary>
            /// GM and CM are parsed with the invariant number format. "1.5" gives 1.5 and "1,250"
            /// gives 1250, because the comma is read as a group separator. An empty or null column
            /// throws FormatException.
            /// </summary>
            public float GMArrivalNotice { set; get; }
            public float CMArrivalNotice { set; get; }
            public string ChuyenBayTBArrivalNotice { set; get; }
            public string NgayGioBayTBArrivalNotice { set; get; }
            public string TenHangArrivalNotice { set; get; }
            public string NgayGioNhanTBArrivalNotice { set; get; }
            public string FWDSArrivalNotice { set; get; }
            /// <summary>
            /// Untrimmed copy of the TinhTrangTB column. TinhTrangTB below holds the same column
            /// trimmed, so the two can differ by trailing spaces.
            /// </summary>
            public string TinhTrangTBArrivalNotice { set; get; }
            public string GhiChuTBArrivalNotice { set; get; }
            public string NgayGioYeuCauTraHangArrivalNotice { set; get; }
            public string LACKArrivalNotice { set; get; }
            public string HTSoKienThucArrivalNotice { set; get; }
            public string HTSoCanThucArrivalNotice { set; get; }
            public string SoKienThucArrivalNotice { set; get; }
            /// <summary>
            /// MaKho, TinhTrangTB and DVHQ_NBA carry the same names on every stage type, and each
            /// is read trimmed from a column of the same name.
            /// </summary>
            public string MaKho { set; get; }
            public string TinhTrangTB { set; get; }
            public string DVHQ_NBA { set; get; }
        }
        /// <summary>
        /// Second stage, filled from result table 1. It matches the arrival type, except that
        /// SoKienTB stays text and NgayGioGiao and NgayGioBayTT are added. Every value is trimmed.
        /// </summary>
        public class HangNhapDelyveryPlan
        {
            public string MawbDelyveryPlan { set; get; }
            public string HawbDelyveryPlan { set; get; }
            /// <summary>
            /// Text here, not int as on the arrival type, so a non-numeric count passes through
            /// without an exception.
            /// </summary>
            public string SoKienTBDelyveryPlan { set; get; }
            /// <summary>
            /// GM and CM are still parsed as floats with the invariant format, so an empty value in
            /// table 1 fails the call just as in table 0.
            /// </summary>
            public float GMDelyveryPlan { set; get; }
            public float CMDelyveryPlan { set; get; }
            public string ChuyenBayTBDelyveryPlan { set; get; }
            public string NgayGioBayTBDelyveryPlan { set; get; }
            public string TenHangDelyveryPlan { set; get; }
            public string NgayGioNhanTBDelyveryPlan { set; get; }
            public string FWDSDelyveryPlan { set; get; }
            public string TinhTrangTBDelyveryPlan { set; get; }
            public string GhiChuTBDelyveryPlan { set; get; }
            public string NgayGioYeuCauTraHangDelyveryPlan { set; get; }
            public string LACKDelyveryPlan { set; get; }
            public string HTSoKienThucDelyveryPlan { set; get; }
            public string HTSoCanThucDelyveryPlan { set; get; }
            public string SoKienThucDelyveryPlan { set; get; }
            public string NgayGioGiaoDelyveryPlan { set; get; }
            public string NgayGioBayTTDelyveryPlan { set; get; }
            public string MaKho { set; get; }
            public string TinhTrangTB { set; get; }
            public string DVHQ_NBA { set; get; }
        }

        /// <summary>
        /// Filled from result table 8, the last table read, even though its list is declared and
        /// assigned before the trucking list. Its fields match the trucking type below, with
        /// another suffix.
        /// </summary>
        public class HangNhapLoadingOnTruck
        {
            public string MawbLoadingOnTruck { set; get; }
            public string HawbLoadingOnTruck { set; get; }
            public string SoKienTBLoadingOnTruck { set; get; }
            public float GMLoadingOnTruck { set; get; }
            public float CMLoadingOnTruck { set; get; }
            public string ChuyenBayTBLoadingOnTruck { set; get; }
            public string NgayGioBayTBLoadingOnTruck { set; get; }
            public string TenHangLoadingOnTruck { set; get; }
            public string NgayGioNhanTBLoadingOnTruck { set; get; }
            public string FWDSLoadingOnTruck { set; get; }
            public string TinhTrangTBLoadingOnTruck { set; get; }
            public string GhiChuTBLoadingOnTruck { set; get; }
            public string NgayGioYeuCauTraHangLoadingOnTruck { set; get; }
            public string DvTraHangLoadingOnTruck { set; get; }
            /// <summary>
            /// SoKienDSVCMD, SoKienBCXD and SoCanDSVCMD are kept as text from columns of the same
            /// names; no sum or comparison of them is made here.
            /// </summary>
            public string SoKienDSVCMDLoadingOnTruck { set; get; }
            public string SoKienBCXDLoadingOnTruck { set; get; }
            public string SoCanDSVCMDLoadingOnTruck { set; get; }
            public string BKSXeVeLoadingOnTruck { set; get; }
            public string NgayGioXeVeLoadingOnTruck { set; get; }
            public string NgayGioGiaoLoadingOnTruck { set; get; }
            public string NgayGioBayTTLoadingOnTruck { set; get; }
            public string MaKho { set; get; }
            public string TinhTrangTB { set; get; }
            public string DVHQ_NBA { set; get; }
        }

        /// <summary>
        /// Filled from result table 2, with the same columns that table 8 maps to the loading type.
        /// The two lists differ only in which result table they come from.
        /// </summary>
        public class HangNhapTruckingIxrolix
        {
            public string MawbTruckingIxrolix { set; get; }
            public string HawbTruckingIxrolix { set; get; }
            public string SoKienTBTruckingIxrolix { set; get; }
            public float GMTruckingIxrolix { set; get; }
            public float CMTruckingIxrolix { set; get; }
            public string ChuyenBayTBTruckingIxrolix { set; get; }
            public string NgayGioBayTBTruckingIxrolix { set; get; }
            public string TenHangTruckingIxrolix { set; get; }
            public string NgayGioNhanTBTruckingIxrolix { set; get; }
            public string FWDSTruckingIxrolix { set; get; }
            public string TinhTrangTBTruckingIxrolix { set; get; }
            public string GhiChuTBTruckingIxrolix { set; get; }
            public string NgayGioYeuCauTraHangTruckingIxrolix { set; get; }
            public string DvTraHangTruckingIxrolix { set; get; }
            public string SoKienDSVCMDTruckingIxrolix { set; get; }
            public string SoKienBCXDTruckingIxrolix { set; get; }
            public string SoCanDSVCMDTruckingIxrolix { set; get; }
            public string BKSXeVeTruckingIxrolix { set; get; }
            public string NgayGioXeVeTruckingIxrolix { set; get; }
            public string NgayGioGiaoTruckingIxrolix { set; get; }
            public string NgayGioBayTTTruckingIxrolix { set; get; }
            public string MaKho { set; get; }
            public string TinhTrangTB { set; get; }
            public string DVHQ_NBA { set; get; }
        }

        /// <summary>
        /// Filled from result table 3. It has no GM, CM or TenHang values, and its GhiChu is the
        /// only field of this type that is read untrimmed.
        /// </summary>
        public class HangNhapIxrolixWarehouse
        {
            public string MawbIxrolixWarehouse { set; get; }
            public string HawbIxrolixWarehouse { set; get; }
            public string ChuyenBayTTIxrolixWarehouse { set; get; }
            public string NgayGioBayTTIxrolixWarehouse { set; get; }
            public string FWDSIxrolixWarehouse { set; get; }
            public string GhiChuIxrolixWarehouse { set; get; }
            public string NgayGioYeuCauTraHangIxrolixWarehouse { set; get; }
            public string SoKienThucIxrolixWarehouse { set; get; }
            public string SoCanThucIxrolixWarehouse { set; get; }
            public string BKSXeVeIxrolixWarehouse { set; get; }
            public string NgayGioXeVeIxrolixWarehouse { set; get; }
            public string NgayGioGiaoIxrolixWarehouse { set; get; }
            /// <summary>
            /// This stage-suffixed MaKho property and the plain MaKho below are both set from the
            /// trimmed MaKho column, so they always hold the same value.
            /// </summary>
            public string MaKhoIxrolixWarehouse { set; get; }
            public string CodeIxrolixWarehouse { set; get; }
            public string MaDonViNhanIxrolixWarehouse { set; get; }
            public string MaKho { set; get; }
            public string TinhTrangTB { set; get; }
            public string DVHQ_NBA { set; get; }
        }

        /// <summary>
        /// Filled from result table 4. It carries NgayGioXuat as well as NgayGioGiao, both copied
        /// as text.
        /// </summary>
        public class HangNhapClearCustom
        {
            public string MawbClearCustom { set; get; }
            public string HawbClearCustom { set; get; }
            public string SoKienThucClearCustom { set; get; }
            public string SoCanThucClearCustom { set; get; }
            public string ChuyenBayTTClearCustom { set; get; }
            public string NgayGioBayTTClearCustom { set; get; }
            public string NgayGioXuatClearCustom { set; get; }
            public string MaDonViNhanClearCustom { set; get; }
            public string GhiChuClearCustom { set; get; }
            public string CodeClearCustom { set; get; }
            public string NgayGioYeuCauTraHangClearCustom { set; get; }
            public string NgayGioGiaoClearCustom { set; get; }
            public string MaKho { set; get; }
            public string TinhTrangTB { set; get; }
            public string DVHQ_NBA { set; get; }
        }

        /// <summary>
        /// Filled from result table 5. It adds BKSXeGiao, and every value is trimmed.
        /// </summary>
        public class HangNhapDelyvering
        {
            public string MawbDelyvering { set; get; }
            public string HawbDelyvering { set; get; }
            public string SoKienThucDelyvering { set; get; }
            public string SoCanThucDelyvering { set; get; }
            public string ChuyenBayTTDelyvering { set; get; }
            public string NgayGioBayTTDelyvering { set; get; }
            public string NgayGioGiaoDelyvering { set; get; }
            public string MaDonViNhanDelyvering { set; get; }
            public string GhiChuDelyvering { set; get; }
            public string BKSXeGiaoDelyvering { set; get; }
            public string CodeDelyvering { set; get; }
            public string NgayGioYeuCauTraHangDelyvering { set; get; }
            public string MaKho { set; get; }
            public string TinhTrangTB { set; get; }
            public string DVHQ_NBA { set; get; }
        }

        /// <summary>
        /// Filled from result table 6. NgayGioGiaoXong and NgayGioGiao are read from two separate
        /// columns.
        /// </summary>
        public class HangNhapComplete
        {
            public string MawbComplete { set; get; }
            public string HawbComplete { set; get; }
            public string SoKienThucComplete { set; get; }
            public string SoCanThucComplete { set; get; }
            public string ChuyenBayTTComplete { set; get; }
            public string NgayGioBayTTComplete { set; get; }
            public string NgayGioGiaoXongComplete { set; get; }
            public string MaDonViNhanComplete { set; get; }
            public string GhiChuComplete { set; get; }
            public string BKSXeGiaoComplete { set; get; }
            public string CodeComplete { set; get; }
            public string NgayGioYeuCauTraHangComplete { set; get; }
            public string NgayGioGiaoComplete { set; get; }
            public string MaKho { set; get; }
            public string TinhTrangTB { set; get; }
            public string DVHQ_NBA { set; get; }
        }

        /// <summary>
        /// Each of the ten WebThongKe row types holds the Shpt, Pcs and Kgs columns of one result
        /// table from Web_s_quanlyhangnhap_thongke as text. Its suffix matches the column names the
        /// code reads, here from table 0.
        /// </summary>
        public class WebThongKeHangNhapArrival
        {
            /// <summary>
            /// Values come from DataRow ToString without trimming, so a decimal column follows the
            /// server's current culture: 1234.5 reads "1234,5" under a culture that uses a decimal
            /// comma.
            /// </summary>
            public string ShptArrival { set; get; }
            public string PcsArrival { set; get; }
            public string KgsArrival { set; get; }
        }
        /// <summary>
        /// Rows of result table 1, read from the columns ShptPlan, PcsPlan and KgsPlan.
        /// </summary>
        public class WebThongKeHangNhapPlan
        {
            public string ShptPlan { set; get; }
            public string PcsPlan { set; get; }
            public string KgsPlan { set; get; }
        }

        /// <summary>
        /// Rows of result table 2, read from columns with the PlanToDay suffix.
        /// </summary>
        public class WebThongKeHangNhapPlanToDay
        {
            public string ShptPlanToDay { set; get; }
            public string PcsPlanToDay { set; get; }
            public string KgsPlanToDay { set; get; }
        }

        /// <summary>
        /// Rows of result table 3, read from columns with the same suffix as this type's
        /// properties.
        /// </summary>
        public class WebThongKeHangNhapIxrolix
        {
            public string ShptIxrolix { set; get; }
            public string PcsIxrolix { set; get; }
            public string KgsIxrolix { set; get; }
        }

        /// <summary>
        /// Rows of result table 4, read from ShptClear, PcsClear and KgsClear.
        /// </summary>
        public class WebThongKeHangNhapClear
        {
            public string ShptClear { set; get; }
            public string PcsClear { set; get; }
            public string KgsClear { set; get; }
        }

        /// <summary>
        /// Rows of result table 5, read from columns with the Delivering suffix.
        /// </summary>
        public class WebThongKeHangNhapDelivering
        {
            public string ShptDelivering { set; get; }
            public string PcsDelivering { set; get; }
            public string KgsDelivering { set; get; }
        }

        /// <summary>
        /// Rows of result table 6; the properties and the column names share the YDayIn suffix.
        /// </summary>
        public class WebThongKeHangNhapIxrolixYDayIn
        {
            public string ShptIxrolixYDayIn { set; get; }
            public string PcsIxrolixYDayIn { set; get; }
            public string KgsIxrolixYDayIn { set; get; }
        }

        /// <summary>
        /// Rows of result table 7, with the ToDayIn suffix.
        /// </summary>
        public class WebThongKeHangNhapIxrolixToDayIn
        {
            public string ShptIxrolixToDayIn { set; get; }
            public string PcsIxrolixToDayIn { set; get; }
            public string KgsIxrolixToDayIn { set; get; }
        }

        /// <summary>
        /// Rows of result table 8, with the YDayOut suffix.
        /// </summary>
        public class WebThongKeHangNhapIxrolixYDayOut
        {
            public string ShptIxrolixYDayOut { set; get; }
            public string PcsIxrolixYDayOut { set; get; }
            public string KgsIxrolixYDayOut { set; get; }
        }

        /// <summary>
        /// Rows of result table 9, the last table listThongKeHangNhap reads.
        /// </summary>
        public class WebThongKeHangNhapIxrolixToDayOut
        {
            public string ShptIxrolixToDayOut { set; get; }
            public string PcsIxrolixToDayOut { set; get; }
            public string KgsIxrolixToDayOut { set; get; }
        }

        /// <summary>
        /// One trimmed value of the fwd column from result table 7 of listAllImport; the list
        /// arrives beside the stage lists in the same reply.
        /// </summary>
        public class DanhSachFWD
        {
            public string fwd { set; get; }
        }

        /// <summary>
        /// Reply of listThongKeHangNhap, with one list per result table. A list is empty, not null,
        /// when its table has no rows or the DataSet has no tables.
        /// </summary>
        public class WebThongKeHangNhap
        {
            public List<WebThongKeHangNhapArrival> Arrivals { set; get; }
            public List<WebThongKeHangNhapPlan> Plan { set; get; }
            public List<WebThongKeHangNhapPlanToDay> PlanToDay { set; get; }
            public List<WebThongKeHangNhapIxrolix> Ixrolix { set; get; }
            public List<WebThongKeHangNhapClear> Clear { set; get; }
            public List<WebThongKeHangNhapDelivering> Delivering { set; get; }
            public List<WebThongKeHangNhapIxrolixYDayIn> IxrolixYDayIn { set; get; }
            public List<WebThongKeHangNhapIxrolixToDayIn> IxrolixToDayIn { set; get; }
            public List<WebThongKeHangNhapIxrolixYDayOut> IxrolixYDayOut { set; get; }
            public List<WebThongKeHangNhapIxrolixToDayOut> IxrolixToDayOut { set; get; }
        }
        /// <summary>
        /// Reply of listAllImport, holding eight stage lists plus the fwd list. Every list is set,
        /// empty when its table has no rows, so a successful call never returns a null list.
        /// </summary>
        public class GetAllImport
        {
            /// <summary>
            /// These property names are the JSON keys of the reply, so renaming one changes what
            /// the client receives.
            /// </summary>
            public List<HangNhapArrivalNotice> ArrivalNotice { set; get; }
            public List<HangNhapDelyveryPlan> DelyveryPlan { set; get; }
            public List<HangNhapLoadingOnTruck> LoadingOnTruck { set; get; }
            public List<HangNhapTruckingIxrolix> TruckingIxrolix { set; get; }
            public List<HangNhapIxrolixWarehouse> IxrolixWarehouse { set; get; }
            public List<HangNhapClearCustom> ClearCustom { set; get; }
            public List<HangNhapDelyvering> Delyvering { set; get; }
            public List<HangNhapComplete> Complete { set; get; }
            /// <summary>
            /// The only property here in lower camel case; its JSON key is danhSachFWDs exactly as
            /// written.
            /// </summary>
            public List<DanhSachFWD> danhSachFWDs { set; get; }
        }
        /// <summary>
        /// Does nothing on load; every data path of this page runs through the static web methods
        /// below.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Static page method called from client script. It returns the import shipments for the
        /// session group, split by stage, together with the fwd list.
        /// </summary>
        [WebMethod]
        public static GetAllImport listAllImport()
        {
            // All nine lists are created before the query, so every reply property is non-null
            // even when the procedure returns no tables.
            GetAllImport allImport = new GetAllImport();
            List<HangNhapArrivalNotice> arrivalNotices = new List<HangNhapArrivalNotice>();
            List<HangNhapDelyveryPlan> delyveryPlans = new List<HangNhapDelyveryPlan>();
            List<HangNhapTruckingIxrolix> truckingIxrolixs = new List<HangNhapTruckingIxrolix>();
            List<HangNhapLoadingOnTruck> loadingOnTrucks = new List<HangNhapLoadingOnTruck>();
            List<HangNhapIxrolixWarehouse> ixrolixWarehouses = new List<HangNhapIxrolixWarehouse>();
            List<HangNhapClearCustom> clearCustoms = new List<HangNhapClearCustom>();
            List<HangNhapDelyvering> delyverings = new List<HangNhapDelyvering>();
            List<HangNhapComplete> completes = new List<HangNhapComplete>();
            List<DanhSachFWD> danhSachFWDs = new List<DanhSachFWD>();
            // Reads the group name from session. If WUGroupName is missing, ToString on null
            // throws NullReferenceException before any query runs.
            string groupName = System.Web.HttpContext.Current.Session["WUGroupName"].ToString();
            // Pr and SIUD are created per call; this local siud hides the static field for the
            // rest of the method.
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            // Calls QuanLyHangXuat with mode "0" and the group name for every group, ADMIN
            // included, unlike listThongKeHangNhap; the resulting pname and pvalue feed the query
            // on the next line.
            pr.QuanLyHangXuat("0", groupName);
            // Runs Web_s_quanlyhangnhap_khachhang on the cargo connection. The code below relies
            // on a fixed table order: 0 arrival notice, 1 delivery plan, 2 trucking, 3 warehouse,
            // 4 clear custom, 5 delivering, 6 complete, 7 fwd list, 8 loading on truck.
            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlyhangnhap_khachhang", "swp", pr.pname, pr.pvalue);
            // Only the no-table case is guarded. Once any table exists, tables 1 through 8 are
            // indexed directly, so the procedure must return all nine or an
            // IndexOutOfRangeException ends the call.
            if (ds.Tables.Count != 0)
            {
                if (ds.Tables[0].Rows.Count != 0)
                {
                    // Each row of table 0 becomes one arrival-notice record. MAWB, HAWB, the
                    // count, GM, CM and the last three shared fields are trimmed, and the rest are
                    // copied as they are.
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // One bad SoKienTB, GM or CM value throws here and fails the whole reply;
                        // no row is skipped.
                        arrivalNotices.Add(new HangNhapArrivalNotice
                        {
                            MawbArrivalNotice = dr["MAWB"].ToString().Trim(),
                            HawbArrivalNotice = dr["HAWB"].ToString().Trim(),
                            SoKienTBArrivalNotice = Convert.ToInt32(dr["SoKienTB"].ToString().Trim()),
                            GMArrivalNotice = float.Parse(dr["GM"].ToString().Trim(), CultureInfo.InvariantCulture.NumberFormat),
                            CMArrivalNotice = float.Parse(dr["CM"].ToString().Trim(), CultureInfo.InvariantCulture.NumberFormat),
                            ChuyenBayTBArrivalNotice = dr["ChuyenBayTB"].ToString(),
                            NgayGioBayTBArrivalNotice = dr["NgayGioBayTB"].ToString(),
                            TenHangArrivalNotice = dr["TenHang"].ToString(),
                            NgayGioNhanTBArrivalNotice = dr["NgayGioNhanTB"].ToString(),
                            FWDSArrivalNotice = dr["FWDS"].ToString(),
                            TinhTrangTBArrivalNotice = dr["TinhTrangTB"].ToString(),
                            GhiChuTBArrivalNotice = dr["GhiChuTB"].ToString(),
                            NgayGioYeuCauTraHangArrivalNotice = dr["NgayGioYeuCauTraHang"].ToString(),
                            LACKArrivalNotice = dr["LACK"].ToString(),
                            HTSoKienThucArrivalNotice = dr["HTSoKienThuc"].ToString(),
                            HTSoCanThucArrivalNotice = dr["HTSoCanThuc"].ToString(),
                            SoKienThucArrivalNotice = dr["SoKienThuc"].ToString(),
                            MaKho = dr["MaKho"].ToString().Trim(),
                            TinhTrangTB = dr["TinhTrangTB"].ToString().Trim(),
                            DVHQ_NBA = dr["DVHQ_NBA"].ToString().Trim()
                        });
                    }
                }
                // Table 1 uses the same GM and CM parsing, but SoKienTB stays text, so a
                // non-numeric count does not throw here.
                if (ds.Tables[1].Rows.Count != 0)
                {
                    // Every value of this table is trimmed, including TenHang and GhiChuTB, which
                    // table 0 leaves as they are.
                    foreach (DataRow dr in ds.Tables[1].Rows)
                    {
                        delyveryPlans.Add(new HangNhapDelyveryPlan
                        {
                            MawbDelyveryPlan = dr["MAWB"].ToString().Trim(),
                            HawbDelyveryPlan = dr["HAWB"].ToString().Trim(),
                            SoKienTBDelyveryPlan = dr["SoKienTB"].ToString().Trim(),
                            GMDelyveryPlan = float.Parse(dr["GM"].ToString().Trim(), CultureInfo.InvariantCulture.NumberFormat),
                            CMDelyveryPlan = float.Parse(dr["CM"].ToString().Trim(), CultureInfo.InvariantCulture.NumberFormat),
                            ChuyenBayTBDelyveryPlan = dr["ChuyenBayTB"].ToString().Trim(),
                            NgayGioBayTBDelyveryPlan = dr["NgayGioBayTB"].ToString().Trim(),
                            TenHangDelyveryPlan = dr["TenHang"].ToString().Trim(),
                            NgayGioNhanTBDelyveryPlan = dr["NgayGioNhanTB"].ToString().Trim(),
                            FWDSDelyveryPlan = dr["FWDS"].ToString().Trim(),
                            TinhTrangTBDelyveryPlan = dr["TinhTrangTB"].ToString().Trim(),
                            GhiChuTBDelyveryPlan = dr["GhiChuTB"].ToString().Trim(),
                            NgayGioYeuCauTraHangDelyveryPlan = dr["NgayGioYeuCauTraHang"].ToString().Trim(),
                            LACKDelyveryPlan = dr["LACK"].ToString().Trim(),
                            HTSoKienThucDelyveryPlan = dr["HTSoKienThuc"].ToString().Trim(),
                            HTSoCanThucDelyveryPlan = dr["HTSoCanThuc"].ToString().Trim(),
                            SoKienThucDelyveryPlan = dr["SoKienThuc"].ToString().Trim(),
                            NgayGioGiaoDelyveryPlan = dr["NgayGioGiao"].ToString().Trim(),
                            NgayGioBayTTDelyveryPlan = dr["NgayGioBayTT"].ToString().Trim(),
                            MaKho = dr["MaKho"].ToString().Trim(),
                            TinhTrangTB = dr["TinhTrangTB"].ToString().Trim(),
                            DVHQ_NBA = dr["DVHQ_NBA"].ToString().Trim()
                        });
                    }
                }
                // Table 2 goes to the trucking list. DVTraHang, SoKienDSVCMD, SoKienBCXD,
                // SoCanDSVCMD, BKSXeVe and NgayGioXeVe must exist here and in table 8, which uses
                // the same mapping.
                if (ds.Tables[2].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[2].Rows)
                    {
                        truckingIxrolixs.Add(new HangNhapTruckingIxrolix
                        {
                            MawbTruckingIxrolix = dr["MAWB"].ToString().Trim(),
                            HawbTruckingIxrolix = dr["HAWB"].ToString().Trim(),
                            SoKienTBTruckingIxrolix = dr["SoKienTB"].ToString().Trim(),
                            GMTruckingIxrolix = float.Parse(dr["GM"].ToString().Trim(), CultureInfo.InvariantCulture.NumberFormat),
                            CMTruckingIxrolix = float.Parse(dr["CM"].ToString().Trim(), CultureInfo.InvariantCulture.NumberFormat),
                            ChuyenBayTBTruckingIxrolix = dr["ChuyenBayTB"].ToString().Trim(),
                            NgayGioBayTBTruckingIxrolix = dr["NgayGioBayTB"].ToString().Trim(),
                            TenHangTruckingIxrolix = dr["TenHang"].ToString().Trim(),
                            NgayGioNhanTBTruckingIxrolix = dr["NgayGioNhanTB"].ToString().Trim(),
                            FWDSTruckingIxrolix = dr["FWDS"].ToString().Trim(),
                            TinhTrangTBTruckingIxrolix = dr["TinhTrangTB"].ToString().Trim(),
                            GhiChuTBTruckingIxrolix = dr["GhiChuTB"].ToString().Trim(),
                            NgayGioYeuCauTraHangTruckingIxrolix = dr["NgayGioYeuCauTraHang"].ToString().Trim(),
                            DvTraHangTruckingIxrolix = dr["DVTraHang"].ToString().Trim(),
                            SoKienDSVCMDTruckingIxrolix = dr["SoKienDSVCMD"].ToString().Trim(),
                            SoKienBCXDTruckingIxrolix = dr["SoKienBCXD"].ToString().Trim(),
                            SoCanDSVCMDTruckingIxrolix = dr["SoCanDSVCMD"].ToString().Trim(),
                            BKSXeVeTruckingIxrolix = dr["BKSXeVe"].ToString().Trim(),
                            NgayGioXeVeTruckingIxrolix = dr["NgayGioXeVe"].ToString().Trim(),
                            NgayGioGiaoTruckingIxrolix = dr["NgayGioGiao"].ToString().Trim(),
                            NgayGioBayTTTruckingIxrolix = dr["NgayGioBayTT"].ToString().Trim(),
                            MaKho = dr["MaKho"].ToString().Trim(),
                            TinhTrangTB = dr["TinhTrangTB"].ToString().Trim(),
                            DVHQ_NBA = dr["DVHQ_NBA"].ToString().Trim()
                        });
                    }
                }
                // Table 3 has no numeric parsing, so it can fail only on a missing column, not on
                // a column's content.
                if (ds.Tables[3].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[3].Rows)
                    {
                        // MaKho is read twice into two properties, and GhiChu is left untrimmed
                        // while every other value is trimmed.
                        ixrolixWarehouses.Add(new HangNhapIxrolixWarehouse
                        {
                            MawbIxrolixWarehouse = dr["MAWB"].ToString().Trim(),
                            HawbIxrolixWarehouse = dr["HAWB"].ToString().Trim(),
                            ChuyenBayTTIxrolixWarehouse = dr["ChuyenBayTT"].ToString().Trim(),
                            NgayGioBayTTIxrolixWarehouse = dr["NgayGioBayTT"].ToString().Trim(),
                            NgayGioXeVeIxrolixWarehouse = dr["NgayGioXeVe"].ToString().Trim(),
                            CodeIxrolixWarehouse = dr["Code"].ToString().Trim(),
                            BKSXeVeIxrolixWarehouse = dr["BKSXeVe"].ToString().Trim(),
                            FWDSIxrolixWarehouse = dr["FWDS"].ToString().Trim(),
                            GhiChuIxrolixWarehouse = dr["GhiChu"].ToString(),
                            NgayGioYeuCauTraHangIxrolixWarehouse = dr["NgayGioYeuCauTraHang"].ToString().Trim(),
                            NgayGioGiaoIxrolixWarehouse = dr["NgayGioGiao"].ToString().Trim(),
                            MaKhoIxrolixWarehouse = dr["MaKho"].ToString().Trim(),
                            SoKienThucIxrolixWarehouse = dr["SoKienThuc"].ToString().Trim(),
                            SoCanThucIxrolixWarehouse = dr["SoCanThuc"].ToString().Trim(),
                            MaDonViNhanIxrolixWarehouse = dr["MaDonViNhan"].ToString().Trim(),
                            MaKho = dr["MaKho"].ToString().Trim(),
                            TinhTrangTB = dr["TinhTrangTB"].ToString().Trim(),
                            DVHQ_NBA = dr["DVHQ_NBA"].ToString().Trim()
                        });
                    }
                }
                // Table 4 copies both NgayGioXuat and NgayGioGiao as text, without date parsing.
                if (ds.Tables[4].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[4].Rows)
                    {
                        clearCustoms.Add(new HangNhapClearCustom
                        {
                            MawbClearCustom = dr["MAWB"].ToString().Trim(),
                            HawbClearCustom = dr["HAWB"].ToString().Trim(),
                            SoKienThucClearCustom = dr["SoKienThuc"].ToString().Trim(),
                            SoCanThucClearCustom = dr["SoCanThuc"].ToString().Trim(),
                            ChuyenBayTTClearCustom = dr["ChuyenBayTT"].ToString().Trim(),
                            NgayGioBayTTClearCustom = dr["NgayGioBayTT"].ToString().Trim(),
                            NgayGioXuatClearCustom = dr["NgayGioXuat"].ToString().Trim(),
                            MaDonViNhanClearCustom = dr["MaDonViNhan"].ToString().Trim(),
                            GhiChuClearCustom = dr["GhiChu"].ToString().Trim(),
                            CodeClearCustom = dr["Code"].ToString().Trim(),
                            NgayGioYeuCauTraHangClearCustom = dr["NgayGioYeuCauTraHang"].ToString().Trim(),
                            NgayGioGiaoClearCustom = dr["NgayGioGiao"].ToString().Trim(),
                            MaKho = dr["MaKho"].ToString().Trim(),
                            TinhTrangTB = dr["TinhTrangTB"].ToString().Trim(),
                            DVHQ_NBA = dr["DVHQ_NBA"].ToString().Trim()
                        });
                    }
                }
                // Table 5 adds BKSXeGiao and, like tables 3 and 4, does no parsing.
                if (ds.Tables[5].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[5].Rows)
                    {
                        delyverings.Add(new HangNhapDelyvering
                        {
                            MawbDelyvering = dr["MAWB"].ToString().Trim(),
                            HawbDelyvering = dr["HAWB"].ToString().Trim(),
                            SoKienThucDelyvering = dr["SoKienThuc"].ToString().Trim(),
                            SoCanThucDelyvering = dr["SoCanThuc"].ToString().Trim(),
                            ChuyenBayTTDelyvering = dr["ChuyenBayTT"].ToString().Trim(),
                            NgayGioBayTTDelyvering = dr["NgayGioBayTT"].ToString().Trim(),
                            NgayGioGiaoDelyvering = dr["NgayGioGiao"].ToString().Trim(),
                            MaDonViNhanDelyvering = dr["MaDonViNhan"].ToString().Trim(),
                            GhiChuDelyvering = dr["GhiChu"].ToString().Trim(),
                            BKSXeGiaoDelyvering = dr["BKSXeGiao"].ToString().Trim(),
                            CodeDelyvering = dr["Code"].ToString().Trim(),
                            NgayGioYeuCauTraHangDelyvering = dr["NgayGioYeuCauTraHang"].ToString().Trim(),
                            MaKho = dr["MaKho"].ToString().Trim(),
                            TinhTrangTB = dr["TinhTrangTB"].ToString().Trim(),
                            DVHQ_NBA = dr["DVHQ_NBA"].ToString().Trim()
                        });
                    }
                }
                // Table 6 reads NgayGioGiaoXong and NgayGioGiao as two separate columns.
                if (ds.Tables[6].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[6].Rows)
                    {
                        completes.Add(new HangNhapComplete
                        {
                            MawbComplete = dr["MAWB"].ToString().Trim(),
                            HawbComplete = dr["HAWB"].ToString().Trim(),
                            SoKienThucComplete = dr["SoKienThuc"].ToString().Trim(),
                            SoCanThucComplete = dr["SoCanThuc"].ToString().Trim(),
                            ChuyenBayTTComplete = dr["ChuyenBayTT"].ToString().Trim(),
                            NgayGioBayTTComplete = dr["NgayGioBayTT"].ToString().Trim(),
                            NgayGioGiaoXongComplete = dr["NgayGioGiaoXong"].ToString().Trim(),
                            MaDonViNhanComplete = dr["MaDonViNhan"].ToString().Trim(),
                            GhiChuComplete = dr["GhiChu"].ToString().Trim(),
                            BKSXeGiaoComplete = dr["BKSXeGiao"].ToString().Trim(),
                            CodeComplete = dr["Code"].ToString().Trim(),
                            NgayGioYeuCauTraHangComplete = dr["NgayGioYeuCauTraHang"].ToString().Trim(),
                            NgayGioGiaoComplete = dr["NgayGioGiao"].ToString().Trim(),
                            MaKho = dr["MaKho"].ToString().Trim(),
                            TinhTrangTB = dr["TinhTrangTB"].ToString().Trim(),
                            DVHQ_NBA = dr["DVHQ_NBA"].ToString().Trim()
                        });
                    }
                }
                // Table 7 yields one DanhSachFWD per row, from the column named fwd.
                if (ds.Tables[7].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[7].Rows)
                    {
                        danhSachFWDs.Add(new DanhSachFWD
                        {
                            fwd = dr["fwd"].ToString().Trim()
                        });
                    }
                }
                // Table 8, read last, fills the loading-on-truck list with the same mapping as
                // table 2; its GM and CM parsing can throw as in tables 0 to 2.
                if (ds.Tables[8].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[8].Rows)
                    {
                        loadingOnTrucks.Add(new HangNhapLoadingOnTruck
                        {
                            MawbLoadingOnTruck = dr["MAWB"].ToString().Trim(),
                            HawbLoadingOnTruck = dr["HAWB"].ToString().Trim(),
                            SoKienTBLoadingOnTruck = dr["SoKienTB"].ToString().Trim(),
                            GMLoadingOnTruck = float.Parse(dr["GM"].ToString().Trim(), CultureInfo.InvariantCulture.NumberFormat),
                            CMLoadingOnTruck = float.Parse(dr["CM"].ToString().Trim(), CultureInfo.InvariantCulture.NumberFormat),
                            ChuyenBayTBLoadingOnTruck = dr["ChuyenBayTB"].ToString().Trim(),
                            NgayGioBayTBLoadingOnTruck = dr["NgayGioBayTB"].ToString().Trim(),
                            TenHangLoadingOnTruck = dr["TenHang"].ToString().Trim(),
                            NgayGioNhanTBLoadingOnTruck = dr["NgayGioNhanTB"].ToString().Trim(),
                            FWDSLoadingOnTruck = dr["FWDS"].ToString().Trim(),
                            TinhTrangTBLoadingOnTruck = dr["TinhTrangTB"].ToString().Trim(),
                            GhiChuTBLoadingOnTruck = dr["GhiChuTB"].ToString().Trim(),
                            NgayGioYeuCauTraHangLoadingOnTruck = dr["NgayGioYeuCauTraHang"].ToString().Trim(),
                            DvTraHangLoadingOnTruck = dr["DVTraHang"].ToString().Trim(),
                            SoKienDSVCMDLoadingOnTruck = dr["SoKienDSVCMD"].ToString().Trim(),
                            SoKienBCXDLoadingOnTruck = dr["SoKienBCXD"].ToString().Trim(),
                            SoCanDSVCMDLoadingOnTruck = dr["SoCanDSVCMD"].ToString().Trim(),
                            BKSXeVeLoadingOnTruck = dr["BKSXeVe"].ToString().Trim(),
                            NgayGioXeVeLoadingOnTruck = dr["NgayGioXeVe"].ToString().Trim(),
                            NgayGioGiaoLoadingOnTruck = dr["NgayGioGiao"].ToString().Trim(),
                            NgayGioBayTTLoadingOnTruck = dr["NgayGioBayTT"].ToString().Trim(),
                            MaKho = dr["MaKho"].ToString().Trim(),
                            TinhTrangTB = dr["TinhTrangTB"].ToString().Trim(),
                            DVHQ_NBA = dr["DVHQ_NBA"].ToString().Trim()
                        });
                    }
                }
            }
            // These assignments do not follow the table order; each property takes its list by
            // name, so reordering these lines leaves the reply unchanged, while changing a table
            // index above does not.
            allImport.ArrivalNotice = arrivalNotices;
            allImport.DelyveryPlan = delyveryPlans;
            allImport.LoadingOnTruck = loadingOnTrucks;
            allImport.TruckingIxrolix = truckingIxrolixs;
            allImport.IxrolixWarehouse = ixrolixWarehouses;
            allImport.ClearCustom = clearCustoms;
            allImport.Delyvering = delyverings;
            allImport.Complete = completes;
            allImport.danhSachFWDs = danhSachFWDs;
            return allImport;
        }

        /// <summary>
        /// Static page method that returns count summaries per stage for the session group, or for
        /// all groups when the group is ADMIN.
        /// </summary>
        [WebMethod]
        public static WebThongKeHangNhap listThongKeHangNhap()
        {
            // Ten lists are created up front, so the reply holds empty lists rather than nulls
            // when tables are missing or empty.
            WebThongKeHangNhap thongKe = new WebThongKeHangNhap();
            List<WebThongKeHangNhapArrival> arrivals = new List<WebThongKeHangNhapArrival>();
            List<WebThongKeHangNhapPlan> plans = new List<WebThongKeHangNhapPlan>();
            List<WebThongKeHangNhapPlanToDay> planToDays = new List<WebThongKeHangNhapPlanToDay>();
            List<WebThongKeHangNhapIxrolix> ixrolixs = new List<WebThongKeHangNhapIxrolix>();
            List<WebThongKeHangNhapClear> clears = new List<WebThongKeHangNhapClear>();
            List<WebThongKeHangNhapDelivering> deliverings = new List<WebThongKeHangNhapDelivering>();
            List<WebThongKeHangNhapIxrolixYDayIn> ixrolixYDayIns = new List<WebThongKeHangNhapIxrolixYDayIn>();
            List<WebThongKeHangNhapIxrolixToDayIn> ixrolixToDayIns = new List<WebThongKeHangNhapIxrolixToDayIn>();
            List<WebThongKeHangNhapIxrolixYDayOut> ixrolixYDayOuts = new List<WebThongKeHangNhapIxrolixYDayOut>();
            List<WebThongKeHangNhapIxrolixToDayOut> ixrolixToDayOuts = new List<WebThongKeHangNhapIxrolixToDayOut>();
            // Same session read as in listAllImport; a missing WUGroupName throws before the
            // query.
            string groupName = System.Web.HttpContext.Current.Session["WUGroupName"].ToString();
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            // An exact, case-sensitive comparison: only the literal ADMIN takes mode "0" with an
            // empty group, while "admin" or " ADMIN" takes mode "1" with that name.
            if (groupName == "ADMIN")
            {
                pr.QuanLyHangNhap_ThongKe("0", "");
            }
            else
            {
                pr.QuanLyHangNhap_ThongKe("1", groupName);
            }
            // Ten result tables are expected in the order of the row types above, from Arrival in
            // table 0 to the ToDayOut suffix in table 9. As in listAllImport, only the no-table
            // case is guarded.
            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlyhangnhap_thongke", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
            {
                // Every row of each table is added, so a table with three rows yields a
                // three-entry list.
                if (ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // The column names carry the same suffix as the row type, such as
                        // ShptArrival. The procedure's column names must match, or the indexer
                        // throws ArgumentException.
                        arrivals.Add(new WebThongKeHangNhapArrival
                        {
                            ShptArrival = dr["ShptArrival"].ToString(),
                            PcsArrival = dr["PcsArrival"].ToString(),
                            KgsArrival = dr["KgsArrival"].ToString()
                        });
                    }
                }
                // Table 1 feeds the Plan list; the pattern repeats for each later table with its
                // own suffix.
                if (ds.Tables[1].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[1].Rows)
                    {
                        plans.Add(new WebThongKeHangNhapPlan
                        {
                            ShptPlan = dr["ShptPlan"].ToString(),
                            PcsPlan = dr["PcsPlan"].ToString(),
                            KgsPlan = dr["KgsPlan"].ToString()
                        });
                    }
                }
                if (ds.Tables[2].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[2].Rows)
                    {
                        planToDays.Add(new WebThongKeHangNhapPlanToDay
                        {
                            ShptPlanToDay = dr["ShptPlanToDay"].ToString(),
                            PcsPlanToDay = dr["PcsPlanToDay"].ToString(),
                            KgsPlanToDay = dr["KgsPlanToDay"].ToString()
                        });
                    }
                }
                if (ds.Tables[3].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[3].Rows)
                    {
                        ixrolixs.Add(new WebThongKeHangNhapIxrolix
                        {
                            ShptIxrolix = dr["ShptIxrolix"].ToString(),
                            PcsIxrolix = dr["PcsIxrolix"].ToString(),
                            KgsIxrolix = dr["KgsIxrolix"].ToString()
                        });
                    }
                }
                if (ds.Tables[4].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[4].Rows)
                    {
                        clears.Add(new WebThongKeHangNhapClear
                        {
                            ShptClear = dr["ShptClear"].ToString(),
                            PcsClear = dr["PcsClear"].ToString(),
                            KgsClear = dr["KgsClear"].ToString()
                        });
                    }
                }
                if (ds.Tables[5].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[5].Rows)
                    {
                        deliverings.Add(new WebThongKeHangNhapDelivering
                        {
                            ShptDelivering = dr["ShptDelivering"].ToString(),
                            PcsDelivering = dr["PcsDelivering"].ToString(),
                            KgsDelivering = dr["KgsDelivering"].ToString()
                        });
                    }
                }
                // Tables 6 to 9 use the YDayIn, ToDayIn, YDayOut and ToDayOut suffixes, in that
                // order.
                if (ds.Tables[6].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[6].Rows)
                    {
                        ixrolixYDayIns.Add(new WebThongKeHangNhapIxrolixYDayIn
                        {
                            ShptIxrolixYDayIn = dr["ShptIxrolixYDayIn"].ToString(),
                            PcsIxrolixYDayIn = dr["PcsIxrolixYDayIn"].ToString(),
                            KgsIxrolixYDayIn = dr["KgsIxrolixYDayIn"].ToString()
                        });
                    }
                }
                if (ds.Tables[7].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[7].Rows)
                    {
                        ixrolixToDayIns.Add(new WebThongKeHangNhapIxrolixToDayIn
                        {
                            ShptIxrolixToDayIn = dr["ShptIxrolixToDayIn"].ToString(),
                            PcsIxrolixToDayIn = dr["PcsIxrolixToDayIn"].ToString(),
                            KgsIxrolixToDayIn = dr["KgsIxrolixToDayIn"].ToString()
                        });
                    }
                }
                if (ds.Tables[8].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[8].Rows)
                    {
                        ixrolixYDayOuts.Add(new WebThongKeHangNhapIxrolixYDayOut
                        {
                            ShptIxrolixYDayOut = dr["ShptIxrolixYDayOut"].ToString(),
                            PcsIxrolixYDayOut = dr["PcsIxrolixYDayOut"].ToString(),
                            KgsIxrolixYDayOut = dr["KgsIxrolixYDayOut"].ToString()
                        });
                    }
                }
                if (ds.Tables[9].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[9].Rows)
                    {
                        ixrolixToDayOuts.Add(new WebThongKeHangNhapIxrolixToDayOut
                        {
                            ShptIxrolixToDayOut = dr["ShptIxrolixToDayOut"].ToString(),
                            PcsIxrolixToDayOut = dr["PcsIxrolixToDayOut"].ToString(),
                            KgsIxrolixToDayOut = dr["KgsIxrolixToDayOut"].ToString()
                        });
                    }
                }
            }
            // Every list is assigned even when empty, matching the non-null rule of the reply
            // type.
            thongKe.Arrivals = arrivals;
            thongKe.Plan = plans;
            thongKe.PlanToDay = planToDays;
            thongKe.Ixrolix = ixrolixs;
            thongKe.Clear = clears;
            thongKe.Delivering = deliverings;
            thongKe.IxrolixYDayIn = ixrolixYDayIns;
            thongKe.IxrolixToDayIn = ixrolixToDayIns;
            thongKe.IxrolixYDayOut = ixrolixYDayOuts;
            thongKe.IxrolixToDayOut = ixrolixToDayOuts;
            return thongKe;
        }

        #region GTV - GTT killTime
        /// <summary>
        /// Static page method that returns delivery rows from Web_S_QuanLyHangNhapGTK, filtered by
        /// the two values the client sends.
        /// </summary>
        [WebMethod]
        public static List<HangNhapGTKGTV> rehangNhapGTKGTVs(IXROLIX.cs.HamDungChung.ajaxGet2 ajaxGet2)
        {
            List<HangNhapGTKGTV> reHangNhap = new List<HangNhapGTKGTV>();
            string iu = "";
            // Mode "0" is used only when both get1 and get2 are empty strings. If either is
            // non-empty, or null because the JSON omitted it, the mode is "3": get1 "" with get2
            // null gives "3".
            if (ajaxGet2.get1 == "" && ajaxGet2.get2 == "")
            {
                iu = "0";
            }
            else
            { iu = "3"; }
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            // get1 and get2 are passed unchanged, in that order, after the mode; in mode "0" both
            // are empty strings.
            pr.CapNhatGiaoHangParameter(iu, ajaxGet2.get1, ajaxGet2.get2);
            // Same procedure as rehangNhapPOD and SendEmailGTTvsGTV. With both filters empty, the
            // request is the same one the email sends: mode "0" with two empty strings.
            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangNhapGTK", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
            {
                if (ds.Tables[0].Rows.Count != 0)
                {
                    // Values are copied untrimmed, including ID, which the POD type lacks.
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        reHangNhap.Add(new HangNhapGTKGTV
                        {
                            ID = dr["ID"].ToString(),
                            Invoice = dr["Invoice"].ToString(),
                            HAWB = dr["HAWB"].ToString(),
                            MAWB = dr["MAWB"].ToString(),
                            TenHang = dr["TenHang"].ToString(),
                            SoKien = dr["SoKien"].ToString(),
                            TrongLuong = dr["TrongLuong"].ToString(),
                            NCC_update_tu_KH = dr["NCC_update_tu_KH"].ToString(),
                            DiaChiGiaoHang = dr["DiaChiGiaoHang"].ToString(),
                            NguoiNhan_update_tu_KH = dr["NguoiNhan_update_tu_KH"].ToString(),
                            SoDTNguoiNhan_update_tu_KH = dr["SoDTNguoiNhan_update_tu_KH"].ToString(),
                            NgayYeuCauTraHang = dr["NgayYeuCauTraHang"].ToString(),
                            GioYeuCauTraHang = dr["GioYeuCauTraHang"].ToString(),
                            DVTraHang = dr["DVTraHang"].ToString(),
                            GhiChuHangTra = dr["GhiChuHangTra"].ToString(),
                            ChuyenBayTT = dr["ChuyenBayTT"].ToString(),
                            NgayBayTT = dr["NgayBayTT"].ToString(),
                            GioBayTT = dr["GioBayTT"].ToString(),
                            FWDS = dr["FWDS"].ToString()
                        });
                    }
                }
            }
            return reHangNhap;
        }

        /// <summary>
        /// Reads the mode "1" rows of Web_S_QuanLyHangNhapGTK with empty filters and maps them to
        /// HangNhapPOD records.
        /// </summary>
        [WebMethod]
        public static List<HangNhapPOD> rehangNhapPOD(IXROLIX.cs.HamDungChung.ajaxGet ajaxGet)
        {
            List<HangNhapPOD> reHangNhap = new List<HangNhapPOD>();
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            // A fixed mode "1" with two empty filters, so calls made against the same database
            // state return the same rows.
            pr.CapNhatGiaoHangParameter("1", "", "");
            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangNhapGTK", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
            {
                if (ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Invoice, MAWB, TenHang, the three _update_tu_KH fields, DiaChiGiaoHang,
                        // NgayYeuCauTraHang, DVTraHang and GhiChuHangTra are trimmed. HAWB,
                        // SoKien, TrongLuong, the flight fields, FWDS, SoBU and SoKienGiao keep
                        // any padding.
                        reHangNhap.Add(new HangNhapPOD
                        {
                            Invoice = dr["Invoice"].ToString().Trim(),
                            HAWB = dr["HAWB"].ToString(),
                            MAWB = dr["MAWB"].ToString().Trim(),
                            TenHang = dr["TenHang"].ToString().Trim(),
                            SoKien = dr["SoKien"].ToString(),
                            TrongLuong = dr["TrongLuong"].ToString(),
                            NCC_update_tu_KH = dr["NCC_update_tu_KH"].ToString().Trim(),
                            DiaChiGiaoHang = dr["DiaChiGiaoHang"].ToString().Trim(),
                            NguoiNhan_update_tu_KH = dr["NguoiNhan_update_tu_KH"].ToString().Trim(),
                            SoDTNguoiNhan_update_tu_KH = dr["SoDTNguoiNhan_update_tu_KH"].ToString().Trim(),
                            NgayYeuCauTraHang = dr["NgayYeuCauTraHang"].ToString().Trim(),
                            DVTraHang = dr["DVTraHang"].ToString().Trim(),
                            GhiChuHangTra = dr["GhiChuHangTra"].ToString().Trim(),
                            ChuyenBayTT = dr["ChuyenBayTT"].ToString(),
                            NgayBayTT = dr["NgayBayTT"].ToString(),
                            GioBayTT = dr["GioBayTT"].ToString(),
                            FWDS = dr["FWDS"].ToString(),
                            SoBU = dr["SoBU"].ToString(),
                            SoKienGiao = dr["SoKienGiao"].ToString()
                        });
                    }
                }
            }
            return reHangNhap;
        }

        /// <summary>
        /// Returns the invoice list that Web_S_QuanLyHangNhapCapNhatGiaoHang gives in mode "0".
        /// Only Invoice is set on each record, and every other property is null in the JSON.
        /// </summary>
        [WebMethod]
        public static List<HangNhapInvoice> reInvoive(IXROLIX.cs.HamDungChung.ajaxGet ajaxGet)
        {
            List<HangNhapInvoice> reHangNhap = new List<HangNhapInvoice>();
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            // HN_GiaoHang_Parameter always takes fifteen arguments; here every argument after the
            // mode is an empty string.
            pr.HN_GiaoHang_Parameter("0", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangNhapCapNhatGiaoHang", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
            {
                if (ds.Tables[0].Rows.Count != 0)
                {
                    // Invoice is not trimmed here, so its value can differ by padding from the
                    // trimmed Invoice of rehangNhapPOD.
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        reHangNhap.Add(new HangNhapInvoice
                        {
                            Invoice = dr["Invoice"].ToString(),
                        });

                    }
                }
            }
            return reHangNhap;
        }
        /// <summary>
        /// Same as reInvoive except for the mode; this method sends "1" where reInvoive sends "0".
        /// </summary>
        [WebMethod]
        public static List<HangNhapInvoice> reInvoiveKH(IXROLIX.cs.HamDungChung.ajaxGet ajaxGet)
        {
            List<HangNhapInvoice> reHangNhap = new List<HangNhapInvoice>();
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            // Fifteen arguments again, with the mode "1" first and empty strings after it.
            pr.HN_GiaoHang_Parameter("1", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangNhapCapNhatGiaoHang", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
            {
                if (ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        reHangNhap.Add(new HangNhapInvoice
                        {
                            Invoice = dr["Invoice"].ToString(),
                        });

                    }
                }
            }
            return reHangNhap;
        }
        /// <summary>
        /// Writes each posted invoice delivery row with mode "2" and the session user id, then
        /// returns a fixed notice.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static OPS.ThongBao InsertUpdateGiaoHang(List<HangNhapInvoice> DataInputInsert)
        {
            // Both session keys, WUGroup and WebUID, must be set; a missing one throws
            // NullReferenceException before any write.
            string userGroup = System.Web.HttpContext.Current.Session["WUGroup"].ToString();
            OPS.ThongBao str = new OPS.ThongBao();
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr();
            SIUD siud = new SIUD();

            // One UpdateSIUD call is made per item, with no transaction around the loop. If the
            // third of five items fails, the first two stay written and the exception leaves the
            // method without a notice.
            foreach (HangNhapInvoice i in DataInputInsert)
            {
                // Argument order: the mode, an empty slot, SoKien, Invoice, NgayGioGiao,
                // DiaChiGiaoHang, NguoiNhanHang, SoDienThoaiNguoiNhan, SoBU, REMARK, an empty
                // slot, userId, then three empty slots. Moving a value shifts it into another
                // parameter.
                pr.HN_GiaoHang_Parameter("2", "", i.SoKien, i.Invoice, i.NgayGioGiao, i.DiaChiGiaoHang, i.NguoiNhanHang, i.SoDienThoaiNguoiNhan, i.SoBU, i.REMARK, "", userId, "", "", "");
                // Writes through the same procedure that reInvoive reads, spelled here in lower
                // case.
                siud.UpdateSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_s_quanlyhangnhapcapnhatgiaohang", "swp", pr.pname, pr.pvalue);
            }

            // The notice is filled only after every item has been written; an empty list makes no
            // calls and still reports success.
            try
            {
                // Title and message are fixed Vietnamese strings that the client shows as the
                // result.
                str.TieuDe = "Thành công!";
                str.NoiDung = "Thông tin kế hoạch đã được cập nhật";
            }
            catch
            {
                str.TieuDe = "Thất bại!";
                str.NoiDung = "Dữ liệu chưa được cập nhật";
            }
            return str;
        }
        /// <summary>
        /// Sends one mode "4" write and returns "ok" once UpdateSIUD returns; an exception from the
        /// write reaches the client instead.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string CapNhatNgaygGioKeHoach(IXROLIX.cs.HamDungChung.ajaxGet2 ajaxGet2)
        {
            // The same two session keys are required as for the list writes; a missing one throws
            // before the write.
            string userGroup = System.Web.HttpContext.Current.Session["WUGroup"].ToString();
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            // get1 goes in the third slot, where the list writes put SoKien, and get2 in the
            // fourth, where they put Invoice; the session user id is in the twelfth.
            pr.HN_GiaoHang_Parameter("4", "", "", ajaxGet2.get1, ajaxGet2.get2, "", "", "", "", "", "", userId, "", "", "");
            siud.UpdateSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_s_quanlyhangnhapcapnhatgiaohang", "swp", pr.pname, pr.pvalue);
            return "ok";
        }
        /// <summary>
        /// Same loop and reply as InsertUpdateGiaoHang, except that each item is sent with mode
        /// "3".
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static OPS.ThongBao InsertUpdateGiaoHang1(List<HangNhapInvoice> DataInputUpdate)
        {
            // Session keys WUGroup and WebUID are required here as well.
            string userGroup = System.Web.HttpContext.Current.Session["WUGroup"].ToString();
            OPS.ThongBao str = new OPS.ThongBao();
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr();
            SIUD siud = new SIUD();

            // As in the mode "2" method, items written before a failing one stay written, and an
            // empty list still reports success.
            foreach (HangNhapInvoice i in DataInputUpdate)
            {
                // Same fifteen-argument order as the mode "2" write; only the first argument
                // differs.
                pr.HN_GiaoHang_Parameter("3", "", i.SoKien, i.Invoice, i.NgayGioGiao, i.DiaChiGiaoHang, i.NguoiNhanHang, i.SoDienThoaiNguoiNhan, i.SoBU, i.REMARK, "", userId, "", "", "");
                siud.UpdateSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_s_quanlyhangnhapcapnhatgiaohang", "swp", pr.pname, pr.pvalue);
            }

            // Set only after the loop completes, so a failed item never produces this notice.
            try
            {
                str.TieuDe = "Thành công!";
                str.NoiDung = "Thông tin kế hoạch đã được cập nhật";
            }
            catch
            {
                str.TieuDe = "Thất bại!";
                str.NoiDung = "Dữ liệu chưa được cập nhật";
            }
            return str;
        }
        /// <summary>
        /// Builds an HTML table of the mode "0" rows of Web_S_QuanLyHangNhapGTK, mails it over SMTP
        /// to a fixed list of addresses, and returns "ok" once the send completes.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string SendEmailGTTvsGTV(IXROLIX.cs.HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            // Mode "0" with two empty filters matches the no-filter case of rehangNhapGTKGTVs, so
            // the email lists the rows that method returns unfiltered.
            pr.CapNhatGiaoHangParameter("0","","");
            // Tables[0] is read below with no table-count check, so a DataSet with no tables
            // throws IndexOutOfRangeException here.
            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangNhapGTK", "swp", pr.pname, pr.pvalue);
            // The current time is turned into text and parsed back in the current culture; dt is
            // used only in the subject line.
            string dateNow = DateTime.Now.ToString();
            DateTime dt = DateTime.Parse(dateNow);

            // Collects either the table markup or the no-shipment sentence, and is inserted into
            // the body between the greeting and the sign-off.
            string data = "";
            // When rows exist, the body gets a nine-column table; when there are none, it gets a
            // single Vietnamese sentence instead of an empty table.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Styles are inline on each element; the header cells share one style string and
                // the body cells another.
                data += "<table  style='border:1px solid #000; border-collapse: collapse;'>";
                data += "<thead>";
                data += "<tr>";
                // The header order NO, INVOICE, HAWB, MAWB, G.W, FLT, FLT.DATE, FLT.TIME, REMARK
                // must match the cell order in the loop below.
                data += "<td style='border:1px solid #000; padding: 5px;text-align:center;background-color: #E0EAF1; font-weight:bold;'>NO</td>";
                data += "<td style='border:1px solid #000; padding: 5px;text-align:center;background-color: #E0EAF1; font-weight:bold; '>INVOICE </td>";
                data += "<td style='border:1px solid #000; padding: 5px;text-align:center;background-color: #E0EAF1; font-weight:bold; '>HAWB</td>";
                data += "<td style='border:1px solid #000; padding: 5px;text-align:center;background-color: #E0EAF1; font-weight:bold; '>MAWB</td>";
                data += "<td style='border:1px solid #000; padding: 5px;text-align:center;background-color: #E0EAF1; font-weight:bold; '>G.W</td>";
                data += "<td style='border:1px solid #000; padding: 5px;text-align:center;background-color: #E0EAF1; font-weight:bold; '>FLT</td>";
                data += "<td style='border:1px solid #000; padding: 5px;text-align:center;background-color: #E0EAF1; font-weight:bold; '>FLT.DATE</td>";
                data += "<td style='border:1px solid #000; padding: 5px;text-align:center;background-color: #E0EAF1; font-weight:bold; '>FLT.TIME</td>";
                data += "<td style='border:1px solid #000; padding: 5px;text-align:center;background-color: #E0EAF1; font-weight:bold; '>REMARK</td>";
                data += "</tr>";
                data += "</thead>";
                data += "<tbody>";
                if (ds != null)
                {
                    // Rows are numbered from 1 in the order the procedure returns them; for two
                    // rows, the NO column shows 1 and 2.
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {

                        data += "<tr>";
                        data += "<td style='border:1px solid #000; padding: 5px;text-align:center;width:150px;'>" + (i + 1).ToString()+ "</td>";
                        // Cells are filled untrimmed from Invoice, HAWB, MAWB, TrongLuong,
                        // ChuyenBayTT, NgayBayTT and GioBayTT, in the header's order.
                        data += "<td style='border:1px solid #000; padding: 5px;text-align:center;width:150px;'>" + ds.Tables[0].Rows[i]["Invoice"].ToString() + "</td>";
                        data += "<td style='border:1px solid #000; padding: 5px;text-align:center;width:150px;'>" + ds.Tables[0].Rows[i]["HAWB"].ToString() + "</td>";
                        data += "<td style='border:1px solid #000; padding: 5px;text-align:center;width:150px;'>" + ds.Tables[0].Rows[i]["MAWB"].ToString() + "</td>";
                        // TrongLuong fills the G.W column with no number formatting beyond DataRow
                        // ToString.
                        data += "<td style='border:1px solid #000; padding: 5px;text-align:center;width:150px;'>" + ds.Tables[0].Rows[i]["TrongLuong"].ToString() + "</td>";
                        data += "<td style='border:1px solid #000; padding: 5px;text-align:center;width:150px;'>" + ds.Tables[0].Rows[i]["ChuyenBayTT"].ToString() + "</td>";
                        data += "<td style='border:1px solid #000; padding: 5px;text-align:center;width:150px;'>" + ds.Tables[0].Rows[i]["NgayBayTT"].ToString() + "</td>";
                        data += "<td style='border:1px solid #000; padding: 5px;text-align:center;width:150px;'>" + ds.Tables[0].Rows[i]["GioBayTT"].ToString() + "</td>";
                        // The REMARK cell is always written empty.
                        data += "<td style='border:1px solid #000; padding: 5px;text-align:center;width:150px;'></td>";
                        data += "</tr>";
                    }
                }
                else
                {
                    data += "<tr>";
                    data += "<td colspan=\"10\">NIL</td>";
                    data += "</tr>";
                }
                
                // The closing tags follow the loop, so the table is closed whatever the row count.
                data += "</tbody>";
                data += "</table>";
            }
            else
            {
                // When there are no rows, this sentence replaces the whole table, and the mail is
                // still sent.
                data += "Hôm nay không có lô hàng nào!";
            }
             
            #region Gửi Mail
            // The catch only rethrows, so any mail or configuration error reaches the client as a
            // failed call, and "ok" is not returned.
            try
            {
                // using disposes the MailMessage when the block ends, including after an
                // exception.
                using (System.Net.Mail.MailMessage mail = new System.Net.Mail.MailMessage())
                {
                   //---------Create body mail content

                    String body = "";
                    // The body wraps the table between a fixed greeting and sign-off; IsBodyHtml
                    // below makes mail clients render the markup.
                    body += "<p>Dear Rennorel team,</p>";
                    body += "<p>IXROLIX gửi thông tin các lô hàng đã nhận được yêu cầu phục vụ. Kèm theo thời gian dự kiến hàng đến Nội bài.</p></br>";
                    body += data;
                    body += "<p>Thanks & Best regards!</p>";
                    // The sender display name and address are fixed in code, unlike the server
                    // settings, which are read from configuration.
                    mail.From = new System.Net.Mail.MailAddress("IMPORT | OPR | IXROLIX <import@company.example>");
                    // The subject ends with dt in the current culture's default format, such as a
                    // month/day/year form under en-US.
                    mail.Subject = "Information ETA HAN - RENNOREL /  " + dt.ToString();
                    mail.Body = body;
                    mail.IsBodyHtml = true;
                    // Two To and eight CC recipients are fixed in these lines; changing who gets
                    // the mail means editing them.
                    mail.To.Add(new System.Net.Mail.MailAddress("contact1@customer.example"));
                    mail.To.Add(new System.Net.Mail.MailAddress("contact2@customer.example"));
                    mail.CC.Add(new System.Net.Mail.MailAddress("staff1@company.example"));
                    mail.CC.Add(new System.Net.Mail.MailAddress("staff2@company.example"));
                    mail.CC.Add(new System.Net.Mail.MailAddress("list@customer.example"));
                    mail.CC.Add(new System.Net.Mail.MailAddress("staff3@company.example"));
                    mail.CC.Add(new System.Net.Mail.MailAddress("contact3@customer.example"));
                    mail.CC.Add(new System.Net.Mail.MailAddress("staff4@company.example"));
                    mail.CC.Add(new System.Net.Mail.MailAddress("import@company.example"));
                    mail.CC.Add(new System.Net.Mail.MailAddress("staff5@company.example"));
                    // The SmtpClient takes its host, user, password and port from the appSettings
                    // keys SMTPServer, SMTPUsername, SMTPPassword and SMTPPort; a missing or
                    // non-numeric port makes int.Parse throw.
                    System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient();
                    smtp.Host = System.Configuration.ConfigurationManager.AppSettings["SMTPServer"];
                    //-------- Credentials of sender email
                    System.Net.NetworkCredential Credentials = new System.Net.NetworkCredential();
                    Credentials.UserName = System.Configuration.ConfigurationManager.AppSettings["SMTPUsername"];
                    Credentials.Password = System.Configuration.ConfigurationManager.AppSettings["SMTPPassword"];
                    //--------done
                    smtp.UseDefaultCredentials = false;
                    // Default credentials are switched off first, so the configured account from
                    // appSettings is used for the send rather than the process identity.
                    smtp.Credentials = Credentials;
                    //-------- Setting port
                    smtp.Port = int.Parse(System.Configuration.ConfigurationManager.AppSettings["SMTPPort"]);
                    //-------- send email
                    smtp.Send(mail);
                    //-------- done
                }
            }
            catch (Exception e)
            {
                // throw; rethrows the caught exception with its original stack trace.
                throw;
            }
            #endregion

         // Reached only after smtp.Send returns without an error.
         return "ok";
        }
        #endregion
    }
}

/*
 * Backs a web page for tracking inbound air shipments. Page_Load turns away sessions outside two
 * user groups. Static page methods called from client script run stored procedures and turn the
 * returned DataSet tables into lists of plain objects for JSON: stage-by-stage shipment lists,
 * counters, delivery invoices, messages and irregularity records. Most methods check the group
 * first, then call a parameter method on pr, then pass pr.pname and pr.pvalue to siud; pr, siud,
 * ds and userId live in the per-request item store, so they are shared only within one call. Other
 * methods email an HTML shipment table, fill an FTP-hosted Excel template and upload the result,
 * list FTP folders, and parse month/day/year date text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Contexts;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using System.Web.Script.Services;
using System.Data;
using IXROLIX.cs;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Net;
using System.IO;
using OfficeOpenXml.Style;
using OfficeOpenXml.FormulaParsing.Excel.Functions.Math;
using OfficeOpenXml;
using OfficeOpenXml.Table.PivotTable;

namespace IXROLIX
{
    /// <summary>
    /// The page instance only runs Page_Load; everything else is static. Static members cannot
    /// reach a page instance, so per-request state is kept in HttpContext.Current.Items instead of
    /// instance fields.
    /// </summary>
    public class QuanLyHangNhap : System.Web.UI.Page
    {
        #region Kế bên dưới là 2 thằng quan trọng load lên để check quyền
        /// <summary>
        /// Created lazily with the ?? pattern. If the Items slot is empty, the assignment stores a
        /// new SIUD and also yields it, so later reads in the same request get the same object. The
        /// next request starts with a fresh one.
        /// </summary>
        static SIUD siud { get { return (SIUD)(HttpContext.Current.Items["QuanLyHangNhap.siud"] ?? (HttpContext.Current.Items["QuanLyHangNhap.siud"] = new SIUD())); } }
        /// <summary>
        /// Same lazy per-request pattern as siud. The call that sets up pr must run in the same
        /// request as the siud call that reads pr.pname and pr.pvalue, because both read this one
        /// shared object.
        /// </summary>
        static Pr pr { get { return (Pr)(HttpContext.Current.Items["QuanLyHangNhap.pr"] ?? (HttpContext.Current.Items["QuanLyHangNhap.pr"] = new Pr())); } }
        /// <summary>
        /// Holds the DataSet fetched most recently in this request. It has no default, so reading
        /// it before a method assigns it gives null. Every method that reads it assigns it first.
        /// </summary>
        static DataSet ds { get { return (DataSet)HttpContext.Current.Items["QuanLyHangNhap.ds"]; } set { HttpContext.Current.Items["QuanLyHangNhap.ds"] = value; } }
        /// <summary>
        /// Gives an empty string when nothing has been stored. The write methods copy
        /// Session["WebUID"] here just before building the parameters that carry it.
        /// </summary>
        static string userId { get { return (string)HttpContext.Current.Items["QuanLyHangNhap.userId"] ?? ""; } set { HttpContext.Current.Items["QuanLyHangNhap.userId"] = value; } }
        #endregion

        /// <summary>
        /// These static fields are read once, when the type is initialized in the application
        /// domain, not on each request.
        /// </summary>
        static string user = System.Configuration.ConfigurationManager.AppSettings["FTPUsername"];
        static string pass = System.Configuration.ConfigurationManager.AppSettings["FTPPassword"];
        /// <summary>
        /// The FTPServer setting is joined without a separator, so it must end with a slash to form
        /// a folder path. ftp (HoaDonNhap/) is the root for attachment listings; ftp1 (Other/)
        /// holds the report template and the uploaded reports.
        /// </summary>
        static string ftp = System.Configuration.ConfigurationManager.AppSettings["FTPServer"] + "HoaDonNhap/";
        static string ftp1 = System.Configuration.ConfigurationManager.AppSettings["FTPServer"] + "Other/";

        /// <summary>
        /// Runs on every full page request, postbacks included. Only session group values "1" and
        /// "26" reach the page; any other value, or a missing (null) one, is redirected. Page
        /// methods bypass the page lifecycle and never reach this, which is why they repeat the
        /// test through CheckGroup.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            string GROUP = (string)Session["WUGroup"];
            if (GROUP == "1" || GROUP == "26")
            {
            }
            else
            {
                // The one-argument Redirect ends the current response, so nothing more of the page
                // runs for a rejected session.
                Response.Redirect("Default.aspx");
            }
        }

        #region DanhSachLuuKho
        /// <summary>
        /// One row of the storage list built by reLuuKho. Every value is the ToString text of its
        /// data column, including counts and weights.
        /// </summary>
        public class DanhSachLuuKho
        {
            public string MAWB { get; set; }
            public string HAWB { get; set; }
            public string SoKienTB { get; set; }
            public string GM { get; set; }
            public string FWD { get; set; }
        }

        /// <summary>
        /// Returns the storage list. After the group check it runs report mode "20" of the
        /// Webbaocao procedure and copies every row of the first table; the ajaxGet argument is not
        /// read. A denied caller gets an empty list rather than an error. The procedure must return
        /// at least one table, because Tables[0] is read without checking the table count.
        /// </summary>
        [WebMethod]
        public static List<DanhSachLuuKho> reLuuKho(HamDungChung.ajaxGet ajaxGet)
        {
            List<DanhSachLuuKho> sum = new List<DanhSachLuuKho>(0);
            if (!CheckGroup())
            {
                return sum;
            }
            // The setup call on pr has to come before ScripSIUD, which receives pr.pname and
            // pr.pvalue as they stand at that moment.
            pr.WebBaoCaoParameter("20", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Webbaocao", "swp", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Column names match the property names except FWD, which is read from the
                    // FWDS column.
                    sum.Add(new DanhSachLuuKho()
                    {
                        MAWB = ds.Tables[0].Rows[i]["MAWB"].ToString(),
                        HAWB = ds.Tables[0].Rows[i]["HAWB"].ToString(),
                        SoKienTB = ds.Tables[0].Rows[i]["SoKienTB"].ToString(),
                        GM = ds.Tables[0].Rows[i]["GM"].ToString(),
                        FWD = ds.Tables[0].Rows[i]["FWDS"].ToString()
                    });
                }
            }
            return sum;
        }

        #endregion

        #region GetAllImport

        /// <summary>
        /// Envelope returned by listAllImport: one list per shipment stage plus the forwarder list.
        /// listAllImport assigns every list, possibly empty, so the client can iterate without null
        /// checks.
        /// </summary>
        public class GetAllImport
        {
            public List<HangNhapArrivalNotice> ArrivalNotice { get; set; }
            public List<HangNhapDelyveryPlan> DelyveryPlan { get; set; }
            public List<HangNhapCargoReady> CargoReady { get; set; }
            public List<HangNhapLoadingOnTruck> LoadingOnTruck { get; set; }
            public List<HangNhapIxrolixWarehouse> IxrolixWarehouse { get; set; }
            public List<HangNhapClearCustom> ClearCustom { get; set; }
            public List<HangNhapDelyvering> Delyvering { get; set; }
            public List<HangNhapComplete> Complete { get; set; }
            public List<DanhSachFWD> danhSachFWDs { get; set; }
            public List<HangNhapTruckingIXROLIX> TruckingIXROLIX { get; set; }
        }

        /// <summary>
        /// First-stage row. Stage-specific properties carry the stage name as a suffix. The
        /// unsuffixed group at the end (MaKho, TinhTrangTB, DVHQ_NBA, Invoice, CNEEMAWB, DO, CW,
        /// PIC) is repeated in every stage class.
        /// </summary>
        public class HangNhapArrivalNotice
        {
            public string MawbArrivalNotice { get; set; }
            public string HawbArrivalNotice { get; set; }
            /// <summary>
            /// An integer here, unlike the text piece counts of the other stages, so listAllImport
            /// converts this column with Convert.ToInt32.
            /// </summary>
            public int SoKienTBArrivalNotice { get; set; }
            /// <summary>
            /// GM and CM are floats in the five stage classes that have them, and are parsed with
            /// the invariant culture. The later stages keep weights as text in SoCanThuc.
            /// </summary>
            public float GMArrivalNotice { get; set; }
            public float CMArrivalNotice { get; set; }
            public string ChuyenBayTBArrivalNotice { get; set; }
            public string NgayGioBayTBArrivalNotice { get; set; }
            public string TenHangArrivalNotice { get; set; }
            public string NgayGioNhanTBArrivalNotice { get; set; }
            public string FWDSArrivalNotice { get; set; }
            public string TinhTrangTBArrivalNotice { get; set; }
            public string GhiChuTBArrivalNotice { get; set; }
            public string NgayGioYeuCauTraHangArrivalNotice { get; set; }
            public string LACKArrivalNotice { get; set; }
            public string HTSoKienThucArrivalNotice { get; set; }
            public string HTSoCanThucArrivalNotice { get; set; }
            public string SoKienThucArrivalNotice { get; set; }

            public string MaKho { get; set; }
            public string TinhTrangTB { get; set; }
            public string DVHQ_NBA { get; set; }
            public string Invoice { get; set; }

            public string CNEEMAWB { get; set; }
            public string DO { get; set; }
            public string CW { get; set; }
            public string PIC { get; set; }
        }

        /// <summary>
        /// Same fields as the arrival stage, except that the piece count is text. Adds NgayGioGiao
        /// and NgayGioBayTT.
        /// </summary>
        public class HangNhapDelyveryPlan
        {
            public string MawbDelyveryPlan { get; set; }
            public string HawbDelyveryPlan { get; set; }
            public string SoKienTBDelyveryPlan { get; set; }
            public float GMDelyveryPlan { get; set; }
            public float CMDelyveryPlan { get; set; }
            public string ChuyenBayTBDelyveryPlan { get; set; }
            public string NgayGioBayTBDelyveryPlan { get; set; }
            public string TenHangDelyveryPlan { get; set; }
            public string NgayGioNhanTBDelyveryPlan { get; set; }
            public string FWDSDelyveryPlan { get; set; }
            public string TinhTrangTBDelyveryPlan { get; set; }
            public string GhiChuTBDelyveryPlan { get; set; }
            public string NgayGioYeuCauTraHangDelyveryPlan { get; set; }
            public string LACKDelyveryPlan { get; set; }
            public string HTSoKienThucDelyveryPlan { get; set; }
            public string HTSoCanThucDelyveryPlan { get; set; }
            public string SoKienThucDelyveryPlan { get; set; }
            public string NgayGioGiaoDelyveryPlan { get; set; }
            public string NgayGioBayTTDelyveryPlan { get; set; }

            public string MaKho { get; set; }
            public string TinhTrangTB { get; set; }
            public string DVHQ_NBA { get; set; }
            public string Invoice { get; set; }

            public string CNEEMAWB { get; set; }
            public string DO { get; set; }
            public string CW { get; set; }
            public string PIC { get; set; }
        }

        /// <summary>
        /// Builds on the plan fields with DvTraHang, the SoKien/SoCan values and the
        /// BKSXeVe/NgayGioXeVe pair. Drops LACK, the HT columns and SoKienThuc.
        /// </summary>
        public class HangNhapCargoReady
        {
            public string MawbCargoReady { get; set; }
            public string HawbCargoReady { get; set; }
            public string SoKienTBCargoReady { get; set; }
            public float GMCargoReady { get; set; }
            public float CMCargoReady { get; set; }
            public string ChuyenBayTBCargoReady { get; set; }
            public string NgayGioBayTBCargoReady { get; set; }
            public string TenHangCargoReady { get; set; }
            public string NgayGioNhanTBCargoReady { get; set; }
            public string FWDSCargoReady { get; set; }
            public string TinhTrangTBCargoReady { get; set; }
            public string GhiChuTBCargoReady { get; set; }
            public string NgayGioYeuCauTraHangCargoReady { get; set; }
            public string DvTraHangCargoReady { get; set; }
            public string SoKienDSVCMDCargoReady { get; set; }
            public string SoKienBCXDCargoReady { get; set; }
            public string SoCanDSVCMDCargoReady { get; set; }
            public string BKSXeVeCargoReady { get; set; }
            public string NgayGioXeVeCargoReady { get; set; }
            public string NgayGioGiaoCargoReady { get; set; }
            public string NgayGioBayTTCargoReady { get; set; }

            public string MaKho { get; set; }
            public string TinhTrangTB { get; set; }
            public string DVHQ_NBA { get; set; }
            public string Invoice { get; set; }

            public string CNEEMAWB { get; set; }
            public string DO { get; set; }
            public string CW { get; set; }
            public string PIC { get; set; }
        }

        /// <summary>
        /// Has the same property set as HangNhapCargoReady and HangNhapTruckingIXROLIX, only with a
        /// different suffix. listAllImport fills all three from identically named columns, so a
        /// column change has to be made in three places.
        /// </summary>
        public class HangNhapLoadingOnTruck
        {
            public string MawbLoadingOnTruck { get; set; }
            public string HawbLoadingOnTruck { get; set; }
            public string SoKienTBLoadingOnTruck { get; set; }
            public float GMLoadingOnTruck { get; set; }
            public float CMLoadingOnTruck { get; set; }
            public string ChuyenBayTBLoadingOnTruck { get; set; }
            public string NgayGioBayTBLoadingOnTruck { get; set; }
            public string TenHangLoadingOnTruck { get; set; }
            public string NgayGioNhanTBLoadingOnTruck { get; set; }
            public string FWDSLoadingOnTruck { get; set; }
            public string TinhTrangTBLoadingOnTruck { get; set; }
            public string GhiChuTBLoadingOnTruck { get; set; }
            public string NgayGioYeuCauTraHangLoadingOnTruck { get; set; }
            public string DvTraHangLoadingOnTruck { get; set; }
            public string SoKienDSVCMDLoadingOnTruck { get; set; }
            public string SoKienBCXDLoadingOnTruck { get; set; }
            public string SoCanDSVCMDLoadingOnTruck { get; set; }
            public string BKSXeVeLoadingOnTruck { get; set; }
            public string NgayGioXeVeLoadingOnTruck { get; set; }
            public string NgayGioGiaoLoadingOnTruck { get; set; }
            public string NgayGioBayTTLoadingOnTruck { get; set; }

            public string MaKho { get; set; }
            public string TinhTrangTB { get; set; }
            public string DVHQ_NBA { get; set; }
            public string Invoice { get; set; }

            public string CNEEMAWB { get; set; }
            public string DO { get; set; }
            public string CW { get; set; }
            public string PIC { get; set; }
        }

        public class HangNhapTruckingIXROLIX
        {
            public string MawbTruckingIXROLIX { get; set; }
            public string HawbTruckingIXROLIX { get; set; }
            public string SoKienTBTruckingIXROLIX { get; set; }
            public float GMTruckingIXROLIX { get; set; }
            public float CMTruckingIXROLIX { get; set; }
            public string ChuyenBayTBTruckingIXROLIX { get; set; }
            public string NgayGioBayTBTruckingIXROLIX { get; set; }
            public string TenHangTruckingIXROLIX { get; set; }
            public string NgayGioNhanTBTruckingIXROLIX { get; set; }
            public string FWDSTruckingIXROLIX { get; set; }
            public string TinhTrangTBTruckingIXROLIX { get; set; }
            public string GhiChuTBTruckingIXROLIX { get; set; }
            public string NgayGioYeuCauTraHangTruckingIXROLIX { get; set; }
            public string DvTraHangTruckingIXROLIX { get; set; }
            public string SoKienDSVCMDTruckingIXROLIX { get; set; }
            public string SoKienBCXDTruckingIXROLIX { get; set; }
            public string SoCanDSVCMDTruckingIXROLIX { get; set; }
            public string BKSXeVeTruckingIXROLIX { get; set; }
            public string NgayGioXeVeTruckingIXROLIX { get; set; }
            public string NgayGioGiaoTruckingIXROLIX { get; set; }
            public string NgayGioBayTTTruckingIXROLIX { get; set; }

            public string MaKho { get; set; }
            public string TinhTrangTB { get; set; }
            public string DVHQ_NBA { get; set; }
            public string Invoice { get; set; }

            public string CNEEMAWB { get; set; }
            public string DO { get; set; }
            public string CW { get; set; }
            public string PIC { get; set; }
        }

        /// <summary>
        /// From this stage on, the classes carry SoKienThuc/SoCanThuc and the ...TT flight fields
        /// as text, in place of the notice counts and float weights.
        /// </summary>
        public class HangNhapIxrolixWarehouse
        {
            public string MawbIxrolixWarehouse { get; set; }
            public string HawbIxrolixWarehouse { get; set; }
            public string ChuyenBayTTIxrolixWarehouse { get; set; }
            public string NgayGioBayTTIxrolixWarehouse { get; set; }
            public string FWDSIxrolixWarehouse { get; set; }
            public string GhiChuIxrolixWarehouse { get; set; }
            public string NgayGioYeuCauTraHangIxrolixWarehouse { get; set; }
            public string SoKienThucIxrolixWarehouse { get; set; }
            public string SoCanThucIxrolixWarehouse { get; set; }
            public string BKSXeVeIxrolixWarehouse { get; set; }
            public string NgayGioXeVeIxrolixWarehouse { get; set; }
            public string NgayGioGiaoIxrolixWarehouse { get; set; }
            /// <summary>
            /// Filled from the same MaKho column as the shared MaKho property below, so both always
            /// hold the same value.
            /// </summary>
            public string MaKhoIxrolixWarehouse { get; set; }
            public string CodeIxrolixWarehouse { get; set; }
            public string MaDonViNhanIxrolixWarehouse { get; set; }

            public string MaKho { get; set; }
            public string TinhTrangTB { get; set; }
            public string DVHQ_NBA { get; set; }
            public string Invoice { get; set; }

            public string CNEEMAWB { get; set; }
            public string DO { get; set; }
            public string CW { get; set; }
            public string PIC { get; set; }
        }

        /// <summary>
        /// Adds NgayGioXuat, which no other stage class has. Otherwise it matches the
        /// delivering-stage layout apart from the vehicle and phone fields.
        /// </summary>
        public class HangNhapClearCustom
        {
            public string MawbClearCustom { get; set; }
            public string HawbClearCustom { get; set; }
            public string SoKienThucClearCustom { get; set; }
            public string SoCanThucClearCustom { get; set; }
            public string ChuyenBayTTClearCustom { get; set; }
            public string NgayGioBayTTClearCustom { get; set; }
            public string NgayGioXuatClearCustom { get; set; }
            public string MaDonViNhanClearCustom { get; set; }
            public string GhiChuClearCustom { get; set; }
            public string CodeClearCustom { get; set; }
            public string NgayGioYeuCauTraHangClearCustom { get; set; }
            public string NgayGioGiaoClearCustom { get; set; }

            public string MaKho { get; set; }
            public string TinhTrangTB { get; set; }
            public string DVHQ_NBA { get; set; }
            public string Invoice { get; set; }

            public string CNEEMAWB { get; set; }
            public string DO { get; set; }
            public string CW { get; set; }
            public string PIC { get; set; }
        }

        /// <summary>
        /// The only stage class with SoDienThoaiLaiXeGiao besides the shared group. BKSXeGiao also
        /// appears in the complete stage.
        /// </summary>
        public class HangNhapDelyvering
        {
            public string MawbDelyvering { get; set; }
            public string HawbDelyvering { get; set; }
            public string SoKienThucDelyvering { get; set; }
            public string SoCanThucDelyvering { get; set; }
            public string ChuyenBayTTDelyvering { get; set; }
            public string NgayGioBayTTDelyvering { get; set; }
            public string NgayGioGiaoDelyvering { get; set; }
            public string MaDonViNhanDelyvering { get; set; }
            public string GhiChuDelyvering { get; set; }
            public string BKSXeGiaoDelyvering { get; set; }
            public string CodeDelyvering { get; set; }
            public string NgayGioYeuCauTraHangDelyvering { get; set; }

            public string MaKho { get; set; }
            public string TinhTrangTB { get; set; }
            public string DVHQ_NBA { get; set; }
            public string Invoice { get; set; }

            public string CNEEMAWB { get; set; }
            public string DO { get; set; }
            public string CW { get; set; }
            public string SoDienThoaiLaiXeGiao { get; set; }
            public string PIC { get; set; }
        }

        /// <summary>
        /// Carries both NgayGioGiaoXong and NgayGioGiao, read from two separate columns, plus the
        /// extra GetOutJalvevia column.
        /// </summary>
        public class HangNhapComplete
        {
            public string MawbComplete { get; set; }
            public string HawbComplete { get; set; }
            public string SoKienThucComplete { get; set; }
            public string SoCanThucComplete { get; set; }
            public string ChuyenBayTTComplete { get; set; }
            public string NgayGioBayTTComplete { get; set; }
            public string NgayGioGiaoXongComplete { get; set; }
            public string MaDonViNhanComplete { get; set; }
            public string GhiChuComplete { get; set; }
            public string BKSXeGiaoComplete { get; set; }
            public string CodeComplete { get; set; }
            public string NgayGioYeuCauTraHangComplete { get; set; }
            public string NgayGioGiaoComplete { get; set; }

            public string MaKho { get; set; }
            public string TinhTrangTB { get; set; }
            public string DVHQ_NBA { get; set; }
            public string Invoice { get; set; }

            public string CNEEMAWB { get; set; }
            public string DO { get; set; }
            public string GetOutJalvevia { get; set; }
            public string CW { get; set; }
            public string PIC { get; set; }
        }

        /// <summary>
        /// Counter row for one bucket of the statistics view. Every bucket class has the same three
        /// text values, Shpt, Pcs and Kgs, with the bucket name as a suffix. listThongKeHangNhap
        /// fills one bucket per result table.
        /// </summary>
        public class WebThongKeHangNhapArrival
        {
            public string ShptArrival { get; set; }
            public string PcsArrival { get; set; }
            public string KgsArrival { get; set; }
        }

        public class WebThongKeHangNhapPlan
        {
            public string ShptPlan { get; set; }
            public string PcsPlan { get; set; }
            public string KgsPlan { get; set; }
        }

        public class WebThongKeHangNhapPlanToDay
        {
            public string ShptPlanToDay { get; set; }
            public string PcsPlanToDay { get; set; }
            public string KgsPlanToDay { get; set; }
        }

        public class WebThongKeHangNhapIxrolix
        {
            public string ShptIxrolix { get; set; }
            public string PcsIxrolix { get; set; }
            public string KgsIxrolix { get; set; }
        }

        public class WebThongKeHangNhapClear
        {
            public string ShptClear { get; set; }
            public string PcsClear { get; set; }
            public string KgsClear { get; set; }
        }

        public class WebThongKeHangNhapDelivering
        {
            public string ShptDelivering { get; set; }
            public string PcsDelivering { get; set; }
            public string KgsDelivering { get; set; }
        }

        public class WebThongKeHangNhapIxrolixYDayIn
        {
            public string ShptIxrolixYDayIn { get; set; }
            public string PcsIxrolixYDayIn { get; set; }
            public string KgsIxrolixYDayIn { get; set; }
        }

        public class WebThongKeHangNhapIxrolixToDayIn
        {
            public string ShptIxrolixToDayIn { get; set; }
            public string PcsIxrolixToDayIn { get; set; }
            public string KgsIxrolixToDayIn { get; set; }
        }

        public class WebThongKeHangNhapIxrolixYDayOut
        {
            public string ShptIxrolixYDayOut { get; set; }
            public string PcsIxrolixYDayOut { get; set; }
            public string KgsIxrolixYDayOut { get; set; }
        }

        public class WebThongKeHangNhapIxrolixToDayOut
        {
            public string ShptIxrolixToDayOut { get; set; }
            public string PcsIxrolixToDayOut { get; set; }
            public string KgsIxrolixToDayOut { get; set; }
        }

        /// <summary>
        /// One entry of the forwarder list, taken from the result table at index 7 of the import
        /// query.
        /// </summary>
        public class DanhSachFWD
        {
            public string fwd { get; set; }
        }

        /// <summary>
        /// Envelope returned by listThongKeHangNhap. Each property is a list, and the tables are
        /// read row by row, so a procedure that returns several rows for one bucket produces
        /// several entries.
        /// </summary>
        public class WebThongKeHangNhap
        {
            public List<WebThongKeHangNhapArrival> Arrivals { get; set; }
            public List<WebThongKeHangNhapPlan> Plan { get; set; }
            public List<WebThongKeHangNhapPlanToDay> PlanToDay { get; set; }
            public List<WebThongKeHangNhapIxrolix> Ixrolix { get; set; }
            public List<WebThongKeHangNhapClear> Clear { get; set; }
            public List<WebThongKeHangNhapDelivering> Delivering { get; set; }
            public List<WebThongKeHangNhapIxrolixYDayIn> IxrolixYDayIn { get; set; }
            public List<WebThongKeHangNhapIxrolixToDayIn> IxrolixToDayIn { get; set; }
            public List<WebThongKeHangNhapIxrolixYDayOut> IxrolixYDayOut { get; set; }
            public List<WebThongKeHangNhapIxrolixToDayOut> IxrolixToDayOut { get; set; }
        }
        // lấy toàn bộ tiến trình đã nhập
        [WebMethod]
        public static GetAllImport listAllImport()
        {
            // Builds the full stage board in one round trip: one procedure call, ten result
            // tables, each mapped into its own list. A denied caller or a result without tables
            // yields ten empty, non-null lists.
            GetAllImport sum = new GetAllImport();

            List<HangNhapArrivalNotice> dataRowArrivalNotices = new List<HangNhapArrivalNotice>();
            List<HangNhapDelyveryPlan> dataRowDelyveryPlans = new List<HangNhapDelyveryPlan>();
            List<HangNhapLoadingOnTruck> dataRowLoadingOnTrucks = new List<HangNhapLoadingOnTruck>();
            List<HangNhapCargoReady> dataRowCargoReadies = new List<HangNhapCargoReady>();
            List<HangNhapIxrolixWarehouse> dataRowIxrolixWarehouses = new List<HangNhapIxrolixWarehouse>();
            List<HangNhapClearCustom> dataRowClearCustoms = new List<HangNhapClearCustom>();
            List<HangNhapDelyvering> dataRowDelyverings = new List<HangNhapDelyvering>();
            List<HangNhapComplete> dataRowCompletes = new List<HangNhapComplete>();
            List<HangNhapTruckingIXROLIX> dataRowTruckingALSEs = new List<HangNhapTruckingIXROLIX>();
            List<DanhSachFWD> dataRowDanhSachFWDs = new List<DanhSachFWD>();

            // Mode "0" is set on pr even for a denied caller, but the procedure runs only when
            // CheckGroup passes. Otherwise an empty DataSet with no tables skips the whole mapping
            // block.
            pr.QuanLyHangNhap("0");
            ds = CheckGroup() ? siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangNhap", "swp", pr.pname, pr.pvalue) : new DataSet();
            // Once any table is returned, indexes 0 to 9 are all read without further checks, so
            // the procedure must return all ten tables in this fixed order: arrival notice,
            // delivery plan, loading on truck, warehouse, clear custom, delivering, complete,
            // forwarder list, cargo ready, trucking. This order differs from the property order of
            // GetAllImport.
            if (ds.Tables.Count != 0)
            {

                if (ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Conversions in this block throw on bad data, and one bad row fails the
                        // whole call. SoKienTB must be a plain integer: "12" gives 12, while "" or
                        // "12.5" throws FormatException. GM and CM use the invariant culture,
                        // which accepts thousands commas, so "1,250.5" gives 1250.5f and ""
                        // throws. The stage-specific text columns are copied without Trim; the
                        // shared ones are trimmed.
                        dataRowArrivalNotices.Add(new HangNhapArrivalNotice()
                        {
                            MawbArrivalNotice = dr["MAWB"].ToString().Trim(),
                            HawbArrivalNotice = dr["HAWB"].ToString().Trim(),
                            SoKienTBArrivalNotice = Convert.ToInt32(dr["SoKienTB"].ToString().Trim()),
                            GMArrivalNotice = float.Parse(dr["GM"].ToString().Trim(), System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            CMArrivalNotice = float.Parse(dr["CM"].ToString().Trim(), System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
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
                            DVHQ_NBA = dr["DVHQ_NBA"].ToString().Trim(),
                            Invoice = dr["Invoice"].ToString().Trim(),

                            CNEEMAWB = dr["CNEEMAWB"].ToString().Trim(),
                            DO = dr["DO"].ToString().Trim(),
                        });
                    }
                }

                if (ds.Tables[1].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[1].Rows)
                    {
                        // Uses the same float rule for GM and CM as the arrival rows, but keeps
                        // the piece count as text, so an empty SoKienTB does not fail a
                        // delivery-plan row.
                        dataRowDelyveryPlans.Add(new HangNhapDelyveryPlan()
                        {
                            MawbDelyveryPlan = dr["MAWB"].ToString().Trim(),
                            HawbDelyveryPlan = dr["HAWB"].ToString().Trim(),
                            SoKienTBDelyveryPlan = dr["SoKienTB"].ToString().Trim(),
                            GMDelyveryPlan = float.Parse(dr["GM"].ToString().Trim(), System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            CMDelyveryPlan = float.Parse(dr["CM"].ToString().Trim(), System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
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
                            DVHQ_NBA = dr["DVHQ_NBA"].ToString().Trim(),
                            Invoice = dr["Invoice"].ToString().Trim(),

                            CNEEMAWB = dr["CNEEMAWB"].ToString().Trim(),
                            DO = dr["DO"].ToString().Trim(),
                        });
                    }
                }

                if (ds.Tables[2].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[2].Rows)
                    {
                        // Reads the same columns as the cargo-ready mapping (table 8) and the
                        // trucking mapping (table 9) further down; keep the three in step. The
                        // DVTraHang column feeds the DvTraHang-suffixed property.
                        dataRowLoadingOnTrucks.Add(new HangNhapLoadingOnTruck()
                        {
                            MawbLoadingOnTruck = dr["MAWB"].ToString().Trim(),
                            HawbLoadingOnTruck = dr["HAWB"].ToString().Trim(),
                            SoKienTBLoadingOnTruck = dr["SoKienTB"].ToString().Trim(),
                            GMLoadingOnTruck = float.Parse(dr["GM"].ToString().Trim(), System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            CMLoadingOnTruck = float.Parse(dr["CM"].ToString().Trim(), System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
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
                            DVHQ_NBA = dr["DVHQ_NBA"].ToString().Trim(),
                            Invoice = dr["Invoice"].ToString().Trim(),

                            CNEEMAWB = dr["CNEEMAWB"].ToString().Trim(),
                            DO = dr["DO"].ToString().Trim(),
                        });
                    }
                }

                if (ds.Tables[3].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[3].Rows)
                    {
                        // From this table on there is no numeric parsing, so these mappings fail
                        // only when a named column is missing, and the row indexer then throws
                        // ArgumentException. GhiChu is the one value copied untrimmed.
                        dataRowIxrolixWarehouses.Add(new HangNhapIxrolixWarehouse()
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
                            DVHQ_NBA = dr["DVHQ_NBA"].ToString().Trim(),
                            Invoice = dr["Invoice"].ToString().Trim(),

                            CNEEMAWB = dr["CNEEMAWB"].ToString().Trim(),
                            DO = dr["DO"].ToString().Trim(),
                            CW = dr["CW"].ToString().Trim(),
                        });
                    }
                }

                if (ds.Tables[4].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[4].Rows)
                    {
                        // Reads NgayGioXuat, which only this stage's table supplies, and CW, which
                        // the first three stage mappings do not read.
                        dataRowClearCustoms.Add(new HangNhapClearCustom()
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
                            DVHQ_NBA = dr["DVHQ_NBA"].ToString().Trim(),
                            Invoice = dr["Invoice"].ToString().Trim(),

                            CNEEMAWB = dr["CNEEMAWB"].ToString().Trim(),
                            DO = dr["DO"].ToString().Trim(),
                            CW = dr["CW"].ToString().Trim(),
                        });
                    }
                }

                if (ds.Tables[5].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[5].Rows)
                    {
                        // Besides the shared columns it reads BKSXeGiao and SoDienThoaiLaiXeGiao;
                        // of these, only BKSXeGiao also appears in the complete-stage table.
                        dataRowDelyverings.Add(new HangNhapDelyvering()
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
                            DVHQ_NBA = dr["DVHQ_NBA"].ToString().Trim(),
                            Invoice = dr["Invoice"].ToString().Trim(),

                            CNEEMAWB = dr["CNEEMAWB"].ToString().Trim(),
                            DO = dr["DO"].ToString().Trim(),
                            CW = dr["CW"].ToString().Trim(),
                            SoDienThoaiLaiXeGiao = dr["SoDienThoaiLaiXeGiao"].ToString().Trim()
                        });
                    }
                }

                if (ds.Tables[6].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[6].Rows)
                    {
                        // Reads both NgayGioGiaoXong and NgayGioGiao, plus GetOutJalvevia, which
                        // only this table supplies.
                        dataRowCompletes.Add(new HangNhapComplete()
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
                            DVHQ_NBA = dr["DVHQ_NBA"].ToString().Trim(),
                            Invoice = dr["Invoice"].ToString().Trim(),

                            CNEEMAWB = dr["CNEEMAWB"].ToString().Trim(),
                            DO = dr["DO"].ToString().Trim(),
                            GetOutJalvevia = dr["GetOutJalvevia"].ToString().Trim(),
                            CW = dr["CW"].ToString().Trim(),
                        });
                    }
                }

                if (ds.Tables[7].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[7].Rows)
                    {
                        // Each forwarder row becomes one object holding the trimmed fwd column.
                        // Duplicates and empty values are kept exactly as returned.
                        dataRowDanhSachFWDs.Add(new DanhSachFWD()
                        {
                            fwd = dr["fwd"].ToString().Trim()
                        });
                    }
                }

                if (ds.Tables[8].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[8].Rows)
                    {
                        // The cargo-ready rows come from index 8, after the forwarder list,
                        // although they sit between the plan and loading stages in GetAllImport.
                        dataRowCargoReadies.Add(new HangNhapCargoReady()
                        {
                            MawbCargoReady = dr["MAWB"].ToString().Trim(),
                            HawbCargoReady = dr["HAWB"].ToString().Trim(),
                            SoKienTBCargoReady = dr["SoKienTB"].ToString().Trim(),
                            GMCargoReady = float.Parse(dr["GM"].ToString().Trim(), System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            CMCargoReady = float.Parse(dr["CM"].ToString().Trim(), System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            ChuyenBayTBCargoReady = dr["ChuyenBayTB"].ToString().Trim(),
                            NgayGioBayTBCargoReady = dr["NgayGioBayTB"].ToString().Trim(),
                            TenHangCargoReady = dr["TenHang"].ToString().Trim(),
                            NgayGioNhanTBCargoReady = dr["NgayGioNhanTB"].ToString().Trim(),
                            FWDSCargoReady = dr["FWDS"].ToString().Trim(),
                            TinhTrangTBCargoReady = dr["TinhTrangTB"].ToString().Trim(),
                            GhiChuTBCargoReady = dr["GhiChuTB"].ToString().Trim(),
                            NgayGioYeuCauTraHangCargoReady = dr["NgayGioYeuCauTraHang"].ToString().Trim(),
                            DvTraHangCargoReady = dr["DVTraHang"].ToString().Trim(),
                            SoKienDSVCMDCargoReady = dr["SoKienDSVCMD"].ToString().Trim(),
                            SoKienBCXDCargoReady = dr["SoKienBCXD"].ToString().Trim(),
                            SoCanDSVCMDCargoReady = dr["SoCanDSVCMD"].ToString().Trim(),
                            BKSXeVeCargoReady = dr["BKSXeVe"].ToString().Trim(),
                            NgayGioXeVeCargoReady = dr["NgayGioXeVe"].ToString().Trim(),
                            NgayGioGiaoCargoReady = dr["NgayGioGiao"].ToString().Trim(),
                            NgayGioBayTTCargoReady = dr["NgayGioBayTT"].ToString().Trim(),

                            MaKho = dr["MaKho"].ToString().Trim(),
                            TinhTrangTB = dr["TinhTrangTB"].ToString().Trim(),
                            DVHQ_NBA = dr["DVHQ_NBA"].ToString().Trim(),
                            Invoice = dr["Invoice"].ToString().Trim(),

                            CNEEMAWB = dr["CNEEMAWB"].ToString().Trim(),
                            DO = dr["DO"].ToString().Trim(),
                        });
                    }
                }

                if (ds.Tables[9].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[9].Rows)
                    {
                        // Trucking rows come from the last table, index 9, and follow the same
                        // column layout as the loading and cargo-ready rows.
                        dataRowTruckingALSEs.Add(new HangNhapTruckingIXROLIX()
                        {
                            MawbTruckingIXROLIX = dr["MAWB"].ToString().Trim(),
                            HawbTruckingIXROLIX = dr["HAWB"].ToString().Trim(),
                            SoKienTBTruckingIXROLIX = dr["SoKienTB"].ToString().Trim(),
                            GMTruckingIXROLIX = float.Parse(dr["GM"].ToString().Trim(), System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            CMTruckingIXROLIX = float.Parse(dr["CM"].ToString().Trim(), System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            ChuyenBayTBTruckingIXROLIX = dr["ChuyenBayTB"].ToString().Trim(),
                            NgayGioBayTBTruckingIXROLIX = dr["NgayGioBayTB"].ToString().Trim(),
                            TenHangTruckingIXROLIX = dr["TenHang"].ToString().Trim(),
                            NgayGioNhanTBTruckingIXROLIX = dr["NgayGioNhanTB"].ToString().Trim(),
                            FWDSTruckingIXROLIX = dr["FWDS"].ToString().Trim(),
                            TinhTrangTBTruckingIXROLIX = dr["TinhTrangTB"].ToString().Trim(),
                            GhiChuTBTruckingIXROLIX = dr["GhiChuTB"].ToString().Trim(),
                            NgayGioYeuCauTraHangTruckingIXROLIX = dr["NgayGioYeuCauTraHang"].ToString().Trim(),
                            DvTraHangTruckingIXROLIX = dr["DVTraHang"].ToString().Trim(),
                            SoKienDSVCMDTruckingIXROLIX = dr["SoKienDSVCMD"].ToString().Trim(),
                            SoKienBCXDTruckingIXROLIX = dr["SoKienBCXD"].ToString().Trim(),
                            SoCanDSVCMDTruckingIXROLIX = dr["SoCanDSVCMD"].ToString().Trim(),
                            BKSXeVeTruckingIXROLIX = dr["BKSXeVe"].ToString().Trim(),
                            NgayGioXeVeTruckingIXROLIX = dr["NgayGioXeVe"].ToString().Trim(),
                            NgayGioGiaoTruckingIXROLIX = dr["NgayGioGiao"].ToString().Trim(),
                            NgayGioBayTTTruckingIXROLIX = dr["NgayGioBayTT"].ToString().Trim(),

                            MaKho = dr["MaKho"].ToString().Trim(),
                            TinhTrangTB = dr["TinhTrangTB"].ToString().Trim(),
                            DVHQ_NBA = dr["DVHQ_NBA"].ToString().Trim(),
                            Invoice = dr["Invoice"].ToString().Trim(),

                            CNEEMAWB = dr["CNEEMAWB"].ToString().Trim(),
                            DO = dr["DO"].ToString().Trim(),
                        });
                    }
                }
            }
            // The lists are attached even when empty, which is what keeps every GetAllImport
            // property non-null for the client.
            sum.ArrivalNotice = dataRowArrivalNotices;
            sum.DelyveryPlan = dataRowDelyveryPlans;
            sum.CargoReady = dataRowCargoReadies;
            sum.LoadingOnTruck = dataRowLoadingOnTrucks;
            sum.IxrolixWarehouse = dataRowIxrolixWarehouses;
            sum.ClearCustom = dataRowClearCustoms;
            sum.Delyvering = dataRowDelyverings;
            sum.Complete = dataRowCompletes;
            sum.TruckingIXROLIX = dataRowTruckingALSEs;
            sum.danhSachFWDs = dataRowDanhSachFWDs;
            return sum;
        }

        #endregion

        #region Điện XML
        /// <summary>
        /// One message row. NgayCapNhat and DaGui stay as the procedure's text, so the client must
        /// interpret their format and values.
        /// </summary>
        public class DienXML
        {
            public string MAWB { get; set; }
            public string HAWB { get; set; }
            public string TieuDe { get; set; }
            public string NgayCapNhat { get; set; }
            public string Loai { get; set; }
            public string DaGui { get; set; }
        }

        /// <summary>
        /// Lists messages using mode "0" of the Web_s_quanlyhangnhap_guidienxml procedure; every
        /// row of the first table is copied as text. The ajaxGet argument is not read. A denied
        /// caller, or a result with no tables, gets an empty list.
        /// </summary>
        [WebMethod]
        public static List<DienXML> reDienXML(HamDungChung.ajaxGet ajaxGet)
        {
            List<DienXML> dienXMLs = new List<DienXML>();
            if (!CheckGroup())
            {
                return dienXMLs;
            }
            pr.IUParameter("0");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlyhangnhap_guidienxml", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
            {

                if (ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        dienXMLs.Add(new DienXML()
                        {
                            MAWB = dr["MAWB"].ToString(),
                            HAWB = dr["HAWB"].ToString(),
                            TieuDe = dr["TieuDe"].ToString(),
                            NgayCapNhat = dr["NgayCapNhat"].ToString(),
                            Loai = dr["Loai"].ToString(),
                            DaGui = dr["DaGui"].ToString(),
                        });
                    }
                }
            }
            return dienXMLs;
        }
        #endregion

        #region THỐNG KÊ
        [WebMethod]
        public static WebThongKeHangNhap listThongKeHangNhap()
        {
            // Collects the dashboard counters. Access here is decided by the group name in the
            // session rather than the group code. Ten result tables are read into ten buckets, and
            // every bucket list is attached to the result even when it is empty.
            WebThongKeHangNhap sum = new WebThongKeHangNhap();

            List<WebThongKeHangNhapArrival> dataRowsArrival = new List<WebThongKeHangNhapArrival>();
            List<WebThongKeHangNhapPlan> dataRowsPlan = new List<WebThongKeHangNhapPlan>();
            List<WebThongKeHangNhapPlanToDay> dataRowsPlanToDay = new List<WebThongKeHangNhapPlanToDay>();
            List<WebThongKeHangNhapIxrolix> dataRowsIxrolix = new List<WebThongKeHangNhapIxrolix>();
            List<WebThongKeHangNhapClear> dataRowsClear = new List<WebThongKeHangNhapClear>();
            List<WebThongKeHangNhapDelivering> dataRowsDelivering = new List<WebThongKeHangNhapDelivering>();
            List<WebThongKeHangNhapIxrolixYDayIn> dataRowsIxrolixYDayIn = new List<WebThongKeHangNhapIxrolixYDayIn>();
            List<WebThongKeHangNhapIxrolixToDayIn> dataRowsIxrolixToDayIn = new List<WebThongKeHangNhapIxrolixToDayIn>();
            List<WebThongKeHangNhapIxrolixYDayOut> dataRowsIxrolixYDayOut = new List<WebThongKeHangNhapIxrolixYDayOut>();
            List<WebThongKeHangNhapIxrolixToDayOut> dataRowsIxrolixToDayOut = new List<WebThongKeHangNhapIxrolixToDayOut>();

            // ToString is called on the session value, so a session without WUGroupName throws
            // NullReferenceException here instead of returning empty buckets.
            string group = HttpContext.Current.Session["WUGroupName"].ToString();
            // The comparison is exact and case-sensitive. "ADMIN" runs mode "0" with an empty
            // group; any other name, including "admin", runs mode "1" with that name.
            if (group == "ADMIN")
            {
                pr.QuanLyHangNhap_ThongKe("0","");
            }
            else
            {
                pr.QuanLyHangNhap_ThongKe("1",group);
            }
           
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlyhangnhap_thongke", "swp", pr.pname, pr.pvalue);
            // As in listAllImport, all ten tables must be present once any is returned. Table i
            // feeds bucket i in this order: Arrival, Plan, PlanToDay, Ixrolix, Clear, Delivering,
            // IxrolixYDayIn, IxrolixToDayIn, IxrolixYDayOut, IxrolixToDayOut.
            if (ds.Tables.Count != 0)
            {
                if (ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Column names carry the bucket suffix, so each table must use its own
                        // names (ShptArrival, not Shpt). A mismatch makes the row indexer throw
                        // ArgumentException.
                        dataRowsArrival.Add(new WebThongKeHangNhapArrival()
                        {
                            ShptArrival = dr["ShptArrival"].ToString(),
                            PcsArrival = dr["PcsArrival"].ToString(),
                            KgsArrival = dr["KgsArrival"].ToString(),
                        });
                    }
                }

                if (ds.Tables[1].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[1].Rows)
                    {
                        dataRowsPlan.Add(new WebThongKeHangNhapPlan()
                        {
                            ShptPlan = dr["ShptPlan"].ToString(),
                            PcsPlan = dr["PcsPlan"].ToString(),
                            KgsPlan = dr["KgsPlan"].ToString(),
                        });
                    }
                }

                if (ds.Tables[2].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[2].Rows)
                    {
                        dataRowsPlanToDay.Add(new WebThongKeHangNhapPlanToDay()
                        {
                            ShptPlanToDay = dr["ShptPlanToDay"].ToString(),
                            PcsPlanToDay = dr["PcsPlanToDay"].ToString(),
                            KgsPlanToDay = dr["KgsPlanToDay"].ToString(),
                        });
                    }
                }

                if (ds.Tables[3].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[3].Rows)
                    {
                        dataRowsIxrolix.Add(new WebThongKeHangNhapIxrolix()
                        {
                            ShptIxrolix = dr["ShptIxrolix"].ToString(),
                            PcsIxrolix = dr["PcsIxrolix"].ToString(),
                            KgsIxrolix = dr["KgsIxrolix"].ToString(),
                        });
                    }
                }

                if (ds.Tables[4].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[4].Rows)
                    {
                        dataRowsClear.Add(new WebThongKeHangNhapClear()
                        {
                            ShptClear = dr["ShptClear"].ToString(),
                            PcsClear = dr["PcsClear"].ToString(),
                            KgsClear = dr["KgsClear"].ToString(),
                        });
                    }
                }

                if (ds.Tables[5].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[5].Rows)
                    {
                        dataRowsDelivering.Add(new WebThongKeHangNhapDelivering()
                        {
                            ShptDelivering = dr["ShptDelivering"].ToString(),
                            PcsDelivering = dr["PcsDelivering"].ToString(),
                            KgsDelivering = dr["KgsDelivering"].ToString(),
                        });
                    }
                }

                if (ds.Tables[6].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[6].Rows)
                    {
                        dataRowsIxrolixYDayIn.Add(new WebThongKeHangNhapIxrolixYDayIn()
                        {
                            ShptIxrolixYDayIn = dr["ShptIxrolixYDayIn"].ToString(),
                            PcsIxrolixYDayIn = dr["PcsIxrolixYDayIn"].ToString(),
                            KgsIxrolixYDayIn = dr["KgsIxrolixYDayIn"].ToString(),
                        });
                    }
                }

                if (ds.Tables[7].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[7].Rows)
                    {
                        dataRowsIxrolixToDayIn.Add(new WebThongKeHangNhapIxrolixToDayIn()
                        {
                            ShptIxrolixToDayIn = dr["ShptIxrolixToDayIn"].ToString(),
                            PcsIxrolixToDayIn = dr["PcsIxrolixToDayIn"].ToString(),
                            KgsIxrolixToDayIn = dr["KgsIxrolixToDayIn"].ToString(),
                        });
                    }
                }

                if (ds.Tables[8].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[8].Rows)
                    {
                        dataRowsIxrolixYDayOut.Add(new WebThongKeHangNhapIxrolixYDayOut()
                        {
                            ShptIxrolixYDayOut = dr["ShptIxrolixYDayOut"].ToString(),
                            PcsIxrolixYDayOut = dr["PcsIxrolixYDayOut"].ToString(),
                            KgsIxrolixYDayOut = dr["KgsIxrolixYDayOut"].ToString(),
                        });
                    }
                }

                if (ds.Tables[9].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[9].Rows)
                    {
                        dataRowsIxrolixToDayOut.Add(new WebThongKeHangNhapIxrolixToDayOut()
                        {
                            ShptIxrolixToDayOut = dr["ShptIxrolixToDayOut"].ToString(),
                            PcsIxrolixToDayOut = dr["PcsIxrolixToDayOut"].ToString(),
                            KgsIxrolixToDayOut = dr["KgsIxrolixToDayOut"].ToString(),
                        });
                    }
                }
            }
            sum.Arrivals = dataRowsArrival;
            sum.Plan = dataRowsPlan;
            sum.PlanToDay = dataRowsPlanToDay;
            sum.Ixrolix = dataRowsIxrolix;
            sum.Clear = dataRowsClear;
            sum.Delivering = dataRowsDelivering;
            sum.IxrolixYDayIn = dataRowsIxrolixYDayIn;
            sum.IxrolixToDayIn = dataRowsIxrolixToDayIn;
            sum.IxrolixYDayOut = dataRowsIxrolixYDayOut;
            sum.IxrolixToDayOut = dataRowsIxrolixToDayOut;
            return sum;
        }
        #endregion

        #region Hàng nhập - Giao hàng
        /// <summary>
        /// Row of the request list from Web_S_QuanLyHangNhapGTK. All values, ID included, are kept
        /// as the procedure's text.
        /// </summary>
        public class HangNhapGTKGTV
        {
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
            public string GioYeuCauTraHang { get; set; }
            public string DVTraHang { get; set; }
            public string GhiChuHangTra { get; set; }
            public string ChuyenBayTT { get; set; }
            public string NgayBayTT { get; set; }
            public string GioBayTT { get; set; }
            public string FWDS { get; set; }
            public string TrangThai { get; set; }
            public string GhiChuTB { get; set; }
        }
        /// <summary>
        /// Chooses the query mode from the two filters: both empty strings give mode "4", anything
        /// else gives mode "3". The two values are passed through unchanged. For example, get1 = ""
        /// and get2 = "" give mode 4, while get1 = "" and get2 = null give mode 3, because null
        /// does not equal "".
        /// </summary>
        [WebMethod]
        public static List<HangNhapGTKGTV> rehangNhapGTKGTVs(HamDungChung.ajaxGet2 ajaxGet2)
        {
            List<HangNhapGTKGTV> hangNhaps = new List<HangNhapGTKGTV>();
            if (!CheckGroup())
            {
                return hangNhaps;
            }
            string keyword = "";
            if (ajaxGet2.get1 == "" && ajaxGet2.get2 == "")
            {
                keyword = "4";
            }
            else
            {
                keyword = "3";
            }

            pr.CapNhatGiaoHangParameter(keyword, ajaxGet2.get1, ajaxGet2.get2);
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangNhapGTK", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
            {

                // Only the first table is read; any further tables returned by the procedure are
                // ignored.
                if (ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        hangNhaps.Add(new HangNhapGTKGTV()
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
                            FWDS = dr["FWDS"].ToString(),
                            TrangThai = dr["TrangThai"].ToString(),
                            GhiChuTB = dr["GhiChuTB"].ToString(),
                        });
                    }
                }
            }
            return hangNhaps;
        }
        /// <summary>
        /// Adds SoBU and SoKienGiao to the request fields. rehangNhapPOD fills it from mode "1" of
        /// the same procedure that feeds HangNhapGTKGTV.
        /// </summary>
        public class HangNhapPOD
        {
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
            public string GioYeuCauTraHang { get; set; }
            public string DVTraHang { get; set; }
            public string GhiChuHangTra { get; set; }
            public string ChuyenBayTT { get; set; }
            public string NgayBayTT { get; set; }
            public string GioBayTT { get; set; }
            public string FWDS { get; set; }

            public string SoBU { get; set; }
            public string SoKienGiao { get; set; }
        }

        /// <summary>
        /// Runs mode "1" of Web_S_QuanLyHangNhapGTK with empty filters; the ajaxGet argument is not
        /// read. Some columns are trimmed, while HAWB, SoKien, TrongLuong, the flight fields, FWDS,
        /// SoBU and SoKienGiao are copied as returned.
        /// </summary>
        [WebMethod]
        public static List<HangNhapPOD> rehangNhapPOD(HamDungChung.ajaxGet ajaxGet)
        {
            List<HangNhapPOD> hangNhaps = new List<HangNhapPOD>();
            if (!CheckGroup())
            {
                return hangNhaps;
            }
            pr.CapNhatGiaoHangParameter("1", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangNhapGTK", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
            {

                if (ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        hangNhaps.Add(new HangNhapPOD()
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
                            SoKienGiao = dr["SoKienGiao"].ToString(),
                        });
                    }
                }
            }
            return hangNhaps;
        }

        /// <summary>
        /// Serves two roles. As a list item, only Invoice is filled. As input to the batch delivery
        /// updates, they read SoKien, Invoice, NgayGioGiao, DiaChiGiaoHang, NguoiNhanHang,
        /// SoDienThoaiNguoiNhan, SoBU and REMARK; ID, HienThi and the audit fields are not sent.
        /// </summary>
        public class HangNhapInvoice
        {
            public string Invoice { get; set; }
            public string ID { get; set; }
            public string SoKien { get; set; }
            public string NgayGioGiao { get; set; }
            public string DiaChiGiaoHang { get; set; }
            public string NguoiNhanHang { get; set; }
            public string SoDienThoaiNguoiNhan { get; set; }
            public string SoBU { get; set; }
            public string REMARK { get; set; }
            public string HienThi { get; set; }
            public string NguoiTao { get; set; }
            public string NgayTao { get; set; }
            public string NguoiSua { get; set; }
            public string NgaySua { get; set; }
        }

        /// <summary>
        /// Mode "0" of Web_S_QuanLyHangNhapCapNhatGiaoHang, reading only the Invoice column.
        /// reInvoiveKH is the same apart from mode "1".
        /// </summary>
        [WebMethod]
        public static List<HangNhapInvoice> reInvoive(HamDungChung.ajaxGet ajaxGet)
        {
            List<HangNhapInvoice> hangNhaps = new List<HangNhapInvoice>();
            if (!CheckGroup())
            {
                return hangNhaps;
            }
            // HN_GiaoHang_Parameter takes fifteen positional arguments. The read modes leave
            // everything after the mode empty.
            pr.HN_GiaoHang_Parameter("0", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangNhapCapNhatGiaoHang", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
            {

                if (ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        hangNhaps.Add(new HangNhapInvoice()
                        {
                            Invoice = dr["Invoice"].ToString(),
                        });
                    }
                }
            }
            return hangNhaps;
        }

        /// <summary>
        /// Delivery details shown for one invoice. Filled only by reInvoiceByInvoice, with every
        /// value as the procedure's text.
        /// </summary>
        public class invoiceShowByInvoive
        {
            public string NgayGioGiao { get; set; }
            public string DiaChiGiaoHang { get; set; }
            public string NguoiNhanHang { get; set; }
            public string SoDienThoaiNguoiNhan { get; set; }
            public string SoBU { get; set; }
        }

        /// <summary>
        /// Mode "5", with ajaxGet.get in the fourth position, the slot the update methods fill with
        /// Invoice. Without a WebMethod attribute, page script cannot call it; only server code
        /// can.
        /// </summary>
        public static List<invoiceShowByInvoive> reInvoiceByInvoice(HamDungChung.ajaxGet ajaxGet)
        {
            List<invoiceShowByInvoive> hangNhaps = new List<invoiceShowByInvoive>();
            pr.HN_GiaoHang_Parameter("5", "", "", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangNhapCapNhatGiaoHang", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
            {

                if (ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        hangNhaps.Add(new invoiceShowByInvoive()
                        {
                            NgayGioGiao = dr["NgayGioGiao"].ToString(),
                            DiaChiGiaoHang = dr["DiaChiGiaoHang"].ToString(),
                            NguoiNhanHang = dr["NguoiNhanHang"].ToString(),
                            SoDienThoaiNguoiNhan = dr["SoDienThoaiNguoiNhan"].ToString(),
                            SoBU = dr["SoBU"].ToString(),
                        });
                    }
                }
            }
            return hangNhaps;
        }

        /// <summary>
        /// Identical to reInvoive except that it sends mode "1", so the procedure decides which
        /// invoices each list holds.
        /// </summary>
        [WebMethod]
        public static List<HangNhapInvoice> reInvoiveKH(HamDungChung.ajaxGet ajaxGet)
        {
            List<HangNhapInvoice> hangNhaps = new List<HangNhapInvoice>();
            if (!CheckGroup())
            {
                return hangNhaps;
            }
            pr.HN_GiaoHang_Parameter("1", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangNhapCapNhatGiaoHang", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
            {

                if (ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        hangNhaps.Add(new HangNhapInvoice()
                        {
                            Invoice = dr["Invoice"].ToString(),
                        });
                    }
                }
            }
            return hangNhaps;
        }

        /// <summary>
        /// FWDs/HAWB pair returned by reHQGS.
        /// </summary>
        public class GetHQGS
        {
            public string FWDs { get; set; }
            public string HAWB { get; set; }
        }

        /// <summary>
        /// Mode "0" of Web_s_baocaohqgs, with the two filter values passed in order. Returns the
        /// FWDs/HAWB pairs from the first table.
        /// </summary>
        [WebMethod]
        public static List<GetHQGS> reHQGS(HamDungChung.ajaxGet2 ajaxGet2)
        {
            List<GetHQGS> hangNhaps = new List<GetHQGS>();
            if (!CheckGroup())
            {
                return hangNhaps;
            }
            pr.HQGSParameter("0", ajaxGet2.get1, ajaxGet2.get2);
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_baocaohqgs", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
            {

                if (ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        hangNhaps.Add(new GetHQGS()
                        {
                            FWDs = dr["FWDs"].ToString(),
                            HAWB = dr["HAWB"].ToString(),
                        });
                    }
                }
            }
            return hangNhaps;
        }

        /// <summary>
        /// Saves a batch of delivery entries. Each item goes in its own UpdateSIUD call with mode
        /// "2". Items are written one call at a time, so a throw partway leaves earlier items saved
        /// and later ones unsent, and the exception reaches the caller instead of the failure
        /// message. An empty list succeeds without any database call.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static OPS.ThongBao InsertUpdateGiaoHang(List<HangNhapInvoice> DataInputInsert)
        {
            if (!CheckGroup())
            {
                return new OPS.ThongBao { TieuDe = "Thất bại!", NoiDung = "Dữ liệu chưa được cập nhật" };
            }
            string userGroup = HttpContext.Current.Session["WUGroup"].ToString();
            OPS.ThongBao ok = new OPS.ThongBao();
            // WebUID must be present in the session; ToString on a missing value throws
            // NullReferenceException before anything is written.
            userId = HttpContext.Current.Session["WebUID"].ToString();
            foreach (HangNhapInvoice item in DataInputInsert)
            {
                // Positions are filled in this order: mode, empty, SoKien, Invoice, NgayGioGiao,
                // DiaChiGiaoHang, NguoiNhanHang, SoDienThoaiNguoiNhan, SoBU, REMARK, empty,
                // userId, then three empty slots. The other delivery writes use the same layout.
                pr.HN_GiaoHang_Parameter("2", "", item.SoKien, item.Invoice, item.NgayGioGiao, item.DiaChiGiaoHang, item.NguoiNhanHang, item.SoDienThoaiNguoiNhan, item.SoBU,
                item.REMARK, "", userId, "", "", "");
                siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlyhangnhapcapnhatgiaohang", "swp", pr.pname, pr.pvalue);
            }

            try
            {
                // The message is fixed text and is returned whenever the loop above finished
                // without throwing.
                ok.TieuDe = "Thành công!";
                ok.NoiDung = "Thông tin kế hoạch đã được cập nhật";
            }
            catch
            {
                ok.TieuDe = "Thất bại!";
                ok.NoiDung = "Dữ liệu chưa được cập nhật";
            }
            return ok;
        }

        /// <summary>
        /// Updates one entry with mode "4". The ajaxGet6 values are placed by position, not by
        /// name: get1 goes in the Invoice slot, get2 in NgayGioGiao, get4 in DiaChiGiaoHang, get3
        /// in NguoiNhanHang, get5 in the phone slot and get6 in SoBU. The client must send them in
        /// that mapping. Returns "ok" without checking the write, and "lỗi" only when the group
        /// check fails.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string CapNhatNgaygGioKeHoach(HamDungChung.ajaxGet6 ajaxGet6)
        {
            if (!CheckGroup())
            {
                return "lỗi";
            }
            string userGroup = HttpContext.Current.Session["WUGroup"].ToString();
            userId = HttpContext.Current.Session["WebUID"].ToString();
            pr.HN_GiaoHang_Parameter("4", "", "", ajaxGet6.get1, ajaxGet6.get2, ajaxGet6.get4, ajaxGet6.get3, ajaxGet6.get5, ajaxGet6.get6,
            "", "", userId, "", "", "");
            siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlyhangnhapcapnhatgiaohang", "swp", pr.pname, pr.pvalue);
            return "ok";
        }

        /// <summary>
        /// Runs two full passes over the same items: every item through mode "6", then every item
        /// through mode "3", with identical arguments apart from the mode. The passes are not
        /// interleaved, so all mode 6 writes finish before the first mode 3 write. A throw in the
        /// second pass leaves every item through the first pass and only some through the second.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static OPS.ThongBao InsertUpdateGiaoHang1(List<HangNhapInvoice> DataInputUpdate)
        {
            if (!CheckGroup())
            {
                return new OPS.ThongBao { TieuDe = "Thất bại!", NoiDung = "Dữ liệu chưa được cập nhật" };
            }
            string userGroup = HttpContext.Current.Session["WUGroup"].ToString();
            OPS.ThongBao ok = new OPS.ThongBao();
            userId = HttpContext.Current.Session["WebUID"].ToString();

            // cập nhập invoice

            foreach (HangNhapInvoice item in DataInputUpdate)
            {
                pr.HN_GiaoHang_Parameter("6", "", item.SoKien, item.Invoice, item.NgayGioGiao, item.DiaChiGiaoHang, item.NguoiNhanHang, item.SoDienThoaiNguoiNhan, item.SoBU,
            item.REMARK, "", userId, "", "", "");
                siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlyhangnhapcapnhatgiaohang", "swp", pr.pname, pr.pvalue);
            }

            // cập nhập info với trạng thái ĐÃ GIAO

            foreach (HangNhapInvoice item in DataInputUpdate)
            {
                pr.HN_GiaoHang_Parameter("3", "", item.SoKien, item.Invoice, item.NgayGioGiao, item.DiaChiGiaoHang, item.NguoiNhanHang, item.SoDienThoaiNguoiNhan, item.SoBU,
            item.REMARK, "", userId, "", "", "");
                siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlyhangnhapcapnhatgiaohang", "swp", pr.pname, pr.pvalue);
            }


            try
            {
                ok.TieuDe = "Thành công!";
                ok.NoiDung = "Thông tin kế hoạch đã được cập nhật";
            }
            catch
            {
                ok.TieuDe = "Thất bại!";
                ok.NoiDung = "Dữ liệu chưa được cập nhật";
            }
            return ok;
        }

        #endregion

        #region   ĐIỆN AI
        /// <summary>
        /// Emails the current request list. Mode "0" of Web_S_QuanLyHangNhapGTK feeds an HTML table
        /// that goes into a fixed message body, sent over SMTP to fixed recipients. The ajaxGet
        /// argument is not read. Returns "ok" after a send, "lỗi" for a denied caller, and lets
        /// query and SMTP errors propagate to the caller.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string SendEmailGTTvsGTV(HamDungChung.ajaxGet ajaxGet)
        {
            if (!CheckGroup())
            {
                return "lỗi";
            }
            pr.CapNhatGiaoHangParameter("0", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangNhapGTK", "swp", pr.pname, pr.pvalue);

            // Formatting Now and parsing it back yields the current time without fractions of a
            // second. It is used only in the subject line, in the server culture's format.
            string date = DateTime.Now.ToString();
            DateTime time = DateTime.Parse(date);

            string table = "";
            // The table has nine columns: a running number from 1, then Invoice, HAWB, MAWB,
            // TrongLuong, ChuyenBayTT, NgayBayTT, GioBayTT and an empty REMARK cell. Two rows, for
            // example, produce the numbers 1 and 2. Styles are inline because the markup travels
            // inside the mail body.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // viet table content
                table += "<table  style='border:1px solid #000; border-collapse: collapse;'>";
                table += "<thead>";
                table += "<tr>";
                table += "<td style='border:1px solid #000; padding: 5px;text-align:center;background-color: #E0EAF1; font-weight:bold;'>NO</td>";
                table += "<td style='border:1px solid #000; padding: 5px;text-align:center;background-color: #E0EAF1; font-weight:bold; '>INVOICE </td>";
                table += "<td style='border:1px solid #000; padding: 5px;text-align:center;background-color: #E0EAF1; font-weight:bold; '>HAWB</td>";
                table += "<td style='border:1px solid #000; padding: 5px;text-align:center;background-color: #E0EAF1; font-weight:bold; '>MAWB</td>";
                table += "<td style='border:1px solid #000; padding: 5px;text-align:center;background-color: #E0EAF1; font-weight:bold; '>G.W</td>";
                table += "<td style='border:1px solid #000; padding: 5px;text-align:center;background-color: #E0EAF1; font-weight:bold; '>FLT</td>";
                table += "<td style='border:1px solid #000; padding: 5px;text-align:center;background-color: #E0EAF1; font-weight:bold; '>FLT.DATE</td>";
                table += "<td style='border:1px solid #000; padding: 5px;text-align:center;background-color: #E0EAF1; font-weight:bold; '>FLT.TIME</td>";
                table += "<td style='border:1px solid #000; padding: 5px;text-align:center;background-color: #E0EAF1; font-weight:bold; '>REMARK</td>";
                table += "</tr>";
                table += "</thead>";
                table += "<tbody>";
                if (ds != null)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {

                        table += "<tr>";
                        table += "<td style='border:1px solid #000; padding: 5px;text-align:center;width:150px;'>" + (i + 1).ToString() + "</td>";
                        table += "<td style='border:1px solid #000; padding: 5px;text-align:center;width:150px;'>" + ds.Tables[0].Rows[i]["Invoice"].ToString() + "</td>";
                        table += "<td style='border:1px solid #000; padding: 5px;text-align:center;width:150px;'>" + ds.Tables[0].Rows[i]["HAWB"].ToString() + "</td>";
                        table += "<td style='border:1px solid #000; padding: 5px;text-align:center;width:150px;'>" + ds.Tables[0].Rows[i]["MAWB"].ToString() + "</td>";
                        table += "<td style='border:1px solid #000; padding: 5px;text-align:center;width:150px;'>" + ds.Tables[0].Rows[i]["TrongLuong"].ToString() + "</td>";
                        table += "<td style='border:1px solid #000; padding: 5px;text-align:center;width:150px;'>" + ds.Tables[0].Rows[i]["ChuyenBayTT"].ToString() + "</td>";
                        table += "<td style='border:1px solid #000; padding: 5px;text-align:center;width:150px;'>" + ds.Tables[0].Rows[i]["NgayBayTT"].ToString() + "</td>";
                        table += "<td style='border:1px solid #000; padding: 5px;text-align:center;width:150px;'>" + ds.Tables[0].Rows[i]["GioBayTT"].ToString() + "</td>";
                        table += "<td style='border:1px solid #000; padding: 5px;text-align:center;width:150px;'>" + "" + "</td>";
                        table += "</tr>";

                    }
                }
                else
                {
                    table += "<tr>";
                    table += "<td colspan=\"10\">NIL</td>";
                    table += "</tr>";
                }
                table += "</tbody>";
                table += "</table>";
            }
            else
            {
                // With no rows the body gets a one-line notice instead of a table, and the mail is
                // still sent.
                table += "Hôm nay không có lô hàng nào!";
            }


            try
            {
                // The using block disposes the message once sending is done or an exception leaves
                // the block.
                using (MailMessage mail = new MailMessage())
                {

                    string body = "";
                    // The body wraps the table between a fixed greeting and a fixed closing, in
                    // that order, and is sent as HTML because IsBodyHtml is set below.
                    body += "<p>Dear Rennorel team,</p>";
                    body += "<p>IXROLIX gửi thông tin các lô hàng đã nhận được yêu cầu phục vụ. Kèm theo thời gian dự kiến hàng đến Nội bài.</p></br>";
                    body += table;
                    body += "<p>Thanks & Best regards!</p>";

                    // Sender, recipients and copy list are fixed in code, so changing who receives
                    // this notice means editing these lines.
                    mail.From = new MailAddress("IMPORT | OPR | IXROLIX <import.ops@warehouse.example>");
                    mail.Subject = "Information ETA HAN - RENNOREL /  " + time.ToString();
                    mail.Body = body;
                    mail.IsBodyHtml = true;
                    mail.To.Add(new MailAddress("contact.one@consignee.example"));
                    mail.To.Add(new MailAddress("contact.two@consignee.example"));
                    // CC
                    mail.CC.Add(new MailAddress("staff.one@warehouse.example"));
                    mail.CC.Add(new MailAddress("staff.two@warehouse.example"));
                    mail.CC.Add(new MailAddress("customs.list@consignee.example"));
                    mail.CC.Add(new MailAddress("staff.three@warehouse.example"));
                    mail.CC.Add(new MailAddress("contact.three@consignee.example"));
                    mail.CC.Add(new MailAddress("staff.four@warehouse.example"));
                    mail.CC.Add(new MailAddress("import.ops@warehouse.example"));
                    mail.CC.Add(new MailAddress("staff.five@warehouse.example"));

                    SmtpClient smtp = new SmtpClient();
                    // Host and port come from app settings; int.Parse throws if SMTPPort is
                    // missing or not a number.
                    smtp.Host = System.Configuration.ConfigurationManager.AppSettings["SMTPServer"];

                    System.Net.NetworkCredential NetworkCred = new System.Net.NetworkCredential();
                    NetworkCred.UserName = "import.ops@warehouse.example";
                    // The password is looked up under a key built from the sender account name, so
                    // each sending account needs its own SMTPPassword.<account> setting.
                    NetworkCred.Password = System.Configuration.ConfigurationManager.AppSettings["SMTPPassword." + NetworkCred.UserName];
                    smtp.UseDefaultCredentials = false;
                    smtp.Credentials = NetworkCred;
                    smtp.Port = int.Parse(System.Configuration.ConfigurationManager.AppSettings["SMTPPort"]);
                    // send mail
                    smtp.Send(mail);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return "ok";
        }
        #endregion

        #region HẢI QUAN FORMAT
        /// <summary>
        /// Builds the customs report and uploads it by FTP instead of returning it. Mode "19" of
        /// Webbaocao runs with get1 and get2; table 0 becomes the declaration rows and table 1 the
        /// storage rows. get3 is the file name, and get4/get5 are the range text placed in the
        /// title. A denied caller returns silently. The procedure must return both tables.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static void HaiQuan_Report(HamDungChung.ajaxGet5 ajaxGet5)
        {
            if (!CheckGroup())
            {
                return;
            }
            List<ReportHQ> reportHQs = new List<ReportHQ>();

            List<ReportHQLuuKho> reportHQLuuKhos = new List<ReportHQLuuKho>();
            pr.WebBaoCaoParameter("19", ajaxGet5.get1, ajaxGet5.get2, "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Webbaocao", "swp", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    reportHQs.Add(new ReportHQ()
                    {
                        SoToKhai = ds.Tables[0].Rows[i]["SoToKhai"].ToString(),
                        MAWB = ds.Tables[0].Rows[i]["MAWB"].ToString(),
                        HAWB = ds.Tables[0].Rows[i]["HAWB"].ToString(),
                        SoKienTB = ds.Tables[0].Rows[i]["SoKienTB"].ToString(),
                        GM = ds.Tables[0].Rows[i]["GM"].ToString(),
                        TenHang = ds.Tables[0].Rows[i]["TenHang"].ToString(),
                        sotkxuatkho = ds.Tables[0].Rows[i]["sotkxuatkho"].ToString(),
                        NgayNhanTB = returnDateTime(ds.Tables[0].Rows[i]["NgayNhanTB"].ToString().Trim(), "d"),
                        NgayXuat = returnDateTime(ds.Tables[0].Rows[i]["NgayXuat"].ToString().Trim(), "d"),
                    });
                }
            }

            if (ds.Tables[1].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                {
                    // Only four properties are filled here; the flight properties of
                    // ReportHQLuuKho keep their null defaults.
                    reportHQLuuKhos.Add(new ReportHQLuuKho()
                    {
                        MAWB = ds.Tables[1].Rows[i]["MAWB"].ToString(),
                        HAWB = ds.Tables[1].Rows[i]["HAWB"].ToString(),
                        SoKienThuc = ds.Tables[1].Rows[i]["SoKienThuc"].ToString(),
                        SoCanThuc = ds.Tables[1].Rows[i]["SoCanThuc"].ToString(),
                    });
                }
            }

            // The file name is checked inside the save method, so a bad name is rejected only
            // after both queries have already run.
            Save_HaiQuan_ReportExcelToFTP(ajaxGet5.get3, reportHQs, reportHQLuuKhos, ajaxGet5.get4, ajaxGet5.get5);
        }
        /// <summary>
        /// Declaration row for the first worksheet. The two dates are nullable so that missing or
        /// 1900 placeholder dates stay empty in the sheet.
        /// </summary>
        public class ReportHQ
        {
            public string SoToKhai { get; set; }
            public DateTime? NgayNhanTB { get; set; }
            public string MAWB { get; set; }
            public string HAWB { get; set; }
            public string SoKienTB { get; set; }
            public string GM { get; set; }
            public string TenHang { get; set; }
            public string sotkxuatkho { get; set; }
            public DateTime? NgayXuat { get; set; }

        }
        /// <summary>
        /// Storage row for the second worksheet; its column G joins NgayGioBayTT and GioBayTT with
        /// a space.
        /// </summary>
        public class ReportHQLuuKho
        {
            public string MAWB { get; set; }
            public string HAWB { get; set; }
            public string SoKienThuc { get; set; }
            public string SoCanThuc { get; set; }
            public string ChuyenBayTT { get; set; }
            public string NgayGioBayTT { get; set; }
            public string GioBayTT { get; set; }
        }
        /// <summary>
        /// Uploads the generated workbook to Other/BAOCAO/&lt;filename&gt;.xlsx. The name must be
        /// non-empty and contain no slash or backslash, typed or percent-encoded, so the upload
        /// lands in that folder. For example, "BaoCao_Thang3" passes, while "a%2Fb" throws
        /// ArgumentException before any work is done.
        /// </summary>
        public static void Save_HaiQuan_ReportExcelToFTP(string filename, List<ReportHQ> list, List<ReportHQLuuKho> list2, string tungay, string denngay)
        {
            if (!IsPlainName(filename))
            {
                throw new ArgumentException("Tên file không hợp lệ", "filename");
            }
            using (Stream stream = Create_HaiQuan_ReportExcelFile(list, list2, tungay, denngay))
            {

                // The stream is used as a MemoryStream so its bytes can be taken with ToArray and
                // written in a single call.
                MemoryStream fileStream = stream as MemoryStream;

                try
                {
                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftp1 + "BAOCAO/" + filename + ".xlsx");
                    request.Method = WebRequestMethods.Ftp.UploadFile;
                    request.Credentials = new NetworkCredential(user, pass);
                    // ContentLength is set from the stream length before the request stream is
                    // opened, because FtpWebRequest needs it in advance.
                    request.ContentLength = stream.Length;
                    request.UsePassive = true;
                    // Binary mode sends the xlsx bytes without line-ending conversion, and passive
                    // mode lets the client open the data connection.
                    request.UseBinary = true;
                    request.ServicePoint.ConnectionLimit = (int)stream.Length;
                    request.EnableSsl = false;
                    using (Stream s = request.GetRequestStream())
                    {
                        var buffer = fileStream.ToArray();
                        s.Write(buffer, 0, buffer.Length);
                        s.Close();
                    }
                    // Fetching the response completes the upload; a rejected transfer surfaces
                    // here or above as a WebException.
                    var ftpResponse = (FtpWebResponse)request.GetResponse();
                    ftpResponse.Close();

                }
                catch (WebException e)
                {
                    // An FTP failure is rethrown as a plain Exception carrying only the server's
                    // status text, so the caller sees that message rather than the original
                    // WebException.
                    throw new Exception(((FtpWebResponse)e.Response).StatusDescription);
                }
            }
        }
        /// <summary>
        /// Downloads the template BaoCaoHQ_TEMP.xlsx from Other/BAOCAO/TEMP, fills the worksheets
        /// at index 1 and 2, and returns the saved package stream. The template's header rows are
        /// left as they are; data starts on row 4 of both sheets. Only cell A1 of the header is
        /// rewritten.
        /// </summary>
        public static Stream Create_HaiQuan_ReportExcelFile(List<ReportHQ> list, List<ReportHQLuuKho> list2, string tungay, string denngay)
        {
            WebClient ftpClient = new WebClient();
            string ftpFilePath = "";
            byte[] ftpdata = null;
            string folder = "BAOCAO/TEMP";
            ftpClient.Credentials = new NetworkCredential(user, pass);
            ftpFilePath = ftp1 + folder + "/" + "BaoCaoHQ_TEMP.xlsx";
            try
            {
                // A WebException is swallowed here and ftpdata stays null. The template has to
                // exist for the package below to open.
                ftpdata = ftpClient.DownloadData(ftpFilePath);
            }
            catch (WebException ex)
            {
                //error code = 404 ftp file not found.
            }
            using (var pck = new OfficeOpenXml.ExcelPackage(new MemoryStream(ftpdata)))
            {
                pck.Workbook.Properties.Author = "OPS";
                pck.Workbook.Properties.Title = "";
                pck.Workbook.Properties.Comments = "";
                var sheet = pck.Workbook.Worksheets[1];
                var sheet2 = pck.Workbook.Worksheets[2];
                // dong is always the next free row of the first sheet: it starts at 4 and ends one
                // past the last data row.
                int dong = 4;
                int stt = 0;

                string dongstring = "";
                // The title goes into A1 and is merged across A1:J1, matching the ten data columns
                // below.
                sheet.Cells["A1"].Value = "Báo cáo hoạt động kho hàng không kéo dài IXROLIX từ " + tungay + " đến " + denngay;
                sheet.Cells["A1:J1"].Merge = true;

                // Each item fills columns A to J of one row, with A holding a running number from
                // 1. A null DateTime? leaves its cell empty.
                foreach (var item in list)
                {
                    dongstring = dong.ToString();
                    stt++;
                    sheet.Cells["A" + dongstring].Value = stt;
                    sheet.Cells["B" + dongstring].Value = item.SoToKhai;
                    sheet.Cells["C" + dongstring].Value = item.NgayNhanTB;
                    sheet.Cells["D" + dongstring].Value = item.MAWB;
                    sheet.Cells["E" + dongstring].Value = item.HAWB;
                    sheet.Cells["F" + dongstring].Value = item.SoKienTB; ;
                    sheet.Cells["G" + dongstring].Value = item.GM;
                    sheet.Cells["H" + dongstring].Value = item.TenHang;
                    sheet.Cells["I" + dongstring].Value = item.sotkxuatkho;
                    sheet.Cells["J" + dongstring].Value = item.NgayXuat;
                    dong++;
                }
                int dong2 = 4;
                string dongstring2 = "";
                int stt2 = 0;
                dongstring2 = dong2.ToString();
                // With no storage rows, row 4 of the second sheet gets a placeholder: "1" in
                // column A and the no-data text in columns B and C.
                if (list2.Count > 0)
                {
                    foreach (var item in list2)
                    {
                        dongstring2 = dong2.ToString();
                        stt2++;
                        sheet2.Cells["A" + dongstring2].Value = stt2;
                        sheet2.Cells["B" + dongstring2].Value = item.MAWB;
                        sheet2.Cells["C" + dongstring2].Value = item.HAWB;
                        sheet2.Cells["D" + dongstring2].Value = item.SoKienThuc;
                        sheet2.Cells["E" + dongstring2].Value = item.SoCanThuc;
                        sheet2.Cells["F" + dongstring2].Value = item.ChuyenBayTT;
                        sheet2.Cells["G" + dongstring2].Value = item.NgayGioBayTT + " " + item.GioBayTT;
                        dong2++;
                    }
                }
                else
                {
                    sheet2.Cells["A" + dongstring2].Value = "1";
                    sheet2.Cells["B" + dongstring2].Value = "Không có dữ liệu";
                    sheet2.Cells["C" + dongstring2].Value = "Không có dữ liệu";
                }
                // The border range ends at dong, one past the last data row, so it includes one
                // blank row. Three items fill rows 4–6, dong is 7, and A4:J7 gets borders; with no
                // items, only A4:J4 does.
                using (ExcelRange r = sheet.Cells["A4:J" + dong.ToString()])
                {
                    r.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                    r.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    r.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    r.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                    r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    r.Style.Font.Bold = false;
                    r.Style.Font.Italic = false;
                }
                // The second sheet gets borders across columns A to H, from row 4 to dong2. dong2
                // stays 4 when list2 is empty, so only the placeholder row is framed.
                using (ExcelRange r2 = sheet2.Cells["A4:H" + dong2.ToString()])
                {
                    r2.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                    r2.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    r2.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    r2.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                    r2.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    r2.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    r2.Style.Font.Bold = false;
                    r2.Style.Font.Italic = false;
                }
                // Save writes the workbook into the package stream, which is then handed back to
                // the upload method.
                pck.Save();
                return pck.Stream;
            }
        }
        #endregion

        #region Lưu Kho
        /// <summary>
        /// Inside this class the name FileInfo means this nested type, not System.IO.FileInfo.
        /// reFileDinhKemDGR sets only filename and filesize, the size being the byte count as text.
        /// </summary>
        public class FileInfo
        {
            public string filename { get; set; }
            public string filesize { get; set; }
            public string filebyte { get; set; }
            public string filethump { get; set; }
        }

        /// <summary>
        /// Lists the files in a folder under HoaDonNhap/ together with their sizes. Each listed
        /// name is downloaded in full just to learn its length, so the cost grows with the total
        /// folder size. A file that fails to download is left out silently.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<FileInfo> reFileDinhKemDGR(HamDungChung.ajaxGet ajaxGet)
        {
            List<FileInfo> fileinfos = new List<FileInfo>();
            if (!CheckGroup())
            {
                return fileinfos;
            }
            WebClient ftpClient = new WebClient();
            string ftpFilePath = "";
            byte[] ftpdata = null;
            // Trim throws if get is null, which happens before the path check.
            string folder = ajaxGet.get.Trim();
            // A ".." segment, typed or percent-encoded, returns an empty list before any FTP
            // request is made.
            if (HasParentSegment(folder))
            {
                return fileinfos;
            }
            string[] folderlist = directoryList(folder);
            ftpClient.Credentials = new NetworkCredential(user, pass);
            foreach (string f in folderlist)
            {
                // The listing always ends with an empty element (see directoryList), and this test
                // skips it. For example, "a.pdf|b.jpg|" gives two entries.
                if (f != "")
                {
                    ftpFilePath = ftp + folder + "/" + f;
                    try
                    {
                        ftpdata = ftpClient.DownloadData(ftpFilePath);
                        fileinfos.Add(new FileInfo()
                        {
                            filename = f,
                            filesize = ftpdata.Length.ToString(),
                        });
                    }
                    catch (WebException ex)
                    {
                        //error code = 404 ftp file not found.
                    }
                }
            }
            return fileinfos;
        }
        #endregion

        #region kiểm tồn

        /// <summary>
        /// Returns the Checker value from the first row of mode "1" of APP_IMPORT_KiemTon, or an
        /// empty string for a denied caller. The ajaxGet argument is not read.
        /// </summary>
        [WebMethod]
        public static string loadKiemTon(HamDungChung.ajaxGet ajaxGet)
        {
            string name = "";
            if (!CheckGroup())
            {
                return name;
            }
            pr.KiemTonHangNhapParameter("1", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "APP_IMPORT_KiemTon", "swp", pr.pname, pr.pvalue);
            // The procedure must return at least one table with at least one row; otherwise the
            // index throws and the call fails.
            name = ds.Tables[0].Rows[0]["Checker"].ToString();
            return name;
        }

        #endregion

        #region Biên bản bất thường
        /// <summary>
        /// Irregularity record for one shipment line. The flag properties are text, passed through
        /// unchanged in both directions. The property is named Witchoutlabel, while the database
        /// column is Withoutlabel.
        /// </summary>
        public class BatThuong
        {
            public int Id { get; set; }
            public string Mawb { get; set; }
            public string Hawb { get; set; }
            public string SoKien { get; set; }
            public string MSCA { get; set; }
            public string Crushed { get; set; }
            public string Wet { get; set; }
            public string FDCA { get; set; }
            public string Torn { get; set; }
            public string Broken { get; set; }
            public string OVCD { get; set; }
            public string Others { get; set; }
            public string Witchoutlabel { get; set; }
            public string GhiChu { get; set; }
            public string TrangThai { get; set; }
        }
        /// <summary>
        /// Reads one record using mode "1" and the keys get1–get3, in the positions UpdateBatThuong
        /// fills with Mawb, Hawb and SoKien. Only the first row is used, and only the flag, note
        /// and status fields are copied; Id and the key properties keep their defaults. No matching
        /// row, or a denied caller, gives an object with every string null and Id 0.
        /// </summary>
        [WebMethod]
        public static BatThuong reBatThuong(HamDungChung.ajaxGet3 ajaxGet3)
        {
            BatThuong result = new BatThuong();
            if (!CheckGroup())
            {
                return result;
            }
            pr.HangNhapBatThuong("1", ajaxGet3.get1, ajaxGet3.get2, ajaxGet3.get3, "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_HN_BienBanBatThuong", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                result.MSCA = ds.Tables[0].Rows[0]["MSCA"].ToString();
                result.Crushed = ds.Tables[0].Rows[0]["Crushed"].ToString();
                result.Wet = ds.Tables[0].Rows[0]["Wet"].ToString();
                result.FDCA = ds.Tables[0].Rows[0]["FDCA"].ToString();
                result.Torn = ds.Tables[0].Rows[0]["Torn"].ToString();
                result.Broken = ds.Tables[0].Rows[0]["Broken"].ToString();
                result.OVCD = ds.Tables[0].Rows[0]["OVCD"].ToString();
                result.Others = ds.Tables[0].Rows[0]["Others"].ToString();
                result.Witchoutlabel = ds.Tables[0].Rows[0]["Withoutlabel"].ToString();
                result.GhiChu= ds.Tables[0].Rows[0]["GhiChu"].ToString();
                result.TrangThai = ds.Tables[0].Rows[0]["TrangThai"].ToString();
            }
            return result;
        }

        /// <summary>
        /// Writes a record with mode "0". The positions are: the three keys; nine flags in the
        /// order MSCA, Crushed, Wet, FDCA, Torn, Broken, OVCD, Others, Witchoutlabel; then GhiChu,
        /// an empty slot, userId and TrangThai — seventeen in all. Id is not sent. Any exception
        /// from the write becomes "lỗi".
        /// </summary>
        [WebMethod]
        public static string UpdateBatThuong(BatThuong batThuong)
        {
            if (!CheckGroup())
            {
                return "lỗi";
            }
            // WebUID is read outside the try, so a session without it throws instead of returning
            // "lỗi".
            userId = HttpContext.Current.Session["WebUID"].ToString();
            string result = "";
            try
            {
                pr.HangNhapBatThuong("0", batThuong.Mawb, batThuong.Hawb, batThuong.SoKien, batThuong.MSCA, batThuong.Crushed,
                    batThuong.Wet, batThuong.FDCA, batThuong.Torn, batThuong.Broken, batThuong.OVCD, batThuong.Others,
                    batThuong.Witchoutlabel, batThuong.GhiChu, "", userId, batThuong.TrangThai);
                siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_S_HN_BienBanBatThuong", "swp", pr.pname, pr.pvalue);
                result = "ok";
            }
            catch
            {
                result = "lỗi";
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Returns the names in an FTP folder below the HoaDonNhap root, using a name-only listing.
        /// Lines are joined with '|' and split again, so the last element is always empty: "a.pdf"
        /// and "b.jpg" become ["a.pdf", "b.jpg", ""]. On any failure, or an empty folder, the
        /// result is a single empty string, which callers skip. Errors are written only to the
        /// console.
        /// </summary>
        public static string[] directoryList(string directory)
        {
            try
            {
                FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(@ftp + "/" + directory);
                //Get the credentials ready
                ftpRequest.Credentials = new NetworkCredential(user, pass);
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;
                ftpRequest.Method = WebRequestMethods.Ftp.ListDirectory;
                FtpWebResponse ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                Stream ftpStream = ftpResponse.GetResponseStream();

                StreamReader ftpReader = new StreamReader(ftpStream);
                string directoryRaw = null;

                try
                {
                    // Peek returns -1 once the response is used up, which ends the loop. An empty
                    // folder never enters it, so directoryRaw stays null.
                    while (ftpReader.Peek() != -1)
                    {
                        directoryRaw += ftpReader.ReadLine() + "|";
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
                //CLOSE OBJECT
                ftpReader.Close();
                ftpStream.Close();
                ftpResponse.Close();
                ftpRequest = null;
                //RETURN VALUE
                try
                {
                    // On a null directoryRaw, Split throws; the catch below then falls through to
                    // the single-empty-string return.
                    string[] directoryList = directoryRaw.Split("|".ToCharArray());
                    return directoryList;
                }
                catch (Exception ex) { Console.WriteLine(ex.ToString()); }
            }
            catch (Exception ex) { Console.WriteLine(ex.ToString()); }
            return new string[] { "" };
        }

        /// <summary>
        /// Shared gate for the page methods: true only for session group "1" or "26", the values
        /// Page_Load accepts. The as cast turns a missing or non-string value into null, which
        /// fails the test instead of throwing.
        /// </summary>
        private static bool CheckGroup()
        {
            string GROUP = HttpContext.Current.Session["WUGroup"] as string;
            return GROUP == "1" || GROUP == "26";
        }

        /// <summary>
        /// True only for a non-empty name with no '/' or '\' either as typed or after
        /// percent-decoding, so "%2F" and "%5C" also count as separators. Null and empty names
        /// return false.
        /// </summary>
        private static bool IsPlainName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            char[] separators = new char[] { '/', '\\' };
            return name.IndexOfAny(separators) < 0 && Uri.UnescapeDataString(name).IndexOfAny(separators) < 0;
        }

        /// <summary>
        /// Decodes percent escapes, splits on both slash kinds, and reports true if any segment,
        /// after trimming spaces, is exactly "..". For example, "2021/%2E%2E/x" decodes to
        /// "2021/../x" and returns true, while "a..b" returns false. Null is treated as empty and
        /// returns false.
        /// </summary>
        private static bool HasParentSegment(string path)
        {
            string decoded = Uri.UnescapeDataString(path ?? "");
            foreach (string segment in decoded.Split('/', '\\'))
            {
                if (segment.Trim() == "..")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Parses month/day/year text that has a time part into a nullable DateTime. Type "d" keeps
        /// only the date. Type "dt" keeps the time too, adding 12 to PM hours below 12. Any other
        /// type yields null. Empty text, "-" or a 1/1/1900 date also yields null.
        /// </summary>
        public static DateTime? returnDateTime(string dt, string type)
        {
            // dt = 3/21/2021 3:25:0
            DateTime? result = null;
            // The date and time pieces are split before the type is checked, so even for "d" the
            // text needs a space and a time after it; "3/21/2021" alone throws
            // IndexOutOfRangeException.
            if (dt != "" && dt != "-")
            {
                string[] dtFirst = (dt.Split(' '))[0].Split('/');
                string[] dtLast = (dt.Split(' '))[1].Split(':');
                int setupTime = 0;
                if (type == "dt")
                {
                    // Two space-separated parts mean a 24-hour time: "3/21/2021 3:25:0" becomes 21
                    // March 2021 03:25:00.
                    if ((dt.Split(' ')).Length < 3)
                    {
                        result = new DateTime(int.Parse(dtFirst[2]), int.Parse(dtFirst[0]), int.Parse(dtFirst[1]), int.Parse(dtLast[0]), int.Parse(dtLast[1]), int.Parse(dtLast[2]));
                    }
                    // 2. dt = 2/22/2021 10:00:47 PM
                    else
                    {
                        // With an AM/PM marker, "2/22/2021 10:00:47 PM" gives hour 22, while
                        // "12:00:47 PM" keeps hour 12.
                        setupTime = int.Parse(dtLast[0]);
                        //12:00:47 PM
                        if ((dt.Split(' '))[2] == "PM" && int.Parse(dtLast[0]) < 12)
                        {
                            setupTime = (int.Parse(dtLast[0])) + 12;
                        }
                        result = new DateTime(int.Parse(dtFirst[2]), int.Parse(dtFirst[0]), int.Parse(dtFirst[1]), setupTime, int.Parse(dtLast[1]), int.Parse(dtLast[2]));
                    }
                }
                if (type == "d")
                {
                    // Date only: "3/21/2021 3:25:0" becomes 21 March 2021 at midnight. The
                    // DateTime constructor throws for an impossible date such as month 13.
                    result = new DateTime(int.Parse(dtFirst[2]), int.Parse(dtFirst[0]), int.Parse(dtFirst[1]));
                }
                // The 1900 check runs last and overrides whatever was parsed. It matches only the
                // unpadded form "1/1/1900".
                if ((dt.Split(' '))[0] == "1/1/1900")
                {
                    result = null;
                }

            }



            return result;
        }

        /// <summary>
        /// Takes the time of day from text shaped as date, time and AM/PM, and returns it as a
        /// TimeSpan. The 1/1/1900 date, padded or unpadded, gives null. For example, "2/22/2021
        /// 1:05:09 PM" gives 13:05:09.
        /// </summary>
        public static TimeSpan? returnTimeSpan(string dt)
        {
            int setuptime = 0;
            string[] dtLast = (dt.Split(' '))[1].Split(':');
            setuptime = int.Parse(dtLast[0]);
            // Index 2 is read unconditionally, so a 24-hour value without an AM/PM marker throws
            // IndexOutOfRangeException.
            if ((dt.Split(' '))[2] == "PM" && int.Parse(dtLast[0]) < 12)
            {
                setuptime = (int.Parse(dtLast[0])) + 12;
            }
            TimeSpan? result = new TimeSpan(setuptime, int.Parse(dtLast[1]), int.Parse(dtLast[2]));
            // The TimeSpan is built before this check, so a 1900 value still needs a well-formed
            // time part to reach the null result.
            if ((dt.Split(' '))[0] == "1/1/1900" || (dt.Split(' '))[0] == "01/01/1900")
            {
                result = null;
            }

            return result;
        }

    }



}

/*
 * Serves a delivery-route page whose static JSON web methods read and update route, truck and
 * receipt data through two stored procedures on the CARGO connection, and build an Excel route
 * sheet. Page_Load turns away users whose session "WebUID" is not in listIdAdmin. Every web method
 * repeats that check through LaAdmin, because static page methods are called without running the
 * page lifecycle. Each method fills a Pr through DistributionRouteParameter or
 * DistributionDeliveryOrderParameter, then passes pr.pname and pr.pvalue to the shared
 * siud.ScripSIUD. SaveAutoRouteExcel calls CreateExcelFile, which downloads a template over FTP,
 * fills it and hands back a stream that is uploaded to the same FTP folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.Web.Security;
using IXROLIX.cs;
using IXROLIX.Distribution;
using System.Web.Services;
using System.Web.Script.Services;
using System.Web.Script.Serialization;
using System.IO;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Drawing;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;

namespace IXROLIX.Distribution
{
    public class Route : System.Web.UI.Page
    {
        /// <summary>
        /// A single instance held in a static field, so every request and every web method on this
        /// page uses the same object.
        /// </summary>
        static SIUD siud = new SIUD();

        /// <summary>
        /// These three settings are read once, when the class is first used. A change in the
        /// configuration reaches this class only after the application restarts.
        /// </summary>
        static string user = System.Configuration.ConfigurationManager.AppSettings["FTPUsername"];
        static string pass = System.Configuration.ConfigurationManager.AppSettings["FTPPassword"];
        /// <summary>
        /// Holds the base folder for all FTP paths in this class. Callers append paths such as
        /// "AutoRoute/…" directly after the "Distribution/" suffix.
        /// </summary>
        static string ftp = System.Configuration.ConfigurationManager.AppSettings["FTPServer"] + "Distribution/";

        /// <summary>
        /// Row shape sent to the browser as JSON. Every value is a string taken from DataRow
        /// ToString, so a DBNull column arrives as an empty string. Fields a given load method does
        /// not set serialize as null.
        /// </summary>
        public class cRoute
        {
            public string DOId { get; set; }
            public string BigRoute { get; set; }
            public string SmallRoute { get; set; }
            public string RouteNo { get; set; }
            public string TruckNo { get; set; }
            public string TruckInfo { get; set; } 
            public string TypeTruck { get; set; }
            public string RemarkTruck { get; set; }
            public string TruckVendor { get; set; }
            public string BigRouteTruckVendor { get; set; }
            public string BigRouteTruckID { get; set; }
            public string BigRouteTruckInfo { get; set; }
            public string BigRouteTypeTruck { get; set; }
            public string BigRouteRemarkTruck { get; set; }
            public string PlanDateTime { get; set; }
            public string OrderNo { get; set; }
            public string PoNo { get; set; }
            public string GroupCustomer { get; set; }
            public string CustomerCode { get; set; }
            public string CustomerName { get; set; }
            public string QuailityOrder { get; set; }
            public string QuailityPromotion { get; set; }
            public string QuailityStock { get; set; }
            public string QuailityPromotionStock { get; set; }
            public string BoxReceive { get; set; }
            public string PMTReceive { get; set; }
            public string TotalCbm { get; set; }
            public string Route { get; set; }
            public string City { get; set; }
            public string Disrict { get; set; }
            public string Address { get; set; }
            public string DeliveryRequie { get; set; }
            public string CheckReceiveFromFactory { get; set; }

            public string ProductId { get; set; }
            public string ProductName { get; set; }
            public string ReceiveNguoiGiaoHang { get; set; }
            public string ReceiveNguoiNhanHang { get; set; }
            public string ReceiveRemark { get; set; }
            public string NhanTaiDCNgayGio { get; set; }
            public string NhanTaiDCNguoiNhan { get; set; }
            public string NhanTaiDCGhiChu { get; set; }
            public string GiaoHangNgayGio { get; set; }
            public string GiaoHangNguoiGiao { get; set; }
            public string GiaoHangNguoiNhan { get; set; }
            public string GiaoHangGhiNhanBatThuong { get; set; }
            public string GiaoHangGhiChu { get; set; }
            public string NgayNhanPOD { get; set; }

        }
        /// <summary>
        /// Has the same fields as cRoute, but the quantity columns are int and TotalCbm is decimal.
        /// CreateExcelFile needs them typed so it can add up pieces and CBM per truck block and
        /// write numeric cells.
        /// </summary>
        public class cRouteExcel
        {
            public string DOId { get; set; }
            public string BigRoute { get; set; }
            public string SmallRoute { get; set; }
            public string RouteNo { get; set; }
            public string TruckNo { get; set; }
            public string TruckInfo { get; set; }
            public string TypeTruck { get; set; }
            public string RemarkTruck { get; set; }
            public string TruckVendor { get; set; }
            public string BigRouteTruckVendor { get; set; }
            public string BigRouteTruckID { get; set; }
            public string BigRouteTruckInfo { get; set; }
            public string BigRouteTypeTruck { get; set; }
            public string BigRouteRemarkTruck { get; set; }
            public string PlanDateTime { get; set; }
            public string OrderNo { get; set; }
            public string PoNo { get; set; }
            public string GroupCustomer { get; set; }
            public string CustomerCode { get; set; }
            public string CustomerName { get; set; }
            public int QuailityOrder { get; set; }
            public int QuailityPromotion { get; set; }
            public int QuailityStock { get; set; }
            public int QuailityPromotionStock { get; set; }
            public int BoxReceive { get; set; }
            public int PMTReceive { get; set; }
            public decimal TotalCbm { get; set; }
            public string Route { get; set; }
            public string City { get; set; }
            public string Disrict { get; set; }
            public string Address { get; set; }
            public string DeliveryRequie { get; set; }
            public string CheckReceiveFromFactory { get; set; }

            public string ProductId { get; set; }
            public string ProductName { get; set; }
            public string ReceiveNguoiGiaoHang { get; set; }
            public string ReceiveNguoiNhanHang { get; set; }
            public string ReceiveRemark { get; set; }
            public string NhanTaiDCNgayGio { get; set; }
            public string NhanTaiDCNguoiNhan { get; set; }
            public string NhanTaiDCGhiChu { get; set; }
            public string GiaoHangNgayGio { get; set; }
            public string GiaoHangNguoiGiao { get; set; }
            public string GiaoHangNguoiNhan { get; set; }
            public string GiaoHangGhiNhanBatThuong { get; set; }
            public string GiaoHangGhiChu { get; set; }
            public string NgayNhanPOD { get; set; }

        }
        /// <summary>
        /// One item of the batch that SaveUpdateRoute takes. OrderNo and PoNo go into the same two
        /// order slots that LoadUpdateReceiveDetail uses for its inputs, and BigRoute and
        /// SmallRoute go into the route slots.
        /// </summary>
        public class UpdateRoute
        {
            public string OrderNo { get; set; }
            public string PoNo { get; set; }
            public string BigRoute { get; set; }
            public string SmallRoute { get; set; }
        }

        /// <summary>
        /// Serves both as the result of LoadTruckWithRoute and as the input of
        /// SaveUpdateTruckWithRoute, so the client can load a route's truck data, edit it and send
        /// the same object back.
        /// </summary>
        public class UpdateTruck
        {
            public string BigRoute { get; set; }
            public string SmallRoute { get; set; }
            public string TruckVendor { get; set; }
            public string TruckID { get; set; }
            public string TruckInfo { get; set; }
            public string TypeTruck { get; set; }
            public string RemarkTruck { get; set; }
            public string SmallRouteNgayGioKeHoachXeDen { get; set; }
            public string SmallRouteNgayGioThucXuatTuVSIP { get; set; }
        }

        /// <summary>
        /// UpdateType is not stored as data. SaveUpdateReceive passes it as the operation code of
        /// DistributionDeliveryOrderParameter, so the client chooses which update the stored
        /// procedure runs.
        /// </summary>
        public class UpdateReceive
        {
            public string UpdateType { get; set; }
            public string SmallRoute { get; set; }
            public string BigRoute { get; set; }
            public string ReceiveNguoiGiaoHang { get; set; }
            public string ReceiveNguoiNhanHang { get; set; }
            public string ReceiveRemark { get; set; }
            public string NhanTaiDCNgayGio { get; set; }
            public string NhanTaiDCNguoiNhan { get; set; }
            public string NhanTaiDCGhiChu { get; set; }
            public string GiaoHangNgayGio { get; set; }
            public string GiaoHangNguoiGiao { get; set; }
            public string GiaoHangNguoiNhan { get; set; }
            public string GiaoHangGhiNhanBatThuong { get; set; }
            public string GiaoHangGhiChu { get; set; }
            public string NgayNhanPOD { get; set; }
        }

        /// <summary>
        /// User ids are kept as strings and compared with == against the session "WebUID" value, so
        /// the match is exact and case-sensitive. A null uid never matches, because no entry is
        /// null.
        /// </summary>
        static List<string> listIdAdmin = new List<string>(new string[] { "1", "8", "9", "20", "12", "29","94" });
        /// <summary>
        /// Guards only normal page requests. The static web methods below do not pass through here,
        /// which is why each of them calls LaAdmin itself.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The direct cast throws if the session holds a value that is not a string. A missing
            // key gives null, which then fails the list check.
            string uid = (string)Session["WebUID"];
            //Thêm quyền Distribution Route 
            if(!listIdAdmin.Any(x=>x == uid))
            {
                // Response.Redirect with the default endResponse ends the current response, so
                // nothing after this runs for an unlisted user.
                Response.Redirect("../Default.aspx");
            }
        }
        /// <summary>
        /// Does the same list check as Page_Load, but through HttpContext.Current, because static
        /// methods have no Page instance. A missing context, a missing session or a value that is
        /// not a string gives null and returns false instead of throwing.
        /// </summary>
        private static bool LaAdmin()
        {
            HttpContext ctx = HttpContext.Current;
            string uid = (ctx == null || ctx.Session == null) ? null : ctx.Session["WebUID"] as string;
            return listIdAdmin.Any(x => x == uid);
        }
        #region Web Method

        //Load Data
        [WebMethod()]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<cRoute> LoadRoute(cs.HamDungChung.ajaxGet4 ajaxGet4)
        {
            // An unlisted caller gets an empty list instead of an error, so the page just shows no
            // rows.
            if (!LaAdmin()) return new List<cRoute>();
            Pr pr = new Pr();
            DataSet ds = null;
            List<cRoute> list = new List<cRoute>();
            // Passes the four request fields get1 to get4 in order as the procedure's four route
            // parameters. CreateExcelFile calls the same method with fixed values.
            pr.DistributionRouteParameter(ajaxGet4.get1, ajaxGet4.get2, ajaxGet4.get3, ajaxGet4.get4);
            // Only the first result table is read. A null DataSet or an empty first table returns
            // an empty list.
            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_distribution_route", "swp", pr.pname, pr.pvalue);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // One cRoute per row. DOId, ProductId and ProductName are not set here, so
                    // they go out as null.
                    list.Add((new cRoute
                    {
                        BigRoute = dr["BigRoute"].ToString(),
                        SmallRoute = dr["SmallRoute"].ToString(),
                        RouteNo = dr["RouteNo"].ToString(),
                        TruckNo = dr["TruckNo"].ToString(),
                        TruckInfo = dr["TruckInfo"].ToString(),
                        PlanDateTime = dr["PlanDateTime"].ToString(),
                        OrderNo = dr["OrderNo"].ToString(),
                        PoNo = dr["PoNo"].ToString(),
                        GroupCustomer = dr["GroupCustomer"].ToString(),
                        CustomerCode = dr["CustomerCode"].ToString(),
                        CustomerName = dr["CustomerName"].ToString(),
                        QuailityOrder = dr["QuailityOrder"].ToString(),
                        QuailityPromotion = dr["QuailityPromotion"].ToString(),
                        QuailityStock = dr["QuailityStock"].ToString(),
                        QuailityPromotionStock = dr["QuailityPromotionStock"].ToString(),
                        BoxReceive = dr["BoxReceive"].ToString(),
                        PMTReceive = dr["PMTReceive"].ToString(),
                        TotalCbm = dr["TotalCbm"].ToString(),
                        Route = dr["Route"].ToString(),
                        City = dr["City"].ToString(),
                        Disrict = dr["Disrict"].ToString(),
                        Address = dr["Address"].ToString(),
                        DeliveryRequie = dr["DeliveryRequie"].ToString(),
                        TypeTruck = dr["TypeTruck"].ToString(),
                        RemarkTruck = dr["RemarkTruck"].ToString(),
                        CheckReceiveFromFactory = dr["CheckReceiveFromFactory"].ToString(),

                        TruckVendor = dr["TruckVendor"].ToString(),
                        BigRouteTruckVendor = dr["BigRouteTruckVendor"].ToString(),
                        BigRouteTruckID = dr["BigRouteTruckID"].ToString(),
                        BigRouteTruckInfo = dr["BigRouteTruckInfo"].ToString(),
                        BigRouteTypeTruck = dr["BigRouteTypeTruck"].ToString(),
                        BigRouteRemarkTruck = dr["BigRouteRemarkTruck"].ToString(),

                        ReceiveNguoiGiaoHang = dr["ReceiveNguoiGiaoHang"].ToString(),
                        ReceiveNguoiNhanHang = dr["ReceiveNguoiNhanHang"].ToString(),
                        ReceiveRemark = dr["ReceiveRemark"].ToString(),
                        NhanTaiDCNgayGio = dr["NhanTaiDCNgayGio"].ToString(),
                        NhanTaiDCNguoiNhan = dr["NhanTaiDCNguoiNhan"].ToString(),
                        NhanTaiDCGhiChu = dr["NhanTaiDCGhiChu"].ToString(),
                        GiaoHangNgayGio = dr["GiaoHangNgayGio"].ToString(),
                        GiaoHangNguoiGiao = dr["GiaoHangNguoiGiao"].ToString(),
                        GiaoHangNguoiNhan = dr["GiaoHangNguoiNhan"].ToString(),
                        GiaoHangGhiNhanBatThuong = dr["GiaoHangGhiNhanBatThuong"].ToString(),
                        GiaoHangGhiChu = dr["GiaoHangGhiChu"].ToString(),
                        NgayNhanPOD = dr["NgayNhanPOD"].ToString()
                    }));

                }
            }
            return list;
        }

        //Load ProductDetail
        [WebMethod()]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<cRoute> LoadUpdateReceiveDetail(cs.HamDungChung.ajaxGet2 ajaxGet2)
        {
            // This method and all the ones below repeat the LaAdmin check and return an empty
            // result of their own type when it fails.
            if (!LaAdmin()) return new List<cRoute>();
            Pr pr = new Pr();
            DataSet ds = null;
            List<cRoute> list = new List<cRoute>();

            // The arguments are positional: after the operation code "11", get1 and get2 fill the
            // seventh and eighth slots. These are the slots SaveUpdateRoute and
            // SaveUpdateReceiveConfirm use for OrderNo and PoNo. Moving an argument by one
            // position changes which procedure parameter it feeds.
            pr.DistributionDeliveryOrderParameter("11",
                // DO
                "", "", "", "", "", "", ajaxGet2.get1, ajaxGet2.get2, "", "",
                "", "", "", "", "", "", "", "", "", "", "",
                 "", "", "", "", "", "",
                 "", "", "", "", "", "",
                 "", "", "", "", "",
                 "", "", "",
                 "", "", "", "", "", "", "",
                 "", ""
                 );

            // Every delivery-order method in this class calls this same procedure. The operation
            // code given to DistributionDeliveryOrderParameter is the only thing that selects a
            // different action.
            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_Distribution_deliveryorders", "swp", pr.pname, pr.pvalue);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Builds one entry per result row. DOId comes from the "Id" column, and
                    // ProductId and ProductName are the fields LoadRoute does not fill.
                    list.Add((new cRoute
                    {
                        DOId = dr["Id"].ToString(),
                        OrderNo = dr["OrderNo"].ToString(),
                        PoNo = dr["PoNo"].ToString(),
                        GroupCustomer = dr["GroupCustomer"].ToString(),
                        CustomerCode = dr["CustomerCode"].ToString(),
                        CustomerName = dr["CustomerName"].ToString(),
                        QuailityOrder = dr["QuailityOrder"].ToString(),
                        QuailityPromotion = dr["QuailityPromotion"].ToString(),
                        QuailityStock = dr["QuailityStock"].ToString(),
                        QuailityPromotionStock = dr["QuailityPromotionStock"].ToString(),
                        BoxReceive = dr["BoxReceive"].ToString(),
                        PMTReceive = dr["PMTReceive"].ToString(),
                        ProductId = dr["ProductId"].ToString(),
                        ProductName = dr["ProductName"].ToString()
                    }));

                }
            }
            return list;
        }


        //Load TruckWithRoute
        [WebMethod()]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static UpdateTruck LoadTruckWithRoute(cs.HamDungChung.ajaxGet2 ajaxGet2)
        {
            if (!LaAdmin()) return new UpdateTruck();
            Pr pr = new Pr();
            DataSet ds = null;
            UpdateTruck list = new UpdateTruck();
            // get2 goes into the slot that SaveUpdateTruckWithRoute uses for BigRoute, and get1
            // into its SmallRoute slot. The client therefore sends the small route first.
            pr.DistributionDeliveryOrderParameter("7",
                // DO
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "", "",
                 "", "", "", "", "", ajaxGet2.get2, ajaxGet2.get1, "", "", "",
                 "", "", "", "", "", "", "", "",
                 "", "", "", "", "", "", "", "", "",
                 "", ""
                 );
            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_Distribution_deliveryorders", "swp", pr.pname, pr.pvalue);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                // A single object is overwritten on every pass, so with several rows the last row
                // wins. With no rows, all properties stay null.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    list.BigRoute = dr["BigRoute"].ToString();
                    list.SmallRoute = dr["SmallRoute"].ToString();
                    list.TruckVendor = dr["TruckVendor"].ToString();
                    list.TruckID = dr["TruckID"].ToString();
                    list.TruckInfo = dr["TruckInfo"].ToString();
                    list.TypeTruck = dr["TypeTruck"].ToString();
                    list.RemarkTruck = dr["RemarkTruck"].ToString();
                    list.SmallRouteNgayGioKeHoachXeDen = dr["SmallRouteNgayGioKeHoachXeDen"].ToString();
                    list.SmallRouteNgayGioThucXuatTuVSIP = dr["SmallRouteNgayGioThucXuatTuVSIP"].ToString();
                }
            }
            return list;
        }

        //Load DOWithRoute
        [WebMethod()]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<cRoute> LoadDOWithRoute(cs.HamDungChung.ajaxGet2 ajaxGet2)
        {
            if (!LaAdmin()) return new List<cRoute>();
            Pr pr = new Pr();
            DataSet ds = null;
            List<cRoute> list = new List<cRoute>();
            // The inputs sit in the same slots as in LoadTruckWithRoute, get2 in the BigRoute slot
            // and get1 in the SmallRoute slot. Only the operation code "9" differs.
            pr.DistributionDeliveryOrderParameter("9",
                // DO
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "", "",
                 "", "", "", "", "", ajaxGet2.get2, ajaxGet2.get1, "", "", "",
                 "", "", "", "", "", "", "", "",
                 "", "", "", "", "", "", "", "", "",
                 "", ""
                 );
            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_Distribution_deliveryorders", "swp", pr.pname, pr.pvalue);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Builds one entry per delivery order, including DOId from "Id" and the route
                    // pair, so the client can see which order belongs to which route.
                    list.Add((new cRoute
                    {
                        DOId = dr["Id"].ToString(),
                        BigRoute = dr["BigRoute"].ToString(),
                        SmallRoute = dr["SmallRoute"].ToString(),
                        OrderNo = dr["OrderNo"].ToString(),
                        PoNo = dr["PoNo"].ToString(),
                        GroupCustomer = dr["GroupCustomer"].ToString(),
                        CustomerCode = dr["CustomerCode"].ToString(),
                        CustomerName = dr["CustomerName"].ToString(),
                        QuailityOrder = dr["QuailityOrder"].ToString(),
                        QuailityPromotion = dr["QuailityPromotion"].ToString(),
                        QuailityStock = dr["QuailityStock"].ToString(),
                        QuailityPromotionStock = dr["QuailityPromotionStock"].ToString(),
                        BoxReceive = dr["BoxReceive"].ToString(),
                        PMTReceive = dr["PMTReceive"].ToString()
                    }));

                }
            }
            return list;
        }


        //Save data

        //Update Route
        [WebMethod()]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static String SaveUpdateRoute(List<UpdateRoute> listUpdateRoute)
        {
            if (!LaAdmin()) return "";
            Pr pr = new Pr();
            DataSet ds = null;
            // Cannot be null here, because LaAdmin returns true only for a listed id that is not
            // null. The value fills the user slot, which sits in the same position in every save
            // method.
            string u = HttpContext.Current.Session["WebUID"].ToString();

            // Makes one procedure call per item, reusing the same pr and filling it again each
            // time. An empty list makes no calls and still returns "ok".
            foreach(var i in listUpdateRoute)
            {
                pr.DistributionDeliveryOrderParameter("6",
                // DO
                "", "", "", "", "", "", i.OrderNo, i.PoNo, "", "",
                "", "", "", "", "", "", "", "", "", "", "",
                 "", "", "", u, "", i.BigRoute, i.SmallRoute, "", "", "",
                 "", "", "", "", "", "", "", "",
                 "", "", "", "", "", "", "", "", "",
                 "", ""
                 );
                // The returned DataSet is not inspected. The method reports "ok" whatever the
                // procedure returns.
                ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_Distribution_deliveryorders", "swp", pr.pname, pr.pvalue);

            }
            return "ok";
        }

        // SaveUpdateReceiveConfirm
        [WebMethod()]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static String SaveUpdateReceiveConfirm(cs.HamDungChung.ajaxGet3 ajaxGet3)
        {
            if (!LaAdmin()) return "";
            Pr pr = new Pr();
            DataSet ds = null;
            string u = HttpContext.Current.Session["WebUID"].ToString();
            // get1 and get2 go into the OrderNo and PoNo slots, as in LoadUpdateReceiveDetail, and
            // get3 goes into a later slot after the truck fields.
            pr.DistributionDeliveryOrderParameter("10",
                // DO
                "", "", "", "", "", "", ajaxGet3.get1, ajaxGet3.get2, "", "",
                "", "", "", "", "", "", "", "", "", "", "",
                 "", "", "", u, "", "", "", "", "", "", "",
                 ajaxGet3.get3, "", "", "", "", "", "",
                 "", "", "", "", "", "", "", "", "",
                 "", ""
                 );
            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_Distribution_deliveryorders", "swp", pr.pname, pr.pvalue);
            return "ok";
        }

        // SaveUpdateReceiveConfirmALL
        [WebMethod()]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static String SaveUpdateReceiveConfirmALL(cs.HamDungChung.ajaxGet3 ajaxGet3)
        {
            if (!LaAdmin()) return "";
            Pr pr = new Pr();
            DataSet ds = null;
            string u = HttpContext.Current.Session["WebUID"].ToString();
            // Unlike the single-order version, get1 and get2 go into the BigRoute and SmallRoute
            // slots, so this call targets a whole route pair instead of one order. get3 again goes
            // into a later slot.
            pr.DistributionDeliveryOrderParameter("18",
                // DO
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "", "",
                 "", "", "", u, "", ajaxGet3.get1, ajaxGet3.get2, "", "", "", "", ajaxGet3.get3,
                 "", "", "", "", "", "", "", "",
                 "", "", "", "", "", "", "",
                 "", ""
                 );
            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_Distribution_deliveryorders", "swp", pr.pname, pr.pvalue);
            return "ok";
        }



        // SaveUpdateReceiveDetail
        [WebMethod()]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static String SaveUpdateReceiveDetail(List<cs.HamDungChung.ajaxGet3> listAjaxGet3)
        {
            if (!LaAdmin()) return "";
            Pr pr = new Pr();
            DataSet ds = null;
            string u = HttpContext.Current.Session["WebUID"].ToString();
            foreach(cs.HamDungChung.ajaxGet3 i in listAjaxGet3)
            {
                // get1 goes into the third slot, not the order slots, and get2 and get3 follow the
                // truck fields. Each list item becomes its own procedure call with operation code
                // "12".
                pr.DistributionDeliveryOrderParameter("12",
                    // DO
                    "", "", i.get1, "", "", "", "", "", "", "",
                    "", "", "", "", "", "", "", "", "", "", "",
                     "", "", "", u, "", "", "", "", "", "", "",
                     "", "", i.get2, i.get3, "",
                     "", "", "", "", "", "", "", "", "", "", "",
                     "", ""
                     );
                ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_Distribution_deliveryorders", "swp", pr.pname, pr.pvalue);
            }
            return "ok";
        }


        // SaveUpdateReceive
        [WebMethod()]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static String SaveUpdateReceive(UpdateReceive updateReceive)
        {
            if (!LaAdmin()) return "";
            Pr pr = new Pr();
            DataSet ds = null;
            string u = HttpContext.Current.Session["WebUID"].ToString();
            // The operation code is whatever the client sent in UpdateType, so one method serves
            // several receive actions. After the route pair, the receive, DC and delivery fields
            // follow in the order of the UpdateReceive properties, and NgayNhanPOD is followed by
            // two empty slots.
            pr.DistributionDeliveryOrderParameter(updateReceive.UpdateType,
                   // DO
                   "", "", "", "", "", "", "", "", "", "",
                   "", "", "", "", "", "", "", "", "", "", "",
                    "", "", "", u, "", updateReceive.BigRoute, updateReceive.SmallRoute,
                    "", "", "", "", "", "", "", "", updateReceive.ReceiveNguoiGiaoHang, updateReceive.ReceiveNguoiNhanHang,
                    updateReceive.ReceiveRemark, updateReceive.NhanTaiDCNgayGio, updateReceive.NhanTaiDCNguoiNhan,
                    updateReceive.NhanTaiDCGhiChu, updateReceive.GiaoHangNgayGio, updateReceive.GiaoHangNguoiGiao,
                    updateReceive.GiaoHangNguoiNhan, updateReceive.GiaoHangGhiNhanBatThuong, updateReceive.GiaoHangGhiChu, 
                    updateReceive.NgayNhanPOD, "", ""
                    );
            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_Distribution_deliveryorders", "swp", pr.pname, pr.pvalue);
            return "ok";
        }


        //Save Update Truck With Route
        [WebMethod()]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static String SaveUpdateTruckWithRoute(UpdateTruck updateTruck)
        {
            if (!LaAdmin()) return "";
            Pr pr = new Pr();
            DataSet ds = null;
            string u = HttpContext.Current.Session["WebUID"].ToString();
            // After the route pair come TruckID, TruckInfo, TypeTruck and RemarkTruck. TruckVendor
            // sits two slots further on, and the two SmallRoute date fields are the last two
            // arguments.
            pr.DistributionDeliveryOrderParameter("8",
                   // DO
                   "", "", "", "", "", "", "", "", "", "",
                   "", "", "", "", "", "", "", "", "", "", "",
                    "", "", "", u, "", updateTruck.BigRoute, updateTruck.SmallRoute, updateTruck.TruckID, updateTruck.TruckInfo, updateTruck.TypeTruck,
                    updateTruck.RemarkTruck, "", updateTruck.TruckVendor, "", "", "", "", "", "", "", "", "", "", "", "", "", "",
                    updateTruck.SmallRouteNgayGioKeHoachXeDen, updateTruck.SmallRouteNgayGioThucXuatTuVSIP
                    );
            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_Distribution_deliveryorders", "swp", pr.pname, pr.pvalue);
            return "ok";
        }


        //Export Excel
        [WebMethod()]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static String SaveAutoRouteExcel(cs.HamDungChung.ajaxGet ajaxGet)
        {
            FtpWebRequest ftpRequest = null;
            if (!LaAdmin()) return "";
            string fileName = "";
            string v = ajaxGet.get;

            // An empty name is rejected, and so is any name holding a character from
            // Path.GetInvalidFileNameChars, such as '/', so v stays a single file name under
            // AutoRoute/. For example, "Week1" is uploaded as ftp + "AutoRoute/Week1.xlsx".
            if (v != "" && (v ?? "").IndexOfAny(Path.GetInvalidFileNameChars()) < 0)
            {
                try
                {
                    // CreateExcelFile returns the stream of the filled workbook, and the using
                    // disposes it once the upload finishes.
                    using (Stream ms = CreateExcelFile())
                    {
                        MemoryStream m = ms as MemoryStream;

                        try
                        {

                            //Upload
                            ftpRequest = (FtpWebRequest)WebRequest.Create(ftp + "AutoRoute/" + v + ".xlsx");
                            ftpRequest.Method = WebRequestMethods.Ftp.UploadFile;
                            ftpRequest.Credentials = new NetworkCredential(user, pass);
                            // The declared length is the whole stream length, which matches the
                            // full buffer written below.
                            ftpRequest.ContentLength = ms.Length;
                            ftpRequest.UsePassive = true;
                            ftpRequest.UseBinary = true;
                            ftpRequest.ServicePoint.ConnectionLimit = (int)ms.Length;
                            ftpRequest.EnableSsl = false;
                            using (Stream requestStream = ftpRequest.GetRequestStream())
                            {
                                // MemoryStream.ToArray copies the whole content whatever the
                                // current Position is. The stream's position after p.Save
                                // therefore does not affect what is uploaded.
                                byte[] buffer = m.ToArray();
                                requestStream.Write(buffer, 0, buffer.Length);
                                requestStream.Close();
                            }

                            // Getting the response completes the FTP transfer and surfaces server
                            // errors as a WebException. Closing it frees the connection.
                            FtpWebResponse response = (FtpWebResponse)ftpRequest.GetResponse();
                            response.Close();
                        }
                        catch (WebException ex)
                        {
                            // Puts the FTP status text in the message when the server replied. The
                            // wrapper is a plain Exception, so the outer WebException handler does
                            // not catch it, and it reaches the web method caller.
                            throw new Exception((ex.Response as FtpWebResponse) != null ? (ex.Response as FtpWebResponse).StatusDescription : ex.Message, ex);

                        }

                    }
                    // Set only after the upload and the server response have both succeeded. Any
                    // other path returns the empty string.
                    fileName = "ok";
                }
                catch (WebException ex)
                {
                }

            }
            return fileName;
        }

        /// <summary>
        /// Loads the template, fetches all route rows with fixed parameters, groups consecutive
        /// rows into truck blocks of at most about 6 CBM, writes one row per order and returns the
        /// saved package stream.
        /// </summary>
        public static Stream CreateExcelFile()
        {
            Pr pr = new Pr();
            DataSet ds = null;
            WebClient request = new WebClient();
            string url = "";
            byte[] newfileData = null;
            // Uses the same configuration keys as the static user and pass fields.
            request.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            url = ftp + "AutoRoute/TEMP/AutoRoute_Temp.xlsx";
            try
            {
                // A WebException on download is caught and discarded, and newfileData then stays
                // null.
                newfileData = request.DownloadData(url);

            }
            catch (WebException ex)
            {

            }
            List<cRouteExcel> listRoute = new List<cRouteExcel>();


            // Uses the same four-argument route query as LoadRoute, but with fixed values instead
            // of client input.
            pr.DistributionRouteParameter(
                           "0",
                           "", "", "1");
            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_distribution_route", "swp", pr.pname, pr.pvalue);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // The quantity columns go through Int32.Parse and TotalCbm through
                    // decimal.Parse on their string form, so a DBNull (an empty string) or a
                    // non-integer value throws FormatException. The decimal parse follows the
                    // current culture's separator.
                    listRoute.Add((new cRouteExcel
                    {
                        BigRoute = dr["BigRoute"].ToString(),
                        SmallRoute = dr["SmallRoute"].ToString(),
                        RouteNo = dr["RouteNo"].ToString(),
                        TruckNo = dr["TruckNo"].ToString(),
                        TruckInfo = dr["TruckInfo"].ToString(),
                        PlanDateTime = dr["PlanDateTime"].ToString(),
                        OrderNo = dr["OrderNo"].ToString(),
                        PoNo = dr["PoNo"].ToString(),
                        GroupCustomer = dr["GroupCustomer"].ToString(),
                        CustomerCode = dr["CustomerCode"].ToString(),
                        CustomerName = dr["CustomerName"].ToString(),
                        QuailityOrder = Int32.Parse(dr["QuailityOrder"].ToString()),
                        QuailityPromotion = Int32.Parse(dr["QuailityPromotion"].ToString()),
                        QuailityStock = Int32.Parse(dr["QuailityStock"].ToString()),
                        QuailityPromotionStock = Int32.Parse(dr["QuailityPromotionStock"].ToString()),
                        BoxReceive = Int32.Parse(dr["BoxReceive"].ToString()),
                        PMTReceive = Int32.Parse(dr["PMTReceive"].ToString()),
                        TotalCbm = decimal.Parse(dr["TotalCbm"].ToString()),
                        Route = dr["Route"].ToString(),
                        City = dr["City"].ToString(),
                        Disrict = dr["Disrict"].ToString(),
                        Address = dr["Address"].ToString(),
                        DeliveryRequie = dr["DeliveryRequie"].ToString(),
                        TypeTruck = dr["TypeTruck"].ToString(),
                        RemarkTruck = dr["RemarkTruck"].ToString(),
                        CheckReceiveFromFactory = dr["CheckReceiveFromFactory"].ToString(),

                        TruckVendor = dr["TruckVendor"].ToString(),
                        BigRouteTruckVendor = dr["BigRouteTruckVendor"].ToString(),
                        BigRouteTruckID = dr["BigRouteTruckID"].ToString(),
                        BigRouteTruckInfo = dr["BigRouteTruckInfo"].ToString(),
                        BigRouteTypeTruck = dr["BigRouteTypeTruck"].ToString(),
                        BigRouteRemarkTruck = dr["BigRouteRemarkTruck"].ToString(),

                        ReceiveNguoiGiaoHang = dr["ReceiveNguoiGiaoHang"].ToString(),
                        ReceiveNguoiNhanHang = dr["ReceiveNguoiNhanHang"].ToString(),
                        ReceiveRemark = dr["ReceiveRemark"].ToString(),
                        NhanTaiDCNgayGio = dr["NhanTaiDCNgayGio"].ToString(),
                        NhanTaiDCNguoiNhan = dr["NhanTaiDCNguoiNhan"].ToString(),
                        NhanTaiDCGhiChu = dr["NhanTaiDCGhiChu"].ToString(),
                        GiaoHangNgayGio = dr["GiaoHangNgayGio"].ToString(),
                        GiaoHangNguoiGiao = dr["GiaoHangNguoiGiao"].ToString(),
                        GiaoHangNguoiNhan = dr["GiaoHangNguoiNhan"].ToString(),
                        GiaoHangGhiNhanBatThuong = dr["GiaoHangGhiNhanBatThuong"].ToString(),
                        GiaoHangGhiChu = dr["GiaoHangGhiChu"].ToString(),
                        NgayNhanPOD = dr["NgayNhanPOD"].ToString()
                    }));

                }
            }

            // The template bytes are opened as the package, so the template's header row and
            // formatting stay in place under the data.
            using (ExcelPackage p = new ExcelPackage(new MemoryStream(newfileData)))
            {
                //Setting
                p.Workbook.Properties.Author = "Alex Morgan";
                p.Workbook.Properties.Title = "Auto Route";
                p.Workbook.Properties.Comments = "";

                //Data
                ExcelWorksheet worksheet = p.Workbook.Worksheets[1];
                // Data starts on row 2, below the template's header. autoNumberRowIndex - 1 is the
                // 1-based position of the current order in listRoute.
                int autoNumberRowIndex = 2;
                string currentCell = "";
                // Despite its name, this holds the sum of QuailityStock + QuailityPromotionStock
                // for the block currently open.
                int xeIndex = 0;
                decimal currentCBM;
                currentCBM = 0;
                // The 1-based number of the truck block, printed first in the merged C cell.
                int currentXeIndex = 1;
                // First sheet row of the open block. Together with cellXeIndex it sets the C range
                // to merge and the A:T range to fill.
                int startMergeCellXe = 2;
                // Alternates between blocks: a block is filled only when cl is 1, so the second,
                // fourth and later even blocks get the blue background.
                int cl = 0;
                string cellXeIndex = "";
                foreach (var cr in listRoute)
                {
                    currentCell = autoNumberRowIndex.ToString();
                    //Tinh CBM
                    if (currentCBM + cr.TotalCbm > 6 || currentCBM > 6 || autoNumberRowIndex - 1 == listRoute.Count)
                    {
                        // Without the last-row branch, the closed block ends on the row before the
                        // current one, because the current row starts the next block.
                        cellXeIndex = (autoNumberRowIndex - 1).ToString();
                        // On the last row the current order joins the open block instead of
                        // starting a new one, even when that pushes the block past 6. For example,
                        // 5 then 4 gives one block of 9.
                        if (autoNumberRowIndex - 1 == listRoute.Count)
                        {
                            currentCBM += cr.TotalCbm;
                            xeIndex += cr.QuailityStock + cr.QuailityPromotionStock;
                            cellXeIndex = autoNumberRowIndex.ToString();
                        }


                        // Holds three lines, the block number, the pieces and the CBM, separated
                        // by "\r". WrapText below makes them show as separate lines in the merged
                        // cell.
                        worksheet.Cells["C" + startMergeCellXe.ToString()].Value = currentXeIndex.ToString() + "\r" + xeIndex.ToString() + " PCS\r" + currentCBM.ToString() + " CBM";
                        worksheet.Cells["C" + startMergeCellXe.ToString() + ":C" + cellXeIndex].Merge = true;
                        worksheet.Cells["C" + startMergeCellXe.ToString() + ":C" + cellXeIndex].Style.WrapText = true;
                        worksheet.Cells["C" + startMergeCellXe.ToString()].Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                        worksheet.Cells["C" + startMergeCellXe.ToString()].Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                        if (cl == 1)
                        {
                            worksheet.Cells["A" + startMergeCellXe.ToString() + ":T" + cellXeIndex].Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                            worksheet.Cells["A" + startMergeCellXe.ToString() + ":T" + cellXeIndex].Style.Fill.BackgroundColor.SetColor(Color.FromArgb(155, 194, 230));
                            cl = 0;
                        }
                        else
                        {
                            cl = 1;
                        }

                        // The row that triggered the close seeds the new block's totals and start
                        // row. After the last row these resets are never written out.
                        currentCBM = cr.TotalCbm;
                        xeIndex = cr.QuailityStock + cr.QuailityPromotionStock;
                        startMergeCellXe = autoNumberRowIndex;
                        currentXeIndex++;

                    }
                    else
                    {
                        currentCBM += cr.TotalCbm;
                        xeIndex += cr.QuailityStock + cr.QuailityPromotionStock;
                    }

                    //Input
                    worksheet.Cells["A" + currentCell].Value = (autoNumberRowIndex - 1).ToString();
                    worksheet.Cells["D" + currentCell].Value = cr.OrderNo;
                    worksheet.Cells["E" + currentCell].Value = cr.PoNo;
                    worksheet.Cells["F" + currentCell].Value = cr.DeliveryRequie;
                    worksheet.Cells["G" + currentCell].Value = cr.GroupCustomer;
                    worksheet.Cells["H" + currentCell].Value = cr.CustomerCode;
                    worksheet.Cells["I" + currentCell].Value = cr.CustomerName;
                    worksheet.Cells["J" + currentCell].Value = cr.QuailityOrder;
                    worksheet.Cells["K" + currentCell].Value = cr.QuailityPromotion;
                    worksheet.Cells["L" + currentCell].Value = cr.QuailityStock;
                    worksheet.Cells["M" + currentCell].Value = cr.QuailityPromotionStock;
                    worksheet.Cells["N" + currentCell].Value = cr.BoxReceive;
                    worksheet.Cells["O" + currentCell].Value = cr.PMTReceive;
                    worksheet.Cells["P" + currentCell].Value = cr.TotalCbm;
                    worksheet.Cells["Q" + currentCell].Value = cr.Route;
                    worksheet.Cells["R" + currentCell].Value = cr.City;
                    worksheet.Cells["S" + currentCell].Value = cr.Disrict;
                    worksheet.Cells["T" + currentCell].Value = cr.Address;
                    autoNumberRowIndex += 1;
                }



                // The border range covers exactly the data rows, from row 2 to row listRoute.Count
                // + 1.
                worksheet.Cells["A2:T" + (listRoute.Count + 1).ToString()].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                worksheet.Cells["A2:T" + (listRoute.Count + 1).ToString()].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                worksheet.Cells["A2:T" + (listRoute.Count + 1).ToString()].Style.Border.Right.Style = ExcelBorderStyle.Thin;
                worksheet.Cells["A2:T" + (listRoute.Count + 1).ToString()].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;

                // Saves into the package's own stream, which is returned so SaveAutoRouteExcel can
                // read its bytes.
                p.Save();
                return p.Stream;
            }

        }


        /// <summary>
        /// Lists the entry names in an FTP folder under the base path and returns them as an array.
        /// Any failure gives a one-element array holding an empty string.
        /// </summary>
        public static string[] directoryList(string directory)
        {
            FtpWebRequest ftpRequest = null;
            FtpWebResponse ftpResponse = null;
            Stream ftpStream = null;
            try
            {
                ftpRequest = (FtpWebRequest)WebRequest.Create(ftp + "/" + directory);
                ftpRequest.Credentials = new NetworkCredential(user, pass);
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;
                ftpRequest.Method = WebRequestMethods.Ftp.ListDirectory;

                ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                ftpStream = ftpResponse.GetResponseStream();
                StreamReader reader = new StreamReader(ftpStream);
                String directoryRaw = null;
                // directoryRaw starts as null, and appending to null in C# gives just the appended
                // text. Each name is followed by "|", so "a.xlsx" and "b.xlsx" become
                // "a.xlsx|b.xlsx|".
                try { while (reader.Peek() != -1) { directoryRaw += reader.ReadLine() + "|"; } }
                catch (Exception ex) { Console.WriteLine(ex.ToString()); }
                reader.Close();
                ftpStream.Close();
                ftpResponse.Close();
                ftpRequest = null;
                // Splitting on "|" leaves one empty string at the end, as in
                // ["a.xlsx","b.xlsx",""]. An empty listing leaves directoryRaw null, so Split
                // throws and the code falls through to the final return.
                try { string[] directoryList = directoryRaw.Split("|".ToCharArray()); return directoryList; }
                catch (Exception ex) { Console.WriteLine(ex.ToString()); }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            // Reached on any caught error, or when the split fails on an empty listing.
            return (new string[] { "" });
        }
        #endregion
    }
}

/*
 * Backs a trucking rate lookup page whose cascading filters and search run as JSON page methods.
 * Access is limited to the user IDs in listtruck: Page_Load redirects anyone else, and each of the
 * six web methods repeats the check against Session["WebUID"] and returns an empty result instead
 * of data. LoadOriginCity, LoadOrigin, LoadDestinationCity and LoadDestination narrow the route
 * choices step by step through Web_S_Truck_Tuyen. LoadThongTinKhac fills the option lists from
 * Web_S_Truck_GiaMua. LoadTraCuu resolves the chosen route to its Tuyen value, fetches rows from
 * Web_S_Truck_TraCuu and filters them in memory, with every query going through one static SIUD
 * instance.
 */
using System;
using System.Web;
using System.Data;
using System.Collections.Generic;
using System.Collections;
using System.Web.Services;
using System.Web.UI;
using System.Linq;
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

namespace IXROLIX.Truck
{
    public class TraCuu : System.Web.UI.Page
    {
        /// <summary>
        /// User IDs allowed to use the page, compared as strings with the session's WebUID. It is
        /// static so that Page_Load and the static web methods read the same list. A user not in it
        /// is redirected or gets empty results.
        /// </summary>
        static List<string> listtruck = new List<string>(new string[] {
            "1","8","20","94"
        });
        protected void Page_Load(object sender, EventArgs e)
        {

            // The session value is cast rather than converted, so a WebUID stored as a non-string
            // type throws InvalidCastException here. A missing value is null, matches no entry and
            // leads to the redirect.
            string userid = (string)Session["WebUID"];
            if (!listtruck.Any(x => x == userid))
            {
                // Response.Redirect with one argument ends the current response, so nothing of
                // this page is rendered for a user not in listtruck.
                Response.Redirect("../Default.aspx");
            }
        }
        #region WebService

        /// <summary>
        /// First cascade step. Mode "5" with every other parameter blank returns the OriginCity
        /// column. ds.Tables[0] is indexed without a null check, so the procedure must return at
        /// least one table; an empty table gives an empty list. Values keep the procedure's order
        /// and are not deduplicated here.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<string> LoadOriginCity(ajaxGet ajaxGet)
        {
            List<string> lst = new List<string>();
            // A refused caller gets the same empty list as a query that found no rows.
            if (!listtruck.Any(x => x == (string)HttpContext.Current.Session["WebUID"])) return lst;
            Pr pr = new Pr();
            DataSet ds;
            pr.TruckTuyenParameter("5", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_Truck_Tuyen", "swp", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    lst.Add(ds.Tables[0].Rows[i]["OriginCity"].ToString());
                }
            }
            return lst;
        }
        /// <summary>
        /// Second cascade step. ajaxGet.get goes into the fifth slot, the one LoadTraCuu fills with
        /// OriginCity, so the client sends the chosen origin city and mode "6" returns the Origin
        /// values for it.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<string> LoadOrigin(ajaxGet ajaxGet)
        {
            List<string> lst = new List<string>();
            if (!listtruck.Any(x => x == (string)HttpContext.Current.Session["WebUID"])) return lst;
            Pr pr = new Pr();
            DataSet ds;
            pr.TruckTuyenParameter("6", "", "", "", ajaxGet.get, "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_Truck_Tuyen", "swp", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    lst.Add(ds.Tables[0].Rows[i]["Origin"].ToString());
                }
            }
            return lst;
        }
        /// <summary>
        /// Third cascade step. get2 fills the Origin slot and get1 the OriginCity slot, so the
        /// client must send the chosen origin in get2 and its city in get1. Mode "7" returns the
        /// DestinationCity values for that pair.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<string> LoadDestinationCity(ajaxGet2 ajaxGet2)
        {
            List<string> lst = new List<string>();
            if (!listtruck.Any(x => x == (string)HttpContext.Current.Session["WebUID"])) return lst;
            Pr pr = new Pr();
            DataSet ds;
            pr.TruckTuyenParameter("7", "", "", ajaxGet2.get2, ajaxGet2.get1, "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_Truck_Tuyen", "swp", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    lst.Add(ds.Tables[0].Rows[i]["DestinationCity"].ToString());
                }
            }
            return lst;
        }
        /// <summary>
        /// Last cascade step. As in LoadDestinationCity, get2 is the origin and get1 its city, and
        /// get3 fills the seventh slot, the DestinationCity position. Mode "8" then returns the
        /// Destination values for all choices made so far.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<string> LoadDestination(ajaxGet3 ajaxGet3)
        {
            List<string> lst = new List<string>();
            if (!listtruck.Any(x => x == (string)HttpContext.Current.Session["WebUID"])) return lst;
            Pr pr = new Pr();
            DataSet ds;
            pr.TruckTuyenParameter("8", "", "", ajaxGet3.get2, ajaxGet3.get1, "", ajaxGet3.get3, "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_Truck_Tuyen", "swp", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    lst.Add(ds.Tables[0].Rows[i]["Destination"].ToString());
                }
            }
            return lst;
        }
        /// <summary>
        /// Fills four option lists from one call of Web_S_Truck_GiaMua, using mode "5" with every
        /// other parameter blank. The procedure must return at least four tables in fixed order,
        /// holding EquipmentType, TaiTrong, TheTich and MaNhaCungCap. With fewer tables, indexing
        /// Tables[1] to Tables[3] throws.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static ThongTinKhac LoadThongTinKhac(ajaxGet ajaxGet)
        {
            ThongTinKhac obj = new ThongTinKhac();
            List<string> EquipmentType = new List<string>();
            List<string> TaiTrong = new List<string>();
            List<string> TheTich = new List<string>();
            List<string> DonViVanTai = new List<string>();
            // The lists are attached to obj only at the end, so a refused caller receives a
            // ThongTinKhac whose four lists are all null. A null DataSet instead yields four empty
            // lists.
            if (!listtruck.Any(x => x == (string)HttpContext.Current.Session["WebUID"])) return obj;
            Pr pr = new Pr();
            DataSet ds;
            pr.TruckGiaMuaParameter("5", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_Truck_GiaMua", "swp", pr.pname, pr.pvalue);
            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        EquipmentType.Add(ds.Tables[0].Rows[i]["EquipmentType"].ToString());
                    }
                }
                if (ds.Tables[1].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                    {
                        TaiTrong.Add(ds.Tables[1].Rows[i]["TaiTrong"].ToString());
                    }
                }
                if (ds.Tables[2].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[2].Rows.Count; i++)
                    {
                        TheTich.Add(ds.Tables[2].Rows[i]["TheTich"].ToString());
                    }
                }
                if (ds.Tables[3].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[3].Rows.Count; i++)
                    {
                        // DonViVanTai is filled from MaNhaCungCap, and LoadTraCuu compares the
                        // chosen DonViVanTai against that same column, so the two must stay in
                        // step.
                        DonViVanTai.Add(ds.Tables[3].Rows[i]["MaNhaCungCap"].ToString());
                    }
                }
            }
            obj.EquipmentType = EquipmentType;
            obj.TaiTrong = TaiTrong;
            obj.TheTich = TheTich;
            obj.DonViVanTai = DonViVanTai;
            return obj;
        }
        /// <summary>
        /// Search in two queries. The first resolves the four route fields to a single Tuyen value;
        /// the second loads rate rows, and only rows for that route that also match the optional
        /// filters are kept. Besides the user check, it also returns an empty list when there is no
        /// session at all.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static IEnumerable<TraCuuResult> LoadTraCuu(TraCuuParamter TraCuuParamter)
        {
            List<TraCuuResult> list = new List<TraCuuResult>();
            if (HttpContext.Current.Session == null || !listtruck.Any(x => x == (string)HttpContext.Current.Session["WebUID"]))
            {
                return list;
            }
            string gTuyen = "";
            Pr pr = new Pr();
            DataSet ds;
            // Mode "9" with Origin, OriginCity, Destination and DestinationCity looks up the
            // route, and only the Tuyen column of the first row is used. The procedure must return
            // at least one row; otherwise Rows[0] throws IndexOutOfRangeException and the call
            // fails instead of returning an empty list.
            pr.TruckTuyenParameter("9", "", "", TraCuuParamter.Origin, TraCuuParamter.OriginCity, TraCuuParamter.Destination, TraCuuParamter.DestinationCity, "", "");
            DataSet ds1 = new DataSet();
            ds1 = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_Truck_Tuyen", "swp", pr.pname, pr.pvalue);
            gTuyen = ds1.Tables[0].Rows[0]["Tuyen"].ToString();
            // The second query's parameters come from IUParameter("0") on the same Pr object, and
            // the route is matched afterwards in memory against gTuyen.
            pr.IUParameter("0");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_Truck_TraCuu", "swp", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Every column becomes a string, and NULLs become "" through
                    // DBNull.ToString(). This matters for KhachHang, because an empty customer
                    // marks a row that the customer filter below keeps for everyone.
                    list.Add(new TraCuuResult()
                    {
                        Tuyen = ds.Tables[0].Rows[i]["Tuyen"].ToString(),
                        Sub = ds.Tables[0].Rows[i]["Sub"].ToString(),
                        Mode = ds.Tables[0].Rows[i]["Mode"].ToString(),
                        ServiceType = ds.Tables[0].Rows[i]["ServiceType"].ToString(),
                        Origin = ds.Tables[0].Rows[i]["Origin"].ToString(),
                        OriginCity = ds.Tables[0].Rows[i]["OriginCity"].ToString(),
                        Destination = ds.Tables[0].Rows[i]["Destination"].ToString(),
                        DestinationCity = ds.Tables[0].Rows[i]["DestinationCity"].ToString(),
                        ServiceGroup = ds.Tables[0].Rows[i]["ServiceGroup"].ToString(),
                        EquipmentType = ds.Tables[0].Rows[i]["EquipmentType"].ToString(),
                        LeadTime = ds.Tables[0].Rows[i]["LeadTime"].ToString(),
                        TheTich = ds.Tables[0].Rows[i]["TheTich"].ToString(),
                        TaiTrong = ds.Tables[0].Rows[i]["TaiTrong"].ToString(),
                        KichThuoc_Dai = ds.Tables[0].Rows[i]["KichThuoc_Dai"].ToString(),
                        KichThuoc_Rong = ds.Tables[0].Rows[i]["KichThuoc_Rong"].ToString(),
                        KichThuoc_Cao = ds.Tables[0].Rows[i]["KichThuoc_Cao"].ToString(),
                        MaNhaCungCap = ds.Tables[0].Rows[i]["MaNhaCungCap"].ToString(),
                        TruckingCost = ds.Tables[0].Rows[i]["TruckingCost"].ToString(),
                        FreeDetention = ds.Tables[0].Rows[i]["FreeDetention"].ToString(),
                        DetentionCost = ds.Tables[0].Rows[i]["DetentionCost"].ToString(),
                        MaximumDentionCost = ds.Tables[0].Rows[i]["MaximumDentionCost"].ToString(),
                        HandlingCost = ds.Tables[0].Rows[i]["HandlingCost"].ToString(),
                        CustomsSuperviseCost = ds.Tables[0].Rows[i]["CustomsSuperviseCost"].ToString(),
                        CustomsSuperviseCost_RedCD = ds.Tables[0].Rows[i]["CustomsSuperviseCost_RedCD"].ToString(),
                        LoadingUnloadingCost = ds.Tables[0].Rows[i]["LoadingUnloadingCost"].ToString(),
                        Remark = ds.Tables[0].Rows[i]["Remark"].ToString(),
                        GiaBan = ds.Tables[0].Rows[i]["GiaBan"].ToString(),
                        GiaDeXuat = ds.Tables[0].Rows[i]["GiaDeXuat"].ToString(),
                        KhachHang = ds.Tables[0].Rows[i]["KhachHang"].ToString(),
                    });
                }
            }
            // The Where calls below only build a lazy query. Nothing is filtered until ToList at
            // the end, and each lambda reads TraCuuParamter at that point.
            IEnumerable<TraCuuResult> result = list;
            result = result.Where(x => x.Tuyen == gTuyen);
            // With a customer given, rows for that customer and rows with an empty KhachHang are
            // kept; without one, only empty-KhachHang rows remain. For rows with KhachHang "A",
            // "B" and "", a request for "A" keeps the "A" and "" rows, and a request with no
            // customer keeps only the "" row.
            if (TraCuuParamter.KhachHang != null && TraCuuParamter.KhachHang != "")
            {
                result = result.Where(x => x.KhachHang == TraCuuParamter.KhachHang || x.KhachHang == "");
            }
            else
            {
                result = result.Where(x => x.KhachHang == "");
            }
            // Each remaining filter applies only when its value is non-empty, and it matches by
            // exact string equality. A value must therefore be sent exactly as LoadThongTinKhac
            // listed it, so "10" does not match "10.0".
            if (TraCuuParamter.EquipmentType != null && TraCuuParamter.EquipmentType != "")
            {
                result = result.Where(x => x.EquipmentType == TraCuuParamter.EquipmentType);
            }
            if (TraCuuParamter.TaiTrong != null && TraCuuParamter.TaiTrong != "")
            {
                result = result.Where(x => x.TaiTrong == TraCuuParamter.TaiTrong);
            }
            if (TraCuuParamter.TheTich != null && TraCuuParamter.TheTich != "")
            {
                result = result.Where(x => x.TheTich == TraCuuParamter.TheTich);
            }
            if (TraCuuParamter.DonViVanTai != null && TraCuuParamter.DonViVanTai != "")
            {
                result = result.Where(x => x.MaNhaCungCap == TraCuuParamter.DonViVanTai);
            }
            // Materialized so the serializer gets a concrete list. An empty list means either no
            // row matched or the caller was refused.
            return result.ToList();
        }
        /// <summary>
        /// One rate row as returned to the client. Property names are the column names read in
        /// LoadTraCuu and also the JSON keys the client reads.
        /// </summary>
        public class TraCuuResult
        {
            public string Tuyen { get; set; }
            public string Sub { get; set; }
            public string Mode { get; set; }
            public string ServiceType { get; set; }
            public string Origin { get; set; }
            public string OriginCity { get; set; }
            public string Destination { get; set; }
            public string DestinationCity { get; set; }
            public string ServiceGroup { get; set; }
            public string EquipmentType { get; set; }
            public string LeadTime { get; set; }
            public string TheTich { get; set; }
            public string TaiTrong { get; set; }
            public string KichThuoc_Dai { get; set; }
            public string KichThuoc_Rong { get; set; }
            public string KichThuoc_Cao { get; set; }
            public string MaNhaCungCap { get; set; }
            public string TruckingCost { get; set; }
            public string FreeDetention { get; set; }
            public string DetentionCost { get; set; }
            public string MaximumDentionCost { get; set; }
            public string HandlingCost { get; set; }
            public string CustomsSuperviseCost { get; set; }
            public string CustomsSuperviseCost_RedCD { get; set; }
            public string LoadingUnloadingCost { get; set; }
            public string Remark { get; set; }
            public string KhachHang { get; set; }
            public string GiaBan { get; set; }
            public string GiaDeXuat { get; set; }
        }
        /// <summary>
        /// Option lists returned by LoadThongTinKhac, each in the order its table was returned by
        /// the procedure.
        /// </summary>
        public class ThongTinKhac
        {
            public List<string> EquipmentType { get; set; }
            public List<string> TaiTrong { get; set; }
            public List<string> TheTich { get; set; }
            public List<string> DonViVanTai { get; set; }
        }

        #endregion
        /// <summary>
        /// One SIUD instance shared by all six static web methods.
        /// </summary>
        static SIUD siud = new SIUD();
        /// <summary>
        /// Request body of LoadTraCuu. The four route fields identify the route, and KhachHang
        /// controls the customer filter. EquipmentType, TaiTrong, TheTich and DonViVanTai are
        /// optional exact-match filters, where null or "" means no filter.
        /// </summary>
        public class TraCuuParamter
        {
            public string OriginCity { get; set; }
            public string Origin { get; set; }
            public string DestinationCity { get; set; }
            public string Destination { get; set; }
            public string KhachHang { get; set; }
            public string EquipmentType { get; set; }
            public string TaiTrong { get; set; }
            public string TheTich { get; set; }
            public string DonViVanTai { get; set; }
        }
    }
}

/*
 * Serves a page and five JSON web methods that list, fetch, insert, update and delete records
 * through the stored procedure Web_S_Truck_GiaMua. Page_Load and each web method allow only a
 * session WebUID that is one of four listed ids. The web methods call KiemTraQuyen themselves
 * because a web method call does not run Page_Load. Each method fills a cs.Pr through
 * TruckGiaMuaParameter with 29 positional values, led by a mode code, and runs it with the shared
 * siud. Records travel to and from the browser as CGiaMua objects whose fields are all strings.
 */
using MimeTypes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.Web.Security;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace IXROLIX.Truck
{
    public partial class GiaMua : System.Web.UI.Page
    {
        /// <summary>
        /// This list is static because the static web methods read it through KiemTraQuyen.
        /// Matching is exact and case-sensitive, so only the strings 1, 8, 20 and 94 pass.
        /// </summary>
        static List<string> listtruckGiaMuaBan = new List<string> { "1", "8", "20", "94" };
        /// <summary>
        /// This field is static and shared by every request; the web methods use their own local
        /// userid instead.
        /// </summary>
        private static string userid = "";
        private static cs.SIUD siud = new cs.SIUD();
        /// <summary>
        /// Every web method shadows pr with a new local, and LoadGiaMua also shadows ds.
        /// </summary>
        private static cs.Pr pr = new cs.Pr();
        private static System.Data.DataSet ds = new System.Data.DataSet();

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing WebUID gives null, which matches no list entry, so the page redirects.
            userid = (string)Session["WebUID"];

            if (!listtruckGiaMuaBan.Any(x => x == userid))
            {
                Response.Redirect("../Default.aspx");
            }
        }

        /// <summary>
        /// Reads the session through HttpContext.Current because a static method has no
        /// Page.Session. It returns the user id when that id is listed and null otherwise, and
        /// callers treat null as no permission. A missing or non-string WebUID becomes null through
        /// as, and Contains(null) is false.
        /// </summary>
        private static string KiemTraQuyen()
        {
            string uid = HttpContext.Current.Session["WebUID"] as string;
            return listtruckGiaMuaBan.Contains(uid) ? uid : null;
        }

        /// <summary>
        /// Carries one record as JSON in both directions. Property names match the result columns
        /// that LoadGiaMua reads. On writes, the audit fields from the client are never sent, and
        /// Id is sent only on update.
        /// </summary>
        public class CGiaMua
        {
            public string Id { get; set; }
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
            public string NguoiTao { get; set; }
            public string NgayTao { get; set; }
            public string NguoiSua { get; set; }
            public string NgaySua { get; set; }
        }

        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<CGiaMua> LoadGiaMua(cs.HamDungChung.ajaxGet ajaxGet)
        {
            if (KiemTraQuyen() == null) return new List<CGiaMua>();
            string idgiamua = ajaxGet.get;
            // An empty get keeps mode 0 with an empty id, while any other value, such as 15, gives
            // mode 4 with id 15. A null get is not equal to the empty string, so it also takes
            // mode 4, with a null id.
            string sua = "0";
            if (ajaxGet.get != "")
            {
                sua = "4";
            }
            List<CGiaMua> model = new List<CGiaMua>();
            cs.Pr pr = new cs.Pr();
            // A read sets only the mode and the id; every later value is an empty string,
            // including the last slot, where writes put the user id.
            pr.TruckGiaMuaParameter(sua, idgiamua, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            System.Data.DataSet ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_Truck_GiaMua", "swp", pr.pname, pr.pvalue);
            // Only the first result table is read. Each column is looked up by name, so a column
            // missing from the result throws, and a database null becomes an empty string through
            // ToString.
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    model.Add(new CGiaMua
                    {
                        Id = ds.Tables[0].Rows[i]["Id"].ToString(),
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
        public static string ThemGiaMua(List<CGiaMua> dataInput)
        {
            // Returns an empty string when permission fails and ok otherwise; the outcome of the
            // database calls is never inspected.
            string userid = KiemTraQuyen();
            if (userid == null) return "";
            cs.Pr pr = new cs.Pr();
            // An empty list writes nothing and still returns ok.
            if (dataInput.Count > 0)
            {
                foreach (var result in dataInput)
                {
                    // Uses mode 1 with an empty id and does not send the client's Id or audit
                    // fields. The permitted session id fills the last slot.
                    pr.TruckGiaMuaParameter("1", "", result.Tuyen, result.Sub, result.Mode, result.ServiceType, result.Origin, result.OriginCity, result.Destination, result.DestinationCity, result.ServiceGroup, result.EquipmentType, result.LeadTime, result.TheTich, result.TaiTrong, result.KichThuoc_Dai, result.KichThuoc_Rong, result.KichThuoc_Cao, result.MaNhaCungCap, result.TruckingCost, result.FreeDetention, result.DetentionCost, result.MaximumDentionCost, result.HandlingCost, result.CustomsSuperviseCost, result.CustomsSuperviseCost_RedCD, result.LoadingUnloadingCost, result.Remark, userid);
                    // Each row is its own database call, so an exception on one row ends the loop
                    // after the earlier rows have already been sent.
                    siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_Truck_GiaMua", "swp", pr.pname, pr.pvalue);
                }
            }
            return "ok";
        }

        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string SuaGiaMua(List<CGiaMua> dataInput)
        {
            string userid = KiemTraQuyen();
            if (userid == null) return "";
            cs.Pr pr = new cs.Pr();
            // Uses mode 2 for a single record, taking only dataInput[0] and its Id. Further
            // entries are ignored, and an empty list throws ArgumentOutOfRangeException.
            pr.TruckGiaMuaParameter("2", dataInput[0].Id, dataInput[0].Tuyen, dataInput[0].Sub, dataInput[0].Mode, dataInput[0].ServiceType, dataInput[0].Origin, dataInput[0].OriginCity, dataInput[0].Destination, dataInput[0].DestinationCity, dataInput[0].ServiceGroup, dataInput[0].EquipmentType, dataInput[0].LeadTime, dataInput[0].TheTich, dataInput[0].TaiTrong, dataInput[0].KichThuoc_Dai, dataInput[0].KichThuoc_Rong, dataInput[0].KichThuoc_Cao, dataInput[0].MaNhaCungCap, dataInput[0].TruckingCost, dataInput[0].FreeDetention, dataInput[0].DetentionCost, dataInput[0].MaximumDentionCost, dataInput[0].HandlingCost, dataInput[0].CustomsSuperviseCost, dataInput[0].CustomsSuperviseCost_RedCD, dataInput[0].LoadingUnloadingCost, dataInput[0].Remark, userid);
            siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_Truck_GiaMua", "swp", pr.pname, pr.pvalue);
            return "ok";
        }

        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string XoaGiaMua(cs.HamDungChung.ajaxGet ajaxGet)
        {
            string userid = KiemTraQuyen();
            if (userid == null) return "";
            cs.Pr pr = new cs.Pr();
            // Uses mode 3 with the id from get and the session id in the last slot, leaving every
            // other value empty. It returns ok without checking the outcome.
            pr.TruckGiaMuaParameter("3", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", userid);
            siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_Truck_GiaMua", "swp", pr.pname, pr.pvalue);
            return "ok";
        }
    }
}

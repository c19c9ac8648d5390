/*
 * Maintains route records through three JSON page methods, each calling the stored procedure
 * Web_S_Truck_Tuyen with a mode code in the first parameter. LoadTuyen reads rows, ThemSuaTuyen
 * sends mode "1" or "2" depending on the record's Id, and XoaTuyen sends mode "3" for one Id. Only
 * sessions whose WUGroup is "1" are served: Page_Load redirects others, and each method returns an
 * empty result for them. Writes send the session's WebUID as the last parameter.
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

namespace IXROLIX.Truck
{
    public class Tuyen : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // WUGroup is compared as a string, so a missing group is null, is not "1" and leads to
            // the redirect.
            string WUGroup = (string)Session["WUGroup"];

            userid = (string)Session["WebUID"];
            if (WUGroup != "1")
            {
                Response.Redirect("../Default.aspx");
            }
        }
        #region WebService

        /// <summary>
        /// An ajaxGet.get of "0" sends mode "0". Any other value sends mode "4" with that value in
        /// the Id slot, so get "12" sends ("4", "12", ...). Rows are mapped column by column into
        /// CTuyen, with NULLs as empty strings.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<CTuyen> LoadTuyen(ajaxGet ajaxGet)
        {
            List<CTuyen> lst = new List<CTuyen>();
            if ((string)HttpContext.Current.Session["WUGroup"] != "1") return lst;
            Pr pr = new Pr();
            string id = "0";
            if (ajaxGet.get != "0")
            {
                id = "4";
            }
            pr.TruckTuyenParameter(id, ajaxGet.get, "", "", "", "", "", "", "");
            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_Truck_Tuyen", "swp", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    lst.Add(new CTuyen()
                    {
                        Id = ds.Tables[0].Rows[i]["Id"].ToString(),
                        Tuyen = ds.Tables[0].Rows[i]["Tuyen"].ToString(),
                        Origin = ds.Tables[0].Rows[i]["Origin"].ToString(),
                        OriginCity = ds.Tables[0].Rows[i]["OriginCity"].ToString(),
                        Destination = ds.Tables[0].Rows[i]["Destination"].ToString(),
                        DestinationCity = ds.Tables[0].Rows[i]["DestinationCity"].ToString(),
                        GhiChu = ds.Tables[0].Rows[i]["GhiChu"].ToString(),
                        NguoiTao = ds.Tables[0].Rows[i]["NguoiTao"].ToString(),
                        NgayTao = ds.Tables[0].Rows[i]["NgayTao"].ToString(),
                        NguoiSua = ds.Tables[0].Rows[i]["NguoiSua"].ToString(),
                        NgaySua = ds.Tables[0].Rows[i]["NgaySua"].ToString()
                    });
                }
            }
            return lst;
        }
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string ThemSuaTuyen(CTuyen cTuyen)
        {
            // Refusal returns "" while success returns "ok", so the client can tell the two apart.
            if ((string)HttpContext.Current.Session["WUGroup"] != "1") return "";
            // Calling ToString() on the session value requires WebUID to be set; a missing value
            // throws NullReferenceException.
            string userid = HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr();
            string id = "1";
            // An Id of "" or "0" sends mode "1"; any other value, null included, sends mode "2"
            // with that Id. So Id "0" gives mode "1" and Id "7" gives mode "2".
            if (cTuyen.Id != "" && cTuyen.Id != "0")
            {
                id = "2";
            }
            pr.TruckTuyenParameter(id, cTuyen.Id, cTuyen.Tuyen, cTuyen.Origin, cTuyen.OriginCity, cTuyen.Destination, cTuyen.DestinationCity, cTuyen.GhiChu, userid);
            // UpdateSIUD's result is not inspected, so "ok" is returned whenever the call
            // completes without throwing.
            siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_S_Truck_Tuyen", "swp", pr.pname, pr.pvalue);
            return "ok";
        }
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string XoaTuyen(ajaxGet ajaxGet)
        {
            if ((string)HttpContext.Current.Session["WUGroup"] != "1") return "";
            string userid = HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr();
            // Mode "3" goes with the Id from get and the user ID last. The method returns "" both
            // when refused and after the update.
            pr.TruckTuyenParameter("3", ajaxGet.get, "", "", "", "", "", "", userid);
            siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_S_Truck_Tuyen", "swp", pr.pname, pr.pvalue);
            return "";
        }
        #endregion
        private static string userid = "";
        static SIUD siud = new SIUD();
        /// <summary>
        /// Route record exchanged with the client in both directions. LoadTuyen fills every field.
        /// ThemSuaTuyen reads all of them except NguoiTao, NgayTao, NguoiSua and NgaySua, taking
        /// the user from the session instead.
        /// </summary>
        public class CTuyen
        {
            public string Id { get; set; }
            public string Tuyen { get; set; }
            public string Origin { get; set; }
            public string OriginCity { get; set; }
            public string Destination { get; set; }
            public string DestinationCity { get; set; }
            public string GhiChu { get; set; }
            public string NguoiTao { get; set; }
            public string NgayTao { get; set; }
            public string NguoiSua { get; set; }
            public string NgaySua { get; set; }
        }
    }
}

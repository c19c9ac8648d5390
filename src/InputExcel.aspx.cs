/*
 * Ties an MAWB from the query string to the session so that later page-method calls can act on it
 * without sending it again. Page_Load stores it under InputExcelMAWB, and returnPantoswMawb and
 * updatePantoswMawb read that key. If the page was not first loaded with a MAWB parameter, those
 * methods pass null to HamDungChung. inputDraberex instead takes all its data from the request
 * body.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using IXROLIX.cs;

namespace IXROLIX
{
    public partial class InputExcel : System.Web.UI.Page
    {
        private static SIUD siud = new SIUD();
        protected void Page_Load(object sender, EventArgs e)
        {
            string userid = (string)Session["WebUID"];
            string mawb = Request.QueryString["MAWB"];
            // Overwritten on every page load, so with two tabs of one session open on different
            // MAWBs, the last one loaded applies to both.
            Session["InputExcelMAWB"] = mawb;
        }

        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string inputDraberex(HamDungChung.dataInputDraberex dataInputDraberex)
        {
            string restream = "";
            restream = HamDungChung.inputDraberex(dataInputDraberex);
            return restream;
        }

        [System.Web.Services.WebMethod(EnableSession = true)]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<HamDungChung.dataInputDraberex> returnPantoswMawb(HamDungChung.ajaxGet ajaxGet)
        {
            List<HamDungChung.dataInputDraberex> restream = new List<HamDungChung.dataInputDraberex>();
            restream = HamDungChung.returnPantoswMawb((string)HttpContext.Current.Session["InputExcelMAWB"]);
            return restream;
        }

        [System.Web.Services.WebMethod(EnableSession = true)]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string updatePantoswMawb(HamDungChung.ajaxGet ajaxGet)
        {
            string restream = "";
            restream = HamDungChung.updatePantoswMawb((string)HttpContext.Current.Session["InputExcelMAWB"]);
            return restream;
        }
    }
}

/*
 * Captures the MAWB query value into session and exposes three JSON page methods that hand their
 * work to HamDungChung. Page_Load stores the MAWB query value under the session key
 * InputExcel2_MAWB. returnKweswMawb and updateKweswMawb read that key, so they depend on the page
 * having loaded earlier in the same session. They ignore their ajaxGet argument and use only the
 * session value, while inputKwes passes its posted data straight through.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;
using IXROLIX.cs;

namespace IXROLIX
{
    public class InputExcel2 : System.Web.UI.Page
    {
        private static IXROLIX.cs.SIUD siud = new IXROLIX.cs.SIUD();
        private static IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();

        private static string userid = "";
        private static string mawb = "";

        /// <summary>
        /// Runs on each page request; if the MAWB parameter is absent, null is stored in session
        /// and later handed on by the page methods.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            userid = (string)Session["WebUID"];
            mawb = Request.QueryString["MAWB"];
            Session["InputExcel2_MAWB"] = Request.QueryString["MAWB"];
        }

        /// <summary>
        /// Session access is not enabled here, unlike the other two methods, so this method works
        /// only with the posted data.
        /// </summary>
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethodAttribute(
        ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string inputKwes(HamDungChung.dataInputKwes dataInputKwes)
        {
            string result = "";
            result = HamDungChung.inputKwes(dataInputKwes);
            return result;
        }

        [System.Web.Services.WebMethod(EnableSession = true)]
        [System.Web.Script.Services.ScriptMethodAttribute(
        ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<HamDungChung.dataInputKwes> returnKweswMawb(HamDungChung.ajaxGet ajaxGet)
        {
            List<HamDungChung.dataInputKwes> result = new List<HamDungChung.dataInputKwes>();
            result = HamDungChung.returnKweswMawb((string)HttpContext.Current.Session["InputExcel2_MAWB"]);
            return result;
        }

        [System.Web.Services.WebMethod(EnableSession = true)]
        [System.Web.Script.Services.ScriptMethodAttribute(
        ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string updateKweswMawb(HamDungChung.ajaxGet ajaxGet)
        {
            string result = "";
            result = HamDungChung.updateKweswMawb((string)HttpContext.Current.Session["InputExcel2_MAWB"]);
            return result;
        }
    }
}

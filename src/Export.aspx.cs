/*
 * Returns the list built by HamDungChung.reExport as JSON to page script. The request argument is
 * not used, and no session or group check happens here, so the result depends only on that shared
 * helper.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Web.Services;
using IXROLIX.cs;
using System.Web.Security;


namespace IXROLIX
{
    public partial class Export : System.Web.UI.Page
    {
        private static SIUD siud = new SIUD();
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<HamDungChung.export> reExport(HamDungChung.ajaxGet ajaxGet)
        {
            List<HamDungChung.export> ListExport = new List<HamDungChung.export>();
            ListExport = HamDungChung.reExport();
            return ListExport;
        }
    }
}

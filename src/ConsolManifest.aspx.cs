/*
 * Shows a Report.XtraReportCM document in the viewer, limited to rows whose MAWB equals the MAWB
 * query value.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


namespace IXROLIX
{
    public partial class ConsolManifest : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string mawb = Request.QueryString["MAWB"];

            Report.XtraReportCM a = new Report.XtraReportCM();
            ASPxDocumentViewer1.Report = a;
            ASPxDocumentViewer1.Report.FilterString = null;
            // A missing value becomes empty, and each single quote is doubled so the value stays
            // one quoted literal, for example O'B becomes 'O''B'.
            ASPxDocumentViewer1.Report.FilterString = "[MAWB] = '" + (mawb ?? string.Empty).Replace("'", "''") + "'";
            a.CreateDocument();
            ASPxDocumentViewer1.Report = a;
        }
    }
}

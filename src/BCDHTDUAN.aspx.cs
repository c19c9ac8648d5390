/*
 * Guards a report page so that a request whose session has no WebUID value, or an empty one, is
 * redirected to DangNhap.aspx before anything renders.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using IXROLIX.cs;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;


namespace IXROLIX
{
    public partial class BCDHTDUAN : System.Web.UI.Page
    {
        public void Page_Load(object sender, EventArgs e)
        {
            // Convert.ToString turns a missing session entry into an empty string, so a missing
            // WebUID and an empty one both redirect.
            if (string.IsNullOrEmpty(Convert.ToString(Session["WebUID"])))
            {
                Response.Redirect("DangNhap.aspx");
            }
        }
    }
}

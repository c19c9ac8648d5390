/*
 * Redirects a request whose session has no WebUID to DangNhap.aspx. The filter button handler is
 * empty, so a click posts back with no server-side result.
 */
using System;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Data;
using IXROLIX.cs;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;

namespace IXROLIX
{
    public partial class ThongKeAWBNoSO : System.Web.UI.Page
    {
        SIUD siud = new SIUD();
        Pr pr = new Pr();
        DataSet ds = new DataSet();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Convert.ToString turns a missing entry into an empty string, and IsNullOrEmpty then
            // catches both cases.
            if (string.IsNullOrEmpty(Convert.ToString(Session["WebUID"])))
            {
                Response.Redirect("DangNhap.aspx");
            }
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
        }
    }
}

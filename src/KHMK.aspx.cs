/*
 * Redirects a request whose session has no WebUID to DangNhap.aspx. The download button handler is
 * empty, so a click only causes a postback.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using IXROLIX.cs;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;

namespace IXROLIX
{
    public partial class KHMK : System.Web.UI.Page
    {
        SIUD siud = new SIUD();
        Pr pr = new Pr();
        DataSet ds = new DataSet();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Convert.ToString maps a missing session value to an empty string, so both a missing
            // and an empty WebUID redirect.
            if (Convert.ToString(Session["WebUID"]) == "")
            {
                Response.Redirect("DangNhap.aspx");
            }
        }

        protected void btnDownloadKeHoachKH_Click(object sender, EventArgs e)
        {
        }
    }
}

/*
 * Redirects any request that has no Date query-string key to DangNhap.aspx. A request that carries
 * the key, even with an empty value, passes through, and no further page logic runs.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using IXROLIX.cs;

namespace IXROLIX
{
    public partial class BCONTO : System.Web.UI.Page
    {
        SIUD siud = new SIUD();
        Pr pr = new Pr();
        string WUGroup = "";
        string sqlstring = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["Date"] == null)
            {
                Response.Redirect("DangNhap.aspx");
            }
        }
    }
}

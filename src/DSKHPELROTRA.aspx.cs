/*
 * Copies the WebUID, WebGanh and WUGroup session values into fields when WebUID is non-empty. An
 * empty or missing WebUID leaves all three fields as empty strings.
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
    public partial class DSKHPELROTRA : System.Web.UI.Page
    {
        string WEBUID = "";
        string WUGROUP = "";
        string WEBGANH = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Convert.ToString maps a missing entry to an empty string, so a null and an empty
            // WebUID both take this branch.
            if (Convert.ToString(Session["WebUID"]) == "")
            {

            }
            else
            {
                WEBUID = Session["WebUID"].ToString();
                WEBGANH = Convert.ToString(Session["WebGanh"]);
                // Unlike the WebGanh read, a missing WUGroup here throws NullReferenceException.
                WUGROUP = Session["WUGroup"].ToString();
            }
        }
    }
}

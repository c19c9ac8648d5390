/*
 * Lets the page load only for sessions whose WebUID is one of four listed ids. Any other id, or a
 * missing one, is redirected to Default.aspx.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXROLIX.Truck
{
    public partial class GiaBan : System.Web.UI.Page
    {
        List<string> listtruckGiaMuaBan = new List<string> { "1", "8", "20", "94" };
        /// <summary>
        /// This field is static, so one value is shared by every request and user.
        /// </summary>
        private static string userid = "";
        private static cs.SIUD siud = new cs.SIUD();
        private static cs.Pr pr = new cs.Pr();
        private static System.Data.DataSet ds = new System.Data.DataSet();

        protected void Page_Load(object sender, EventArgs e)
        {
            userid = (string)Session["WebUID"];
            if (!listtruckGiaMuaBan.Any(x => x == userid))
            {
                Response.Redirect("../Default.aspx");
            }
        }
    }
}

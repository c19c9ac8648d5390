/*
 * Runs the Web_S_UpdateFWD stored procedure on the CARGO connection with a fixed "0" and the two
 * posted values, and returns "ok" on success or "lỗi" when any step throws.
 */
using System;
using System.Data ;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using IXROLIX.cs;

namespace IXROLIX
{
    public partial class UpdateFWD : System.Web.UI.Page
    {
        private static SIUD siud = new SIUD();

        protected void Page_Load(object sender, EventArgs e)
        {

        }
        [System.Web.Services.WebMethod]
        public static string UpdateFWDByHawb(IXROLIX.cs.HamDungChung.ajaxGet2 ajaxGet2)
        {
            string result = ""; 
            // Every exception is swallowed, so the caller sees only the status string, not the
            // cause.
            try
            {
                Pr pr = new Pr();
                pr.UpdateFWDParameter("0", ajaxGet2.get1, ajaxGet2.get2);
                siud.UpdateSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_UpdateFWD", "swp", pr.pname, pr.pvalue);
                result = "ok";
            }
            catch
            {
                result = "lỗi";
            }
            return result;
        }
    }
}

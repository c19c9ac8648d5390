/*
 * Code-behind for a page whose load handler is empty, so this handler does no server-side work
 * when the page loads.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Script.Serialization;

namespace IXROLIX
{
    public partial class KhoVsip1 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}

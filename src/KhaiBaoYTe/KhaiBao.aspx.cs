/*
 * Code-behind for a page with an empty load handler, so it adds no server-side behavior.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace IXROLIX.KhaiBaoYTe
{
    public partial class KhaiBao : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}

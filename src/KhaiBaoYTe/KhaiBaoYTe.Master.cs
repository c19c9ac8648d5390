/*
 * Master page code-behind with an empty load handler; its placeholders and form come from the
 * designer file.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace IXROLIX.KhaiBaoYTe
{
    public partial class KhaiBaoYTe : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}

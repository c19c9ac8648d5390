/*
 * Page class with an empty load handler, so a request runs no page-specific code here.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace IXROLIX
{
    public partial class KiemSoatHangSoiChieu : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}

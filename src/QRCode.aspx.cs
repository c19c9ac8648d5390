/*
 * ASP.NET Web Forms page class whose load handler runs on every request but does nothing.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using IXROLIX.cs;
using System.Web.UI.HtmlControls;

namespace IXROLIX
{
    public partial class QRCode : System.Web.UI.Page
    {
        /// <summary>
        /// Empty body, so page load adds no server-side work.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}

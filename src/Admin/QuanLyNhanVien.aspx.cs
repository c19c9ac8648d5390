/*
 * Defines an ASP.NET Web Forms page whose load handler does nothing.
 */
using System;
using System.Web.UI;

namespace IXROLIX.Admin
{
    public class QuanLyNhanVien : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}

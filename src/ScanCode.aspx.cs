/*
 * Page class with an empty load handler and no other server-side code.
 */
using System;
using System.Web.UI;
namespace IXROLIX
{
    public partial class ScanCode : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}

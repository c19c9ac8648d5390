/*
 * Logs the user out on load: it sends a logout message with the user's full name to the "admin"
 * chat, ends the session and the forms sign-in, then returns to the login page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using IXROLIX.cs;

namespace IXROLIX
{
    public partial class Thoat : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Sent before the session is cleared, because the full name is read from the session
            // and would be null afterwards.
            FireMessenger.Send((string)Session["WUFullName"],"Đã đăng xuất khỏi hệ thống", FireMessenger.ChatId("admin"));
            HttpContext.Current.Session.Clear();
            HttpContext.Current.Session.Abandon();
            HttpContext.Current.User = null;
            System.Web.Security.FormsAuthentication.SignOut();
            Response.Redirect("DangNhap.aspx?Redirect=Thoat");
        }
    }
}

/*
 * Shows the requesting client's address in a label on page load, using the first comma-separated
 * entry of the X-Forwarded-For header when it is present and the connection's REMOTE_ADDR
 * otherwise.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Script.Serialization;
using OfficeOpenXml;
using System.Net.Sockets;
using IXROLIX.cs;

namespace IXROLIX
{
    public partial class IP : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Label1.Text = GetIP();
        }
        public static string GetIP()
        {
            string ip = HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
            // A header of "a, b" yields "a"; entries are neither trimmed nor validated.
            if (string.IsNullOrEmpty(ip))
                ip = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
            else
                ip = ip.Split(',')[0];
            return ip;
        }
    }
}

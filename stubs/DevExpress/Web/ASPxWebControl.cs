// Stand-in for DevExpress (which can't be had here): holds only what the project uses.
using System.Web;
using System.Web.UI.WebControls;

namespace DevExpress.Web
{
    /// <summary>Base of the stand-in web controls: a plain WebControl.</summary>
    public abstract class ASPxWebControl : WebControl
    {
        protected ASPxWebControl() : base(System.Web.UI.HtmlTextWriterTag.Div) { }

        protected ASPxWebControl(System.Web.UI.HtmlTextWriterTag tag) : base(tag) { }

        /// <summary>
        /// Sends the browser to url ("~/" is resolved against the application). The stand-in's
        /// callbacks are ordinary postbacks, so this is a plain redirect that ends the request.
        /// </summary>
        public static void RedirectOnCallback(string url)
        {
            HttpContext context = HttpContext.Current;
            if (context == null) return;
            if (url != null && url.StartsWith("~/"))
            {
                int query = url.IndexOf('?');
                string path = query < 0 ? url : url.Substring(0, query);
                url = VirtualPathUtility.ToAbsolute(path) + (query < 0 ? string.Empty : url.Substring(query));
            }
            context.Response.Redirect(url, true);
        }
    }
}

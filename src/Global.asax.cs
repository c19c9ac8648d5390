/*
 * Declares the ASP.NET application class with handlers for application start, end and error and
 * for session start and end. Every handler is empty, so none of these events runs code here.
 */
using System;
using System.Web;
using System.Web.SessionState;

namespace IXROLIX
{
    public class Global : System.Web.HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {

        }

        protected void Application_End(object sender, EventArgs e)
        {

        }

        protected void Application_Error(object sender, EventArgs e)
        {

        }

        protected void Session_Start(object sender, EventArgs e)
        {

        }

        protected void Session_End(object sender, EventArgs e)
        {

        }
    }

}

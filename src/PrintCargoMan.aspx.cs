/*
 * Code-behind page whose load handler is empty, so output comes only from its markup.
 */
using System;
namespace IXROLIX
{
    public partial class testPrint : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        { 
           
        
        }
    }
}

/*
 * Code-behind for a user control built on DevExpress master/detail grids. When the detail grid
 * selects its data, the master row key is stored in Session["CTMAWB"]. Custom buttons on the
 * master grid redirect during a callback to an edit or print page, passing the clicked row's key.
 * A "No." column shows 1-based row numbers, and two helpers register client startup scripts.
 */
using DevExpress.Web;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace IXROLIX.Control
{
    public partial class KHVC : System.Web.UI.UserControl
    {
        object getmawb;

        public void GenScriptPageLoad(System.Web.UI.Control c, String js)
        {
             // Wraps the script in a jQuery ready handler, so jQuery must already be on the page.
             String xscript = "$(document).ready(function(){ " + js + " });";
             // A new Guid key on every call means repeated registrations never replace each other.
             ScriptManager.RegisterStartupScript(c, c.GetType(), System.Guid.NewGuid().ToString(), xscript, true);
        }

        public void GenScript(System.Web.UI.Control c, String js)
        {           
            ScriptManager.RegisterStartupScript(c, c.GetType(), System.Guid.NewGuid().ToString(), js, true);
        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void ASPxGridView2_BeforePerformDataSelect(object sender, EventArgs e)
        {
            // The cast assumes the master grid's key value is a string.
            Session["CTMAWB"] = (string)(sender as ASPxGridView).GetMasterRowKeyValue();
            string MAWB = (string)Session["CTMAWB"];
        }

        protected void ASPxGridView2_CustomUnboundColumnData(object sender, DevExpress.Web.ASPxGridViewColumnDataEventArgs e)
        {
            
        }

        protected void ASPxGridView1_BeforePerformDataSelect(object sender, EventArgs e)
        {
        }

        protected void grid1_CustomButtonCallback(object sender, ASPxGridViewCustomButtonCallbackEventArgs e)
        {
            // Holds the key of the clicked row, which is appended unencoded to the redirect URL.
            getmawb = ASPxGridView1.GetRowValues(e.VisibleIndex, new string[] { ASPxGridView1.KeyFieldName });
            if (e.ButtonID == "BtnEdit")
            {
                // open page edit it
                ASPxWebControl.RedirectOnCallback("~/NhapDaiLy.aspx?MAWB=" + getmawb);
            }
            if (e.ButtonID == "BtnPrint")
            {
                ASPxWebControl.RedirectOnCallback("~/ConsolManifest.aspx?MAWB=" + getmawb);
            }
        }

        protected void ASPxGridView2_CustomColumnDisplayText(object sender, ASPxGridViewColumnDisplayTextEventArgs e)
        {
            if (e.Column.Caption == "No.")
            {
                // Visible index 0 is shown as "1", so the numbering follows the displayed order.
                e.DisplayText = (e.VisibleRowIndex + 1).ToString();
            }
        }
    }
}

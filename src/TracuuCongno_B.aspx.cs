/*
 * Shows a forwarder's cargo totals and shipment grids, and serves two JSON page methods. On each
 * request Page_Load reads the forwarder name and user group from session, sends users in groups
 * "24" and "10" to Default.aspx, and on the first request shows or hides menu anchors by group. It
 * then maps the forwarder name to another code where listed and uses that value twice: as the
 * stored procedure's @fwd argument to fill the total labels, and as the FWD filter on all seven
 * grids. Grid button callbacks redirect to other pages using the clicked row's mawb value.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using DevExpress.Web;

namespace IXROLIX
{
    public class QuanLyKHVC : System.Web.UI.Page
    {
        /// <summary>
        /// Read from configuration for each page instance, using the key held in
        /// cs.HamDungChung._connectionStringCARGO.
        /// </summary>
        string strConnString = System.Configuration.ConfigurationManager.ConnectionStrings[cs.HamDungChung._connectionStringCARGO].ConnectionString;
        /// <summary>
        /// Static, so one instance is shared by every instance of this page in the application
        /// domain.
        /// </summary>
        private static cs.SIUD siud = new cs.SIUD();
        /// <summary>
        /// Set by grid1_CustomButtonCallback and appended to the redirect URL there.
        /// </summary>
        private object getmawb;
        protected HtmlAnchor iDSDNN;
        protected HtmlAnchor iInvoice;
        protected HtmlAnchor iTVDNN;
        protected HtmlAnchor iNDL;
        protected HtmlAnchor iTVHX;
        protected HtmlAnchor iNGTK;
        protected HtmlAnchor iInputEcel;
        protected HtmlAnchor xemcanDim;
        protected ASPxLabel ASPxLabelPcs;
        protected ASPxLabel ASPxLabelSkid;
        protected ASPxLabel ASPxLabelMAWBsk;
        protected ASPxLabel ASPxLabelkt;
        protected ASPxLabel ASPxLabelexpYpcs;
        protected ASPxLabel ASPxLabelexppcs;
        protected ASPxLabel ASPxLabelSKY;
        protected ASPxLabel ASPxLabelSK;
        protected ASPxLabel ASPxLabelKgs;
        protected ASPxLabel ASPxLabelCarton;
        protected ASPxLabel ASPxLabelMAWBtl;
        protected ASPxLabel ASPxLabel2;
        protected ASPxLabel ASPxLabelexpYkgs;
        protected ASPxLabel ASPxLabelexpkgs;
        protected ASPxLabel ASPxLabelTLY;
        protected ASPxLabel ASPxLabelTL;
        protected ASPxGridView ASPxGridView6;
        protected SqlDataSource SqlDataSourceHangChuaTaoPhieuCan;
        protected ASPxGridView ASPxGridView21;
        protected SqlDataSource SqlDataSourceHangDaTaoPhieuCan;
        protected ASPxGridView ASPxGridView31;
        protected SqlDataSource SqlDataSourceHangDaDuyetPhieuCan;
        protected ASPxGridView ASPxGridView41;
        protected SqlDataSource SqlDataSourceHangDaGhepXe;
        protected ASPxGridView ASPxGridView51;
        protected SqlDataSource SqlDataSourceHangDaChayTrenDuong;
        protected ASPxGridView ASPxGridView7;
        protected SqlDataSource SqlDataSourceHangDaDenSanBay;
        protected ASPxGridView ASPxGridView5;
        protected SqlDataSource SqlDataSourceHangDaGiaoXong;

        protected void Page_Load(object sender, EventArgs e)
        {
            // If the session keys are missing, both values are null, no group check matches, and
            // the name passed on is null.
            string strDaiLy = (string)Session["WUGroupName"];
            string wug = (string)Session["WUGroup"];
            // Response.Redirect with only a URL ends the response, so these groups never reach the
            // code below.
            if (wug == "24")
            {
                Response.Redirect("~/Default.aspx");
            }
            if (wug == "10")
            {
                Response.Redirect("~/Default.aspx");
            }

            // Runs only on the first request, not on postbacks.
            if (!IsPostBack)
            {
                // Group "28" takes the else branch as well as the block below, so it loses the
                // invoice, Excel import and two further anchors.
                if (wug == "10" || wug == "1")
                {
                    iNDL.Visible = false;
                    iNGTK.Visible = false;
                    iTVDNN.Visible = false;
                    iDSDNN.InnerText = "Invoice List";
                    iTVHX.InnerText = "Export Query";
                }
                else
                {
                    iInvoice.Visible = false;
                    iInputEcel.Visible = false;
                }
                if (wug == "28")
                {
                    iNDL.Visible = false;
                    iNGTK.Visible = false;
                }

            }

            try
            {
                SqlConnection conn = new SqlConnection(strConnString);
                SqlCommand command = new SqlCommand("WebTongCanKienTTHX_FWD", conn);
                command.CommandType = CommandType.StoredProcedure;

                // Maps the session name to the code used both by the stored procedure and by the
                // grid filters. For example, "UNI" becomes "ULI" and "ENL" becomes "SF.ENL"; names
                // not listed pass through unchanged.
                if (strDaiLy == "SF.MTL")
                {
                    strDaiLy = "SF";
                }
                if (strDaiLy == "ENL")
                {
                    strDaiLy = "SF.ENL";
                }
                if (strDaiLy == "UNI")
                {
                    strDaiLy = "ULI";
                }
                if (strDaiLy == "KN.LG")
                {
                    strDaiLy = "KN.LG";
                }
                if (strDaiLy == "KUN")
                {
                    strDaiLy = "KUN";
                }
                command.Parameters.AddWithValue("@fwd", strDaiLy);

                conn.Open();
                SqlDataReader reader = command.ExecuteReader();
                // Only the first row is read, and ordinals 11 and 12 are skipped. With no rows the
                // labels keep their markup text.
                if (reader.HasRows)
                {
                    reader.Read();

                    ASPxLabelPcs.Text = reader[0].ToString();
                    ASPxLabelKgs.Text = reader[1].ToString();
                    ASPxLabelSkid.Text = reader[2].ToString();
                    ASPxLabelCarton.Text = reader[3].ToString();
                    ASPxLabelkt.Text = reader[4].ToString();
                    ASPxLabelexppcs.Text = reader[5].ToString();
                    ASPxLabelexpkgs.Text = reader[6].ToString();
                    ASPxLabelMAWBsk.Text = reader[7].ToString();
                    ASPxLabelMAWBtl.Text = reader[8].ToString();
                    ASPxLabelexpYpcs.Text = reader[9].ToString();
                    ASPxLabelexpYkgs.Text = reader[10].ToString();
                    ASPxLabelSK.Text = reader[13].ToString();
                    ASPxLabelTL.Text = reader[14].ToString();
                    ASPxLabelSKY.Text = reader[15].ToString();
                    ASPxLabelTLY.Text = reader[16].ToString();
                }
                conn.Close();
            }
            catch (SqlException ex)
            {
                Console.WriteLine("SQL Error" + ex.Message.ToString());
            }
            
            // Runs on every request, postbacks included. Each grid is filtered on its FWD column
            // by the mapped name, so for "UNI" every grid shows only rows whose FWD matches "ULI".
            ASPxGridView6.AutoFilterByColumn(ASPxGridView6.Columns["FWD"], strDaiLy); 
            ASPxGridView5.AutoFilterByColumn(ASPxGridView5.Columns["FWD"], strDaiLy); 
            ASPxGridView7.AutoFilterByColumn(ASPxGridView7.Columns["FWD"], strDaiLy); 
            ASPxGridView21.AutoFilterByColumn(ASPxGridView21.Columns["FWD"], strDaiLy); 
            ASPxGridView31.AutoFilterByColumn(ASPxGridView31.Columns["FWD"], strDaiLy); 
            ASPxGridView41.AutoFilterByColumn(ASPxGridView41.Columns["FWD"], strDaiLy); 
            ASPxGridView51.AutoFilterByColumn(ASPxGridView51.Columns["FWD"], strDaiLy);
        }
        /// <summary>
        /// Wraps the script in a jQuery ready handler. Because the key is a new Guid on each call,
        /// repeated calls all register instead of replacing one another. The final true makes
        /// ScriptManager add the script tags.
        /// </summary>
        public void GenScriptPageLoad(System.Web.UI.Control c, string js)
        {
            string str = "$(document).ready(function(){ " + js + " });";
            System.Web.UI.ScriptManager.RegisterStartupScript(c, c.GetType(),
                            System.Guid.NewGuid().ToString(), str, true);
        }
        /// <summary>
        /// Same as GenScriptPageLoad, but the script runs as soon as it loads instead of waiting
        /// for document ready.
        /// </summary>
        public void GenScript(System.Web.UI.Control c,string js)
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(c, c.GetType(),
                            System.Guid.NewGuid().ToString(), js, true);
        }
        /// <summary>
        /// Stores the master row key under the session key "CTMAWB" before the detail grid selects
        /// its data. The cast throws if the key is not a string.
        /// </summary>
        protected void ASPxGridView2_BeforePerformDataSelect(object sender, EventArgs e)
        {
            Session["CTMAWB"] = (string)(sender as ASPxGridView).GetMasterRowKeyValue();
        }

        protected void ASPxGridView2_CustomUnboundColumnData(object sender, ASPxGridViewColumnDataEventArgs e)
        { 
        }

        protected void ASPxGridView1_BeforePerformDataSelect(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reads the clicked row's mawb. BtnEdit opens NhapDaiLy.aspx and BtnPrint opens
        /// ConsolManifest.aspx, each with the value appended as is to the MAWB query parameter. Any
        /// other button ID does nothing.
        /// </summary>
        protected void grid1_CustomButtonCallback(object sender, ASPxGridViewCustomButtonCallbackEventArgs e)
        {
            getmawb = ((ASPxGridView)sender).GetRowValues(e.VisibleIndex, "mawb");
            if (e.ButtonID == "BtnEdit")
            {
                ASPxWebControl.RedirectOnCallback("~/NhapDaiLy.aspx?MAWB=" + getmawb);
            }
            if (e.ButtonID == "BtnPrint")
            {
                ASPxWebControl.RedirectOnCallback("~/ConsolManifest.aspx?MAWB=" + getmawb);
            }
        }

        /// <summary>
        /// Numbers rows by their visible position in the column captioned "No.". VisibleRowIndex is
        /// zero-based, so row 0 displays "1" and row 9 displays "10".
        /// </summary>
        protected void ASPxGridView2_CustomColumnDisplayText(object sender, ASPxGridViewColumnDisplayTextEventArgs e)
        {
            
            if (e.Column.Caption == "No.")
            {
                e.DisplayText = (e.VisibleRowIndex + 1).ToString();
            }
        }

        /// <summary>
        /// Page method called from script. Sessions in groups "24" or "10" get an empty list; any
        /// other session gets the result of cs.HamDungChung.reDraberex, which takes no arguments,
        /// so ajaxGet is not used.
        /// </summary>
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static System.Collections.Generic.List<cs.HamDungChung.draberex> reDraberex(cs.HamDungChung.ajaxGet ajaxGet)
        {
            System.Collections.Generic.List<cs.HamDungChung.draberex> p = new System.Collections.Generic.List<cs.HamDungChung.draberex>();
            if ((string)HttpContext.Current.Session["WUGroup"] == "24" || (string)HttpContext.Current.Session["WUGroup"] == "10") return p;
            p = cs.HamDungChung.reDraberex();
            return p;
        }

        /// <summary>
        /// Sessions in groups "24" or "10" get an empty string without any update. Otherwise the
        /// value of ajaxGet.get is passed to cs.HamDungChung.updatePantoswMawb and its result
        /// returned.
        /// </summary>
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string updatePantoswMawb(cs.HamDungChung.ajaxGet ajaxGet)
        {
            if ((string)HttpContext.Current.Session["WUGroup"] == "24" || (string)HttpContext.Current.Session["WUGroup"] == "10") return "";
            string s = "";
            s = cs.HamDungChung.updatePantoswMawb(ajaxGet.get);
            return s;
        }
    }
}

/*
 * Fills a freight-forwarder summary page. On each load it checks the session group, runs the
 * stored procedure WebTongCanKienTTHX_FWD for the session's group name, copies one result row into
 * summary labels, and filters seven grids on their FWD column by that name. The connection and
 * reader are held in using blocks, so both are released even when the query throws. Grid events
 * pass the master row key to the detail grid through the "CTMAWB" session entry, number detail
 * rows, and send edit and print buttons to other pages with the row key in the query string. Two
 * static JSON page methods pass through to HamDungChung helpers and return an empty result for
 * group "24".
 */
using IXROLIX.cs;
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Web;
using System.Web.Services;
using System.Web.Configuration;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace IXROLIX
{
    public partial class QuanLyKHVC3 : System.Web.UI.Page
    {
        /// <summary>
        /// Read once per page instance from the entry that HamDungChung._connectionStringCARGO
        /// names; each load opens a new connection from it.
        /// </summary>
        string strConnString = System.Configuration.ConfigurationManager.ConnectionStrings[cs.HamDungChung._connectionStringCARGO].ConnectionString;
        /// <summary>
        /// Static, so one SIUD instance is shared by all requests to this page type.
        /// </summary>
        static SIUD siud = new SIUD();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Direct casts: the session values must be strings or absent, and an absent value is
            // null, which matches none of the checks below.
            string wugn = (string)Session["WUGroupName"];
            string wug = (string)Session["WUGroup"];
            // Group "24" goes to Default.aspx; the one-argument Response.Redirect ends the
            // response, so the query and filters below never run for it.
            if (wug == "24")
            {
                Response.Redirect("~/Default.aspx");
            }

            try
            {
                // The using block disposes the connection on every exit, including when a
                // SqlException is thrown and caught below.
                using (SqlConnection con = new SqlConnection(strConnString))
                {
                    SqlCommand cmd = new SqlCommand("WebTongCanKienTTHX_FWD", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    // Maps the session name to the forwarder code passed to the procedure and the
                    // grid filters: "SF.MTL" becomes "SF", "ENL" becomes "SF.ENL", and other names
                    // stay as they are.
                    if (wugn == "SF.MTL")
                    {
                        wugn = "SF";
                    }
                    if (wugn == "ENL")
                    {
                        wugn = "SF.ENL";
                    }
                    cmd.Parameters.AddWithValue("@fwd", wugn);
                    con.Open();
                    // The reader is disposed before the connection closes, ending the result
                    // stream first.
                    using (SqlDataReader sqlDataReader = cmd.ExecuteReader())
                    {
                        // Only the first row is used. Columns 0 to 10 and 13 to 16 go to the
                        // labels in order, columns 11 and 12 are skipped, and with no rows the
                        // labels keep their markup text.
                        if (sqlDataReader.HasRows)
                        {
                            sqlDataReader.Read();
                            ASPxLabelPcs.Text = sqlDataReader[0].ToString();
                            ASPxLabelKgs.Text = sqlDataReader[1].ToString();
                            ASPxLabelSkid.Text = sqlDataReader[2].ToString();
                            ASPxLabelCarton.Text = sqlDataReader[3].ToString();
                            ASPxLabelkt.Text = sqlDataReader[4].ToString();
                            ASPxLabelexppcs.Text = sqlDataReader[5].ToString();
                            ASPxLabelexpkgs.Text = sqlDataReader[6].ToString();
                            ASPxLabelMAWBsk.Text = sqlDataReader[7].ToString();
                            ASPxLabelMAWBtl.Text = sqlDataReader[8].ToString();
                            ASPxLabelexpYpcs.Text = sqlDataReader[9].ToString();
                            ASPxLabelexpYkgs.Text = sqlDataReader[10].ToString();
                            ASPxLabelSK.Text = sqlDataReader[13].ToString();
                            ASPxLabelTL.Text = sqlDataReader[14].ToString();
                            ASPxLabelSKY.Text = sqlDataReader[15].ToString();
                            ASPxLabelTLY.Text = sqlDataReader[16].ToString();
                        }
                    }
                    con.Close();
                }
            }
            catch (SqlException exMsg)
            {
                // A SQL failure leaves the labels unchanged, and the grids below are still
                // filtered.
                System.Console.WriteLine("SQL Error" + exMsg.Message.ToString());
            }
            // Each grid keeps only rows whose FWD column equals the mapped name, e.g. "SF.ENL"
            // when the session name is "ENL".
            ASPxGridView6.AutoFilterByColumn(ASPxGridView6.Columns["FWD"], wugn);
            ASPxGridView5.AutoFilterByColumn(ASPxGridView5.Columns["FWD"], wugn);
            ASPxGridView7.AutoFilterByColumn(ASPxGridView7.Columns["FWD"], wugn);
            ASPxGridView21.AutoFilterByColumn(ASPxGridView21.Columns["FWD"], wugn);
            ASPxGridView31.AutoFilterByColumn(ASPxGridView31.Columns["FWD"], wugn);
            ASPxGridView41.AutoFilterByColumn(ASPxGridView41.Columns["FWD"], wugn);
            ASPxGridView51.AutoFilterByColumn(ASPxGridView51.Columns["FWD"], wugn);
        }
        public void GenScriptPageLoad(System.Web.UI.Control c, string js)
        {
            // Wraps the script in a jQuery ready handler so it runs after the DOM loads; GenScript
            // registers the script unchanged.
            string script = "$(document).ready(function(){ " + js + " });";
            // A new GUID key per call keeps registrations from replacing one another on the same
            // control.
            ScriptManager.RegisterStartupScript(c, c.GetType(), Guid.NewGuid().ToString(), script, true);
        }
        public void GenScript(System.Web.UI.Control c, string js)
        {
            ScriptManager.RegisterStartupScript(c, c.GetType(), Guid.NewGuid().ToString(), js, true);
        }


        protected void ASPxGridView2_BeforePerformDataSelect(object sender, EventArgs e)
        {
            // Before a detail grid loads, stores its master row's key in session under "CTMAWB";
            // the cast accepts only a string or null key.
            Session["CTMAWB"] = (string)(sender as ASPxGridView).GetMasterRowKeyValue();
        }

        protected void ASPxGridView2_CustomUnboundColumnData(object sender, ASPxGridViewColumnDataEventArgs e)
        {

        }


        protected void ASPxGridView1_BeforePerformDataSelect(object sender, EventArgs e)
        {
        }

        protected void grid1_CustomButtonCallback(object sender, ASPxGridViewCustomButtonCallbackEventArgs e)
        {
            // Given a single field name, this returns the key value of the clicked row, which is
            // appended to the redirect URL.
            getmawb = ASPxGridView1.GetRowValues(e.VisibleIndex, new string[] { ASPxGridView1.KeyFieldName });
            if (e.ButtonID == "BtnEdit")
            {
                // This handler runs in a grid callback, so RedirectOnCallback is used to move the
                // browser to the edit page.
                ASPxWebControl.RedirectOnCallback("~/NhapDaiLy.aspx?MAWB=" + getmawb);
            }
            if (e.ButtonID == "BtnPrint")
            {
                ASPxWebControl.RedirectOnCallback("~/ConsolManifest.aspx?MAWB=" + getmawb);

            }


        }

        /// <summary>
        /// Holds the key of the row whose button was pressed in the current callback; nothing keeps
        /// it between requests.
        /// </summary>
        object getmawb;

        protected void ASPxGridView2_CustomColumnDisplayText(object sender, ASPxGridViewColumnDisplayTextEventArgs e)
        {
            // The "No." column shows the 1-based visible row position instead of any field value,
            // e.g. visible row 4 shows "5".
            if (e.Column.Caption == "No.")
                e.DisplayText = (e.VisibleRowIndex + 1).ToString();
        }
        #region ReKewsレシート印刷
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<cs.HamDungChung.kwes> reKwes(cs.HamDungChung.ajaxGet ajaxGet)
        {
            List<cs.HamDungChung.kwes> listReKwes = new List<cs.HamDungChung.kwes>();
            // Group "24" receives an empty list without calling the helper, matching the redirect
            // in Page_Load.
            if ((string)HttpContext.Current.Session["WUGroup"] == "24") return listReKwes;
            listReKwes = cs.HamDungChung.reKwes();
            return listReKwes;
        }
        #endregion
        #region UpdateキャンパスレシートCHECK印刷
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string updateKweswMawb(cs.HamDungChung.ajaxGet ajaxGet)
        {
            // Group "24" gets an empty string; other groups get the result of
            // HamDungChung.updateKweswMawb for the request's get value.
            if ((string)HttpContext.Current.Session["WUGroup"] == "24") return "";
            string listKwes = "";
            listKwes = cs.HamDungChung.updateKweswMawb(ajaxGet.get);
            return listKwes;
        }
        #endregion
    }
}

/*
 * Lets a user create or edit a set of shipment lines for one MAWB, stored as rows of dbo.WebKHVC.
 * With a MAWB query value, Page_Load loads the existing rows through the WebQLKHVCEDIT procedure,
 * fills the header fields and writes two columns per row into TextBoxEDIT as a nested array,
 * keeping the row IDs in chuoidelid. Without a MAWB value, TextBoxEDIT gets a single empty pair.
 * In both cases a startup script calls ReloadHandOnTable once the document is ready. The save
 * buttons build an INSERT from TextBoxDT through HamDungChung.ValuesParameters, and Button3 first
 * deletes the kept IDs so the edited set replaces the old one.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using System.Configuration;
using IXROLIX.cs;

namespace IXROLIX
{
    public partial class NhapDaiLy : System.Web.UI.Page
    {
        string strConnString = ConfigurationManager.ConnectionStrings[HamDungChung._connectionStringCARGO].ConnectionString;
        /// <summary>
        /// Comma-separated IDs of the rows loaded in edit mode. Page_Load rebuilds this instance
        /// field on every request, including the postback that reaches Button3_Click, because click
        /// handlers run after Page_Load.
        /// </summary>
        string chuoidelid = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            string _mawb = Request.QueryString["MAWB"];
            TextBoxGN.Text = (string)Session["WUGroupName"];
            
            if (!IsPostBack)
            {
                // Cleared only on the first request, so the grid data posted back in TextBoxDT is
                // still there when a button handler reads it.
                TextBoxDT.Text = "";
            }

            if (_mawb != null)
            {
                #region SUA
                // Edit mode hides the plain insert-and-redirect button, so Button3 is the save
                // path that replaces the existing rows.
                Button2.Visible = false;
                SqlConnection myConnection = new SqlConnection(strConnString);
                SqlCommand myCommand = new SqlCommand();
                SqlDataAdapter q = new SqlDataAdapter();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.StoredProcedure;
                myCommand.CommandText = "WebQLKHVCEDIT";
                myCommand.Parameters.AddWithValue("@mawb", _mawb);
                q.SelectCommand = myCommand;
                DataSet ds = new DataSet();
                myConnection.Open();
                q.Fill(ds);
                int tr = ds.Tables[0].Rows.Count;
                string str3 = "";
                string strF = "";
                string strIDD = "";
                for (int iq = 0; iq < tr; iq++)
                {
                    // Columns 2 and 3 of each row become one quoted pair with a leading comma, so
                    // values A and B give ,["A", "B"]. The comma before the first pair is removed
                    // after the loop, and the whole list is wrapped in brackets.
                    str3 = ",[\"" + ds.Tables[0].Rows[iq][2].ToString() + "\", \"" + ds.Tables[0].Rows[iq][3].ToString() + "\"] ";
                    strF = strF + str3;

                    strIDD = "," + ds.Tables[0].Rows[iq][0].ToString();
                    chuoidelid = chuoidelid + strIDD;
                }
                if (!string.IsNullOrWhiteSpace(strF)) strF = strF.Substring(1);
                // Both strings gain one piece per row, so testing strF also shows whether
                // chuoidelid is non-empty. For example, IDs 5 and 9 give ,5,9 and then 5,9.
                if (!string.IsNullOrWhiteSpace(strF)) chuoidelid = chuoidelid.Substring(1);
                TextBoxEDIT.Text="[" + strF + "]";
                // Header values come from the first row only, so the edit branch needs the
                // procedure to return at least one row.
                string mawbst = ds.Tables[0].Rows[0][1].ToString();
                // Splits the stored value into 3, 4 and 4 characters, so 12345678901 is shown as
                // 123-4567 8901. The value must have at least 11 characters.
                MAWB.Value = mawbst.Substring(0, 3) + "-" + mawbst.Substring(3, 4) + " " + mawbst.Substring(7, 4);
                DEST.Value = ds.Tables[0].Rows[0][4].ToString();
                FLIGHT.Value = ds.Tables[0].Rows[0][5].ToString();
                string datest = ds.Tables[0].Rows[0][6].ToString();
                // Swaps the first two two-character fields and keeps four characters from index 6,
                // so AB/CD/EFGH is shown as CD / AB / EFGH.
                DATE.Value = datest.Substring(3, 2) + " / " + datest.Substring(0, 2) + " / " + datest.Substring(6, 4);
                TIME.Value = ds.Tables[0].Rows[0][7].ToString();
                ESTPLT.Value = ds.Tables[0].Rows[0][8].ToString();
                myConnection.Close();
                GenScriptPageLoad(this, "ReloadHandOnTable();");
                #endregion
            }
            else
            {
                // Create mode has no loaded IDs for Button3 to delete, so only the insert buttons
                // stay visible.
                Button3.Visible = false;
                #region TAO
                TextBoxEDIT.Text="[[\"\", \"\"]]";
                GenScriptPageLoad(this, "ReloadHandOnTable();");
                #endregion
            }
        }
        /// <summary>
        /// Wraps the script in a jQuery ready handler. RegisterStartupScript emits one script per
        /// type and key, so the fresh GUID key keeps repeated registrations from being merged.
        /// </summary>
        public void GenScriptPageLoad(System.Web.UI.Control c, string js)
        {
            string script = "$(document).ready(function(){ " + js + " });";
            System.Web.UI.ScriptManager.RegisterStartupScript(c, c.GetType(),
                System.Guid.NewGuid().ToString(), script, true);
        }
        /// <summary>
        /// Registers the script exactly as given, without waiting for document ready.
        /// </summary>
        public void GenScript(System.Web.UI.Control c, string js)
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(c, c.GetType(),
                System.Guid.NewGuid().ToString(), js, true);
        }
        /// <summary>
        /// Inserts the rows described by TextBoxDT and leaves the user on this page.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            using (SqlConnection con = new SqlConnection(strConnString))
            {
                using (SqlCommand myCommand = new SqlCommand())
                {
                    myCommand.Connection = con;
                    myCommand.CommandType = CommandType.Text;
                    myCommand.CommandText = "INSERT INTO dbo.WebKHVC (MAWB, HAWB, DNN, DEST, FLTNO, FLTDATE, FLTTIME, ESTPLT, FWD) VALUES " + HamDungChung.ValuesParameters(myCommand, TextBoxDT.Text);
                    try
                    {
                        con.Open();
                        int rows = myCommand.ExecuteNonQuery();
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "redirectMe", "alert('Đã Lưu Thành Công');", true);
                    }
                    catch (SqlException ex)
                    {


                    }
                    finally
                    {
                        con.Close();
                    }
                }
            }
        }
        /// <summary>
        /// Runs the same insert as Button1_Click, then redirects to QuanLyKHVC.aspx. This button is
        /// hidden in edit mode.
        /// </summary>
        protected void Button2_Click(object sender, EventArgs e)
        {
            using (SqlConnection con = new SqlConnection(strConnString))
            {
                using (SqlCommand myCommand = new SqlCommand())
                {
                    myCommand.Connection = con;
                    myCommand.CommandType = CommandType.Text;
                    myCommand.CommandText = "INSERT INTO dbo.WebKHVC (MAWB, HAWB, DNN, DEST, FLTNO, FLTDATE, FLTTIME, ESTPLT, FWD) VALUES " + HamDungChung.ValuesParameters(myCommand, TextBoxDT.Text);
                    try
                    {
                        con.Open();
                        int rows = myCommand.ExecuteNonQuery();
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "redirectMe", "alert('Đã Lưu Thành Công');", true);
                        Response.Redirect("~/QuanLyKHVC.aspx");
                    }
                    catch (SqlException ex)
                    {


                    }
                    finally
                    {
                        con.Close();
                    }
                }
            }
        }
        /// <summary>
        /// Deletes the rows loaded for this MAWB, then inserts the grid rows from TextBoxDT on the
        /// same open connection.
        /// </summary>
        protected void Button3_Click(object sender, EventArgs e)
        {
            using (SqlConnection con = new SqlConnection(strConnString))
            {
                using (SqlCommand myCommand = new SqlCommand())
                {
                    myCommand.Connection = con;
                    myCommand.CommandType = CommandType.Text;
                    try
                    {
                        con.Open();
                        // Deletes each kept row with its own statement, reusing the same command.
                        // Clearing the parameters first binds only one @id per statement, and an
                        // empty chuoidelid deletes nothing.
                        foreach (string id in chuoidelid.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            myCommand.CommandText = "DELETE FROM dbo.WebKHVC WHERE ID = @id";
                            myCommand.Parameters.Clear();
                            myCommand.Parameters.AddWithValue("@id", id);
                            myCommand.ExecuteNonQuery();
                        }
                        // Clearing the parameters before ValuesParameters receives the command
                        // keeps the last @id out of the insert.
                        myCommand.Parameters.Clear();
                        myCommand.CommandText = "INSERT INTO dbo.WebKHVC (MAWB, HAWB, DNN, DEST, FLTNO, FLTDATE, FLTTIME, ESTPLT, FWD) VALUES " + HamDungChung.ValuesParameters(myCommand, TextBoxDT.Text);
                        int rows = myCommand.ExecuteNonQuery();
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "redirectMe", "alert('Đã Lưu Thành Công');", true);
                        Response.Redirect("~/QuanLyKHVC.aspx");
                    }
                    catch (SqlException ex)
                    {


                    }
                    finally
                    {
                        con.Close();
                    }
                }
            }
        }
    }
}

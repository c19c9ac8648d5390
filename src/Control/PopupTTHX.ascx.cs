/*
 * Saves delivery status for one MAWB from the popup's fields into WebStatusTTHX. The click handler
 * first queries for an existing row and sets cmawb to 1 or 0. It then runs either an UPDATE or an
 * INSERT with the same seven values. All three commands share one connection, which is opened and
 * closed around each command.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using System.Data.SqlClient;
using System.Data;
using IXROLIX.cs;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace IXROLIX.Control
{
    public partial class PopupTTHX : System.Web.UI.UserControl
    {
        /// <summary>
        /// Read when the control is constructed, by the name held in
        /// cs.HamDungChung._connectionStringCARGO. If that config entry is missing, the lookup
        /// returns null and dereferencing it throws.
        /// </summary>
        string strConnString = System.Configuration.ConfigurationManager.ConnectionStrings[cs.HamDungChung._connectionStringCARGO].ConnectionString;
        /// <summary>
        /// 1 when a row with the typed MAWB exists, 0 otherwise. A new control instance per request
        /// starts it at 0.
        /// </summary>
        int cmawb;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btncapnhat_Click(object sender, EventArgs e)
        {
            using (SqlConnection sqlCon = new SqlConnection(strConnString))
            {
                using (SqlCommand sqlCmd = new SqlCommand())
                {
                    sqlCmd.Connection = sqlCon;
                    sqlCmd.CommandType = CommandType.Text;
                    sqlCmd.CommandText = "SELECT * FROM dbo.WebStatusTTHX WHERE MAWB = @MAWB";
                    sqlCmd.Parameters.AddWithValue("@MAWB", txtMAWB.Text);
                    // Any SqlException from this check is swallowed, so cmawb keeps its previous
                    // value (0 on a fresh instance) and the INSERT branch runs.
                    try
                    {
                        sqlCon.Open();
                        SqlDataReader dr = sqlCmd.ExecuteReader();
                        // HasRows is true for one or more matches; duplicate rows still count as
                        // one existing record.
                        if (dr.HasRows)
                        {
                            cmawb = 1;
                        }
                        else
                        {
                            cmawb = 0;
                        }
                    }
                    catch (SqlException ex)
                    {

                    }
                    finally { sqlCon.Close(); }
                }

                // Chooses between updating and inserting, based on the existence check above.
                if (cmawb == 1)
                {
                    using (SqlCommand sqlCmd = new SqlCommand())
                    {
                        sqlCmd.Connection = sqlCon;
                        sqlCmd.CommandType = CommandType.Text;
                        // Updates every row with this MAWB, so all duplicates receive the same
                        // values.
                        sqlCmd.CommandText = "UPDATE WebStatusTTHX "
                            + " SET DaGiaoHang = @DaGiaoHang, DaGiaoDOC = @DaGiaoDOC, NgayGiaoHang = @NgayGiaoHang, GioGiaoHang = @GioGiaoHang, NgayGiaoDOC = @NgayGiaoDOC, GioGiaoDOC = @GioGiaoDOC "
                            + " WHERE MAWB = @MAWB";
                        sqlCmd.Parameters.AddWithValue("@MAWB", txtMAWB.Text);
                        // Checkbox states are passed as booleans for the bit-style flag columns.
                        sqlCmd.Parameters.AddWithValue("@DaGiaoHang", ckbDaGiaoHang.Checked);
                        sqlCmd.Parameters.AddWithValue("@DaGiaoDOC", ckbDaGiaoDOC.Checked);
                        // Date and time fields are sent as raw text, so any conversion or format
                        // error surfaces from SQL Server.
                        sqlCmd.Parameters.AddWithValue("@NgayGiaoHang", txtNgayGiaoHang.Text);
                        sqlCmd.Parameters.AddWithValue("@GioGiaoHang", txtGioGiaoHang.Text);
                        sqlCmd.Parameters.AddWithValue("@NgayGiaoDOC", txtNgayGiaoDOC.Text);
                        sqlCmd.Parameters.AddWithValue("@GioGiaoDOC", txtGioGiaoDOC.Text);

                        // ==> Execute the command and clean-up
                        try
                        {
                            // Reopens the same connection that was closed after the existence
                            // check.
                            sqlCon.Open();
                            sqlCmd.ExecuteNonQuery();

                        }
                        catch (SqlException ex)
                        {
                            // A bare throw rethrows with the original stack, so the failure
                            // reaches the page's error handling.
                            throw;
                        }
                        finally { sqlCon.Close(); }
                    }
                }
                else
                {
                    using (SqlCommand sqlCmd = new SqlCommand())
                    {
                        sqlCmd.Connection = sqlCon;
                        sqlCmd.CommandType = CommandType.Text;
                        // Inserts a new row when no record for this MAWB was found.
                        sqlCmd.CommandText = "INSERT INTO WebStatusTTHX (MAWB, DaGiaoHang, DaGiaoDOC, NgayGiaoHang, GioGiaoHang, NgayGiaoDOC, GioGiaoDOC) "
                            + "VALUES (@MAWB, @DaGiaoHang, @DaGiaoDOC, @NgayGiaoHang, @GioGiaoHang, @NgayGiaoDOC, @GioGiaoDOC)";
                        sqlCmd.Parameters.AddWithValue("@MAWB", txtMAWB.Text);
                        sqlCmd.Parameters.AddWithValue("@DaGiaoHang", ckbDaGiaoHang.Checked);
                        sqlCmd.Parameters.AddWithValue("@DaGiaoDOC", ckbDaGiaoDOC.Checked);
                        sqlCmd.Parameters.AddWithValue("@NgayGiaoHang", txtNgayGiaoHang.Text);
                        sqlCmd.Parameters.AddWithValue("@GioGiaoHang", txtGioGiaoHang.Text);
                        sqlCmd.Parameters.AddWithValue("@NgayGiaoDOC", txtNgayGiaoDOC.Text);
                        sqlCmd.Parameters.AddWithValue("@GioGiaoDOC", txtGioGiaoDOC.Text);
                        // ==> Execute the command and clean-up
                        try
                        {
                            sqlCon.Open();
                            sqlCmd.ExecuteNonQuery();

                        }
                        catch (SqlException ex)
                        {
                            throw;
                        }
                        finally { sqlCon.Close(); }

                    }
                }
            }
        }




    }
}

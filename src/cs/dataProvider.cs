/*
 * Runs a stored procedure and returns its result as a DataTable. StoreTraVeBang opens a connection
 * with MoKetNoi, adds the given parameters, fills the table through a SqlDataAdapter, and closes
 * the connection with DongKetNoi.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;
using System.Web;
namespace IXROLIX.cs
{
    public class dataProvider
    {
        public SqlConnection sqlCn;
        /// <summary>
        /// Read when the instance is constructed, from the configuration entry named by
        /// HamDungChung._connectionStringCARGO.
        /// </summary>
        String strConnString = System.Configuration.ConfigurationManager.ConnectionStrings[IXROLIX.cs.HamDungChung._connectionStringCARGO].ConnectionString;
        private string strErrorMessage;
        private int intErrorNumber;

        /// <summary>
        /// Returns an open connection, or null if Open throws. The local sqlCn here hides the field
        /// of the same name.
        /// </summary>
        public SqlConnection MoKetNoi()
        {
            SqlConnection sqlCn = new SqlConnection(strConnString);
            try
            {
                sqlCn.Open();

            }
            catch
            {
                return null;
            }
            return sqlCn;
        }

        public void DongKetNoi(SqlConnection sqlCn)
        {
            if (sqlCn != null)
            {
                if (sqlCn.State == System.Data.ConnectionState.Open)
                    sqlCn.Close();
                sqlCn.Dispose();
            }
        }


        public DataTable StoreTraVeBang(string TenStore, SqlParameter[] sqlParam)
        {


            DataTable tbl = new DataTable();
            try
            {
                sqlCn = MoKetNoi();
                SqlCommand sqlCmd = new SqlCommand();
                // The value is in seconds, so a procedure may run up to 2000 seconds before timing
                // out.
                sqlCmd.CommandTimeout = 2000;
                sqlCmd.Connection = sqlCn;
                sqlCmd.CommandType = CommandType.StoredProcedure;
                sqlCmd.CommandText = TenStore;
                for (int i = 0; i < sqlParam.Length; i++)
                {
                    sqlCmd.Parameters.Add(sqlParam[i]);
                }
                SqlDataAdapter sqlDA = new SqlDataAdapter();
                sqlDA.SelectCommand = sqlCmd;
                sqlDA.Fill(tbl);
                DongKetNoi(sqlCn);
            }
            catch (SqlException ex)
            {
                this.strErrorMessage = ex.Message;
                this.intErrorNumber = ex.Number;
                throw;
            }
            finally
            {
                // On success this runs after the close above. The connection is no longer Open by
                // then, so only Dispose repeats.
                DongKetNoi(sqlCn);
            }
            return tbl;
        }
    }
}

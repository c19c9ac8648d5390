/*
 * Runs stored procedures against connection strings named in the application configuration. SIUD
 * and StoreGet offer the same two calls: ScripSIUD fills and returns a DataSet, and UpdateSIUD
 * executes without reading results. Both take parallel lists of parameter names and values, pair
 * them by index and send every value as a string. Each call creates its own connection and closes
 * it in finally, so an instance keeps no state and can be shared.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Net.Mail;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Text;
namespace IXROLIX.cs
{
    public class SIUD
    {

        /// <summary>
        /// Mode "s" runs the procedure with no parameters, "swp" first adds the pname/pvalue pairs,
        /// and any other mode returns an empty DataSet without touching the database. In both
        /// running modes any exception is swallowed and null is returned. An unknown connection
        /// name throws before the try, because ConnectionStrings then returns null.
        /// </summary>
        public DataSet ScripSIUD(String conn, String str, String siud, List<string> pname, List<string> pvalue) // dùng cho store nhiều tham số
        {

            DataSet myDS = new DataSet();
            SqlDataAdapter myCMD = new SqlDataAdapter();
            String SqlConnectString = ConfigurationManager.ConnectionStrings[conn].ConnectionString;
            SqlConnection myConn = new SqlConnection(SqlConnectString);

            SqlCommand myCommand = new SqlCommand();
            myCommand.Connection = myConn;
            myCommand.CommandType = CommandType.StoredProcedure;
            myCommand.CommandText = str;
            // 120 seconds, against SqlCommand's default of 30.
            myCommand.CommandTimeout = 120;//gtf phỷnh lên để tránh bị lỗi timeout
            if (siud == "s")
            {
                myCMD.SelectCommand = myCommand;
                try
                {
                    myConn.Open();
                    // Fill adds one DataTable per result set, in order, which is how callers get
                    // Tables[0], Tables[1] and so on.
                    myCMD.Fill(myDS);

                }
                catch
                {
                    return null;
                }
                finally
                {
                    myConn.Close();
                }
                return myDS;
            }
            else if (siud == "swp")
            {
                // The loop runs over pname.Count, so pvalue must be at least as long. Extra values
                // are ignored, and a shorter pvalue throws ArgumentOutOfRangeException.
                int i = pname.Count;
                for (int j = 0; j < i; j++)
                {
                    String xpname = pname[j];
                    String xpvalue = pvalue[j];
                    // AddWithValue types each string as NVarChar and leaves conversion to the
                    // procedure's declared types. A null value is not sent, so SQL Server reports
                    // the parameter as missing unless it has a default.
                    myCommand.Parameters.AddWithValue(xpname, xpvalue);
                }
                myCMD.SelectCommand = myCommand;
                try
                {
                    myConn.Open();
                    myCMD.Fill(myDS);
                }
                catch
                {
                    return null;
                }
                finally
                {
                    myConn.Close();
                }
                return myDS;
            }
            else
            {
                return myDS;
            }

        }

        /// <summary>
        /// No mode check here: siud is ignored and the parameters are always added. SqlExceptions
        /// are written to Console as one block per error and then rethrown; other exceptions pass
        /// through unchanged. The command keeps the default timeout.
        /// </summary>
        public void UpdateSIUD(String conn, String str, String siud, List<string> pname, List<string> pvalue) // dùng cho store nhiều tham số
        {
            SqlDataAdapter myCMD = new SqlDataAdapter();
            String SqlConnectString = ConfigurationManager.ConnectionStrings[conn].ConnectionString;
            SqlConnection myConn = new SqlConnection(SqlConnectString);
            SqlCommand myCommand = new SqlCommand();

            myCommand.Connection = myConn;
            myCommand.CommandType = CommandType.StoredProcedure;
            myCommand.CommandText = str;
            int j = pname.Count;
            for (int i = 0; i < j; i++)
            {
                String xpname = pname[i];
                String xpvalue = pvalue[i];
                myCommand.Parameters.AddWithValue(xpname, xpvalue);
            }

            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                StringBuilder errorMessages = new StringBuilder();
                for (int i = 0; i < ex.Errors.Count; i++)
                {
                    errorMessages.Append("Index #" + i + "\n" +
                        "Message: " + ex.Errors[i].Message + "\n" +
                        "LineNumber: " + ex.Errors[i].LineNumber + "\n" +
                        "Source: " + ex.Errors[i].Source + "\n" +
                        "Procedure: " + ex.Errors[i].Procedure + "\n");
                }
                Console.WriteLine(errorMessages.ToString());
                throw;
            }
            finally
            {

                myConn.Close();
            }

        }
    }
    /// <summary>
    /// Same contract as SIUD, except that commands keep the default timeout and UpdateSIUD rethrows
    /// SqlExceptions without writing them out.
    /// </summary>
    public class StoreGet
    {
        public DataSet ScripSIUD(String conn, String str, String siud, List<string> pname, List<string> pvalue) // dùng cho store nhiều tham số
        {

            DataSet myDS = new DataSet();
            SqlDataAdapter myCMD = new SqlDataAdapter();
            String SqlConnectString = System.Configuration.ConfigurationManager.ConnectionStrings[conn].ConnectionString;
            SqlConnection myConn = new SqlConnection(SqlConnectString);

            SqlCommand myCommand = new SqlCommand();
            myCommand.Connection = myConn;
            myCommand.CommandType = CommandType.StoredProcedure;
            myCommand.CommandText = str;
            // Same modes and null-on-failure as SIUD.ScripSIUD, including the empty DataSet for an
            // unknown mode.
            if (siud == "s")
            {
                myCMD.SelectCommand = myCommand;
                try
                {
                    myConn.Open();
                    myCMD.Fill(myDS);

                }
                catch
                {
                    return null;
                }
                finally
                {
                    myConn.Close();
                }

                return myDS;
            }
            else if (siud == "swp")
            {
                // Pairs are matched by index over pname.Count, so a shorter pvalue throws
                // ArgumentOutOfRangeException.
                int i = pname.Count;
                for (int j = 0; j < i; j++)
                {
                    string xpname = pname[j];
                    string xpvalue = pvalue[j];
                    myCommand.Parameters.AddWithValue(xpname, xpvalue);
                }
                myCMD.SelectCommand = myCommand;
                try
                {
                    myConn.Open();
                    myCMD.Fill(myDS);
                }
                catch
                {
                    return null;
                }
                finally
                {
                    myConn.Close();
                }

                return myDS;
            }
            else
            {
                return myDS;
            }

        }

        /// <summary>
        /// siud is ignored: the parameters are always added and the procedure always runs.
        /// </summary>
        public void UpdateSIUD(String conn, String str, String siud, List<string> pname, List<string> pvalue) // dùng cho store nhiều tham số
        {
            SqlDataAdapter myCMD = new SqlDataAdapter();
            String SqlConnectString = System.Configuration.ConfigurationManager.ConnectionStrings[conn].ConnectionString;
            SqlConnection myConn = new SqlConnection(SqlConnectString);

            SqlCommand myCommand = new SqlCommand();
            myCommand.Connection = myConn;
            myCommand.CommandType = CommandType.StoredProcedure;
            myCommand.CommandText = str;
            int j = pname.Count;
            for (int i = 0; i < j; i++)
            {
                string xpname = pname[i];
                string xpvalue = pvalue[i];
                myCommand.Parameters.AddWithValue(xpname, xpvalue);
            }

            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
            }
            catch (System.Data.SqlClient.SqlException)
            {
                throw;
            }
            finally
            {

                myConn.Close();
                
            }

        }
    }
}

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;




namespace IXROLIX.KhaiBaoYTe.cs
{
    /// <summary>
    ///  Lớp cho phép thao tác Insert - Update - Select - Delete với Stored Procedures
    /// </summary>    
    public class SIUD
    {
        /// <summary>
        /// Scratch fields overwritten for each parameter added. They keep no meaning between calls.
        /// </summary>
        private string _pName = "";
        private string _pValue = "";

        /// <summary>
        /// Kết quả trả về của kết nối thao tác đến Stored Procedures
        /// </summary>
        public class SIUDResult
        {
            public DataSet dataSet { set; get; }
            public bool IsSuccess { set; get; }
            public List<string> errorMessages { set; get; }

            /// <summary>
            /// errorMessages is never null, so callers can enumerate it without a check.
            /// </summary>
            public SIUDResult()
            {
                errorMessages = new List<string>();
            }
        }

        /// <summary>
        /// Chạy Stored Procedures trả về bảng
        /// </summary>
        /// <param name="connectionString">Tên chuỗi kết nối trong file Config</param>
        /// <param name="storedProcedure">Tên Stored Procedures</param>
        /// <param name="pNames">Danh sách tên tham số truyền vào</param>
        /// <param name="pValues">Danh sách giá trị tham số truyền vào</param>
        /// <returns>SIUDResult - chứa DataSet khi thành công</returns>
        public SIUDResult ScripSIUD(string connectionString, string storedProcedure, List<string> pNames, List<string> pValues)
        {
            // Success gives IsSuccess true with the filled DataSet. A SqlException gives IsSuccess
            // false, a null dataSet and one message per SqlError. Other exceptions reach the
            // caller.
            SIUDResult siudResult = new SIUDResult();

            DataSet dataSet = new DataSet();
            SqlDataAdapter da = new SqlDataAdapter();
            // An unknown connection name makes the indexer return null, so this line throws before
            // the try and the exception is not caught.
            string cString = ConfigurationManager.ConnectionStrings[connectionString].ConnectionString;
            SqlConnection connection = new SqlConnection(cString);
            SqlCommand selectCmd = new SqlCommand();
            selectCmd.Connection = connection;
            selectCmd.CommandType = CommandType.StoredProcedure;
            selectCmd.CommandText = storedProcedure;
            // Waits up to 120 seconds. A timeout surfaces as a SqlException and is reported
            // through the result.
            selectCmd.CommandTimeout = 120;

            // pValues needs at least pNames.Count items, otherwise indexing throws. Extra values
            // are ignored. Every value is sent as a string.
            int pSum = pNames.Count;
            for (var i = 0; i < pSum; i++)
            {
                _pName = pNames[i];
                _pValue = pValues[i];
                selectCmd.Parameters.AddWithValue(_pName, _pValue);
            }
            da.SelectCommand = selectCmd;
            try
            {
                // Fill leaves a connection it did not open still open, so the finally block is
                // what closes it.
                connection.Open();
                // Each result set returned by the procedure becomes one table, in order, so
                // Tables[0] is the first one.
                da.Fill(dataSet);

                siudResult.dataSet = dataSet;
                siudResult.IsSuccess = true;

            }
            catch (SqlException ex)
            {

                siudResult.dataSet = null;
                siudResult.IsSuccess = false;
                for (int i = 0; i < ex.Errors.Count; i++)
                {
                    siudResult.errorMessages.Add("Index #" + i + "\n" +
                            "Message: " + ex.Errors[i].Message + "\n" +
                            "LineNumber: " + ex.Errors[i].LineNumber + "\n" +
                            "Source: " + ex.Errors[i].Source + "\n" +
                            "Procedure: " + ex.Errors[i].Procedure + "\n");
                }
            }
            finally
            {

                connection.Close();
            }
            return siudResult;
        }

        /// <summary>
        /// Cập nhật dữ liệu
        /// </summary>
        /// <param name="connectionString">Tên chuỗi kết nối trong file Config</param>
        /// <param name="storedProcedure">Tên Stored Procedures</param>
        /// <param name="pNames">Danh sách tên tham số truyền vào</param>
        /// <param name="pValues">Danh sách giá trị tham số truyền vào</param>
        /// <returns>SIUDResult - cho biết thành công hoặc thất bại</returns>
        public SIUDResult UpdateSIUD(string connectionString, string storedProcedure, List<string> pNames, List<string> pValues)
        {
            // No CommandTimeout is set here, so the SqlCommand default of 30 seconds applies. The
            // affected row count is discarded, and success only means no SqlException was raised.
            SIUDResult siudResult = new SIUDResult();
            SqlDataAdapter da = new SqlDataAdapter();
            string cString = ConfigurationManager.ConnectionStrings[connectionString].ConnectionString;
            SqlConnection connection = new SqlConnection(cString);
            SqlCommand updateCmd = new SqlCommand();
            updateCmd.Connection = connection;
            updateCmd.CommandType = CommandType.StoredProcedure;
            updateCmd.CommandText = storedProcedure;

            int pSum = pNames.Count;
            for (var i = 0; i < pSum; i++)
            {
                _pName = pNames[i];
                _pValue = pValues[i];
                updateCmd.Parameters.AddWithValue(_pName, _pValue);
            }


            try
            {
                connection.Open();
                updateCmd.ExecuteNonQuery();

                siudResult.dataSet = null;
                siudResult.IsSuccess = true;

            }
            catch (SqlException ex)
            {

                siudResult.IsSuccess = false;
                siudResult.dataSet = null;
                for (int i = 0; i < ex.Errors.Count; i++)
                {
                    siudResult.errorMessages.Add("Index #" + i + "\n" +
                            "Message: " + ex.Errors[i].Message + "\n" +
                            "LineNumber: " + ex.Errors[i].LineNumber + "\n" +
                            "Source: " + ex.Errors[i].Source + "\n" +
                            "Procedure: " + ex.Errors[i].Procedure + "\n");
                }
            }
            finally
            {

                connection.Close();
            }
            return siudResult;
        }


        /// <summary>
        ///  Cập nhật dữ liệu theo mã query
        /// </summary>
        /// <param name="connectionString">Tên chuỗi kết nối trong file Config</param>
        /// <param name="query">query</param>
        public void UpdateQuery(string connectionString, string query)
        {

            // Runs query as given, with no parameters. Failures are not wrapped in an SIUDResult.
            SqlDataAdapter da = new SqlDataAdapter();
            string cString = ConfigurationManager.ConnectionStrings[connectionString].ConnectionString;
            SqlConnection connection = new SqlConnection(cString);
            SqlCommand updateCmd = new SqlCommand();
            updateCmd.Connection = connection;
            updateCmd.CommandType = CommandType.Text;
            updateCmd.CommandText = query;
            try
            {

                connection.Open();
                updateCmd.ExecuteNonQuery();

            }
            catch (SqlException)
            {
                // Rethrows with the original stack. The finally block still closes the connection
                // first.
                throw;
            }
            finally
            {

                connection.Close();
            }

        }


    }
}

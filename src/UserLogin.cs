/*
 * Checks a login name and password by passing both as VarChar parameters to the DangNhap_WebCheck
 * stored procedure through the dataProvider base, returning the result table.
 */
using System.Web;
using System.Data.SqlClient;
using System.Data;
using IXROLIX.cs;

namespace IXROLIX
{
    public class UserLogin:dataProvider
    {
        public UserLogin()
        {
            // The connection from MoKetNoi is stored when the object is constructed, so
            // DangNhap_Check can be called directly afterward.
            sqlCn = MoKetNoi();
        }
        public DataTable DangNhap_Check(string LoginName, string Pwd)
        {
            SqlParameter[] sqlParams = new SqlParameter[] { 
                    new SqlParameter("@Name",SqlDbType.VarChar),
                    new SqlParameter("@Pwd",SqlDbType.VarChar)
                   };
            sqlParams[0].Value = LoginName;
            sqlParams[1].Value = Pwd;
            return StoreTraVeBang("DangNhap_WebCheck", sqlParams);
        }
    }
}

/*
 * Lets the logged-in user view and edit their own account. The first load reads the record through
 * WebThongTinNV with @iu = 1 and fills four text boxes. The change button sends @iu = 2 with the
 * new name and, if one was entered, a hashed password. A password change ends on the logout page.
 * md5 turns the password into lowercase hex before it is sent.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using IXROLIX.cs;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using System.Text;
using System.Security.Cryptography;
namespace IXROLIX
{
    public partial class DoiThongTin : System.Web.UI.Page
    {
        SIUD ds = new SIUD();
        string uid = "";
        List<string> pname = new List<string>();
        List<string> pvalue = new List<string>();
        DataSet dsx = new DataSet();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                uid = (string)Session["WebUID"];
                // Response.Redirect ends the response, so the lookup below never runs without a
                // session user.
                if (uid == null)
                {
                    Response.Redirect("/DangNhap.aspx");
                }
                pname.Clear(); pvalue.Clear();
                pname.Add("@iu"); pname.Add("@wuid"); pname.Add("@pass"); pname.Add("@fullname");
                pvalue.Add("1"); pvalue.Add(uid); pvalue.Add(""); pvalue.Add("");
                dsx = ds.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "WebThongTinNV", "swp", pname, pvalue);
                // Columns 0 to 3 of the first row fill the four read-only fields in order.
                txtID.Text = dsx.Tables[0].Rows[0][0].ToString();
                txtMaNhanVien.Text = dsx.Tables[0].Rows[0][1].ToString();
                txtTenTaiKhoan.Text = dsx.Tables[0].Rows[0][2].ToString();
                txtTenNhanVien.Text = dsx.Tables[0].Rows[0][3].ToString();
            }
        }

        protected void lbThayDoi_Click(object sender, EventArgs e)
        {
            // The uid field is empty on a postback because it is set only on first load, so the
            // session is read again here.
            pname.Clear(); pvalue.Clear();
            pname.Add("@iu"); pname.Add("@wuid"); pname.Add("@pass"); pname.Add("@fullname");
            pvalue.Add("2"); pvalue.Add((string)Session["WebUID"]); 
            // A blank new password sends "" as @pass, while the name is still updated.
            if (txtMatKhauMoi.Text.Trim() == "" || txtMatKhauMoi.Text.Trim() == " ")
            {
                pvalue.Add("");
            }
            else
            {
                pvalue.Add(md5(txtMatKhauMoi.Text.Trim()));
            }
             pvalue.Add(txtTenNhanVien.Text.Trim());
            ds.UpdateSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "WebThongTinNV", "swp", pname, pvalue);
            // After a password change the user is sent to the logout page.
            if (txtMatKhauMoi.Text.Trim() != "" && txtMatKhauMoi.Text.Trim() != " ")
            {
                Response.Redirect("/Thoat.aspx");
            }
        }

        protected void lbHuy_Click(object sender, EventArgs e)
        {
            Response.Redirect("/Default.aspx");
        }

        public static byte[] encryptData(string data)
        {

            MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();
            byte[] hashedBytes;
            UTF8Encoding encoder = new UTF8Encoding();
            hashedBytes = md5Hasher.ComputeHash(encoder.GetBytes(data));
            return hashedBytes;
        }
        /// <summary>
        /// Returns the MD5 of the UTF-8 bytes as 32 lowercase hex characters, with BitConverter's
        /// dashes removed, e.g. "AB-CD" becomes "abcd".
        /// </summary>
        public static string md5(string data)
        {
            return BitConverter.ToString(IXROLIX.DoiThongTin.encryptData(data)).Replace("-", "").ToLower();
        }
    }
}

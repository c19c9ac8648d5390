/*
 * Serves the customer page only to the user ids in a fixed list: Page_Load redirects anyone else
 * to ../Default.aspx, and LoadCustomers returns them an empty list. For allowed users,
 * LoadCustomers passes the filter from ajaxGet.get with a leading "0" when it is empty or "4"
 * otherwise. The call goes to Web_s_distribution_customers through siud on _connectionStringCARGO,
 * and each row of the first table becomes a Customer. The id list is an instance field, so the
 * static method creates a Customers object only to read it.
 */
using IXROLIX.cs;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net;
using System.IO;
using static IXROLIX.cs.HamDungChung;
using Newtonsoft.Json;
using System.Web.SessionState;

namespace IXROLIX.Distribution
{
    public class Customers : System.Web.UI.Page
    {
        private static SIUD siud = new SIUD();
        /// <summary>
        /// Compared as exact strings with the WebUID session value; the static LoadCustomers
        /// reaches this list by constructing a new Customers.
        /// </summary>
        List<string> listIdAdmin = new List<string>(new string[] { "1", "8", "9", "20", "12","29", "94" });
        /// <summary>
        /// Every column arrives as text through ToString, so a database null becomes an empty
        /// string. Property names match the column names read in LoadCustomers, including the
        /// spellings Disrict and Quaility.
        /// </summary>
        public class Customer
        {
            public string Id { get; set; }
            public string CustomerCode { get; set; }
            public string CustomerName { get; set; }
            public string HouseNo { get; set; }
            public string Street { get; set; }
            public string Disrict { get; set; }
            public string Address { get; set; }
            public string GroupCustomer { get; set; }
            public string Remark { get; set; }
            public string Route { get; set; }
            public string City { get; set; }
            public string Vung { get; set; }
            public string ThanhPhoTinh { get; set; }
            public string QuanHuyen { get; set; }
            public string QuocLo { get; set; }
            public string CachDC { get; set; }
            public string HienThi { get; set; }
            public string NguoiTao { get; set; }
            public string NgayTao { get; set; }
            public string NguoiSua { get; set; }
            public string NgaySua { get; set; }
            public string QuailityOrder { get; set; }
            public string QuailityPromotion { get; set; }
            public string TotalCbm { get; set; }
        }

        /// <summary>
        /// These settings are read once when the type is first used; FTPServer is joined directly
        /// to ThanhToan/ with no separator added.
        /// </summary>
        static string user = System.Configuration.ConfigurationManager.AppSettings["FTPUsername"];
        static string pass = System.Configuration.ConfigurationManager.AppSettings["FTPPassword"];
        static string ftp = System.Configuration.ConfigurationManager.AppSettings["FTPServer"] + "ThanhToan/";
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing session value gives a null Uid, which matches no entry, so the request is
            // redirected and the response ends.
            string Uid = (string)Session["WebUID"];
            if (!listIdAdmin.Any(m => m == Uid ))
            {
                Response.Redirect("../Default.aspx");
            }

        }
        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<Customer> LoadCustomers(HamDungChung.ajaxGet ajaxGet)
        {
            List<Customer> customers = new List<Customer>();
            // EnableSession lets this method read WebUID, and the ?. turns a missing session into
            // a null uid, which then fails the check below.
            string uid = (string)HttpContext.Current.Session?["WebUID"];
            // A denied user gets an empty list, not an error, so the client sees the same reply as
            // when there is no data.
            if (!new Customers().listIdAdmin.Contains(uid))
            {
                return customers;
            }
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            // For example, get "" keeps type "0" with an empty filter, while get "ABC" selects "4"
            // and sends "ABC"; a null get also differs from "" and so selects "4".
            string type = "0";
            if (ajaxGet.get != "")
            {
                type = "4";
            }
            // Apart from type and the filter in the third position, every argument is empty except
            // the fifteenth, which is "0".
            pr.DistributionCustomersParameter(type, "", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "0","");
            ds = siud.ScripSIUD(_connectionStringCARGO, "Web_s_distribution_customers", "swp", pr.pname, pr.pvalue);
            // A null DataSet leaves the list empty.
            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // Values are copied as they come, without the Trim used on the material
                        // page.
                        customers.Add(new Customer
                        {
                            Id = row["Id"].ToString(),
                            CustomerCode = row["CustomerCode"].ToString(),
                            CustomerName = row["CustomerName"].ToString(),
                            HouseNo = row["HouseNo"].ToString(),
                            Street = row["Street"].ToString(),
                            Disrict = row["Disrict"].ToString(),
                            Address = row["Address"].ToString(),
                            GroupCustomer = row["GroupCustomer"].ToString(),
                            Remark = row["Remark"].ToString(),
                            Route = row["Route"].ToString(),
                            City = row["City"].ToString(),
                            Vung = row["Vung"].ToString(),
                            ThanhPhoTinh = row["ThanhPhoTinh"].ToString(),
                            QuanHuyen = row["QuanHuyen"].ToString(),
                            QuocLo = row["QuocLo"].ToString(),
                            CachDC = row["CachDC"].ToString(),
                            HienThi = row["HienThi"].ToString(),
                            NguoiTao = row["NguoiTao"].ToString(),
                            NgayTao = row["NgayTao"].ToString(),
                            NguoiSua = row["NguoiSua"].ToString(),
                            NgaySua = row["NgaySua"].ToString(),
                            QuailityOrder = row["QuailityOrder"].ToString(),
                            QuailityPromotion = row["QuailityPromotion"].ToString(),
                            TotalCbm = row["TotalCbm"].ToString(),
                        });
                    }
                }
            }
            return customers;
        }

    }
}

/*
 * Serves the product page and its stock actions only to the user ids in a fixed list: Page_Load
 * redirects anyone else to ../Default.aspx, and each web method returns them an empty list or an
 * empty string. LoadProducts lists every product and LoadDOByProductId lists the rows tied to one
 * product id, both through Web_s_distribution_products. UpdateStock and UpdateStockZeroByProductId
 * send changes through Web_s_Distribution_deliveryorders. Every call uses the static siud on
 * _connectionStringCARGO with arguments from a fresh Pr, and the reads map the first table into
 * string-only classes. The static methods construct a Products object only to reach the instance
 * id list.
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
    public class Products : System.Web.UI.Page
    {
        private static SIUD siud = new SIUD();
        /// <summary>
        /// Matched as exact strings with the WebUID session value; it has one id more than the list
        /// on the customer page.
        /// </summary>
        List<string> listIdAdmin = new List<string>(new string[] { "1", "8", "9", "20", "12","29","94","21" });
        /// <summary>
        /// Row returned by LoadProducts; property names mirror the column names read, including
        /// _Weight and the Quaility spellings, and a null column arrives as an empty string.
        /// </summary>
        public class Product
        {
            public string ProductId { get; set; } 
            public string ProductName { get; set; } 
            public string ProductCode { get; set; }
            public string ProductType { get; set; }
            public string _Weight { get; set; }
            public string Leng { get; set; }
            public string Wide { get; set; }
            public string High { get; set; }
            public string Cbm { get; set; }
            public string Remark { get; set; }
            public string QuailityOrder { get; set; }
            public string QuailityPromotion { get; set; }
            public string QuailityStock { get; set; }
            public string QuailityPromotionStock { get; set; }
        }
        /// <summary>
        /// Row returned by LoadDOByProductId, carrying OrderNo, PoNo and the customer fields
        /// together with two stock quantities.
        /// </summary>
        public class DOwProductId
        {
            public string Id { get; set; }
            public string OrderNo { get; set; }
            public string PoNo { get; set; }
            public string CustomerCode { get; set; }
            public string CustomerName { get; set; }
            public string QuailityStock { get; set; }
            public string QuailityPromotionStock { get; set; }
        }

        /// <summary>
        /// These settings are read once when the type is first used; ftp is FTPServer with
        /// ThanhToan/ appended directly.
        /// </summary>
        static string user = System.Configuration.ConfigurationManager.AppSettings["FTPUsername"];
        static string pass = System.Configuration.ConfigurationManager.AppSettings["FTPPassword"];
        static string ftp = System.Configuration.ConfigurationManager.AppSettings["FTPServer"] + "ThanhToan/";
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing session value leaves Uid null, which matches no entry, so the request is
            // redirected.
            string Uid = (string)Session["WebUID"];
            if (!listIdAdmin.Any(m => m == Uid))
            {
                Response.Redirect("../Default.aspx");
            }

        }
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<Product> LoadProducts(HamDungChung.ajaxGet ajaxGet)
        {
            List<Product> products = new List<Product>();
            // The as cast gives null for a missing or non-string WebUID, which fails Contains, so
            // the empty list is returned.
            if (!new Products().listIdAdmin.Contains(HttpContext.Current.Session["WebUID"] as string)) return products;

            Pr pr = new Pr();
            // Sends a leading "0" and a "0" in the eleventh position with every other argument
            // empty, so the result does not depend on ajaxGet.
            pr.DistributionProductParameter("0", "", "", "", "", "", "", "", "", "", "0", "", "", "");
            DataSet ds = siud.ScripSIUD(_connectionStringCARGO, "Web_s_distribution_products", "swp", pr.pname, pr.pvalue);

            // A null DataSet yields an empty list.
            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        products.Add(new Product
                        {
                            ProductId = row["ProductId"].ToString(),
                            ProductName = row["ProductName"].ToString(),
                            ProductCode = row["ProductCode"].ToString(),
                            ProductType = row["ProductType"].ToString(),
                            _Weight = row["_Weight"].ToString(),
                            Leng = row["Leng"].ToString(),
                            Wide = row["Wide"].ToString(),
                            High = row["High"].ToString(),
                            Cbm = row["Cbm"].ToString(),
                            Remark = row["Remark"].ToString(),
                            QuailityOrder = row["QuailityOrder"].ToString(),
                            QuailityPromotion = row["QuailityPromotion"].ToString(),
                            QuailityStock = row["QuailityStock"].ToString(),
                            QuailityPromotionStock = row["QuailityPromotionStock"].ToString(),
                        });
                    }
                }
            }
            return products;
        }

        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<DOwProductId> LoadDOByProductId(HamDungChung.ajaxGet ajaxGet)
        {
            List<DOwProductId> DOwProductIds = new List<DOwProductId>();
            if (!new Products().listIdAdmin.Contains(HttpContext.Current.Session["WebUID"] as string)) return DOwProductIds;

            Pr pr = new Pr();
            // Uses the same layout as LoadProducts, but with a leading "4" and the product id from
            // ajaxGet.get in the third position.
            pr.DistributionProductParameter("4", "", ajaxGet.get, "", "", "", "", "", "", "", "0", "", "", "");
            DataSet ds = siud.ScripSIUD(_connectionStringCARGO, "Web_s_distribution_products", "swp", pr.pname, pr.pvalue);

            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        DOwProductIds.Add(new DOwProductId
                        {
                            Id = row["Id"].ToString(),
                            OrderNo = row["OrderNo"].ToString(),
                            PoNo = row["PoNo"].ToString(),
                            CustomerCode = row["CustomerCode"].ToString(),
                            CustomerName = row["CustomerName"].ToString(),
                            QuailityStock = row["QuailityStock"].ToString(),
                            QuailityPromotionStock = row["QuailityPromotionStock"].ToString(),
                            
                        });
                    }
                }
            }
            return DOwProductIds;
        }



        /// <summary>
        /// Makes one call per element with a leading "5": get1 goes in the fourth argument, get2
        /// and get3 in the nineteenth and twentieth, and the session uid in the twenty-sixth.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string UpdateStock(List<HamDungChung.ajaxGet3> listAjaxGet3)
        {
            string uid = (string)HttpContext.Current.Session["WebUID"];
            // A denied user gets an empty string instead of "ok", which lets the client tell the
            // two outcomes apart.
            if (!new Products().listIdAdmin.Contains(uid))
            {
                return "";
            }

            // Each item gets its own Pr and the returned DataSet is not read; an empty list sends
            // nothing but still answers "ok", and if one call throws, the later items are not
            // sent.
            foreach (var item in listAjaxGet3)
            {
                Pr pr = new Pr();
                pr.DistributionDeliveryOrderParameter("5", "", "", item.get1, "", "", "", "", "", "", "", "", "", "", "", "", "", "",item.get2, item.get3, "", "", "", "", "", uid, "", "", "", "","", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "","");
                DataSet ds = siud.ScripSIUD(_connectionStringCARGO, "Web_s_Distribution_deliveryorders", "swp", pr.pname, pr.pvalue);

            };
            return "ok";
        }

        /// <summary>
        /// Makes a single call with a leading "17", the key from ajaxGet.get in the fifteenth
        /// argument and uid in the twenty-sixth, which is the same uid slot UpdateStock uses.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string UpdateStockZeroByProductId(HamDungChung.ajaxGet ajaxGet)
        {
            string uid = (string)HttpContext.Current.Session["WebUID"];
            if (!new Products().listIdAdmin.Contains(uid))
            {
                return "";
            }

                Pr pr = new Pr();
                pr.DistributionDeliveryOrderParameter("17", "", "", "", "", "", "", "", "", "", "", "", "", "", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", uid, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
                // The returned DataSet is not read, so "ok" means only that no exception was
                // thrown.
                DataSet ds = siud.ScripSIUD(_connectionStringCARGO, "Web_s_Distribution_deliveryorders", "swp", pr.pname, pr.pvalue);

            return "ok";
        }


    }
}

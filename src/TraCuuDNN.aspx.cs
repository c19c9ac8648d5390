/*
 * Page with an AJAX-callable lookup. reDNNs passes the posted value to the Web_S_TraCuuHAWB stored
 * procedure on the cargo connection and returns each row of the first result table as a trimmed
 * HAWB, DNN and shipment triple.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using System.Web.Script.Serialization;
using System.Web.Configuration;
using IXROLIX.cs;

namespace IXROLIX
{
    public partial class TraCuuDNN : System.Web.UI.Page
    {
        private static string userid = "";
        private static IXROLIX.cs.SIUD siud = new IXROLIX.cs.SIUD();
        private static IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
        private static System.Data.DataSet ds = new System.Data.DataSet();
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Row shape returned to the caller; a script call to the web method receives it serialized
        /// as JSON.
        /// </summary>
        public class ReDNN
        {
            public string SoHAWB { get; set; }   
            public string SoDNN { get; set; }
            public string SoSHIPMENT { get; set; }
        }

        /// <summary>
        /// This is static and runs for any caller without page state. An empty first table or no
        /// table at all returns an empty list, and DBNull cells become empty strings through
        /// ToString.
        /// </summary>
        [WebMethod]
        public static List<ReDNN> reDNNs(HamDungChung.ajaxGet ajaxGet)
        {
            
            List<ReDNN> hang = new List<ReDNN>();
            // Fresh instances on each call keep concurrent requests from sharing pr's parameter
            // name and value arrays.
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
            IXROLIX.cs.SIUD siud = new IXROLIX.cs.SIUD();
            pr.reDNNParameter("0", ajaxGet.get);
            System.Data.DataSet ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_TraCuuHAWB", "swp", pr.pname, pr.pvalue);
            // This guards against a dataset with no tables; only Tables[0] is read, and any
            // further result sets are ignored.
            if (ds.Tables.Count>0)
            {
                for(int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    hang.Add(new ReDNN{
                        SoDNN = ds.Tables[0].Rows[i]["SoDNN"].ToString().Trim(),
                        SoHAWB = ds.Tables[0].Rows[i]["SoHAWB"].ToString().Trim(),
                        SoSHIPMENT = ds.Tables[0].Rows[i]["SoSHIPMENT"].ToString().Trim()
                    });
                }
            }
            
            return hang;
        }
    }
}

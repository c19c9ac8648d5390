/*
 * Answers a client-script call by running the Web_s_truyvanpo stored procedure on the CARGO
 * connection with the two posted values. It then copies the HAWB, TaiTrong and MaGiaoHang columns
 * of each row of the first result table into TruyVanPo objects, which are returned as JSON.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using IXROLIX.cs;

namespace IXROLIX
{
    public partial class TruyVanPO : System.Web.UI.Page
    {
        /// <summary>
        /// Static, so one instance serves every call to the static page method.
        /// </summary>
        private static SIUD siud = new SIUD();
        DateTime dt = new DateTime(2015, 07, 30);
        DateTime now = DateTime.Today;

        private List<string> pname = new List<string>();
        private List<string> pvalue = new List<string>();
        private string name_col2 = "";
        private string wug = "";

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<TruyVanPo> LoadTruyVan(IXROLIX.cs.HamDungChung.ajaxGet2 ajaxGet2)
        {
            List<TruyVanPo> list = new List<TruyVanPo>();
            Pr pr = new Pr();
            pr.TruyVanPOParameter(ajaxGet2.get1, ajaxGet2.get2);
            DataSet ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_s_truyvanpo", "swp", pr.pname, pr.pvalue);
            // With no table or no rows, the method returns an empty list rather than failing.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // ToString turns a database null into an empty string.
                    list.Add(new TruyVanPo
                    {
                        HAWB = row["HAWB"].ToString(),
                        TaiTrong = row["TaiTrong"].ToString(),
                        MaGiaoHang = row["MaGiaoHang"].ToString()
                    });
                }
            }
            return list;
        }

        /// <summary>
        /// Property names become the JSON keys the client reads.
        /// </summary>
        public class TruyVanPo
        {
            public string HAWB { get; set; }
            public string MaGiaoHang { get; set; }
            public string TaiTrong { get; set; }
        }
    }
}

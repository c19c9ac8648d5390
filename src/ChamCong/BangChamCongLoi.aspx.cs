/*
 * Serves one page method that reads clocking records from the timekeeping database through the
 * Ccbangchamcongloi stored procedure and returns them as a JSON list for client script. The
 * request's two values go, after a fixed leading "0", into the parameter builder. The first result
 * table is then mapped row by row into ChamCongLoiClass objects.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.Data;

namespace IXROLIX.ChamCong
{
    public partial class BangChamCongLoi : System.Web.UI.Page
    {
        #region "Khởi tạo"
        private string WUGroup = "";
        #endregion
        #region Method PageLoad
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
        #endregion
        #region Method Load/IUD //
        #region class
        public class ChamCongLoiClass
        {
            public string ChamCongId { get; set; }
            public string NhanVienId { get; set; }
            public string LoaiChamCong { get; set; }
            public string NgayGioChamCong { get; set; }
            public string TenNhanVien { get; set; }
        }
        #endregion
        /// <summary>
        /// Shared by every request of this page; SIUD has no fields and opens and closes its own
        /// connection on each call, so no state carries between requests.
        /// </summary>
        private static IXROLIX.cs.SIUD siud = new cs.SIUD();
        #region Load
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<ChamCongLoiClass> reChamCongLoi(cs.HamDungChung.ajaxGet2 ajaxGet2)
        {
            List<ChamCongLoiClass> list = new List<ChamCongLoiClass>();


            DataSet ds = new DataSet();
            IXROLIX.cs.Pr pr = new cs.Pr();
            pr.ChamCongLoiParameter("0", ajaxGet2.get1, ajaxGet2.get2);
            ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringChamCong, "Ccbangchamcongloi", "swp", pr.pname, pr.pvalue);

            // Each column is turned into text with ToString, so a database null becomes an empty
            // string and dates keep the server culture's default format.
            foreach (DataRow r in ds.Tables[0].Rows)
            {
                list.Add(new ChamCongLoiClass
                {
                    ChamCongId = r["ChamCongId"].ToString(),
                    NhanVienId = r["NhanVienId"].ToString(),
                    NgayGioChamCong = r["NgayGioChamCong"].ToString(),
                    LoaiChamCong = r["LoaiChamCong"].ToString(),
                    TenNhanVien = r["TenNhanVien"].ToString()
                });
            }
            return list;

        }
        #endregion

        #endregion
    }
}

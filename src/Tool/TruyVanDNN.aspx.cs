/*
 * Serves two page methods that client script calls for JSON. Each one passes two request values to
 * cs.Pr.TruyVanDNNParameter to build parameter name and value lists. It then runs the stored
 * procedure Webtruyvandnn on the cargo connection through cs.SIUD.ScripSIUD and copies each row of
 * the first result table into a flat string DTO. LoadTruyVan fills CTruyVan and LoadTruyVanChiTiet
 * fills CTruyVanChiTiet; both send the same procedure the same arguments and differ only in the
 * columns they read. The methods are static, create their own helpers per call and keep no state
 * between requests.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.Services;
using System.Web.Script.Serialization;
using System.Web.Script.Services;

namespace IXROLIX.Tool
{
    public partial class TruyVanDNN : System.Web.UI.Page
    {
        private DateTime dt = new DateTime(2015, 7, 30);
        private DateTime now = System.DateTime.Today;

        List<string> pname = new List<string>();
        List<string> pvalue = new List<string>();

        private string name_col2 = "";
        private string wug = "";
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        private static cs.SIUD siud = new cs.SIUD();

        /// <summary>
        /// Row shape returned by LoadTruyVan. Every value is the column's ToString() result, so
        /// dates, times and numbers arrive as text formatted by the server culture, and a database
        /// null becomes an empty string.
        /// </summary>
        public class CTruyVan
        {
            public string SoDNN { get; set; }
            public string NgayNhap { get; set; }
            public string GioNhap { get; set; }
            public string NgayXuat { get; set; }
            public string GioXuat { get; set; }
            public string SoKien { get; set; }
            public string TrongLuong { get; set; }
            public string NgayLamSLI { get; set; }
            public string GioLamSLI { get; set; }
            public string NgayCanXong { get; set; }
            public string GioCanXong { get; set; }
            public string FWD { get; set; }
            public string PO { get; set; }
            public string ViTri { get; set; }
            public string KichThuoc { get; set; }
            public string GhiChuDNN { get; set; }
        }

        /// <summary>
        /// Each call creates new SIUD and Pr instances, so parameter lists never carry over between
        /// requests.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<CTruyVan> LoadTruyVan(cs.HamDungChung.ajaxGet2 ajaxGet2)
        {
            List<CTruyVan> model = new List<CTruyVan>();
            cs.SIUD siud = new cs.SIUD();
            cs.Pr pr = new cs.Pr();
            // Fills pr.pname and pr.pvalue, which ScripSIUD then receives as parallel lists, so
            // this call has to come before the query.
            pr.TruyVanDNNParameter(ajaxGet2.get1, ajaxGet2.get2);
            DataSet ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Webtruyvandnn", "swp", pr.pname,
                pr.pvalue);
            // A result with no table or no rows gives an empty list instead of an exception, which
            // serialises as an empty JSON array.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow result in ds.Tables[0].Rows)
                {
                    // Indexing a DataRow by a column name the result lacks throws
                    // ArgumentException, so these sixteen names must match the procedure's columns
                    // exactly.
                    model.Add(new CTruyVan
                    {
                        SoDNN = result["SoDNN"].ToString(),
                        NgayNhap = result["NgayNhap"].ToString(),
                        GioNhap = result["GioNhap"].ToString(),
                        NgayXuat = result["NgayXuat"].ToString(),
                        GioXuat = result["GioXuat"].ToString(),
                        SoKien = result["SoKien"].ToString(),
                        TrongLuong = result["TrongLuong"].ToString(),
                        NgayLamSLI = result["NgayLamSLI"].ToString(),
                        GioLamSLI = result["GioLamSLI"].ToString(),
                        NgayCanXong = result["NgayCanXong"].ToString(),
                        GioCanXong = result["GioCanXong"].ToString(),
                        FWD = result["FWD"].ToString(),
                        PO = result["PO"].ToString(),
                        ViTri = result["ViTri"].ToString(),
                        KichThuoc = result["KichThuoc"].ToString(),
                        GhiChuDNN = result["GhiChuDNN"].ToString(),
                    });
                }
            }
            return model;
        }
        /// <summary>
        /// Detail row shape. Compared with CTruyVan it adds SoMAWB and Kien and has no NgayLamSLI,
        /// GioLamSLI or PO.
        /// </summary>
        public class CTruyVanChiTiet
        {
            public string SoMAWB { get; set; }
            public string SoDNN { get; set; }
            public string NgayNhap { get; set; }
            public string GioNhap { get; set; }
            public string NgayXuat { get; set; }
            public string GioXuat { get; set; }
            public string SoKien { get; set; }
            public string TrongLuong { get; set; }
            public string KichThuoc { get; set; }
            public string ViTri { get; set; }
            public string Kien { get; set; }
            public string NgayCanXong { get; set; }
            public string GioCanXong { get; set; }
            public string FWD { get; set; }
            public string GhiChuDNN { get; set; }
        }

        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<CTruyVanChiTiet> LoadTruyVanChiTiet(cs.HamDungChung.ajaxGet2 ajaxGet2)
        {
            List<CTruyVanChiTiet> model = new List<CTruyVanChiTiet>();
            cs.SIUD siud = new cs.SIUD();
            cs.Pr pr = new cs.Pr();
            // Same procedure and same two arguments as LoadTruyVan, so SoMAWB and Kien must be in
            // that same result set; if either is missing, this method throws while LoadTruyVan
            // still succeeds.
            pr.TruyVanDNNParameter(ajaxGet2.get1, ajaxGet2.get2);
            DataSet ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Webtruyvandnn", "swp", pr.pname,
                pr.pvalue);
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow result in ds.Tables[0].Rows)
                {
                    // These fifteen column names are read by name, so each must be present in the
                    // first result table.
                    model.Add(new CTruyVanChiTiet
                    {
                        SoMAWB = result["SoMAWB"].ToString(),
                        SoDNN = result["SoDNN"].ToString(),
                        NgayNhap = result["NgayNhap"].ToString(),
                        GioNhap = result["GioNhap"].ToString(),
                        NgayXuat = result["NgayXuat"].ToString(),
                        GioXuat = result["GioXuat"].ToString(),
                        SoKien = result["SoKien"].ToString(),
                        TrongLuong = result["TrongLuong"].ToString(),
                        KichThuoc = result["KichThuoc"].ToString(),
                        ViTri = result["ViTri"].ToString(),
                        Kien = result["Kien"].ToString(),
                        NgayCanXong = result["NgayCanXong"].ToString(),
                        GioCanXong = result["GioCanXong"].ToString(),
                        FWD = result["FWD"].ToString(),
                        GhiChuDNN = result["GhiChuDNN"].ToString()
                    });
                }
            }
            return model;
        }

        protected void btnTruyVan_Click(object sender, EventArgs e)
        {

        }

        protected void btnTruyVanChiTiet_Click(object sender, EventArgs e)
        {

        }


    }
}

/*
 * Returns the contents of four storage lists and a search over them as JSON from static page
 * methods. reRows runs Web_s_fm_storage once and splits its result set by position. The
 * even-numbered tables hold item rows for the ReKho10 to ReKho13 lists, and the odd table after
 * each holds a single value that is copied into ReRows. reTimKiem runs Web_S_FM_Storage_TimKiem
 * with two client strings and returns its matches in the ReKho10 shape. Item values are trimmed
 * before they are sent.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Data;
using System.Collections.Generic;
using System.Web.Services;
using System.Data.SqlClient;
using System.Web.Script.Services;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using OfficeOpenXml.Drawing;


using IXROLIX.cs;

namespace IXROLIX
{
    public partial class QuanLyKhoFM : System.Web.UI.Page
    {
        #region<Biến dùng chung trong lớp>

        static SIUD siud = new SIUD();

        #endregion

        #region<Page_load>
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        #endregion

        #region<QUẢN LÝ FM>

        /// <summary>
        /// Response envelope for reRows. ReRows is a public field rather than a property, and the
        /// JSON serializer used by ASP.NET page methods writes public fields too, so it still
        /// reaches the client. Its initial instance is replaced by reRows before return.
        /// </summary>
        public class listData
        {
            public List<ReKho10> reKho10s { get; set; }
            public List<ReKho11> reKho11s { get; set; }
            public List<ReKho12> reKho12s { get; set; }
            public List<ReKho13> reKho13s { get; set; }
            public ReRows ReRows = new ReRows();
        }

        /// <summary>
        /// Holds one value per list, each taken from the first row of the odd-numbered table that
        /// follows that list's item table. A value stays null when its table is empty.
        /// </summary>
        public class ReRows
        {
            public string RowKho10 { get; set; }
            public string RowKho11 { get; set; }
            public string RowKho12 { get; set; }
            public string RowKho13 { get; set; }

        }

        /// <summary>
        /// ReKho10 to ReKho13 have identical members, so their JSON objects share the same keys and
        /// client code can handle them alike.
        /// </summary>
        public class ReKho10
        {
            public string TenHang { get; set; }
            public string ChiTiet { get; set; }
            public string MaHang { get; set; }
            public string SoKien { get; set; }
            public string TrongLuong { get; set; }
            public string Vitri { get; set; }
        }
        public class ReKho11
        {
            public string TenHang { get; set; }
            public string ChiTiet { get; set; }
            public string MaHang { get; set; }
            public string SoKien { get; set; }
            public string TrongLuong { get; set; }
            public string Vitri { get; set; }
        }
        public class ReKho12
        {
            public string TenHang { get; set; }
            public string ChiTiet { get; set; }
            public string MaHang { get; set; }
            public string SoKien { get; set; }
            public string TrongLuong { get; set; }
            public string Vitri { get; set; }
     
        }
        public class ReKho13
        {
            public string TenHang { get; set; }
            public string ChiTiet { get; set; }
            public string MaHang { get; set; }
            public string SoKien { get; set; }
            public string TrongLuong { get; set; }
            public string Vitri { get; set; }
        }

        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static listData reRows(HamDungChung.ajaxGet ajaxGet)
        {
            // Expects at least eight tables, because reading Tables[7] throws when the procedure
            // returns fewer. If ds is null, every list comes back empty and every ReRows value
            // null, instead of an error.
            listData Data = new listData();
            ReRows getRows = new ReRows();
            List<ReKho10> reKho10s = new List<ReKho10>();
            List<ReKho11> reKho11s = new List<ReKho11>();
            List<ReKho12> reKho12s = new List<ReKho12>();
            List<ReKho13> reKho13s = new List<ReKho13>();
            Pr pr = new Pr();
            // This local SIUD hides the static field of the same name for the rest of the method.
            SIUD siud = new SIUD();
            // Only the mode "0" is passed, so the result does not depend on the request.
            pr.IUParameter("0");
            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_fm_storage", "swp", pr.pname, pr.pvalue);
            if (ds != null)
            {
                // For example, if the first row of table 1 holds rowsKho10 = 25, RowKho10 becomes
                // "25". These single values are not trimmed, unlike the item fields below.
                if (ds.Tables[1].Rows.Count > 0){
                    getRows.RowKho10 = ds.Tables[1].Rows[0]["rowsKho10"].ToString();
                }
                if (ds.Tables[3].Rows.Count > 0)
                {
                    getRows.RowKho11 = ds.Tables[3].Rows[0]["rowsKho11"].ToString();
                }
                if (ds.Tables[5].Rows.Count > 0)
                {
                    getRows.RowKho12 = ds.Tables[5].Rows[0]["rowsKho12"].ToString();
                }
                if (ds.Tables[7].Rows.Count > 0)
                {
                    getRows.RowKho13 = ds.Tables[7].Rows[0]["rowsKho13"].ToString();
                }
                // Table 0 feeds reKho10s, table 2 feeds reKho11s, table 4 feeds reKho12s and table
                // 6 feeds reKho13s. The pairing is fixed by position, so reordering the
                // procedure's result sets would swap the lists without any error.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow rows in ds.Tables[0].Rows)
                    {
                        reKho10s.Add(new ReKho10
                        {
                            TenHang = rows["TenHang"].ToString().Trim(),
                            ChiTiet = rows["ChiTiet"].ToString().Trim(),
                            MaHang = rows["MaHang"].ToString().Trim(),
                            SoKien = rows["SoKien"].ToString().Trim(),
                            TrongLuong = rows["TrongLuong"].ToString().Trim(),
                            Vitri = rows["ViTri"].ToString().Trim(),

                        });
                    }
                }
                if (ds.Tables[2].Rows.Count > 0)
                {
                    foreach (DataRow rows in ds.Tables[2].Rows)
                    {
                        reKho11s.Add(new ReKho11
                        {
                            TenHang = rows["TenHang"].ToString().Trim(),
                            ChiTiet = rows["ChiTiet"].ToString().Trim(),
                            MaHang = rows["MaHang"].ToString().Trim(),
                            SoKien = rows["SoKien"].ToString().Trim(),
                            TrongLuong = rows["TrongLuong"].ToString().Trim(),
                            Vitri = rows["Vitri"].ToString().Trim(),

                        });
                    }
                }
                if (ds.Tables[4].Rows.Count > 0)
                {
                    foreach (DataRow rows in ds.Tables[4].Rows)
                    {
                        reKho12s.Add(new ReKho12
                        {
                            TenHang = rows["TenHang"].ToString().Trim(),
                            ChiTiet = rows["ChiTiet"].ToString().Trim(),
                            MaHang = rows["MaHang"].ToString().Trim(),
                            SoKien = rows["SoKien"].ToString().Trim(),
                            TrongLuong = rows["TrongLuong"].ToString().Trim(),
                            Vitri = rows["ViTri"].ToString().Trim(),

                        });
                    }
                }
                if (ds.Tables[6].Rows.Count > 0)
                {
                    foreach (DataRow rows in ds.Tables[6].Rows)
                    {
                        reKho13s.Add(new ReKho13
                        {
                            TenHang = rows["TenHang"].ToString().Trim(),
                            ChiTiet = rows["ChiTiet"].ToString().Trim(),
                            MaHang = rows["MaHang"].ToString().Trim(),
                            SoKien = rows["SoKien"].ToString().Trim(),
                            TrongLuong = rows["TrongLuong"].ToString().Trim(),
                            Vitri = rows["ViTri"].ToString().Trim(),

                        });
                    }
                }

            }
            // The lists are assigned even when empty, so the client receives four arrays and never
            // null for them.
            Data.ReRows = getRows;
            Data.reKho10s = reKho10s;
            Data.reKho11s = reKho11s;
            Data.reKho12s = reKho12s;
            Data.reKho13s = reKho13s;

            return Data;
        }




        /// <summary>
        /// Search results are mapped into ReKho10 with the same trimmed fields whatever list they
        /// came from. get1 and get2 go to searchFMParameter after mode "0", in that order.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<ReKho10> reTimKiem(HamDungChung.ajaxGet2 ajaxGet2)
        {
            List<ReKho10> reKho10s = new List<ReKho10>();

            Pr pr = new Pr();
            SIUD siud = new SIUD();
            pr.searchFMParameter("0", ajaxGet2.get1, ajaxGet2.get2);
            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_FM_Storage_TimKiem", "swp", pr.pname, pr.pvalue);
            // Zero matching rows returns an empty list, not null.
            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow rows in ds.Tables[0].Rows)
                {
                    reKho10s.Add(new ReKho10
                    {
                        TenHang = rows["TenHang"].ToString().Trim(),
                        ChiTiet = rows["ChiTiet"].ToString().Trim(),
                        MaHang = rows["MaHang"].ToString().Trim(),
                        SoKien = rows["SoKien"].ToString().Trim(),
                        TrongLuong = rows["TrongLuong"].ToString().Trim(),
                        Vitri = rows["ViTri"].ToString().Trim(),

                    });
                }
            }
            return reKho10s;
        }
        #endregion
    }
}

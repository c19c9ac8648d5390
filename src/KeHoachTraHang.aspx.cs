/*
 * Serves a page whose static web methods return row lists to Ajax callers, and whose Page_Load
 * turns away visitors without access. Each web method reads the session key "WUGroup", builds
 * parameters through pr, runs siud.ScripSIUD on the cargo connection string, and copies the rows
 * of the first returned table into small string-only classes. Page_Load needs "WebUID" and a
 * "WUGroup" of "26" or "1" in the session. Both keys must be set before the page loads or a web
 * method is called.
 */
using IXROLIX.cs;
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace IXROLIX
{
    public partial class KeHoachTraHang : System.Web.UI.Page
    {
        /// <summary>
        /// Row shape returned by LoadKeHoachLayHang. Each property is the trimmed text of the data
        /// column with the same name.
        /// </summary>
        public class KeHoachLayHang
        {
            public String MAWB { get; set; }
            public String HAWB { get; set; }
            public String SoKienTB { get; set; }
            public String GM { get; set; }
            public String CM { get; set; }
            public String ChuyenBayTB { get; set; }
            public String NgayBayTB { get; set; }
            public String GioBayTB { get; set; }
            public String TenHang { get; set; }
            public String NgayNhanTB { get; set; }
            public String GioNhanTB { get; set; }
            public String FWDS { get; set; }
            public String TinhTrangTB { get; set; }
            public String GhiChuTB { get; set; }
            public String NgayYeuCauTraHang { get; set; }
            public String GioYeuCauTraHang { get; set; }
            public String DVTraHang { get; set; }
            public String MaKho { get; set; }
        }

        #region Variable
        static SIUD siud = new SIUD();
        #endregion

        #region Class
        /// <summary>
        /// Row shape returned by LoadDanhSachFWD, holding the untrimmed text of the "fwd" column.
        /// </summary>
        public class DanhSachFWD
        {
            public string fwd { get; set; }
        }

        #endregion

        #region Function
        [WebMethod]
        public static List<KeHoachLayHang> LoadKeHoachLayHang(HamDungChung.ajaxGet ajaxGet)
        {

            List<KeHoachLayHang> ltsCA = new List<KeHoachLayHang>();
            // A missing "WUGroup" key casts to null and matches neither value, so such callers get
            // an empty list rather than an error. An empty result therefore looks the same as
            // having no rows.
            if ((string)HttpContext.Current.Session["WUGroup"] != "26" && (string)HttpContext.Current.Session["WUGroup"] != "1") return ltsCA;
            SIUD siud = new SIUD();
            Pr pr = new Pr();
            DataSet ds;

            // Passes the caller's filter text to pr, whose pname and pvalue are handed to
            // ScripSIUD on the next line.
            pr.KeHoachLayHang(ajaxGet.get);
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Webkehoachtrahang", "swp", pr.pname, pr.pvalue);
            // A null DataSet, a DataSet with no tables, or zero rows all leave the list empty.
            // Only the first table is ever read.
            if (ds != null && ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // A DBNull cell becomes an empty string through ToString. A column name
                        // absent from the table makes the DataRow indexer throw.
                        ltsCA.Add(new KeHoachLayHang
                        {
                            MAWB = dr["MAWB"].ToString().Trim(),
                            HAWB = dr["HAWB"].ToString().Trim(),
                            SoKienTB = dr["SoKienTB"].ToString().Trim(),
                            GM = dr["GM"].ToString().Trim(),
                            CM = dr["CM"].ToString().Trim(),
                            ChuyenBayTB = dr["ChuyenBayTB"].ToString().Trim(),
                            NgayBayTB = dr["NgayBayTB"].ToString().Trim(),
                            GioBayTB = dr["GioBayTB"].ToString().Trim(),
                            TenHang = dr["TenHang"].ToString().Trim(),
                            NgayNhanTB = dr["NgayNhanTB"].ToString().Trim(),
                            GioNhanTB = dr["GioNhanTB"].ToString().Trim(),
                            FWDS = dr["FWDS"].ToString().Trim(),
                            TinhTrangTB = dr["TinhTrangTB"].ToString().Trim(),
                            GhiChuTB = dr["GhiChuTB"].ToString().Trim(),
                            NgayYeuCauTraHang = dr["NgayYeuCauTraHang"].ToString().Trim(),
                            GioYeuCauTraHang = dr["GioYeuCauTraHang"].ToString().Trim(),
                            DVTraHang = dr["DVTraHang"].ToString().Trim(),
                            MaKho = dr["MaKho"].ToString().Trim()
                        });
                    }
                }
            }
            return ltsCA;
        }

        [WebMethod]
        public static List<DanhSachFWD> LoadDanhSachFWD(HamDungChung.ajaxGet ajaxGet)
        {

            List<DanhSachFWD> ltsCA = new List<DanhSachFWD>();
            if ((string)HttpContext.Current.Session["WUGroup"] != "26" && (string)HttpContext.Current.Session["WUGroup"] != "1") return ltsCA;
            SIUD siud = new SIUD();
            Pr pr = new Pr();
            DataSet ds;

            // Runs the same named command as LoadKeHoachLayHang, but with an empty string in place
            // of the caller's input. It then reads only the "fwd" column.
            pr.KeHoachLayHang("");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Webkehoachtrahang", "swp", pr.pname, pr.pvalue);
            if (ds != null && ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        ltsCA.Add(new DanhSachFWD
                        {
                            fwd = dr["fwd"].ToString()
                        });
                    }
                }
            }
            return ltsCA;
        }

        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // Check quyền fwd
            if (Session["WebUID"] == null)
            {
                // Response.Redirect ends the request by default. The return keeps the ToString
                // call below from running on a null session value.
                Response.Redirect("Default.aspx");
                return;
            }
            string userid = Session["WebUID"].ToString();
            
            // Only the group values "26" and "1" fall through without a redirect.
            string LoaiUser = (string)Session["WUGroup"];
            if (LoaiUser == ("26") || LoaiUser == "1")
            {
            }
            else
            {
                // Any other group value, including null, is sent to Default.aspx.
                Response.Redirect("Default.aspx");
            }
            
        }
    }
}

/*
 * Serves a page's script calls through static page methods that read and write delivery and truck
 * records through stored procedures on the cargo connection string. Each method fills parameters
 * with one Pr call, whose first argument picks a mode, runs the procedure through SIUD.ScripSIUD,
 * and maps rows of the first result table into HangNhapPOD or TruckPOD objects by column name. The
 * five truck methods all call Web_S_Truck_POD and differ only in the mode and in which argument
 * slots carry values. Every method creates its own SIUD and Pr, so nothing is carried from one
 * call to the next. The write methods take the user ID from session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using System.Collections.Generic;
using IXROLIX.cs;
using System.Web.UI.HtmlControls;

namespace IXROLIX
{
    public partial class PODView : System.Web.UI.Page
    {

        /// <summary>
        /// Does nothing on load; all server work in this class happens in the static page methods
        /// below.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        private static SIUD siud = new SIUD();

        /// <summary>
        /// Page method returning every row that Web_S_QuanLyHangNhapGTK yields for the fixed
        /// arguments "1", "", "", each as a HangNhapPOD. A DataSet with no tables, or a first table
        /// with no rows, gives an empty list rather than null.
        /// </summary>
        [WebMethod]
        public static List<HangNhapPOD> rehangNhapPOD(HamDungChung.ajaxGet ajaxGet)
        {
            SIUD siud = new SIUD();
            Pr pr = new Pr();
            DataSet ds;
            List<HangNhapPOD> cnl = new List<HangNhapPOD>();
            // The arguments never change, so every call sends the same request to the procedure.
            pr.CapNhatGiaoHangParameter("1", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangNhapGTK", "swp", pr.pname, pr.pvalue);
            // This check keeps Tables[0] from throwing when the procedure returns no result set;
            // with zero rows the loop is skipped and the list stays empty.
            if (ds.Tables.Count != 0)
            {
                if (ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Columns are read by name, so a renamed or missing column makes the
                        // DataRow indexer throw ArgumentException. DBNull becomes "" through
                        // ToString. Most text columns are trimmed, but HAWB, SoKien, TrongLuong
                        // and the columns from ChuyenBayTT onward keep any padding the database
                        // returns. GioYeuCauTraHang is not set here and reaches the client as
                        // null.
                        cnl.Add(new HangNhapPOD
                        {
                            Invoice = dr["Invoice"].ToString().Trim(),
                            HAWB = dr["HAWB"].ToString(),
                            MAWB = dr["MAWB"].ToString().Trim(),
                            TenHang = dr["TenHang"].ToString().Trim(),
                            SoKien = dr["SoKien"].ToString(),
                            TrongLuong = dr["TrongLuong"].ToString(),
                            NCC_update_tu_KH = dr["NCC_update_tu_KH"].ToString().Trim(),
                            DiaChiGiaoHang = dr["DiaChiGiaoHang"].ToString().Trim(),
                            NguoiNhan_update_tu_KH = dr["NguoiNhan_update_tu_KH"].ToString().Trim(),
                            SoDTNguoiNhan_update_tu_KH = dr["SoDTNguoiNhan_update_tu_KH"].ToString().Trim(),
                            NgayYeuCauTraHang = dr["NgayYeuCauTraHang"].ToString().Trim(),
                            DVTraHang = dr["DVTraHang"].ToString().Trim(),
                            GhiChuHangTra = dr["GhiChuHangTra"].ToString().Trim(),
                            ChuyenBayTT = dr["ChuyenBayTT"].ToString(),
                            NgayBayTT = dr["NgayBayTT"].ToString(),
                            GioBayTT = dr["GioBayTT"].ToString(),
                            FWDS = dr["FWDS"].ToString(),
                            SoBU = dr["SoBU"].ToString(),
                            SoKienGiao = dr["SoKienGiao"].ToString(),
                            TrongLuong1 = dr["TrongLuong1"].ToString(),
                            REMARK = dr["REMARK"].ToString()
                        });
                    }
                }
            }
            return cnl;
        }

        /// <summary>
        /// Search form of rehangNhapPOD. It uses the same row mapping, but the rows come from
        /// Web_s_quanlyhangnhaptimkiempod with mode "0" and the five values sent by the client.
        /// </summary>
        [WebMethod]
        public static List<HangNhapPOD> rehangNhapPODTimKiem(HamDungChung.ajaxGet5 ajaxGet5)
        {
            SIUD siud = new SIUD();
            Pr pr = new Pr();
            DataSet ds;
            List<HangNhapPOD> cnl = new List<HangNhapPOD>();
            // The client's get1 is passed last, after get2 to get5 in order, so the slot order
            // does not follow the field numbering.
            pr.PODTimKiem("0", ajaxGet5.get2, ajaxGet5.get3, ajaxGet5.get4, ajaxGet5.get5, ajaxGet5.get1);
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlyhangnhaptimkiempod", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
            {
                if (ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Maps columns exactly as rehangNhapPOD does. A change to one mapping
                        // needs the same change in the other, or the two lists reach the client in
                        // different shapes.
                        cnl.Add(new HangNhapPOD
                        {
                            Invoice = dr["Invoice"].ToString().Trim(),
                            HAWB = dr["HAWB"].ToString(),
                            MAWB = dr["MAWB"].ToString().Trim(),
                            TenHang = dr["TenHang"].ToString().Trim(),
                            SoKien = dr["SoKien"].ToString(),
                            TrongLuong = dr["TrongLuong"].ToString(),
                            NCC_update_tu_KH = dr["NCC_update_tu_KH"].ToString().Trim(),
                            DiaChiGiaoHang = dr["DiaChiGiaoHang"].ToString().Trim(),
                            NguoiNhan_update_tu_KH = dr["NguoiNhan_update_tu_KH"].ToString().Trim(),
                            SoDTNguoiNhan_update_tu_KH = dr["SoDTNguoiNhan_update_tu_KH"].ToString().Trim(),
                            NgayYeuCauTraHang = dr["NgayYeuCauTraHang"].ToString().Trim(),
                            DVTraHang = dr["DVTraHang"].ToString().Trim(),
                            GhiChuHangTra = dr["GhiChuHangTra"].ToString().Trim(),
                            ChuyenBayTT = dr["ChuyenBayTT"].ToString(),
                            NgayBayTT = dr["NgayBayTT"].ToString(),
                            GioBayTT = dr["GioBayTT"].ToString(),
                            FWDS = dr["FWDS"].ToString(),
                            SoBU = dr["SoBU"].ToString(),
                            SoKienGiao = dr["SoKienGiao"].ToString(),
                            TrongLuong1 = dr["TrongLuong1"].ToString(),
                            REMARK = dr["REMARK"].ToString()
                        });
                    }
                }
            }
            return cnl;
        }

        /// <summary>
        /// Lists trucks using mode "0" with every other slot empty. Each row becomes a TruckPOD
        /// with all six fields trimmed.
        /// </summary>
        [WebMethod]
        public static List<TruckPOD> reTruckPOD(HamDungChung.ajaxGet ajaxGet)
        {
            SIUD siud = new SIUD();
            Pr pr = new Pr();
            DataSet ds;
            List<TruckPOD> cnl = new List<TruckPOD>();
            pr.TruckPODParameter("0", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_Truck_POD", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
            {
                if (ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        cnl.Add(new TruckPOD
                        {
                            ID = dr["ID"].ToString().Trim(),
                            BienSoXe = dr["BienSoXe"].ToString().Trim(),
                            LaiXe = dr["LaiXe"].ToString().Trim(),
                            SoDienThoai = dr["SoDienThoai"].ToString().Trim(),
                            SoCMND = dr["SoCMND"].ToString().Trim(),
                            TaiTrong = dr["TaiTrong"].ToString().Trim(),
                        });
                    }
                }
            }
            return cnl;
        }

        /// <summary>
        /// Fetches one truck by the ID in ajaxGet.get, sent in the second slot under mode "3". Only
        /// the first row is read. If no row comes back, the result is a TruckPOD whose properties
        /// are all null, not an error.
        /// </summary>
        [WebMethod]
        public static TruckPOD reTruckPODByID(HamDungChung.ajaxGet ajaxGet)
        {
            SIUD siud = new SIUD();
            Pr pr = new Pr();
            DataSet ds;
            TruckPOD cnl = new TruckPOD();
            pr.TruckPODParameter("3", ajaxGet.get, "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_Truck_POD", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
            {
                if (ds.Tables[0].Rows.Count != 0)
                {
                    cnl.ID = ds.Tables[0].Rows[0]["ID"].ToString().Trim();
                    cnl.BienSoXe = ds.Tables[0].Rows[0]["BienSoXe"].ToString().Trim();
                    cnl.LaiXe = ds.Tables[0].Rows[0]["LaiXe"].ToString().Trim();
                    cnl.SoDienThoai = ds.Tables[0].Rows[0]["SoDienThoai"].ToString().Trim();
                    cnl.SoCMND = ds.Tables[0].Rows[0]["SoCMND"].ToString().Trim();
                    cnl.TaiTrong = ds.Tables[0].Rows[0]["TaiTrong"].ToString().Trim();
                }
            }
            return cnl;
        }


        /// <summary>
        /// Sends the client value in the third slot under mode "2", the same slot insertTruckPOD
        /// fills from get1. It copies four fields from the first row; ID and BienSoXe stay null, so
        /// the result only adds details to a value the caller already holds.
        /// </summary>
        [WebMethod]
        public static TruckPOD LoadOrigin(HamDungChung.ajaxGet ajaxGet)
        {
            SIUD siud = new SIUD();
            Pr pr = new Pr();
            DataSet ds;
            TruckPOD cnl = new TruckPOD();
            pr.TruckPODParameter("2", "", ajaxGet.get, "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_Truck_POD", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
            {
                if (ds.Tables[0].Rows.Count != 0)
                {
                    cnl.LaiXe = ds.Tables[0].Rows[0]["LaiXe"].ToString().Trim();
                    cnl.SoDienThoai = ds.Tables[0].Rows[0]["SoDienThoai"].ToString().Trim();
                    cnl.SoCMND = ds.Tables[0].Rows[0]["SoCMND"].ToString().Trim();
                    cnl.TaiTrong = ds.Tables[0].Rows[0]["TaiTrong"].ToString().Trim();
                }
            }
            return cnl;
        }

        /// <summary>
        /// Inserts or updates a truck depending on get4. When get4 is "", mode "1" runs with an
        /// empty ID slot; otherwise mode "4" runs with get4 as the ID. A null get4 is not equal to
        /// "", so it takes the mode "4" branch.
        /// </summary>
        [WebMethod]
        public static string insertTruckPOD(HamDungChung.ajaxGet6 ajaxGet6)
        {
            SIUD siud = new SIUD();
            Pr pr = new Pr();
            DataSet ds;
            // Needs a WebUID entry in session. Without it, ToString is called on null and the
            // method throws before anything is written.
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            if(ajaxGet6.get4=="")
            {
                // The user ID sits in the eighth slot on insert and in the tenth slot on update
                // below, so keep both positions when changing either call. Apart from get4, which
                // picks the branch and supplies the ID, the client fields fill the same slots in
                // both calls.
                pr.TruckPODParameter("1", "", ajaxGet6.get1, ajaxGet6.get2, ajaxGet6.get3, ajaxGet6.get5, 
                    ajaxGet6.get6, userId, "", "", "");
                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_Truck_POD", "swp", pr.pname, pr.pvalue);
            }
            else
            {
                pr.TruckPODParameter("4", ajaxGet6.get4, ajaxGet6.get1, ajaxGet6.get2, ajaxGet6.get3, ajaxGet6.get5, 
                    ajaxGet6.get6, "", "", userId, "");
                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_Truck_POD", "swp", pr.pname, pr.pvalue);
            }
            // Returns "ok" whenever the procedure call returns without throwing.
            return "ok";
        }
        /// <summary>
        /// Runs mode "5" with the ID from ajaxGet.get and the user ID in the eighth slot, the same
        /// slot the insert path uses. Like insertTruckPOD, it needs WebUID in session.
        /// </summary>
        [WebMethod]
        public static string deleteTruckPOD(HamDungChung.ajaxGet ajaxGet)
        {
            SIUD siud = new SIUD();
            Pr pr = new Pr();
            DataSet ds;
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            pr.TruckPODParameter("5", ajaxGet.get, "", "", "", "", "", userId, "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_Truck_POD", "swp", pr.pname, pr.pvalue);
            return "ok";
        }
    }

    /// <summary>
    /// Row shape for both delivery lists. Every property is a string, so values reach the client
    /// exactly as ToString rendered them from the database.
    /// </summary>
    public class HangNhapPOD
    {
        public string Invoice { get; set; }
        public string HAWB { get; set; }
        public string MAWB { get; set; }
        public string TenHang { get; set; }
        public string SoKien { get; set; }
        public string TrongLuong { get; set; }
        public string NCC_update_tu_KH { get; set; }
        public string DiaChiGiaoHang { get; set; }
        public string NguoiNhan_update_tu_KH { get; set; }
        public string SoDTNguoiNhan_update_tu_KH { get; set; }
        public string NgayYeuCauTraHang { get; set; }
        public string GioYeuCauTraHang { get; set; }
        public string DVTraHang { get; set; }
        public string GhiChuHangTra { get; set; }
        public string ChuyenBayTT { get; set; }
        public string NgayBayTT { get; set; }
        public string GioBayTT { get; set; }
        public string FWDS { get; set; }
        public string SoBU { get; set; }
        public string SoKienGiao { get; set; }
        public string TrongLuong1 { get; set; }
        public string REMARK { get; set; }

    }

    /// <summary>
    /// Truck record returned by the truck read methods. A partly filled instance, such as the one
    /// from LoadOrigin, serializes its unset fields as null.
    /// </summary>
    public class TruckPOD
    {
        public string ID { get; set; }
        public string BienSoXe { get; set; }
        public string LaiXe { get; set; }
        public string SoDienThoai { get; set; }
        public string SoCMND { get; set; }
        public string TaiTrong { get; set; }
    }


}

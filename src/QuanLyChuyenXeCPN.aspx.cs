/*
 * Code-behind for a page whose static web methods list, delete, update and approve truck trips.
 * Every method goes through the stored procedure Web_S_HN_ChuyenPhatNhanh on
 * _connectionStringCARGO. The first argument of ChuyenPhatNhanhParameter picks the operation: "9"
 * lists, "12" deletes, "13" updates one row, and "15" approves. Each call builds a fresh Pr and
 * SIUD. ScripSIUD reads the list back as a DataSet, and UpdateSIUD performs the writes. The update
 * and approve methods take the current user from Session["WebUID"].
 */
using IXROLIX.cs;
using DevExpress.XtraReports.UI;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Mail;
using static IXROLIX.cs.HamDungChung;

namespace IXROLIX
{
    public class QuanLyChuyenXeCPN : System.Web.UI.Page
    {
        static SIUD siud = new SIUD();
        /// <summary>
        /// Empty; the page's work is done by the static web methods below, called from client
        /// script.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// One trip row as sent to the client, with every column carried as a trimmed string.
        /// </summary>
        public class QuanLyChuyenXe
        {
            public string MaTheoDoi { get; set; }
            public string BKSXe { get; set; }
            public string NgayGioThucTe { get; set; }
            public string TaiTrong { get; set; }
            public string DonViVanTai { get; set; }
            public string SoNiemPhong { get; set; }
            public string NgayGioGiaoHangXong { get; set; }
            public string DonDieuPhoi { get; set; }
            public string NguoiTao { get; set; }
            public string FullName2 { get; set; }
            public string NgayTao { get; set; }
        }
        [System.Web.Services.WebMethod]
        public static List<QuanLyChuyenXe> reChuyenXe(HamDungChung.ajaxGet ajaxGet)
        {
            List<QuanLyChuyenXe> danhSach = new List<QuanLyChuyenXe>();
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            //lay danh sach chuyen xe
            pr.ChuyenPhatNhanhParameter("9", "", "", "", "", "", "", "", "", "", "", "", "",
                                        "", "", "", "", "", "", "", "", "", "", "", "", "",
                                        "", "", "", "", "", "", "", "", "", "", "", "");
            // Indexing Tables[0] assumes the procedure returns at least one result table, and it
            // throws otherwise.
            DataSet ds = siud.ScripSIUD(_connectionStringCARGO, "Web_S_HN_ChuyenPhatNhanh", "swp", pr.pname, pr.pvalue);
            // With zero rows the caller gets an empty list, never null.
            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Columns are read by name, so a renamed column makes the DataRow indexer
                    // throw; DBNull values become empty strings through ToString.
                    danhSach.Add(new QuanLyChuyenXe()
                    {
                        MaTheoDoi = dr["MaTheoDoi"].ToString().Trim(),
                        BKSXe = dr["BKSXe"].ToString().Trim(),
                        NgayGioThucTe = dr["NgayGioThucTe"].ToString().Trim(),
                        TaiTrong = dr["TaiTrong"].ToString().Trim(),
                        DonViVanTai = dr["DonViVanTai"].ToString().Trim(),
                        SoNiemPhong = dr["SoNiemPhong"].ToString().Trim(),
                        NgayGioGiaoHangXong = dr["NgayGioGiaoHangXong"].ToString().Trim(),
                        DonDieuPhoi = dr["DonDieuPhoi"].ToString().Trim(),
                        NguoiTao = dr["NguoiTao"].ToString().Trim(),
                        FullName2 = dr["FullName2"].ToString().Trim(),
                        NgayTao = dr["NgayTao"].ToString().Trim()
                    });
                }
            }
            return danhSach;
        }

        [System.Web.Services.WebMethod]
        public static string DeleteMaTheoDoi(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            //xoa chuyen xe
            pr.ChuyenPhatNhanhParameter("12", "", "", "", "", "", "", "", "", "", "", "", "",
                                        "", "", "", "", "", "", "", "", "", "", "", "", "",
                                        "", "", ajaxGet.get, "", "", "", "", "", "", "", "", "");
            siud.UpdateSIUD(_connectionStringCARGO, "Web_S_HN_ChuyenPhatNhanh", "swp", pr.pname, pr.pvalue);
            return "ok";
        }
        public class CPNMaTheoDoi
        {
            public string Id { get; set; }
            public string SoTMS { get; set; }
            public string SoInvoice { get; set; }
            public string HAWB { get; set; }
            public string BU { get; set; }
            public string Carton { get; set; }
            public string Pallet { get; set; }
            public string GW { get; set; }
            public string DiaChiGiaoHang { get; set; }
            public string NguoiNhanHang { get; set; }
            public string SDTNguoiNhanHang { get; set; }
            public string NgayGioThucTe { get; set; }
            public string GhiChu { get; set; }
            public string NCC { get; set; }
            public string PCS { get; set; }
            public string SDT { get; set; }
            public string TenLaiXe { get; set; }
            public string BKSXe { get; set; }
            public string SoSeal { get; set; }
            public string TaiTrong { get; set; }
            public string PIC { get; set; }
        }
        [System.Web.Services.WebMethod]
        public static string UpdateChuyenXe(List<CPNMaTheoDoi> DataInput)
        {
            // Read before the try block: when the session has no WebUID, the
            // NullReferenceException escapes instead of becoming "lỗi".
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            // update chuyen xe
            try
            {
                // Rows are sent one call at a time. An empty list makes no calls and returns "ok".
                // When a later row throws, rows already sent are not undone here.
                foreach (CPNMaTheoDoi row in DataInput)
                {
                    // Argument positions are fixed: Id 2, HAWB 3, PCS 4, SoTMS 7, SoInvoice 8, PIC
                    // 11, BU 14, GhiChu 24, userId 26 and DiaChiGiaoHang 35, out of 38.
                    pr.ChuyenPhatNhanhParameter("13", row.Id, row.HAWB, row.PCS, "", "", row.SoTMS, row.SoInvoice, "", "", row.PIC,
                                                "", "", row.BU, "",
                                                "", "", "", "", "", "", "", "", row.GhiChu, "", userId, "", "", "", "", "", "",
                                                "", "", row.DiaChiGiaoHang, "", "", "");
                    siud.UpdateSIUD(_connectionStringCARGO, "Web_S_HN_ChuyenPhatNhanh", "swp", pr.pname, pr.pvalue);
                }
            }
            catch (Exception)
            {
                // Any exception, including a null DataInput, is swallowed, and the caller only
                // sees this string.
                return "lỗi";
            }
            return "ok";
        }

        /// <summary>
        /// duyệt
        /// </summary>
        /// <param name="ajaxGet4"></param>
        /// <returns></returns>
        [System.Web.Services.WebMethod]
        public static string UpdateDuyetChuyenXe(HamDungChung.ajaxGet4 ajaxGet4)
        {
            // As in UpdateChuyenXe, a missing WebUID throws here, outside the try block.
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            try
            {
                // Operation "15" puts get2 at 23, userId at 26, get1 at 29 (the same slot the
                // delete uses for its key), get4 at 36 and get3 at 38.
                pr.ChuyenPhatNhanhParameter("15", "", "", "", "", "", "", "", "", "", "", "", "",
                                            "", "", "", "", "", "", "", "", "", ajaxGet4.get2, "", "", userId, "", "", ajaxGet4.get1, "", "", "",
                                            "", "", "", ajaxGet4.get4, "", ajaxGet4.get3);
                siud.UpdateSIUD(_connectionStringCARGO, "Web_S_HN_ChuyenPhatNhanh", "swp", pr.pname, pr.pvalue);
            }
            catch (Exception)
            {
                return "lỗi";
            }
            // Reached only when UpdateSIUD completed without throwing.
            return "ok";
        }

    }
}

/*
 * Runs an admin-only ASP.NET page that lists, checks, inserts, updates and deletes meal
 * registrations and exports monthly meal reports as Excel files to an FTP folder. Each static web
 * method first calls LaAdmin, then calls siud.ScripSIUD with the stored procedure
 * "QL_SuatAn_DangKi" or "QL_SuatAn_BaoCao", passing an operation code as the first parameter
 * argument, and maps the first result table into the small DTO classes below. The two export
 * methods query report rows, then call an upload method, which calls a workbook builder. That
 * builder fills a downloaded template and tallies meals per day in static arrays through
 * getBuaAnTheoNgay. The static counters and maNV are shared by every request, so each builder runs
 * its whole fill loop under baoCaoLock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using System.Web.Services;
using Newtonsoft.Json;
using System.Net;
using System.IO;
using OfficeOpenXml.Style;
using OfficeOpenXml;
using System.Security.Cryptography;

namespace IXROLIX
{
    /// <summary>
    /// Code-behind whose real work is in static [WebMethod] page methods; the instance side only
    /// guards page access in Page_Load.
    /// </summary>
    public class QuanLySuatAn : System.Web.UI.Page
    {
        private string io = "";
        /// <summary>
        /// Session "WebUID" values allowed into the page and its web methods; the comparison is
        /// exact string equality, so a missing session value (null) never matches.
        /// </summary>
        private static readonly List<string> listIdAdmin = new List<string>(new string[] { "1", "117", "192", "130", "21", "29", "74", "78" });
        /// <summary>
        /// One instance shared by all requests and all methods for every stored-procedure call.
        /// </summary>
        private static cs.SIUD siud = new cs.SIUD();
        /// <summary>
        /// FTP credentials and the base folder are read from AppSettings once, when the type is
        /// first initialised; ftp always ends in "SuatAn/", so report paths are ftp + "BaoCao/" and
        /// templates are ftp + "Template/".
        /// </summary>
        private static string user = System.Configuration.ConfigurationManager.AppSettings["FTPUsername"];
        private static string pass = System.Configuration.ConfigurationManager.AppSettings["FTPPassword"];
        private static string ftp = System.Configuration.ConfigurationManager.AppSettings["FTPServer"] + "SuatAn/";
        /// <summary>
        /// Maps a day index (day of month minus one) to its worksheet column: index 0 is G, index 2
        /// is I, index 30 is AK, giving 31 day columns before the total column AL.
        /// </summary>
        private static string[] thangToCol = new string[] { "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z", "AA", "AB", "AC", "AD", "AE", "AF", "AG", "AH", "AI", "AJ", "AK" };
        /// <summary>
        /// Per-day meal counters for the employee block being built, indexed by day minus one;
        /// getBuaAnTheoNgay increments them and the builders reset all four after each block is
        /// written.
        /// </summary>
        private static int[] buaAnSang = new int[31];
        private static int[] buaAnTrua = new int[31];
        private static int[] buaAnToi = new int[31];
        private static int[] buaAnDem = new int[31];
        /// <summary>
        /// Employee code of the previous report row while a workbook is built; a change in value
        /// marks the start of a new two-row block.
        /// </summary>
        private static string maNV = "";
        /// <summary>
        /// Running sum of Trưa and Tối counts for the current block, written to column AL and then
        /// zeroed.
        /// </summary>
        private static int tongSuatan = 0;
        /// <summary>
        /// Serialises the workbook builders, because both mutate the static counters, maNV and
        /// tongSuatan above.
        /// </summary>
        private static readonly object baoCaoLock = new object();

        /// <summary>
        /// Redirects any session whose WebUID is not in listIdAdmin to Default.aspx; static page
        /// methods do not run this, which is why each one repeats the check through LaAdmin.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            var uid = Session["WebUID"] as string;
            if (!listIdAdmin.Any(x => x == uid))
            {
                Response.Redirect("Default.aspx");
            }
        }

        /// <summary>
        /// Same membership test as Page_Load, but reads the session through HttpContext.Current
        /// because the web methods are static and have no page instance.
        /// </summary>
        private static bool LaAdmin()
        {
            var uid = HttpContext.Current.Session["WebUID"] as string;
            return listIdAdmin.Any(x => x == uid);
        }



       

        /// <summary>
        /// One row of a report query; the builders read MaNV, NgayGioAn, BuaAn, TenNhanVien,
        /// KTTenViTri and ID, and XuatSuatAn also fills GhiChu.
        /// </summary>
        public class QL_SuatAn_Excel
        {
            public string ID { get; set; }
            public string MaNV { get; set; }
            public string NgayGioAn { get; set; }
            public string BuaAn { get; set; }
            public string GhiChu { get; set; }
            public string HienThi { get; set; }
            public string NgayTao { get; set; }
            public string NguoiTao { get; set; }
            public string NgaySua { get; set; }
            public string NguoiSua { get; set; }
            public string TenNhanVien { get; set; }
            public string Congty { get; set; }
            public string KTTenViTri { get; set; }
        }

        /// <summary>
        /// Used both as a listing row and as input for CheckSuatAn and InsertSuatAn, which read
        /// MaNV, Congty, BoPhan, Soluongsuat, NgayAn and Buaan from each item.
        /// </summary>
        public class QL_SuatAn
        {
            public string Hovaten { get; set; }
            public string MaNV { get; set; }
            public string Congty { get; set; }
            public string BoPhan { get; set; }
            public string Soluongsuat { get; set; }
            public string NgayAn { get; set; }
            public string Buaan { get; set; }
            public string Ghichu { get; set; }
            public string TenNhanVien { get; set; }
            public string NguoiDangKy { get; set; }
            public string ID { get; set; }
            public string Ngaygiodangky { get; set; }
            public string NgayGioAnCuoi { get; set; }
            public string BuaAnTrongNgay { get; set; }
        }
        /// <summary>
        /// Employee row; reBoPhan fills only BoPhan and TenViTri, while reNhanVien and
        /// reNhanVienTheoCongTy fill every field except TenViTri.
        /// </summary>
        public class NhanVien
        {
            public string NhanVienID { get; set; }
            public string TenNhanVien { get; set; }
            public string SDT { get; set; }
            public string NgaySinh { get; set; }
            public string TenChucDanh { get; set; }
            public string BoPhan { get; set; }
            public string BoPhan2 { get; set; }
            public string CongTy { get; set; }
            public string TenViTri { get; set; }
        }
        /// <summary>
        /// Holds the single sangDK column returned by operation code "8".
        /// </summary>
        public class ThongKeSuatAn
        {
            public string sangDK { get; set; }
        }
        /// <summary>
        /// Holds the CheckSuatAn column, one instance per row returned by operation code "9".
        /// </summary>
        public class CheckDangKySuatAn
        {
            public string CheckSuatAn { get; set; }
        }

        /// <summary>
        /// Lists registrations with operation code "0", passing get1 and get2 in the seventh and
        /// eighth parameter slots; returns an empty list for non-admins or when no rows come back.
        /// </summary>
        [WebMethod]
        public static List<QL_SuatAn> reSuatan(cs.HamDungChung.ajaxGet2 ajaxGet2)
        {
            if (!LaAdmin()) return new List<QL_SuatAn>();
            cs.Pr pr = new cs.Pr();
            DataSet ds;
            List<QL_SuatAn> lstItem = new List<QL_SuatAn>();
            // The parameter call takes 16 positional strings; the first is the operation code and
            // empty strings fill unused slots, so slot order must match the other calls exactly.
            pr.SuatAnParameter("0", "", "", "", "", "", ajaxGet2.get1, ajaxGet2.get2, "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD("HRConnectionString", "QL_SuatAn_DangKi", "swp", pr.pname, pr.pvalue);
            // Every column value is trimmed with ToString().Trim(), so a DBNull column becomes an
            // empty string instead of null.
            if (ds.Tables[0].Rows.Count != 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    lstItem.Add(new QL_SuatAn
                    {
                        Congty = dr["Congty"].ToString().Trim(),
                        BoPhan = dr["BoPhan"].ToString().Trim(),
                        Soluongsuat = dr["Soluongsuat"].ToString().Trim(),
                        NgayAn = dr["NgayAn"].ToString().Trim(),
                        Buaan = dr["Buaan"].ToString().Trim(),
                        Ghichu = dr["Ghichu"].ToString().Trim(),
                        TenNhanVien = dr["TenNhanVien"].ToString().Trim(),
                        NguoiDangKy = dr["NguoiDangKy"].ToString().Trim(),
                        ID = dr["ID"].ToString().Trim(),
                        Ngaygiodangky = dr["Ngaygiodangky"].ToString().Trim(),
                        NgayGioAnCuoi = dr["NgayGioAnCuoi"].ToString().Trim(),
                        BuaAnTrongNgay = dr["BuaAnTrongNgay"].ToString().Trim(),
                    });
                }

            }
            return lstItem;
        }
        /// <summary>
        /// Loads the employee list with operation code "4" and no other parameters; the ajaxGet
        /// argument is not read.
        /// </summary>
        [WebMethod]
        public static List<NhanVien> reNhanVien(cs.HamDungChung.ajaxGet ajaxGet)
        {
            if (!LaAdmin()) return new List<NhanVien>();
            cs.Pr pr = new cs.Pr();
            DataSet ds;
            List<NhanVien> lstItem = new List<NhanVien>();
            pr.SuatAnParameter("4", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD("HRConnectionString", "QL_SuatAn_DangKi", "swp", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count != 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    lstItem.Add(new NhanVien
                    {
                        NhanVienID = dr["NhanVienID"].ToString().Trim(),
                        TenNhanVien = dr["TenNhanVien"].ToString().Trim(),
                        SDT = dr["SDT"].ToString().Trim(),
                        NgaySinh = dr["NgaySinh"].ToString().Trim(),
                        TenChucDanh = dr["TenChucDanh"].ToString().Trim(),
                        BoPhan = dr["BoPhan"].ToString().Trim(),
                        BoPhan2 = dr["BoPhan2"].ToString().Trim(),
                        CongTy = dr["CongTy"].ToString().Trim(),
                    });
                }
            }
            return lstItem;
        }
        /// <summary>
        /// Runs operation code "8" with ajaxGet.get in the seventh slot, the same slot InsertSuatAn
        /// uses for NgayAn, and returns each row's sangDK value.
        /// </summary>
        [WebMethod]
        public static List<ThongKeSuatAn> reThongKeSuatAn(cs.HamDungChung.ajaxGet ajaxGet)
        {
            if (!LaAdmin()) return new List<ThongKeSuatAn>();
            cs.Pr pr = new cs.Pr();
            DataSet ds;
            List<ThongKeSuatAn> lstItem = new List<ThongKeSuatAn>();
            pr.SuatAnParameter("8", "", "", "", "", "", ajaxGet.get, "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD("HRConnectionString", "QL_SuatAn_DangKi", "swp", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count != 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    lstItem.Add(new ThongKeSuatAn
                    {
                        sangDK = dr["sangDK"].ToString().Trim(),
                    });
                }
            }
            return lstItem;
        }
        /// <summary>
        /// Runs operation code "7" with get1 and get2 in the fourth and fifth slots, where
        /// InsertSuatAn places Congty and BoPhan; the result has the same column mapping as
        /// reNhanVien.
        /// </summary>
        [WebMethod]
        public static List<NhanVien> reNhanVienTheoCongTy(cs.HamDungChung.ajaxGet2 ajaxGet2)
        {
            if (!LaAdmin()) return new List<NhanVien>();
            cs.Pr pr = new cs.Pr();
            DataSet ds;
            List<NhanVien> lstItem = new List<NhanVien>();
            pr.SuatAnParameter("7", "", "", ajaxGet2.get1, ajaxGet2.get2, "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD("HRConnectionString", "QL_SuatAn_DangKi", "swp", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count != 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    lstItem.Add(new NhanVien
                    {
                        NhanVienID = dr["NhanVienID"].ToString().Trim(),
                        TenNhanVien = dr["TenNhanVien"].ToString().Trim(),
                        SDT = dr["SDT"].ToString().Trim(),
                        NgaySinh = dr["NgaySinh"].ToString().Trim(),
                        TenChucDanh = dr["TenChucDanh"].ToString().Trim(),
                        BoPhan = dr["BoPhan"].ToString().Trim(),
                        BoPhan2 = dr["BoPhan2"].ToString().Trim(),
                        CongTy = dr["CongTy"].ToString().Trim(),
                    });
                }
            }
            return lstItem;
        }
        /// <summary>
        /// Runs operation code "6" with ajaxGet.get in the fourth slot and keeps only BoPhan and
        /// TenViTri from each row.
        /// </summary>
        [WebMethod]
        public static List<NhanVien> reBoPhan(cs.HamDungChung.ajaxGet ajaxGet)
        {
            if (!LaAdmin()) return new List<NhanVien>();
            cs.Pr pr = new cs.Pr();
            DataSet ds;
            List<NhanVien> lstItem = new List<NhanVien>();
            pr.SuatAnParameter("6", "", "", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD("HRConnectionString", "QL_SuatAn_DangKi", "swp", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count != 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    lstItem.Add(new NhanVien
                    {
                        BoPhan = dr["BoPhan"].ToString().Trim(),
                        TenViTri = dr["TenViTri"].ToString().Trim(),
                    });
                }
            }
            return lstItem;
        }
        /// <summary>
        /// Fetches one registration by ID with operation code "5"; only Buaan, Soluongsuat, NgayAn
        /// and Ghichu are copied from the first row, and further rows are ignored.
        /// </summary>
        [WebMethod]
        public static QL_SuatAn reSuatAnByID(cs.HamDungChung.ajaxGet ajaxGet)
        {
            if (!LaAdmin()) return new QL_SuatAn();
            cs.Pr pr = new cs.Pr();
            DataSet ds;
            QL_SuatAn lstItem = new QL_SuatAn();
            pr.SuatAnParameter("5", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD("HRConnectionString", "QL_SuatAn_DangKi", "swp", pr.pname, pr.pvalue);
            // With no matching row, an empty QL_SuatAn with all-null fields is returned rather
            // than null.
            if (ds.Tables[0].Rows.Count != 0)
            {
                lstItem.Buaan = ds.Tables[0].Rows[0]["Buaan"].ToString().Trim();
                lstItem.Soluongsuat = ds.Tables[0].Rows[0]["Soluongsuat"].ToString().Trim();
                lstItem.NgayAn = ds.Tables[0].Rows[0]["NgayAn"].ToString().Trim();
                lstItem.Ghichu = ds.Tables[0].Rows[0]["Ghichu"].ToString().Trim();
            }
            return lstItem;
        }
        /// <summary>
        /// Runs operation code "9" once per input item with the same slot layout as InsertSuatAn
        /// and flattens every returned row into one list; the output lines up one-to-one with the
        /// input only when each call returns exactly one row.
        /// </summary>
        [WebMethod]
        public static List<CheckDangKySuatAn> CheckSuatAn(List<QL_SuatAn> nhanvienItem)
        {
            if (!LaAdmin()) return new List<CheckDangKySuatAn>();
            cs.Pr pr = new cs.Pr();
            DataSet ds;
            string reMessage = "ok";
            // This method records Session "WebUID" in the twelfth slot, while InsertSuatAn puts
            // Session "WNVID" in that same slot.
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            List<CheckDangKySuatAn> lstItemCheckDangKySuatAn = new List<CheckDangKySuatAn>();
            // An exception stops the loop, and the results gathered for earlier items are still
            // returned without any error marker.
            try
            {
                foreach (QL_SuatAn nv in nhanvienItem)
                {
                    pr.SuatAnParameter("9", "", nv.MaNV, nv.Congty, nv.BoPhan, nv.Soluongsuat, nv.NgayAn, nv.Buaan, "", "", "", userId, "", "", "", "");
                    ds = siud.ScripSIUD("HRConnectionString", "QL_SuatAn_DangKi", "swp", pr.pname, pr.pvalue);
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            lstItemCheckDangKySuatAn.Add(new CheckDangKySuatAn
                            {
                                CheckSuatAn = dr["CheckSuatAn"].ToString().Trim(),
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                reMessage = "lỗi";
            }
           
            return lstItemCheckDangKySuatAn;
        }
        /// <summary>
        /// Inserts each item with operation code "1", one stored-procedure call per item, and
        /// returns "ok" or "lỗi".
        /// </summary>
        [WebMethod]
        public static string InsertSuatAn(List<QL_SuatAn> nhanvienItem)
        {
            if (!LaAdmin()) return "lỗi";
            cs.Pr pr = new cs.Pr();
            DataSet ds;
            string reMessage = "ok";
            string userId = HttpContext.Current.Session["WNVID"].ToString();
            try
            {
                // Calls are made one at a time and not in a shared transaction here, so if item
                // three of five throws, items one and two have already been sent and the method
                // returns "lỗi".
                foreach (QL_SuatAn nv in nhanvienItem)
                {
                    pr.SuatAnParameter("1", "", nv.MaNV, nv.Congty, nv.BoPhan, nv.Soluongsuat, nv.NgayAn, nv.Buaan, "", "", "", userId, "", "", "", "");
                    ds = siud.ScripSIUD("HRConnectionString", "QL_SuatAn_DangKi", "swp", pr.pname, pr.pvalue);
                }
            }
            catch (Exception ex)
            {
                reMessage = "lỗi";
            }
            return reMessage;
        }
        /// <summary>
        /// Updates one registration with operation code "2": get5 goes into the second slot (the ID
        /// slot reSuatAnByID uses), get1 into the sixth, get3 into the seventh, get2 into the
        /// eighth and get4 into the tenth.
        /// </summary>
        [WebMethod]
        public static string updateSuatAn(cs.HamDungChung.ajaxGet5 ajaxGet5)
        {
            if (!LaAdmin()) return "lỗi";
            cs.Pr pr = new cs.Pr();
            DataSet ds;
            string userId = HttpContext.Current.Session["WNVID"].ToString();
            // The user id goes into the fourteenth slot here and in deleteSuatAn, unlike the
            // twelfth slot used by InsertSuatAn and CheckSuatAn.
            pr.SuatAnParameter("2", ajaxGet5.get5, "", "", "", ajaxGet5.get1, ajaxGet5.get3, ajaxGet5.get2, "", ajaxGet5.get4, "", "", "", userId, "", "");
            ds = siud.ScripSIUD("HRConnectionString", "QL_SuatAn_DangKi", "swp", pr.pname, pr.pvalue);
            // Returns "ok" after the call without checking the DataSet; an exception from the call
            // reaches the caller uncaught.
            return "ok";
        }
        /// <summary>
        /// Deletes with operation code "3": the registration id goes into the second slot and
        /// Session "WebUID" into the fourteenth; the result is always "ok" unless the call throws.
        /// </summary>
        [WebMethod]
        public static string deleteSuatAn(cs.HamDungChung.ajaxGet ajaxGet)
        {
            if (!LaAdmin()) return "lỗi";
            cs.Pr pr = new cs.Pr();
            DataSet ds;
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            pr.SuatAnParameter("3", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", userId, "", "");
            ds = siud.ScripSIUD("HRConnectionString", "QL_SuatAn_DangKi", "swp", pr.pname, pr.pvalue);
            return "ok";
        }

        /// <summary>
        /// Builds the registration report: runs report code "1" on "QL_SuatAn_BaoCao" with get1 and
        /// get2, then uploads a workbook named from those same two values.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string XuatSuatAnDangKi(cs.HamDungChung.ajaxGet3 ajaxGet3)
        {
            if (!LaAdmin()) return "lỗi";
            cs.Pr pr = new cs.Pr();
            DataSet ds;
            string reMessage = "";
            List<QL_SuatAn_Excel> lstItem = new List<QL_SuatAn_Excel>();
            pr.BaoCaoSuatAnParameter("1", ajaxGet3.get1, ajaxGet3.get2);
            ds = siud.ScripSIUD("HRConnectionString", "QL_SuatAn_BaoCao", "swp", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count != 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // ID and GhiChu are not filled here, so the builder writes a null ID into
                    // column B.
                    lstItem.Add(new QL_SuatAn_Excel
                    {
                        Congty = dr["Congty"].ToString().Trim(),
                        MaNV = dr["MaNV"].ToString().Trim(),
                        NgayGioAn = dr["NgayGioAn"].ToString().Trim(),
                        BuaAn = dr["BuaAn"].ToString().Trim(),
                        TenNhanVien = dr["TenNhanVien"].ToString().Trim(),
                        KTTenViTri = dr["KTTenViTri"].ToString().Trim()

                    });
                }
            }
            // The upload runs only when rows exist; this guarantees the builder sets row_last,
            // because its border range "A4:AN" + row_last would otherwise have no row number.
            if (lstItem.Count > 0)
            {
                // For example, get1 "5" yields a file name starting "SuatAn_DangKi_Thang_5_Nam_",
                // followed by get2.
                Save_BaoCao_SuatAnDangKiExcelToFTP("SuatAn_DangKi_Thang_" + ajaxGet3.get1 + "_Nam_" + ajaxGet3.get2, ajaxGet3.get1, ajaxGet3.get2, lstItem);
                reMessage = "ok";

            }
            else
            {
                reMessage = "lỗi";
            }
            return reMessage;
        }
        /// <summary>
        /// Builds the workbook stream, then uploads its bytes with FTP STOR to ftp + "BaoCao/" +
        /// filename + ".xlsx" in passive binary mode; save_thang and save_nam are only passed on to
        /// the builder.
        /// </summary>
        public static void Save_BaoCao_SuatAnDangKiExcelToFTP(String filename, string save_thang, string save_nam, List<QL_SuatAn_Excel> save_ChamComs)
        {
            using (Stream fileOPStream = Create_BaoCao_SuatAnDangKhiExcelFile(save_thang, save_nam, save_ChamComs))
            {
                // The builder's result is cast to MemoryStream so that ToArray can copy the whole
                // workbook, and its Length can be used as the content length.
                MemoryStream stream = fileOPStream as MemoryStream;
                try
                {
                    FtpWebRequest reqFTP = (FtpWebRequest)WebRequest.Create(ftp + "BaoCao/" + filename + ".xlsx");

                    reqFTP.Method = WebRequestMethods.Ftp.UploadFile;
                    reqFTP.Credentials = new NetworkCredential(user, pass);
                    reqFTP.ContentLength = stream.Length;
                    reqFTP.UsePassive = true;
                    reqFTP.UseBinary = true;
                    reqFTP.ServicePoint.ConnectionLimit = (int)stream.Length;
                    reqFTP.EnableSsl = false;

                    // The request stream must be written and closed before GetResponse, which
                    // completes the upload.
                    using (Stream str = reqFTP.GetRequestStream())
                    {
                        byte[] byteArr = stream.ToArray();
                        str.Write(byteArr, 0, byteArr.Length);
                        str.Close();
                    }

                    FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                    response.Close();
                }
                catch (WebException ex)
                {
                    // Any FTP failure becomes a plain Exception that carries the server's status
                    // text when a response exists and otherwise the WebException message, with the
                    // original kept as the inner exception.
                    throw new Exception((ex.Response as FtpWebResponse) != null ? (ex.Response as FtpWebResponse).StatusDescription : ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Downloads "BaoCaoSuatAnDangKi_Temp.xlsx" from ftp + "Template/", then fills one two-row
        /// block per employee starting at row 4. Rows with the same MaNV must be adjacent in the
        /// input; otherwise one employee gets several blocks. cre_thang and cre_nam are not read.
        /// </summary>
        private static Stream Create_BaoCao_SuatAnDangKhiExcelFile(string cre_thang, string cre_nam, List<QL_SuatAn_Excel> cre_chiTietChamComs)
        {
            WebClient request = new WebClient();
            string url = "";
            byte[] newFileData = null;
            string foldername = "Template";

            request.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            url = ftp + foldername + "/BaoCaoSuatAnDangKi_Temp.xlsx";
            try
            {
                // A download failure is rethrown unchanged, so no workbook is built and the upload
                // never starts.
                newFileData = request.DownloadData(url);
            }
            catch (WebException)
            {
                throw;
            }
            // The lock covers the whole fill loop because it reads and resets the static counters,
            // maNV and tongSuatan; two overlapping requests would otherwise add their meals into
            // the same arrays.
            lock (baoCaoLock)
            using (ExcelPackage package = new ExcelPackage(new MemoryStream(newFileData)))
            {
                //Add some properties to the workbook
                package.Workbook.Properties.Author = "Tran Minh";
                package.Workbook.Properties.Title = "";
                package.Workbook.Properties.Comments = "";
                // The template's sheet is filled in place, so its header rows 1 to 3 and the
                // formatting of columns AM and AN come from the template file.
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];



                // idx_Item counts processed rows to detect the last one, idx_ChamCom is the
                // running block number shown in column A, and row_j1 is the last used row; it
                // starts at 3 so the first block lands on rows 4 and 5.
                int idx_Item = 0;
                string row_start = "";
                string row_last = "";
                int idx_ChamCom = 0;
                int row_j1 = 3;
                // maNV is reset to empty so the first row opens a new block; a first row whose own
                // MaNV is empty would skip block setup and leave row_start empty.
                maNV = "";
                foreach (var item in cre_chiTietChamComs)
                {
                    // A change of employee code closes the previous block (if any) and opens a new
                    // one; rows with the same code only add to the day counters.
                    if (maNV != item.MaNV)
                    {
                        // Flushes the previous employee: writes the Trưa counts into row_start and
                        // the Tối counts into row_last under each day column, with blank cells for
                        // zero days, and then puts their sum in AL.
                        if (idx_Item != 0)
                        {
                            for (int i = 0; i < 31; i++)
                            {
                                // Only Trưa and Tối are written and totalled; Sáng and Đêm rows
                                // are counted by getBuaAnTheoNgay but never appear in the sheet.
                                tongSuatan = tongSuatan + buaAnTrua[i] + buaAnToi[i];
                                if (buaAnTrua[i] == 0)
                                {
                                    worksheet.Cells[thangToCol[i] + row_start].Value = "";
                                }
                                else
                                {
                                    worksheet.Cells[thangToCol[i] + row_start].Value = buaAnTrua[i];
                                }
                                if (buaAnToi[i] == 0)
                                {
                                    worksheet.Cells[thangToCol[i] + row_last].Value = "";
                                }
                                else
                                {
                                    worksheet.Cells[thangToCol[i] + row_last].Value = buaAnToi[i];
                                }
                            }
                            // The total is written only when non-zero, so an employee with only
                            // Sáng or Đêm rows gets a blank AL cell.
                            if (tongSuatan != 0)
                            {
                                worksheet.Cells["AL" + row_start].Value = tongSuatan;
                            }
                            tongSuatan = 0;
                            // The arrays are replaced rather than cleared, so the next employee
                            // starts counting from zero on every day.
                            buaAnSang = new int[31];
                            buaAnTrua = new int[31];
                            buaAnToi = new int[31];
                            buaAnDem = new int[31];
                        }
                        // Each new block takes the next two rows: the first block uses rows 4 and
                        // 5, the second uses rows 6 and 7, and so on.
                        idx_ChamCom++;
                        row_j1++;
                        row_start = row_j1.ToString();

                        row_j1++;
                        row_last = row_j1.ToString();


                        // Columns A to E hold the block number, ID, employee code, name and
                        // position, each merged across the block's two rows; AL, AM and AN are
                        // also merged.
                        worksheet.Cells["A" + row_start].Value = idx_ChamCom;
                        worksheet.Cells["A" + row_start + ":A" + row_last].Merge = true;

                        worksheet.Cells["B" + row_start].Value = item.ID;
                        worksheet.Cells["B" + row_start + ":B" + row_last].Merge = true;

                        worksheet.Cells["C" + row_start].Value = item.MaNV;
                        worksheet.Cells["C" + row_start + ":C" + row_last].Merge = true;

                        worksheet.Cells["D" + row_start].Value = item.TenNhanVien;
                        worksheet.Cells["D" + row_start + ":D" + row_last].Merge = true;

                        worksheet.Cells["E" + row_start].Value = item.KTTenViTri;
                        worksheet.Cells["E" + row_start + ":E" + row_last].Merge = true;

                        worksheet.Cells["AL" + row_start + ":AL" + row_last].Merge = true;
                        worksheet.Cells["AM" + row_start + ":AM" + row_last].Merge = true;
                        worksheet.Cells["AN" + row_start + ":AN" + row_last].Merge = true;

                        // Column F labels the two rows of the block, matching the Trưa counts on
                        // the upper row and the Tối counts on the lower one.
                        worksheet.Cells["F" + row_start].Value = "Trưa";
                        worksheet.Cells["F" + row_last].Value = "Tối";
                        // The current row's meal is counted only after the previous block has been
                        // flushed and reset, so it goes into the new employee's counters.
                        getBuaAnTheoNgay(item.NgayGioAn, item.BuaAn);


                    }
                    else
                    {
                        getBuaAnTheoNgay(item.NgayGioAn, item.BuaAn);
                    }
                    // The current code is remembered so that the next row can be compared with it.
                    maNV = item.MaNV;
                    idx_Item++;
                    // The last row has no following change of employee to trigger a flush, so the
                    // final block is written here. Trace: rows A(day 3 Trưa), A(day 3 Trưa), A(day
                    // 4 Tối), B(day 1 Trưa) give I4=2, J5=1, AL4=3, then G6=1 and AL6=1.
                    if (idx_Item == cre_chiTietChamComs.Count)
                    {
                        for (int i = 0; i < 31; i++)
                        {
                            tongSuatan = tongSuatan + buaAnTrua[i] + buaAnToi[i];
                            if (buaAnTrua[i] == 0)
                            {
                                worksheet.Cells[thangToCol[i] + row_start].Value = "";
                            }
                            else
                            {
                                worksheet.Cells[thangToCol[i] + row_start].Value = buaAnTrua[i];
                            }
                            if (buaAnToi[i] == 0)
                            {
                                worksheet.Cells[thangToCol[i] + row_last].Value = "";
                            }
                            else
                            {
                                worksheet.Cells[thangToCol[i] + row_last].Value = buaAnToi[i];
                            }
                        }
                        if (tongSuatan != 0)
                        {
                            worksheet.Cells["AL" + row_start].Value = tongSuatan;
                        }
                        tongSuatan = 0;
                        buaAnSang = new int[31];
                        buaAnTrua = new int[31];
                        buaAnToi = new int[31];
                        buaAnDem = new int[31];
                    }
                }




                // Thin borders and centred alignment are applied from row 4 through the last
                // block's lower row across columns A to AN.
                using (ExcelRange Rng = worksheet.Cells["A4:AN" + row_last])
                {
                    Rng.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                    Rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    Rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    Rng.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                    Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    Rng.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                }
                package.Save();
                // Returns the package's stream after Save, which the upload method reads as a
                // MemoryStream.
                return package.Stream;
            }
        }

        /// <summary>
        /// Builds the meal report: runs report code "0" with get1 and get2, maps GhiChu as well,
        /// and uploads a file named "SuatAn_Thang_" + get1 + "_Nam_" + get2 when rows exist;
        /// otherwise it returns "lỗi".
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string XuatSuatAn(cs.HamDungChung.ajaxGet3 ajaxGet3)
        {
            if (!LaAdmin()) return "lỗi";
            cs.Pr pr = new cs.Pr();
            DataSet ds;
            string reMessage = "";
            List<QL_SuatAn_Excel> lstItem = new List<QL_SuatAn_Excel>();
            pr.BaoCaoSuatAnParameter("0", ajaxGet3.get1, ajaxGet3.get2);
            ds = siud.ScripSIUD("HRConnectionString", "QL_SuatAn_BaoCao", "swp", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count != 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    lstItem.Add(new QL_SuatAn_Excel
                    {
                        Congty = dr["Congty"].ToString().Trim(),
                        MaNV = dr["MaNV"].ToString().Trim(),
                        NgayGioAn = dr["NgayGioAn"].ToString().Trim(),
                        BuaAn = dr["BuaAn"].ToString().Trim(),
                        GhiChu = dr["GhiChu"].ToString().Trim(),
                        TenNhanVien = dr["TenNhanVien"].ToString().Trim(),
                        KTTenViTri = dr["KTTenViTri"].ToString().Trim(),
                    });
                }
            }
            // The same non-empty guard as the registration export keeps the builder from running
            // with no rows and an empty row_last.
            if (lstItem.Count > 0)
            {
                Save_BaoCao_SuatAnExcelToFTP("SuatAn_Thang_" + ajaxGet3.get1 + "_Nam_" + ajaxGet3.get2, ajaxGet3.get1, ajaxGet3.get2, lstItem);
                reMessage = "ok";

            }
            else
            {
                reMessage = "lỗi";
            }
            return reMessage;
        }
        /// <summary>
        /// Same FTP upload steps as Save_BaoCao_SuatAnDangKiExcelToFTP, but the workbook comes from
        /// Create_BaoCao_ChamCongExcelFile.
        /// </summary>
        public static void Save_BaoCao_SuatAnExcelToFTP(String filename, string save_thang, string save_nam, List<QL_SuatAn_Excel> save_ChamComs)
        {
            using (Stream fileOPStream = Create_BaoCao_ChamCongExcelFile(save_thang, save_nam, save_ChamComs))
            {
                MemoryStream stream = fileOPStream as MemoryStream;
                try
                {
                    FtpWebRequest reqFTP = (FtpWebRequest)WebRequest.Create(ftp + "BaoCao/" + filename + ".xlsx");

                    reqFTP.Method = WebRequestMethods.Ftp.UploadFile;
                    reqFTP.Credentials = new NetworkCredential(user, pass);
                    reqFTP.ContentLength = stream.Length;
                    reqFTP.UsePassive = true;
                    reqFTP.UseBinary = true;
                    reqFTP.ServicePoint.ConnectionLimit = (int)stream.Length;
                    reqFTP.EnableSsl = false;

                    using (Stream str = reqFTP.GetRequestStream())
                    {
                        byte[] byteArr = stream.ToArray();
                        str.Write(byteArr, 0, byteArr.Length);
                        str.Close();
                    }

                    FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                    response.Close();
                }
                catch (WebException ex)
                {
                    // The FTP status text is preferred over the generic message when the server
                    // replied, and the WebException is kept as the inner exception.
                    throw new Exception((ex.Response as FtpWebResponse) != null ? (ex.Response as FtpWebResponse).StatusDescription : ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Fills the "BaoCaoSuatAn_Temp.xlsx" template with the same two-rows-per-employee layout,
        /// day columns, AL totals and shared static counters as
        /// Create_BaoCao_SuatAnDangKhiExcelFile; GhiChu is loaded by the caller but not written.
        /// </summary>
        private static Stream Create_BaoCao_ChamCongExcelFile(string cre_thang, string cre_nam, List<QL_SuatAn_Excel> cre_chiTietChamComs)
        {
            WebClient request = new WebClient();
            string url = "";
            byte[] newFileData = null;
            string foldername = "Template";

            request.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            url = ftp + foldername + "/BaoCaoSuatAn_Temp.xlsx";
            try
            {
                newFileData = request.DownloadData(url);
            }
            catch (WebException)
            {
                throw;
            }
            // Holds the same lock as the other builder, since both use the same static counters
            // and maNV.
            lock (baoCaoLock)
            using (ExcelPackage package = new ExcelPackage(new MemoryStream(newFileData)))
            {
                //Add some properties to the workbook
                package.Workbook.Properties.Author = "Tran Minh";
                package.Workbook.Properties.Title = "";
                package.Workbook.Properties.Comments = "";
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];



                int idx_Item = 0;
                string row_start = "";
                string row_last = "";
                int idx_ChamCom = 0;
                int row_j1 = 3;
                maNV = "";
                foreach (var item in cre_chiTietChamComs)
                {
                    // A block starts whenever the employee code differs from the previous row, so
                    // the input order decides the grouping.
                    if (maNV != item.MaNV )
                    {
                        if (idx_Item != 0)
                        {
                            // Writes the finished employee's Trưa row, Tối row and total before
                            // the counters are reset for the next employee.
                            for (int i = 0; i < 31; i++)
                            {
                                tongSuatan = tongSuatan + buaAnTrua[i] + buaAnToi[i];
                                if (buaAnTrua[i] == 0)
                                {
                                    worksheet.Cells[thangToCol[i] + row_start].Value = "";
                                }
                                else
                                {
                                    worksheet.Cells[thangToCol[i] + row_start].Value = buaAnTrua[i];
                                }
                                if (buaAnToi[i] == 0)
                                {
                                   worksheet.Cells[thangToCol[i] + row_last].Value = "";
                                }
                                else
                                {
                                    worksheet.Cells[thangToCol[i] + row_last].Value = buaAnToi[i];
                                }
                            }
                            if(tongSuatan != 0)
                            {
                                worksheet.Cells["AL" + row_start].Value = tongSuatan;
                            }
                            tongSuatan = 0;
                            buaAnSang = new int[31];
                            buaAnTrua = new int[31];
                            buaAnToi = new int[31];
                            buaAnDem = new int[31];
                        }
                        // Moves two rows down per employee; block n occupies rows 2n+2 and 2n+3.
                        idx_ChamCom++;
                        row_j1++;
                        row_start = row_j1.ToString();

                        row_j1++;
                        row_last = row_j1.ToString();
                      

                        worksheet.Cells["A" + row_start].Value = idx_ChamCom;
                        worksheet.Cells["A" + row_start + ":A" + row_last].Merge = true;

                        worksheet.Cells["B" + row_start].Value = item.ID;
                        worksheet.Cells["B" + row_start + ":B" + row_last].Merge = true;

                        worksheet.Cells["C" + row_start].Value = item.MaNV;
                        worksheet.Cells["C" + row_start + ":C" + row_last].Merge = true;

                        worksheet.Cells["D" + row_start].Value = item.TenNhanVien;
                        worksheet.Cells["D" + row_start + ":D" + row_last].Merge = true;

                        worksheet.Cells["E" + row_start].Value = item.KTTenViTri;
                        worksheet.Cells["E" + row_start + ":E" + row_last].Merge = true;

                        worksheet.Cells["AL" + row_start + ":AL" + row_last].Merge = true;
                        worksheet.Cells["AM" + row_start + ":AM" + row_last].Merge = true;
                        worksheet.Cells["AN" + row_start + ":AN" + row_last].Merge = true;

                        worksheet.Cells["F" + row_start].Value = "Trưa";
                        worksheet.Cells["F" + row_last].Value= "Tối";
                        // The first row of each employee is counted only after the reset above.
                        getBuaAnTheoNgay(item.NgayGioAn, item.BuaAn);


                    }
                    else
                    {
                        getBuaAnTheoNgay(item.NgayGioAn, item.BuaAn);
                    }
                    maNV = item.MaNV;
                    idx_Item++;
                    // Writes the final block, which no later change of employee code would flush.
                    if (idx_Item == cre_chiTietChamComs.Count)
                    {
                        for (int i = 0; i < 31; i++)
                        {
                            tongSuatan = tongSuatan + buaAnTrua[i] + buaAnToi[i];
                            if (buaAnTrua[i] == 0)
                            {
                                worksheet.Cells[thangToCol[i] + row_start].Value = "";
                            }
                            else
                            {
                                worksheet.Cells[thangToCol[i] + row_start].Value = buaAnTrua[i];
                            }
                            if (buaAnToi[i] == 0)
                            {
                                worksheet.Cells[thangToCol[i] + row_last].Value = "";
                            }
                            else
                            {
                                worksheet.Cells[thangToCol[i] + row_last].Value = buaAnToi[i];
                            }
                        }
                        if (tongSuatan != 0)
                        {
                            worksheet.Cells["AL" + row_start].Value = tongSuatan;
                        }
                        tongSuatan = 0;
                        buaAnSang = new int[31];
                        buaAnTrua = new int[31];
                        buaAnToi = new int[31];
                        buaAnDem = new int[31];
                    }
                }
               
                


                // The border range ends at the last block's Tối row, which exists because callers
                // pass only non-empty lists.
                using (ExcelRange Rng = worksheet.Cells["A4:AN" + row_last ])
                {
                    Rng.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                    Rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    Rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    Rng.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                    Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    Rng.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                }
                package.Save();
                return package.Stream;
            }
        }
        /// <summary>
        /// Parses the date with DateTime.Parse, which uses the current culture and throws
        /// FormatException on text it cannot read, then increments the counter for that day in the
        /// array matching the trimmed meal name. Day 7 increments index 6; days 1 to 31 always map
        /// inside the 31-slot arrays. A meal name other than Sáng, Trưa, Tối or Đêm changes
        /// nothing.
        /// </summary>
        public static void getBuaAnTheoNgay(string date, string buaan)
        {
            DateTime dt = DateTime.Parse(date);
            int day = dt.Day;
            if (buaan.Trim() == "Sáng")
            {
                buaAnSang[day - 1]++;
            } else
            if (buaan.Trim() == "Trưa")
            {
                buaAnTrua[day - 1]++;
            }else
            if (buaan.Trim() == "Tối")
            {
                buaAnToi[day - 1]++;
            }
            else
            if (buaan.Trim() == "Đêm")
            {
                buaAnDem[day - 1]++;
            }
        }
        /// <summary>
        /// Maps a short code to its display label; an unknown code or null falls to default and
        /// returns an empty string.
        /// </summary>
        public static string ChucDanhNhanVien(string input)
        {
            string reTK = "";
            switch (input)
            {
                case "TL":
                    reTK = "Tài liệu";
                    break;
                case "XN":
                    reTK = "Xe nâng";
                    break;
                case "TLTC":
                    reTK = "Trực đội/Trực ca";
                    break;
                case "KT":
                    reTK = "Khai thác";
                    break;
                case "BOCXEP":
                    reTK = "Bốc xếp";
                    break;
                default:
                    break;
            }
            return reTK;
        }
    }
}

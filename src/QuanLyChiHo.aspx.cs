/*
 * Serves a web page whose static page methods read and write ChiHo records and manage their
 * attached files on an FTP server. Record methods build a parameter set with ChiHoParameter, where
 * the first argument picks the operation. They run the stored procedure Web_S_ThanhToan_ChiHo
 * against the CARGO connection string and turn the first result table into ChiHo or KhachHangChiHo
 * objects. File methods use one FTP folder per record under the configured server plus ChiHo/, and
 * check client-supplied names with IsPathSegment before building URLs. TaiHoaDon looks up records
 * for a list of codes, and DownloadAllFilesAsZip packs their allowed files into one zip, kept in
 * the application cache under the name it returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Script.Services;
using System.Web.Services;
using System.Web.UI;
using System.Net;
using System.Configuration;
using Ionic.Zip;

namespace IXROLIX
{
    public class QuanLyChiHo : System.Web.UI.Page
    {
        private static cs.SIUD siud = new cs.SIUD();
        private static cs.Pr pr = new cs.Pr();
        private static System.Data.DataSet ds = new System.Data.DataSet();
        public static string userId = "";

        private static FtpWebRequest ftpRequest = null;
        private static FtpWebResponse ftpResponse = null;
        private static Stream ftpStream = null;
        /// <summary>
        /// FTP credentials and the base URL are read from AppSettings once, when the type is first
        /// used. The URL always ends in ChiHo/, so folder and file names are appended straight
        /// after it.
        /// </summary>
        private static string user = ConfigurationManager.AppSettings["FTPUsername"];
        private static string pass = ConfigurationManager.AppSettings["FTPPassword"];
        private static string ftp = ConfigurationManager.AppSettings["FTPServer"] + "ChiHo/";

        private static string folder = "";

        /// <summary>
        /// Nothing happens on page load; data reaches the browser only through the static web
        /// methods below.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs the customer stored procedure with action "0" and blank filters, and trims both
        /// columns of each row. An empty result gives an empty list, never null.
        /// </summary>
        [WebMethod]
        public static List<KhachHangChiHo> reKhachHang(cs.HamDungChung.ajaxGet ajaxGet)
        {
            List<KhachHangChiHo> lReturn = new List<KhachHangChiHo>();
            cs.SIUD siud = new cs.SIUD(); cs.Pr pr = new cs.Pr(); System.Data.DataSet ds;
            pr.ChiHoKhachHangParameter("0", "", "", "", "", "", "");
            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_ThanhToan_ChiHo_KhachHang", "swp", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    lReturn.Add(new KhachHangChiHo
                    {
                        KhachHang = ds.Tables[0].Rows[i]["KhachHang"].ToString().Trim(),
                        LoaiHinh = ds.Tables[0].Rows[i]["LoaiHinh"].ToString().Trim(),
                    });
                }
            }
            return lReturn;
        }

        /// <summary>
        /// Lists every row returned for action "0" with all other parameters blank. Columns are
        /// copied as text without trimming, so a DBNull column becomes an empty string.
        /// </summary>
        [WebMethod]
        public static List<ChiHo> ReChiHo(cs.HamDungChung.ajaxGet ajaxGet)
        {
            List<ChiHo> lReturn = new List<ChiHo>();
            cs.SIUD siud = new cs.SIUD(); cs.Pr pr = new cs.Pr(); System.Data.DataSet ds;
            pr.ChiHoParameter("0", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_ThanhToan_ChiHo", "swp", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    lReturn.Add(new ChiHo
                    {
                        Id = ds.Tables[0].Rows[i]["Id"].ToString(),
                        NCU = ds.Tables[0].Rows[i]["NCU"].ToString(),
                        LoaiHinh = ds.Tables[0].Rows[i]["LoaiHinh"].ToString(),
                        NgayCK = ds.Tables[0].Rows[i]["NgayCK"].ToString(),
                        KhachHang = ds.Tables[0].Rows[i]["KhachHang"].ToString(),
                        AWBBILL = ds.Tables[0].Rows[i]["AWBBILL"].ToString(),
                        KiHieuHD = ds.Tables[0].Rows[i]["KiHieuHD"].ToString(),
                        TenNguoiBan = ds.Tables[0].Rows[i]["TenNguoiBan"].ToString(),
                        PhiChungTuNhap = ds.Tables[0].Rows[i]["PhiChungTuNhap"].ToString(),
                        SoTruocThue = ds.Tables[0].Rows[i]["SoTruocThue"].ToString(),
                        ThanhTien = ds.Tables[0].Rows[i]["ThanhTien"].ToString(),
                        HoaDonKhach = ds.Tables[0].Rows[i]["HoaDonKhach"].ToString(),
                        Check_ChiHo = ds.Tables[0].Rows[i]["Check_ChiHo"].ToString(),
                        GhiChu = ds.Tables[0].Rows[i]["GhiChu"].ToString(),
                        TrangThaiDNTT = ds.Tables[0].Rows[i]["TrangThaiDNTT"].ToString(),
                        IdNhap = ds.Tables[0].Rows[i]["IdNhap"].ToString(),
                        SoHD = ds.Tables[0].Rows[i]["SoHD"].ToString(),
                        NgayHD = ds.Tables[0].Rows[i]["NgayHD"].ToString(),
                        TrangThaiDoiChieuKhach = ds.Tables[0].Rows[i]["TrangThaiDoiChieuKhach"].ToString(),
                        DuyetThanhToan = ds.Tables[0].Rows[i]["DuyetThanhToan"].ToString(),
                        SoDeNghiThanhToan = ds.Tables[0].Rows[i]["SoDeNghiThanhToan"].ToString(),
                        FileDinhKem = ds.Tables[0].Rows[i]["FileDinhKem"].ToString(),
                        ThanhToanNCC = ds.Tables[0].Rows[i]["ThanhToanNCC"].ToString(),
                    });
                }
            }
            return lReturn;
        }

        /// <summary>
        /// Fetches one record with action "4", with the id in the second parameter slot, and fills
        /// the result from the first row only. If no row comes back, the returned ChiHo has every
        /// property null. FileDinhKem is not copied here, unlike in ReChiHo.
        /// </summary>
        [WebMethod]
        public static ChiHo reChiHoById(cs.HamDungChung.ajaxGet ajaxGet)
        {
            ChiHo lReturn = new ChiHo();
            cs.SIUD siud = new cs.SIUD(); cs.Pr pr = new cs.Pr(); System.Data.DataSet ds;
            pr.ChiHoParameter("4", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_ThanhToan_ChiHo", "swp", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count > 0)
            {
                lReturn.Id = ds.Tables[0].Rows[0]["Id"].ToString();
                lReturn.NCU = ds.Tables[0].Rows[0]["NCU"].ToString();
                lReturn.LoaiHinh = ds.Tables[0].Rows[0]["LoaiHinh"].ToString();
                lReturn.NgayCK = ds.Tables[0].Rows[0]["NgayCK"].ToString();
                lReturn.KhachHang = ds.Tables[0].Rows[0]["KhachHang"].ToString();
                lReturn.AWBBILL = ds.Tables[0].Rows[0]["AWBBILL"].ToString();
                lReturn.KiHieuHD = ds.Tables[0].Rows[0]["KiHieuHD"].ToString();
                lReturn.TenNguoiBan = ds.Tables[0].Rows[0]["TenNguoiBan"].ToString();
                lReturn.PhiChungTuNhap = ds.Tables[0].Rows[0]["PhiChungTuNhap"].ToString();
                lReturn.SoTruocThue = ds.Tables[0].Rows[0]["SoTruocThue"].ToString();
                lReturn.ThanhTien = ds.Tables[0].Rows[0]["ThanhTien"].ToString();
                lReturn.HoaDonKhach = ds.Tables[0].Rows[0]["HoaDonKhach"].ToString();
                lReturn.Check_ChiHo = ds.Tables[0].Rows[0]["Check_ChiHo"].ToString();
                lReturn.GhiChu = ds.Tables[0].Rows[0]["GhiChu"].ToString();
                lReturn.TrangThaiDNTT = ds.Tables[0].Rows[0]["TrangThaiDNTT"].ToString();
                lReturn.IdNhap = ds.Tables[0].Rows[0]["IdNhap"].ToString();
                lReturn.SoHD = ds.Tables[0].Rows[0]["SoHD"].ToString();
                lReturn.NgayHD = ds.Tables[0].Rows[0]["NgayHD"].ToString();
                lReturn.TrangThaiDoiChieuKhach = ds.Tables[0].Rows[0]["TrangThaiDoiChieuKhach"].ToString();
                lReturn.DuyetThanhToan = ds.Tables[0].Rows[0]["DuyetThanhToan"].ToString();
                lReturn.SoDeNghiThanhToan = ds.Tables[0].Rows[0]["SoDeNghiThanhToan"].ToString();
                lReturn.ThanhToanNCC = ds.Tables[0].Rows[0]["ThanhToanNCC"].ToString();
            }
            return lReturn;
        }

        /// <summary>
        /// Deletes file get2 from folder get1 on the FTP server. Both names must pass
        /// IsPathSegment, so a value such as "../x" or "a%2Fb" is refused before any request is
        /// made. It returns a fixed message on success and the full exception text on failure, so
        /// callers must compare against the success message rather than test for a non-empty
        /// result.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string DeleteFile(cs.HamDungChung.ajaxGet2 ajaxGet2)
        {
            string folderId = ajaxGet2.get1;
            string filename = ajaxGet2.get2;
            string lreturn = "";
            FtpWebRequest ftpRequest = null; FtpWebResponse ftpResponse = null;
            string str = "";

            if (!IsPathSegment(folderId) || !IsPathSegment(filename))
            {
                return "lỗi";
            }

            // For folderId "12" and filename "a.pdf" this gives the base URL followed by
            // "12/a.pdf".
            str = ftp + folderId + "/" + filename;

            try
            {
                ftpRequest = (FtpWebRequest)WebRequest.Create(str);
                ftpRequest.Credentials = new NetworkCredential(user, pass);
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;

                ftpRequest.Method = WebRequestMethods.Ftp.DeleteFile;
                // GetResponse sends the delete command. A missing file or a refused login arrives
                // as a WebException, and the catch below returns its text.
                ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                ftpResponse.Close();
                ftpRequest = null;
                lreturn = "Đã xóa thành công!";
            }
            catch (Exception e)
            {
                lreturn = e.ToString();
            }

            return lreturn;
        }

        /// <summary>
        /// Sends action "6" with the record id from ajaxGet.get. It returns "ok", or the error
        /// string if the stored procedure call throws.
        /// </summary>
        [WebMethod]
        public static string UpdateDuyetThanhToan(cs.HamDungChung.ajaxGet ajaxGet)
        {
            cs.SIUD siud = new cs.SIUD(); cs.Pr pr = new cs.Pr();
            // Session["WebUID"] must be set. If it is missing, ToString on null throws before the
            // try block, so the caller gets a web method error instead of the error string. The
            // same holds in the two insert methods below.
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            try
            {
                pr.ChiHoParameter("6", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
                siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_ThanhToan_ChiHo", "swp", pr.pname, pr.pvalue);
            }
            catch (Exception)
            {
                return "lỗi";
            }
            return "ok";
        }

        /// <summary>
        /// Inserts a list of records with action "1", one call per record, and stamps each with the
        /// session user in the twentieth parameter. The first exception stops the loop and returns
        /// the error string; rows before it have already been passed to the database. An empty list
        /// returns "ok" without any call.
        /// </summary>
        [WebMethod]
        public static string InsertChiHoExcel(List<ChiHo> DataInput)
        {
            cs.SIUD siud = new cs.SIUD(); cs.Pr pr = new cs.Pr();
            string actionId = "1";
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            try
            {
                foreach (var item in DataInput)
                {
                    pr.ChiHoParameter(actionId, item.Id, item.NCU, item.LoaiHinh, item.NgayCK, item.KhachHang, item.AWBBILL, item.KiHieuHD, item.SoHD, item.NgayHD, item.TenNguoiBan, item.PhiChungTuNhap, item.SoTruocThue, item.ThanhTien, item.HoaDonKhach, item.Check_ChiHo, item.GhiChu, item.TrangThaiDNTT, item.IdNhap, userId, "", "", "", item.SoDeNghiThanhToan, "", "");
                    siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_ThanhToan_ChiHo", "swp", pr.pname, pr.pvalue);
                }
            }
            catch (Exception)
            {
                return "lỗi";
            }
            return "ok";
        }

        /// <summary>
        /// Saves one record and returns the Id from the first result row. It returns "0" if the
        /// procedure gives no rows and "-1" if anything in the try block throws.
        /// </summary>
        [WebMethod]
        public static string InsertUpdateChiHo(ChiHo chiHo)
        {
            string _result = "0";
            cs.SIUD siud = new cs.SIUD(); cs.Pr pr = new cs.Pr(); System.Data.DataSet ds;
            string actionId = "1";
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            // A blank Id selects insert action "1"; any other value selects action "2". A null Id
            // also counts as non-blank, so a client that omits Id gets action "2".
            if (chiHo.Id != "")
            {
                actionId = "2";
            }
            try
            {
                // This argument order is the layout the other ChiHoParameter calls follow. The id
                // goes second, LoaiHinh fourth, KhachHang sixth and the user twentieth. The
                // twenty-fifth slot is the one UpdateFileDinhKem fills, and ThanhToanNCC is last.
                pr.ChiHoParameter(actionId, chiHo.Id, chiHo.NCU, chiHo.LoaiHinh, chiHo.NgayCK, chiHo.KhachHang, chiHo.AWBBILL,
                    chiHo.KiHieuHD, chiHo.SoHD, chiHo.NgayHD, chiHo.TenNguoiBan, chiHo.PhiChungTuNhap, chiHo.SoTruocThue,
                    chiHo.ThanhTien, chiHo.HoaDonKhach, chiHo.Check_ChiHo, chiHo.GhiChu, chiHo.TrangThaiDNTT, chiHo.IdNhap,
                    userId, "", "", "", chiHo.SoDeNghiThanhToan, "", chiHo.ThanhToanNCC);
                ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_ThanhToan_ChiHo", "swp", pr.pname, pr.pvalue);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Only the first row's Id is read, with surrounding spaces trimmed.
                    _result = ds.Tables[0].Rows[0]["Id"].ToString().Trim();
                }
            }
            catch (Exception)
            {
                return "-1";
            }

            return _result;
        }

        /// <summary>
        /// Removes a record by id with action "3". This method makes no FTP request; attached files
        /// are removed separately through DeleteFile.
        /// </summary>
        [WebMethod]
        public static string DeleteChiHo(cs.HamDungChung.ajaxGet ajaxGet)
        {
            cs.SIUD siud = new cs.SIUD(); cs.Pr pr = new cs.Pr();
            try
            {
                pr.ChiHoParameter("3", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
                siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_ThanhToan_ChiHo", "swp", pr.pname, pr.pvalue);
            }
            catch (Exception)
            {
                return "lỗi";
            }
            return "ok";
        }

        /// <summary>
        /// Sends action "7" for record get1. The value get2 goes in the twenty-fifth slot, which
        /// InsertUpdateChiHo leaves blank.
        /// </summary>
        [WebMethod]
        public static string UpdateFileDinhKem(cs.HamDungChung.ajaxGet2 ajaxGet2)
        {
            cs.SIUD siud = new cs.SIUD(); cs.Pr pr = new cs.Pr();
            try
            {
                pr.ChiHoParameter("7", ajaxGet2.get1, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ajaxGet2.get2, "");
                siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_ThanhToan_ChiHo", "swp", pr.pname, pr.pvalue);
            }
            catch (Exception)
            {
                return "lỗi";
            }
            return "ok";
        }

        /// <summary>
        /// Runs the action "5" lookup with get1 in the LoaiHinh slot and get2 in the KhachHang
        /// slot. It returns the bill_awb column of each row as plain strings; a null DataSet or no
        /// rows gives an empty list.
        /// </summary>
        [WebMethod]
        public static List<string> getBillAWB(cs.HamDungChung.ajaxGet2 ajaxGet2)
        {
            List<string> lreturn = new List<string>();
            cs.SIUD siud = new cs.SIUD(); cs.Pr pr = new cs.Pr(); System.Data.DataSet ds;
            pr.ChiHoParameter("5", "", "", ajaxGet2.get1, "", ajaxGet2.get2, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_ThanhToan_ChiHo", "swp", pr.pname, pr.pvalue);
            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        lreturn.Add(ds.Tables[0].Rows[i]["bill_awb"].ToString());
                    }
                }
            }
            return lreturn;

        }

        /// <summary>
        /// Carries one record in both directions as strings. The property names match the result
        /// columns read in ReChiHo and reChiHoById, so renaming a column means changing it here and
        /// in both readers.
        /// </summary>
        public class ChiHo
        {
            public string Id { get; set; }
            public string NCU { get; set; }
            public string LoaiHinh { get; set; }
            public string NgayCK { get; set; }
            public string KhachHang { get; set; }
            public string AWBBILL { get; set; }
            public string KiHieuHD { get; set; }
            public string SoHD { get; set; }
            public string NgayHD { get; set; }
            public string TenNguoiBan { get; set; }
            public string PhiChungTuNhap { get; set; }
            public string SoTruocThue { get; set; }
            public string ThanhTien { get; set; }
            public string HoaDonKhach { get; set; }
            public string Check_ChiHo { get; set; }
            public string GhiChu { get; set; }
            public string TrangThaiDNTT { get; set; }
            public string IdNhap { get; set; }
            public string TrangThaiDoiChieuKhach { get; set; }
            public string DuyetThanhToan { get; set; }
            public string SoDeNghiThanhToan { get; set; }
            public string FileDinhKem { get; set; }
            public string ThanhToanNCC { get; set; }
        }

        /// <summary>
        /// One row of the customer lookup; reKhachHang trims both values.
        /// </summary>
        public class KhachHangChiHo
        {
            public string KhachHang { get; set; }
            public string LoaiHinh { get; set; }
        }

        public class MAWBHAWB
        {
            public List<MawbChiHo> mawbChiHos { get; set; }
            public List<HawbChiHo> hawbChiHos { get; set; }
        }

        public class MawbChiHo
        {
            public string SoMAWB { get; set; }
        }

        public class HawbChiHo
        {
            public string HAWB { get; set; }
        }

        /// <summary>
        /// Inside QuanLyChiHo this nested type hides System.IO.FileInfo, so an unqualified FileInfo
        /// here means this class. reFileDinhKem sets only filename and filesize, so the other two
        /// go out as null.
        /// </summary>
        public class FileInfo
        {
            public string filename { get; set; }
            public string filesize { get; set; }
            public string filebyte { get; set; }
            public string filethump { get; set; }
        }

        /// <summary>
        /// Lists the files in folder ajaxGet.get and sends a separate GetFileSize request for each
        /// one. A folder name that fails IsPathSegment gives an empty list. A file whose size
        /// request throws a WebException is left out without notice, so the result can be shorter
        /// than the listing.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<FileInfo> reFileDinhKem(cs.HamDungChung.ajaxGet ajaxGet)
        {
            List<FileInfo> lreturn = new List<FileInfo>();

            string folder = ajaxGet.get.Trim();

            if (!IsPathSegment(folder))
            {
                return lreturn;
            }

            string[] filePaths = QuanLyChiHo.directoryList(folder);

            foreach (var filePath in filePaths)
            {
                // directoryList always ends its array with an empty entry, and returns a single
                // empty entry on failure; this test drops both.
                if (filePath != "")
                {
                    string requestUrl = ftp + folder + "/" + filePath;

                    try
                    {
                        FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(requestUrl);
                        ftpRequest.Method = WebRequestMethods.Ftp.GetFileSize;
                        ftpRequest.Credentials = new NetworkCredential(user, pass);

                        using (FtpWebResponse response = (FtpWebResponse)ftpRequest.GetResponse())
                        {
                            // ContentLength on a GetFileSize response holds the file size in
                            // bytes, which is sent back as a decimal string.
                            long fileSize = response.ContentLength;
                            lreturn.Add(new FileInfo
                            {
                                filename = filePath,
                                filesize = fileSize.ToString(),
                            });
                        }
                    }
                    catch (WebException)
                    {
                    }
                }
            }

            return lreturn;

        }

        /// <summary>
        /// Accepts a name only if it is non-empty and, after percent-decoding, has no slash or
        /// backslash and is not made only of dots and spaces. For example, "a.pdf" passes. ".." and
        /// " . " become empty after the trims and fail, and "x%2Fy" decodes to "x/y" and fails.
        /// </summary>
        private static bool IsPathSegment(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            string decoded = Uri.UnescapeDataString(name);
            return decoded.IndexOfAny(new[] { '/', '\\' }) < 0 && decoded.Trim().Trim('.').Trim().Length > 0;
        }

        /// <summary>
        /// Returns the names from an FTP ListDirectory call on the given folder. Lines are joined
        /// with "|" and split again, so the array ends with an empty entry: lines "a.pdf" and
        /// "b.jpg" give {"a.pdf","b.jpg",""}. An empty listing leaves directoryRaw null, so Split
        /// throws, and like any other failure the method then returns {""}.
        /// </summary>
        public static string[] directoryList(string directory)
        {
            FtpWebRequest ftpRequest = null; FtpWebResponse ftpResponse = null; Stream ftpStream = null;
            try
            {
                ftpRequest = (FtpWebRequest)WebRequest.Create(ftp + "/" + directory);
                ftpRequest.Credentials = new NetworkCredential(user, pass);
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;

                ftpRequest.Method = WebRequestMethods.Ftp.ListDirectory;
                ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                ftpStream = ftpResponse.GetResponseStream();

                StreamReader ftpReader = new StreamReader(ftpStream);
                string directoryRaw = null;

                try
                {
                    while (ftpReader.Peek() != -1)
                    {
                        // Each listed line gets a trailing "|", which is where the final empty
                        // array entry comes from.
                        directoryRaw += ftpReader.ReadLine() + "|";
                    }
                }
                catch (Exception ex)
                {
                    // If reading fails, the lines collected so far are still split and returned.
                    Console.WriteLine(ex.ToString());
                }

                ftpReader.Close();
                ftpStream.Close();
                ftpResponse.Close();
                ftpRequest = null;

                try
                {
                    string[] directoryList = directoryRaw.Split("|".ToCharArray());
                    return directoryList;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            return new string[] { "" };
        }

        /// <summary>
        /// Input row for TaiHoaDon, which reads only param1.
        /// </summary>
        public class Search4
        {
            public string param1 { get; set; }
            public string param2 { get; set; }
            public string param3 { get; set; }
            public string param4 { get; set; }
        }
        /// <summary>
        /// Looks up records for the given codes and returns the cache name of a zip holding their
        /// files. It returns "error" for an empty list, for codes that join to an empty string, for
        /// a null DataSet, or when no rows come back.
        /// </summary>
        [WebMethod]
        public static string TaiHoaDon(List<Search4> listAwbBill)
        {
            string lreturn = "error";
            cs.SIUD siud = new cs.SIUD(); cs.Pr pr = new cs.Pr(); System.Data.DataSet ds;
            if (listAwbBill.Count > 0)
            {
                // Joins the param1 values with commas, so {"A1","B2"} gives "A1,B2". A single
                // blank code gives "" and stops here, but two blank codes give "," and still go on
                // to the search.
                string allList = string.Join(",", listAwbBill.Select(awb => awb.param1));
                if (allList != "")
                {
                    pr.Search4Parameter("0", allList, "", "", "");
                    ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_ThanhToan_ChiHo_TimKiem", "swp", pr.pname, pr.pvalue);
                    if(ds != null)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            List<ZipFileInfo> listZipFileInfo = new List<ZipFileInfo>();
                            foreach (System.Data.DataRow row in ds.Tables[0].Rows)
                            {
                                // Each record's Id names its FTP folder, and its AWBBILL becomes
                                // the folder name inside the zip.
                                listZipFileInfo.Add(new ZipFileInfo
                                {
                                    FolderId = row["Id"].ToString(),
                                    FolderName = row["AWBBILL"].ToString(),
                                });
                            }
                            // DownloadAllFilesAsZip is an instance method, so a page object is
                            // created just to call it; the method reads only static settings.
                            QuanLyChiHo obj = new QuanLyChiHo();
                            lreturn = obj.DownloadAllFilesAsZip(listZipFileInfo);
                        }
                    }
                    else
                    {
                        return "error";
                    }
                    
                }
                else
                {
                    return "error";
                }
            }
            else
            {
                return "error";
            }
            return lreturn;
        }

        /// <summary>
        /// Pairs an FTP folder id with the folder name its files get inside the zip.
        /// </summary>
        public class ZipFileInfo
        {
            public string FolderId { get; set; }
            public string FolderName { get; set; }
        }

        /// <summary>
        /// Builds one zip from several FTP folders in memory and stores it in HttpRuntime.Cache. A
        /// folder whose listing fails is skipped. A failing file download is not caught here and
        /// ends the whole call. The returned name is the cache key, which stays valid until ten
        /// minutes pass without the entry being accessed.
        /// </summary>
        public string DownloadAllFilesAsZip(List<ZipFileInfo> listZipFileInfo)
        {
            string filename = "error";
            using (ZipFile zip = new ZipFile())
            {
                WebClient client = new WebClient();
                client.Credentials = new NetworkCredential(user, pass);
                // Define allowed file extensions
                string[] allowedExtensions = { ".txt", ".pdf", ".jpg", ".jpeg", ".png", ".gif", ".doc", ".docx", ".xls", ".xlsx", ".ppt", ".pptx" };
                foreach (ZipFileInfo zipFileInfo in listZipFileInfo)
                {
                    // The listing and the downloads share this folder URL, so each file URL is
                    // this prefix plus the listed name.
                    string ftpRootFilehai = ftp + "/" + zipFileInfo.FolderId + "/";
                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftpRootFilehai);
                    request.Method = WebRequestMethods.Ftp.ListDirectory;
                    request.Credentials = new NetworkCredential(user, pass);

                    FtpWebResponse response;
                    try { response = (FtpWebResponse)request.GetResponse(); }
                    catch (WebException) { continue; }
                    using (response)
                    using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                    {
                        while (!sr.EndOfStream)
                        {
                            string fileName = sr.ReadLine();
                            string fileExtension = Path.GetExtension(fileName).ToLower();
                            // The extension is lowercased before the test, so "SCAN.PDF" is
                            // included. A name with no extension gives "" and is skipped.
                            if (allowedExtensions.Contains(fileExtension))
                            {
                                string fileUrl = ftpRootFilehai + fileName;
                                byte[] fileData = client.DownloadData(fileUrl);
                                // Entries go under FolderName/, so records that share an AWBBILL
                                // put their files in the same zip folder.
                                zip.AddEntry(zipFileInfo.FolderName  + "/" + fileName, fileData);
                            }
                        }
                    }
                }
                // Save to cache
                string dateTime = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                // The name changes only once per second. Two calls in the same second produce the
                // same key, and Cache.Insert replaces the earlier zip.
                filename = "files_" + dateTime + ".zip";
                using (MemoryStream ms = new MemoryStream())
                {
                    // The zip is saved and cached even when no file matched and it has no entries.
                    zip.Save(ms);
                    byte[] zipBinary = ms.ToArray();
                    HttpRuntime.Cache.Insert(filename, zipBinary, null, System.Web.Caching.Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(10));
                }
            }
            return filename;
        }
    }
}

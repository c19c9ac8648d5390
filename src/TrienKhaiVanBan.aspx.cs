/*
 * Backs a page of document records and their attached files. reHangHangKhong, reVanBan, IUVanBan
 * and DeleteVanBan each fill a Pr parameter set whose first value is an operation code and send it
 * to the stored procedure Web_s_trienkhaivanban on the CARGO connection through one shared SIUD
 * instance. The file methods work under an FTP folder built from app settings plus
 * "TrienKhaiVanBan/". reFileDinhKemDGR lists a subfolder through directoryList, then downloads
 * each entry to report its size. DeleteFile removes a single file. Both reject paths that
 * IsWithinFtpFolder turns down before contacting the server.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Services;
using System.Web.Script.Services;
using IXROLIX.cs;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.IO;
using System.Data.SqlClient;

namespace IXROLIX
{
    public class TrienKhaiVanBan : System.Web.UI.Page
    {

        #region Upload / Get / Delete TKVB

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        #region web methods

        /// <summary>
        /// This single static instance is used by every web method in this class, on every request.
        /// </summary>
        static private SIUD siud = new SIUD();

        //tìm kiếm hàng hãng không
        [WebMethod]
        public static List<HangHangKhong> reHangHangKhong(HamDungChung.ajaxGet ajaxGet)
        {
            List<HangHangKhong> hangHangKhong = new List<HangHangKhong>();
            Pr pr = new Pr();
            DataSet ds;
            // Operation code "5" with all other slots empty. The ajaxGet argument is not read, so
            // every call returns the same airline list, with each name trimmed.
            pr.TrienKhaiVanBan("5","","","","","","","","","","","","","","");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_trienkhaivanban", "swp", pr.pname, pr.pvalue);
            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
                    {
                        hangHangKhong.Add(new HangHangKhong
                        {
                            Airlines = ds.Tables[0].Rows[k]["Airlines"].ToString().Trim(),
                        });
                    }
                }
            }
            return hangHangKhong;
        }

        [WebMethod]
        public static List<VanBan> reVanBan(HamDungChung.ajaxGet ajaxGet)
        {
            string _iu = "0";
            Pr pr = new Pr();
            DataSet ds;
            // A non-empty filter value switches the code from "0" to "4" and goes into the second
            // slot. An empty value passes the code "0" with an empty second slot.
            if (ajaxGet.get != "") _iu = "4";
            List<VanBan> vanBan = new List<VanBan>();
            pr.TrienKhaiVanBan(_iu, ajaxGet.get,"","","", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_trienkhaivanban", "swp", pr.pname, pr.pvalue);

            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
                    {
                        // Column values are kept untrimmed. Id is the value that IUVanBan and
                        // DeleteVanBan pass back in the same second parameter slot to address an
                        // existing record.
                        vanBan.Add(new VanBan
                        {
                            Id = ds.Tables[0].Rows[k]["Id"].ToString(),
                            KhoHang = ds.Tables[0].Rows[k]["KhoHang"].ToString(),
                            HangHangKhong = ds.Tables[0].Rows[k]["HangHangKhong"].ToString(),
                            ViTri = ds.Tables[0].Rows[k]["ViTri"].ToString(),
                            BoPhan = ds.Tables[0].Rows[k]["BoPhan"].ToString(),
                            NgayTrienKhai = ds.Tables[0].Rows[k]["NgayTrienKhai"].ToString(),
                            NgayHieuLuc = ds.Tables[0].Rows[k]["NgayHieuLuc"].ToString(),
                            NgayHetHieuLuc = ds.Tables[0].Rows[k]["NgayHetHieuLuc"].ToString(),
                            NoiDung = ds.Tables[0].Rows[k]["NoiDung"].ToString(),
                            NoiDungChiTiet = ds.Tables[0].Rows[k]["NoiDungChiTiet"].ToString(),
                            PhanLoai = ds.Tables[0].Rows[k]["PhanLoai"].ToString(),
                            NguoiTao = ds.Tables[0].Rows[k]["NguoiTao"].ToString(),
                            NgayTao = ds.Tables[0].Rows[k]["NgayTao"].ToString(),
                            NguoiTaoID = ds.Tables[0].Rows[k]["NguoiTaoID"].ToString(),
                        });
                    }
                }
            }
            return vanBan;
        }

        [WebMethod]
        public static string IUVanBan(VanBan vanBan)
        {
            // Requires a WebUID value in the session. Without one, ToString on null throws before
            // any database work.
            string userid = HttpContext.Current.Session["WebUID"].ToString();
            string _iu = "1";
            Pr pr = new Pr();
            DataSet ds;
            // An Id of "" or "0" keeps code "1". Any other Id sends code "2". For example, Id "17"
            // gives "2" and Id "0" gives "1".
            if (vanBan.Id != "0" && vanBan.Id != "") _iu = "2";
            // When either NoiDung or NoiDungChiTiet is empty, nothing is sent to the database, yet
            // the method still returns "ok".
            if (vanBan.NoiDung != "" && vanBan.NoiDungChiTiet != "")
            {
                // The slot order must match the procedure: the thirteenth value is always empty
                // and the fourteenth carries the session user id.
                pr.TrienKhaiVanBan(_iu, vanBan.Id, vanBan.KhoHang, vanBan.HangHangKhong, vanBan.ViTri, vanBan.BoPhan, vanBan.NgayTrienKhai, vanBan.NgayHieuLuc, vanBan.NgayHetHieuLuc, vanBan.NoiDung, vanBan.NoiDungChiTiet, vanBan.PhanLoai, "", userid, "");
                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_trienkhaivanban", "swp", pr.pname, pr.pvalue);
            }

            return "ok";
        }

        [WebMethod]
        public static string DeleteVanBan(HamDungChung.ajaxGet ajaxGet)
        {
            string userid = HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr();
            DataSet ds;
            // An empty id skips the database call, and "ok" is still returned.
            if (ajaxGet.get != "")
            {
                pr.TrienKhaiVanBan("3", ajaxGet.get,"", "", "", "","", "","", "", "", "", "", userid, "");
                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_trienkhaivanban", "swp", pr.pname, pr.pvalue);
            }

            return "ok";
        }


        private static string user = System.Configuration.ConfigurationManager.AppSettings["FTPUsername"];
        private static string pass = System.Configuration.ConfigurationManager.AppSettings["FTPPassword"];
        /// <summary>
        /// Every FTP path in this class starts from this base, so the folder names that callers
        /// pass are relative to "TrienKhaiVanBan/".
        /// </summary>
        private static string ftp = System.Configuration.ConfigurationManager.AppSettings["FTPServer"] + "TrienKhaiVanBan/";

        /// <summary>
        /// Percent-decodes each part, splits it on both slash kinds and returns false if any
        /// trimmed segment is exactly "..". For example, "a%2F..%2Fb" decodes to "a/../b" and is
        /// rejected, while "a..b" passes. Null or empty parts are skipped, so a call with only
        /// empty parts returns true.
        /// </summary>
        private static bool IsWithinFtpFolder(params string[] parts)
        {
            foreach (string part in parts)
            {
                if (string.IsNullOrEmpty(part)) continue;
                string decoded = Uri.UnescapeDataString(part);
                foreach (string segment in decoded.Split('/', '\\'))
                {
                    if (segment.Trim() == "..") return false;
                }
            }
            return true;
        }

        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<FileInfo> reFileDinhKemDGR(HamDungChung.ajaxGet ajaxGet)
        {
            List<FileInfo> fileinfo = new List<FileInfo>();
            System.Net.WebClient request = new System.Net.WebClient();
            string source = "";
            byte[] bytedata = null;
            string folder = ajaxGet.get.Trim();
            // A rejected folder returns an empty list without contacting the FTP server.
            if (!IsWithinFtpFolder(folder)) return fileinfo;
            string[] Filelst = directoryList(folder);
            request.Credentials = new NetworkCredential(user, pass);

            foreach (string value in Filelst)
            {
                // Empty names are skipped. These come from the trailing separator in
                // directoryList's output and from its { "" } failure result.
                if (value != "")
                {
                    source = ftp + folder + "/" + value;

                    try
                    {
                        // The whole file is downloaded only to measure its length. A WebException
                        // on any file leaves that file out of the result, and the loop continues.
                        bytedata = request.DownloadData(source);
                        fileinfo.Add(new FileInfo { filename = value, filesize = bytedata.Length.ToString() });
                    }
                    catch (WebException)
                    {

                    }
                }
            }
            return fileinfo;
        }

        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string DeleteFile(HamDungChung.ajaxGet2 ajaxGet2)
        {

            string ten = ajaxGet2.get1;
            string file = ajaxGet2.get2;

            string result = "";
            FtpWebRequest ftpRequest = null;
            FtpWebResponse ftpResponse = null;
            // The path is built before validation, but no request is made until the check below
            // passes.
            string source = ftp +  ten + "/" + file;

            try
            {
                // The check sits inside the try, so a rejected path comes back as the exception's
                // full text rather than being thrown to the caller.
                if (!IsWithinFtpFolder(ten, file))
                    throw new ArgumentException("Đường dẫn tệp không hợp lệ.");
                ftpRequest = (FtpWebRequest)FtpWebRequest.Create(source);
                ftpRequest.Credentials = new NetworkCredential(user, pass);
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;
                ftpRequest.Method = System.Net.WebRequestMethods.Ftp.DeleteFile;
                ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();

                ftpResponse.Close();
                ftpRequest = null;
                result = "Đã xóa thành công!";
            }
            catch (Exception e)
            {
                // The result is either the success message or the whole exception text, so callers
                // have to tell them apart by content.
                result = e.ToString();
            }
            return result;
        }

        /// <summary>
        /// Returns the names from an FTP ListDirectory request on the given subfolder. Any failure
        /// gives { "" } rather than an exception.
        /// </summary>
        public static string[] directoryList(string directory)
        {
            FtpWebRequest ftpRequest = null;
            FtpWebResponse ftpResponse = null;
            Stream ftpStream = null;
            try
            {
                ftpRequest = (FtpWebRequest)FtpWebRequest.Create(ftp + "/" + directory);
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
                        // Joins the lines with "|" after each one. For example, "a.pdf" and
                        // "b.jpg" become "a.pdf|b.jpg|", which splits to ["a.pdf", "b.jpg", ""].
                        directoryRaw += ftpReader.ReadLine() + "|";
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }

                ftpReader.Close();
                ftpStream.Close();
                ftpResponse.Close();
                ftpRequest = null;

                try
                {
                    // When the listing had no lines, directoryRaw is still null and Split throws.
                    // That exception is caught here, and the method falls through to { "" }.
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

        #endregion

        #endregion

        public class VanBan
        {
            public string Id { get; set; }
            public string KhoHang { get; set; }
            public string HangHangKhong { get; set; }
            public string ViTri { get; set; }
            public string BoPhan { get; set; }
            public string NgayTrienKhai { get; set; }
            public string NgayHieuLuc { get; set; }
            public string NgayHetHieuLuc { get; set; }
            public string NoiDung { get; set; }
            public string NoiDungChiTiet { get; set; }
            public string PhanLoai { get; set; }
            public string NguoiTao { get; set; }
            public string NgayTao { get; set; }
            public string NguoiTaoID { get; set; }
        }

        public class HangHangKhong
        {
            public string Airlines { get; set; }
        }

        /// <summary>
        /// Inside this class, this nested type takes precedence over System.IO.FileInfo. Only
        /// filename and filesize are set in this class, and filesize holds the byte count as a
        /// string.
        /// </summary>
        public class FileInfo
        {
            public string filename { get; set; }
            public string filesize { get; set; }
            public string filebyte { get; set; }
            public string filethump { get; set; }
        }
    }
}

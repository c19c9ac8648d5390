/*
 * Shared static helpers and data shapes. They provide the connection-string name, MD5 hashing to
 * bytes or lowercase hex, FTP helpers that create a directory or list one, classes that script
 * calls bind their JSON arguments to, the KhaiBao record returned by the listing page method, and
 * a two-digit number formatter. The helpers are independent of one another and keep no state
 * between calls.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace IXROLIX.KhaiBaoYTe.cs
{
    public class HamDungChung
    {
        #region
        //Tên chuỗi kết nối SQL Server
        public static string csCargo = "CARGOConnectionString";
        #endregion

        #region
        // Hàm mã hóa MD5   
        public static byte[] encryptData(string data)
        {
            // Hashes the UTF-8 bytes of data, giving 16 bytes; a null data makes GetBytes throw
            // ArgumentNullException.
            System.Security.Cryptography.MD5CryptoServiceProvider md5Hasher = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] hashedBytes;
            System.Text.UTF8Encoding encoder = new System.Text.UTF8Encoding();
            hashedBytes = md5Hasher.ComputeHash(encoder.GetBytes(data));
            // md5 below turns these bytes into hex via BitConverter, e.g. {0x0A,0xFF} gives
            // "0A-FF", then "0aff", so a full digest is 32 lowercase characters.
            return hashedBytes;
        }


        //Mã hóa MD5   
        public static string md5(string data) { return System.BitConverter.ToString(encryptData(data)).Replace("-", "").ToLower(); }
        #endregion

        #region
        //FTP
        public static bool CreateFTPDirectory(string ftp, string directory, string user, string pass)
        {
            // Returns true on success and also when the server replies
            // ActionNotTakenFileUnavailable (550); any other FTP reply, or a WebException with no
            // response such as a connect failure, returns false. Other exceptions, e.g.
            // UriFormatException from a bad URI, are not caught and propagate.
            try
            {
                //create the directory
                FtpWebRequest requestDir = (FtpWebRequest)FtpWebRequest.Create(new Uri(ftp + directory));
                requestDir.Method = WebRequestMethods.Ftp.MakeDirectory;
                requestDir.Credentials = new NetworkCredential(user, pass);
                requestDir.UsePassive = true;
                requestDir.UseBinary = true;
                // KeepAlive false closes the control connection once this single request
                // completes.
                requestDir.KeepAlive = false;
                FtpWebResponse response = (FtpWebResponse)requestDir.GetResponse();
                Stream ftpStream = response.GetResponseStream();

                ftpStream.Close();
                response.Close();

                return true;
            }
            catch (WebException ex)
            {
                // Response is null when no server reply was received, so it is checked before
                // reading StatusCode.
                FtpWebResponse response = (FtpWebResponse)ex.Response;
                if (response == null)
                {
                    return false;
                }
                if (response.StatusCode ==
                    FtpStatusCode.ActionNotTakenFileUnavailable)
                {
                    response.Close();
                    return true;
                }
                else
                {
                    response.Close();
                    return false;
                }
            }
        }

        //FTP tree        
        public static string[] directoryList(string directory, string user, string pass)
        {
            try
            {
                // Get the object used to communicate with the server.
                FtpWebRequest ftpRequest = (FtpWebRequest)FtpWebRequest.Create(directory);
                ftpRequest.Credentials = new NetworkCredential(user, pass);
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                // KeepAlive is true here, unlike CreateFTPDirectory, so the connection may be
                // reused.
                ftpRequest.KeepAlive = true;
                ftpRequest.Method = WebRequestMethods.Ftp.ListDirectory;

                // lấy phản hồi từ FTP
                FtpWebResponse ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                Stream ftpStream = ftpResponse.GetResponseStream();
                StreamReader streamReader = new StreamReader(ftpStream);

                // Stays null for an empty listing, and Split on null then throws
                // NullReferenceException, which the catch below logs; an empty directory therefore
                // returns the same {""} as a failure.
                string directoryRaw = null;

                try
                {
                    //Đọc danh sách file
                    while (streamReader.Peek() != -1)
                    {
                        directoryRaw += streamReader.ReadLine() + "|";
                    }
                }
                catch (Exception ex) { Console.WriteLine(ex.ToString()); }
                streamReader.Close();
                ftpStream.Close();
                ftpResponse.Close();
                ftpRequest = null;
                try
                {
                    string[] directoryList = directoryRaw.Split("|".ToCharArray());
                    return directoryList;
                }
                catch (Exception ex) { Console.WriteLine(ex.ToString()); }
            }
            catch (Exception ex) { Console.WriteLine(ex.ToString()); }
            // Fallback for every caught exception: a one-element array holding "", never null.
            string[] a = { "" };
            return a;
        }




        #endregion

        static SIUD siud = new SIUD();

        #region ajaxPost
        /// <summary>
        /// Holds string arguments posted by client script; property names must match the JSON keys,
        /// e.g. a body {"ajaxGet":{"get":"x"}} binds to the ajaxGet parameter of danhSachKhaiBao.
        /// </summary>
        public class ajaxGet
        {
            public string get { get; set; }
        }

        /// <summary>
        /// ajaxGet2 through ajaxGet7 differ only in how many get1…getN strings they carry.
        /// </summary>
        public class ajaxGet2
        {
            public string get1 { get; set; }
            public string get2 { get; set; }
        }

        public class ajaxGet3
        {
            public string get1 { get; set; }
            public string get2 { get; set; }
            public string get3 { get; set; }
        }

        public class ajaxGet4
        {
            public string get1 { get; set; }
            public string get2 { get; set; }
            public string get3 { get; set; }
            public string get4 { get; set; }
        }

        public class ajaxGet5
        {
            public string get1 { get; set; }
            public string get2 { get; set; }
            public string get3 { get; set; }
            public string get4 { get; set; }
            public string get5 { get; set; }
        }

        public class ajaxGet6
        {
            public string get1 { get; set; }
            public string get2 { get; set; }
            public string get3 { get; set; }
            public string get4 { get; set; }
            public string get5 { get; set; }
            public string get6 { get; set; }
        }

        public class ajaxGet7
        {
            public string get1 { get; set; }
            public string get2 { get; set; }
            public string get3 { get; set; }
            public string get4 { get; set; }
            public string get5 { get; set; }
            public string get6 { get; set; }
            public string get7 { get; set; }
        }
        #endregion

        #region
        /// <summary>
        /// One record as sent to the client; every property is a string, and the property names
        /// become the JSON keys the client reads, so renaming one changes the client contract.
        /// </summary>
        public class KhaiBao
        {
            public string Id { get; set; }
            public string NgayKhaiBao { get; set; }
            public string NhanVienId { get; set; }
            public string HoTen { get; set; }
            public string NamSinh { get; set; }
            public string GioiTinh { get; set; }
            public string CongTy { get; set; }
            public string CMT_HoChieu { get; set; }
            public string QuocTich { get; set; }
            public string SDT { get; set; }
            public string DiaChiThuongTru { get; set; }
            public string DauHieu1 { get; set; }
            public string DauHieu2 { get; set; }
            public string DauHieu3 { get; set; }
            public string DauHieu4 { get; set; }
            public string DauHieu5 { get; set; }
            public string DauHieu6 { get; set; }
            public string TiepXuc1 { get; set; }
            public string TiepXuc2 { get; set; }
            public string TiepXuc3 { get; set; }
            public string TiepXuc4 { get; set; }
            public string NgayTao { get; set; }
        }


        #endregion

        /// <summary>
        /// Pads to two digits: 7 gives "07" and 12 gives "12"; any value below 10 is prefixed, so
        /// -3 gives "0-3", while 100 stays "100".
        /// </summary>
        public static string ReturnSo2ChuSo(int so)
        {
            string kq = so.ToString();
            if (so < 10)
            {
                kq = "0" + so.ToString();
            }
            return kq;
        }
    }
}

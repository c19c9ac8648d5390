/*
 * Serves an admin page, gated on Session["WUGroup"] being "1", that lists export shipment records
 * and the files attached to them. reData runs the APP_S_QuanLyHangXuat_IMG procedure and maps each
 * returned row to an XemAnh_Data item for the JSON page method. reFileDinhKemHangXuat asks
 * directoryList for the names in one folder under the FTP HoaDon/ path. It then downloads each
 * named file with the configured credentials to report its byte size. The FTP user, password and
 * base path are static fields read once from app settings and shared by both FTP helpers.
 */
using IXROLIX.cs;
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using static IXROLIX.cs.HamDungChung;

namespace IXROLIX
{
    public partial class XemAnhHoaDonXuat : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by all requests, since the page methods are static and cannot reach instance
        /// members.
        /// </summary>
        static SIUD siud = new SIUD();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Any session whose WUGroup is not exactly "1", including one with no value, is sent
            // to Default.aspx.
            if ((string)Session["WUGroup"] != "1")
                Response.Redirect("Default.aspx");
        }

        #region DATA
        /// <summary>
        /// One JSON row for the page; every value is the column's ToString() text, so a DBNull
        /// column arrives as an empty string.
        /// </summary>
        public class XemAnh_Data
        {
            public string MAWB { get; set; }
            public string Type { get; set; }
            public string FlightNo { get; set; }
            public string PCS { get; set; }
            public string GW { get; set; }
        };

        [System.Web.Services.WebMethod, System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<XemAnh_Data> reData(ajaxGet ajaxGet)
        {
            List<XemAnh_Data> datas = new List<XemAnh_Data>();
            // Page methods do not run Page_Load, so the group check is repeated here; a caller
            // outside the group gets an empty list rather than a redirect.
            if ((string)HttpContext.Current.Session["WUGroup"] != "1")
                return datas;

            Pr pr = new Pr();
            pr.XemAnhHoaDonParameter("0", "");
            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "APP_S_QuanLyHangXuat_IMG", "swp", pr.pname, pr.pvalue);
            // Only the first table of the returned DataSet is read; with no rows the empty list is
            // returned.
            if (ds.Tables[0].Rows.Count != 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    datas.Add(new XemAnh_Data()
                    {
                        MAWB = ds.Tables[0].Rows[i]["MAWB"].ToString(),
                        FlightNo = ds.Tables[0].Rows[i]["flightNo"].ToString(),
                        Type = ds.Tables[0].Rows[i]["Loai"].ToString(),
                        PCS = ds.Tables[0].Rows[i]["pcs"].ToString(),
                        GW = ds.Tables[0].Rows[i]["gw"].ToString()
                    });
                }
            }

            return datas;
        }
        #endregion

        #region FTP
        /// <summary>
        /// Shape returned to the page; only filename and filesize are filled here, so filebyte and
        /// filethump reach the client as null.
        /// </summary>
        public class FileInfo
        {
            public string filename { get; set; }
            public string filesize { get; set; }
            public string filebyte { get; set; }
            public string filethump { get; set; }
        }

        static string user = System.Configuration.ConfigurationManager.AppSettings["FTPUsername"];
        static string pass = System.Configuration.ConfigurationManager.AppSettings["FTPPassword"];
        /// <summary>
        /// Base path for every FTP call on this page; it already ends with "HoaDon/", so folder
        /// names are appended directly.
        /// </summary>
        static string ftp = System.Configuration.ConfigurationManager.AppSettings["FTPServer"] + "HoaDon/";

        [System.Web.Services.WebMethod, System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<FileInfo> reFileDinhKemHangXuat(ajaxGet ajaxGet)
        {
            List<FileInfo> ListFiles = new List<FileInfo>();

            WebClient wc = new WebClient();
            string fileurl = "";

            byte[] myByte = null;
            // The folder name comes from the client, trimmed of surrounding whitespace, and is
            // read before the group check below.
            string folder = ajaxGet.get.Trim();
            if ((string)HttpContext.Current.Session["WUGroup"] != "1")
                return ListFiles;
            string[] fileName = directoryList(folder);

            wc.Credentials = new NetworkCredential(user, pass);

            foreach (string file in fileName)
            {
                // directoryList ends its array with an empty entry from the trailing separator,
                // and returns a single empty entry on failure, so blanks are skipped.
                if (file != "")
                {
                    fileurl = ftp + folder + "/" + file;

                    try
                    {
                        // The whole file is downloaded only to measure its length in bytes; a file
                        // whose download raises WebException is left out of the list without an
                        // error.
                        myByte = wc.DownloadData(fileurl);
                        ListFiles.Add(new FileInfo()
                        {
                            filename = file,
                            filesize = myByte.Length.ToString()
                        });
                    }
                    catch (WebException)
                    {
                    }
                }
            }

            return ListFiles;
        }

        #region D/L LIST

        /// <summary>
        /// Returns the names from an FTP ListDirectory call, one array entry per line the server
        /// sends. Every failure is written to the console and turned into a one-element array
        /// holding "", which the caller treats as no files.
        /// </summary>
        public static string[] directoryList(string directory)
        {
            try
            {
                // Get the object used to communicate with the server.
                FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(ftp + "/" + directory);
                ftpRequest.Credentials = new NetworkCredential(user, pass);

                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;

                ftpRequest.Method = WebRequestMethods.Ftp.ListDirectory;

                FtpWebResponse ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();

                Stream ftpStream = ftpResponse.GetResponseStream();
                StreamReader ftpReader = new StreamReader(ftpStream);
                string directoryRaw = null;

                try
                {
                    while (ftpReader.Peek() != -1)
                    {
                        // Each line is followed by "|", so lines "a.jpg" and "b.pdf" become
                        // "a.jpg|b.pdf|" and split into three entries, the last one empty.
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
                    // If the server sent no lines, directoryRaw is still null and Split throws;
                    // the catch swallows it and the method falls through to return {""}.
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

          

    }
}

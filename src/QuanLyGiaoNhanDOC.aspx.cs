/*
 * Exposes static page methods, called through AJAX, that read and record the hand-over steps of
 * documents for an air waybill, and that list, size and delete files in a folder on an FTP server.
 * Every database call builds its parameters on a Pr object and passes pr.pname and pr.pvalue to a
 * SIUD stored-procedure call on HamDungChung._connectionStringCARGO. Those parameters come either
 * from GiaoNhanDOC, which takes a mode code in its first slot and values in fixed positions, or
 * from IUParameter. Reads map rows of the first result table into ListGiaoDoc or IUGiaoDOC
 * objects. Writes take the user id from Session["WebUID"] and return "ok". The two file methods
 * share the static FTP credentials and base path, and check their path with IsInFtpBase before
 * contacting the server.
 */
using IXROLIX.cs;
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Web;
using System.Web.Security;
using System.Web.Services;
using System.Web.Script.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using DevExpress.Web;
using System.Data.SqlClient;
using System.Web.UI.Adapters;

namespace IXROLIX
{
    public partial class QuanLyGiaoNhanDOC : System.Web.UI.Page
    {
        static SIUD siud = new SIUD();
        string WUGroup = "";
        protected void Page_Load(object sender, EventArgs e)
        {             
        }
        /// <summary>
        /// Mode "6" lookup for the waybill in ajaxGet.get. Only the first returned row is read, and
        /// only five of its columns are copied. When no row comes back, a new ListGiaoDoc is
        /// returned with every property still null.
        /// </summary>
        [WebMethod]
        public static ListGiaoDoc reTraCuuDoc(HamDungChung.ajaxGet ajaxGet)
        {
            ListGiaoDoc listGiaoDoc = new ListGiaoDoc();
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            DataSet ds;
            pr.GiaoNhanDOC(
       "6", ajaxGet.get, "",
       "", "", "", "", "",
       "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlygiaonhandoc", "swp", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count > 0)
            {
                listGiaoDoc.mawb = ds.Tables[0].Rows[0]["Mawb"].ToString();
                listGiaoDoc.VsipNhanDOC = ds.Tables[0].Rows[0]["VsipNhanDOC"].ToString();
                listGiaoDoc.XeGiaoDOC = ds.Tables[0].Rows[0]["XeGiaoDOC"].ToString();
                listGiaoDoc.NBANhanDOC = ds.Tables[0].Rows[0]["NBANhanDOC"].ToString();
                listGiaoDoc.AirlineNhanDOC = ds.Tables[0].Rows[0]["AirlineNhanDOC"].ToString();
            }
            return listGiaoDoc;
        }
        /// <summary>
        /// Row shape for the hand-over grid and for the single-waybill lookup. Every value is a
        /// string taken with ToString, so dates and numbers reach the client already formatted.
        /// </summary>
        public class ListGiaoDoc
        {
            public string Loai { get; set; }
            public string mawb { get; set; }
            public string flightDateTime { get; set; }
            public string NVVsipNhanDOC { get; set; }
            public string VsipNhanDOC { get; set; }
            public string ThoiGianNhanDocVsip { get; set; }
            public string BKSXeGiaoDOC { get; set; }
            public string NVVsipGiaoDOCXe { get; set; }
            public string XeGiaoDOC { get; set; }
            public string ThoiGianXeGiaoDOC { get; set; }
            public string NVNBANhanDOC { get; set; }
            public string NBANhanDOC { get; set; }
            public string ThoiGianNhanDOCNBA { get; set; }
            public string NBAGiaoAirlineDOC { get; set; }
            public string AirlineNhanDOC { get; set; }
            public string ThoiGianNhanDOCAirline { get; set; }
            public string UpAnh { get; set; }
            public string ThongTinTheoXe { get; set; }
        }
        /// <summary>
        /// Item shape for the batch write methods and for the plate and waybill lists. Each method
        /// reads or fills only the properties it needs and leaves the rest null.
        /// </summary>
        public class IUGiaoDOC
        {
            public string Id { get; set; }
            public string Mawb { get; set; }
            public string NVVsipNhanDOC { get; set; }
            public string VsipNhanDOC { get; set; }
            public string ThoiGianNhanDocVsip { get; set; }
            public string BKSXeGiaoDOC { get; set; }
            public string NVVsipGiaoDOCXe { get; set; }
            public string XeGiaoDOC { get; set; }
            public string ThoiGianXeGiaoDOC { get; set; }
            public string NVNBANhanDOC { get; set; }
            public string NBANhanDOC { get; set; }
            public string ThoiGianNhanDOCNBA { get; set; }
            public string NBAGiaoAirlineDOC { get; set; }
            public string AirlineNhanDOC { get; set; }
            public string ThoiGianNhanDOCAirline { get; set; }
            public string UpAnh { get; set; }
            public string ThongTinTheoXe { get; set; }
        }
        /// <summary>
        /// Mode "3" query. ajaxGet2.get1 goes in the sixth slot and get2 in the ninth, the same
        /// slots that mode "1" uses for BKSXeGiaoDOC and ThoiGianXeGiaoDOC. Each row yields an
        /// IUGiaoDOC with only Mawb and ThongTinTheoXe set. If no table is returned, the list is
        /// empty.
        /// </summary>
        [WebMethod]
        public static List<IUGiaoDOC> reMawbByBKS(HamDungChung.ajaxGet2 ajaxGet2)
        {
            List<IUGiaoDOC> iUGiaoDOCs = new List<IUGiaoDOC>();
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            DataSet ds;
            pr.GiaoNhanDOC(
       "3", "", "",
       "", "", ajaxGet2.get1, "", "",
       ajaxGet2.get2, "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlygiaonhandoc", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    iUGiaoDOCs.Add(new IUGiaoDOC
                    {
                        Mawb = dr["Mawb"].ToString(),
                        ThongTinTheoXe = dr["ThongTinTheoXe"].ToString()
                    });
                }
            }
            return iUGiaoDOCs;
        }
        /// <summary>
        /// Mode "2" query with every other slot empty; the ajaxGet argument is not read. Each row
        /// yields only BKSXeGiaoDOC and ThoiGianXeGiaoDOC.
        /// </summary>
        [WebMethod]
        public static List<IUGiaoDOC> listBKSXe(HamDungChung.ajaxGet ajaxGet)
        {
            List<IUGiaoDOC> iUGiaoDOCs = new List<IUGiaoDOC>();
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            DataSet ds;
            pr.GiaoNhanDOC(
       "2", "", "",
       "", "", "", "", "",
       "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlygiaonhandoc", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    iUGiaoDOCs.Add(new IUGiaoDOC
                    {
                        BKSXeGiaoDOC = dr["BKSXeGiaoDOC"].ToString(),
                        ThoiGianXeGiaoDOC = dr["ThoiGianXeGiaoDOC"].ToString()
                    });
                }
            }
            return iUGiaoDOCs;
        }
        /// <summary>
        /// Uses a different procedure, Web_s_quanlygiaodoc_list, with IUParameter("0"); ajaxGet is
        /// not read. Every ListGiaoDoc property is filled from the column of the same name, so a
        /// column the procedure does not return makes the indexer throw.
        /// </summary>
        [WebMethod]
        public static List<ListGiaoDoc> reGiaoDoc(HamDungChung.ajaxGet ajaxGet)
        {
            List<ListGiaoDoc> listGiaoDocs = new List<ListGiaoDoc>();
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            DataSet ds;
            pr.IUParameter("0");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlygiaodoc_list", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    listGiaoDocs.Add(new ListGiaoDoc { 
                        Loai = dr["Loai"].ToString(),
                        mawb = dr["mawb"].ToString(),
                        flightDateTime = dr["flightDateTime"].ToString(),
                        NVVsipNhanDOC = dr["NVVsipNhanDOC"].ToString(),
                        NVVsipGiaoDOCXe = dr["NVVsipGiaoDOCXe"].ToString(),
                        NVNBANhanDOC = dr["NVNBANhanDOC"].ToString(),
                        NBAGiaoAirlineDOC = dr["NBAGiaoAirlineDOC"].ToString(),
                        VsipNhanDOC = dr["VsipNhanDOC"].ToString(),
                        ThoiGianNhanDocVsip = dr["ThoiGianNhanDocVsip"].ToString(),
                        BKSXeGiaoDOC = dr["BKSXeGiaoDOC"].ToString(),
                        XeGiaoDOC = dr["XeGiaoDOC"].ToString(),
                        ThoiGianXeGiaoDOC = dr["ThoiGianXeGiaoDOC"].ToString(),
                        NBANhanDOC = dr["NBANhanDOC"].ToString(),
                        ThoiGianNhanDOCNBA = dr["ThoiGianNhanDOCNBA"].ToString(),
                        AirlineNhanDOC = dr["AirlineNhanDOC"].ToString(),
                        ThoiGianNhanDOCAirline = dr["ThoiGianNhanDOCAirline"].ToString(),
                        UpAnh = dr["UpAnh"].ToString(),
                        ThongTinTheoXe = dr["ThongTinTheoXe"].ToString()
                    });
                }
            }
            return listGiaoDocs;
        }
        [WebMethod]
        public static string UNBANhanDOC(HamDungChung.ajaxGet2 ajaxGet2)
        {
            // Session["WebUID"] must be set before the call. Otherwise ToString on the null entry
            // throws before any database work is done.
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            // Mode "4" uses the same slots as mode "3" for get1 and get2, and adds the user id in
            // the tenth slot. The UpdateSIUD result is not inspected, so "ok" only means no
            // exception was thrown.
            pr.GiaoNhanDOC(
       "4", "", "",
       "", "", ajaxGet2.get1, "", "",
       ajaxGet2.get2, userId, "", "", "", "", "", "", "");
            siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlygiaonhandoc", "swp", pr.pname, pr.pvalue);
            return "ok";
        }
        [WebMethod]
        public static string IUGiaoDocVsip(List<IUGiaoDOC> iUGiaoDOCs)
        {
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            // One UpdateSIUD call runs per item, with the same pr reused after GiaoNhanDOC is
            // called again for that item. If one call throws, the items already written stay
            // written and the remaining ones are not sent.
            foreach (var item in iUGiaoDOCs)
            {
                // Mode "0" puts the user id in the third slot and ThoiGianNhanDocVsip in the
                // fifth. Any other fields set on the item are ignored.
                pr.GiaoNhanDOC(
       "0", item.Mawb, userId,
       "", item.ThoiGianNhanDocVsip, "", "", "",
       "", "", "", "", "", "", "", "", "");
                siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlygiaonhandoc", "swp", pr.pname, pr.pvalue);
            }
            return "ok";
        }
        [WebMethod]
        public static string IUVSIPGiaoXe(List<IUGiaoDOC> iUGiaoDOCs)
        {
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            foreach (var item in iUGiaoDOCs)
            {
                // Mode "1" places BKSXeGiaoDOC sixth, the user id seventh, ThoiGianXeGiaoDOC ninth
                // and ThongTinTheoXe in the last, seventeenth slot. Items are written one at a
                // time, as in IUGiaoDocVsip.
                pr.GiaoNhanDOC(
       "1", item.Mawb, "",
       "", "", item.BKSXeGiaoDOC, userId, "",
       item.ThoiGianXeGiaoDOC, "", "", "", "", "", "", "", item.ThongTinTheoXe);
                siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlygiaonhandoc", "swp", pr.pname, pr.pvalue);
            }
            return "ok";
        }
        [WebMethod]
        public static string IUGiaoDOCAirLine(HamDungChung.ajaxGet ajaxGet)
        {
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            // Mode "5" takes the waybill from ajaxGet.get and places the user id in the thirteenth
            // slot, a different position from the other write modes.
            pr.GiaoNhanDOC(
        "5", ajaxGet.get, "",
        "", "", "", "", "",
        "", "", "", "", userId, "", "", "", "");
            siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlygiaonhandoc", "swp", pr.pname, pr.pvalue);
            return "ok";
        }
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<FileInfo> reFileDinhKemDOC(HamDungChung.ajaxGet ajaxGet)
        {
            List<FileInfo> fileInfos = new List<FileInfo>();
            WebClient webClient = new WebClient();
            string FullPath = "";
            byte[] file = null;
            // Trimming before the check and the listing makes both use the same folder name.
            string folder = ajaxGet.get.Trim();
            // A folder that resolves outside the DOC base returns an empty list, so the caller
            // cannot tell it apart from an empty folder.
            if (!IsInFtpBase(ftp + folder + "/"))
            {
                return fileInfos;
            }
            string[] mang = directoryList(folder);
            webClient.Credentials = new NetworkCredential(user, pass);

            // Empty entries are skipped. These are the trailing piece after the last "|" in
            // directoryList and its error result { "" }.
            foreach (string result in mang)
            {
                if (result != "")
                {                    
                    FullPath = ftp + folder + "/" + result;
                    try
                    {
                        // Each file is downloaded in full just to measure it; filesize is its byte
                        // count as a string. A WebException on one file drops only that file from
                        // the result.
                        file = webClient.DownloadData(FullPath);
                        fileInfos.Add(new FileInfo
                        {
                            filename = result,
                            filesize = file.Length.ToString()
                        });
                    }
                    catch (WebException)
                    {
                        continue;
                    }

                }
            }
            return fileInfos;
        }
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string DeleteFile(HamDungChung.ajaxGet2 ajaxGet2)
        {
            string folderName = ajaxGet2.get1;
            string Filename = ajaxGet2.get2;
            string retval = "";
            string FullPath1 = "";
            // The path is built from both client values and then checked as a whole, so a name
            // that reaches outside the base is refused before any request is made.
            FullPath1 = ftp + folderName + "/" + Filename;
            if (!IsInFtpBase(FullPath1))
            {
                return "Đường dẫn không hợp lệ!";
            }
            try
            {
                FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(FullPath1);
                ftpRequest.Credentials = new NetworkCredential(user, pass);
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;
                ftpRequest.Method = WebRequestMethods.Ftp.DeleteFile;
                FtpWebResponse ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                ftpResponse.Close();
                ftpRequest = null;
                retval = "Đã xóa thành công!";
            }
            catch (Exception er)
            {
                // On failure the full exception text, including its stack trace, is returned to
                // the caller in place of a status message.
                retval = er.ToString();
            }
            return retval;
        }

        //Up ảnh chứng từ                   
        static string user = System.Configuration.ConfigurationManager.AppSettings["FTPUsername"];
        /// <summary>
        /// user and pass are read once when the class is first used and are shared by every FTP
        /// request in this class.
        /// </summary>
        static string pass = System.Configuration.ConfigurationManager.AppSettings["FTPPassword"];
        /// <summary>
        /// Every FTP path starts from this value. If the FTPServer setting is missing, the null
        /// concatenates as an empty string, which leaves the relative "DOC/", and new Uri in
        /// IsInFtpBase then throws.
        /// </summary>
        static string ftp = System.Configuration.ConfigurationManager.AppSettings["FTPServer"] + "DOC/";
        /// <summary>
        /// Inside this class the name FileInfo resolves to this nested type, not to
        /// System.IO.FileInfo from the using directive. filebyte and filethump are never assigned
        /// here.
        /// </summary>
        public class FileInfo
        {
            public string filename { get; set; }
            public string filesize { get; set; }
            public string filebyte { get; set; }
            public string filethump { get; set; }
        }
        /// <summary>
        /// Accepts a path only if it parses as an absolute URI under the ftp base and no segment of
        /// its decoded path equals "..".
        /// </summary>
        private static bool IsInFtpBase(string fullPath)
        {
            Uri baseUri = new Uri(ftp);
            Uri target;
            // If parsing of the URI collapses dot segments, a path that climbs out of DOC no
            // longer has ftp as its base and fails this test.
            if (!Uri.TryCreate(fullPath, UriKind.Absolute, out target) || !baseUri.IsBaseOf(target))
            {
                return false;
            }
            // Unescaping first means a segment written percent-encoded, such as %2E%2E, is
            // compared in decoded form. Replacing backslashes lets "a\..\b" split into separate
            // segments.
            string path = Uri.UnescapeDataString(target.AbsolutePath).Replace('\\', '/');
            foreach (string segment in path.Split('/'))
            {
                if (segment == "..")
                {
                    return false;
                }
            }
            return true;
        }
        #region---------DOWNLOAD-UP LOAD FTP---------
        /// <summary>
        /// Returns the names from an FTP name listing, split on "|". For example, a listing of
        /// "a.pdf" and "b.jpg" is joined as "a.pdf|b.jpg|" and split into three entries, the last
        /// one empty.
        /// </summary>
        public static string[] directoryList(string directory)
        {
            try
            {
                // An extra "/" is inserted here even though ftp already ends with "DOC/";
                // IsInFtpBase only checks the path built by the caller.
                FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(ftp + "/" + directory);
                ftpRequest.Credentials = new NetworkCredential(user, pass);
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;
                ftpRequest.Method = WebRequestMethods.Ftp.ListDirectory;
                FtpWebResponse ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                Stream ftpStream = ftpResponse.GetResponseStream();
                StreamReader directoryNameReader = new StreamReader(ftpStream);
                String nameOfDirectory = null;
                try
                {
                    // Each line read is followed by "|", so the joined string always ends with
                    // one. If the listing has no lines, nameOfDirectory stays null.
                    while (directoryNameReader.Peek() != -1)
                    {
                        nameOfDirectory += directoryNameReader.ReadLine() + "|";
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
                directoryNameReader.Close();
                ftpStream.Close();
                ftpResponse.Close();
                ftpRequest = null;
                try
                {
                    // When nameOfDirectory is null, Split throws NullReferenceException. That is
                    // caught here and falls through to the { "" } result.
                    string[] directoryDictionary = nameOfDirectory.Split("|".ToCharArray());
                    return directoryDictionary;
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
            // Every failure, whether in the request, the read or the split, ends here. Errors are
            // only written to Console, so callers see the same single empty entry as for an empty
            // listing.
            return new string[] { "" };
        }
        #endregion

    }
}

/*
 * Takes files posted in an HTTP request and uploads each one to an FTP server, using the server
 * address and credentials from app settings. The "root" form value must be one of a fixed set of
 * folder names, and the "folder" form value names a subfolder beneath it. Each request gets its
 * own instance, so the fields below hold that request's state between steps. Distribution uploads
 * trigger a follow-up call after each file, and ThanhToan uploads trigger one database update
 * after all files.
 */
namespace IXROLIX
{
    using System;
    using System.Web;
    using System.IO;
    using System.Net;
    using IXROLIX.cs;

    /// <summary>
    /// Summary description for AjaxFileUploader
    /// </summary>
    public class AjaxFileUploader : IHttpHandler
    {
        String user = System.Configuration.ConfigurationManager.AppSettings["FTPUsername"];
        String pass = System.Configuration.ConfigurationManager.AppSettings["FTPPassword"];
        string ftp = System.Configuration.ConfigurationManager.AppSettings["FTPServer"];

        string ftpRoot = "";
        string ftpFolder = "";
        string fileName = "";

        string id_dinhkem = "";
        public void ProcessRequest(HttpContext context)
        {
            // The trailing slash is part of every allowed value below, so "OPS" becomes "OPS/" and
            // matches; a missing "root" field throws on Trim.
            ftpRoot = context.Request.Form["root"].Trim() + "/";//folder form
            if (context.Request.Files.Count > 0)
            {
                // Any other root ends the request with no upload and no response body.
                if (ftpRoot == "DGR/" || ftpRoot == "ThanhToan/" || ftpRoot == "Distribution/" || ftpRoot == "OPS/" || ftpRoot == "LogisticsUpload/" || ftpRoot == "TrienKhaiVanBan/" || ftpRoot == "DOC/" || ftpRoot == "ChiHo/")
                {

                    id_dinhkem = context.Request.Form["folder"].Trim();
                    // Values containing a backslash, "..", or "%" end the request silently, so the
                    // folder cannot step out of the root or carry escaped characters.
                    if (id_dinhkem.Contains("\\") || id_dinhkem.Contains("..") || id_dinhkem.Contains("%"))
                    {
                        return;
                    }
                    ftpFolder = id_dinhkem + "/";

                    fileName = "";

                    if (!HamDungChung.CreateFTPDirectory(ftp + ftpRoot, ftpFolder, user, pass))
                    {
                    }

                    for (int i = 0; i < context.Request.Files.Count; i++)
                    {
                        HttpPostedFile fileUpload = context.Request.Files[i];
                        // IE may send the full client path, so only the part after the last
                        // backslash is kept; "C:\docs\a.pdf" becomes "a.pdf".
                        if (System.Web.HttpContext.Current.Request.Browser.Browser.ToUpper() == "IE")
                        {
                            string[] testfiles = fileUpload.FileName.Split(new char[] { '\\' });
                            fileName = testfiles[testfiles.Length - 1];
                        }
                        else
                        {
                            fileName = fileUpload.FileName;
                        }
                        // Backslashes are turned into slashes so GetFileName strips any directory
                        // part that is left from either branch.
                        fileName = Path.GetFileName(fileName.Replace('\\', '/'));
                        // Names that are blank or only dots, such as "..", or that contain "%",
                        // are skipped.
                        if (fileName.Trim().Trim('.') == "" || fileName.Contains("%"))
                        {
                            continue;
                        }

                        try
                        {
                            FtpWebRequest ftpWebRequest = (FtpWebRequest)WebRequest.Create(ftp + ftpRoot + ftpFolder + fileName);
                            ftpWebRequest.Method = WebRequestMethods.Ftp.UploadFile;
                            ftpWebRequest.Credentials = new NetworkCredential(user, pass);
                            ftpWebRequest.ContentLength = fileUpload.ContentLength;
                            ftpWebRequest.UsePassive = true;
                            ftpWebRequest.UseBinary = true;
                            ftpWebRequest.ServicePoint.ConnectionLimit = fileUpload.ContentLength;
                            ftpWebRequest.EnableSsl = false;

                            using (var requestStream = ftpWebRequest.GetRequestStream())
                            {
                                // The buffer holds the whole upload, and the loop writes until
                                // Read returns 0, so an empty file writes nothing.
                                byte[] buffer = new byte[fileUpload.ContentLength];
                                int read = fileUpload.InputStream.Read(buffer, 0, fileUpload.ContentLength);
                                while (read > 0)
                                {
                                    requestStream.Write(buffer, 0, read);
                                    read = fileUpload.InputStream.Read(buffer, 0, fileUpload.ContentLength);                                    
                                }
                                requestStream.Close();
                            }
                            // The upload finishes here, and FTP errors come back as a
                            // WebException.
                            var response = (FtpWebResponse)ftpWebRequest.GetResponse();
                            response.Close();

                            if (ftpRoot == "Distribution/")
                            {
                                // This runs once for each uploaded file and reads the
                                // "ngaykehoach" and "subfolder" form fields.
                                IXROLIX.Distribution.DeliveryOrders.DocFileKeHoach(context.Request.Form["ngaykehoach"].Trim(), context.Request.Form["subfolder"].Trim());
                            }
                        }
                        catch (WebException webEx)
                        {
                            // The FTP status text is used when present, and any remaining files in
                            // the request are not uploaded.
                            var ftpResponse = webEx.Response as FtpWebResponse;
                            throw new Exception(ftpResponse != null ? ftpResponse.StatusDescription : webEx.Message);
                        }
                    }

                    // This runs once per request after the loop, even if every file was skipped,
                    // and updates the row for the folder id.
                    if (ftpRoot == "ThanhToan/")
                    {
                        IXROLIX.cs.SIUD siud = new SIUD();
                        IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
                        pr.ThanhToanDinhKemParameter("0", id_dinhkem, "1");
                        siud.UpdateSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_s_thanhtoan_dinhkem", "u", pr.pname, pr.pvalue);
                    }

                }
            }
        }

        /// <summary>
        /// Returning false stops ASP.NET from reusing the instance, so fields from one request are
        /// never seen by another.
        /// </summary>
        public bool IsReusable { get { return false; } }
    }
}

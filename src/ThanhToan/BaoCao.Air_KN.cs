/*
 * Fills Excel report workbooks with row data and uploads them to the FTP folder BAOCAO as filename
 * plus ".xlsx". For the KN report, Create_AirKNBaoCaoExcelFile downloads the Bang_KN.xlsx template
 * from BAOCAO/TEMP and writes the rows into it in memory. SaveAirKNBaoCaoExcelToFTP then sends the
 * resulting bytes with an FTP upload. The AIR_APLITM report uses the same upload steps with a
 * workbook built from two lists. Both upload methods share the ftp base address and the user and
 * pass credentials.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.OleDb;
using System.Net;
using System.IO;
using DevExpress.XtraReports.UI;
using System.Drawing.Printing;

namespace IXROLIX.ThanhToan
{
    public partial class BaoCao : System.Web.UI.Page
    {
        #region "Write excel file")
        public static void SaveAirKNBaoCaoExcelToFTP(string filename, List<KN> save_KN)
        {
            using (var outputStream = Create_AirKNBaoCaoExcelFile(save_KN))
            {
                // The cast is kept so that ToArray can read the whole saved workbook as one byte
                // array.
                MemoryStream stream = outputStream as MemoryStream;
                try
                {
                    FtpWebRequest ftpRequest = (FtpWebRequest)FtpWebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    ftpRequest.Method = WebRequestMethods.Ftp.UploadFile;
                    ftpRequest.Credentials = new NetworkCredential(user, pass);
                    // The declared length comes from the same stream whose bytes are written
                    // below, so the two match.
                    ftpRequest.ContentLength = outputStream.Length;
                    ftpRequest.UsePassive = true;
                    // Binary mode stops the FTP transfer from converting line endings, which would
                    // corrupt the zip-based xlsx content.
                    ftpRequest.UseBinary = true;
                    ftpRequest.ServicePoint.ConnectionLimit = (int)outputStream.Length;
                    ftpRequest.EnableSsl = false;
                    using (Stream requestStream = ftpRequest.GetRequestStream())
                    {
                        // MemoryStream.ToArray copies the full contents whatever the current
                        // Position is, so the stream needs no rewind after saving.
                        var byteArray = stream.ToArray();
                        requestStream.Write(byteArray, 0, byteArray.Length);
                        requestStream.Close();
                    }

                    // The upload is only confirmed when the server's response is read, so FTP
                    // errors show up here as a WebException.
                    FtpWebResponse ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                    ftpResponse.Close();
                }
                catch (WebException e)
                {
                    // The server's status text becomes the message of a plain Exception, and the
                    // original exception is not attached as an inner exception.
                    FtpWebResponse ftpResponse = (FtpWebResponse)e.Response;
                    throw new Exception(ftpResponse.StatusDescription);
                }
            }
        }
        private static Stream Create_AirKNBaoCaoExcelFile(List<KN> cre_KN)
        {
            WebClient webClient = new WebClient();
            string URL = "";
            byte[] data = null;
            string folder = "BAOCAO/TEMP";
            // The template download uses the FTPUsername and FTPPassword app settings rather than
            // the user and pass used for uploads.
            webClient.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            URL = ftp + folder + "/Bang_KN" + ".xlsx";
            try { data = webClient.DownloadData(URL); }
            catch (WebException) { throw; }

            // The package works on the downloaded template bytes, so Save writes the filled
            // workbook into memory and leaves the FTP template unchanged.
            using (var pck = new OfficeOpenXml.ExcelPackage(new MemoryStream(data)))
            {
                pck.Workbook.Properties.Author = "REPORT_USER";
                pck.Workbook.Properties.Title = "";
                pck.Workbook.Properties.Comments = "";

                var ws = pck.Workbook.Worksheets[1];
                // With headers off, each KN becomes one row starting at A2, and its public
                // properties fill the columns in order, leaving row 1 of the template as it is.
                ws.Cells["A2"].LoadFromCollection<KN>(cre_KN, false);
                pck.Save();
                return pck.Stream;
            }
        }
        #endregion

        #region "Write excel file - Airmobald Baocao"
        public static void SaveAirAPLITMBaoCaoExcelToFTP(string filename, List<AIR_APLITM_IMP> save_AIR_APLITM_IMPs, List<AIR_APLITML_AIRMOBILE> save_AIR_APLITM_AIRMOBILEs)
        {
            // The same upload sequence as the KN report, with the workbook built from both lists.
            using (var outputStream = Create_AirAPLITMBaoCaoExcelFile(save_AIR_APLITM_IMPs, save_AIR_APLITM_AIRMOBILEs))
            {
                MemoryStream stream = outputStream as MemoryStream;
                try
                {
                    FtpWebRequest ftpRequest = (FtpWebRequest)FtpWebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    ftpRequest.Method = WebRequestMethods.Ftp.UploadFile;
                    ftpRequest.Credentials = new NetworkCredential(user, pass);
                    ftpRequest.ContentLength = outputStream.Length;
                    ftpRequest.UsePassive = true;
                    ftpRequest.UseBinary = true;
                    ftpRequest.ServicePoint.ConnectionLimit = (int)outputStream.Length;
                    ftpRequest.EnableSsl = false;
                    using (Stream requestStream = ftpRequest.GetRequestStream())
                    {
                        var byteArray = stream.ToArray();
                        requestStream.Write(byteArray, 0, byteArray.Length);
                        requestStream.Close();
                    }

                    FtpWebResponse ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                    ftpResponse.Close();
                }
                catch (WebException e)
                {
                    // As above, FTP failures surface as an Exception that carries the server's
                    // status text.
                    FtpWebResponse ftpResponse = (FtpWebResponse)e.Response;
                    throw new Exception(ftpResponse.StatusDescription);
                }
            }
        }
        #endregion
    }
}

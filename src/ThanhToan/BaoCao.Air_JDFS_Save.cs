/*
 * Builds an Excel workbook from the two report lists and uploads it over FTP to the BAOCAO folder
 * under the class's ftp base, as filename plus ".xlsx". FTP failures are rethrown as a plain
 * Exception carrying the server's status text.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;

namespace IXROLIX.ThanhToan
{
    public partial class BaoCao : System.Web.UI.Page
    {
        public static void SaveAirJDFSBaoCaoExcelToFTP(string filename, List<AIR_JDFS_IMP> save_AIR_JDFS_IMPs, List<AIR_JDFS_AIRMOBILE> save_AIR_JDFS_AIRMOBILEs)
        {
            using (Stream stream = Create_AirJDFSBaoCaoExcelFile(save_AIR_JDFS_IMPs, save_AIR_JDFS_AIRMOBILEs))
            {
                // The upload below calls ToArray on this cast, so the created stream must be a
                // MemoryStream.
                MemoryStream memoryStream = stream as MemoryStream;
                try
                {
                    FtpWebRequest reqFTP = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    reqFTP.Method = WebRequestMethods.Ftp.UploadFile;
                    reqFTP.Credentials = new NetworkCredential(user, pass);
                    // The declared length is the whole stream, which matches the full buffer
                    // written below.
                    reqFTP.ContentLength = stream.Length;
                    reqFTP.UsePassive = true;
                    reqFTP.UseBinary = true;
                    reqFTP.ServicePoint.ConnectionLimit = (int)stream.Length;
                    reqFTP.EnableSsl = false;
                    using (Stream requestStream = reqFTP.GetRequestStream())
                    {
                        // ToArray copies the entire buffer regardless of Position, so the write
                        // starts at the first byte.
                        var byteData = memoryStream.ToArray();
                        requestStream.Write(byteData, 0, byteData.Length);
                        requestStream.Close();
                    }
                    // Fetching the response completes the transfer, and a server rejection
                    // surfaces here as a WebException.
                    FtpWebResponse ftpWebResponse = (FtpWebResponse)reqFTP.GetResponse();
                    ftpWebResponse.Close();
                }
                catch (WebException ex)
                {
                    FtpWebResponse errorResponse = ex.Response as FtpWebResponse;
                    // If no FTP response exists, such as when the connection fails, the exception
                    // message is used. The original exception is not attached.
                    throw new Exception(errorResponse != null ? errorResponse.StatusDescription : ex.Message);
                }
            }
        }
    }
}

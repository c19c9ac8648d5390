/*
 * Builds an Excel report from two record lists and uploads it to the BAOCAO folder of an FTP
 * server as filename plus .xlsx, using the class's ftp, user and pass values. Upload failures are
 * rethrown as a plain Exception carrying the server's status text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Net;
using DevExpress.XtraReports.UI;
using System.Data.SqlClient;
using OfficeOpenXml;

namespace IXROLIX.ThanhToan
{
    public partial class BaoCao : System.Web.UI.Page
    {
        public static void SaveAirMAXITMBaoCaoExcelToFTP(string filename, List<AIR_MAXITM_IMP> save_AIR_MAXITM_IMPs, List<AIR_MAXITML_AIRMOBILE> save_AIR_MAXITM_AIRMOBILEs)
        {
            using (Stream stream = Create_AirMAXITMBaoCaoExcelFile(save_AIR_MAXITM_IMPs, save_AIR_MAXITM_AIRMOBILEs))
            {
                MemoryStream memoryStream = stream as MemoryStream;
                try
                {
                    FtpWebRequest ftpWebRequest = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    ftpWebRequest.Method = WebRequestMethods.Ftp.UploadFile;
                    ftpWebRequest.Credentials = new NetworkCredential(user, pass);
                    ftpWebRequest.ContentLength = stream.Length;
                    ftpWebRequest.UsePassive = true;
                    ftpWebRequest.UseBinary = true;
                    ftpWebRequest.ServicePoint.ConnectionLimit = (int)stream.Length;
                    ftpWebRequest.EnableSsl = false;
                    FtpWebResponse ftpWebResponse;
                    using (Stream requestStream = ftpWebRequest.GetRequestStream())
                    {
                        // ToArray copies the whole content whatever the stream's position, so the
                        // upload is complete even if the stream was not rewound.
                        byte[] buffer = memoryStream.ToArray();
                        requestStream.Write(buffer, 0, buffer.Length);
                        requestStream.Close();
                    }
                    // Reading the reply is what confirms the transfer, so a server rejection can
                    // surface here as a WebException.
                    ftpWebResponse = (FtpWebResponse)ftpWebRequest.GetResponse();
                    ftpWebResponse.Close();
                }
                catch (WebException ex)
                {
                    FtpWebResponse errorResponse = ex.Response as FtpWebResponse;
                    // The original exception is not kept as an inner exception.
                    throw new Exception(errorResponse != null ? errorResponse.StatusDescription : ex.Message);
                }
            }
        }
    }
}

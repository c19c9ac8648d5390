using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace IXROLIX.ThanhToan
{
    public partial class BaoCao : System.Web.UI.Page
    {
        public static void SaveAirCNCITMBaoCaoExcelToFTP(string filename, List<AIR_CNCITM_IMP> save_AIR_CNCITM_IMPs, List<AIR_CNCITM_AIRMOBILE> save_AIR_CNCITM_AIRMOBILEs)
        {

            using (Stream stream = Create_AirCNCITMBaoCaoExcelFile(save_AIR_CNCITM_IMPs, save_AIR_CNCITM_AIRMOBILEs))
            {
                MemoryStream userStream = stream as MemoryStream;
                // Create a FTP Request Object and Specfiy a Complete Path 
                try
                {
                    FtpWebRequest reqFTP = (FtpWebRequest)System.Net.WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    reqFTP.Method = WebRequestMethods.Ftp.UploadFile;

                    // Enter FTP Server credentials
                    reqFTP.Credentials = new NetworkCredential(user, pass);

                    // Set the content length of the FTP Request Object
                    reqFTP.ContentLength = stream.Length;

                    reqFTP.UsePassive = true;
                    reqFTP.UseBinary = true;
                    reqFTP.ServicePoint.ConnectionLimit = (int)stream.Length;
                    reqFTP.EnableSsl = false;

                    // Get a Request Stream for writing the File to FTP Server
                    using (Stream ftpStream = reqFTP.GetRequestStream())
                    {

                        byte[] fileContents = userStream.ToArray();
                        ftpStream.Write(fileContents, 0, fileContents.Length);

                        // Close the Streams
                        ftpStream.Close();
                    }
                    // Get the FTP Server's Response Stream
                    FtpWebResponse ftpResponse = (FtpWebResponse)reqFTP.GetResponse();
                    ftpResponse.Close();
                }
                catch (WebException ex)
                {
                    FtpWebResponse errorResponse = ex.Response as FtpWebResponse;
                    throw new Exception(errorResponse != null ? errorResponse.StatusDescription : ex.Message);
                }
            }

        }
    }
}

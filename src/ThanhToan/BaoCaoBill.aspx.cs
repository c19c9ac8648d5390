/*
 * Builds an Excel report stream from two record lists and uploads it by FTP as an .xlsx file in
 * the BAOCAO folder. FTP failures are rethrown as a plain Exception that carries the server's
 * status text.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using OfficeOpenXml;
using System.Data.OleDb;
using System.Net;

namespace IXROLIX.ThanhToan
{
    public partial class BaoCao : System.Web.UI.Page
    {
        public static void SaveAirSFWNCBaoCaoExcelToFTP(string filename, List<AIR_SFWNC_IMP> save_AIR_SFWNC_IMPs, List<AIR_SFWNC_AIRMOBILE> save_AIR_SFWNC_AIRMOBILEs)
        {
            using (Stream stream = Create_AirSFWNCBaoCaoExcelFile(save_AIR_SFWNC_IMPs, save_AIR_SFWNC_AIRMOBILEs))
            {
                MemoryStream msStream = stream as MemoryStream;
                try
                {
                    // The target is ftp + "BAOCAO/" + filename + ".xlsx", so filename "T01"
                    // becomes the path BAOCAO/T01.xlsx after the ftp prefix.
                    FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    ftpRequest.Method = WebRequestMethods.Ftp.UploadFile;
                    ftpRequest.Credentials = new NetworkCredential(user, pass);
                    // The length comes from the stream, so it matches the bytes written below.
                    ftpRequest.ContentLength = stream.Length;
                    ftpRequest.UsePassive = true;
                    ftpRequest.UseBinary = true;
                    ftpRequest.ServicePoint.ConnectionLimit = (int)stream.Length;
                    ftpRequest.EnableSsl = false;
                    FtpWebResponse response;
                    using (Stream requestStream = ftpRequest.GetRequestStream())
                    {
                        // ToArray copies the whole buffer regardless of the stream's current
                        // position.
                        byte[] data = msStream.ToArray();
                        requestStream.Write(data, 0, data.Length);
                        requestStream.Close();
                    }
                    // The upload is confirmed only by this response after the request stream
                    // closes; server errors surface here as WebException.
                    response = (FtpWebResponse)ftpRequest.GetResponse();
                    response.Close();
                }
                catch (WebException e)
                {
                    FtpWebResponse errorResponse = e.Response as FtpWebResponse;
                    // Uses the server's status description when an FTP response exists, otherwise
                    // the exception message.
                    throw new Exception(errorResponse != null ? errorResponse.StatusDescription : e.Message);
                }
            }
        }
    }
}

/*
 * Builds an Excel report from two lists of AIR_SMKHP records and uploads it by FTP into the BAOCAO
 * folder under the ftp base address, logging in with the shared user and pass values. The workbook
 * stream from Create_AirSMKHPBaoCaoExcelFile is copied to a byte array and written to the request
 * in one call, and FTP failures surface as a plain Exception.
 */
using System;
using System.IO;
using System.Linq;
using System.Data.SqlClient;
using System.Web;
using System.Net;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using OfficeOpenXml;
using OfficeOpenXml.Table;
using OfficeOpenXml.Style;
using OfficeOpenXml.Drawing.Chart;
using DevExpress.XtraReports.UI;

namespace IXROLIX.ThanhToan
{
    public partial class BaoCao : System.Web.UI.Page
    {
        #region Luu Bao Cao
        public static void SaveAirSMKHPBaoCaoExcelToFTP(string filename, List<AIR_SMKHP_IMP> save_AIR_SMKHP_IMPs, List<AIR_SMKHP_AIRMOBILE> save_AIR_SMKHP_AIRMOBILEs)
        {
            using (Stream stream = Create_AirSMKHPBaoCaoExcelFile(save_AIR_SMKHP_IMPs, save_AIR_SMKHP_AIRMOBILEs))
            {
                MemoryStream outStream = stream as MemoryStream;
                try
                {
                    // The .xlsx extension is appended here, so callers pass a bare name; for
                    // example "Q1" becomes BAOCAO/Q1.xlsx.
                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    request.Method = WebRequestMethods.Ftp.UploadFile;
                    request.Credentials = new NetworkCredential(user, pass);
                    request.ContentLength = stream.Length;
                    request.UsePassive = true;
                    request.UseBinary = true;
                    request.ServicePoint.ConnectionLimit = (int)stream.Length;
                    request.EnableSsl = false;
                    using (Stream strm = request.GetRequestStream())
                    {
                        byte[] bytes = outStream.ToArray();
                        // Write Contents To The Request Stream.
                        strm.Write(bytes, 0, bytes.Length);
                        strm.Close();
                    }
                    // The response status is not read; a failed upload shows up as a WebException,
                    // which the catch below handles.
                    FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                    response.Close();
                }
                catch (WebException ex)
                {
                    // If the server replied, its status description becomes the message;
                    // otherwise, as on a connection failure, the original exception message is
                    // used.
                    FtpWebResponse ftpResponse = ex.Response as FtpWebResponse;
                    throw new Exception(ftpResponse != null ? ftpResponse.StatusDescription : ex.Message);
                }
            }
        }
        #endregion
    }
}

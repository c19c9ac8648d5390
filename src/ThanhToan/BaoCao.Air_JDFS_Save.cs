using System;
using System.Collections.Generic;
using System.Net;
using System.IO;

namespace IXROLIX.ThanhToan
{
public partial class BaoCao : System.Web.UI.Page
{
    public static void SaveAirJDFSCaoExcelToFTP(string filename, List<AIR_JDFS_IMP> save_AIR_JDFS_IMPs, List<AIR_JDFS_AIRMOBILE> save_AIR_JDFS_AIRMOBILEs)
	{
		using (Stream stream = Create_AirJDFSBaoCaoExcelFile(save_AIR_JDFS_IMPs, save_AIR_JDFS_AIRMOBILEs))
		{
			MemoryStream memoryStream = stream as MemoryStream;
			try
			{
				FtpWebRequest obj = (FtpWebRequest)FtpWebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
				obj.Method = "STOR";
				obj.Credentials = new NetworkCredential(user, pass);
				obj.ContentLength = stream.Length;
				obj.UsePassive = true;
				obj.UseBinary = true;
				obj.ServicePoint.ConnectionLimit = (int)stream.Length;
				obj.EnableSsl = false;
				using (Stream requestStream = obj.GetRequestStream())
				{
					var byteData = memoryStream.ToArray();
					int contentLength = byteData.Length;
					requestStream.Write(byteData, 0, byteData.Length);
					requestStream.Close();
				}
				FtpWebResponse ftpWebResponse = (FtpWebResponse)obj.GetResponse();
				ftpWebResponse.Close();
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

/*
 * Turns lists of air shipment records into Excel reports and stores them on an FTP server. The
 * GTT, EFL and FDI builders download a template workbook from BAOCAO/TEMP using credentials from
 * AppSettings. Each builder writes one row per record from row 16 down, with a running number in
 * column A, then applies number formats and borders, saves, and returns the package stream. Each
 * Save method calls its builder and copies that stream into an FTP upload named
 * BAOCAO/<filename>.xlsx using the user and pass fields. Because both downloads and uploads append
 * paths directly to ftp, that base address must end with a slash. Upload failures reach callers as
 * a plain Exception carrying the server's status text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using OfficeOpenXml;
using System.Net;
using System.IO;

namespace IXROLIX.ThanhToan
{
    public partial class BaoCao : System.Web.UI.Page
    {
        #region GTT

        /// <summary>
        /// The extension is appended to filename as given, so a caller passing "r.xlsx" produces
        /// "r.xlsx.xlsx" on the server.
        /// </summary>
        public static void SaveAirGTTBaoCaoExcelToFTP(string filename, List<AIR_GTT> aIR_GTTs)
        {
            // The using disposes the workbook stream once the upload finishes or fails, so every
            // byte must be copied into the request inside this block.
            using (Stream resultExcelFileStream = Create_AirGTTBaoCaoExcelFile(aIR_GTTs))
            {
                // The cast gives access to ToArray, which copies the whole buffer regardless of
                // the stream's position, so the upload is complete even though Save leaves the
                // position at the end.
                MemoryStream resultExcelFileMemoryStream = resultExcelFileStream as MemoryStream;
                try
                {
                    FtpWebRequest ftpWebRequest = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    ftpWebRequest.Method = WebRequestMethods.Ftp.UploadFile;
                    ftpWebRequest.Credentials = new NetworkCredential(user, pass);
                    // This length matches the byte array written below, because ToArray returns
                    // every byte up to Length.
                    ftpWebRequest.ContentLength = resultExcelFileStream.Length;
                    ftpWebRequest.UsePassive = true;
                    // Binary mode sends the bytes unchanged, which an xlsx file needs because it
                    // is a zip archive; ASCII mode could alter line-ending bytes inside it.
                    ftpWebRequest.UseBinary = true;
                    ftpWebRequest.ServicePoint.ConnectionLimit = (int)resultExcelFileStream.Length;
                    ftpWebRequest.EnableSsl = false;

                    // GetRequestStream opens the data connection, and the whole workbook is
                    // written in one call.
                    using (Stream requestStream = ftpWebRequest.GetRequestStream())
                    {
                        byte[] byteArray = resultExcelFileMemoryStream.ToArray();
                        requestStream.Write(byteArray, 0, byteArray.Length);
                        requestStream.Close();
                    }

                    // GetResponse waits for the server's reply after the data stream has closed,
                    // so a rejected transfer surfaces here as a WebException. Closing the response
                    // releases the connection.
                    FtpWebResponse ftpWebResponse = (FtpWebResponse)ftpWebRequest.GetResponse();
                    ftpWebResponse.Close();
                }
                catch (WebException e)
                {
                    // Only the status description is kept. The WebException type, its inner
                    // details and its stack trace are dropped, so callers can only catch a base
                    // Exception.
                    throw new Exception(((FtpWebResponse)e.Response).StatusDescription);
                }
            }
        }
        /// <summary>
        /// If the list is empty, no rows are written, but index stays 16, so the formats and
        /// borders still apply to row 16 alone.
        /// </summary>
        private static Stream Create_AirGTTBaoCaoExcelFile(List<AIR_GTT> aIR_GTTs)
        {
            WebClient webClient = new WebClient();
            string filename = "";
            byte[] dataExcel = null;

            string ftpDirectory = "BAOCAO/TEMP";
            // The template download uses the FTPUsername and FTPPassword settings, which are
            // separate from the user and pass fields that the upload uses.
            webClient.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            // The template lives at BAOCAO/TEMP/HCS_IXROLIX_GTT.xlsx under the same ftp base as
            // the upload target.
            filename = ftp + ftpDirectory + "/HCS_IXROLIX_GTT.xlsx";
            try
            {
                // The whole template is read into memory. The catch below only rethrows, so any
                // download failure propagates unchanged and no workbook is built.
                dataExcel = webClient.DownloadData(@filename);
            }
            catch (WebException e)
            { throw; }

            // The package opens this in-memory copy, so the template on the server is left as it
            // was.
            var stream = new MemoryStream(dataExcel);
            using (ExcelPackage excel = new ExcelPackage(stream))
            {
                // Document properties are reset on every build, and the title and comments are
                // emptied.
                excel.Workbook.Properties.Author = "Lan Pham";
                excel.Workbook.Properties.Title = "";
                excel.Workbook.Properties.Comments = "";
                var worksheet = excel.Workbook.Worksheets[1];
                // Row 16 is the first data row, so the template's header sits above it. index is
                // the sheet row and increase is the sequence number in column A; for example, the
                // third record goes to row 18 with number 3.
                int index = 16;
                int increase = 1;

                #region Line Value
                // Records are written in list order with no sorting or filtering. Values keep
                // their types, so date values stay dates and the formats below can apply to them.
                foreach (var item in aIR_GTTs)
                {
                    worksheet.Cells["A" + index.ToString()].Value = increase;
                    worksheet.Cells["B" + index.ToString()].Value = item.FWDs;
                    worksheet.Cells["C" + index.ToString()].Value = item.MAWB;
                    worksheet.Cells["D" + index.ToString()].Value = item.HAWB;
                    worksheet.Cells["E" + index.ToString()].Value = item.Invoice;
                    worksheet.Cells["F" + index.ToString()].Value = item.SoToKhai;
                    worksheet.Cells["G" + index.ToString()].Value = item.NgayToKhai;
                    worksheet.Cells["H" + index.ToString()].Value = item.DVHQ_NBA;
                    worksheet.Cells["I" + index.ToString()].Value = item.Pic;
                    worksheet.Cells["J" + index.ToString()].Value = item.ChuyenBayTT;
                    worksheet.Cells["K" + index.ToString()].Value = item.NgayBayTT;
                    worksheet.Cells["L" + index.ToString()].Value = item.GioBayTT;
                    worksheet.Cells["M" + index.ToString()].Value = item.NgayXeDenVSip;
                    worksheet.Cells["N" + index.ToString()].Value = item.NgayXuat;
                    worksheet.Cells["O" + index.ToString()].Value = item.GioXuat;
                    worksheet.Cells["P" + index.ToString()].Value = item.NgayGiao;
                    worksheet.Cells["Q" + index.ToString()].Value = item.NgayGiaoXong;
                    worksheet.Cells["R" + index.ToString()].Value = item.SoKienThuc;
                    worksheet.Cells["S" + index.ToString()].Value = item.SoCanThuc;
                    worksheet.Cells["T" + index.ToString()].Value = item.Code;
                    worksheet.Cells["U" + index.ToString()].Value = item.MaGiaoHang;
                    worksheet.Cells["V" + index.ToString()].Value = item.TachBill;
                    worksheet.Cells["W" + index.ToString()].Value = item.MaKho;
                    worksheet.Cells["X" + index.ToString()].Value = item.StorageDayBefore;
                    worksheet.Cells["Y" + index.ToString()].Value = item.MaPhieuGiaoHang;
                    worksheet.Cells["Z" + index.ToString()].Value = item.BKSXeGiao;
                    worksheet.Cells["AA" + index.ToString()].Value = item.TaiTrong;
                    worksheet.Cells["AB" + index.ToString()].Value = item.GhiChu;
                    worksheet.Cells["AC" + index.ToString()].Value = item.ReMark;
                    worksheet.Cells["AD" + index.ToString()].Value = item.NguoiNhanTrenMAWB;
                    worksheet.Cells["AE" + index.ToString()].Value = item.Facility;
                    worksheet.Cells["AF" + index.ToString()].Value = item.SplitHAWB;
                    worksheet.Cells["AG" + index.ToString()].Value = item.StorageCharge;
                    worksheet.Cells["AH" + index.ToString()].Value = item.NCTS_Free;
                    // Column AI is not written, so whatever the template holds there stays, and CM
                    // goes into AJ.
                    worksheet.Cells["AJ" + index.ToString()].Value = item.CM;
                    // Both counters advance together, so increase always equals index minus 15.
                    index++;
                    increase++;
                }
                #endregion

                // Format ngày tháng
                worksheet.Cells["G16:G" + index.ToString()].Style.Numberformat.Format = "dd/MM/yyyy";
                // After the loop, index is one past the last data row. With 3 records, for
                // example, these ranges run from row 16 to row 19.
                worksheet.Cells["K16:K" + index.ToString()].Style.Numberformat.Format = "dd/MM/yyyy";
                worksheet.Cells["M16:M" + index.ToString()].Style.Numberformat.Format = "dd/MM/yyyy";
                worksheet.Cells["P16:P" + index.ToString()].Style.Numberformat.Format = "dd/MM/yyyy";
                worksheet.Cells["Q16:Q" + index.ToString()].Style.Numberformat.Format = "dd/MM/yyyy";
                // Columns L, N and O get an hours:minutes format. A number format only changes how
                // numeric or date cells are shown; text values are displayed as stored.
                worksheet.Cells["L16:L" + index.ToString()].Style.Numberformat.Format = "hh:mm";
                worksheet.Cells["N16:N" + index.ToString()].Style.Numberformat.Format = "hh:mm";
                worksheet.Cells["O16:O" + index.ToString()].Style.Numberformat.Format = "hh:mm";
                // Border bảng
                using (ExcelRange rangebody = worksheet.Cells["A16:AD" + index.ToString()])
                {
                    // Rows 16 through index, columns A to AD, get thin top and bottom lines,
                    // dotted vertical lines, and centred text.
                    rangebody.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rangebody.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Dotted;
                    rangebody.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Dotted;
                    rangebody.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rangebody.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    rangebody.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                }
                // Save writes the filled package into excel.Stream, which the caller then uploads.
                excel.Save();

                return excel.Stream;
            }
        }
        #endregion

        #region EFL
        /// <summary>
        /// The EFL upload follows the same steps as the GTT upload, with the EFL builder supplying
        /// the workbook.
        /// </summary>
        public static void SaveAirEFLBaoCaoExcelToFTP(string filename, List<AIR_EFL> aIR_EFLs)
        {
            using (Stream resultExcelFileStream = Create_AirEFLBaoCaoExcelFile(aIR_EFLs))
            {
                MemoryStream resultExcelFileMemoryStream = resultExcelFileStream as MemoryStream;
                try
                {
                    FtpWebRequest ftpWebRequest = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    ftpWebRequest.Method = WebRequestMethods.Ftp.UploadFile;
                    ftpWebRequest.Credentials = new NetworkCredential(user, pass);
                    ftpWebRequest.ContentLength = resultExcelFileStream.Length;
                    ftpWebRequest.UsePassive = true;
                    ftpWebRequest.UseBinary = true;
                    ftpWebRequest.ServicePoint.ConnectionLimit = (int)resultExcelFileStream.Length;
                    ftpWebRequest.EnableSsl = false;

                    using (Stream requestStream = ftpWebRequest.GetRequestStream())
                    {
                        byte[] byteArray = resultExcelFileMemoryStream.ToArray();
                        requestStream.Write(byteArray, 0, byteArray.Length);
                        requestStream.Close();
                    }

                    FtpWebResponse ftpWebResponse = (FtpWebResponse)ftpWebRequest.GetResponse();
                    ftpWebResponse.Close();
                }
                catch (WebException e)
                {
                    throw new Exception(((FtpWebResponse)e.Response).StatusDescription);
                }
            }
        }
        /// <summary>
        /// The EFL builder reads HCS_IXROLIX_EFL.xlsx and writes columns A to V, starting at row 16
        /// with a running number, as the GTT builder does.
        /// </summary>
        private static Stream Create_AirEFLBaoCaoExcelFile(List<AIR_EFL> aIR_EFLs)
        {
            WebClient webClient = new WebClient();
            string filename = "";
            byte[] dataExcel = null;

            string ftpDirectory = "BAOCAO/TEMP";
            webClient.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            // Only the template name differs from the GTT builder; the folder, credentials and
            // download behaviour are the same.
            filename = ftp + ftpDirectory + "/HCS_IXROLIX_EFL.xlsx";
            try
            {
                dataExcel = webClient.DownloadData(@filename);
            }
            catch (WebException e)
            { throw; }

            var stream = new MemoryStream(dataExcel);
            using (ExcelPackage excel = new ExcelPackage(stream))
            {
                excel.Workbook.Properties.Author = "Lan Pham";
                excel.Workbook.Properties.Title = "";
                excel.Workbook.Properties.Comments = "";
                var worksheet = excel.Workbook.Worksheets[1];
                int index = 16;
                int increase = 1;

                #region Line Value
                // Columns N and R through U receive empty strings, which replaces any template
                // content in those cells on each data row.
                foreach (var item in aIR_EFLs)
                {
                    worksheet.Cells["A" + index.ToString()].Value = increase;
                    worksheet.Cells["B" + index.ToString()].Value = item.SoMAWB;
                    worksheet.Cells["C" + index.ToString()].Value = item.SoHAWB;
                    worksheet.Cells["D" + index.ToString()].Value = item.ChuyenBay;
                    worksheet.Cells["E" + index.ToString()].Value = item.NgayBayBK;
                    worksheet.Cells["F" + index.ToString()].Value = item.GioBayBK;
                    worksheet.Cells["G" + index.ToString()].Value = item.SoKien;
                    worksheet.Cells["H" + index.ToString()].Value = item.TotalWeight;
                    worksheet.Cells["I" + index.ToString()].Value = item.CW;
                    worksheet.Cells["J" + index.ToString()].Value = item.NgayNhap;
                    worksheet.Cells["K" + index.ToString()].Value = item.GioLamSLI;
                    worksheet.Cells["L" + index.ToString()].Value = item.NgayLamSLI;
                    worksheet.Cells["M" + index.ToString()].Value = item.BiPalet;
                    worksheet.Cells["N" + index.ToString()].Value = "";
                    worksheet.Cells["O" + index.ToString()].Value = item.MaPV;
                    worksheet.Cells["P" + index.ToString()].Value = item.Note;
                    worksheet.Cells["Q" + index.ToString()].Value = item.FWD;
                    worksheet.Cells["R" + index.ToString()].Value = "";
                    worksheet.Cells["S" + index.ToString()].Value = "";
                    worksheet.Cells["T" + index.ToString()].Value = "";
                    worksheet.Cells["U" + index.ToString()].Value = "";
                    worksheet.Cells["V" + index.ToString()].Value = item.LG_Terminal;
                    index++;
                    increase++;
                }
                #endregion

                // Format ngày tháng
                worksheet.Cells["I16:I" + index.ToString()].Style.Numberformat.Format = "#,##0.000";
                // Together with the CW format above, which shows 1234.5 as 1,234.500, only column
                // J gets a date format. Columns E, F, K and L keep whatever format the template
                // gives them.
                worksheet.Cells["J16:J" + index.ToString()].Style.Numberformat.Format = "dd/MM/yyyy";

                // Border bảng
                using (ExcelRange rangebody = worksheet.Cells["A16:Z" + index.ToString()])
                {
                    // The border range runs to column Z, past the last written column V, so W to Z
                    // on the data rows are bordered too.
                    rangebody.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rangebody.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Dotted;
                    rangebody.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Dotted;
                    rangebody.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rangebody.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    rangebody.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                }
                excel.Save();

                return excel.Stream;
            }
        }
        #endregion

        #region FDI
        /// <summary>
        /// The FDI upload follows the same steps as the GTT and EFL uploads, with the FDI builder
        /// supplying the workbook.
        /// </summary>
        public static void SaveAirFDIBaoCaoExcelToFTP(string filename, List<AIR_FDI> aIR_FDIs)
        {
            using (Stream resultExcelFileStream = Create_AirFDIBaoCaoExcelFile(aIR_FDIs))
            {
                MemoryStream resultExcelFileMemoryStream = resultExcelFileStream as MemoryStream;
                try
                {
                    FtpWebRequest ftpWebRequest = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    ftpWebRequest.Method = WebRequestMethods.Ftp.UploadFile;
                    ftpWebRequest.Credentials = new NetworkCredential(user, pass);
                    ftpWebRequest.ContentLength = resultExcelFileStream.Length;
                    ftpWebRequest.UsePassive = true;
                    ftpWebRequest.UseBinary = true;
                    ftpWebRequest.ServicePoint.ConnectionLimit = (int)resultExcelFileStream.Length;
                    ftpWebRequest.EnableSsl = false;

                    using (Stream requestStream = ftpWebRequest.GetRequestStream())
                    {
                        byte[] byteArray = resultExcelFileMemoryStream.ToArray();
                        requestStream.Write(byteArray, 0, byteArray.Length);
                        requestStream.Close();
                    }

                    FtpWebResponse ftpWebResponse = (FtpWebResponse)ftpWebRequest.GetResponse();
                    ftpWebResponse.Close();
                }
                catch (WebException e)
                {
                    throw new Exception(((FtpWebResponse)e.Response).StatusDescription);
                }
            }
        }
        /// <summary>
        /// The layout mostly matches EFL. The differences are the template
        /// HCS_IXROLIX_FDI_TEMP.xlsx, H from TrongLuong, M left empty, N from StorageDay_After, P
        /// from MaKho and V from Facility.
        /// </summary>
        private static Stream Create_AirFDIBaoCaoExcelFile(List<AIR_FDI> aIR_FDIs)
        {
            WebClient webClient = new WebClient();
            string filename = "";
            byte[] dataExcel = null;

            string ftpDirectory = "BAOCAO/TEMP";
            webClient.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            filename = ftp + ftpDirectory + "/HCS_IXROLIX_FDI_TEMP.xlsx";
            try
            {
                dataExcel = webClient.DownloadData(@filename);
            }
            catch (WebException e)
            {

                // This rethrow keeps the original WebException, so a failed template download
                // reaches SaveAirFDIBaoCaoExcelToFTP before the FTP upload starts and is not
                // rewrapped there.
                throw;
            }

            var stream = new MemoryStream(dataExcel);
            using (ExcelPackage excel = new ExcelPackage(stream))
            {
                excel.Workbook.Properties.Author = "Lan Pham";
                excel.Workbook.Properties.Title = "";
                excel.Workbook.Properties.Comments = "";
                var worksheet = excel.Workbook.Worksheets[1];
                int index = 16;
                int increase = 1;

                #region Line Value
                // As in EFL, one row per record from row 16. Columns R through U are set to empty
                // strings on every data row.
                foreach (var item in aIR_FDIs)
                {
                    worksheet.Cells["A" + index.ToString()].Value = increase;
                    worksheet.Cells["B" + index.ToString()].Value = item.SoMAWB;
                    worksheet.Cells["C" + index.ToString()].Value = item.SoHAWB;
                    worksheet.Cells["D" + index.ToString()].Value = item.ChuyenBay;
                    worksheet.Cells["E" + index.ToString()].Value = item.NgayBayBK;
                    worksheet.Cells["F" + index.ToString()].Value = item.GioBayBK;
                    worksheet.Cells["G" + index.ToString()].Value = item.SoKien;
                    worksheet.Cells["H" + index.ToString()].Value = item.TrongLuong;
                    worksheet.Cells["I" + index.ToString()].Value = item.CW;
                    worksheet.Cells["J" + index.ToString()].Value = item.NgayNhap;
                    worksheet.Cells["K" + index.ToString()].Value = item.GioLamSLI;
                    worksheet.Cells["L" + index.ToString()].Value = item.NgayLamSLI;
                    worksheet.Cells["M" + index.ToString()].Value = "";
                    worksheet.Cells["N" + index.ToString()].Value = item.StorageDay_After;
                    worksheet.Cells["O" + index.ToString()].Value = item.MaPV;
                    worksheet.Cells["P" + index.ToString()].Value = item.MaKho;
                    worksheet.Cells["Q" + index.ToString()].Value = item.FWD;
                    worksheet.Cells["R" + index.ToString()].Value = "";
                    worksheet.Cells["S" + index.ToString()].Value = "";
                    worksheet.Cells["T" + index.ToString()].Value = "";
                    worksheet.Cells["U" + index.ToString()].Value = "";
                    worksheet.Cells["V" + index.ToString()].Value = item.Facility;
                    index++;
                    increase++;
                }
                #endregion

                // Format ngày tháng
                worksheet.Cells["I16:I" + index.ToString()].Style.Numberformat.Format = "#,##0.000";
                worksheet.Cells["J16:J" + index.ToString()].Style.Numberformat.Format = "dd/MM/yyyy";

                // Border bảng
                using (ExcelRange rangebody = worksheet.Cells["A16:Z" + index.ToString()])
                {
                    rangebody.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rangebody.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Dotted;
                    rangebody.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Dotted;
                    rangebody.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rangebody.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    rangebody.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                }
                // The saved package stream is returned to SaveAirFDIBaoCaoExcelToFTP, which copies
                // it with ToArray before uploading.
                excel.Save();

                return excel.Stream;
            }
        }
        #endregion

        // UNI

        #region UNI
        public static void SaveAirUNIBaoCaoExcelToFTP(string filename, List<AIR_UNI> aIR_UNIs)
        {
            // The UNI upload runs the same sequence on the stream returned by
            // Create_AirUNIBaoCaoExcelFile, which must be a MemoryStream for the ToArray copy
            // below.
            using (Stream resultExcelFileStream = Create_AirUNIBaoCaoExcelFile(aIR_UNIs))
            {
                MemoryStream resultExcelFileMemoryStream = resultExcelFileStream as MemoryStream;
                try
                {
                    FtpWebRequest ftpWebRequest = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    ftpWebRequest.Method = WebRequestMethods.Ftp.UploadFile;
                    ftpWebRequest.Credentials = new NetworkCredential(user, pass);
                    ftpWebRequest.ContentLength = resultExcelFileStream.Length;
                    ftpWebRequest.UsePassive = true;
                    ftpWebRequest.UseBinary = true;
                    ftpWebRequest.ServicePoint.ConnectionLimit = (int)resultExcelFileStream.Length;
                    ftpWebRequest.EnableSsl = false;

                    using (Stream requestStream = ftpWebRequest.GetRequestStream())
                    {
                        byte[] byteArray = resultExcelFileMemoryStream.ToArray();
                        requestStream.Write(byteArray, 0, byteArray.Length);
                        requestStream.Close();
                    }

                    FtpWebResponse ftpWebResponse = (FtpWebResponse)ftpWebRequest.GetResponse();
                    ftpWebResponse.Close();
                }
                catch (WebException e)
                {
                    // As in the other reports, the server's status text is the only detail passed
                    // on to the caller.
                    throw new Exception(((FtpWebResponse)e.Response).StatusDescription);
                }
            }
        }
        #endregion
    }
}

/*
 * Builds statement workbooks from lists of logistics records and uploads them over FTP. Each
 * Create method downloads an .xlsx template from BAOCAO/TEMP under the ftp prefix. It writes rows
 * starting at row 14 of the sheet at index 1, styles them and returns the saved package stream.
 * Each Save method calls its matching Create method, copies that stream into a byte array and
 * uploads it to BAOCAO/<filename>.xlsx. The SEA, KN_WNC and RAM layouts write cells one at a time
 * and add total, VAT and signature rows under the data, while the EI layout loads the whole list
 * in one call and adds only formats and borders.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.Sql;
using System.Data.SqlClient;
using System.IO;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Net;
using System.Net.Mail;
using System.Collections.Generic;
namespace IXROLIX.ThanhToan
{
    public partial class BaoCao : System.Web.UI.Page
    {
        #region Add BaoCao To FTP
        /// <summary>
        /// Fills the LOGISTICS_EI template by loading the whole list in one call, then applies date
        /// formats and medium borders to the data block; unlike the other layouts it writes no
        /// total or signature rows.
        /// </summary>
        private static Stream Create_LOGISTICS_EI_BaoCaoExcelFile(List<LOGISTICS_EI> lOGISTICS_EIs)
        {
            // The WebClient is used only to fetch the template; its credentials come from the
            // FTPUsername and FTPPassword app settings, not from the user and pass values that the
            // Save methods use for uploading.
            WebClient request = new WebClient();
            string stFilePath = "";
            byte[] Bytes = null;
            string formName = "BAOCAO/TEMP";
            request.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            // The template path is the ftp prefix plus BAOCAO/TEMP/LOGISTICS_EI.xlsx, so a
            // template must exist under that folder before any statement of this kind can be
            // built.
            stFilePath = ftp + formName + "/" + "LOGISTICS_EI.xlsx";
            try
            {
                // A failed download is rethrown unchanged with its stack intact, so the caller
                // gets the WebException and no workbook is built.
                Bytes = request.DownloadData(stFilePath);
            }
            catch (WebException)
            {
                throw;
            }

            // The downloaded bytes are opened as the workbook, so every header, column width and
            // fixed text above row 14 comes from the template and is not set here.
            using (ExcelPackage package = new ExcelPackage(new MemoryStream(Bytes)))
            {
                package.Workbook.Properties.Author = "NGUYEN VAN A";
                package.Workbook.Properties.Title = "";
                package.Workbook.Properties.Comments = "";
                // All writes target the worksheet at index 1, so the template must put its data
                // sheet at that position.
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];
                //Add values
                worksheet.Cells[14, 1].LoadFromCollection(lOGISTICS_EIs);
                // The end row is count+13, the last data row: 3 items give L14:L16, none L14:L14.
                // Columns L and M get a 24-hour date-time format.
                worksheet.Cells["L14:L" + (Math.Max(lOGISTICS_EIs.Count, 1) + 13).ToString()].Style.Numberformat.Format = "dd/MM/yyyy HH:mm";
                worksheet.Cells["M14:M" + (Math.Max(lOGISTICS_EIs.Count, 1) + 13).ToString()].Style.Numberformat.Format = "dd/MM/yyyy HH:mm";
                // With 3 items the data rows A14:O16 get borders. With an empty list the address
                // becomes A14:O14.
                using (ExcelRange rng = worksheet.Cells["A14:O" + (lOGISTICS_EIs.Count != 0 ? lOGISTICS_EIs.Count + 13 : 14).ToString()])
                {
                    // The four sides are set on every cell in the range, so inner cells get grid
                    // lines as well as the outer edge.
                    rng.Style.Border.Top.Style = ExcelBorderStyle.Medium;
                    rng.Style.Border.Left.Style = ExcelBorderStyle.Medium;
                    rng.Style.Border.Right.Style = ExcelBorderStyle.Medium;
                    rng.Style.Border.Bottom.Style = ExcelBorderStyle.Medium;
                    rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    rng.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                }
                package.Save();
                // The caller reads this stream with ToArray, which copies the whole buffer
                // whatever the current position is, so no rewind is needed after Save.
                return package.Stream;
            }
        }
        /// <summary>
        /// Builds the SEA workbook and uploads it under BAOCAO with .xlsx appended, so filename
        /// must be given without an extension.
        /// </summary>
        public static void Save_LOGISTICS_EI_SEA_BaoCaoExcelToFTP(string filename, List<LOGISTICS_EI> lOGISTICS_EIs)
        {
            using (Stream stream = Create_LOGISTICS_EI_SEA_BaoCaoExcelFile(lOGISTICS_EIs))
            {
                // The stream is cast so that ToArray can copy the full workbook into one buffer
                // for the upload.
                MemoryStream s = stream as MemoryStream;
                try
                {
                    // The target URL is the ftp prefix plus BAOCAO/<filename>.xlsx; the upload
                    // uses the user and pass credentials rather than the app settings used for
                    // downloading the template.
                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    request.Method = WebRequestMethods.Ftp.UploadFile;
                    request.Credentials = new NetworkCredential(user, pass);
                    // ContentLength is the stream length, which matches the buffer written below
                    // because ToArray copies the entire stream.
                    request.ContentLength = stream.Length;
                    request.UsePassive = true;
                    // Binary mode sends the zipped xlsx bytes without any line-ending conversion;
                    // passive mode has the client open the data connection.
                    request.UseBinary = true;
                    request.ServicePoint.ConnectionLimit = (int)stream.Length;
                    request.EnableSsl = false;
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        // The whole workbook is written in a single call, so the full file is held
                        // in memory twice, once in the stream and once in this array.
                        byte[] buffer = s.ToArray();
                        requestStream.Write(buffer, 0, buffer.Length);
                        requestStream.Close();
                    }
                    // GetResponse completes the transfer and is where a server refusal surfaces as
                    // a WebException; closing the response releases the connection.
                    FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                    response.Close();
                }
                catch (WebException e)
                {
                    // The WebException is replaced by a plain Exception whose message is the FTP
                    // server's status description, so callers see the server's text but not the
                    // original exception type.
                    throw new Exception((e.Response as FtpWebResponse).StatusDescription);
                }
            }
        }
        private static Stream Create_LOGISTICS_EI_SEA_BaoCaoExcelFile(List<LOGISTICS_EI> lOGISTICS_EIs)
        {
            WebClient request = new WebClient();
            string stFilePath = "";
            byte[] Bytes = null;
            string formName = "BAOCAO/TEMP";
            request.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            // Only the template name differs from the other Create methods; the download and error
            // handling are the same.
            stFilePath = ftp + formName + "/" + "LOGISTICS_EI_SEA.xlsx";
            try
            {
                Bytes = request.DownloadData(stFilePath);
            }
            catch (WebException)
            {
                throw;
            }

            using (ExcelPackage package = new ExcelPackage(new MemoryStream(Bytes)))
            {
                package.Workbook.Properties.Author = "NGUYEN VAN A";
                package.Workbook.Properties.Title = "";
                package.Workbook.Properties.Comments = "";
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];
                //Add values
                int i = 14;
                // j is the 1-based serial number written into column A, so it runs 1, 2, 3 while i
                // runs 14, 15, 16.
                int j = 0;
                // index starts as "14" so that the date-format range below stays a valid address
                // when the list is empty.
                string index = i.ToString(); 
                foreach (var item in lOGISTICS_EIs)
                {
                    index = i.ToString();
                    j++;
                    // Each item takes one row, with row = 13 + its serial number.
                    worksheet.Cells["A"+ index].Value = j;
                    worksheet.Cells["B" + index].Value = item.AWB;
                    worksheet.Cells["C" + index].Value = "";
                    worksheet.Cells["D" + index].Value = item.ContainerNo;
                    worksheet.Cells["E" + index].Value = item.NgayGioDenNhaMay;
                    worksheet.Cells["F" + index].Value = item.NgayGioGiaoHang;
                    worksheet.Cells["G" + index].Value = item.Type;
                    worksheet.Cells["H" + index].Value = item.Service;
                    worksheet.Cells["I" + index].Value = "";
                    worksheet.Cells["J" + index].Value = item.Tuyen;
                    worksheet.Cells["K" + index].Value = item.GhiChu;
                    // Column M receives the carrier value while L is skipped, so L keeps whatever
                    // the template holds there.
                    worksheet.Cells["M" + index].Value = item.DonViVanChuyen;
                    i++;
                } 
                // index holds the text of the last data row written, so with 3 items this is
                // E14:F16. With an empty list it stays "14". The lowercase hh here gives a 12-hour
                // clock, unlike the HH format used for the EI sheet.
                worksheet.Cells["E14:F" + index].Style.Numberformat.Format = "dd/MM/yyyy hh:mm";
                // After the loop i is one past the last data row; with 3 items i is 17, so row 17
                // stays empty and the three labels land in A18, A19 and A20.
                worksheet.Cells["A" + (i + 1).ToString()].Value = "Cộng tiền hàng (Total amount)";
                worksheet.Cells["A" + (i + 2).ToString()].Value = "Tiền thuế GTGT (VAT amount) 10%";
                worksheet.Cells["A" + (i + 3).ToString()].Value = "Tổng cộng tiền thanh toán (Total payment)";
                // Each label row is merged across A to J, leaving column K of that row separate.
                worksheet.Cells["A" + (i + 1).ToString() + ":J" + (i + 1).ToString()].Merge = true;
                worksheet.Cells["A" + (i + 2).ToString() + ":J" + (i + 2).ToString()].Merge = true;
                worksheet.Cells["A" + (i + 3).ToString() + ":J" + (i + 3).ToString()].Merge = true;
                worksheet.Cells["B" + (i + 6).ToString()].Value = "Người mua hàng/ Customer";
                worksheet.Cells["G" + (i + 6).ToString()].Value = "Người bán hàng/ Seller";
                worksheet.Cells["B" + (i + 6).ToString() + ":D" + (i + 6).ToString()].Merge = true;
                worksheet.Cells["G" + (i + 6).ToString() + ":I" + (i + 6).ToString()].Merge = true;
                // With 3 items the address is A14:K20, which covers the data rows, the empty row
                // 17 and the three total rows. With an empty list it is A14:K18, while the totals
                // sit in rows 15 to 17.
                using (ExcelRange rng = worksheet.Cells["A14:K" + (lOGISTICS_EIs.Count != 0 ? lOGISTICS_EIs.Count + 17 : 18).ToString()])
                {
                    rng.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                    rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    rng.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                    rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    rng.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    // Bold and italic are cleared across the whole block first so that only the
                    // total rows made bold below stand out.
                    rng.Style.Font.Bold = false;
                    rng.Style.Font.Italic = false;
                }
                // This runs after the general styling, so the right alignment and bold type here
                // override the centred, non-bold style on the total rows.
                using (ExcelRange rng = worksheet.Cells["A"+ (i + 1).ToString() + ":J"+ (i + 3).ToString()])
                {
                    rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                    rng.Style.Font.Bold = true;
                }
                // The signature row lies outside the bordered block and only gets bold type, with
                // no borders.
                worksheet.Cells["B" + (i + 6).ToString() + ":I" + (i + 6).ToString()].Style.Font.Bold = true;
                package.Save();
                // The stream outlives the using block only as the caller's data source; the caller
                // must finish reading it before disposing it.
                return package.Stream;
            }
        }
        /// <summary>
        /// Same upload steps as the SEA method, but it builds the KN_WNC workbook from a list of
        /// LOGISTICS_ZENLALOR records.
        /// </summary>
        public static void Save_LOGISTICS_KN_WNC_BaoCaoExcelToFTP(string filename, List<LOGISTICS_ZENLALOR> lOGISTICS_KNWNCs)
        {
            // Any template download failure from the Create call is thrown here before the try
            // block, so it reaches the caller as the raw WebException and is not wrapped.
            using (Stream stream = Create_LOGISTICS_KN_WNC_BaoCaoExcelFile(lOGISTICS_KNWNCs))
            {
                MemoryStream s = stream as MemoryStream;
                try
                {
                    // The output goes to the same BAOCAO folder as the other statements, so calls
                    // with the same filename overwrite each other's files.
                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    request.Method = WebRequestMethods.Ftp.UploadFile;
                    request.Credentials = new NetworkCredential(user, pass);
                    request.ContentLength = stream.Length;
                    request.UsePassive = true;
                    request.UseBinary = true;
                    request.ServicePoint.ConnectionLimit = (int)stream.Length;
                    request.EnableSsl = false;
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        byte[] buffer = s.ToArray();
                        requestStream.Write(buffer, 0, buffer.Length);
                        requestStream.Close();
                    }
                    FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                    response.Close();
                }
                catch (WebException e)
                {
                    // The server's status description becomes the message of the new exception.
                    throw new Exception((e.Response as FtpWebResponse).StatusDescription);
                }
            }
        }
        /// <summary>
        /// Uses the same row layout, totals, signatures and K-wide borders as the SEA method, but
        /// reads the LOGISTICS_KN_WNC.xlsx template.
        /// </summary>
        private static Stream Create_LOGISTICS_KN_WNC_BaoCaoExcelFile(List<LOGISTICS_ZENLALOR> lOGISTICS_KNWNCs)
        {
            WebClient request = new WebClient();
            string stFilePath = "";
            byte[] Bytes = null;
            string formName = "BAOCAO/TEMP";
            request.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            stFilePath = ftp + formName + "/" + "LOGISTICS_KN_WNC.xlsx";
            try
            {
                Bytes = request.DownloadData(stFilePath);
            }
            catch (WebException)
            {
                throw;
            }

            using (ExcelPackage package = new ExcelPackage(new MemoryStream(Bytes)))
            {
                package.Workbook.Properties.Author = "NGUYEN VAN A";
                package.Workbook.Properties.Title = "";
                package.Workbook.Properties.Comments = "";
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];
                //Add values
                int i = 14;
                int j = 0;
                // As in the SEA layout, index stays "14" for an empty list, giving the date range
                // E14:F14.
                string index = i.ToString();
                foreach (var item in lOGISTICS_KNWNCs)
                {
                    index = i.ToString();
                    j++;
                    worksheet.Cells["A" + index].Value = j;
                    worksheet.Cells["B" + index].Value = item.AWB;
                    worksheet.Cells["C" + index].Value = "";
                    worksheet.Cells["D" + index].Value = item.ContainerNo;
                    worksheet.Cells["E" + index].Value = item.NgayGioDenNhaMay;
                    worksheet.Cells["F" + index].Value = item.NgayGioGiaoHang;
                    worksheet.Cells["G" + index].Value = item.Type;
                    worksheet.Cells["H" + index].Value = item.Service;
                    worksheet.Cells["I" + index].Value = "";
                    worksheet.Cells["J" + index].Value = item.Tuyen;
                    worksheet.Cells["K" + index].Value = item.GhiChu;
                    // Column L is skipped here as well, so only the template's content appears in
                    // it.
                    worksheet.Cells["M" + index].Value = item.DonViVanChuyen;
                    i++;
                }
                // The lowercase hh gives a 12-hour clock without an AM/PM marker, so the printed
                // times cannot tell morning from afternoon.
                worksheet.Cells["E14:F" + index].Style.Numberformat.Format = "dd/MM/yyyy hh:mm";
                worksheet.Cells["A" + (i + 1).ToString()].Value = "Cộng tiền hàng (Total amount)";
                worksheet.Cells["A" + (i + 2).ToString()].Value = "Tiền thuế GTGT (VAT amount) 10%";
                worksheet.Cells["A" + (i + 3).ToString()].Value = "Tổng cộng tiền thanh toán (Total payment)";
                worksheet.Cells["A" + (i + 1).ToString() + ":J" + (i + 1).ToString()].Merge = true;
                worksheet.Cells["A" + (i + 2).ToString() + ":J" + (i + 2).ToString()].Merge = true;
                worksheet.Cells["A" + (i + 3).ToString() + ":J" + (i + 3).ToString()].Merge = true;
                worksheet.Cells["B" + (i + 6).ToString()].Value = "Người mua hàng/ Customer";
                worksheet.Cells["G" + (i + 6).ToString()].Value = "Người bán hàng/ Seller";
                worksheet.Cells["B" + (i + 6).ToString() + ":D" + (i + 6).ToString()].Merge = true;
                worksheet.Cells["G" + (i + 6).ToString() + ":I" + (i + 6).ToString()].Merge = true;
                // With 2 items the border range is A14:K19, ending at the last total row i+3 = 19.
                using (ExcelRange rng = worksheet.Cells["A14:K" + (lOGISTICS_KNWNCs.Count != 0 ? lOGISTICS_KNWNCs.Count + 17 : 18).ToString()])
                {
                    rng.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                    rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    rng.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                    rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    rng.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    rng.Style.Font.Bold = false;
                    rng.Style.Font.Italic = false;
                }
                using (ExcelRange rng = worksheet.Cells["A" + (i + 1).ToString() + ":J" + (i + 3).ToString()])
                {
                    rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                    rng.Style.Font.Bold = true;
                }
                worksheet.Cells["B" + (i + 6).ToString() + ":I" + (i + 6).ToString()].Style.Font.Bold = true;
                package.Save();
                return package.Stream;
            }
        }
        /// <summary>
        /// Same upload steps as the other Save methods, using the RAM AIR workbook.
        /// </summary>
        public static void Save_LOGISTICS_RAM_AIR_BaoCaoExcelToFTP(string filename, List<LOGISTICS_RAM> lOGISTICS_RAMs)
        {
            using (Stream stream = Create_LOGISTICS_RAM_AIR_BaoCaoExcelFile(lOGISTICS_RAMs))
            {
                MemoryStream s = stream as MemoryStream;
                try
                {
                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    request.Method = WebRequestMethods.Ftp.UploadFile;
                    request.Credentials = new NetworkCredential(user, pass);
                    request.ContentLength = stream.Length;
                    request.UsePassive = true;
                    request.UseBinary = true;
                    request.ServicePoint.ConnectionLimit = (int)stream.Length;
                    request.EnableSsl = false;
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        byte[] buffer = s.ToArray();
                        requestStream.Write(buffer, 0, buffer.Length);
                        requestStream.Close();
                    }
                    FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                    response.Close();
                }
                catch (WebException e)
                {
                    throw new Exception((e.Response as FtpWebResponse).StatusDescription);
                }
            }
        }
        /// <summary>
        /// Differs from the SEA layout in three ways: column C holds BienKiemSoat, column L holds
        /// Gw, and the bordered block reaches column L.
        /// </summary>
        private static Stream Create_LOGISTICS_RAM_AIR_BaoCaoExcelFile(List<LOGISTICS_RAM> lOGISTICS_RAMs)
        {
            WebClient request = new WebClient();
            string stFilePath = "";
            byte[] Bytes = null;
            string formName = "BAOCAO/TEMP";
            request.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            // Downloads the LOGISTICS_RAM.xlsx template.
            stFilePath = ftp + formName + "/" + "LOGISTICS_RAM.xlsx";
            try
            {
                Bytes = request.DownloadData(stFilePath);
            }
            catch (WebException)
            {
                throw;
            }

            using (ExcelPackage package = new ExcelPackage(new MemoryStream(Bytes)))
            {
                package.Workbook.Properties.Author = "NGUYEN VAN A";
                package.Workbook.Properties.Title = "";
                package.Workbook.Properties.Comments = "";
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];
                //Add values
                int i = 14;
                int j = 0;
                string index = i.ToString();
                foreach (var item in lOGISTICS_RAMs)
                {
                    index = i.ToString();
                    j++;
                    worksheet.Cells["A" + index].Value = j;
                    worksheet.Cells["B" + index].Value = item.AWB;
                    // Unlike the SEA and KN_WNC layouts, column C holds a value instead of being
                    // blanked.
                    worksheet.Cells["C" + index].Value = item.BienKiemSoat;
                    worksheet.Cells["D" + index].Value = item.ContainerNo;
                    worksheet.Cells["E" + index].Value = item.NgayGioDenNhaMay;
                    worksheet.Cells["F" + index].Value = item.NgayGioGiaoHang;
                    worksheet.Cells["G" + index].Value = item.Type;
                    worksheet.Cells["H" + index].Value = item.Service;
                    worksheet.Cells["I" + index].Value = "";
                    worksheet.Cells["J" + index].Value = item.Tuyen;
                    worksheet.Cells["K" + index].Value = item.GhiChu;
                    worksheet.Cells["M" + index].Value = item.DonViVanChuyen;
                    // Gw is written into L after M, and the order does not matter because each
                    // call sets a different cell.
                    worksheet.Cells["L" + index].Value = item.Gw;
                    i++;
                }
                // Only E and F get the date format; L is left with the template's own number
                // format for Gw.
                worksheet.Cells["E14:F" + index].Style.Numberformat.Format = "dd/MM/yyyy hh:mm";
                worksheet.Cells["A" + (i + 1).ToString()].Value = "Cộng tiền hàng (Total amount)";
                worksheet.Cells["A" + (i + 2).ToString()].Value = "Tiền thuế GTGT (VAT amount) 10%";
                worksheet.Cells["A" + (i + 3).ToString()].Value = "Tổng cộng tiền thanh toán (Total payment)";
                worksheet.Cells["A" + (i + 1).ToString() + ":J" + (i + 1).ToString()].Merge = true;
                worksheet.Cells["A" + (i + 2).ToString() + ":J" + (i + 2).ToString()].Merge = true;
                worksheet.Cells["A" + (i + 3).ToString() + ":J" + (i + 3).ToString()].Merge = true;
                worksheet.Cells["B" + (i + 6).ToString()].Value = "Người mua hàng/ Customer";
                worksheet.Cells["G" + (i + 6).ToString()].Value = "Người bán hàng/ Seller";
                worksheet.Cells["B" + (i + 6).ToString() + ":D" + (i + 6).ToString()].Merge = true;
                worksheet.Cells["G" + (i + 6).ToString() + ":I" + (i + 6).ToString()].Merge = true;
                // The range reaches column L so that the Gw values fall inside the grid; with 4
                // items it is A14:L21.
                using (ExcelRange rng = worksheet.Cells["A14:L" + (lOGISTICS_RAMs.Count != 0 ? lOGISTICS_RAMs.Count + 17 : 18).ToString()])
                {
                    rng.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                    rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    rng.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                    rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    rng.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    rng.Style.Font.Bold = false;
                    rng.Style.Font.Italic = false;
                }
                // The total rows are still merged only to J, so their K and L cells remain
                // separate bordered cells.
                using (ExcelRange rng = worksheet.Cells["A" + (i + 1).ToString() + ":J" + (i + 3).ToString()])
                {
                    rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                    rng.Style.Font.Bold = true;
                }
                worksheet.Cells["B" + (i + 6).ToString() + ":I" + (i + 6).ToString()].Style.Font.Bold = true;
                package.Save();
                return package.Stream;
            }
        }
        /// <summary>
        /// This uploads through Create_LOGISTICS_CALVETO_AIR_BaoCaoExcelFile with the same FTP settings
        /// as the other statements.
        /// </summary>
        public static void Save_LOGISTICS_CALVETO_AIR_BaoCaoExcelToFTP(string filename, List<LOGISTICS_CALVETO> lOGISTICS_APLs)
        {
            // The Create method called here must return a stream that can be cast to MemoryStream,
            // because the buffer below is taken with ToArray.
            using (Stream stream = Create_LOGISTICS_CALVETO_AIR_BaoCaoExcelFile(lOGISTICS_APLs))
            {
                MemoryStream s = stream as MemoryStream;
                try
                {
                    // The file is named as in the other uploads: the ftp prefix plus
                    // BAOCAO/<filename>.xlsx.
                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    request.Method = WebRequestMethods.Ftp.UploadFile;
                    request.Credentials = new NetworkCredential(user, pass);
                    request.ContentLength = stream.Length;
                    request.UsePassive = true;
                    request.UseBinary = true;
                    request.ServicePoint.ConnectionLimit = (int)stream.Length;
                    request.EnableSsl = false;
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        // The full buffer is sent in one write, with ContentLength already set to
                        // the same length.
                        byte[] buffer = s.ToArray();
                        requestStream.Write(buffer, 0, buffer.Length);
                        requestStream.Close();
                    }
                    FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                    response.Close();
                }
                catch (WebException e)
                {
                    // As in the other uploads, the failure is rethrown as a plain Exception
                    // carrying the server's status text.
                    throw new Exception((e.Response as FtpWebResponse).StatusDescription);
                }
            }
        }
        #endregion
    }
}

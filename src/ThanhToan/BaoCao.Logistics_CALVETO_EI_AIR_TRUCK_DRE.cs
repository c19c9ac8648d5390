/*
 * Builds logistics payment report workbooks from xlsx templates kept on an FTP server, and uploads
 * the finished files back to that server. Each Create_* builder downloads its template from
 * BAOCAO/TEMP and writes one numbered row per record, starting at a fixed sheet row. It then
 * formats the date columns, draws borders and adds the total-amount labels and signature line a
 * fixed distance below the data, returning the saved package stream. Each public Save_* method
 * calls its matching builder and uploads that stream as BAOCAO/<filename>.xlsx. The three
 * LOGISTICS_EI builders differ only in template name, which columns they fill and how far right
 * the border reaches.
 */
using DevExpress.Utils;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace IXROLIX.ThanhToan
{
    public partial class BaoCao : System.Web.UI.Page
    {
        #region " SAVE EXCEL REPORT "
        /// <summary>
        /// Builds the CALVETO air report from the LOGISTICS_CALVETO.xlsx template on the FTP server. Rows
        /// are written in list order, with a running sequence number in column A. The total-amount
        /// block and signature line are placed below the last data row.
        /// </summary>
        private static Stream Create_LOGISTICS_CALVETO_AIR_BaoCaoExcelFile(List<LOGISTICS_CALVETO> lOGISTICS_APLs)
        {
            // The template is fetched with the FTPUsername and FTPPassword app settings, while the
            // Save_* uploads authenticate with the class-level user and pass values instead.
            var client = new WebClient();
            var downloadURL = "";
            byte[] templatefile = null;
            string templateurl = "BAOCAO/TEMP";
            client.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);

            // The path is joined by plain concatenation with no separator added, so the
            // class-level ftp base address has to end with a slash for this URL to form.
            downloadURL = ftp + templateurl + "/LOGISTICS_CALVETO.xlsx";

            try
            {
                // A failed download leaves templatefile null, but the bare throw below rethrows
                // the WebException with its stack intact, so no workbook is ever opened from a
                // missing template.
                templatefile = client.DownloadData(downloadURL);

            }
            catch (WebException webex)
            {
                throw;
            }

            // The package is opened over an in-memory copy of the downloaded bytes, so every edit
            // below changes only this copy and never the template stored on the server.
            using (OfficeOpenXml.ExcelPackage excelPackage = new OfficeOpenXml.ExcelPackage(new MemoryStream(templatefile)))
            {
                excelPackage.Workbook.Properties.Author = "HANA";
                excelPackage.Workbook.Properties.Title = "";
                excelPackage.Workbook.Properties.Comments = "";
                OfficeOpenXml.ExcelWorksheet excelWorksheet = excelPackage.Workbook.Worksheets[1];
                // CALVETO data starts at row 15, one row lower than the EI builders, and rowvalue
                // is seeded here so that it still holds "15" when the list is empty.
                int row = 15;
                int index = 0;
                var rowvalue = row.ToString();
                // row is the sheet row and index the 1-based sequence number; for example, 3
                // records fill rows 15, 16 and 17 with 1, 2 and 3 in column A, leaving row at 18
                // and rowvalue at "17".
                foreach (LOGISTICS_CALVETO l in lOGISTICS_APLs)
                {
                    rowvalue = row.ToString();
                    index++;
                    excelWorksheet.Cells["A" + rowvalue].Value = index;
                    excelWorksheet.Cells["B" + rowvalue].Value = l.AWB;
                    excelWorksheet.Cells["C" + rowvalue].Value = l.SoToKhai;
                    // Columns D and K are written as empty strings on every row, which overwrites
                    // whatever the template held in those cells.
                    excelWorksheet.Cells["D" + rowvalue].Value = "";
                    excelWorksheet.Cells["E" + rowvalue].Value = l.ContainerNo;
                    excelWorksheet.Cells["F" + rowvalue].Value = l.Pcs;
                    excelWorksheet.Cells["G" + rowvalue].Value = l.Gw;
                    excelWorksheet.Cells["H" + rowvalue].Value = l.Type;
                    excelWorksheet.Cells["K" + rowvalue].Value = "";
                    excelWorksheet.Cells["I" + rowvalue].Value = l.Service;
                    excelWorksheet.Cells["N" + rowvalue].Value = l.Tuyen;
                    excelWorksheet.Cells["O" + rowvalue].Value = l.DonViVanChuyen;
                    excelWorksheet.Cells["M" + rowvalue].Value = l.BienKiemSoat;
                    excelWorksheet.Cells["Q" + rowvalue].Value = l.GhiChu;
                    // R and S take the raw date-time values; how they display is decided only by
                    // the number format applied after the loop.
                    excelWorksheet.Cells["R" + rowvalue].Value = l.NgayGioDenNhaMay;
                    excelWorksheet.Cells["S" + rowvalue].Value = l.NgayGioDongHangXong;
                    row++;
                }
                // This applies the date-time format to columns R and S, from row 14 down to the
                // last data row.
                excelWorksheet.Cells["R14:S" + rowvalue].Style.Numberformat.Format = "dd/MM/yyyy hh:mm";
                // Dong tien
                excelWorksheet.Cells["A" + (row + 1).ToString()].Value = "Cộng tiền hàng (Total amount)";
                // After the loop row is the first row past the data and stays blank, and the three
                // labels go in row+1 to row+3; with 3 records row is 18, so the labels land in
                // rows 19, 20 and 21.
                excelWorksheet.Cells["A" + (row + 2).ToString()].Value = "Tiền thuế GTGT (VAT amount) 10%";
                excelWorksheet.Cells["A" + (row + 3).ToString()].Value = "Tổng cộng tiền thanh toán (Total payment)";
                // Merging A through J on each total line lets the label in column A span the first
                // ten columns.
                excelWorksheet.Cells["A" + (row + 1).ToString() + ":J" + (row + 1).ToString()].Merge = true;
                excelWorksheet.Cells["A" + (row + 2).ToString() + ":J" + (row + 2).ToString()].Merge = true;
                excelWorksheet.Cells["A" + (row + 3).ToString() + ":J" + (row + 3).ToString()].Merge = true;
                // Dong ky ten
                excelWorksheet.Cells["B" + (row + 6).ToString()].Value = "Người mua hàng/ Customer";
                // The signature line sits at row+6, which leaves row+4 and row+5 empty; with 3
                // records it lands in row 24, buyer label in B and seller label in G.
                excelWorksheet.Cells["G" + (row + 6).ToString()].Value = "Người bán hàng/ Seller";
                excelWorksheet.Cells["B" + (row + 6).ToString() + ":D" + (row + 6).ToString()].Merge = true;
                excelWorksheet.Cells["G" + (row + 6).ToString() + ":I" + (row + 6).ToString()].Merge = true;
                // The bottom edge is Count + 17, or 18 for an empty list; with 3 records the range
                // is A14:L20, starting at row 14 even though CALVETO data starts at row 15.
                using (OfficeOpenXml.ExcelRange excelRange = excelWorksheet.Cells["A14:L" + (lOGISTICS_APLs.Count != 0 ? (lOGISTICS_APLs.Count + 17).ToString() : "18")])
                {
                    excelRange.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    excelRange.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    excelRange.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    excelRange.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    excelRange.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    excelRange.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                    // This reset clears bold across the whole bordered range, which overlaps the
                    // total lines, so the bold styling of the totals must be applied after this
                    // block.
                    excelRange.Style.Font.Bold = false;
                    excelRange.Style.Font.Italic = false;
                }
                // Covers only the three merged total lines, row+1 to row+3, right-aligning and
                // bolding them over the centered, non-bold style set just above.
                using (OfficeOpenXml.ExcelRange excelRange = excelWorksheet.Cells["A" + (row + 1).ToString() + ":J" + (row + 3).ToString()])
                {
                    excelRange.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Right;
                    excelRange.Style.Font.Bold = true;
                }
                // The signature row lies outside the bordered range, so it is bolded directly
                // across B:I, which covers both merged captions.
                excelWorksheet.Cells["B" + (row + 6).ToString() + ":I" + (row + 6).ToString()].Style.Font.Bold = true;
                // Save writes the edited workbook into the package's stream, and that stream is
                // what the caller receives as the finished file.
                excelPackage.Save();
                return excelPackage.Stream;
            }
        }

        /// <summary>
        /// Builds the EI air report through Create_LOGISTICS_EI_AIR_BaoCaoExcelFile and uploads it
        /// as BAOCAO/&lt;filename&gt;.xlsx on the ftp base address, replacing nothing locally and
        /// returning nothing.
        /// </summary>
        public static void Save_LOGISTICS_EI_AIR_BaoCaoExcelToFTP(string filename, List<LOGISTICS_EI> lOGISTICS_EIs)
        {
            // get output excel file stream
            using (Stream Excelstream = Create_LOGISTICS_EI_AIR_BaoCaoExcelFile(lOGISTICS_EIs))
            {
                // ToArray further down needs the MemoryStream view of the builder's stream, which
                // was created over a MemoryStream holding the template bytes.
                MemoryStream byteStream = Excelstream as MemoryStream;
                try
                {
                    // Create FtpWebRequest object from the Uri provided
                    FtpWebRequest ftpWebRequest = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    // Provide the WebPermission Credintials

                    ftpWebRequest.Method = WebRequestMethods.Ftp.UploadFile;
                    // The upload authenticates with the class-level user and pass values, not with
                    // the app settings the template download uses.
                    ftpWebRequest.Credentials = new NetworkCredential(user, pass);
                    // ContentLength is the full byte count of the saved workbook, matching the
                    // array written to the request stream below.
                    ftpWebRequest.ContentLength = Excelstream.Length;
                    ftpWebRequest.UsePassive = true;
                    // Binary mode sends the xlsx bytes unchanged; an ASCII transfer could
                    // translate line-ending bytes and corrupt the zip-based file.
                    ftpWebRequest.UseBinary = true;
                    ftpWebRequest.ServicePoint.ConnectionLimit = (int)Excelstream.Length;
                    ftpWebRequest.EnableSsl = false;
                    // open request & write stream
                    using (Stream stream = ftpWebRequest.GetRequestStream())
                    {
                        // MemoryStream.ToArray copies the whole buffer whatever the current
                        // Position is, so the stream does not need rewinding after Save left it at
                        // the end.
                        var storebytes = byteStream.ToArray();
                        stream.Write(storebytes, 0, storebytes.Length);
                        stream.Close();
                    }

                    // The upload is only finished once the server's reply is read here; a rejected
                    // transfer surfaces as a WebException at this call or at GetRequestStream.
                    FtpWebResponse ftpWebResponse = (FtpWebResponse)ftpWebRequest.GetResponse();
                    ftpWebResponse.Close();
                }
                catch (WebException webex)
                {
                    // The caller gets a plain Exception whose message is the FTP server's status
                    // text; the original WebException is not attached as the inner exception.
                    throw new Exception((webex.Response as FtpWebResponse).StatusDescription);
                }
            }
        }

        /// <summary>
        /// Fills the LOGISTICS_EI_AIR template with one row per record from row 14 and returns the
        /// saved workbook stream that Save_LOGISTICS_EI_AIR_BaoCaoExcelToFTP uploads.
        /// </summary>
        private static Stream Create_LOGISTICS_EI_AIR_BaoCaoExcelFile(List<LOGISTICS_EI> lOGISTICS_EIs)
        {
            var client = new WebClient();
            var downloadURL = "";
            byte[] templatefile = null;
            string templateurl = "BAOCAO/TEMP";
            client.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);

            // Same download pattern as the CALVETO builder, with its own template name and a bare
            // rethrow on failure.
            downloadURL = ftp + templateurl + "/LOGISTICS_EI_AIR.xlsx";

            try
            {
                templatefile = client.DownloadData(downloadURL);

            }
            catch (WebException webex)
            {
                throw;
            }

            using (OfficeOpenXml.ExcelPackage excelPackage = new OfficeOpenXml.ExcelPackage(new MemoryStream(templatefile)))
            {
                excelPackage.Workbook.Properties.Author = "HANA";
                excelPackage.Workbook.Properties.Title = "";
                excelPackage.Workbook.Properties.Comments = "";
                OfficeOpenXml.ExcelWorksheet excelWorksheet = excelPackage.Workbook.Worksheets[1];
                // EI data starts at row 14, so an empty list leaves rowvalue at "14" and the date
                // format below covers only row 14.
                int row = 14;
                int index = 0;
                var rowvalue = row.ToString();
                foreach (LOGISTICS_EI l in lOGISTICS_EIs)
                {
                    rowvalue = row.ToString();
                    index++;
                    excelWorksheet.Cells["A" + rowvalue].Value = index;
                    excelWorksheet.Cells["B" + rowvalue].Value = l.AWB;
                    excelWorksheet.Cells["C" + rowvalue].Value = "";
                    excelWorksheet.Cells["D" + rowvalue].Value = l.ContainerNo;
                    // E holds the factory arrival time and F the delivery time, both shown through
                    // the date-time format applied after the loop.
                    excelWorksheet.Cells["E" + rowvalue].Value = l.NgayGioDenNhaMay;
                    excelWorksheet.Cells["F" + rowvalue].Value = l.NgayGioGiaoHang;
                    excelWorksheet.Cells["G" + rowvalue].Value = l.Type;
                    excelWorksheet.Cells["H" + rowvalue].Value = l.Service;
                    excelWorksheet.Cells["I" + rowvalue].Value = "";
                    excelWorksheet.Cells["J" + rowvalue].Value = l.Tuyen;
                    excelWorksheet.Cells["K" + rowvalue].Value = l.GhiChu;
                    excelWorksheet.Cells["M" + rowvalue].Value = l.DonViVanChuyen;
                    row++;
                }
                // The format spans row 14 down to the last data row; with 3 records the range is
                // E14:F16.
                excelWorksheet.Cells["E14:F" + rowvalue].Style.Numberformat.Format = "dd/MM/yyyy hh:mm";
                // Dong tien
                excelWorksheet.Cells["A" + (row + 1).ToString()].Value = "Cộng tiền hàng (Total amount)";
                // With 3 records the loop ends with row at 17, so row 17 stays blank and the three
                // total labels go in rows 18, 19 and 20.
                excelWorksheet.Cells["A" + (row + 2).ToString()].Value = "Tiền thuế GTGT (VAT amount) 10%";
                excelWorksheet.Cells["A" + (row + 3).ToString()].Value = "Tổng cộng tiền thanh toán (Total payment)";
                excelWorksheet.Cells["A" + (row + 1).ToString() + ":J" + (row + 1).ToString()].Merge = true;
                excelWorksheet.Cells["A" + (row + 2).ToString() + ":J" + (row + 2).ToString()].Merge = true;
                excelWorksheet.Cells["A" + (row + 3).ToString() + ":J" + (row + 3).ToString()].Merge = true;
                // Dong ky ten
                excelWorksheet.Cells["B" + (row + 6).ToString()].Value = "Người mua hàng/ Customer";
                // The signature line goes at row+6, which is row 23 with 3 records.
                excelWorksheet.Cells["G" + (row + 6).ToString()].Value = "Người bán hàng/ Seller";
                excelWorksheet.Cells["B" + (row + 6).ToString() + ":D" + (row + 6).ToString()].Merge = true;
                excelWorksheet.Cells["G" + (row + 6).ToString() + ":I" + (row + 6).ToString()].Merge = true;
                // The bottom edge Count + 17 equals row+3 here because data starts at row 14, so
                // borders run through the last total line; with 3 records that is A14:K20, and an
                // empty list gives A14:K18.
                using (OfficeOpenXml.ExcelRange excelRange = excelWorksheet.Cells["A14:K" + (lOGISTICS_EIs.Count != 0 ? (lOGISTICS_EIs.Count + 17).ToString() : "18")])
                {
                    excelRange.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    excelRange.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    excelRange.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    excelRange.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    excelRange.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    excelRange.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                    // This reset removes bold from the total lines inside this range, which is why
                    // the bold for the totals is set afterwards.
                    excelRange.Style.Font.Bold = false;
                    excelRange.Style.Font.Italic = false;
                }
                using (OfficeOpenXml.ExcelRange excelRange = excelWorksheet.Cells["A" + (row + 1).ToString() + ":J" + (row + 3).ToString()])
                {
                    excelRange.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Right;
                    excelRange.Style.Font.Bold = true;
                }
                excelWorksheet.Cells["B" + (row + 6).ToString() + ":I" + (row + 6).ToString()].Style.Font.Bold = true;
                // The returned stream holds the saved workbook for the Save_* method to upload.
                excelPackage.Save();
                return excelPackage.Stream;
            }
        }

        /// <summary>
        /// Same upload steps as the EI air method, but the workbook comes from the truck template
        /// builder.
        /// </summary>
        public static void Save_LOGISTICS_EI_TRUCK_BaoCaoExcelToFTP(string filename, List<LOGISTICS_EI> lOGISTICS_EIs)
        {
            // get output excel file stream
            using (Stream Excelstream = Create_LOGISTICS_EI_TRUCK_BaoCaoExcelFile(lOGISTICS_EIs))
            {
                // This MemoryStream view supplies the byte array written to the FTP request
                // stream.
                MemoryStream byteStream = Excelstream as MemoryStream;
                try
                {
                    // Create FtpWebRequest object from the Uri provided
                    FtpWebRequest ftpWebRequest = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    // Provide the WebPermission Credintials

                    ftpWebRequest.Method = WebRequestMethods.Ftp.UploadFile;
                    ftpWebRequest.Credentials = new NetworkCredential(user, pass);
                    ftpWebRequest.ContentLength = Excelstream.Length;
                    ftpWebRequest.UsePassive = true;
                    // Binary mode keeps the xlsx bytes unchanged in transit.
                    ftpWebRequest.UseBinary = true;
                    ftpWebRequest.ServicePoint.ConnectionLimit = (int)Excelstream.Length;
                    ftpWebRequest.EnableSsl = false;

                    // open request & write stream
                    using (Stream stream = ftpWebRequest.GetRequestStream())
                    {
                        // ToArray reads the whole buffer regardless of Position, so no seek back
                        // to the start is needed.
                        var storebytes = byteStream.ToArray();
                        stream.Write(storebytes, 0, storebytes.Length);
                        stream.Close();
                    }

                    // Reading the response completes the transfer, and closing it releases the FTP
                    // connection.
                    FtpWebResponse ftpWebResponse = (FtpWebResponse)ftpWebRequest.GetResponse();
                    ftpWebResponse.Close();
                }
                catch (WebException webex)
                {
                    // Only the server's status text is passed on as the exception message.
                    throw new Exception((webex.Response as FtpWebResponse).StatusDescription);
                }
            }
        }

        private static Stream Create_LOGISTICS_EI_TRUCK_BaoCaoExcelFile(List<LOGISTICS_EI> lOGISTICS_EIs)
        {
            var client = new WebClient();
            var downloadURL = "";
            byte[] templatefile = null;
            string templateurl = "BAOCAO/TEMP";
            client.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);

            // The truck layout has its own template file under BAOCAO/TEMP.
            downloadURL = ftp + templateurl + "/LOGISTICS_EI_TRUCK.xlsx";

            try
            {
                templatefile = client.DownloadData(downloadURL);

            }
            catch (WebException webex)
            {
                throw;
            }

            using (OfficeOpenXml.ExcelPackage excelPackage = new OfficeOpenXml.ExcelPackage(new MemoryStream(templatefile)))
            {
                excelPackage.Workbook.Properties.Author = "HANA";
                excelPackage.Workbook.Properties.Title = "";
                excelPackage.Workbook.Properties.Comments = "";
                OfficeOpenXml.ExcelWorksheet excelWorksheet = excelPackage.Workbook.Worksheets[1];
                // Data starts at row 14, as in the other EI builders.
                int row = 14;
                int index = 0;
                var rowvalue = row.ToString();
                foreach (LOGISTICS_EI l in lOGISTICS_EIs)
                {
                    rowvalue = row.ToString();
                    index++;
                    excelWorksheet.Cells["A" + rowvalue].Value = index;
                    excelWorksheet.Cells["B" + rowvalue].Value = l.AWB;
                    excelWorksheet.Cells["C" + rowvalue].Value = "";
                    excelWorksheet.Cells["D" + rowvalue].Value = l.ContainerNo;
                    excelWorksheet.Cells["E" + rowvalue].Value = l.NgayGioDenNhaMay;
                    excelWorksheet.Cells["F" + rowvalue].Value = l.NgayGioGiaoHang;
                    excelWorksheet.Cells["G" + rowvalue].Value = l.Type;
                    excelWorksheet.Cells["H" + rowvalue].Value = l.Service;
                    excelWorksheet.Cells["I" + rowvalue].Value = l.BienKiemSoat;
                    excelWorksheet.Cells["J" + rowvalue].Value = l.Tuyen;
                    excelWorksheet.Cells["K" + rowvalue].Value = l.GhiChu;
                    // Column L is filled only by this builder among the EI variants.
                    excelWorksheet.Cells["L" + rowvalue].Value = l.KhoTraHang;
                    excelWorksheet.Cells["M" + rowvalue].Value = l.DonViVanChuyen;
                    row++;
                }
                // The date-time format covers E and F from row 14 to the last data row, for
                // example E14:F16 with 3 records.
                excelWorksheet.Cells["E14:F" + rowvalue].Style.Numberformat.Format = "dd/MM/yyyy hh:mm";
                // Dong tien
                excelWorksheet.Cells["A" + (row + 1).ToString()].Value = "Cộng tiền hàng (Total amount)";
                excelWorksheet.Cells["A" + (row + 2).ToString()].Value = "Tiền thuế GTGT (VAT amount) 10%";
                excelWorksheet.Cells["A" + (row + 3).ToString()].Value = "Tổng cộng tiền thanh toán (Total payment)";
                excelWorksheet.Cells["A" + (row + 1).ToString() + ":J" + (row + 1).ToString()].Merge = true;
                excelWorksheet.Cells["A" + (row + 2).ToString() + ":J" + (row + 2).ToString()].Merge = true;
                excelWorksheet.Cells["A" + (row + 3).ToString() + ":J" + (row + 3).ToString()].Merge = true;
                // Dong ky ten
                excelWorksheet.Cells["B" + (row + 6).ToString()].Value = "Người mua hàng/ Customer";
                excelWorksheet.Cells["G" + (row + 6).ToString()].Value = "Người bán hàng/ Seller";
                excelWorksheet.Cells["B" + (row + 6).ToString() + ":D" + (row + 6).ToString()].Merge = true;
                excelWorksheet.Cells["G" + (row + 6).ToString() + ":I" + (row + 6).ToString()].Merge = true;
                // Borders extend to column M to take in the extra L and M data here; with 3
                // records the range is A14:M20, through the last total line.
                using (OfficeOpenXml.ExcelRange excelRange = excelWorksheet.Cells["A14:M" + (lOGISTICS_EIs.Count != 0 ? (lOGISTICS_EIs.Count + 17).ToString() : "18")])
                {
                    excelRange.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    excelRange.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    excelRange.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    excelRange.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    excelRange.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    excelRange.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                    // The bold reset here overlaps the total lines, so the totals bold that
                    // follows must stay after it.
                    excelRange.Style.Font.Bold = false;
                    excelRange.Style.Font.Italic = false;
                }
                using (OfficeOpenXml.ExcelRange excelRange = excelWorksheet.Cells["A" + (row + 1).ToString() + ":J" + (row + 3).ToString()])
                {
                    excelRange.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Right;
                    excelRange.Style.Font.Bold = true;
                }
                excelWorksheet.Cells["B" + (row + 6).ToString() + ":I" + (row + 6).ToString()].Style.Font.Bold = true;
                // Saving flushes all edits into the package stream before it is returned.
                excelPackage.Save();
                return excelPackage.Stream;
            }
        }
        /// <summary>
        /// Uploads the workbook from Create_DRE_BaoCaoExcelFile to BAOCAO/&lt;filename&gt;.xlsx
        /// with the same FTP settings as the other Save_* methods.
        /// </summary>
        public static void Save_LOGISTICS_DRE_BaoCaoExcelToFTP(string filename, List<LOGISTICS_EI> lOGISTICS_EIs)
        {
            // get output excel file stream
            using (Stream Excelstream = Create_DRE_BaoCaoExcelFile(lOGISTICS_EIs))
            {
                // Gives access to ToArray for the byte array sent in the upload.
                MemoryStream byteStream = Excelstream as MemoryStream;
                try
                {
                    // Create FtpWebRequest object from the Uri provided
                    FtpWebRequest ftpWebRequest = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    // Provide the WebPermission Credintials

                    ftpWebRequest.Method = WebRequestMethods.Ftp.UploadFile;
                    ftpWebRequest.Credentials = new NetworkCredential(user, pass);
                    ftpWebRequest.ContentLength = Excelstream.Length;
                    ftpWebRequest.UsePassive = true;
                    // Binary transfer keeps the workbook bytes intact.
                    ftpWebRequest.UseBinary = true;
                    ftpWebRequest.ServicePoint.ConnectionLimit = (int)Excelstream.Length;
                    ftpWebRequest.EnableSsl = false;

                    // open request & write stream
                    using (Stream stream = ftpWebRequest.GetRequestStream())
                    {
                        // The whole buffer is copied whatever the stream's position is after Save.
                        var storebytes = byteStream.ToArray();
                        stream.Write(storebytes, 0, storebytes.Length);
                        stream.Close();
                    }

                    // The upload completes when the server's reply is read.
                    FtpWebResponse ftpWebResponse = (FtpWebResponse)ftpWebRequest.GetResponse();
                    ftpWebResponse.Close();
                }
                catch (WebException webex)
                {
                    // Only the server's status description is passed on, without the inner
                    // WebException.
                    throw new Exception((webex.Response as FtpWebResponse).StatusDescription);
                }
            }
        }

        /// <summary>
        /// Uses the LOGISTICS_DRE template but writes the same columns, in the same positions, as
        /// the EI air builder.
        /// </summary>
        private static Stream Create_DRE_BaoCaoExcelFile(List<LOGISTICS_EI> lOGISTICS_EIs)
        {
            var client = new WebClient();
            var downloadURL = "";
            byte[] templatefile = null;
            string templateurl = "BAOCAO/TEMP";
            client.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);

            // Only the template name sets this report apart from the air layout.
            downloadURL = ftp + templateurl + "/LOGISTICS_DRE.xlsx";

            try
            {
                templatefile = client.DownloadData(downloadURL);

            }
            catch (WebException webex)
            {
                throw;
            }

            using (OfficeOpenXml.ExcelPackage excelPackage = new OfficeOpenXml.ExcelPackage(new MemoryStream(templatefile)))
            {
                excelPackage.Workbook.Properties.Author = "HANA";
                excelPackage.Workbook.Properties.Title = "";
                excelPackage.Workbook.Properties.Comments = "";
                OfficeOpenXml.ExcelWorksheet excelWorksheet = excelPackage.Workbook.Worksheets[1];
                // Row 14 is the first data row; an empty list leaves rowvalue at "14".
                int row = 14;
                int index = 0;
                var rowvalue = row.ToString();
                foreach (LOGISTICS_EI l in lOGISTICS_EIs)
                {
                    rowvalue = row.ToString();
                    index++;
                    excelWorksheet.Cells["A" + rowvalue].Value = index;
                    excelWorksheet.Cells["B" + rowvalue].Value = l.AWB;
                    excelWorksheet.Cells["C" + rowvalue].Value = "";
                    excelWorksheet.Cells["D" + rowvalue].Value = l.ContainerNo;
                    excelWorksheet.Cells["E" + rowvalue].Value = l.NgayGioDenNhaMay;
                    excelWorksheet.Cells["F" + rowvalue].Value = l.NgayGioGiaoHang;
                    excelWorksheet.Cells["G" + rowvalue].Value = l.Type;
                    excelWorksheet.Cells["H" + rowvalue].Value = l.Service;
                    excelWorksheet.Cells["I" + rowvalue].Value = "";
                    excelWorksheet.Cells["J" + rowvalue].Value = l.Tuyen;
                    excelWorksheet.Cells["K" + rowvalue].Value = l.GhiChu;
                    excelWorksheet.Cells["M" + rowvalue].Value = l.DonViVanChuyen;
                    row++;
                }
                // With 3 records the format applies to E14:F16.
                excelWorksheet.Cells["E14:F" + rowvalue].Style.Numberformat.Format = "dd/MM/yyyy hh:mm";
                // Dong tien
                excelWorksheet.Cells["A" + (row + 1).ToString()].Value = "Cộng tiền hàng (Total amount)";
                // The labels sit at row+1 to row+3, leaving the row directly after the data blank.
                excelWorksheet.Cells["A" + (row + 2).ToString()].Value = "Tiền thuế GTGT (VAT amount) 10%";
                excelWorksheet.Cells["A" + (row + 3).ToString()].Value = "Tổng cộng tiền thanh toán (Total payment)";
                excelWorksheet.Cells["A" + (row + 1).ToString() + ":J" + (row + 1).ToString()].Merge = true;
                excelWorksheet.Cells["A" + (row + 2).ToString() + ":J" + (row + 2).ToString()].Merge = true;
                excelWorksheet.Cells["A" + (row + 3).ToString() + ":J" + (row + 3).ToString()].Merge = true;
                // Dong ky ten
                excelWorksheet.Cells["B" + (row + 6).ToString()].Value = "Người mua hàng/ Customer";
                excelWorksheet.Cells["G" + (row + 6).ToString()].Value = "Người bán hàng/ Seller";
                excelWorksheet.Cells["B" + (row + 6).ToString() + ":D" + (row + 6).ToString()].Merge = true;
                excelWorksheet.Cells["G" + (row + 6).ToString() + ":I" + (row + 6).ToString()].Merge = true;
                // Borders stop at column K, the same as the air builder; an empty list borders
                // A14:K18.
                using (OfficeOpenXml.ExcelRange excelRange = excelWorksheet.Cells["A14:K" + (lOGISTICS_EIs.Count != 0 ? (lOGISTICS_EIs.Count + 17).ToString() : "18")])
                {
                    excelRange.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    excelRange.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    excelRange.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    excelRange.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    excelRange.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    excelRange.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                    excelRange.Style.Font.Bold = false;
                    // The bold reset comes before the totals styling, which re-applies bold to the
                    // total lines.
                    excelRange.Style.Font.Italic = false;
                }
                using (OfficeOpenXml.ExcelRange excelRange = excelWorksheet.Cells["A" + (row + 1).ToString() + ":J" + (row + 3).ToString()])
                {
                    excelRange.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Right;
                    excelRange.Style.Font.Bold = true;
                }
                excelWorksheet.Cells["B" + (row + 6).ToString() + ":I" + (row + 6).ToString()].Style.Font.Bold = true;
                // The saved package stream is returned for the DRE upload.
                excelPackage.Save();
                return excelPackage.Stream;
            }
        }
        #endregion

    }
}

/*
 * Builds Excel workbooks of inbound and outbound lines for three report kinds and uploads them
 * over FTP into the BAOCAO folder. Two builders download a shared template workbook from
 * BAOCAO/TEMP and load the lists into two of its sheets starting at row 5. They then write and
 * evaluate formulas in row 5 and apply number formats and borders down to the last data row. The
 * third builder starts from an empty workbook and writes each list with a header row into NHAP and
 * XUAT sheets, with a supplement list placed beside the main one. The Save methods call a builder,
 * take the bytes from the returned memory stream and upload them as filename.xlsx, turning FTP
 * failures into an Exception that carries the server's status text.
 */
using DevExpress.Web;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using MimeTypes;
using Newtonsoft.Json;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace IXROLIX.ThanhToan
{
    public partial class BaoCao : System.Web.UI.Page
    {
        /// <summary>
        /// Returns the filled template as a stream for the LANVAFEN lists: inbound rows go to the
        /// worksheet at index 2 and outbound rows to index 3. Neither list may be null, because
        /// Count is read unconditionally when the border ranges are built.
        /// </summary>
        private static Stream Create_HANGTHUONG_LANVAFEN_BaoCaoExcelFile(List<HANGTHUONG_LANVAFEN_NHAP> l_HANGTHUONG_LANVAFEN_NHAP, List<HANGTHUONG_LANVAFEN_XUAT> l_HANGTHUONG_LANVAFEN_XUAT)
        {
            WebClient webClient = new WebClient();
            string path = "";
            byte[] arrayRes = null;
            string folder_ftp = "BAOCAO/TEMP";
            // The template download signs in with the FTPUsername and FTPPassword app settings,
            // while the uploads below use the user and pass fields.
            webClient.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            path = ftp + folder_ftp + "/" + excel_temp;
            try
            {
                // Any WebException, such as a missing template or a rejected login, reaches the
                // caller unchanged, and nothing is built without the template bytes.
                arrayRes = webClient.DownloadData(path);
            }
            catch (WebException Ex)
            {
                throw;
            }
            // The package is opened over the downloaded bytes, so the template's sheets, lookup
            // tables and headers stay as they are and only the cells written below change.
            using (var package = new ExcelPackage(new MemoryStream(arrayRes)))
            {
                //------------------Title-----------------------
                package.Workbook.Properties.Author = "REPORTS";
                package.Workbook.Properties.Title = "";
                package.Workbook.Properties.Comments = "";
                // Sheets are taken by position, not by name. The formulas refer back to them as
                // Inbound and Outbound and read the template sheets 'Inventory management' and
                // 'Hàng chai nước', so the template must keep this order and these names.
                var sheet = package.Workbook.Worksheets[2];
                var sheet2 = package.Workbook.Worksheets[3];
                // Without headers, each item becomes one row from row 5 on, with its public
                // properties filling columns from A in order. The formats below treat A as a date
                // and B as a time, and the formulas match C against a lookup list.
                sheet.Cells[5, 1].LoadFromCollection(l_HANGTHUONG_LANVAFEN_NHAP);
                sheet2.Cells[5, 1].LoadFromCollection(l_HANGTHUONG_LANVAFEN_XUAT);
                // Skipped for an empty list, where the ranges below would run A5:A4 and row 5
                // would get formulas over blank cells.
                if (l_HANGTHUONG_LANVAFEN_NHAP.Count != 0)
                {
                    // L5 multiplies E, F, G and D and divides by one million, e.g.
                    // 100*50*40*10/1000000 = 2. Only row 5 receives formulas, and Calculate stores
                    // each result in its cell so the file holds values before Excel recalculates.
                    sheet.Cells["L5"].Formula = "E5*F5*G5*D5/1000000";
                    sheet.Cells["M5"].Formula = "ROUNDUP(D5/I5,0)";
                    // N5 uses 85000 per unit of M5 when C5 appears in the lookup list, else 43000.
                    // For example, D5=25 and I5=10 give M5 = ROUNDUP(2.5) = 3, so N5 is 255000 or
                    // 129000.
                    sheet.Cells["N5"].Formula = "IF(COUNTIF('Hàng chai nước'!$C$3:$C$8,Inbound!C5)=1,M5*85000,M5*43000)";
                    // O5 uses 20% when A5's date appears in Y3:AA10 of 'Inventory management' or
                    // falls on a Sunday (WEEKDAY type 1 returns 1 for Sunday). Otherwise
                    // SUMPRODUCT picks the W value of the band whose U..V bounds contain the time
                    // in B5, and the rate is multiplied by N5.
                    sheet.Cells["O5"].Formula = "IF(OR(COUNTIF('Inventory management'!$Y$3:$AA$10,A5)=1,WEEKDAY(A5,1)=1),20%,SUMPRODUCT(('Inventory management'!$U$3:$U$6<=B5)*('Inventory management'!$V$3:$V$6>=B5)*('Inventory management'!$W$3:$W$6)))*N5";
                    // The calls follow the dependencies: M5 feeds N5, and N5 feeds O5.
                    sheet.Cells["L5"].Calculate();
                    sheet.Cells["M5"].Calculate();
                    sheet.Cells["N5"].Calculate();
                    sheet.Cells["O5"].Calculate();
                    // Formats run from row 5 to Count + 4, the last data row, so 3 items give
                    // A5:A7.
                    sheet.Cells["A5:A" + (l_HANGTHUONG_LANVAFEN_NHAP.Count + 4)].Style.Numberformat.Format = "MM/dd/yyyy";
                    sheet.Cells["B5:B" + (l_HANGTHUONG_LANVAFEN_NHAP.Count + 4)].Style.Numberformat.Format = "HH:mm";
                    sheet.Cells["L5:L" + (l_HANGTHUONG_LANVAFEN_NHAP.Count + 4)].Style.Numberformat.Format = "#,##0.0";
                    sheet.Cells["N5:N" + (l_HANGTHUONG_LANVAFEN_NHAP.Count + 4)].Style.Numberformat.Format = "#,##0";
                    // Excel accounting format: zero shows as a dash and negatives appear in
                    // parentheses.
                    sheet.Cells["O5:O" + (l_HANGTHUONG_LANVAFEN_NHAP.Count + 4)].Style.Numberformat.Format = "_(* #,##0_);_(* (#,##0);_(* \" - \"??_);_(@_)";
                }
                if (l_HANGTHUONG_LANVAFEN_XUAT.Count != 0)
                {
                    sheet2.Cells["M5"].Formula = "E5*F5*G5*D5/1000000";
                    sheet2.Cells["N5"].Formula = "(D5/I5)";
                    // O5 charges per unit of D5: 1800 when C5 is in the lookup list, else 1200, so
                    // D5=4 gives 7200 or 4800.
                    sheet2.Cells["O5"].Formula = "IF(COUNTIF('Hàng chai nước'!$C$3:$C$8,Outbound!C5)=1,D5*1800,D5*1200)";
                    // Same date and time-band rate as the inbound sheet, here applied to O5.
                    sheet2.Cells["P5"].Formula = "IF(OR(COUNTIF('Inventory management'!$Y$3:$AA$10,A5)=1,WEEKDAY(A5,1)=1),20%,SUMPRODUCT(('Inventory management'!$U$3:$U$6<=B5)*('Inventory management'!$V$3:$V$6>=B5)*('Inventory management'!$W$3:$W$6)))*O5";
                    // Q5 adds D5 times the lookup's third column (E) times 300 when C5 is in
                    // C3:C4, plus D5*500 when K5 is "X". For example, D5=4, K5="X" and C5 not
                    // listed give 2000.
                    sheet2.Cells["Q5"].Formula = "IF(COUNTIF('Hàng chai nước'!$C$3:$C$4,Outbound!C5)=1,D5*VLOOKUP(C5,'Hàng chai nước'!$C$3:$E$4,3,0)*300,0)+IF(K5=\"X\",D5*500,0)";
                    sheet2.Cells["M5"].Calculate();
                    sheet2.Cells["N5"].Calculate();
                    sheet2.Cells["O5"].Calculate();
                    sheet2.Cells["P5"].Calculate();
                    sheet2.Cells["Q5"].Calculate();
                    sheet2.Cells["A5:A" + (l_HANGTHUONG_LANVAFEN_XUAT.Count + 4)].Style.Numberformat.Format = "MM/dd/yyyy";
                    sheet2.Cells["B5:B" + (l_HANGTHUONG_LANVAFEN_XUAT.Count + 4)].Style.Numberformat.Format = "HH:mm";
                    sheet2.Cells["M5:N" + (l_HANGTHUONG_LANVAFEN_XUAT.Count + 4)].Style.Numberformat.Format = "#,##0.0";
                    sheet2.Cells["O5:O" + (l_HANGTHUONG_LANVAFEN_XUAT.Count + 4)].Style.Numberformat.Format = "#,##0";
                    sheet2.Cells["P5:Q" + (l_HANGTHUONG_LANVAFEN_XUAT.Count + 4)].Style.Numberformat.Format = "_(* #,##0_);_(* (#,##0);_(* \" - \"??_);_(@_)";
                }
                // Borders and centring cover A to O down to the last data row. With an empty list
                // the range is only A5:O5, so one bordered empty row remains.
                using (ExcelRange col = sheet.Cells["A5:O" + (l_HANGTHUONG_LANVAFEN_NHAP.Count == 0 ? "5" : (l_HANGTHUONG_LANVAFEN_NHAP.Count + 4).ToString())])
                {
                    col.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    col.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    col.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    col.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    col.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    col.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                }
                // The outbound range reaches column R, one column beyond the last formula column
                // Q.
                using (ExcelRange col = sheet2.Cells["A5:R" + (l_HANGTHUONG_LANVAFEN_XUAT.Count == 0 ? "5" : (l_HANGTHUONG_LANVAFEN_XUAT.Count + 4).ToString())])
                {
                    col.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    col.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    col.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    col.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    col.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    col.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                }
                package.Save();
                // Save must run before Stream is read, since the stream then holds the finished
                // workbook. The Save methods read it through ToArray.
                return package.Stream;
            }
        }

        /// <summary>
        /// Builds the FENVEBEX workbook and uploads it to the BAOCAO folder as filename.xlsx.
        /// </summary>
        public static void Save_HANGTHUONG_FENVEBEX_BaoCaoExcelToFTP(string filename, List<HANGTHUONG_FENVEBEX_NHAP> l_HANGTHUONG_FENVEBEX_NHAP, List<HANGTHUONG_FENVEBEX_XUAT> l_HANGTHUONG_FENVEBEX_XUAT, List<HANGTHUONG_FENVEBEX_XUAT_BOSUNG> l_HANGTHUONG_FENVEBEX_XUAT_BOSUNG)
        {
            using (Stream stream1 = Create_HANGTHUONG_FENVEBEX_BaoCaoExcelFile(l_HANGTHUONG_FENVEBEX_NHAP, l_HANGTHUONG_FENVEBEX_XUAT, l_HANGTHUONG_FENVEBEX_XUAT_BOSUNG))
            {
                // The cast gives access to ToArray, which returns every written byte whatever the
                // stream's position, so the position left by Save does not matter.
                MemoryStream MStream = stream1 as MemoryStream;
                try
                {
                    FtpWebRequest Ftp = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    Ftp.Method = WebRequestMethods.Ftp.UploadFile;
                    Ftp.Credentials = new NetworkCredential(user, pass);
                    // The declared length equals the byte count written below, since both come
                    // from the same stream.
                    Ftp.ContentLength = stream1.Length;
                    Ftp.UsePassive = true;
                    // Binary mode sends the xlsx bytes without any line-ending conversion.
                    Ftp.UseBinary = true;
                    Ftp.ServicePoint.ConnectionLimit = (int)stream1.Length;
                    Ftp.EnableSsl = false;
                    using (Stream stream = Ftp.GetRequestStream())
                    {
                        byte[] bytes = MStream.ToArray();
                        stream.Write(bytes, 0, bytes.Length);
                        stream.Close();
                    }
                    // GetResponse completes the transfer and returns the server's reply. A
                    // rejected upload raises a WebException here or at GetRequestStream.
                    using (FtpWebResponse Response = (FtpWebResponse)Ftp.GetResponse())
                    {
                        Response.Close();
                    }
                }
                catch (WebException Ex)
                {
                    // The failure is rethrown as a plain Exception whose message is the FTP
                    // server's status text, so callers see that text rather than the WebException.
                    throw (new Exception((Ex.Response as FtpWebResponse).StatusDescription));
                }
            }
        }

        /// <summary>
        /// Uses the same template and sheet positions as the LANVAFEN builder, but with a third
        /// list and a different set of formula columns.
        /// </summary>
        private static Stream Create_HANGTHUONG_FENVEBEX_BaoCaoExcelFile(List<HANGTHUONG_FENVEBEX_NHAP> l_HANGTHUONG_FENVEBEX_NHAP, List<HANGTHUONG_FENVEBEX_XUAT> l_HANGTHUONG_FENVEBEX_XUAT, List<HANGTHUONG_FENVEBEX_XUAT_BOSUNG> l_HANGTHUONG_FENVEBEX_XUAT_BOSUNG)
        {
            WebClient webClient = new WebClient();
            string path = "";
            byte[] arrayRes = null;
            string folder_ftp = "BAOCAO/TEMP";
            webClient.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            path = ftp + folder_ftp + "/" + excel_temp;
            try
            {
                arrayRes = webClient.DownloadData(path);
            }
            catch (WebException Ex)
            {
                throw;
            }
            using (var package = new ExcelPackage(new MemoryStream(arrayRes)))
            {
                //------------------Title-----------------------
                package.Workbook.Properties.Author = "REPORTS";
                package.Workbook.Properties.Title = "";
                package.Workbook.Properties.Comments = "";
                var sheet = package.Workbook.Worksheets[2];
                var sheet2 = package.Workbook.Worksheets[3];
                sheet.Cells[5, 1].LoadFromCollection(l_HANGTHUONG_FENVEBEX_NHAP);
                sheet2.Cells[5, 1].LoadFromCollection(l_HANGTHUONG_FENVEBEX_XUAT);
                // The supplement list goes to column 18 (R) of the outbound sheet, with its header
                // in row 4, so its data rows line up with the main rows from row 5.
                sheet2.Cells[4, 18].LoadFromCollection(l_HANGTHUONG_FENVEBEX_XUAT_BOSUNG, true);
                if (l_HANGTHUONG_FENVEBEX_NHAP.Count != 0)
                {
                    // L5 takes the larger of E*F*G*D/1000000 and H5*D5/1000. With E, F, G, D =
                    // 100, 50, 40, 10 and H5=300 these are 2 and 3, so L5 is 3.
                    sheet.Cells["L5"].Formula = "MAXA(E5*F5*G5*D5/1000000,H5*D5/1000)";
                    // M5 rounds the same product divided by 1.152 up, so 2/1.152 ≈ 1.74 becomes 2.
                    sheet.Cells["M5"].Formula = "ROUNDUP((E5*F5*G5*D5/1000000)/1.152,0)";
                    sheet.Cells["N5"].Formula = "50000*D5*H5/1000";
                    // O5 compares H5 divided by E*F*G/1000000 with 600. With the numbers above,
                    // 300/0.2 = 1500 exceeds 600, so O5 = (300*10/1000)*35000 = 105000.
                    sheet.Cells["O5"].Formula = "IF(H5/(E5*F5*G5/1000000)<=600,((H5*D5)/1000)*20000,((H5*D5)/1000)*35000)";
                    sheet.Cells["P5"].Formula = "D5*1000";
                    // Q5 reads S5, which lies beyond the bordered A..R range and is not written by
                    // this method.
                    sheet.Cells["Q5"].Formula = "(D5*I5-S5)*700";
                    // Same date and time-band rate as the LANVAFEN sheets, applied here to N5+O5.
                    sheet.Cells["R5"].Formula = "IF(OR(COUNTIF('Inventory management'!$Y$3:$AA$10,A5)=1,WEEKDAY(A5,1)=1),20%,SUMPRODUCT(('Inventory management'!$U$3:$U$6<=B5)*('Inventory management'!$V$3:$V$6>=B5)*('Inventory management'!$W$3:$W$6)))*(N5+O5)";
                    sheet.Cells["L5"].Calculate();
                    sheet.Cells["M5"].Calculate();
                    sheet.Cells["N5"].Calculate();
                    sheet.Cells["O5"].Calculate();
                    sheet.Cells["P5"].Calculate();
                    sheet.Cells["Q5"].Calculate();
                    sheet.Cells["R5"].Calculate();
                    sheet.Cells["A5:A" + (l_HANGTHUONG_FENVEBEX_NHAP.Count + 4)].Style.Numberformat.Format = "MM/dd/yyyy";
                    sheet.Cells["B5:B" + (l_HANGTHUONG_FENVEBEX_NHAP.Count + 4)].Style.Numberformat.Format = "HH:mm";
                    sheet.Cells["L5:L" + (l_HANGTHUONG_FENVEBEX_NHAP.Count + 4)].Style.Numberformat.Format = "#,##0.0";
                    sheet.Cells["N5:Q" + (l_HANGTHUONG_FENVEBEX_NHAP.Count + 4)].Style.Numberformat.Format = "#,##0";
                    sheet.Cells["R5:R" + (l_HANGTHUONG_FENVEBEX_NHAP.Count + 4)].Style.Numberformat.Format = "_(* #,##0_);_(* (#,##0);_(* \" - \"??_);_(@_)";
                }
                if (l_HANGTHUONG_FENVEBEX_XUAT.Count != 0)
                {
                    sheet2.Cells["K5"].Formula = "MAXA(E5*F5*G5*D5/1000000,H5*D5/1000)";
                    sheet2.Cells["L5"].Formula = "(E5*F5*G5*D5/1000000)/1.4";
                    sheet2.Cells["M5"].Formula = "IF(AND(I4<>I5,B4<>B5),30000,0)";
                    sheet2.Cells["N5"].Formula = "50000*H5*D5/1000";
                    sheet2.Cells["O5"].Formula = "IF(H5/(E5*F5*G5/1000000)<=600,((H5*D5)/1000)*20000,((H5*D5)/1000)*35000)";
                    // The rate here applies to the sum M5+N5+O5.
                    sheet2.Cells["P5"].Formula = "IF(OR(COUNTIF('Inventory management'!$Y$3:$AA$10,A5)=1,WEEKDAY(A5,1)=1),20%,SUMPRODUCT(('Inventory management'!$U$3:$U$6<=B5)*('Inventory management'!$V$3:$V$6>=B5)*('Inventory management'!$W$3:$W$6)))*(M5+N5+O5)";
                    sheet2.Cells["K5"].Calculate();
                    sheet2.Cells["L5"].Calculate();
                    sheet2.Cells["M5"].Calculate();
                    sheet2.Cells["N5"].Calculate();
                    sheet2.Cells["O5"].Calculate();
                    sheet2.Cells["P5"].Calculate();
                    sheet2.Cells["A5:A" + (l_HANGTHUONG_FENVEBEX_XUAT.Count + 4)].Style.Numberformat.Format = "MM/dd/yyyy";
                    sheet2.Cells["B5:B" + (l_HANGTHUONG_FENVEBEX_XUAT.Count + 4)].Style.Numberformat.Format = "HH:mm";
                    sheet2.Cells["K5:L" + (l_HANGTHUONG_FENVEBEX_XUAT.Count + 4)].Style.Numberformat.Format = "#,##0.0";
                    sheet2.Cells["M5:P" + (l_HANGTHUONG_FENVEBEX_XUAT.Count + 4)].Style.Numberformat.Format = "_(* #,##0_);_(* (#,##0);_(* \" - \"??_);_(@_)";
                    sheet2.Cells["Q5:Q" + (l_HANGTHUONG_FENVEBEX_XUAT.Count + 4)].Style.Numberformat.Format = "#,##0";
                }

                // Inbound borders cover A to R, which includes the R5 rate column.
                using (ExcelRange col = sheet.Cells["A5:R" + (l_HANGTHUONG_FENVEBEX_NHAP.Count == 0 ? "5" : (l_HANGTHUONG_FENVEBEX_NHAP.Count + 4).ToString())])
                {
                    col.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    col.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    col.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    col.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    col.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    col.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                }
                // Outbound borders stop at Q, so the supplement block from column R keeps the
                // template's styling.
                using (ExcelRange col = sheet2.Cells["A5:Q" + (l_HANGTHUONG_FENVEBEX_XUAT.Count == 0 ? "5" : (l_HANGTHUONG_FENVEBEX_XUAT.Count + 4).ToString())])
                {
                    col.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    col.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    col.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    col.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    col.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    col.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                }
                package.Save();
                return package.Stream;
            }
        }

        // The supplement rows start at column bosung, after the row's own columns and a blank one.
        private static Stream Create_HANGTHUONG_ALRATRA_BaoCaoExcelFile<TNhap, TNhapBoSung, TXuat, TXuatBoSung>(List<TNhap> l_HANGTHUONG_ALRATRA_NHAP, List<TNhapBoSung> l_HANGTHUONG_ALRATRA_NHAP_BOSUNG, List<TXuat> l_HANGTHUONG_ALRATRA_XUAT, List<TXuatBoSung> l_HANGTHUONG_ALRATRA_XUAT_BOSUNG, int bosung)
        {
            // Builds a workbook from scratch, with no template, formulas or styling. Each list
            // gets its property names in row 1 and its data from row 2.
            ExcelPackage package = new ExcelPackage();
            var ws_Nhap = package.Workbook.Worksheets.Add("NHAP");
            ws_Nhap.Cells[1, 1].LoadFromCollection(l_HANGTHUONG_ALRATRA_NHAP, true);
            // With bosung 12 the supplement header lands at L1. The main type must fill fewer than
            // bosung - 1 columns, or the supplement block overwrites them.
            ws_Nhap.Cells[1, bosung].LoadFromCollection(l_HANGTHUONG_ALRATRA_NHAP_BOSUNG, true);
            var ws_Xuat = package.Workbook.Worksheets.Add("XUAT");
            ws_Xuat.Cells[1, 1].LoadFromCollection(l_HANGTHUONG_ALRATRA_XUAT, true);
            ws_Xuat.Cells[1, bosung].LoadFromCollection(l_HANGTHUONG_ALRATRA_XUAT_BOSUNG, true);
            package.Save();
            // Save writes the workbook into Stream, which the uploader then reads whole.
            return package.Stream;
        }

        /// <summary>
        /// Forwards to the generic uploader with the supplement starting at column 13 (M).
        /// </summary>
        public static void Save_HANGTHUONG_IXDAVO_BaoCaoExcelToFTP(string filename, List<HANGTHUONG_IXDAVO_NHAP> l_NHAP, List<HANGTHUONG_IXDAVO_NHAP_BOSUNG> l_NHAP_BOSUNG, List<HANGTHUONG_IXDAVO_XUAT> l_XUAT, List<HANGTHUONG_IXDAVO_XUAT_BOSUNG> l_XUAT_BOSUNG)
        {
            // The IXDAVO rows hold one column more than ALRATRA's, the item code.
            Save_HANGTHUONG_ALRATRA_BaoCaoExcelToFTP(filename, l_NHAP, l_NHAP_BOSUNG, l_XUAT, l_XUAT_BOSUNG, 13);
        }

        /// <summary>
        /// The type parameters are inferred from the four lists. Leaving out bosung places the
        /// supplement at column 12 (L).
        /// </summary>
        public static void Save_HANGTHUONG_ALRATRA_BaoCaoExcelToFTP<TNhap, TNhapBoSung, TXuat, TXuatBoSung>(string filename, List<TNhap> l_HANGTHUONG_ALRATRA_NHAP, List<TNhapBoSung> l_HANGTHUONG_ALRATRA_NHAP_BOSUNG, List<TXuat> l_HANGTHUONG_ALRATRA_XUAT, List<TXuatBoSung> l_HANGTHUONG_ALRATRA_XUAT_BOSUNG, int bosung = 12)
        {
            // Follows the same upload steps as the FENVEBEX method: build, read the bytes, send
            // them as BAOCAO/filename.xlsx in passive binary mode, then read the reply.
            using (Stream stream1 = Create_HANGTHUONG_ALRATRA_BaoCaoExcelFile(l_HANGTHUONG_ALRATRA_NHAP, l_HANGTHUONG_ALRATRA_NHAP_BOSUNG, l_HANGTHUONG_ALRATRA_XUAT, l_HANGTHUONG_ALRATRA_XUAT_BOSUNG, bosung))
            {
                MemoryStream MStream = stream1 as MemoryStream;
                try
                {
                    FtpWebRequest Ftp = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    Ftp.Method = WebRequestMethods.Ftp.UploadFile;
                    Ftp.Credentials = new NetworkCredential(user, pass);
                    Ftp.ContentLength = stream1.Length;
                    Ftp.UsePassive = true;
                    Ftp.UseBinary = true;
                    Ftp.ServicePoint.ConnectionLimit = (int)stream1.Length;
                    Ftp.EnableSsl = false;
                    using (Stream stream = Ftp.GetRequestStream())
                    {
                        byte[] bytes = MStream.ToArray();
                        stream.Write(bytes, 0, bytes.Length);
                        stream.Close();
                    }
                    using (FtpWebResponse Response = (FtpWebResponse)Ftp.GetResponse())
                    {
                        Response.Close();
                    }
                }
                catch (WebException Ex)
                {
                    // As in the FENVEBEX upload, the caller receives the FTP server's status text
                    // as the exception message.
                    throw (new Exception((Ex.Response as FtpWebResponse).StatusDescription));
                }
            } 
        }
    }
}

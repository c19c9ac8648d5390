/*
 * Builds stock-movement Excel reports from a workbook template stored on an FTP server and uploads
 * each finished report back to that server as an .xlsx file. For ZALNONEX and FENRATIA, the public
 * Save method calls a private Create method. Create downloads the template, fills two worksheets
 * from the row lists with EPPlus, and writes and evaluates cost formulas in row 5. It then applies
 * number formats and borders and returns the saved package stream. Save sends that stream's bytes
 * to BAOCAO/ with an FtpWebRequest upload. The LANVAFEN Save uses the same upload steps with its
 * own builder, and all of them share the class fields ftp, user, pass and excel_temp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Net;// ho tro ftp
using System.Net.Sockets;
using System.Text;// ho tro ftp

using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace IXROLIX.ThanhToan
{
    public partial class BaoCao : System.Web.UI.Page
    {
        /** HẢNG THƯỜNG CHEM TREND **/
        public static void Save_HANGTHUONG_ZALNONEX_BaoCaoExcelToFTP(String filename,
            List<HANGTHUONG_ZALNONEX_NHAP> l_HANGTHUONG_ZALNONEX_NHAP,
            List<HANGTHUONG_ZALNONEX_XUAT> l_HANGTHUONG_ZALNONEX_XUAT,
            List<HANGTHUONG_ZALNONEX_XUAT_BOSUNG> l_HANGTHUONG_ZALNONEX_XUAT_BOSUNG,
            string tungay, string denngay)
        {
            // The workbook is built completely in memory before any FTP connection opens, so a
            // failure while building it means nothing is uploaded. The using block disposes the
            // returned stream after the upload or after an exception.
            using (Stream OutputStream = Create_HANGTHUONG_ZALNONEX_BaoCaoExcelFile(l_HANGTHUONG_ZALNONEX_NHAP, l_HANGTHUONG_ZALNONEX_XUAT, l_HANGTHUONG_ZALNONEX_XUAT_BOSUNG, tungay, denngay))
            {
                // The upload reads the bytes with ms.ToArray, so this cast must succeed, which
                // means the builder has to return a MemoryStream.
                var ms = OutputStream as MemoryStream;

                // Only WebException is caught and rewrapped. Any other exception, such as one from
                // a failed cast or from stream access, reaches the caller unchanged.
                try
                {
                    // Create FtpWebRequest object 
                    FtpWebRequest FTPRequest = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    // The target path is ftp + "BAOCAO/" + filename + ".xlsx". For example,
                    // filename "BC01" is written as BAOCAO/BC01.xlsx under the ftp base.
                    FTPRequest.Method = WebRequestMethods.Ftp.UploadFile;

                    // Enter FTP Server credentials 
                    FTPRequest.Credentials = new NetworkCredential(user, pass);

                    // Set the content length in the request header 
                    FTPRequest.ContentLength = OutputStream.Length;

                    // Set miscellaneous request parameters 
                    FTPRequest.UsePassive = true;
                    // Binary mode sends the .xlsx bytes unchanged. An ASCII transfer could alter
                    // the zip container and break the workbook.
                    FTPRequest.UseBinary = true;
                    FTPRequest.ServicePoint.ConnectionLimit = (int)OutputStream.Length;
                    FTPRequest.EnableSsl = false;

                    // Get File Data
                    using (Stream requestStream = FTPRequest.GetRequestStream())
                    {
                        // MemoryStream.ToArray copies the whole buffer whatever the stream's
                        // current position is, so the stream does not need to be rewound after the
                        // package Save.
                        byte[] contents = ms.ToArray();

                        requestStream.Write(contents, 0, contents.Length);
                        requestStream.Close();
                    }

                    // Get FTP Server's Response
                    FtpWebResponse response = (FtpWebResponse)FTPRequest.GetResponse();

                    // GetResponse completes the upload and reports the server's final status. The
                    // response is closed at once because only success or failure matters here.
                    response.Close();
                }
                catch (WebException ex)
                {
                    // The FTP status text is the message, or the WebException's own message when
                    // there is no FtpWebResponse, as with a connection failure.
                    throw new Exception((ex.Response as FtpWebResponse) != null ? (ex.Response as FtpWebResponse).StatusDescription : ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Returns the filled ZALNONEX workbook as a stream. The NHAP rows go to the template's
        /// worksheet at position 2, and the XUAT and XUAT_BOSUNG rows go to position 3. The
        /// formulas read a sheet named 'Inventory management', so the template must contain that
        /// sheet.
        /// </summary>
        private static Stream Create_HANGTHUONG_ZALNONEX_BaoCaoExcelFile(List<HANGTHUONG_ZALNONEX_NHAP> l_HANGTHUONG_ZALNONEX_NHAP,
            List<HANGTHUONG_ZALNONEX_XUAT> l_HANGTHUONG_ZALNONEX_XUAT,
            List<HANGTHUONG_ZALNONEX_XUAT_BOSUNG> l_HANGTHUONG_ZALNONEX_XUAT_BOSUNG,
            string tungay, string denngay)
        {
            // The template download uses credentials read from the FTPUsername and FTPPassword app
            // settings, not the user and pass fields used for the upload.
            WebClient ftpClient = new WebClient();
            String link = "";
            byte[] bytes = null;
            String fileStore = "BAOCAO/TEMP";

            ftpClient.Credentials = new System.Net.NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            link = ftp + fileStore + "/" + excel_temp;
            try
            {
                // DownloadData reads the whole template into memory. If it fails, the WebException
                // propagates and no report is built.
                bytes = ftpClient.DownloadData(link);
            }
            catch (WebException ex)
            {
                // Rethrowing with a bare throw keeps the original stack trace.
                throw;
            }

            // The package is opened on a copy of the template bytes held in memory. The template
            // file on the server is never changed, and each call starts again from the same blank
            // layout.
            using (ExcelPackage excelPackage = new ExcelPackage(new MemoryStream(bytes)))
            {
                //Set some properties of the Excel document
                excelPackage.Workbook.Properties.Author = "ReportAuthor";
                excelPackage.Workbook.Properties.Title = "";
                excelPackage.Workbook.Properties.Comments = "";

                //Create the WorkSheet
                var ws_Xuat = excelPackage.Workbook.Worksheets[2];
                // Worksheets are picked by their position in the template, so reordering the
                // template's sheets changes where the data lands.
                var ws_Bosung = excelPackage.Workbook.Worksheets[3];

                //Add some items...
                ws_Xuat.Cells[5, 1].LoadFromCollection(l_HANGTHUONG_ZALNONEX_NHAP, false);
                // LoadFromCollection writes one row per item, with each public property becoming
                // one column. With the header flag false, the data starts directly at row 5 below
                // the template's own headings.
                ws_Bosung.Cells[5, 1].LoadFromCollection(l_HANGTHUONG_ZALNONEX_XUAT, false);
                // With the header flag true, a header row of property names is written at row 4,
                // column 24 (X). The supplementary rows then start at X5, to the right of the W
                // column used by the XUAT block.
                ws_Bosung.Cells[4, 24].LoadFromCollection(l_HANGTHUONG_ZALNONEX_XUAT_BOSUNG, true);


                // Formulas and formats are applied only when there are NHAP rows. An empty list
                // leaves the sheet's data area as it is in the template.
                if (l_HANGTHUONG_ZALNONEX_NHAP.Count != 0)
                {
                    // nhập 
                    ws_Xuat.Cells["M5"].Formula = "H5*I5*J5*F5/1000000";
                    ws_Xuat.Cells["N5"].Formula = "G5*F5";
                    // O5 takes N5 per thousand at 70000 each. For example, N5=5000 gives
                    // 5000/1000*70000 = 350000.
                    ws_Xuat.Cells["O5"].Formula = "N5/1000*70000";
                    // The rate is 20% when A5's date appears exactly once in 'Inventory
                    // management'!G3:H10 or falls on a Sunday (WEEKDAY type 1 returns 1 for
                    // Sunday). Otherwise SUMPRODUCT adds the I-values whose U..V time window
                    // contains B5, and the result is multiplied by O5. The U3:U6 and V3:V6 rows
                    // are paired with I4:I7, which is one row lower.
                    ws_Xuat.Cells["P5"].Formula = "IF(OR(COUNTIF('Inventory management'!$G$3:$H$10,A5)=1,WEEKDAY(A5,1)=1),20%,SUMPRODUCT(('Inventory management'!$U$3:$U$6<=B5)*('Inventory management'!$V$3:$V$6>=B5)*('Inventory management'!$I$4:$I$7)))*O5";

                    // Each cell is evaluated after the cells it reads, so O5 uses N5's computed
                    // value and P5 uses O5's. Only row 5 gets formulas and cached results.
                    ws_Xuat.Cells["M5"].Calculate();
                    ws_Xuat.Cells["N5"].Calculate();
                    ws_Xuat.Cells["O5"].Calculate();
                    ws_Xuat.Cells["P5"].Calculate();

                    // Data occupies rows 5 to Count+4. For example, 3 NHAP rows give the range
                    // A5:A7. Column A is formatted as a date and column B as a time of day.
                    ws_Xuat.Cells["A5:A" + (l_HANGTHUONG_ZALNONEX_NHAP.Count + 4).ToString()].Style.Numberformat.Format = "MM/dd/yyyy";
                    ws_Xuat.Cells["B5:B" + (l_HANGTHUONG_ZALNONEX_NHAP.Count + 4).ToString()].Style.Numberformat.Format = "HH:mm";
                    ws_Xuat.Cells["M5:M" + (l_HANGTHUONG_ZALNONEX_NHAP.Count + 4).ToString()].Style.Numberformat.Format = "#,##0.0";
                    ws_Xuat.Cells["N5:N" + (l_HANGTHUONG_ZALNONEX_NHAP.Count + 4).ToString()].Style.Numberformat.Format = "#,##0";
                    ws_Xuat.Cells["O5:O" + (l_HANGTHUONG_ZALNONEX_NHAP.Count + 4).ToString()].Style.Numberformat.Format = "#,##0";
                    // This is Excel's accounting format. Negative values appear in parentheses,
                    // and zero appears as a dash.
                    ws_Xuat.Cells["P5:P" + (l_HANGTHUONG_ZALNONEX_NHAP.Count + 4).ToString()].Style.Numberformat.Format = "_(* #,##0_);_(* (#,##0);_(* \" - \"??_);_(@_)";
                }

                // The XUAT block follows the same pattern on the second sheet, with formulas from
                // column P to W because the XUAT rows have more columns than NHAP.
                if (l_HANGTHUONG_ZALNONEX_XUAT.Count != 0)
                {
                    // xuat
                    ws_Bosung.Cells["P5"].Formula = "I5*J5*K5*F5/1000000";
                    ws_Bosung.Cells["Q5"].Formula = "G5*F5";
                    // The handling charge depends on H5. "Phy" charges 14500 per unit and anything
                    // else charges 3000, so F5=2 gives 29000 or 6000.
                    ws_Bosung.Cells["R5"].Formula = "IF(H5=\"Phy\",F5*14500,F5*3000)";
                    // The S to V charges apply only when L5 is "X" and are otherwise 0. W5 then
                    // applies the rate to S5.
                    ws_Bosung.Cells["S5"].Formula = "IF(L5=\"X\",F5*4000,0)";
                    ws_Bosung.Cells["T5"].Formula = "IF(L5=\"X\",F5*500*4,0)";
                    // Worked example: with L5="X", F5=2 and M5=3, U5 = (2+3)*1500 = 7500.
                    ws_Bosung.Cells["U5"].Formula = "IF(L5=\"X\",(F5+M5)*1500,0)";
                    ws_Bosung.Cells["V5"].Formula = "IF(L5=\"X\",M5*25000,0)";
                    // This is the same rate lookup used on the NHAP sheet, but here it multiplies
                    // S5 instead of a column O value.
                    ws_Bosung.Cells["W5"].Formula = "IF(OR(COUNTIF('Inventory management'!$G$3:$H$10,A5)=1,WEEKDAY(A5,1)=1),20%,SUMPRODUCT(('Inventory management'!$U$3:$U$6<=B5)*('Inventory management'!$V$3:$V$6>=B5)*('Inventory management'!$I$4:$I$7)))*S5";

                    // The calculation order follows the formula dependencies: S5 is computed
                    // before W5, which reads it.
                    ws_Bosung.Cells["P5"].Calculate();
                    ws_Bosung.Cells["Q5"].Calculate();
                    ws_Bosung.Cells["R5"].Calculate();
                    ws_Bosung.Cells["S5"].Calculate();
                    ws_Bosung.Cells["T5"].Calculate();
                    ws_Bosung.Cells["U5"].Calculate();
                    ws_Bosung.Cells["V5"].Calculate();
                    ws_Bosung.Cells["W5"].Calculate();

                    ws_Bosung.Cells["A5:A" + (l_HANGTHUONG_ZALNONEX_XUAT.Count + 4).ToString()].Style.Numberformat.Format = "MM/dd/yyyy";
                    ws_Bosung.Cells["B5:B" + (l_HANGTHUONG_ZALNONEX_XUAT.Count + 4).ToString()].Style.Numberformat.Format = "HH:mm";
                    ws_Bosung.Cells["P5:P" + (l_HANGTHUONG_ZALNONEX_XUAT.Count + 4).ToString()].Style.Numberformat.Format = "#,##0.0";
                    ws_Bosung.Cells["Q5:Q" + (l_HANGTHUONG_ZALNONEX_XUAT.Count + 4).ToString()].Style.Numberformat.Format = "#,##0";
                    ws_Bosung.Cells["R5:R" + (l_HANGTHUONG_ZALNONEX_XUAT.Count + 4).ToString()].Style.Numberformat.Format = "#,##0";
                    // The accounting format covers the whole S to W charge block in one range.
                    ws_Bosung.Cells["S5:W" + (l_HANGTHUONG_ZALNONEX_XUAT.Count + 4).ToString()].Style.Numberformat.Format = "_(* #,##0_);_(* (#,##0);_(* \" - \"??_);_(@_)";
                }

                // The border range ends at row Count+4, or at row 5 when the list is empty. An
                // empty report therefore still has one bordered, centered row under the headings.
                using (ExcelRange Rng = ws_Xuat.Cells["A5:P" + ((l_HANGTHUONG_ZALNONEX_NHAP.Count != 0) ? (l_HANGTHUONG_ZALNONEX_NHAP.Count + 4).ToString(): "5")])
                {
                    Rng.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                    Rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    Rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    Rng.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                    Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    Rng.Style.VerticalAlignment = ExcelVerticalAlignment.Center;

                }

                // This is the same border and centering as the NHAP sheet, extended through column
                // W to cover the charge columns.
                using (ExcelRange Rng = ws_Bosung.Cells["A5:W" + ((l_HANGTHUONG_ZALNONEX_XUAT.Count != 0) ? (l_HANGTHUONG_ZALNONEX_XUAT.Count + 4).ToString() : "5")])
                {
                    Rng.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                    Rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    Rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    Rng.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                    Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    Rng.Style.VerticalAlignment = ExcelVerticalAlignment.Center;

                }

                // Save writes the modified workbook into the package's stream. That stream is
                // returned, and the caller sends it on and disposes it.
                excelPackage.Save();
                return excelPackage.Stream;
            }
        }

        /** HẢNG THƯỜNG FENRATIA **/
        public static void Save_HANGTHUONG_FENRATIA_BaoCaoExcelToFTP(String filename,
            List<HANGTHUONG_FENRATIA_NHAP> l_HANGTHUONG_FENRATIA_NHAP,
            List<HANGTHUONG_FENRATIA_XUAT> l_HANGTHUONG_FENRATIA_XUAT,
            List<HANGTHUONG_FENRATIA_XUAT_BOSUNG> l_HANGTHUONG_FENRATIA_XUAT_BOSUNG)
        {
            // This follows the same steps as the ZALNONEX upload: the workbook is built fully in
            // memory first, then sent as one FTP upload.
            using (Stream OutputStream = Create_HANGTHUONG_FENRATIA_BaoCaoExcelFile(l_HANGTHUONG_FENRATIA_NHAP, l_HANGTHUONG_FENRATIA_XUAT, l_HANGTHUONG_FENRATIA_XUAT_BOSUNG))
            {
                // As in the other upload methods, the builder's stream must be a MemoryStream
                // because its bytes are read with ToArray.
                var ms = OutputStream as MemoryStream;

                try
                {
                    // Create FtpWebRequest object 
                    FtpWebRequest FTPRequest = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    // The file goes to BAOCAO/<filename>.xlsx under the ftp base and replaces the
                    // FENRATIA report of that name.
                    FTPRequest.Method = WebRequestMethods.Ftp.UploadFile;

                    // Enter FTP Server credentials 
                    FTPRequest.Credentials = new NetworkCredential(user, pass);

                    // Set the content length in the request header 
                    FTPRequest.ContentLength = OutputStream.Length;

                    // Set miscellaneous request parameters 
                    FTPRequest.UsePassive = true;
                    // Binary mode keeps the zipped workbook bytes unchanged in transit.
                    FTPRequest.UseBinary = true;
                    FTPRequest.ServicePoint.ConnectionLimit = (int)OutputStream.Length;
                    FTPRequest.EnableSsl = false;

                    // Get File Data
                    using (Stream requestStream = FTPRequest.GetRequestStream())
                    {
                        // ToArray takes the full saved content no matter where the stream position
                        // was left after Save.
                        byte[] contents = ms.ToArray();

                        requestStream.Write(contents, 0, contents.Length);
                        requestStream.Close();
                    }

                    // Get FTP Server's Response
                    FtpWebResponse response = (FtpWebResponse)FTPRequest.GetResponse();

                    // Reaching this line means the server accepted the upload. A rejected upload
                    // throws a WebException from GetResponse, which is handled below.
                    response.Close();
                }
                catch (WebException ex)
                {
                    // The original WebException is kept as the inner exception, so the FTP status
                    // code and stack trace are still available to the caller.
                    throw new Exception((ex.Response as FtpWebResponse) != null ? (ex.Response as FtpWebResponse).StatusDescription : ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Returns the filled FENRATIA workbook stream. NHAP rows go to the worksheet at position
        /// 2, and XUAT plus XUAT_BOSUNG rows go to position 3. Unlike ZALNONEX, it takes no date
        /// range.
        /// </summary>
        private static Stream Create_HANGTHUONG_FENRATIA_BaoCaoExcelFile(List<HANGTHUONG_FENRATIA_NHAP> l_HANGTHUONG_FENRATIA_NHAP,
            List<HANGTHUONG_FENRATIA_XUAT> l_HANGTHUONG_FENRATIA_XUAT,
            List<HANGTHUONG_FENRATIA_XUAT_BOSUNG> l_HANGTHUONG_FENRATIA_XUAT_BOSUNG)
        {
            WebClient ftpClient = new WebClient();
            String link = "";
            byte[] bytes = null;
            String fileStore = "BAOCAO/TEMP";

            // The template is fetched with credentials from the FTPUsername and FTPPassword app
            // settings.
            ftpClient.Credentials = new System.Net.NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            link = ftp + fileStore + "/" + excel_temp;
            try
            {
                // The template is taken from BAOCAO/TEMP/ + excel_temp, the same path the ZALNONEX
                // builder uses.
                bytes = ftpClient.DownloadData(link);
            }
            catch (WebException ex)
            {
                throw;
            }

            // Every call works on its own in-memory copy of the template, so concurrent reports do
            // not share workbook state.
            using (ExcelPackage excelPackage = new ExcelPackage(new MemoryStream(bytes)))
            {
                //Set some properties of the Excel document
                excelPackage.Workbook.Properties.Author = "ReportAuthor";
                excelPackage.Workbook.Properties.Title = "";
                excelPackage.Workbook.Properties.Comments = "";

                //Create the WorkSheet
                var ws_NHAP = excelPackage.Workbook.Worksheets[2];
                var ws_Xuat = excelPackage.Workbook.Worksheets[3];

                //Add some items...
                ws_NHAP.Cells[5, 1].LoadFromCollection(l_HANGTHUONG_FENRATIA_NHAP, false);
                ws_Xuat.Cells[5, 1].LoadFromCollection(l_HANGTHUONG_FENRATIA_XUAT, false);
                // A header row of property names goes in row 4, column 23 (W), and the
                // supplementary data starts at W5. That is one column left of ZALNONEX because
                // this XUAT block ends at V.
                ws_Xuat.Cells[4, 23].LoadFromCollection(l_HANGTHUONG_FENRATIA_XUAT_BOSUNG, true);

                // The NHAP formulas and formats match the ZALNONEX NHAP sheet cell for cell.
                if (l_HANGTHUONG_FENRATIA_NHAP.Count != 0)
                {
                    // nhập 
                    ws_NHAP.Cells["M5"].Formula = "H5*I5*J5*F5/1000000";
                    ws_NHAP.Cells["N5"].Formula = "G5*F5";
                    ws_NHAP.Cells["O5"].Formula = "N5/1000*70000";
                    // The date/time rate lookup is the same as in the ZALNONEX sheets. Here it
                    // multiplies O5.
                    ws_NHAP.Cells["P5"].Formula = "IF(OR(COUNTIF('Inventory management'!$G$3:$H$10,A5)=1,WEEKDAY(A5,1)=1),20%,SUMPRODUCT(('Inventory management'!$U$3:$U$6<=B5)*('Inventory management'!$V$3:$V$6>=B5)*('Inventory management'!$I$4:$I$7)))*O5";

                    ws_NHAP.Cells["M5"].Calculate();
                    ws_NHAP.Cells["N5"].Calculate();
                    ws_NHAP.Cells["O5"].Calculate();
                    ws_NHAP.Cells["P5"].Calculate();

                    ws_NHAP.Cells["A5:A" + (l_HANGTHUONG_FENRATIA_NHAP.Count + 4).ToString()].Style.Numberformat.Format = "MM/dd/yyyy";
                    ws_NHAP.Cells["B5:B" + (l_HANGTHUONG_FENRATIA_NHAP.Count + 4).ToString()].Style.Numberformat.Format = "HH:mm";
                    ws_NHAP.Cells["M5:M" + (l_HANGTHUONG_FENRATIA_NHAP.Count + 4).ToString()].Style.Numberformat.Format = "#,##0.0";
                    ws_NHAP.Cells["N5:N" + (l_HANGTHUONG_FENRATIA_NHAP.Count + 4).ToString()].Style.Numberformat.Format = "#,##0";
                    ws_NHAP.Cells["O5:O" + (l_HANGTHUONG_FENRATIA_NHAP.Count + 4).ToString()].Style.Numberformat.Format = "#,##0";
                    ws_NHAP.Cells["P5:P" + (l_HANGTHUONG_FENRATIA_NHAP.Count + 4).ToString()].Style.Numberformat.Format = "_(* #,##0_);_(* (#,##0);_(* \" - \"??_);_(@_)";
                }

                // The FENRATIA XUAT formulas start one column earlier than ZALNONEX's (O instead
                // of P), and the flag column is K instead of L.
                if (l_HANGTHUONG_FENRATIA_XUAT.Count != 0)
                {
                    // xuat
                    ws_Xuat.Cells["O5"].Formula = "H5*I5*J5*F5/1000000";
                    ws_Xuat.Cells["P5"].Formula = "G5*F5";
                    // The handling charge here is a flat 3000 per unit with no "Phy" case. For
                    // example, F5=2 gives 6000.
                    ws_Xuat.Cells["Q5"].Formula = "F5*3000";
                    ws_Xuat.Cells["R5"].Formula = "IF(K5=\"X\",F5*4000,0)";
                    ws_Xuat.Cells["S5"].Formula = "IF(K5=\"X\",F5*500*4,0)";
                    // With K5="X", F5=2 and L5=3, T5 = (2+3)*1500 = 7500. Without the flag, R5 to
                    // U5 are all 0.
                    ws_Xuat.Cells["T5"].Formula = "IF(K5=\"X\",(F5+L5)*1500,0)";
                    ws_Xuat.Cells["U5"].Formula = "IF(K5=\"X\",L5*25000,0)";
                    // The rate applies to R5, the first flagged charge, in the same way that
                    // ZALNONEX's W5 uses S5.
                    ws_Xuat.Cells["V5"].Formula = "IF(OR(COUNTIF('Inventory management'!$G$3:$H$10,A5)=1,WEEKDAY(A5,1)=1),20%,SUMPRODUCT(('Inventory management'!$U$3:$U$6<=B5)*('Inventory management'!$V$3:$V$6>=B5)*('Inventory management'!$I$4:$I$7)))*R5";

                    // The calculation runs in dependency order so that V5 reads an already
                    // computed R5.
                    ws_Xuat.Cells["O5"].Calculate();
                    ws_Xuat.Cells["P5"].Calculate();
                    ws_Xuat.Cells["Q5"].Calculate();
                    ws_Xuat.Cells["R5"].Calculate();
                    ws_Xuat.Cells["S5"].Calculate();
                    ws_Xuat.Cells["T5"].Calculate();
                    ws_Xuat.Cells["U5"].Calculate();
                    ws_Xuat.Cells["V5"].Calculate();

                    ws_Xuat.Cells["A5:A" + (l_HANGTHUONG_FENRATIA_XUAT.Count + 4).ToString()].Style.Numberformat.Format = "MM/dd/yyyy";
                    ws_Xuat.Cells["B5:B" + (l_HANGTHUONG_FENRATIA_XUAT.Count + 4).ToString()].Style.Numberformat.Format = "HH:mm";
                    ws_Xuat.Cells["O5:P" + (l_HANGTHUONG_FENRATIA_XUAT.Count + 4).ToString()].Style.Numberformat.Format = "#,##0.0";
                    ws_Xuat.Cells["P5:Q" + (l_HANGTHUONG_FENRATIA_XUAT.Count + 4).ToString()].Style.Numberformat.Format = "#,##0";
                    ws_Xuat.Cells["Q5:R" + (l_HANGTHUONG_FENRATIA_XUAT.Count + 4).ToString()].Style.Numberformat.Format = "#,##0";
                    // The accounting format covers R to V, so zero charges appear as dashes.
                    ws_Xuat.Cells["R5:V" + (l_HANGTHUONG_FENRATIA_XUAT.Count + 4).ToString()].Style.Numberformat.Format = "_(* #,##0_);_(* (#,##0);_(* \" - \"??_);_(@_)";
                }

                // Borders on the NHAP sheet reach row Count+4, or only row 5 when there are no
                // NHAP rows.
                using (ExcelRange Rng = ws_NHAP.Cells["A5:P" + ((l_HANGTHUONG_FENRATIA_NHAP.Count != 0) ? (l_HANGTHUONG_FENRATIA_NHAP.Count + 4).ToString(): "5")])
                {
                    Rng.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                    Rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    Rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    Rng.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                    Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    Rng.Style.VerticalAlignment = ExcelVerticalAlignment.Center;

                }

                // The XUAT sheet is bordered through column V, the last formula column in this
                // layout.
                using (ExcelRange Rng = ws_Xuat.Cells["A5:V" + ((l_HANGTHUONG_FENRATIA_XUAT.Count != 0) ? (l_HANGTHUONG_FENRATIA_XUAT.Count + 4).ToString(): "5")])
                {
                    Rng.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                    Rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    Rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    Rng.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                    Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    Rng.Style.VerticalAlignment = ExcelVerticalAlignment.Center;

                }
                // The saved package stream is returned to the upload method, which then owns and
                // disposes it.
                excelPackage.Save();
                return excelPackage.Stream;
            }
        }

        /** HẢNG THƯỜNG LANVAFEN **/
        public static void Save_HANGTHUONG_LANVAFEN_BaoCaoExcelToFTP(String filename,
            List<HANGTHUONG_LANVAFEN_NHAP> l_HANGTHUONG_LANVAFEN_NHAP,
            List<HANGTHUONG_LANVAFEN_XUAT> l_HANGTHUONG_LANVAFEN_XUAT)
        {
            // The LANVAFEN workbook builder is called here. This is the only place its
            // row-to-sheet layout is decided.
            using (Stream OutputStream = Create_HANGTHUONG_LANVAFEN_BaoCaoExcelFile(l_HANGTHUONG_LANVAFEN_NHAP, l_HANGTHUONG_LANVAFEN_XUAT))
            {
                // The upload reads the builder's output through this MemoryStream cast and sends
                // it with ToArray.
                var ms = OutputStream as MemoryStream;

                // WebExceptions raised during the upload are turned into plain exceptions below.
                // Others pass through unchanged.
                try
                {
                    // Create FtpWebRequest object 
                    FtpWebRequest FTPRequest = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    // The LANVAFEN report is written to BAOCAO/<filename>.xlsx and replaces any
                    // file of that name.
                    FTPRequest.Method = WebRequestMethods.Ftp.UploadFile;

                    // Enter FTP Server credentials 
                    FTPRequest.Credentials = new NetworkCredential(user, pass);

                    // Set the content length in the request header 
                    FTPRequest.ContentLength = OutputStream.Length;

                    // Set miscellaneous request parameters 
                    FTPRequest.UsePassive = true;
                    // A binary transfer is needed so the .xlsx zip content arrives unaltered.
                    FTPRequest.UseBinary = true;
                    FTPRequest.ServicePoint.ConnectionLimit = (int)OutputStream.Length;
                    FTPRequest.EnableSsl = false;

                    // Get File Data
                    using (Stream requestStream = FTPRequest.GetRequestStream())
                    {
                        // The entire saved workbook is copied out regardless of the stream
                        // position.
                        byte[] contents = ms.ToArray();

                        requestStream.Write(contents, 0, contents.Length);
                        requestStream.Close();
                    }

                    // Get FTP Server's Response
                    FtpWebResponse response = (FtpWebResponse)FTPRequest.GetResponse();

                    // Closing the response finishes the request after the server's final reply.
                    response.Close();
                }
                catch (WebException ex)
                {
                    // The message is the FTP server's status text when a response exists,
                    // otherwise the transport error's message. The WebException is kept as the
                    // inner exception.
                    throw new Exception((ex.Response as FtpWebResponse) != null ? (ex.Response as FtpWebResponse).StatusDescription : ex.Message, ex);
                }
            }
        }
    }
}

/*
 * Builds an Excel report from two lists by filling a workbook template that is downloaded over
 * FTP. The URL is the ftp value followed by a fixed path, and the login comes from the FTPUsername
 * and FTPPassword app settings. The first sheet gets one row of values and per-row formulas for
 * each import item, then Total, VAT and grand-total rows and a signature block. The third sheet
 * copies those rows through formulas that read a sheet named IMP and repeats the totals block. The
 * second sheet is loaded from the second list, given lookup formulas into a sheet named BK, and
 * closed with a yellow totals row. The row counters currentRow and rowIndex are reused across the
 * sections, so each section has to run in the order written.
 */
using DevExpress.Web;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Net;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Http;


using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace IXROLIX.ThanhToan
{
    public partial class BaoCao : System.Web.UI.Page
    {

        private static Stream Create_AirCNCITMBaoCaoExcelFile(List<AIR_CNCITM_IMP> cre_AIR_CNCITM_IMPs, List<AIR_CNCITM_AIRMOBILE> cre_AIR_CNCITM_AIRMOBILEs)
        {
            // The client is used only to fetch the template bytes. The template holds the fixed
            // headers and the lookup cells that the formulas read, such as $AD$3, $AD$4,
            // $AS$12:$AX$13 and $BB$2:$BE$13; the code never writes those cells.
            WebClient request = new WebClient();
            string url = "";
            byte[] fileData = null;

            string path = "BAOCAO/TEMP";
            request.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            // The template file name is fixed, and one template serves all three sheets.
            url = ftp + path + "/HCS_IXROLIX_APLITM_TEMP.xlsx";
            try
            {

                // DownloadData fetches the whole file into memory, and a network or login failure
                // raises a WebException.
                fileData = request.DownloadData(url);
            }
            catch (WebException)
            {
                // The exception is rethrown unchanged, so the caller gets the original failure and
                // no workbook is built; fileData is therefore always set when the next step runs.
                throw;
            }

            // The package is opened over an in-memory copy of the downloaded bytes, so the file on
            // the server is never changed.
            using (ExcelPackage package = new ExcelPackage(new MemoryStream(fileData)))
            {

                package.Workbook.Properties.Author = "REPORT AUTHOR";
                package.Workbook.Properties.Title = "";
                package.Workbook.Properties.Comments = "";

                // Worksheets are taken by position, 1 to 3, so the order of sheets in the template
                // decides which sheet receives which data.
                ExcelWorksheet sheet = package.Workbook.Worksheets[1];
                ExcelWorksheet sheet2 = package.Workbook.Worksheets[2];
                ExcelWorksheet sheet3 = package.Workbook.Worksheets[3];

                // Writes one row per item starting at A4 with no header row, one column per member
                // of the item type in that type's order; the second-sheet loop further down adds
                // formulas beside these values.
                sheet2.Cells["A4"].LoadFromCollection(cre_AIR_CNCITM_AIRMOBILEs, false);

                // Last data row on the first and third sheets, since data starts at row 16. For
                // example, 3 shipments fill rows 16 to 18, giving "18"; none give "16", left blank.
                string lastRow_sheet = (System.Math.Max(cre_AIR_CNCITM_IMPs.Count, 1) + 15).ToString();
                // Last data row on the second sheet, since its data starts at row 4. For example,
                // 5 rows fill rows 4 to 8, giving "8"; none give "4", left blank.
                string lastRow_sheet2 = (System.Math.Max(cre_AIR_CNCITM_AIRMOBILEs.Count, 1) + 3).ToString();
                // Data rows on the first and third sheets start at row 16; the rows above it come
                // from the template.
                int currentRow = 16;
                string rowIndex = currentRow.ToString();

                // Bilingual signature labels, shared by the signature blocks of the first and
                // third sheets.
                string nguoimuahang = "Người mua hàng/ Customer";
                string nguoibanhang = "Người bán hàng/ Seller";
                string tonggiamdoc = "Thủ trưởng đơn vị/ Director";
                string ngaythang = "Bắc Ninh, ngày    tháng    năm 2019";
                string nguoiky = "Lê Minh Hoa";
                foreach (AIR_CNCITM_IMP item in cre_AIR_CNCITM_IMPs)
                {
                    // After the loop, rowIndex keeps the last data row written, and the totals ranges
                    // below end there. With an empty shipment list it stays "16", the blank row.
                    rowIndex = currentRow.ToString();
                    sheet.Cells["A" + rowIndex].Value = item.No;
                    sheet.Cells["B" + rowIndex].Value = item.MAWB;
                    sheet.Cells["C" + rowIndex].Value = item.HAWB;
                    sheet.Cells["D" + rowIndex].Value = item.SoToKhai;
                    sheet.Cells["E" + rowIndex].Value = item.DVTraHangCode;
                    sheet.Cells["F" + rowIndex].Value = item.ChuyenBayTT;
                    sheet.Cells["G" + rowIndex].Value = item.NgayBayTT;
                    sheet.Cells["H" + rowIndex].Value = item.GioBayTT;
                    sheet.Cells["I" + rowIndex].Value = item.NgayXuat;
                    sheet.Cells["J" + rowIndex].Value = item.GioXuat;
                    sheet.Cells["K" + rowIndex].Value = item.SoKienThuc;
                    sheet.Cells["L" + rowIndex].Value = item.SoCanThuc;
                    sheet.Cells["M" + rowIndex].Value = item.Code;
                    sheet.Cells["N" + rowIndex].Value = item.MaGiaoHang;
                    sheet.Cells["O" + rowIndex].Value = item.TachBill;
                    sheet.Cells["P" + rowIndex].Value = item.MaKho;
                    sheet.Cells["Q" + rowIndex].Value = item.StorageDayBefore;
                    sheet.Cells["R" + rowIndex].Value = item.MaPhieuGiaoHang;
                    sheet.Cells["S" + rowIndex].Value = item.TaiTrong;
                    sheet.Cells["T" + rowIndex].Value = item.GhiChu;
                    sheet.Cells["AH" + rowIndex].Value = item.NguoiNhanTrenMAWB;

                    // Picks the rate in $AD$4 when code column M is EXP1 or EXP2, and the rate in
                    // $AD$3 otherwise.
                    sheet.Cells["U" + rowIndex].Formula = "IF(OR(M" + rowIndex + "=\"EXP1\",M" + rowIndex + "=\"EXP2\"),$AD$4,$AD$3)";
                    // COUNTIF over the rows from 16 down to the current row counts how often this
                    // Q value has appeared so far. Only its first appearance gets the HLOOKUP
                    // value from row 2 of $AS$12:$AX$13, and later repeats get 0. For example, if
                    // rows 16 and 17 both hold 5 in Q, row 16 looks up the charge and row 17 gets
                    // 0.
                    sheet.Cells["V" + rowIndex].Formula = "IF(COUNTIF($Q$16:Q" + rowIndex + ",Q" + rowIndex + ")=1,HLOOKUP(Q" + rowIndex + ",$AS$12:$AX$13,2,0),0)";
                    sheet.Cells["W" + rowIndex].Value = item.Facility;
                    sheet.Cells["X" + rowIndex].Value = item.SplitHAWB;
                    sheet.Cells["Y" + rowIndex].Value = item.StorageCharge;
                    sheet.Cells["AF" + rowIndex].Value = item.NCTS_Fee;
                    sheet.Cells["AG" + rowIndex].Value = item.GhiChu;
                    sheet.Cells["AH" + rowIndex].Value = item.CM;

                    sheet.Cells["Z" + rowIndex].Value = "0";
                    // Row total of columns T through Y of the same row.
                    sheet.Cells["AA" + rowIndex].Formula = "SUM(T" + rowIndex + ":Y" + rowIndex + ")";
                    // Export date plus time minus flight date plus time gives the elapsed time as
                    // a day fraction, which is shown later with the "d hh:mm" format.
                    sheet.Cells["AB" + rowIndex].Formula = "I" + rowIndex + "+ J" + rowIndex + "-G" + rowIndex + "-H" + rowIndex;
                    // A Sunday or Saturday (WEEKDAY type 1 gives 1 and 7), or a date listed in
                    // $BB$10:$BD$13, gives 30%. Any other day gets the $BE value from the row of
                    // $BC$2:$BD$5 whose bounds strictly enclose the time in J. A time exactly
                    // equal to a bound matches neither side of that row.
                    sheet.Cells["AC" + rowIndex].Formula = "IF(OR(WEEKDAY(I" + rowIndex + ",1)=1,WEEKDAY(I" + rowIndex + ",1)=7,COUNTIF($BB$10:$BD$13,I" + rowIndex + ")=1),30%,SUMPRODUCT(($BC$2:$BC$5<J" + rowIndex + ")*($BD$2:$BD$5>J" + rowIndex + ")*($BE$2:$BE$5)))";
                    sheet.Row(currentRow).Height = 20;


                    // Each third-sheet cell is a formula reading the same row on the IMP sheet.
                    // The IMP columns it reads (A, B, C, G, H, I, J, K, S, T) are among those the
                    // loop fills above, so the third sheet follows any later edits to those cells.
                    sheet3.Cells["A" + rowIndex].Formula = "IMP!A" + rowIndex;
                    sheet3.Cells["B" + rowIndex].Formula = "IMP!B" + rowIndex;
                    sheet3.Cells["C" + rowIndex].Formula = "IMP!C" + rowIndex;
                    sheet3.Cells["D" + rowIndex].Formula = "IMP!G" + rowIndex;
                    sheet3.Cells["E" + rowIndex].Formula = "IMP!H" + rowIndex;
                    sheet3.Cells["F" + rowIndex].Formula = "IMP!I" + rowIndex;
                    sheet3.Cells["G" + rowIndex].Formula = "IMP!J" + rowIndex;
                    sheet3.Cells["H" + rowIndex].Formula = "IMP!K" + rowIndex;
                    sheet3.Cells["I" + rowIndex].Formula = "IMP!S" + rowIndex;
                    sheet3.Cells["J" + rowIndex].Formula = "IMP!T" + rowIndex;
                    sheet3.Cells["K" + rowIndex].Formula = "IMP!T" + rowIndex;
                    // The sheet prefix applies to the whole range, so this adds IMP columns U, V
                    // and W of this row.
                    sheet3.Cells["L" + rowIndex].Formula = "SUM(IMP!U" + rowIndex + ":W" + rowIndex + ")";
                    sheet3.Cells["M" + rowIndex].Formula = "SUM(I" + rowIndex + ":L" + rowIndex + ")";

                    // After the loop, currentRow is one past the last data row; for example, 3
                    // items leave it at 19.
                    currentRow += 1;
                }
                // With no items the loop leaves currentRow at 16. Raising it to 17 keeps the blank
                // row 16 above the Total row, and the totals block then sits at rows 17 to 19.
                currentRow = System.Math.Max(currentRow, 17);

                // Fixed heights for the Total, VAT and grand-total rows, which match the height
                // set on each data row.
                sheet.Row(currentRow).Height = 20;
                sheet.Row(currentRow + 1).Height = 20;
                sheet.Row(currentRow + 2).Height = 20;
                // Formats for the No, date and time columns cover only the data rows, from 16 to
                // lastRow_sheet.
                sheet.Cells["A16:A" + lastRow_sheet].Style.Numberformat.Format = "0";
                sheet.Cells["G16:G" + lastRow_sheet].Style.Numberformat.Format = "dd/MM/yyyy";
                sheet.Cells["H16:H" + lastRow_sheet].Style.Numberformat.Format = "hh:mm";
                sheet.Cells["I16:I" + lastRow_sheet].Style.Numberformat.Format = "dd/MM/yyyy";
                sheet.Cells["J16:J" + lastRow_sheet].Style.Numberformat.Format = "hh:mm";
                // These ranges end at currentRow, so they also format the Total row.
                sheet.Cells["K16:K" + currentRow.ToString()].Style.Numberformat.Format = "0";
                // Accounting format with one decimal, which shows zero as a dash.
                sheet.Cells["L16:L" + currentRow.ToString()].Style.Numberformat.Format = "_(* #,##0.0_);_(* (#,##0.0);_(* \"-\"??_);_(@_)";
                sheet.Cells["P16:R" + currentRow.ToString()].Style.Numberformat.Format = "0";
                sheet.Cells["AB16:AB" + lastRow_sheet].Style.Numberformat.Format = "d hh:mm";
                sheet.Cells["AC16:AC" + lastRow_sheet].Style.Numberformat.Format = "0%";

                // Columns B to D are merged on each of the three summary rows so the bilingual
                // labels fit.
                sheet.Cells["B" + currentRow.ToString() + ":D" + currentRow.ToString()].Merge = true;
                sheet.Cells["B" + (currentRow + 1).ToString() + ":D" + (currentRow + 1).ToString()].Merge = true;
                sheet.Cells["B" + (currentRow + 2).ToString() + ":D" + (currentRow + 2).ToString()].Merge = true;

                sheet.Cells["B" + currentRow.ToString()].Value = "Cộng/ Total:";
                sheet.Cells["B" + (currentRow + 1).ToString()].Value = "Thuế GTGT/ VAT Tax:";
                // The 10% rate in E is a text label only; the VAT formulas below use their own 10%
                // literal.
                sheet.Cells["E" + (currentRow + 1).ToString()].Value = "10%";
                sheet.Cells["B" + (currentRow + 2).ToString()].Value = "Tổng cộng/ Total amount:";
                // Totals end at rowIndex, the last data row. For example, 3 items give
                // SUM(U16:U18) in row 19, and an empty list gives SUM(U16:U16) in row 17 over the
                // blank row.
                sheet.Cells["U" + currentRow.ToString()].Formula = "SUM(U16:U" + rowIndex + ")";
                sheet.Cells["V" + currentRow.ToString()].Formula = "SUM(V16:V" + rowIndex + ")";
                sheet.Cells["W" + currentRow.ToString()].Formula = "SUM(W16:W" + rowIndex + ")";
                sheet.Cells["X" + currentRow.ToString()].Formula = "SUM(X16:X" + rowIndex + ")";
                sheet.Cells["Y" + currentRow.ToString()].Formula = "SUM(Y16:Y" + rowIndex + ")";
                sheet.Cells["Z" + currentRow.ToString()].Formula = "SUM(Z16:Z" + rowIndex + ")";
                sheet.Cells["AA" + currentRow.ToString()].Formula = "SUM(AA16:AA" + rowIndex + ")";
                // The VAT row holds 10% of the Total row in each money column.
                sheet.Cells["U" + (currentRow + 1).ToString()].Formula = "U" + currentRow.ToString() + "*10%";
                sheet.Cells["V" + (currentRow + 1).ToString()].Formula = "V" + currentRow.ToString() + "*10%";
                sheet.Cells["W" + (currentRow + 1).ToString()].Formula = "W" + currentRow.ToString() + "*10%";
                sheet.Cells["X" + (currentRow + 1).ToString()].Formula = "X" + currentRow.ToString() + "*10%";
                sheet.Cells["Y" + (currentRow + 1).ToString()].Formula = "Y" + currentRow.ToString() + "*10%";
                sheet.Cells["Z" + (currentRow + 1).ToString()].Formula = "Z" + currentRow.ToString() + "*10%";
                sheet.Cells["AA" + (currentRow + 1).ToString()].Formula = "AA" + currentRow.ToString() + "*10%";
                // The grand-total row adds the Total and VAT rows, so it is 110% of the Total row.
                sheet.Cells["U" + (currentRow + 2).ToString()].Formula = "U" + currentRow.ToString() + "+U" + (currentRow + 1).ToString();
                sheet.Cells["V" + (currentRow + 2).ToString()].Formula = "V" + currentRow.ToString() + "+V" + (currentRow + 1).ToString();
                sheet.Cells["W" + (currentRow + 2).ToString()].Formula = "W" + currentRow.ToString() + "+W" + (currentRow + 1).ToString();
                sheet.Cells["X" + (currentRow + 2).ToString()].Formula = "X" + currentRow.ToString() + "+X" + (currentRow + 1).ToString();
                sheet.Cells["Y" + (currentRow + 2).ToString()].Formula = "Y" + currentRow.ToString() + "+Y" + (currentRow + 1).ToString();
                sheet.Cells["Z" + (currentRow + 2).ToString()].Formula = "Z" + currentRow.ToString() + "+Z" + (currentRow + 1).ToString();
                sheet.Cells["AA" + (currentRow + 2).ToString()].Formula = "AA" + currentRow.ToString() + "+AA" + (currentRow + 1).ToString();
                // Bold covers the three total rows and the signature rows down to currentRow + 5.
                sheet.Cells["B" + currentRow.ToString() + ":AA" + (currentRow + 5).ToString()].Style.Font.Bold = true;
                // Whole-number accounting format over the money columns of the data rows and all
                // three summary rows.
                sheet.Cells["U16:AA" + (currentRow + 2).ToString()].Style.Numberformat.Format = "_(* #,##0_);_(* (#,##0);_(* \"-\"??_);_(@_)";

                // The signature block sits from currentRow + 4 to currentRow + 10, leaving row currentRow + 3 blank
                // below the grand total.
                sheet.Row(currentRow + 4).Style.Font.Size = 11;
                // Row currentRow + 4 holds the place-and-date line and row currentRow + 5 the
                // three role titles; rows currentRow + 6 to currentRow + 9 are left empty for
                // signatures.
                sheet.Row(currentRow + 5).Style.Font.Size = 12;
                // Buyer title over B to F, seller title over J to U, and director title over V to
                // Z.
                sheet.Cells["B" + (currentRow + 5).ToString() + ":F" + (currentRow + 5).ToString()].Merge = true;
                sheet.Cells["B" + (currentRow + 5).ToString()].Value = nguoimuahang;
                sheet.Cells["J" + (currentRow + 5).ToString() + ":U" + (currentRow + 5).ToString()].Merge = true;
                sheet.Cells["J" + (currentRow + 5).ToString()].Value = nguoibanhang;
                sheet.Cells["V" + (currentRow + 4).ToString() + ":Z" + (currentRow + 4).ToString()].Merge = true;
                sheet.Cells["V" + (currentRow + 4).ToString()].Value = ngaythang;
                sheet.Cells["V" + (currentRow + 4).ToString()].Style.Font.Italic = true;
                sheet.Cells["V" + (currentRow + 5).ToString() + ":Z" + (currentRow + 5).ToString()].Merge = true;
                sheet.Cells["V" + (currentRow + 5).ToString()].Value = tonggiamdoc;
                // Centering covers the whole signature area, including the name row at currentRow + 10.
                sheet.Cells["B" + (currentRow + 4).ToString() + ":Z" + (currentRow + 10).ToString()].Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                // The signer's name goes under the seller's title, merged across the same columns
                // J to U.
                sheet.Cells["J" + (currentRow + 10).ToString() + ":U" + (currentRow + 10).ToString()].Merge = true;
                sheet.Cells["J" + (currentRow + 10).ToString()].Value = nguoiky;
                sheet.Cells["J" + (currentRow + 10).ToString()].Style.Font.Size = 11;
                sheet.Cells["J" + (currentRow + 10).ToString()].Style.Font.Italic = true;
                
                // Evaluates the first sheet's formulas so the saved file carries computed values
                // for them. Only the first and third sheets are calculated in this method.
                sheet.Calculate();
                
                sheet.Cells["A1:BE" + (currentRow + 10).ToString()].Style.Font.Name = "Time New Roman";
                    
                // Data rows get thin side borders and dotted bottoms, which separates rows lightly
                // inside the table.
                using (var range = sheet.Cells["A16:AA" + lastRow_sheet])
                {
                    range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    range.Style.Border.Bottom.Style = ExcelBorderStyle.Dotted;
                }
                // The three summary rows get a full thin box on every cell.
                sheet.Cells["A" + currentRow.ToString() + ":AA" + (currentRow + 2).ToString()].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                sheet.Cells["A" + currentRow.ToString() + ":AA" + (currentRow + 2).ToString()].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                sheet.Cells["A" + currentRow.ToString() + ":AA" + (currentRow + 2).ToString()].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                sheet.Cells["A" + currentRow.ToString() + ":AA" + (currentRow + 2).ToString()].Style.Border.Right.Style = ExcelBorderStyle.Thin;

                // Vertical centering runs from the first data row down through the role-title row.
                sheet.Cells["A16:AD" + (currentRow + 5).ToString()].Style.VerticalAlignment = ExcelVerticalAlignment.Center;

                //----------------------------------SHEET3------------------//
                sheet3.Cells["A1:M" + (currentRow + 10).ToString()].Style.Font.Name = "Time New Roman";
                // The third-sheet formats mirror the first sheet, shifted to this sheet's columns:
                // A is No, D and E are flight date and time, F and G are piece count and weight.
                sheet3.Cells["A16:A" + lastRow_sheet].Style.Numberformat.Format = "0";
                sheet3.Cells["D16:D" + lastRow_sheet].Style.Numberformat.Format = "dd/MM/yyyy";
                sheet3.Cells["E16:E" + lastRow_sheet].Style.Numberformat.Format = "hh:mm";
                sheet3.Cells["F16:F" + currentRow.ToString()].Style.Numberformat.Format = "0";
                sheet3.Cells["G16:G" + currentRow.ToString()].Style.Numberformat.Format = "_(* #,##0.0_);_(* (#,##0.0);_(* \"-\"??_);_(@_)";

                // Columns B and C are merged on each of the three summary rows; this sheet is
                // narrower than the first.
                sheet3.Cells["B" + currentRow.ToString() + ":C" + currentRow.ToString()].Merge = true;
                sheet3.Cells["B" + (currentRow + 1).ToString() + ":C" + (currentRow + 1).ToString()].Merge = true;
                sheet3.Cells["B" + (currentRow + 2).ToString() + ":C" + (currentRow + 2).ToString()].Merge = true;

                sheet3.Cells["B" + currentRow.ToString()].Value = "Cộng/ Total:";
                sheet3.Cells["B" + (currentRow + 1).ToString()].Value = "Thuế GTGT/ VAT Tax:";
                sheet3.Cells["B" + (currentRow + 2).ToString()].Value = "Tổng cộng/ Total amount:";
                // Totals use the same rowIndex as the first sheet, because the third sheet's rows
                // line up one-to-one with the first sheet's rows.
                sheet3.Cells["I" + currentRow.ToString()].Formula = "SUM(I16:I" + rowIndex + ")";
                sheet3.Cells["J" + currentRow.ToString()].Formula = "SUM(J16:J" + rowIndex + ")";
                sheet3.Cells["K" + currentRow.ToString()].Formula = "SUM(K16:K" + rowIndex + ")";
                sheet3.Cells["L" + currentRow.ToString()].Formula = "SUM(L16:L" + rowIndex + ")";
                sheet3.Cells["M" + currentRow.ToString()].Formula = "SUM(M16:M" + rowIndex + ")";
                sheet3.Cells["I" + (currentRow + 1).ToString()].Formula = "I" + currentRow.ToString() + "*10%";
                sheet3.Cells["J" + (currentRow + 1).ToString()].Formula = "J" + currentRow.ToString() + "*10%";
                sheet3.Cells["K" + (currentRow + 1).ToString()].Formula = "K" + currentRow.ToString() + "*10%";
                sheet3.Cells["L" + (currentRow + 1).ToString()].Formula = "L" + currentRow.ToString() + "*10%";
                sheet3.Cells["M" + (currentRow + 1).ToString()].Formula = "M" + currentRow.ToString() + "*10%";
                sheet3.Cells["I" + (currentRow + 2).ToString()].Formula = "I" + currentRow.ToString() + "+I" + (currentRow + 1).ToString();
                sheet3.Cells["J" + (currentRow + 2).ToString()].Formula = "J" + currentRow.ToString() + "+J" + (currentRow + 1).ToString();
                sheet3.Cells["K" + (currentRow + 2).ToString()].Formula = "K" + currentRow.ToString() + "+K" + (currentRow + 1).ToString();
                sheet3.Cells["L" + (currentRow + 2).ToString()].Formula = "L" + currentRow.ToString() + "+L" + (currentRow + 1).ToString();
                sheet3.Cells["M" + (currentRow + 2).ToString()].Formula = "M" + currentRow.ToString() + "+M" + (currentRow + 1).ToString();
                // Bold runs through the role-title row at currentRow + 5.
                sheet3.Cells["B" + currentRow.ToString() + ":M" + (currentRow + 5).ToString()].Style.Font.Bold = true;
                sheet3.Cells["I16:M" + (currentRow + 2).ToString()].Style.Numberformat.Format = "_(* #,##0_);_(* (#,##0);_(* \"-\"??_);_(@_)";

                // The signature block repeats the first sheet's layout in narrower spans: buyer at
                // B to C, seller and signer name at F to J, date and director at K to M.
                sheet3.Row(currentRow + 4).Style.Font.Size = 11;
                sheet3.Row(currentRow + 5).Style.Font.Size = 12;
                sheet3.Cells["B" + (currentRow + 5).ToString() + ":C" + (currentRow + 5).ToString()].Merge = true;
                sheet3.Cells["B" + (currentRow + 5).ToString()].Value = nguoimuahang;
                sheet3.Cells["F" + (currentRow + 5).ToString() + ":J" + (currentRow + 5).ToString()].Merge = true;
                sheet3.Cells["F" + (currentRow + 5).ToString()].Value = nguoibanhang;
                sheet3.Cells["K" + (currentRow + 4).ToString() + ":M" + (currentRow + 4).ToString()].Merge = true;
                sheet3.Cells["K" + (currentRow + 4).ToString()].Value = ngaythang;
                sheet3.Cells["K" + (currentRow + 4).ToString()].Style.Font.Italic = true;
                sheet3.Cells["K" + (currentRow + 5).ToString() + ":M" + (currentRow + 5).ToString()].Merge = true;
                sheet3.Cells["K" + (currentRow + 5).ToString()].Value = tonggiamdoc;
                sheet3.Cells["B" + (currentRow + 4).ToString() + ":M" + (currentRow + 10).ToString()].Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                sheet3.Cells["F" + (currentRow + 10).ToString() + ":J" + (currentRow + 10).ToString()].Merge = true;
                sheet3.Cells["F" + (currentRow + 10).ToString()].Value = nguoiky;
                sheet3.Cells["F" + (currentRow + 10).ToString()].Style.Font.Size = 11;
                sheet3.Cells["F" + (currentRow + 10).ToString()].Style.Font.Italic = true;

                // Same light data-row borders as on the first sheet, across columns A to M.
                using (var range = sheet3.Cells["A16:M" + lastRow_sheet])
                {
                    range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    range.Style.Border.Bottom.Style = ExcelBorderStyle.Dotted;
                }
                sheet3.Cells["A" + currentRow.ToString() + ":M" + (currentRow + 2).ToString()].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                sheet3.Cells["A" + currentRow.ToString() + ":M" + (currentRow + 2).ToString()].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                sheet3.Cells["A" + currentRow.ToString() + ":M" + (currentRow + 2).ToString()].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                sheet3.Cells["A" + currentRow.ToString() + ":M" + (currentRow + 2).ToString()].Style.Border.Right.Style = ExcelBorderStyle.Thin;

                //----------------------------------SHEET2------------------//
                currentRow = 4;
                // rowIndex is reset before the loop so that an empty second list leaves it at "4"
                // and the sums below cover only row 4.
                rowIndex = currentRow.ToString();
                foreach (AIR_CNCITM_AIRMOBILE item in cre_AIR_CNCITM_AIRMOBILEs)
                {
                    rowIndex = currentRow.ToString();
                    // Column Y copies column U of the loaded row.
                    sheet2.Cells["Y" + rowIndex].Formula = "U" + rowIndex;
                    sheet2.Cells["AA" + rowIndex].Value = "0";
                    // The lookup matches column H exactly against column C of BK rows 16 to
                    // lastRow_sheet, the span the import rows fill. Counting from C, index 9
                    // returns column K, 7 returns I, and 8 returns J. A value that is not found
                    // shows #N/A.
                    sheet2.Cells["AC" + rowIndex].Formula = "VLOOKUP(H" + rowIndex + ",BK!$C$16:$M$" + lastRow_sheet + ",9,0)";
                    sheet2.Cells["AL" + rowIndex].Formula = "VLOOKUP(H" + rowIndex + ",BK!$C$16:$M$" + lastRow_sheet + ",7,0)";
                    sheet2.Cells["AN" + rowIndex].Formula = "VLOOKUP(H" + rowIndex + ",BK!$C$16:$M$" + lastRow_sheet + ",8,0)";
                    // Adds the charge columns of this row, including the three looked-up values in
                    // AC, AL and AN.
                    sheet2.Cells["AZ" + rowIndex].Formula = "AA" + rowIndex + "+AB" + rowIndex + "+AC" + rowIndex + "+AD" + rowIndex + "+AF" + rowIndex + "+AG" + rowIndex + "+AJ" + rowIndex + "+AL" + rowIndex + "+AN" + rowIndex + "+AP" + rowIndex + "+AR" + rowIndex + "+AT" + rowIndex + "+AV" + rowIndex + "+AX" + rowIndex + "+AH" + rowIndex;
                    // BA is 10% VAT on AZ, BB is AZ plus VAT, and BC adds column Y to BB; the
                    // leading plus sign in BC is a unary plus and does not change the value.
                    sheet2.Cells["BA" + rowIndex].Formula = "AZ" + rowIndex + "*0.1";
                    sheet2.Cells["BB" + rowIndex].Formula = "AZ" + rowIndex + "+BA" + rowIndex;
                    sheet2.Cells["BC" + rowIndex].Formula = "+BB" + rowIndex + "+Y" + rowIndex;
                    // After the loop, currentRow is one past the last row; for example, 2 items
                    // fill rows 4 and 5 and leave it at 6.
                    currentRow += 1;
                }
                // With an empty list currentRow would stay at 4 and overwrite row 4, so it is
                // raised to 5 to keep the totals row below the first data row.
                currentRow = System.Math.Max(currentRow, 5);
                
                sheet2.Cells["A:A" + rowIndex].Style.Numberformat.Format = "0";
                sheet2.Cells["D:D" + rowIndex].Style.Numberformat.Format = "[$-en-US]d-mmm-yy;@";

                // currentRow is now one row below the last second-sheet row, so the totals go directly
                // under the data.
                sheet2.Cells["Y" + currentRow.ToString()].Formula = "SUM(Y4:Y" + rowIndex + ")";
                sheet2.Cells["AC" + currentRow.ToString()].Formula = "SUM(AC4:AC" + rowIndex + ")";
                sheet2.Cells["AL" + currentRow.ToString()].Formula = "SUM(AL4:AL" + rowIndex + ")";
                sheet2.Cells["AN" + currentRow.ToString()].Formula = "SUM(AN4:AN" + rowIndex + ")";
                sheet2.Cells["AZ" + currentRow.ToString()].Formula = "SUM(AZ4:AZ" + rowIndex + ")";
                sheet2.Cells["BA" + currentRow.ToString()].Formula = "SUM(BA4:BA" + rowIndex + ")";
                sheet2.Cells["BB" + currentRow.ToString()].Formula = "SUM(BB4:BB" + rowIndex + ")";
                sheet2.Cells["BC" + currentRow.ToString()].Formula = "SUM(BC4:BC" + rowIndex + ")";

                // Shows an 11-digit number split as 3, hyphen, 4 and 4 digits; for example,
                // 12345678901 displays as 123-4567 8901.
                sheet2.Cells["G4:G" + rowIndex].Style.Numberformat.Format = "000\"-\"0000 0000";
                // These format ranges end at currentRow, so the totals row is formatted too.
                sheet2.Cells["L4:N" + currentRow.ToString()].Style.Numberformat.Format = "0.0";

                sheet2.Cells["Y4:Y" + currentRow.ToString()].Style.Numberformat.Format = "###,###,##0";
                sheet2.Cells["AA4:AA" + currentRow.ToString()].Style.Numberformat.Format = "_-* #,##0_-;-* #,##0_-;_-* \"-\"_-;_-@_-";
                sheet2.Cells["AC4:AC" + currentRow.ToString()].Style.Numberformat.Format = "#,##0";
                sheet2.Cells["AL4:AL" + currentRow.ToString()].Style.Numberformat.Format = "#,##0";
                sheet2.Cells["AN4:AN" + currentRow.ToString()].Style.Numberformat.Format = "#,##0";
                sheet2.Cells["AZ4:BC" + currentRow.ToString()].Style.Numberformat.Format = "#,##0";

                // The data border ends at lastRow_sheet2, which equals rowIndex for a non-empty
                // list, so the totals row keeps only the full box drawn next.
                using (var range = sheet2.Cells["A4:BC" + lastRow_sheet2])
                {
                    range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    range.Style.Border.Bottom.Style = ExcelBorderStyle.Dotted;
                }
                sheet2.Cells["A" + currentRow + ":BC" + currentRow.ToString()].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                sheet2.Cells["A" + currentRow + ":BC" + currentRow.ToString()].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                sheet2.Cells["A" + currentRow + ":BC" + currentRow.ToString()].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                sheet2.Cells["A" + currentRow + ":BC" + currentRow.ToString()].Style.Border.Right.Style = ExcelBorderStyle.Thin;
                // The yellow fill marks the single totals row of the second sheet.
                sheet2.Cells["A" + currentRow + ":BC" + currentRow.ToString()].Style.Fill.BackgroundColor.SetColor(Color.Yellow);

                // The third sheet is calculated only after the second sheet is filled, just before
                // saving.
                sheet3.Calculate();
                package.Save();
                // Save writes the filled workbook into the package stream, and that stream is
                // returned to the caller.
                return package.Stream;
            }
        }
    }
}

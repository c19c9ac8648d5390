/*
 * Builds a fee report workbook from a spreadsheet template fetched over FTP, filling three
 * worksheets from two lists. Each import record becomes a row from 16 down on the sheet at index
 * 1, holding copied values plus formulas that pick rates, measure dwell time and apply surcharge
 * percentages; the sheet at index 3 repeats those rows through formulas into the IMP sheet. The
 * mobile list is loaded from row 4 on the sheet at index 2, and its lookup formulas search BK rows
 * 16 through the last import row, so that range grows with the import count. The CurRow and
 * sCurRow counters are reused across all three sections. Each sheet then gets a total row, a 10%
 * VAT row and a grand total, and the saved package's stream is returned.
 */
using System.IO;
using System.Windows;
using System.Data.SqlClient;
using System.Net;
using System.Web.UI;
using System.Net.Http;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using System.Data.Sql;
using System.Drawing;


using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Net.Mail;

namespace IXROLIX.ThanhToan
{
    public partial class BaoCao : System.Web.UI.Page
    {
        #region ==================================================TAO BAO CAO HANG TREN MANH==================================================
        /// <summary>
        /// Takes the import rows and the mobile rows and returns the saved workbook as a stream.
        /// Every row position below is counted from fixed starting rows (16 for import, 4 for
        /// mobile), so both lists may be empty and the summary blocks still land below the data
        /// area.
        /// </summary>
        private static System.IO.Stream Create_AirMAXITMBaoCaoExcelFile(List<AIR_MAXITM_IMP> cre_AIR_MAXITM_IMPs, List<AIR_MAXITML_AIRMOBILE> cre_AIR_MAXITM_AIRMOBILEs)
        {
            System.Net.WebClient myWebClient = new System.Net.WebClient();
            string url = "";
            byte[] responseArray = null;

            string Folder = "BAOCAO/TEMP";
            // The FTP user name and password come from the FTPUsername and FTPPassword application
            // settings; the WebClient sends them with the download request.
            myWebClient.Credentials = new System.Net.NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);

            // The template path is the ftp base address followed by the BAOCAO/TEMP folder, so ftp
            // needs to end with a separator for the URL to be well formed.
            url = ftp + Folder + "/ZENMEZO_IXROLIX_APLITM_TEMP.xlsx";
            try
            {
                // A WebException from the download is caught and ignored, and responseArray keeps
                // its earlier value.
                responseArray = myWebClient.DownloadData(url);
            }
            catch (System.Net.WebException)
            {

            }
            // The template bytes are opened from a MemoryStream, so all edits below go to this
            // in-memory package and the file on the server is left unchanged.
            using (ExcelPackage excel = new ExcelPackage(new MemoryStream(responseArray)))
            {
                excel.Workbook.Properties.Author = "HIRO";
                excel.Workbook.Properties.Title = "";
                excel.Workbook.Properties.Comments = "";
                // Worksheets are taken by position, so the template's sheet order sets which sheet
                // gets which block: index 1 for import rows, 2 for mobile rows, 3 for the formula
                // mirror.
                var worksheet = excel.Workbook.Worksheets[1];

                var worksheetAIRMAXITMAIRMOBILE = excel.Workbook.Worksheets[2];
                var worksheetAIRMAXITM = excel.Workbook.Worksheets[3];

                // LoadFromCollection writes one row per item starting at A4, with each public
                // property in the next column. The loop further down writes formulas into Y, AA,
                // AC, AL, AN and AZ through BC of these same rows, replacing whatever was loaded
                // there.
                worksheetAIRMAXITMAIRMOBILE.Cells["A4"].LoadFromCollection(cre_AIR_MAXITM_AIRMOBILEs);

                // Import data starts on row 16, so the last data row is Count + 15. For 3
                // shipments that is row 18; with none it is row 16, left blank.
                var StringRow = (System.Math.Max(cre_AIR_MAXITM_IMPs.Count, 1) + 15).ToString(); //Dong cuoi cua du lieu
                // Mobile data starts on row 4, so its last row is Count + 3. For 5 items that is
                // row 8; with none it is row 4, left blank.
                var MaxRowAIRMAXITMAIRMOBILE = (System.Math.Max(cre_AIR_MAXITM_AIRMOBILEs.Count, 1)+3).ToString();

                // CurRow walks the import rows and sCurRow keeps its text form. After the loop,
                // sCurRow holds the last data row, which every total formula below uses as the end
                // of its range.
                int CurRow = 16;
                string sCurRow = CurRow.ToString();
                string Tit2 = "Người mua hàng/ Customer";
                string Tit1 = "Người bán hàng/ Seller";
                string Tit3 = "Thủ trưởng đơn vị/ Director";
                string Tit4 = "Bắc Ninh, ngày    tháng    năm 2019";
                string Tit5 = "Lê Văn Bình";

                // Each record fills one row. Columns A through T, W through Y, AF, AG and AH take
                // its values directly, and U, V, AA, AB and AC hold formulas evaluated later.
                foreach (var cre_AIR_MAXITM_IMP in cre_AIR_MAXITM_IMPs)
                {
                    sCurRow = CurRow.ToString();
                    worksheet.Cells["A" + sCurRow].Value = cre_AIR_MAXITM_IMP.No;												
                    worksheet.Cells["B" + sCurRow].Value = cre_AIR_MAXITM_IMP.MAWB;
                    worksheet.Cells["C" + sCurRow].Value = cre_AIR_MAXITM_IMP.HAWB;
                    worksheet.Cells["D" + sCurRow].Value = cre_AIR_MAXITM_IMP.SoToKhai;
                    worksheet.Cells["E" + sCurRow].Value = cre_AIR_MAXITM_IMP.DVTraHangCode;
                    worksheet.Cells["F" + sCurRow].Value = cre_AIR_MAXITM_IMP.ChuyenBayTT;
                    worksheet.Cells["G" + sCurRow].Value = cre_AIR_MAXITM_IMP.NgayBayTT;
                    worksheet.Cells["H" + sCurRow].Value = cre_AIR_MAXITM_IMP.GioBayTT;
                    worksheet.Cells["I" + sCurRow].Value = cre_AIR_MAXITM_IMP.NgayXuat;
                    worksheet.Cells["J" + sCurRow].Value = cre_AIR_MAXITM_IMP.GioXuat;
                    worksheet.Cells["K" + sCurRow].Value = cre_AIR_MAXITM_IMP.SoKienThuc;
                    worksheet.Cells["L" + sCurRow].Value = cre_AIR_MAXITM_IMP.SoCanThuc;
                    worksheet.Cells["M" + sCurRow].Value = cre_AIR_MAXITM_IMP.Code;
                    worksheet.Cells["N" + sCurRow].Value = cre_AIR_MAXITM_IMP.MaGiaoHang;
                    worksheet.Cells["O" + sCurRow].Value = cre_AIR_MAXITM_IMP.TachBill;
                    worksheet.Cells["P" + sCurRow].Value = cre_AIR_MAXITM_IMP.MaKho;
                    worksheet.Cells["Q" + sCurRow].Value = cre_AIR_MAXITM_IMP.StorageDayBefore;
                    worksheet.Cells["R" + sCurRow].Value = cre_AIR_MAXITM_IMP.MaPhieuGiaoHang;
                    worksheet.Cells["S" + sCurRow].Value = cre_AIR_MAXITM_IMP.TaiTrong;
                    worksheet.Cells["T" + sCurRow].Value = cre_AIR_MAXITM_IMP.GhiChu;
                    worksheet.Cells["AH" + sCurRow].Value = cre_AIR_MAXITM_IMP.NguoiNhanTrenMAWB;

                    // U picks one of two rates from the template: $AD$4 when the code in M is EXP1
                    // or EXP2, otherwise $AD$3.
                    worksheet.Cells["U" + sCurRow].Formula = "IF(OR(M" + sCurRow + "=\"EXP1\",M" + sCurRow + "=\"EXP2\"),$AD$4,$AD$3)";
                    // V charges a lookup fee only on the first row that has a given value in Q.
                    // COUNTIF over $Q$16 down to this row equals 1 only for the first occurrence.
                    // For Q values 3, 5, 3 on rows 16 to 18, rows 16 and 17 look up the second row
                    // of $AS$12:$AX$13, and row 18 gets 0. HLOOKUP with 0 needs an exact match.
                    worksheet.Cells["V" + sCurRow].Formula = "IF(COUNTIF($Q$16:Q" + sCurRow +",Q"+ sCurRow+")=1,HLOOKUP(Q" + sCurRow + ",$AS$12:$AX$13,2,0),0)";
                    worksheet.Cells["W" + sCurRow].Value = cre_AIR_MAXITM_IMP.Facility;
                    worksheet.Cells["X" + sCurRow].Value = cre_AIR_MAXITM_IMP.SplitHAWB;
                    worksheet.Cells["Y" + sCurRow].Value = cre_AIR_MAXITM_IMP.StorageCharge;
                    worksheet.Cells["AF" + sCurRow].Value = cre_AIR_MAXITM_IMP.NCTS_Fee;
                    worksheet.Cells["AG" + sCurRow].Value = cre_AIR_MAXITM_IMP.GhiChu;

                    // Z is written as the text "0". SUM skips text, so the Z total adds up to 0.
                    worksheet.Cells["Z" + sCurRow].Value = "0";
                    // AA adds T through Y of the same row, which takes in the rate in U, the
                    // lookup fee in V and the W, X and Y values.
                    worksheet.Cells["AA" + sCurRow].Formula = "SUM(T" + sCurRow + ":Y" + sCurRow + ")";
                    // AB gives the time from flight to export as (export date + time) minus
                    // (flight date + time). A flight at 01/03 22:00 exported at 03/03 08:30 gives
                    // 1.4375 days, shown by the "d hh:mm" format as 1 10:30.
                    worksheet.Cells["AB" + sCurRow].Formula = "I" + sCurRow + "+ J" + sCurRow + "-G" + sCurRow + "-H" + sCurRow;
                    worksheet.Cells["AC" + sCurRow].Formula = "IF(OR(WEEKDAY(I" + sCurRow + ",1)=1,WEEKDAY(I" + sCurRow + ",1)=7,COUNTIF($BB$10:$BD$13,I" + sCurRow + ")=1),30%,SUMPRODUCT(($BC$2:$BC$5<J" + sCurRow + ")*($BD$2:$BD$5>J" + sCurRow + ")*($BE$2:$BE$5)))";
                    
                    worksheet.Row(CurRow).Height = 20;


                    worksheetAIRMAXITM.Cells["A" + sCurRow].Formula = "IMP!A" + sCurRow;
                    worksheetAIRMAXITM.Cells["B" + sCurRow].Formula = "IMP!B" + sCurRow;
                    worksheetAIRMAXITM.Cells["C" + sCurRow].Formula = "IMP!C" + sCurRow;
                    worksheetAIRMAXITM.Cells["D" + sCurRow].Formula = "IMP!G" + sCurRow;
                    worksheetAIRMAXITM.Cells["E" + sCurRow].Formula = "IMP!H" + sCurRow;
                    worksheetAIRMAXITM.Cells["F" + sCurRow].Formula = "IMP!I" + sCurRow;
                    worksheetAIRMAXITM.Cells["G" + sCurRow].Formula = "IMP!J" + sCurRow;
                    worksheetAIRMAXITM.Cells["H" + sCurRow].Formula = "IMP!K" + sCurRow;
                    worksheetAIRMAXITM.Cells["I" + sCurRow].Formula = "IMP!S" + sCurRow;
                    worksheetAIRMAXITM.Cells["J" + sCurRow].Formula = "IMP!T" + sCurRow;
                    worksheetAIRMAXITM.Cells["K" + sCurRow].Formula = "IMP!T" + sCurRow;
                    worksheetAIRMAXITM.Cells["L" + sCurRow].Formula = "SUM(IMP!U" + sCurRow + ":W" + sCurRow + ")";
                    worksheetAIRMAXITM.Cells["M" + sCurRow].Formula = "SUM(I" + sCurRow + ":L" + sCurRow + ")";

                    CurRow++;
                }
                // With an empty list, CurRow is still 16, so it is raised to 17 to keep the total
                // row below the first data row. With 3 records, CurRow is 19 after the loop: total
                // on 19, VAT on 20, grand total on 21.
                CurRow = System.Math.Max(CurRow, 17);

                // CurRow is now Count + 16 (17 with none), the first row after the data. Three
                // summary rows follow: total, VAT, and total amount.
                worksheet.Row(CurRow).Height = 20;
                worksheet.Row(CurRow+1).Height = 20;
                worksheet.Row(CurRow + 2).Height = 20;

                // Per-row formats stop at StringRow, the last data row. The K, L and P through R
                // formats reach CurRow so that they also cover the total row.
                worksheet.Cells["A16:A" + StringRow].Style.Numberformat.Format = "0";
                worksheet.Cells["G16:G" + StringRow].Style.Numberformat.Format = "dd/MM/yyyy";
                worksheet.Cells["H16:H" + StringRow].Style.Numberformat.Format = "hh:mm";
                worksheet.Cells["I16:I" + StringRow].Style.Numberformat.Format = "dd/MM/yyyy";
                worksheet.Cells["J16:J" + StringRow].Style.Numberformat.Format = "hh:mm";
                worksheet.Cells["K16:K" + CurRow.ToString()].Style.Numberformat.Format = "0";
                worksheet.Cells["L16:L" + CurRow.ToString()].Style.Numberformat.Format = "_(* #,##0.0_);_(* (#,##0.0);_(* \"-\"??_);_(@_)";

                worksheet.Cells["P16:R" + CurRow.ToString()].Style.Numberformat.Format = "0";

                worksheet.Cells["AB16:AB" + StringRow].Style.Numberformat.Format = "d hh:mm";
                worksheet.Cells["AC16:AC" + StringRow].Style.Numberformat.Format = "0%";

                worksheet.Cells["B" + CurRow.ToString() + ":D" + CurRow.ToString()].Merge = true;
                worksheet.Cells["B" + (CurRow + 1).ToString() + ":D" + (CurRow + 1).ToString()].Merge = true;
                worksheet.Cells["B" + (CurRow + 2).ToString() + ":D" + (CurRow + 2).ToString()].Merge = true;

                worksheet.Cells["B" + CurRow.ToString()].Value = "Cộng/ Total:";
                worksheet.Cells["B" + (CurRow+1).ToString()].Value = "Thuế GTGT/ VAT Tax:";                
                // E holds the text "10%" as a label only. The VAT formulas below carry their own
                // 10% factor.
                worksheet.Cells["E" + (CurRow + 1).ToString()].Value = "10%";                
                worksheet.Cells["B" + (CurRow + 2).ToString()].Value = "Tổng cộng/ Total amount:";


                // Each total sums from row 16 to sCurRow, the last data row. With no records both
                // ends are 16, so the sum covers the single blank row.
                worksheet.Cells["U" + CurRow.ToString()].Formula = "SUM(U16:U" + sCurRow + ")";
                worksheet.Cells["V" + CurRow.ToString()].Formula = "SUM(V16:V" + sCurRow + ")";
                worksheet.Cells["W" + CurRow.ToString()].Formula = "SUM(W16:W" + sCurRow + ")";
                worksheet.Cells["X" + CurRow.ToString()].Formula = "SUM(X16:X" + sCurRow + ")";
                worksheet.Cells["Y" + CurRow.ToString()].Formula = "SUM(Y16:Y" + sCurRow + ")";
                worksheet.Cells["Z" + CurRow.ToString()].Formula = "SUM(Z16:Z" + sCurRow + ")";
                worksheet.Cells["AA" + CurRow.ToString()].Formula = "SUM(AA16:AA" + sCurRow + ")";

                // The VAT row multiplies each total directly above it by 10%. A total of 2,000,000
                // gives 200,000.
                worksheet.Cells["U" + (CurRow + 1).ToString()].Formula = "U" + CurRow.ToString() + "*10%";
                worksheet.Cells["V" + (CurRow + 1).ToString()].Formula = "V" + CurRow.ToString() + "*10%";
                worksheet.Cells["W" + (CurRow + 1).ToString()].Formula = "W" + CurRow.ToString() + "*10%";
                worksheet.Cells["X" + (CurRow + 1).ToString()].Formula = "X" + CurRow.ToString() + "*10%";
                worksheet.Cells["Y" + (CurRow + 1).ToString()].Formula = "Y" + CurRow.ToString() + "*10%";
                worksheet.Cells["Z" + (CurRow + 1).ToString()].Formula = "Z" + CurRow.ToString() + "*10%";
                worksheet.Cells["AA" + (CurRow + 1).ToString()].Formula = "AA" + CurRow.ToString() + "*10%";

                // The grand total adds the total row and the VAT row, so 2,000,000 plus 200,000
                // gives 2,200,000.
                worksheet.Cells["U" + (CurRow + 2).ToString()].Formula = "U" + CurRow.ToString() + "+U" + (CurRow+1).ToString();
                worksheet.Cells["V" + (CurRow + 2).ToString()].Formula = "V" + CurRow.ToString() + "+V" + (CurRow + 1).ToString();
                worksheet.Cells["W" + (CurRow + 2).ToString()].Formula = "W" + CurRow.ToString() + "+W" + (CurRow + 1).ToString();
                worksheet.Cells["X" + (CurRow + 2).ToString()].Formula = "X" + CurRow.ToString() + "+X" + (CurRow + 1).ToString();
                worksheet.Cells["Y" + (CurRow + 2).ToString()].Formula = "Y" + CurRow.ToString() + "+Y" + (CurRow + 1).ToString();
                worksheet.Cells["Z" + (CurRow + 2).ToString()].Formula = "Z" + CurRow.ToString() + "+Z" + (CurRow + 1).ToString();
                worksheet.Cells["AA" + (CurRow + 2).ToString()].Formula = "AA" + CurRow.ToString() + "+AA" + (CurRow + 1).ToString();

                // Bold runs from the total row through CurRow + 5, which also covers the signature
                // titles.
                worksheet.Cells["B" + CurRow.ToString() + ":AA" + (CurRow + 5).ToString()].Style.Font.Bold = true;
                worksheet.Cells["U16:AA" + (CurRow + 2).ToString()].Style.Numberformat.Format = "_(* #,##0_);_(* (#,##0);_(* \"-\"??_);_(@_)";

                // The signature block sits below the totals: the date line on CurRow + 4, the
                // titles on CurRow + 5 and the name on CurRow + 10. With 3 records these are rows
                // 23, 24 and 29.
                worksheet.Row(CurRow + 4).Style.Font.Size = 11;
                worksheet.Row(CurRow + 5).Style.Font.Size = 12;

                worksheet.Cells["B" + (CurRow + 5).ToString() + ":F" + (CurRow + 5).ToString()].Merge = true;
                worksheet.Cells["B" + (CurRow + 5).ToString()].Value = Tit2;

                worksheet.Cells["J" + (CurRow + 5).ToString() + ":U" + (CurRow + 5).ToString()].Merge = true;
                worksheet.Cells["J" + (CurRow + 5).ToString()].Value = Tit1;

                worksheet.Cells["V" + (CurRow + 4).ToString() + ":Z" + (CurRow + 4).ToString()].Merge = true;
                worksheet.Cells["V" + (CurRow + 4).ToString()].Value = Tit4;
                worksheet.Cells["V" + (CurRow + 4).ToString()].Style.Font.Italic = true;

                worksheet.Cells["V" + (CurRow + 5).ToString() + ":Z" + (CurRow + 5).ToString()].Merge = true;
                worksheet.Cells["V" + (CurRow + 5).ToString()].Value = Tit3;

                // Centering covers CurRow + 4 through CurRow + 10, so the date, the titles and the
                // name are all centered inside their merged ranges.
                worksheet.Cells["B" + (CurRow + 4).ToString() + ":Z" + (CurRow + 10).ToString()].Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;

                worksheet.Cells["J" + (CurRow + 10).ToString() + ":U" + (CurRow + 10).ToString()].Merge = true;
                worksheet.Cells["J" + (CurRow + 10).ToString()].Value = Tit5;
                worksheet.Cells["J" + (CurRow + 10).ToString()].Style.Font.Size = 11;
                worksheet.Cells["J" + (CurRow + 10).ToString()].Style.Font.Italic = true;

                // Calculate evaluates the formulas written so far in this sheet and stores their
                // results in the cells.
                worksheet.Calculate();

                // The font name is set on every cell from A1 through BE at the name row, which
                // includes the data, totals and signature block.
                worksheet.Cells["A1:BE" + (CurRow + 10).ToString()].Style.Font.Name = "Time New Roman";

                // Data rows get thin side borders and hairline bottoms. The three summary rows get
                // a full thin box just after.
                using (var range = worksheet.Cells["A16:AA" + StringRow])
                {
                    range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    range.Style.Border.Bottom.Style = ExcelBorderStyle.Hair;
                }
                worksheet.Cells["A"+ CurRow.ToString() +":AA" + (CurRow+2).ToString()].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                worksheet.Cells["A" + CurRow.ToString() + ":AA" + (CurRow + 2).ToString()].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                worksheet.Cells["A" + CurRow.ToString() + ":AA" + (CurRow + 2).ToString()].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                worksheet.Cells["A" + CurRow.ToString() + ":AA" + (CurRow + 2).ToString()].Style.Border.Right.Style = ExcelBorderStyle.Thin;

                // Vertical centering runs from row 16 through the signature titles row.
                worksheet.Cells["A16:AD" + (CurRow+5).ToString()].Style.VerticalAlignment = ExcelVerticalAlignment.Center;


                //SHEET BÊN DƯỚI
                worksheetAIRMAXITM.Cells["A1:M" + (CurRow + 10).ToString()].Style.Font.Name = "Time New Roman";


                // The mirror sheet reuses the import sheet's row numbers, so StringRow and CurRow
                // mark its data end and its summary start in the same way.
                worksheetAIRMAXITM.Cells["A16:A" + StringRow].Style.Numberformat.Format = "0";
                worksheetAIRMAXITM.Cells["D16:D" + StringRow].Style.Numberformat.Format = "dd/MM/yyyy";
                worksheetAIRMAXITM.Cells["E16:E" + StringRow].Style.Numberformat.Format = "hh:mm";

                worksheetAIRMAXITM.Cells["F16:F" + CurRow.ToString()].Style.Numberformat.Format = "0";
                worksheetAIRMAXITM.Cells["G16:G" + CurRow.ToString()].Style.Numberformat.Format = "_(* #,##0.0_);_(* (#,##0.0);_(* \"-\"??_);_(@_)";                

                worksheetAIRMAXITM.Cells["B" + CurRow.ToString() + ":C" + CurRow.ToString()].Merge = true;
                worksheetAIRMAXITM.Cells["B" + (CurRow + 1).ToString() + ":C" + (CurRow + 1).ToString()].Merge = true;
                worksheetAIRMAXITM.Cells["B" + (CurRow + 2).ToString() + ":C" + (CurRow + 2).ToString()].Merge = true;

                worksheetAIRMAXITM.Cells["B" + CurRow.ToString()].Value = "Cộng/ Total:";
                worksheetAIRMAXITM.Cells["B" + (CurRow + 1).ToString()].Value = "Thuế GTGT/ VAT Tax:";                                
                worksheetAIRMAXITM.Cells["B" + (CurRow + 2).ToString()].Value = "Tổng cộng/ Total amount:";
                
                worksheetAIRMAXITM.Cells["I" + CurRow.ToString()].Formula = "SUM(I16:I" + sCurRow + ")";
                worksheetAIRMAXITM.Cells["J" + CurRow.ToString()].Formula = "SUM(J16:J" + sCurRow + ")";
                worksheetAIRMAXITM.Cells["K" + CurRow.ToString()].Formula = "SUM(K16:K" + sCurRow + ")";
                worksheetAIRMAXITM.Cells["L" + CurRow.ToString()].Formula = "SUM(L16:L" + sCurRow + ")";
                worksheetAIRMAXITM.Cells["M" + CurRow.ToString()].Formula = "SUM(M16:M" + sCurRow + ")";

                worksheetAIRMAXITM.Cells["I" + (CurRow + 1).ToString()].Formula = "I" + CurRow.ToString() + "*10%";
                worksheetAIRMAXITM.Cells["J" + (CurRow + 1).ToString()].Formula = "J" + CurRow.ToString() + "*10%";
                worksheetAIRMAXITM.Cells["K" + (CurRow + 1).ToString()].Formula = "K" + CurRow.ToString() + "*10%";
                worksheetAIRMAXITM.Cells["L" + (CurRow + 1).ToString()].Formula = "L" + CurRow.ToString() + "*10%";
                worksheetAIRMAXITM.Cells["M" + (CurRow + 1).ToString()].Formula = "M" + CurRow.ToString() + "*10%";

                worksheetAIRMAXITM.Cells["I" + (CurRow + 2).ToString()].Formula = "I" + CurRow.ToString() + "+I" + (CurRow + 1).ToString();
                worksheetAIRMAXITM.Cells["J" + (CurRow + 2).ToString()].Formula = "J" + CurRow.ToString() + "+J" + (CurRow + 1).ToString();
                worksheetAIRMAXITM.Cells["K" + (CurRow + 2).ToString()].Formula = "K" + CurRow.ToString() + "+K" + (CurRow + 1).ToString();
                worksheetAIRMAXITM.Cells["L" + (CurRow + 2).ToString()].Formula = "L" + CurRow.ToString() + "+L" + (CurRow + 1).ToString();
                worksheetAIRMAXITM.Cells["M" + (CurRow + 2).ToString()].Formula = "M" + CurRow.ToString() + "+M" + (CurRow + 1).ToString();

                worksheetAIRMAXITM.Cells["B" + CurRow.ToString() + ":M" + (CurRow + 5).ToString()].Style.Font.Bold = true;
                worksheetAIRMAXITM.Cells["I16:M" + (CurRow + 2).ToString()].Style.Numberformat.Format = "_(* #,##0_);_(* (#,##0);_(* \"-\"??_);_(@_)";

                worksheetAIRMAXITM.Row(CurRow + 4).Style.Font.Size = 11;
                worksheetAIRMAXITM.Row(CurRow + 5).Style.Font.Size = 12;

                // The signature layout matches the import sheet's rows but is packed into columns
                // B through M: buyer in B:C, seller in F:J, and the date and director in K:M.
                worksheetAIRMAXITM.Cells["B" + (CurRow + 5).ToString() + ":C" + (CurRow + 5).ToString()].Merge = true;
                worksheetAIRMAXITM.Cells["B" + (CurRow + 5).ToString()].Value = Tit2;

                worksheetAIRMAXITM.Cells["F" + (CurRow + 5).ToString() + ":J" + (CurRow + 5).ToString()].Merge = true;
                worksheetAIRMAXITM.Cells["F" + (CurRow + 5).ToString()].Value = Tit1;

                worksheetAIRMAXITM.Cells["K" + (CurRow + 4).ToString() + ":M" + (CurRow + 4).ToString()].Merge = true;
                worksheetAIRMAXITM.Cells["K" + (CurRow + 4).ToString()].Value = Tit4;
                worksheetAIRMAXITM.Cells["K" + (CurRow + 4).ToString()].Style.Font.Italic = true;

                worksheetAIRMAXITM.Cells["K" + (CurRow + 5).ToString() + ":M" + (CurRow + 5).ToString()].Merge = true;
                worksheetAIRMAXITM.Cells["K" + (CurRow + 5).ToString()].Value = Tit3;

                worksheetAIRMAXITM.Cells["B" + (CurRow + 4).ToString() + ":M" + (CurRow + 10).ToString()].Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;

                worksheetAIRMAXITM.Cells["F" + (CurRow + 10).ToString() + ":J" + (CurRow + 10).ToString()].Merge = true;
                worksheetAIRMAXITM.Cells["F" + (CurRow + 10).ToString()].Value = Tit5;
                worksheetAIRMAXITM.Cells["F" + (CurRow + 10).ToString()].Style.Font.Size = 11;
                worksheetAIRMAXITM.Cells["F" + (CurRow + 10).ToString()].Style.Font.Italic = true;

                // Same border scheme as the import sheet, cut at column M.
                using (var range = worksheetAIRMAXITM.Cells["A16:M" + StringRow])
                {
                    range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    range.Style.Border.Bottom.Style = ExcelBorderStyle.Hair;
                }
                worksheetAIRMAXITM.Cells["A" + CurRow.ToString() + ":M" + (CurRow + 2).ToString()].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                worksheetAIRMAXITM.Cells["A" + CurRow.ToString() + ":M" + (CurRow + 2).ToString()].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                worksheetAIRMAXITM.Cells["A" + CurRow.ToString() + ":M" + (CurRow + 2).ToString()].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                worksheetAIRMAXITM.Cells["A" + CurRow.ToString() + ":M" + (CurRow + 2).ToString()].Style.Border.Right.Style = ExcelBorderStyle.Thin;



                // CurRow is reset to walk the mobile rows from row 4, where LoadFromCollection
                // started, so each formula lands on the row of its item.
                CurRow = 4;
                sCurRow = CurRow.ToString();
                foreach (var cre_AIR_MAXITM_AIRMOBILE in cre_AIR_MAXITM_AIRMOBILEs)
                {
                    sCurRow = CurRow.ToString();                    

                    // Y copies U from the same row so it can be added into BC and totalled.
                    worksheetAIRMAXITMAIRMOBILE.Cells["Y" + sCurRow].Formula = "U" + sCurRow;
                    worksheetAIRMAXITMAIRMOBILE.Cells["AA" + sCurRow].Value = "0";
                    worksheetAIRMAXITMAIRMOBILE.Cells["AC" + sCurRow].Formula = "VLOOKUP(H" + sCurRow +",BK!$C$16:$M$"+ StringRow + ",9,0)";
                    worksheetAIRMAXITMAIRMOBILE.Cells["AL" + sCurRow].Formula = "VLOOKUP(H" + sCurRow + ",BK!$C$16:$M$" + StringRow + ",7,0)";
                    worksheetAIRMAXITMAIRMOBILE.Cells["AN" + sCurRow].Formula = "VLOOKUP(H" + sCurRow + ",BK!$C$16:$M$" + StringRow + ",8,0)";
                    
                    // AZ adds the row's fee columns. BA is 10% of AZ, BB is AZ plus BA, and BC
                    // adds Y to BB. An AZ of 1,000,000 gives BA 100,000, BB 1,100,000, and BC
                    // 1,100,000 plus Y.
                    worksheetAIRMAXITMAIRMOBILE.Cells["AZ" + sCurRow].Formula = "AA" + sCurRow + "+AB" + sCurRow + "+AC" + sCurRow + "+AD" + sCurRow + "+AF" + sCurRow + "+AG" + sCurRow + "+AJ" + sCurRow + "+AL" + sCurRow + "+AN" + sCurRow + "+AP" + sCurRow + "+AR" + sCurRow + "+AT" + sCurRow + "+AV" + sCurRow + "+AX" + sCurRow + "+AH" + sCurRow;
                    worksheetAIRMAXITMAIRMOBILE.Cells["BA" + sCurRow].Formula = "AZ" + sCurRow + "*0.1";
                    worksheetAIRMAXITMAIRMOBILE.Cells["BB" + sCurRow].Formula = "AZ" + sCurRow + "+BA" + sCurRow;
                    worksheetAIRMAXITMAIRMOBILE.Cells["BC" + sCurRow].Formula = "+BB" + sCurRow + "+Y" + sCurRow;

                    CurRow++;
                }
                // After the loop, CurRow is the row below the last mobile item, with a minimum of
                // 5 when the list is empty; the total row goes there. With 5 items, the data is on
                // rows 4 to 8 and the totals on row 9.
                CurRow = System.Math.Max(CurRow, 5);
                worksheetAIRMAXITMAIRMOBILE.Cells["A:A" + sCurRow].Style.Numberformat.Format = "0";

                worksheetAIRMAXITMAIRMOBILE.Cells["D:D" + sCurRow].Style.Numberformat.Format = "[$-en-US]d-mmm-yy;@";
                // Each total sums from row 4 to sCurRow, the last mobile row, which stays 4 when
                // the list is empty.
                worksheetAIRMAXITMAIRMOBILE.Cells["Y" + CurRow.ToString()].Formula = "SUM(Y4:Y" + sCurRow + ")";
                worksheetAIRMAXITMAIRMOBILE.Cells["AC" + CurRow.ToString()].Formula = "SUM(AC4:AC" + sCurRow + ")";
                worksheetAIRMAXITMAIRMOBILE.Cells["AL" + CurRow.ToString()].Formula = "SUM(AL4:AL" + sCurRow + ")";
                worksheetAIRMAXITMAIRMOBILE.Cells["AN" + CurRow.ToString()].Formula = "SUM(AN4:AN" + sCurRow + ")";
                worksheetAIRMAXITMAIRMOBILE.Cells["AZ" + CurRow.ToString()].Formula = "SUM(AZ4:AZ" + sCurRow + ")";
                worksheetAIRMAXITMAIRMOBILE.Cells["BA" + CurRow.ToString()].Formula = "SUM(BA4:BA" + sCurRow + ")";
                worksheetAIRMAXITMAIRMOBILE.Cells["BB" + CurRow.ToString()].Formula = "SUM(BB4:BB" + sCurRow + ")";
                worksheetAIRMAXITMAIRMOBILE.Cells["BC" + CurRow.ToString()].Formula = "SUM(BC4:BC" + sCurRow + ")";

                // This number format shows 11 digits as three, a dash, four, a space and four; for
                // example 12345678901 displays as 123-4567 8901.
                worksheetAIRMAXITMAIRMOBILE.Cells["G4:G" + sCurRow].Style.Numberformat.Format = "000\"-\"0000 0000";
                worksheetAIRMAXITMAIRMOBILE.Cells["L4:N" + CurRow.ToString()].Style.Numberformat.Format = "0.0";
                worksheetAIRMAXITMAIRMOBILE.Cells["Y4:Y" + CurRow.ToString()].Style.Numberformat.Format = "###,###,##0";
                worksheetAIRMAXITMAIRMOBILE.Cells["AA4:AA" + CurRow.ToString()].Style.Numberformat.Format = "_-* #,##0_-;-* #,##0_-;_-* \"-\"_-;_-@_-";
                worksheetAIRMAXITMAIRMOBILE.Cells["AC4:AC" + CurRow.ToString()].Style.Numberformat.Format = "#,##0";
                worksheetAIRMAXITMAIRMOBILE.Cells["AL4:AL" + CurRow.ToString()].Style.Numberformat.Format = "#,##0";
                worksheetAIRMAXITMAIRMOBILE.Cells["AN4:AN" + CurRow.ToString()].Style.Numberformat.Format = "#,##0";
                worksheetAIRMAXITMAIRMOBILE.Cells["AZ4:BC" + CurRow.ToString()].Style.Numberformat.Format = "#,##0";

                // Borders stop at MaxRowAIRMAXITMAIRMOBILE, the last mobile data row. The total
                // row gets its own thin box and a yellow fill below.
                using (var range = worksheetAIRMAXITMAIRMOBILE.Cells["A4:BC" + MaxRowAIRMAXITMAIRMOBILE])
                {
                    range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    range.Style.Border.Bottom.Style = ExcelBorderStyle.Hair;
                }

                worksheetAIRMAXITMAIRMOBILE.Cells["A" + CurRow.ToString() + ":BC" + CurRow.ToString()].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                worksheetAIRMAXITMAIRMOBILE.Cells["A" + CurRow.ToString() + ":BC" + CurRow.ToString()].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                worksheetAIRMAXITMAIRMOBILE.Cells["A" + CurRow.ToString() + ":BC" + CurRow.ToString()].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                worksheetAIRMAXITMAIRMOBILE.Cells["A" + CurRow.ToString() + ":BC" + CurRow.ToString()].Style.Border.Right.Style = ExcelBorderStyle.Thin;
                
                worksheetAIRMAXITMAIRMOBILE.Cells["A"+ CurRow.ToString() + ":BC" + CurRow.ToString()].Style.Fill.BackgroundColor.SetColor(Color.Yellow);




                // Calculate evaluates the mirror sheet's formulas, including the ones that read
                // from IMP, before the package is written.
                worksheetAIRMAXITM.Calculate();                
                // Save writes the package into its stream, and that stream is what the method
                // returns.
                excel.Save();

                return excel.Stream;
            }
        }



        #endregion ==================================================TAO BAO CAO TINH CUOC=========================================
    }
}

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
            WebClient request = new WebClient();
            string url = "";
            byte[] fileData = null;

            string path = "BAOCAO/TEMP";
            request.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            url = ftp + path + "/HCS_IXROLIX_APLITM_TEMP.xlsx";
            try
            {

                fileData = request.DownloadData(url);
            }
            catch (WebException)
            {
                throw;
            }

            // Everything is built in memory over the downloaded template. No file is written on
            // the server.
            using (ExcelPackage package = new ExcelPackage(new MemoryStream(fileData)))
            {

                package.Workbook.Properties.Author = "REPORT AUTHOR";
                package.Workbook.Properties.Title = "";
                package.Workbook.Properties.Comments = "";

                // Sheets are addressed by position, so the template's sheet order decides which
                // sheet gets which content.
                ExcelWorksheet sheet = package.Workbook.Worksheets[1];
                ExcelWorksheet sheet2 = package.Workbook.Worksheets[2];
                ExcelWorksheet sheet3 = package.Workbook.Worksheets[3];

                // Loads without a header row, so properties fill columns from A in declaration
                // order, starting at row 4. This must run before the formula loop below, because
                // those formula cells would otherwise be overwritten by loaded values.
                sheet2.Cells["A4"].LoadFromCollection(cre_AIR_CNCITM_AIRMOBILEs, false);

                // Last data row on the first and third sheets, since data starts at row 16. For
                // example, 3 shipments fill rows 16 to 18, giving "18".
                string seX4_CNCITM_IMP = (cre_AIR_CNCITM_IMPs.Count + 15).ToString();
                // Last data row on the second sheet, since its data starts at row 4. For example,
                // 5 rows fill rows 4 to 8, giving "8".
                string seX4_CNCITM_AIRMOBILE = (cre_AIR_CNCITM_AIRMOBILEs.Count + 3).ToString();
                // Next row to write on the first and third sheets. After the loop it is the first
                // row below the data, where the Total, VAT and grand total rows begin.
                int tQ1 = 16;
                string tQ0 = "";

                string tF3 = ("Người mua hàng/ Customer");
                string tF4 = ("Người bán hàng/ Seller");
                string tF5 = ("Thủ trưởng đơn vị/ Director");
                string tF6 = ("Bắc Ninh, ngày    tháng    năm 2019");
                string tF7 = ("Lê Minh Hoa");
                foreach (AIR_CNCITM_IMP t1 in cre_AIR_CNCITM_IMPs)
                {
                    // After the loop, tQ0 keeps the last data row written, and the totals ranges
                    // below end there. With an empty shipment list it stays an empty string.
                    tQ0 = (tQ1).ToString();
                    sheet.Cells["A" + tQ0].Value = (t1.No);
                    sheet.Cells["B" + tQ0].Value = (t1.MAWB);
                    sheet.Cells["C" + tQ0].Value = (t1.HAWB);
                    sheet.Cells["D" + tQ0].Value = (t1.SoToKhai);
                    sheet.Cells["E" + tQ0].Value = (t1.DVTraHangCode);
                    sheet.Cells["F" + tQ0].Value = (t1.ChuyenBayTT);
                    sheet.Cells["G" + tQ0].Value = (t1.NgayBayTT);
                    sheet.Cells["H" + tQ0].Value = (t1.GioBayTT);
                    sheet.Cells["I" + tQ0].Value = (t1.NgayXuat);
                    sheet.Cells["J" + tQ0].Value = (t1.GioXuat);
                    sheet.Cells["K" + tQ0].Value = (t1.SoKienThuc);
                    sheet.Cells["L" + tQ0].Value = (t1.SoCanThuc);
                    sheet.Cells["M" + tQ0].Value = (t1.Code);
                    sheet.Cells["N" + tQ0].Value = (t1.MaGiaoHang);
                    sheet.Cells["O" + tQ0].Value = (t1.TachBill);
                    sheet.Cells["P" + tQ0].Value = (t1.MaKho);
                    sheet.Cells["Q" + tQ0].Value = (t1.StorageDayBefore);
                    sheet.Cells["R" + tQ0].Value = (t1.MaPhieuGiaoHang);
                    sheet.Cells["S" + tQ0].Value = (t1.TaiTrong);
                    sheet.Cells["T" + tQ0].Value = (t1.GhiChu);
                    sheet.Cells["AH" + tQ0].Value = (t1.NguoiNhanTrenMAWB);

                    // Codes EXP1 and EXP2 take the rate in $AD$4, and every other code takes
                    // $AD$3. The comparison is exact text, so other spellings fall to $AD$3.
                    sheet.Cells["U" + tQ0].Formula = "IF(OR(M" + tQ0 + "=\"EXP1\",M" + tQ0 + "=\"EXP2\"),$AD$4,$AD$3)";
                    // Only the first row carrying a given Q value gets the HLOOKUP fee from
                    // $AS$12:$AX$13, because COUNTIF over $Q$16 down to this row equals 1 only
                    // there. Later rows with the same Q value get 0, so a charge per Q value is
                    // counted once. Reordering rows changes which row holds the charge.
                    sheet.Cells["V" + tQ0].Formula = "IF(COUNTIF($Q$16:Q" + tQ0 + ",Q" + tQ0 + ")=1,HLOOKUP(Q" + tQ0 + ",$AS$12:$AX$13,2,0),0)";
                    sheet.Cells["W" + tQ0].Value = (t1.Facility);
                    sheet.Cells["X" + tQ0].Value = (t1.SplitHAWB);
                    sheet.Cells["Y" + tQ0].Value = (t1.StorageCharge);
                    sheet.Cells["AF" + tQ0].Value = (t1.NCTS_Fee);
                    sheet.Cells["AG" + tQ0].Value = (t1.GhiChu);
                    sheet.Cells["AH" + tQ0].Value = (t1.CM);

                    sheet.Cells["Z" + tQ0].Value = ("0");
                    sheet.Cells["AA" + tQ0].Formula = "SUM(T" + tQ0 + ":Y" + tQ0 + ")";
                    // Date plus time out, minus date plus time in, gives elapsed time as an Excel
                    // serial in days. For example 1.25 shows as "1 06:00" under the "d hh:mm"
                    // format set below.
                    sheet.Cells["AB" + tQ0].Formula = "I" + tQ0 + "+ J" + tQ0 + "-G" + tQ0 + "-H" + tQ0;
                    // WEEKDAY with type 1 returns 1 for Sunday and 7 for Saturday. A weekend date,
                    // or a date listed in $BB$10:$BD$13, gets a flat 30%. Otherwise the rate in BE
                    // is taken from the row whose BC and BD bounds strictly enclose the time in J.
                    // A time equal to a bound matches no row and yields 0.
                    sheet.Cells["AC" + tQ0].Formula = "IF(OR(WEEKDAY(I" + tQ0 + ",1)=1,WEEKDAY(I" + tQ0 + ",1)=7,COUNTIF($BB$10:$BD$13,I" + tQ0 + ")=1),30%,SUMPRODUCT(($BC$2:$BC$5<J" + tQ0 + ")*($BD$2:$BD$5>J" + tQ0 + ")*($BE$2:$BE$5)))";
                    sheet.Row(tQ1).Height = 20;


                    // Each row here mirrors the same row number on the sheet named IMP. Both
                    // sheets start data at row 16, so the row numbers must stay aligned.
                    sheet3.Cells["A" + tQ0].Formula = "IMP!A" + tQ0;
                    sheet3.Cells["B" + tQ0].Formula = "IMP!B" + tQ0;
                    sheet3.Cells["C" + tQ0].Formula = "IMP!C" + tQ0;
                    sheet3.Cells["D" + tQ0].Formula = "IMP!G" + tQ0;
                    sheet3.Cells["E" + tQ0].Formula = "IMP!H" + tQ0;
                    sheet3.Cells["F" + tQ0].Formula = "IMP!I" + tQ0;
                    sheet3.Cells["G" + tQ0].Formula = "IMP!J" + tQ0;
                    sheet3.Cells["H" + tQ0].Formula = "IMP!K" + tQ0;
                    sheet3.Cells["I" + tQ0].Formula = "IMP!S" + tQ0;
                    sheet3.Cells["J" + tQ0].Formula = "IMP!T" + tQ0;
                    sheet3.Cells["K" + tQ0].Formula = "IMP!T" + tQ0;
                    sheet3.Cells["L" + tQ0].Formula = "SUM(IMP!U" + tQ0 + ":W" + tQ0 + ")";
                    sheet3.Cells["M" + tQ0].Formula = "SUM(I" + tQ0 + ":L" + tQ0 + ")";

                    tQ1 += 1;
                }

                // Fixed height for the three summary rows that follow the data.
                sheet.Row(tQ1).Height = 20;
                sheet.Row(tQ1 + 1).Height = 20;
                sheet.Row(tQ1 + 2).Height = 20;
                sheet.Cells["A16:A" + seX4_CNCITM_IMP].Style.Numberformat.Format = "0";
                sheet.Cells["G16:G" + seX4_CNCITM_IMP].Style.Numberformat.Format = "dd/MM/yyyy";
                sheet.Cells["H16:H" + seX4_CNCITM_IMP].Style.Numberformat.Format = "hh:mm";
                sheet.Cells["I16:I" + seX4_CNCITM_IMP].Style.Numberformat.Format = "dd/MM/yyyy";
                sheet.Cells["J16:J" + seX4_CNCITM_IMP].Style.Numberformat.Format = "hh:mm";
                // These ranges end at tQ1, so they also format the Total row.
                sheet.Cells["K16:K" + (tQ1).ToString()].Style.Numberformat.Format = "0";
                sheet.Cells["L16:L" + (tQ1).ToString()].Style.Numberformat.Format = "_(* #,##0.0_);_(* (#,##0.0);_(* \"-\"??_);_(@_)";
                sheet.Cells["P16:R" + (tQ1).ToString()].Style.Numberformat.Format = "0";
                sheet.Cells["AB16:AB" + seX4_CNCITM_IMP].Style.Numberformat.Format = "d hh:mm";
                sheet.Cells["AC16:AC" + seX4_CNCITM_IMP].Style.Numberformat.Format = "0%";

                // B to D are merged on each summary row so the labels span the identifier columns.
                sheet.Cells["B" + tQ1.ToString() + ":D" + tQ1.ToString()].Merge = true;
                sheet.Cells["B" + (tQ1 + 1).ToString() + ":D" + (tQ1 + 1).ToString()].Merge = true;
                sheet.Cells["B" + (tQ1 + 2).ToString() + ":D" + (tQ1 + 2).ToString()].Merge = true;

                sheet.Cells["B" + (tQ1).ToString()].Value = ("Cộng/ Total:");
                sheet.Cells["B" + (tQ1 + 1).ToString()].Value = ("Thuế GTGT/ VAT Tax:");
                // Stored as text for display. Changing the rate means editing the *10% formulas.
                sheet.Cells["E" + (tQ1 + 1).ToString()].Value = ("10%");
                sheet.Cells["B" + (tQ1 + 2).ToString()].Value = ("Tổng cộng/ Total amount:");
                sheet.Cells["U" + tQ1.ToString()].Formula = "SUM(U16:U" + tQ0 + ")";
                sheet.Cells["V" + tQ1.ToString()].Formula = "SUM(V16:V" + tQ0 + ")";
                sheet.Cells["W" + tQ1.ToString()].Formula = "SUM(W16:W" + tQ0 + ")";
                sheet.Cells["X" + tQ1.ToString()].Formula = "SUM(X16:X" + tQ0 + ")";
                sheet.Cells["Y" + tQ1.ToString()].Formula = "SUM(Y16:Y" + tQ0 + ")";
                sheet.Cells["Z" + tQ1.ToString()].Formula = "SUM(Z16:Z" + tQ0 + ")";
                sheet.Cells["AA" + tQ1.ToString()].Formula = "SUM(AA16:AA" + tQ0 + ")";
                // The VAT row holds 10% of the total above it, and the next row adds the two. For
                // example, a total of 1,000,000 gives VAT of 100,000 and a grand total of
                // 1,100,000. The 10% text in column E is only a label and is not used by these
                // formulas.
                sheet.Cells["U" + (tQ1 + 1).ToString()].Formula = "U" + tQ1.ToString() + "*10%";
                sheet.Cells["V" + (tQ1 + 1).ToString()].Formula = "V" + tQ1.ToString() + "*10%";
                sheet.Cells["W" + (tQ1 + 1).ToString()].Formula = "W" + tQ1.ToString() + "*10%";
                sheet.Cells["X" + (tQ1 + 1).ToString()].Formula = "X" + tQ1.ToString() + "*10%";
                sheet.Cells["Y" + (tQ1 + 1).ToString()].Formula = "Y" + tQ1.ToString() + "*10%";
                sheet.Cells["Z" + (tQ1 + 1).ToString()].Formula = "Z" + tQ1.ToString() + "*10%";
                sheet.Cells["AA" + (tQ1 + 1).ToString()].Formula = "AA" + tQ1.ToString() + "*10%";
                sheet.Cells["U" + (tQ1 + 2).ToString()].Formula = "U" + tQ1.ToString() + "+U" + (tQ1 + 1).ToString();
                sheet.Cells["V" + (tQ1 + 2).ToString()].Formula = "V" + tQ1.ToString() + "+V" + (tQ1 + 1).ToString();
                sheet.Cells["W" + (tQ1 + 2).ToString()].Formula = "W" + tQ1.ToString() + "+W" + (tQ1 + 1).ToString();
                sheet.Cells["X" + (tQ1 + 2).ToString()].Formula = "X" + tQ1.ToString() + "+X" + (tQ1 + 1).ToString();
                sheet.Cells["Y" + (tQ1 + 2).ToString()].Formula = "Y" + tQ1.ToString() + "+Y" + (tQ1 + 1).ToString();
                sheet.Cells["Z" + (tQ1 + 2).ToString()].Formula = "Z" + tQ1.ToString() + "+Z" + (tQ1 + 1).ToString();
                sheet.Cells["AA" + (tQ1 + 2).ToString()].Formula = "AA" + tQ1.ToString() + "+AA" + (tQ1 + 1).ToString();
                // Bold covers the three total rows and the signature rows down to tQ1 + 5.
                sheet.Cells["B" + tQ1.ToString() + ":AA" + (tQ1 + 5).ToString()].Style.Font.Bold = true;
                sheet.Cells["U16:AA" + (tQ1 + 2).ToString()].Style.Numberformat.Format = "_(* #,##0_);_(* (#,##0);_(* \"-\"??_);_(@_)";

                // The signature block sits from tQ1 + 4 to tQ1 + 10, leaving row tQ1 + 3 blank
                // below the grand total.
                sheet.Row(tQ1 + 4).Style.Font.Size = 11;
                sheet.Row(tQ1 + 5).Style.Font.Size = 12;
                sheet.Cells["B" + (tQ1 + 5).ToString() + ":F" + (tQ1 + 5).ToString()].Merge = true;
                sheet.Cells["B" + (tQ1 + 5).ToString()].Value = (tF3);
                sheet.Cells["J" + (tQ1 + 5).ToString() + ":U" + (tQ1 + 5).ToString()].Merge = true;
                sheet.Cells["J" + (tQ1 + 5).ToString()].Value = (tF4);
                sheet.Cells["V" + (tQ1 + 4).ToString() + ":Z" + (tQ1 + 4).ToString()].Merge = true;
                sheet.Cells["V" + (tQ1 + 4).ToString()].Value = (tF6);
                sheet.Cells["V" + (tQ1 + 4).ToString()].Style.Font.Italic = true;
                sheet.Cells["V" + (tQ1 + 5).ToString() + ":Z" + (tQ1 + 5).ToString()].Merge = true;
                sheet.Cells["V" + (tQ1 + 5).ToString()].Value = (tF5);
                // Centering covers the whole signature area, including the name row at tQ1 + 10.
                sheet.Cells["B" + (tQ1 + 4).ToString() + ":Z" + (tQ1 + 10).ToString()].Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                sheet.Cells["J" + (tQ1 + 10).ToString() + ":U" + (tQ1 + 10).ToString()].Merge = true;
                sheet.Cells["J" + (tQ1 + 10).ToString()].Value = (tF7);
                sheet.Cells["J" + (tQ1 + 10).ToString()].Style.Font.Size = 11;
                sheet.Cells["J" + (tQ1 + 10).ToString()].Style.Font.Italic = true;
                
                // Computes this sheet's formulas so that cached results are saved in the file.
                // Cells on the third and second sheets that point here read those results.
                sheet.Calculate();
                
                sheet.Cells["A1:BE" + (tQ1 + 10).ToString()].Style.Font.Name = "Time New Roman";
                    
                // Data rows get side borders and dotted row separators. The total rows get full
                // thin borders below.
                using (var range = sheet.Cells["A16:AA" + seX4_CNCITM_IMP])
                {
                    range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    range.Style.Border.Bottom.Style = ExcelBorderStyle.Dotted;
                }
                sheet.Cells["A" + tQ1.ToString() + ":AA" + (tQ1 + 2).ToString()].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                sheet.Cells["A" + tQ1.ToString() + ":AA" + (tQ1 + 2).ToString()].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                sheet.Cells["A" + tQ1.ToString() + ":AA" + (tQ1 + 2).ToString()].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                sheet.Cells["A" + tQ1.ToString() + ":AA" + (tQ1 + 2).ToString()].Style.Border.Right.Style = ExcelBorderStyle.Thin;

                // Vertical centering runs through column AD, past the AA edge of the bordered
                // table.
                sheet.Cells["A16:AD" + (tQ1 + 5).ToString()].Style.VerticalAlignment = ExcelVerticalAlignment.Center;

                //----------------------------------SHEET3------------------//
                sheet3.Cells["A1:M" + (tQ1 + 10).ToString()].Style.Font.Name = "Time New Roman";
                // Formats follow the mirrored columns. D and E here hold the date and time taken
                // from IMP G and H.
                sheet3.Cells["A16:A" + seX4_CNCITM_IMP].Style.Numberformat.Format = "0";
                sheet3.Cells["D16:D" + seX4_CNCITM_IMP].Style.Numberformat.Format = "dd/MM/yyyy";
                sheet3.Cells["E16:E" + seX4_CNCITM_IMP].Style.Numberformat.Format = "hh:mm";
                sheet3.Cells["F16:F" + (tQ1).ToString()].Style.Numberformat.Format = "0";
                sheet3.Cells["G16:G" + (tQ1).ToString()].Style.Numberformat.Format = "_(* #,##0.0_);_(* (#,##0.0);_(* \"-\"??_);_(@_)";

                sheet3.Cells["B" + tQ1.ToString() + ":C" + tQ1.ToString()].Merge = true;
                sheet3.Cells["B" + (tQ1 + 1).ToString() + ":C" + (tQ1 + 1).ToString()].Merge = true;
                sheet3.Cells["B" + (tQ1 + 2).ToString() + ":C" + (tQ1 + 2).ToString()].Merge = true;

                sheet3.Cells["B" + (tQ1).ToString()].Value = ("Cộng/ Total:");
                sheet3.Cells["B" + (tQ1 + 1).ToString()].Value = ("Thuế GTGT/ VAT Tax:");
                sheet3.Cells["B" + (tQ1 + 2).ToString()].Value = ("Tổng cộng/ Total amount:");
                sheet3.Cells["I" + tQ1.ToString()].Formula = "SUM(I16:I" + tQ0 + ")";
                sheet3.Cells["J" + tQ1.ToString()].Formula = "SUM(J16:J" + tQ0 + ")";
                sheet3.Cells["K" + tQ1.ToString()].Formula = "SUM(K16:K" + tQ0 + ")";
                sheet3.Cells["L" + tQ1.ToString()].Formula = "SUM(L16:L" + tQ0 + ")";
                sheet3.Cells["M" + tQ1.ToString()].Formula = "SUM(M16:M" + tQ0 + ")";
                sheet3.Cells["I" + (tQ1 + 1).ToString()].Formula = "I" + tQ1.ToString() + "*10%";
                sheet3.Cells["J" + (tQ1 + 1).ToString()].Formula = "J" + tQ1.ToString() + "*10%";
                sheet3.Cells["K" + (tQ1 + 1).ToString()].Formula = "K" + tQ1.ToString() + "*10%";
                sheet3.Cells["L" + (tQ1 + 1).ToString()].Formula = "L" + tQ1.ToString() + "*10%";
                sheet3.Cells["M" + (tQ1 + 1).ToString()].Formula = "M" + tQ1.ToString() + "*10%";
                sheet3.Cells["I" + (tQ1 + 2).ToString()].Formula = "I" + tQ1.ToString() + "+I" + (tQ1 + 1).ToString();
                sheet3.Cells["J" + (tQ1 + 2).ToString()].Formula = "J" + tQ1.ToString() + "+J" + (tQ1 + 1).ToString();
                sheet3.Cells["K" + (tQ1 + 2).ToString()].Formula = "K" + tQ1.ToString() + "+K" + (tQ1 + 1).ToString();
                sheet3.Cells["L" + (tQ1 + 2).ToString()].Formula = "L" + tQ1.ToString() + "+L" + (tQ1 + 1).ToString();
                sheet3.Cells["M" + (tQ1 + 2).ToString()].Formula = "M" + tQ1.ToString() + "+M" + (tQ1 + 1).ToString();
                sheet3.Cells["B" + tQ1.ToString() + ":M" + (tQ1 + 5).ToString()].Style.Font.Bold = true;
                sheet3.Cells["I16:M" + (tQ1 + 2).ToString()].Style.Numberformat.Format = "_(* #,##0_);_(* (#,##0);_(* \"-\"??_);_(@_)";

                sheet3.Row(tQ1 + 4).Style.Font.Size = 11;
                sheet3.Row(tQ1 + 5).Style.Font.Size = 12;
                sheet3.Cells["B" + (tQ1 + 5).ToString() + ":C" + (tQ1 + 5).ToString()].Merge = true;
                sheet3.Cells["B" + (tQ1 + 5).ToString()].Value = (tF3);
                sheet3.Cells["F" + (tQ1 + 5).ToString() + ":J" + (tQ1 + 5).ToString()].Merge = true;
                sheet3.Cells["F" + (tQ1 + 5).ToString()].Value = (tF4);
                // The signature layout mirrors the first sheet, but the merges are narrowed to fit
                // columns A to M.
                sheet3.Cells["K" + (tQ1 + 4).ToString() + ":M" + (tQ1 + 4).ToString()].Merge = true;
                sheet3.Cells["K" + (tQ1 + 4).ToString()].Value = (tF6);
                sheet3.Cells["K" + (tQ1 + 4).ToString()].Style.Font.Italic = true;
                sheet3.Cells["K" + (tQ1 + 5).ToString() + ":M" + (tQ1 + 5).ToString()].Merge = true;
                sheet3.Cells["K" + (tQ1 + 5).ToString()].Value = (tF5);
                sheet3.Cells["B" + (tQ1 + 4).ToString() + ":M" + (tQ1 + 10).ToString()].Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                sheet3.Cells["F" + (tQ1 + 10).ToString() + ":J" + (tQ1 + 10).ToString()].Merge = true;
                sheet3.Cells["F" + (tQ1 + 10).ToString()].Value = (tF7);
                sheet3.Cells["F" + (tQ1 + 10).ToString()].Style.Font.Size = 11;
                sheet3.Cells["F" + (tQ1 + 10).ToString()].Style.Font.Italic = true;

                using (var range = sheet3.Cells["A16:M" + seX4_CNCITM_IMP])
                {
                    range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    range.Style.Border.Bottom.Style = ExcelBorderStyle.Dotted;
                }
                sheet3.Cells["A" + tQ1.ToString() + ":M" + (tQ1 + 2).ToString()].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                sheet3.Cells["A" + tQ1.ToString() + ":M" + (tQ1 + 2).ToString()].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                sheet3.Cells["A" + tQ1.ToString() + ":M" + (tQ1 + 2).ToString()].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                sheet3.Cells["A" + tQ1.ToString() + ":M" + (tQ1 + 2).ToString()].Style.Border.Right.Style = ExcelBorderStyle.Thin;

                //----------------------------------SHEET2------------------//
                tQ1 = 4;
                foreach (AIR_CNCITM_AIRMOBILE t1 in cre_AIR_CNCITM_AIRMOBILEs)
                {
                    tQ0 = (tQ1).ToString();
                    // Y copies U on the same row, and BC later adds Y on top of the VAT-inclusive
                    // total in BB.
                    sheet2.Cells["Y" + tQ0].Formula = "U" + tQ0;
                    sheet2.Cells["AA" + tQ0].Value = ("0");
                    sheet2.Cells["AC" + tQ0].Formula = "VLOOKUP(H" + tQ0 + ",BK!$C$16:$M$" + seX4_CNCITM_IMP + ",9,0)";
                    sheet2.Cells["AL" + tQ0].Formula = "VLOOKUP(H" + tQ0 + ",BK!$C$16:$M$" + seX4_CNCITM_IMP + ",7,0)";
                    sheet2.Cells["AN" + tQ0].Formula = "VLOOKUP(H" + tQ0 + ",BK!$C$16:$M$" + seX4_CNCITM_IMP + ",8,0)";
                    // Net amount for the row as a sum of the listed fee columns. Any fee column
                    // left out of this list is not billed.
                    sheet2.Cells["AZ" + tQ0].Formula = "AA" + tQ0 + "+AB" + tQ0 + "+AC" + tQ0 + "+AD" + tQ0 + "+AF" + tQ0 + "+AG" + tQ0 + "+AJ" + tQ0 + "+AL" + tQ0 + "+AN" + tQ0 + "+AP" + tQ0 + "+AR" + tQ0 + "+AT" + tQ0 + "+AV" + tQ0 + "+AX" + tQ0 + "+AH" + tQ0;
                    // BA is 10% VAT on AZ, and BB is net plus VAT.
                    sheet2.Cells["BA" + tQ0].Formula = "AZ" + tQ0 + "*0.1";
                    sheet2.Cells["BB" + tQ0].Formula = "AZ" + tQ0 + "+BA" + tQ0;
                    sheet2.Cells["BC" + tQ0].Formula = "+BB" + tQ0 + "+Y" + tQ0;
                    tQ1 += 1;
                }
                
                sheet2.Cells["A:A" + tQ0].Style.Numberformat.Format = "0";
                sheet2.Cells["D:D" + tQ0].Style.Numberformat.Format = "[$-en-US]d-mmm-yy;@";

                // tQ1 is now one row below the last second-sheet row, so the totals go directly
                // under the data.
                sheet2.Cells["Y" + (tQ1).ToString()].Formula = "SUM(Y4:Y" + tQ0 + ")";
                sheet2.Cells["AC" + (tQ1).ToString()].Formula = "SUM(AC4:AC" + tQ0 + ")";
                sheet2.Cells["AL" + (tQ1).ToString()].Formula = "SUM(AL4:AL" + tQ0 + ")";
                sheet2.Cells["AN" + (tQ1).ToString()].Formula = "SUM(AN4:AN" + tQ0 + ")";
                sheet2.Cells["AZ" + (tQ1).ToString()].Formula = "SUM(AZ4:AZ" + tQ0 + ")";
                sheet2.Cells["BA" + (tQ1).ToString()].Formula = "SUM(BA4:BA" + tQ0 + ")";
                sheet2.Cells["BB" + (tQ1).ToString()].Formula = "SUM(BB4:BB" + tQ0 + ")";
                sheet2.Cells["BC" + (tQ1).ToString()].Formula = "SUM(BC4:BC" + tQ0 + ")";

                // The pattern shows digits as three, a dash, then two groups of four. It only
                // changes display, not the stored value.
                sheet2.Cells["G4:G" + tQ0].Style.Numberformat.Format = "000\"-\"0000 0000";
                sheet2.Cells["L4:N" + (tQ1).ToString()].Style.Numberformat.Format = "0.0";

                sheet2.Cells["Y4:Y" + (tQ1).ToString()].Style.Numberformat.Format = "###,###,##0";
                sheet2.Cells["AA4:AA" + (tQ1).ToString()].Style.Numberformat.Format = "_-* #,##0_-;-* #,##0_-;_-* \"-\"_-;_-@_-";
                sheet2.Cells["AC4:AC" + (tQ1).ToString()].Style.Numberformat.Format = "#,##0";
                sheet2.Cells["AL4:AL" + (tQ1).ToString()].Style.Numberformat.Format = "#,##0";
                sheet2.Cells["AN4:AN" + (tQ1).ToString()].Style.Numberformat.Format = "#,##0";
                sheet2.Cells["AZ4:BC" + (tQ1).ToString()].Style.Numberformat.Format = "#,##0";

                // Borders run from row 4 to count + 3, the same range the rows above filled.
                using (var range = sheet2.Cells["A4:BC" + seX4_CNCITM_AIRMOBILE])
                {
                    range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    range.Style.Border.Bottom.Style = ExcelBorderStyle.Dotted;
                }
                sheet2.Cells["A" + tQ1 + ":BC" + tQ1.ToString()].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                sheet2.Cells["A" + tQ1 + ":BC" + tQ1.ToString()].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                sheet2.Cells["A" + tQ1 + ":BC" + tQ1.ToString()].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                sheet2.Cells["A" + tQ1 + ":BC" + tQ1.ToString()].Style.Border.Right.Style = ExcelBorderStyle.Thin;
                // Yellow fill marks the totals row on the second sheet.
                sheet2.Cells["A" + tQ1 + ":BC" + tQ1.ToString()].Style.Fill.BackgroundColor.SetColor(Color.Yellow);

                // Computes the third sheet after all of its own cells have been written, so its
                // totals are cached in the saved file.
                sheet3.Calculate();
                package.Save();
                // The saved workbook is returned as a stream rather than written to disk.
                return package.Stream;
            }
        }
    }
}

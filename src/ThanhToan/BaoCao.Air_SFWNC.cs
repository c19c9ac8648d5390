/*
 * Builds an Excel statement of air cargo handling charges from two lists of records, starting from
 * an .xlsx template fetched over FTP. Import records are written one per row from row 16 of the
 * first worksheet, with charge formulas beside them. Each of those rows is mirrored by formulas on
 * the third worksheet, which the formulas call BK. AirMobile records are bulk-loaded from row 4 of
 * the second worksheet and then get formulas that look up their charges in BK. Each sheet then
 * gets totals, and the first and third also get a 10% VAT line and a signature block below the
 * last data row; those two sheets are recalculated before the package is saved and its stream
 * returned.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Net;
using System.IO;
using OfficeOpenXml;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using Ionic.Zlib;
using DevExpress.XtraReports.Web;

namespace IXROLIX.ThanhToan
{
    public partial class BaoCao : System.Web.UI.Page
    {
        /// <summary>
        /// Takes the import rows and the AirMobile rows for one statement and returns the filled
        /// workbook as a stream. Both lists are read for Count, so neither may be null. Either may
        /// be empty, and an empty list still leaves one blank data row. Nothing is written back to
        /// the server; the result exists only in the returned stream.
        /// </summary>
        private static Stream Create_AirSFWNCBaoCaoExcelFile(List<AIR_SFWNC_IMP> cre_AIR_SFWNC_IMPs
            , List<AIR_SFWNC_AIRMOBILE> cre_AIR_SFWNC_AIRMOBILEs)
        {
            var client = new WebClient();
            String FileNameBase = "";
            byte[] data = null;
            String folder = "BAOCAO/TEMP";

            // The FTP login comes from the FTPUsername and FTPPassword app settings, and the
            // template path is the ftp prefix followed by BAOCAO/TEMP.
            client.Credentials = new System.Net.NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            FileNameBase = ftp + folder + "/HCS_IXROLIX_SFWNC_TEMP.xlsx";
            try
            {
                // A failed download reaches the caller as the WebException itself, so without the
                // template the method produces no workbook.
                data = client.DownloadData(FileNameBase);
            }
            catch (WebException)
            { throw; }

            // The template is opened from its downloaded bytes in memory, so every edit below
            // changes only this copy.
            using (var package = new OfficeOpenXml.ExcelPackage(new System.IO.MemoryStream(data)))
            {
                package.Workbook.Properties.Author = "Tran Minh";
                package.Workbook.Properties.Title = "";
                package.Workbook.Properties.Comments = "";
                // Worksheets are taken by position 1 to 3, so the template must keep its sheets in
                // that order. The formulas below address the first one by the name IMP and the
                // third by the name BK, so those names must match too.
                var wks = package.Workbook.Worksheets[1];
                var wksAIRMOBILE = package.Workbook.Worksheets[2];
                var wksBK = package.Workbook.Worksheets[3];
                // LoadFromCollection writes each AirMobile record's properties across the columns
                // from A, one record per row from row 4, with no header row. The later loop adds
                // formula columns from Y onward to these same rows, so the property order of the
                // record type fixes which column each formula reads.
                wksAIRMOBILE.Cells["A4"].LoadFromCollection(cre_AIR_SFWNC_AIRMOBILEs, false);
                // Import data starts at row 16, so the last data row is count + 15. For example, 3
                // shipments fill rows 16 to 18 and Last_row is "18"; with none it is "16", one
                // blank row. The BK lookup ranges below use this bound too.
                String Last_row = (Math.Max(cre_AIR_SFWNC_IMPs.Count, 1) + 15).ToString();
                // AirMobile data starts at row 4, so 2 orders give "5" and none gives "4". This
                // value bounds only the AirMobile border range.
                String Last_row_AIRMOBILE = (Math.Max(cre_AIR_SFWNC_AIRMOBILEs.Count, 1) + 3).ToString();
                // row walks the import rows. row_str keeps the text of the last row written, and
                // it later closes every total range on IMP and BK.
                int row = 16;
                String row_str = row.ToString();
                // These fixed bilingual captions are reused by both signature blocks, so the two
                // sheets show the same wording.
                String UnderSignPerson = "Người mua hàng/ Customer";
                String SellerSignPerson = "Người bán hàng/ Seller";
                String DirectorSignPerson = "Thủ trưởng đơn vị/ Director";
                String today = "Bắc Ninh, ngày    tháng    năm 2019";
                String SellerPerson = "Lê Thu Hà";
                // Each import record fills one row: plain values in A to T and W to Z, formulas in
                // U, V and AA to AC, and a matching BK row of formulas that read the same row on
                // IMP.
                foreach (AIR_SFWNC_IMP dr in cre_AIR_SFWNC_IMPs)
                {
                    row_str = row.ToString();
                    wks.Cells["A" + row_str].Value = dr.No;
                    wks.Cells["B" + row_str].Value = dr.MAWB;
                    wks.Cells["C" + row_str].Value = dr.HAWB;
                    wks.Cells["D" + row_str].Value = dr.SoToKhai;
                    wks.Cells["E" + row_str].Value = "";
                    wks.Cells["F" + row_str].Value = dr.ChuyenBayTT;
                    wks.Cells["G" + row_str].Value = dr.NgayBayTT;
                    wks.Cells["H" + row_str].Value = dr.GioBayTT;
                    wks.Cells["I" + row_str].Value = dr.NgayXuat;
                    wks.Cells["J" + row_str].Value = dr.GioXuat;
                    wks.Cells["K" + row_str].Value = dr.SoKienThuc;
                    wks.Cells["L" + row_str].Value = dr.SoCanThuc;
                    wks.Cells["M" + row_str].Value = dr.Code;
                    wks.Cells["N" + row_str].Value = dr.MaGiaoHang;
                    wks.Cells["O" + row_str].Value = dr.TachBill;
                    wks.Cells["P" + row_str].Value = dr.MaKho;
                    wks.Cells["Q" + row_str].Value = dr.StorageDayBefore;
                    wks.Cells["R" + row_str].Value = dr.MaPhieuGiaoHang;
                    wks.Cells["S" + row_str].Value = dr.TaiTrong;
                    wks.Cells["T" + row_str].Value = dr.GhiChu;

                    //Các công thức
                    wks.Cells["U" + row_str].Formula = "IF(OR(M" + row_str + "=\"EXP1\",M" + row_str + "=\"EXP2\"),$AD$4,$AD$3)";
                    // The U formula just above takes the AD4 rate when column M is EXP1 or EXP2,
                    // and AD3 otherwise. V charges the AS12:AX13 table price for a Q value only at
                    // its first occurrence, because COUNTIF over the growing range from Q16 to
                    // this row is 1 only the first time. For example, if Q16 and Q18 hold the same
                    // value, V16 gets the price and V18 gets 0. The HLOOKUP is exact, so a Q value
                    // missing from AS12:AX12 shows #N/A.
                    wks.Cells["V" + row_str].Formula = "IF(COUNTIF($Q$16:Q" + row_str + ",Q" + row_str + ")=1,HLOOKUP(Q" + row_str + ",$AS$12:$AX$13,2,0),0)";
                    wks.Cells["W" + row_str].Value = dr.Facility;
                    wks.Cells["X" + row_str].Value = dr.SplitHAWB;
                    wks.Cells["Y" + row_str].Value = dr.StorageCharge;
                    wks.Cells["Z" + row_str].Value = "0";

                    // AA adds columns T through Y of this row. Excel's SUM over a range skips
                    // cells that hold text.
                    wks.Cells["AA" + row_str].Formula = "SUM(T" + row_str + ":Y" + row_str + ")";
                    // AB is the time from flight date plus time (G+H) to release date plus time
                    // (I+J), as a fraction of a day. For example, 1 March 22:00 to 3 March 08:00
                    // gives 34 hours, or about 1.4167, which the d hh:mm format shows as 1 10:00.
                    wks.Cells["AB" + row_str].Formula = "I" + row_str + "+ J" + row_str + "-G" + row_str + "-H" + row_str;
                    wks.Cells["AC" + row_str].Formula = "IF(OR(WEEKDAY(I" + row_str + ",1)=1,WEEKDAY(I" + row_str + ",1)=7,COUNTIF($BB$10:$BD$13,I" + row_str + ")=1),30%,SUMPRODUCT(($BC$2:$BC$5<J" + row_str + ")*($BD$2:$BD$5>J" + row_str + ")*($BE$2:$BE$5)))";

                    wks.Row(row).Height = 20;
                    // The BK row mirrors this IMP row only by reference, so edits on IMP flow
                    // through to it. BK column C holds IMP column C, and the AirMobile lookups
                    // later search that column.
                    wksBK.Cells["A" + row_str].Formula = "IMP!A" + row_str;
                    wksBK.Cells["B" + row_str].Formula = "IMP!B" + row_str;
                    wksBK.Cells["C" + row_str].Formula = "IMP!C" + row_str;
                    wksBK.Cells["D" + row_str].Formula = "IMP!G" + row_str;
                    wksBK.Cells["E" + row_str].Formula = "IMP!H" + row_str;
                    wksBK.Cells["F" + row_str].Formula = "IMP!I" + row_str;
                    wksBK.Cells["G" + row_str].Formula = "IMP!J" + row_str;
                    wksBK.Cells["H" + row_str].Formula = "IMP!K" + row_str;
                    wksBK.Cells["I" + row_str].Formula = "IMP!S" + row_str;
                    wksBK.Cells["J" + row_str].Formula = "IMP!T" + row_str;
                    wksBK.Cells["K" + row_str].Formula = "IMP!T" + row_str;
                    wksBK.Cells["L" + row_str].Formula = "SUM(IMP!U" + row_str + ":W" + row_str + ")";
                    wksBK.Cells["M" + row_str].Formula = "SUM(I" + row_str + ":L" + row_str + ")";
                    row++;                    
                }
                // After the loop, row is one past the last import row, that is count + 16. With an
                // empty list it would be 16, and Math.Max raises it to 17 so that row 16 stays a
                // blank data row. The total, VAT and grand total lines then sit at row, row+1 and
                // row+2; with 3 records they are 19, 20 and 21.
                row = Math.Max(row, 17);
                wks.Row(row).Height = 20;
                wks.Row(row + 1).Height = 20;
                wks.Row(row + 2).Height = 20;

                // The date and time columns are formatted only down to Last_row, while K, L and P
                // to R are formatted through the total row as well.
                wks.Cells["A16:A" + Last_row].Style.Numberformat.Format = "0";
                wks.Cells["G16:G" + Last_row].Style.Numberformat.Format = "dd/MM/yyyy";
                wks.Cells["H16:H" + Last_row].Style.Numberformat.Format = "hh:mm";
                wks.Cells["I16:I" + Last_row].Style.Numberformat.Format = "dd/MM/yyyy";
                wks.Cells["J16:J" + Last_row].Style.Numberformat.Format = "hh:mm";
                wks.Cells["K16:K" + row.ToString()].Style.Numberformat.Format = "0";
                wks.Cells["L16:L" + row.ToString()].Style.Numberformat.Format = "_(* #,##0.0_);_(* (#,##0.0);_(* \"-\"??_);_(@_)";
                wks.Cells["P16:R" + row.ToString()].Style.Numberformat.Format = "0";
                wks.Cells["AB16:AB" + Last_row].Style.Numberformat.Format = "d hh:mm";
                wks.Cells["AC16:AC" + Last_row].Style.Numberformat.Format = "0%";
                //Set Value and gridlines
                wks.Cells["B" + row.ToString() + ":D" + row.ToString()].Merge = true;
                wks.Cells["B" + (row + 1).ToString() + ":D" + (row + 1).ToString()].Merge = true;
                wks.Cells["B" + (row + 2).ToString() + ":D" + (row + 2).ToString()].Merge = true;
                wks.Cells["B" + row.ToString()].Value = "Cộng/ Total:";
                wks.Cells["B" + (row + 1).ToString()].Value = "Thuế GTGT/ VAT Tax:";
                wks.Cells["E" + (row + 1).ToString()].Value = "10%";
                wks.Cells["B" + (row + 2).ToString()].Value = "Tổng cộng/ Total amount:";
                // Each column total sums from row 16 to row_str, the last data row (count + 15, or
                // 16 when the list is empty), so a total never includes its own cell.
                wks.Cells["U" + row.ToString()].Formula = "SUM(U16:U" + row_str + ")";
                wks.Cells["V" + row.ToString()].Formula = "SUM(V16:V" + row_str + ")";
                wks.Cells["W" + row.ToString()].Formula = "SUM(W16:W" + row_str + ")";
                wks.Cells["X" + row.ToString()].Formula = "SUM(X16:X" + row_str + ")";
                wks.Cells["Y" + row.ToString()].Formula = "SUM(Y16:Y" + row_str + ")";
                wks.Cells["Z" + row.ToString()].Formula = "SUM(Z16:Z" + row_str + ")";
                wks.Cells["AA" + row.ToString()].Formula = "SUM(AA16:AA" + row_str + ")";
                // The VAT line is a flat 10% of each total, and the grand total line adds the
                // total and the VAT.
                wks.Cells["U" + (row + 1).ToString()].Formula = "U" + row.ToString() + "*10%";
                wks.Cells["V" + (row + 1).ToString()].Formula = "V" + row.ToString() + "*10%";
                wks.Cells["W" + (row + 1).ToString()].Formula = "W" + row.ToString() + "*10%";
                wks.Cells["X" + (row + 1).ToString()].Formula = "X" + row.ToString() + "*10%";
                wks.Cells["Y" + (row + 1).ToString()].Formula = "Y" + row.ToString() + "*10%";
                wks.Cells["Z" + (row + 1).ToString()].Formula = "Z" + row.ToString() + "*10%";
                wks.Cells["AA" + (row + 1).ToString()].Formula = "AA" + row.ToString() + "*10%";
                wks.Cells["U" + (row + 2).ToString()].Formula = "U" + row.ToString() + "+U" + (row + 1).ToString();
                wks.Cells["V" + (row + 2).ToString()].Formula = "V" + row.ToString() + "+V" + (row + 1).ToString();
                wks.Cells["W" + (row + 2).ToString()].Formula = "W" + row.ToString() + "+W" + (row + 1).ToString();
                wks.Cells["X" + (row + 2).ToString()].Formula = "X" + row.ToString() + "+X" + (row + 1).ToString();
                wks.Cells["Y" + (row + 2).ToString()].Formula = "Y" + row.ToString() + "+Y" + (row + 1).ToString();
                wks.Cells["Z" + (row + 2).ToString()].Formula = "Z" + row.ToString() + "+Z" + (row + 1).ToString();
                wks.Cells["AA" + (row + 2).ToString()].Formula = "AA" + row.ToString() + "+AA" + (row + 1).ToString();
                wks.Cells["B" + row.ToString() + ":AA" + (row + 5).ToString()].Style.Font.Bold = true;
                wks.Cells["U16:AA" + (row + 2).ToString()].Style.Numberformat.Format = "_(* #,##0_);_(* (#,##0);_(* \"-\"??_);_(@_)";
                wks.Row(row + 4).Style.Font.Size = 11;
                wks.Row(row + 5).Style.Font.Size = 12;
                // The signature block is placed relative to the total row: the place and date line
                // at row+4, the three titles at row+5 and the seller's name at row+10. Rows row+6
                // to row+9 stay empty.
                wks.Cells["B" + (row + 5).ToString() + ":F" + (row + 5).ToString()].Merge = true;
                wks.Cells["B" + (row + 5).ToString()].Value = UnderSignPerson;
                wks.Cells["J" + (row + 5).ToString() + ":U" + (row + 5).ToString()].Merge = true;
                wks.Cells["J" + (row + 5).ToString()].Value = SellerSignPerson;
                //Merge và thêm dòng ghi "Hôm nay. Người kí/Thủ trưởng đơn vị + Chữ kí"
                wks.Cells["V" + (row + 4).ToString() + ":Z" + (row + 4).ToString()].Merge = true;
                wks.Cells["V" + (row + 4).ToString()].Value = today;
                wks.Cells["V" + (row + 4).ToString()].Style.Font.Italic = true;
                wks.Cells["V" + (row + 5).ToString() + ":Z" + (row + 5).ToString()].Merge = true;
                wks.Cells["V" + (row + 5).ToString()].Value = DirectorSignPerson;
                //Canh giữa Phông size chữ và tên người kí
                wks.Cells["B" + (row + 4).ToString() + ":Z" + (row + 10).ToString()].Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                wks.Cells["J" + (row + 10).ToString() + ":U" + (row + 10).ToString()].Merge = true;
                wks.Cells["J" + (row + 10).ToString()].Value = SellerPerson;
                wks.Cells["J" + (row + 10).ToString()].Style.Font.Size = 11;
                wks.Cells["J" + (row + 10).ToString()].Style.Font.Italic = true;
                // Calculate evaluates the IMP formulas in EPPlus and stores their results in the
                // cells. It runs only after every IMP formula has been placed.
                wks.Calculate();
                // The font range reaches row+10 so that it also covers the signature block.
                wks.Cells["A1:BE" + (row + 10).ToString()].Style.Font.Name = "Time New Roman";
                // Data rows get thin side borders with dotted separators, and the three summary
                // lines are boxed in thin borders just below.
                using (var range = wks.Cells["A16:AA" + Last_row])
                {
                    range.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    range.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    range.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Dotted;
                }
                wks.Cells["A" + row.ToString() + ":AA" + (row + 2).ToString()].Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                wks.Cells["A" + row.ToString() + ":AA" + (row + 2).ToString()].Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                wks.Cells["A" + row.ToString() + ":AA" + (row + 2).ToString()].Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                wks.Cells["A" + row.ToString() + ":AA" + (row + 2).ToString()].Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                wks.Cells["A16:AD" + (row + 5).ToString()].Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;

                //------------Tạo Sheet kê khai------
                wksBK.Cells["A1:M" + (row + 10).ToString()].Style.Font.Name = "Time New Roman";
                wksBK.Cells["A16:A" + Last_row].Style.Numberformat.Format = "0";
                wksBK.Cells["D16:D" + Last_row].Style.Numberformat.Format = "dd/MM/yyyy";
                wksBK.Cells["E16:E" + Last_row].Style.Numberformat.Format = "hh:mm";
                wksBK.Cells["F16:F" + row.ToString()].Style.Numberformat.Format = "0";
                wksBK.Cells["G16:G" + row.ToString()].Style.Numberformat.Format = "_(* #,##0.0_);_(* (#,##0.0);_(* \"-\"??_);_(@_)";
                //Set Value and gridlines
                wksBK.Cells["B" + row.ToString() + ":C" + row.ToString()].Merge = true;
                wksBK.Cells["B" + (row + 1).ToString() + ":C" + (row + 1).ToString()].Merge = true;
                wksBK.Cells["B" + (row + 2).ToString() + ":C" + (row + 2).ToString()].Merge = true;
                wksBK.Cells["B" + row.ToString()].Value = "Cộng/ Total:";
                wksBK.Cells["B" + (row + 1).ToString()].Value = "Thuế GTGT/ VAT Tax:";
                wksBK.Cells["B" + (row + 2).ToString()].Value = "Tổng cộng/ Total amount:";
                // The BK totals use the same bound as IMP, from row 16 to the last import row in
                // row_str.
                wksBK.Cells["I" + row.ToString()].Formula = "SUM(I16:I" + row_str + ")";
                wksBK.Cells["J" + row.ToString()].Formula = "SUM(J16:J" + row_str + ")";
                wksBK.Cells["K" + row.ToString()].Formula = "SUM(K16:K" + row_str + ")";
                wksBK.Cells["L" + row.ToString()].Formula = "SUM(L16:L" + row_str + ")";
                wksBK.Cells["M" + row.ToString()].Formula = "SUM(M16:M" + row_str + ")";
                wksBK.Cells["I" + (row + 1).ToString()].Formula = "I" + row.ToString() + "*10%";
                wksBK.Cells["J" + (row + 1).ToString()].Formula = "J" + row.ToString() + "*10%";
                wksBK.Cells["K" + (row + 1).ToString()].Formula = "K" + row.ToString() + "*10%";
                wksBK.Cells["L" + (row + 1).ToString()].Formula = "L" + row.ToString() + "*10%";
                wksBK.Cells["M" + (row + 1).ToString()].Formula = "M" + row.ToString() + "*10%";
                wksBK.Cells["I" + (row + 2).ToString()].Formula = "I" + row.ToString() + "+I" + (row + 1).ToString();
                wksBK.Cells["J" + (row + 2).ToString()].Formula = "J" + row.ToString() + "+J" + (row + 1).ToString();
                wksBK.Cells["K" + (row + 2).ToString()].Formula = "K" + row.ToString() + "+K" + (row + 1).ToString();
                wksBK.Cells["L" + (row + 2).ToString()].Formula = "L" + row.ToString() + "+L" + (row + 1).ToString();
                wksBK.Cells["M" + (row + 2).ToString()].Formula = "M" + row.ToString() + "+M" + (row + 1).ToString();
                wksBK.Cells["B" + row.ToString() + ":M" + (row + 5).ToString()].Style.Font.Bold = true;
                wksBK.Cells["I16:M" + (row + 2).ToString()].Style.Numberformat.Format = "_(* #,##0_);_(* (#,##0);_(* \"-\"??_);_(@_)";
                wksBK.Row(row + 4).Style.Font.Size = 11;
                wksBK.Row(row + 5).Style.Font.Size = 12;
                wksBK.Cells["B" + (row + 5).ToString() + ":C" + (row + 5).ToString()].Merge = true;
                wksBK.Cells["B" + (row + 5).ToString()].Value = UnderSignPerson;
                wksBK.Cells["F" + (row + 5).ToString() + ":J" + (row + 5).ToString()].Merge = true;
                wksBK.Cells["F" + (row + 5).ToString()].Value = SellerSignPerson;
                //Merge và thêm dòng ghi "Hôm nay. Người kí/Thủ trưởng đơn vị + Chữ kí"
                wksBK.Cells["K" + (row + 4).ToString() + ":M" + (row + 4).ToString()].Merge = true;
                wksBK.Cells["K" + (row + 4).ToString()].Value = today;
                wksBK.Cells["K" + (row + 4).ToString()].Style.Font.Italic = true;
                wksBK.Cells["K" + (row + 5).ToString() + ":M" + (row + 5).ToString()].Merge = true;
                wksBK.Cells["K" + (row + 5).ToString()].Value = DirectorSignPerson;
                //Canh giữa Phông size chữ và tên người kí
                wksBK.Cells["B" + (row + 4).ToString() + ":M" + (row + 10).ToString()].Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                wksBK.Cells["F" + (row + 10).ToString() + ":J" + (row + 10).ToString()].Merge = true;
                wksBK.Cells["F" + (row + 10).ToString()].Value = SellerPerson;
                wksBK.Cells["F" + (row + 10).ToString()].Style.Font.Size = 11;
                wksBK.Cells["F" + (row + 10).ToString()].Style.Font.Italic = true;

                // The borders on BK follow the same pattern as on IMP, with dotted data separators
                // and a thin box around the summary lines.
                using (var range = wksBK.Cells["A16:M" + Last_row])
                {
                    range.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    range.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    range.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Dotted;
                }
                wksBK.Cells["A" + row.ToString() + ":M" + (row + 2).ToString()].Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                wksBK.Cells["A" + row.ToString() + ":M" + (row + 2).ToString()].Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                wksBK.Cells["A" + row.ToString() + ":M" + (row + 2).ToString()].Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                wksBK.Cells["A" + row.ToString() + ":M" + (row + 2).ToString()].Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;

                //Mở lại Sheet đơn hàng loại AirMobile
                row = 4;
                row_str = row.ToString();
                foreach (AIR_SFWNC_AIRMOBILE dr in cre_AIR_SFWNC_AIRMOBILEs)
                {
                    row_str = row.ToString();
                    wksAIRMOBILE.Cells["Y" + row_str].Formula = "U" + row_str;
                    wksAIRMOBILE.Cells["AA" + row_str].Value = "0";
                    // Each lookup searches BK column C, the HAWB copied from IMP column C, for
                    // this order's column H, over rows 16 to Last_row and with an exact match. In
                    // the C:M range, index 7 is BK I (IMP S), index 8 is BK J and index 9 is BK K
                    // (both IMP T). An order with no matching import row shows #N/A, and when two
                    // import rows share a HAWB the first one is used.
                    wksAIRMOBILE.Cells["AC" + row_str].Formula = "VLOOKUP(H" + row_str + ",BK!$C$16:$M$" + Last_row + ",9,0)";
                    wksAIRMOBILE.Cells["AL" + row_str].Formula = "VLOOKUP(H" + row_str + ",BK!$C$16:$M$" + Last_row + ",7,0)";
                    wksAIRMOBILE.Cells["AN" + row_str].Formula = "VLOOKUP(H" + row_str + ",BK!$C$16:$M$" + Last_row + ",8,0)";
                    // AZ adds the listed charge columns of the order. BA is 10% of AZ, BB adds the
                    // two, and BC adds Y on top.
                    wksAIRMOBILE.Cells["AZ" + row_str].Formula = "AA" + row_str + "+AB" + row_str + "+AC" + row_str + "+AD" + row_str + "+AF" + row_str + "+AG" + row_str + "+AJ" + row_str + "+AL" + row_str + "+AN" + row_str + "+AP" + row_str + "+AR" + row_str + "+AT" + row_str + "+AV" + row_str + "+AX" + row_str + "+AH" + row_str;
                    wksAIRMOBILE.Cells["BA" + row_str].Formula = "AZ" + row_str + "*0.1";
                    wksAIRMOBILE.Cells["BB" + row_str].Formula = "AZ" + row_str + "+BA" + row_str;
                    wksAIRMOBILE.Cells["BC" + row_str].Formula = "+BB" + row_str + "+Y" + row_str;
                    row++;
                }
                row = Math.Max(row, 5);
                wksAIRMOBILE.Cells["A:A" + row_str].Style.Numberformat.Format = "0";
                wksAIRMOBILE.Cells["D:D" + row_str].Style.Numberformat.Format = "[$-en-US]d-mmm-yy;@";
                // row is now one past the last order, or 5 when there is none, and this row holds
                // the AirMobile column totals.
                wksAIRMOBILE.Cells["Y" + row.ToString()].Formula = "SUM(Y4:Y" + row_str + ")";
                wksAIRMOBILE.Cells["AC" + row.ToString()].Formula = "SUM(AC4:AC" + row_str + ")";
                wksAIRMOBILE.Cells["AL" + row.ToString()].Formula = "SUM(AL4:AL" + row_str + ")";
                wksAIRMOBILE.Cells["AN" + row.ToString()].Formula = "SUM(AN4:AN" + row_str + ")";
                wksAIRMOBILE.Cells["AZ" + row.ToString()].Formula = "SUM(AZ4:AZ" + row_str + ")";
                wksAIRMOBILE.Cells["BA" + row.ToString()].Formula = "SUM(BA4:BA" + row_str + ")";
                wksAIRMOBILE.Cells["BB" + row.ToString()].Formula = "SUM(BB4:BB" + row_str + ")";
                wksAIRMOBILE.Cells["BC" + row.ToString()].Formula = "SUM(BC4:BC" + row_str + ")";

                // The G column uses a fixed digit mask, so a number such as 12345678901 shows as
                // 123-4567 8901.
                wksAIRMOBILE.Cells["G4:G" + row_str].Style.Numberformat.Format = "000\"-\"0000 0000";
                wksAIRMOBILE.Cells["L4:N" + row.ToString()].Style.Numberformat.Format = "0.0";
                wksAIRMOBILE.Cells["Y4:Y" + row.ToString()].Style.Numberformat.Format = "###,###,##0";
                wksAIRMOBILE.Cells["AA4:AA" + row.ToString()].Style.Numberformat.Format = "_-* #,##0_-;-* #,##0_-;_-* \"-\"_-;_-@_-";
                wksAIRMOBILE.Cells["AC4:AC" + row.ToString()].Style.Numberformat.Format = "#,##0";
                wksAIRMOBILE.Cells["AL4:AL" + row.ToString()].Style.Numberformat.Format = "#,##0";
                wksAIRMOBILE.Cells["AN4:AN" + row.ToString()].Style.Numberformat.Format = "#,##0";
                wksAIRMOBILE.Cells["AZ4:BC" + row.ToString()].Style.Numberformat.Format = "#,##0";
                // The data borders end at Last_row_AIRMOBILE, while the totals row just below gets
                // a full thin box and a yellow fill.
                using (var range = wksAIRMOBILE.Cells["A4:BC" + Last_row_AIRMOBILE])
                {
                    range.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    range.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    range.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Dotted;
                }
                wksAIRMOBILE.Cells["A" + row.ToString() + ":BC" + row.ToString()].Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                wksAIRMOBILE.Cells["A" + row.ToString() + ":BC" + row.ToString()].Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                wksAIRMOBILE.Cells["A" + row.ToString() + ":BC" + row.ToString()].Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                wksAIRMOBILE.Cells["A" + row.ToString() + ":BC" + row.ToString()].Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                wksAIRMOBILE.Cells["A" + row.ToString() + ":BC" + row.ToString()].Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.Yellow);

                // BK is calculated after IMP already holds computed values. The AirMobile sheet is
                // not calculated here.
                wksBK.Calculate();

                package.Save();
                // Save writes the workbook into the package's stream, and that stream is what the
                // caller receives.
                return package.Stream;
            }
        }
    }
}

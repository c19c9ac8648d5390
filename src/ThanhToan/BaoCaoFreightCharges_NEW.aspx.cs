/*
 * Builds a freight-charge Excel report from an .xlsx template fetched over FTP and returns it as a
 * stream. The IMP list fills the first sheet with values and per-row charge formulas. The third
 * sheet mirrors those rows through formulas that point back to IMP. The AIR list is bulk-loaded
 * into the second sheet, which then gets lookup and pricing formulas. Each filled sheet ends with
 * totals, and the two bill sheets also get VAT, grand-total and signature rows. The row cursor i
 * is shared by the steps and must be set by each data loop before that sheet's footer is written.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Xml.Serialization;
using System.IO;
using System.Net;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace IXROLIX.ThanhToan
{
    public partial class BaoCao : System.Web.UI.Page
    {
        
        /// <summary>
        /// Takes the IMP and AIR record lists and returns the workbook's stream after saving.
        /// Neither list is checked for null, so a null list fails at its first use. An empty list
        /// still yields one blank data row and a footer.
        /// </summary>
        private static Stream Create_AirSMKHPBaoCaoExcelFile(List<AIR_SMKHP_IMP> cre_AIR_SMKHP_IMPs, List<AIR_SMKHP_AIRMOBILE> cre_AIR_SMKHP_AIRMOBILEs)
        {
            // The downloaded template bytes end up in newFileData, and the workbook is opened over
            // them below.
            WebClient request1 = new WebClient();
            string url1 = "";
            Byte[] newFileData = null;
            try
            {
                // Template folder, relative to the ftp base address, that the file name is joined
                // to.
                string downloadFolder1 = "BAOCAO/TEMP";
                // FTP login comes from the FTPUsername and FTPPassword app settings. A missing
                // setting reaches NetworkCredential as null.
                request1.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
                url1 = ftp + downloadFolder1 + "/HCS_IXROLIX_SMKHP_TEMP.xlsx";
                // DownloadData blocks until the whole template is read into memory.
                newFileData = request1.DownloadData(url1);


            }

            catch (WebException e2)
            {

                // Rethrows with the original stack, so a failed download ends the call before any
                // workbook is opened.
                throw;
            }
            // The package is built over an in-memory copy of the template, so the template on the
            // server is never written to.
            using (ExcelPackage package = new ExcelPackage(new MemoryStream(newFileData)))
            {
                package.Workbook.Properties.Author = "MINA";
                package.Workbook.Properties.Title = "";
                package.Workbook.Properties.Comments = "";

                // Sheets are taken by position in the template, not by name. The BillENG formulas
                // below read a sheet named IMP at the same columns written to WorksheetIMP.
                var WorksheetIMP = package.Workbook.Worksheets[1];
                var WorksheetAIR = package.Workbook.Worksheets[2];
                var WorksheetBillENG = package.Workbook.Worksheets[3];


                // With PrintHeaders false, each AIR object becomes one row from row 4 down, its
                // public properties filling columns from A. The AIR loop further down adds
                // formulas to these same rows.
                WorksheetAIR.Cells["A4"].LoadFromCollection(cre_AIR_SMKHP_AIRMOBILEs, false);


                // Last IMP data row. Rows start at 16, so N items end at row N+15; for example, 10
                // items end at row 25; no items leave row 16 blank. Borders and most number formats
                // stop here.
                string rowCount1 = (Math.Max(cre_AIR_SMKHP_IMPs.Count, 1) + 15).ToString();
                // Last AIR data row. Rows start at 4, so N items end at row N+3; for example, 5
                // items end at row 8, and an empty list still gives row 4. Used only for the AIR
                // border range.
                string rowCount = (Math.Max(cre_AIR_SMKHP_AIRMOBILEs.Count, 1) + 3).ToString();

                // Row cursor shared by both data loops and all footers. count keeps the text of
                // the last data row written and stays "16" if the IMP list is empty.
                int i = 16;
                string count = i.ToString();

                // Signature-block labels, reused on both the IMP and the bill sheet.
                string custormer = "Người mua hàng/ Customer";
                string seller = "Người bán hàng/ Seller";
                string director = "Thủ trưởng đơn vị/ Director";
                // Date line printed above the director title, with blank gaps left for day and
                // month.
                string dateSign = "Bắc Ninh, ngày    tháng    năm 2019";
                string nguoiky = "Trần Minh Anh";




                    // Writes one IMP row per item, starting at row 16. Columns A to S hold the raw
                    // values in list order, and the rest hold charge formulas.
                    foreach (var item in cre_AIR_SMKHP_IMPs)
                    {
                        count = i.ToString();
                        WorksheetIMP.Cells["A" + count].Value = item.No;//0
                        WorksheetIMP.Cells["B" + count].Value = item.MAWB;//1
                        WorksheetIMP.Cells["C" + count].Value = item.HAWB;//2
                        WorksheetIMP.Cells["D" + count].Value = item.ChuyenBayTT;//3
                        WorksheetIMP.Cells["E" + count].Value = item.NgayBayTT;//4
                        WorksheetIMP.Cells["F" + count].Value = item.GioBayTT;//5
                        WorksheetIMP.Cells["G" + count].Value = item.NgayXuat;//6
                        WorksheetIMP.Cells["H" + count].Value = item.GioXuat;//7
                        WorksheetIMP.Cells["I" + count].Value = item.SoKienThuc;//8
                        WorksheetIMP.Cells["J" + count].Value = item.SoCanThuc;//9
                        WorksheetIMP.Cells["K" + count].Value = item.Code;//10
                        WorksheetIMP.Cells["L" + count].Value = item.MaGiaoHang;//11
                        WorksheetIMP.Cells["M" + count].Value = item.TachBill;//12
                        WorksheetIMP.Cells["N" + count].Value = item.MaKho;//13
                        WorksheetIMP.Cells["O" + count].Value = item.Invoice;//14
                        WorksheetIMP.Cells["P" + count].Value = item.StorageDayBefore;//15
                        WorksheetIMP.Cells["Q" + count].Value = item.MaPhieuGiaoHang;//16
                        WorksheetIMP.Cells["R" + count].Value = item.TaiTrong;//17
                        WorksheetIMP.Cells["S" + count].Value = item.GhiChu;//18

                        // Rate per row: codes EXP1 or EXP2 in K take the rate in AB4, and any
                        // other code takes AB3. Both are fixed cells in the template header.
                        WorksheetIMP.Cells["T" + count].Formula = "IF(OR(K" + count + "=\"EXP1\",K" + count + "=\"EXP2\"),$AB$4,$AB$3)";
                        // Charges an invoice only on its first appearance. COUNTIF counts how many
                        // times this row's invoice has appeared from row 16 down to here. Only a
                        // count of 1 gets the HLOOKUP value from row 13 of AQ12:AV13; for example,
                        // an invoice on rows 16 and 18 is charged on row 16 and gets 0 on row 18.
                        // An invoice missing from AQ12:AV13 gives #N/A.
                        WorksheetIMP.Cells["U" + count].Formula = "IF(COUNTIF($O$16:O" + count + ",O" + count + ")=1,HLOOKUP(O" + count + ",$AQ$12:$AV$13,2,0),0)";
                        WorksheetIMP.Cells["V" + count].Value = item.Facility;
                        WorksheetIMP.Cells["W" + count].Value = item.SplitHAWB;
                        WorksheetIMP.Cells["X" + count].Value = item.StorageCharge;
                        WorksheetIMP.Cells["AE" + count].Value = item.NCTS_FREE;
                        WorksheetIMP.Cells["AF" + count].Value = item.GhiChu;



                        // AA gets the text "0", not a number. SUM skips text, so the AA total
                        // below stays 0, and AB's T:Y range does not include AA.
                        WorksheetIMP.Cells["AA" + count].Value = "0";
                        // Row charge total over T to Y; for example, T = 500,000 and U = 200,000
                        // with V to Y empty gives 700,000.
                        WorksheetIMP.Cells["AB" + count].Formula = "SUM(T" + count + ":Y" + count + ")";
                        // G/H and I/J are formatted below as date and time pairs. This takes (I +
                        // J) minus (G + H), the time between the two moments, shown as days and
                        // hours by the AC format.
                        WorksheetIMP.Cells["AC" + count].Formula = "I" + count + "+ J" + count + "-G" + count + "-H" + count;
                        WorksheetIMP.Cells["AD" + count].Formula = "IF(OR(WEEKDAY(I" + count + ",1)=1,WEEKDAY(I" + count + ",1)=7,COUNTIF($BB$10:$BD$13,I" + count + ")=1),30%,SUMPRODUCT(($BC$2:$BC$5<J" + count + ")*($BD$2:$BD$5>J" + count + ")*($BE$2:$BE$5)))";


                        // Fixed height for each data row. The footer rows get the same height
                        // after the loop.
                        WorksheetIMP.Row(i).Height = 20;
                        // The bill sheet repeats each IMP row through formulas, so its values
                        // follow any later edit to IMP. Moving an IMP column means changing the
                        // matching reference here.
                        WorksheetBillENG.Cells["A" + count].Formula = "IMP!A" + count;//0
                        WorksheetBillENG.Cells["B" + count].Formula = "IMP!B" + count;//1
                        WorksheetBillENG.Cells["C" + count].Formula = "IMP!C" + count;//2
                        WorksheetBillENG.Cells["D" + count].Formula = "IMP!G" + count;//3
                        WorksheetBillENG.Cells["E" + count].Formula = "IMP!H" + count;//4
                        WorksheetBillENG.Cells["F" + count].Formula = "IMP!I" + count;//5
                        WorksheetBillENG.Cells["G" + count].Formula = "IMP!J" + count;//6
                        WorksheetBillENG.Cells["H" + count].Formula = "IMP!K" + count;//7
                        WorksheetBillENG.Cells["I" + count].Formula = "IMP!S" + count;//8
                        WorksheetBillENG.Cells["J" + count].Formula = "IMP!T" + count;//9
                        WorksheetBillENG.Cells["K" + count].Formula = "IMP!X" + count;//10
                        // One bill column holds the IMP U to W charges summed. The whole-range
                        // sheet prefix applies to both ends of U:W.
                        WorksheetBillENG.Cells["L" + count].Formula = "SUM(IMP!U" + count + ":W" + count + ")";//11
                        WorksheetBillENG.Cells["M" + count].Formula = "SUM(I" + count + ":L" + count + ")";//12







                        // After the loop, i is the first row below the data: 16 + N.
                        i += 1;
                    }
                    // With no IMP items, row 16 stays a blank data row, so the footer starts at
                    // 17, matching rowCount1 = 16.
                    i = Math.Max(i, 17);



                    // Heights for the Total, VAT and grand-total footer rows.
                    WorksheetIMP.Row(i).Height = 20;
                    WorksheetIMP.Row(i + 1).Height = 20;
                    WorksheetIMP.Row(i + 2).Height = 20;


                    // Ranges ending at rowCount1 cover only data rows. The ranges ending at i,
                    // such as K, L and P:R, also reach the Total row.
                    WorksheetIMP.Cells["A16:A" + rowCount1].Style.Numberformat.Format = "0";
                    WorksheetIMP.Cells["G16:G" + rowCount1].Style.Numberformat.Format = ("dd/MM/yyyy");
                    WorksheetIMP.Cells["H16:H" + rowCount1].Style.Numberformat.Format = ("hh:mm");
                    WorksheetIMP.Cells["I16:I" + rowCount1].Style.Numberformat.Format = ("dd/MM/yyyy");
                    WorksheetIMP.Cells["J16:J" + rowCount1].Style.Numberformat.Format = ("hh:mm");
                    WorksheetIMP.Cells["K16:K" + i.ToString()].Style.Numberformat.Format = "0";
                    WorksheetIMP.Cells["L16:L" + i.ToString()].Style.Numberformat.Format = "_(* #,##0.0_);_(* (#,##0.0);_(* \"-\"??_);_(@_)";
                    WorksheetIMP.Cells["P16:R" + i.ToString()].Style.Numberformat.Format = "0";

                    // AC shows the elapsed span from column AC as day and time. AD shows the
                    // surcharge rate as a percentage.
                    WorksheetIMP.Cells["AC16:AC" + rowCount1].Style.Numberformat.Format = "d hh:mm";
                    WorksheetIMP.Cells["AD16:AD" + rowCount1].Style.Numberformat.Format = "0%";




                    //MERGE CELL
                    WorksheetIMP.Cells["B" + (i).ToString() + ":D" + (i).ToString()].Merge = true;
                    // Footer rows are i (Total), i+1 (VAT) and i+2 (grand total). Merging B:D
                    // gives each label room beside the narrow number column.
                    WorksheetIMP.Cells["B" + (i + 1).ToString() + ":D" + (i + 1).ToString()].Merge = true;
                    WorksheetIMP.Cells["B" + (i + 2).ToString() + ":D" + (i + 2).ToString()].Merge = true;


                    //NHAP TEXT


                    WorksheetIMP.Cells["B" + (i).ToString()].Value = "Cộng/ Total:";
                    WorksheetIMP.Cells["B" + (i + 1).ToString()].Value = "Thuế GTGT/ VAT Tax:";
                    // This 10% is a text label only. The VAT formulas carry their own 10% and do
                    // not read this cell.
                    WorksheetIMP.Cells["E" + (i + 1).ToString()].Value = "10%";
                    WorksheetIMP.Cells["B" + (i + 2).ToString()].Value = "Tổng cộng/ Total amount:";




                    //SUM FORMULAR
                    WorksheetIMP.Cells["V" + (i).ToString()].Formula = "SUM(V16:V" + count + ")";
                    // Like V, each column total sums the data rows 16 through count. With an empty
                    // list, that is the single blank row 16.
                    WorksheetIMP.Cells["W" + (i).ToString()].Formula = "SUM(W16:W" + count + ")";
                    WorksheetIMP.Cells["X" + (i).ToString()].Formula = "SUM(X16:X" + count + ")";
                    WorksheetIMP.Cells["Y" + (i).ToString()].Formula = "SUM(Y16:Y" + count + ")";
                    WorksheetIMP.Cells["Z" + (i).ToString()].Formula = "SUM(Z16:Z" + count + ")";
                    WorksheetIMP.Cells["AA" + (i).ToString()].Formula = "SUM(AA16:AA" + count + ")";
                    WorksheetIMP.Cells["AB" + (i).ToString()].Formula = "SUM(AB16:AB" + count + ")";





                    // VAT row is 10% of the Total row in each of V to AB.
                    WorksheetIMP.Cells["V" + (i + 1).ToString()].Formula = "V" + i.ToString() + "*10%";
                    WorksheetIMP.Cells["W" + (i + 1).ToString()].Formula = "W" + i.ToString() + "*10%";
                    WorksheetIMP.Cells["X" + (i + 1).ToString()].Formula = "X" + i.ToString() + "*10%";
                    WorksheetIMP.Cells["Y" + (i + 1).ToString()].Formula = "Y" + i.ToString() + "*10%";
                    WorksheetIMP.Cells["Z" + (i + 1).ToString()].Formula = "Z" + i.ToString() + "*10%";
                    WorksheetIMP.Cells["AA" + (i + 1).ToString()].Formula = "AA" + i.ToString() + "*10%";
                    WorksheetIMP.Cells["AB" + (i + 1).ToString()].Formula = "AB" + i.ToString() + "*10%";




                    // Grand total is Total plus VAT; for example, AB Total 1,000,000 plus VAT
                    // 100,000 gives 1,100,000.
                    WorksheetIMP.Cells["V" + (i + 2).ToString()].Formula = "V" + i.ToString() + "+V" + (i + 1).ToString();
                    WorksheetIMP.Cells["W" + (i + 2).ToString()].Formula = "W" + i.ToString() + "+W" + (i + 1).ToString();
                    WorksheetIMP.Cells["X" + (i + 2).ToString()].Formula = "X" + i.ToString() + "+X" + (i + 1).ToString();
                    WorksheetIMP.Cells["Y" + (i + 2).ToString()].Formula = "Y" + i.ToString() + "+Y" + (i + 1).ToString();
                    WorksheetIMP.Cells["Z" + (i + 2).ToString()].Formula = "Z" + i.ToString() + "+Z" + (i + 1).ToString();
                    WorksheetIMP.Cells["AA" + (i + 2).ToString()].Formula = "AA" + i.ToString() + "+AA" + (i + 1).ToString();
                    WorksheetIMP.Cells["AB" + (i + 2).ToString()].Formula = "AB" + i.ToString() + "+AB" + (i + 1).ToString();











                    // Bold covers the footer and the signature titles, rows i to i+5.
                    WorksheetIMP.Cells["B" + i.ToString() + ":AB" + (i + 5).ToString()].Style.Font.Bold = true;
                    // Thousands format over the data and all three footer rows of V to AB.
                    WorksheetIMP.Cells["V16:AB" + (i + 2).ToString()].Style.Numberformat.Format = "_(* #,##0_);_(* (#,##0);_(* \"-\"??_);_(@_)";
                    // Row i+4 holds the date line and row i+5 the signature titles.
                    WorksheetIMP.Row(i + 4).Style.Font.Size = 11;
                    WorksheetIMP.Row(i + 5).Style.Font.Size = 12;



                    // The customer, seller and director titles share row i+5 in separate merged
                    // spans. The date line sits above the director title.
                    WorksheetIMP.Cells["B" + (i + 5).ToString() + ":F" + (i + 5).ToString()].Merge = true;
                    WorksheetIMP.Cells["B" + (i + 5).ToString()].Value = custormer;


                    WorksheetIMP.Cells["J" + (i + 5).ToString() + ":V" + (i + 5).ToString()].Merge = true;
                    WorksheetIMP.Cells["J" + (i + 5).ToString()].Value = seller;

                    WorksheetIMP.Cells["W" + (i + 4).ToString() + ":AA" + (i + 4).ToString()].Merge = true;
                    WorksheetIMP.Cells["W" + (i + 4).ToString()].Value = dateSign;
                    WorksheetIMP.Cells["W" + (i + 4).ToString()].Style.Font.Italic = true;

                    WorksheetIMP.Cells["W" + (i + 5).ToString() + ":AA" + (i + 5).ToString()].Merge = true;
                    WorksheetIMP.Cells["W" + (i + 5).ToString()].Value = director;

                    // Centres the whole signature block, rows i+4 to i+10.
                    WorksheetIMP.Cells["B" + (i + 4).ToString() + ":AA" + (i + 10).ToString()].Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;

                    // The signer name goes on row i+10, leaving rows i+6 to i+9 empty for
                    // handwritten signatures.
                    WorksheetIMP.Cells["J" + (i + 10).ToString() + ":V" + (i + 10).ToString()].Merge = true;
                    WorksheetIMP.Cells["J" + (i + 10).ToString()].Value = nguoiky;
                    WorksheetIMP.Cells["J" + (i + 10).ToString()].Style.Font.Size = 11;
                    WorksheetIMP.Cells["J" + (i + 10).ToString()].Style.Font.Italic = true;



                    // Runs EPPlus's own formula engine on IMP so the saved file carries computed
                    // values, not just formulas.
                    WorksheetIMP.Calculate();

                    WorksheetIMP.Cells["A1:BE" + (i + 10).ToString()].Style.Font.Name = "Time New Roman"; // Cái này là font cả sheet






                    // Data rows get thin side borders and dotted row separators. The footer box is
                    // drawn next.
                    using (ExcelRange Rng = WorksheetIMP.Cells["A16:AB" + rowCount1])
                    {
                        Rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                        Rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                        Rng.Style.Border.Bottom.Style = ExcelBorderStyle.Dotted;

                    }




                    // Encloses the three footer rows, columns A to AB, in thin borders on every
                    // side.
                    WorksheetIMP.Cells["A" + (i).ToString() + ":AB" + (i + 2).ToString()].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                    WorksheetIMP.Cells["A" + (i).ToString() + ":AB" + (i + 2).ToString()].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                    WorksheetIMP.Cells["A" + (i).ToString() + ":AB" + (i + 2).ToString()].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    WorksheetIMP.Cells["A" + (i).ToString() + ":AB" + (i + 2).ToString()].Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    // Vertical centring runs from the first data row through the signature titles.
                    WorksheetIMP.Cells["A16:AE" + (i + 5).ToString()].Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;


                    // Bill sheet footer and styling follow the IMP layout, over columns A to M
                    // only.
                    WorksheetBillENG.Cells["A1:M" + (i + 10).ToString()].Style.Font.Name = "Time New Roman"; // Cái này là font cả sheet


                    WorksheetBillENG.Cells["A16:A" + rowCount1].Style.Numberformat.Format = "0";
                    WorksheetBillENG.Cells["D16:D" + rowCount1].Style.Numberformat.Format = ("dd/MM/yyyy");
                    WorksheetBillENG.Cells["E16:E" + rowCount1].Style.Numberformat.Format = ("hh:mm");
                    // As on IMP, the F and G formats end at i and so also cover the Total row.
                    WorksheetBillENG.Cells["F16:F" + i.ToString()].Style.Numberformat.Format = "0";
                    WorksheetBillENG.Cells["G16:G" + i.ToString()].Style.Numberformat.Format = "_(* #,##0.0_);_(* (#,##0.0);_(* \"-\"??_);_(@_)";


                    // Same three footer rows as IMP, with labels merged across B:C.
                    WorksheetBillENG.Cells["B" + (i).ToString() + ":C" + (i).ToString()].Merge = true;
                    WorksheetBillENG.Cells["B" + (i + 1).ToString() + ":C" + (i + 1).ToString()].Merge = true;
                    WorksheetBillENG.Cells["B" + (i + 2).ToString() + ":C" + (i + 2).ToString()].Merge = true;


                    WorksheetBillENG.Cells["B" + (i).ToString()].Value = "Cộng/ Total:";
                    WorksheetBillENG.Cells["B" + (i + 1).ToString()].Value = "Thuế GTGT/ VAT Tax:";
                    WorksheetBillENG.Cells["B" + (i + 2).ToString()].Value = "Tổng cộng/ Total amount:";




                    //SUM FORMULAR
                    WorksheetBillENG.Cells["I" + (i).ToString()].Formula = "SUM(I16:I" + count + ")";
                    WorksheetBillENG.Cells["J" + (i).ToString()].Formula = "SUM(J16:J" + count + ")";
                    WorksheetBillENG.Cells["K" + (i).ToString()].Formula = "SUM(K16:K" + count + ")";
                    WorksheetBillENG.Cells["L" + (i).ToString()].Formula = "SUM(L16:L" + count + ")";
                    WorksheetBillENG.Cells["M" + (i).ToString()].Formula = "SUM(M16:M" + count + ")";


                    // VAT per column is 10% of the Total row.
                    WorksheetBillENG.Cells["I" + (i + 1).ToString()].Formula = "I" + (i).ToString() + "*10%";
                    WorksheetBillENG.Cells["J" + (i + 1).ToString()].Formula = "J" + (i).ToString() + "*10%";
                    WorksheetBillENG.Cells["K" + (i + 1).ToString()].Formula = "K" + (i).ToString() + "*10%";
                    WorksheetBillENG.Cells["L" + (i + 1).ToString()].Formula = "L" + (i).ToString() + "*10%";
                    WorksheetBillENG.Cells["M" + (i + 1).ToString()].Formula = "M" + (i).ToString() + "*10%";


                    // Grand total per column is Total plus VAT.
                    WorksheetBillENG.Cells["I" + (i + 2).ToString()].Formula = "I" + (i).ToString() + "+I" + (i + 1).ToString();
                    WorksheetBillENG.Cells["J" + (i + 2).ToString()].Formula = "J" + (i).ToString() + "+J" + (i + 1).ToString();
                    WorksheetBillENG.Cells["K" + (i + 2).ToString()].Formula = "K" + (i).ToString() + "+K" + (i + 1).ToString();
                    WorksheetBillENG.Cells["L" + (i + 2).ToString()].Formula = "L" + (i).ToString() + "+L" + (i + 1).ToString();
                    WorksheetBillENG.Cells["M" + (i + 2).ToString()].Formula = "M" + (i).ToString() + "+M" + (i + 1).ToString();




                    // Bold and thousands format span the same footer rows as on IMP.
                    WorksheetBillENG.Cells["B" + (i).ToString() + ":M" + (i + 5).ToString()].Style.Font.Bold = true;
                    WorksheetBillENG.Cells["I16:M" + (i + 2).ToString()].Style.Numberformat.Format = "_(* #,##0_);_(* (#,##0);_(* \"-\"??_);_(@_)";
                    WorksheetBillENG.Row(i + 4).Style.Font.Size = 11;
                    WorksheetBillENG.Row(i + 5).Style.Font.Size = 12;



                    // Signature titles use narrower merges (B:C, F:J, K:M) to fit the 13-column
                    // sheet.
                    WorksheetBillENG.Cells["B" + (i + 5).ToString() + ":C" + (i + 5).ToString()].Merge = true;
                    WorksheetBillENG.Cells["B" + (i + 5).ToString()].Value = custormer;


                    WorksheetBillENG.Cells["F" + (i + 5).ToString() + ":J" + (i + 5).ToString()].Merge = true;
                    WorksheetBillENG.Cells["F" + (i + 5).ToString()].Value = seller;

                    WorksheetBillENG.Cells["K" + (i + 4).ToString() + ":M" + (i + 4).ToString()].Merge = true;
                    WorksheetBillENG.Cells["K" + (i + 4).ToString()].Value = dateSign;
                    WorksheetBillENG.Cells["K" + (i + 4).ToString()].Style.Font.Italic = true;

                    WorksheetBillENG.Cells["K" + (i + 5).ToString() + ":M" + (i + 5).ToString()].Merge = true;
                    WorksheetBillENG.Cells["K" + (i + 5).ToString()].Value = director;

                    WorksheetBillENG.Cells["B" + (i + 4).ToString() + ":M" + (i + 10).ToString()].Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;

                    // Signer name under the seller title, four empty rows below it, as on IMP.
                    WorksheetBillENG.Cells["F" + (i + 10).ToString() + ":J" + (i + 10).ToString()].Merge = true;
                    WorksheetBillENG.Cells["F" + (i + 10).ToString()].Value = nguoiky;
                    WorksheetBillENG.Cells["F" + (i + 10).ToString()].Style.Font.Size = 11;
                    WorksheetBillENG.Cells["F" + (i + 10).ToString()].Style.Font.Italic = true;





                    // Dotted separators and side borders over the bill data rows.
                    using (ExcelRange Rng = WorksheetBillENG.Cells["A16:M" + rowCount1])
                    {
                        Rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                        Rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                        Rng.Style.Border.Bottom.Style = ExcelBorderStyle.Dotted;

                    }

                    // Thin box around the bill footer rows.
                    WorksheetBillENG.Cells["A" + i.ToString() + ":M" + (i + 2).ToString()].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                    WorksheetBillENG.Cells["A" + i.ToString() + ":M" + (i + 2).ToString()].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                    WorksheetBillENG.Cells["A" + i.ToString() + ":M" + (i + 2).ToString()].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    WorksheetBillENG.Cells["A" + i.ToString() + ":M" + (i + 2).ToString()].Style.Border.Right.Style = ExcelBorderStyle.Thin;









                    // Resets the cursor to 4, the row where LoadFromCollection placed the first
                    // AIR item. count becomes "4" if the AIR list is empty.
                    i = 4;
                    count = i.ToString();

                    foreach (var item in cre_AIR_SMKHP_AIRMOBILEs)
                    {
                        count = i.ToString();

                        // Y copies U on the same row. BC adds Y to the taxed amount.
                        WorksheetAIR.Cells["Y" + count].Formula = "U" + count;

                        // Text "0" again, so AA adds nothing as a number, though AZ still refers
                        // to it.
                        WorksheetAIR.Cells["AA" + count].Value = "0";

                        //LLOKUP
                        WorksheetAIR.Cells["AC" + count].Formula = "VLOOKUP(H" + count + ",BK!$C$16:$M$" + rowCount1 + ",9,0)"; //AC
                        // Exact-match lookups of H in the sheet named BK over C16:M up to
                        // rowCount1, a limit taken from the IMP count. Index 9 returns column K
                        // (for AC), 7 column I (for AL) and 8 column J (for AN). A key not found
                        // gives #N/A, which then spreads into AZ to BC.
                        WorksheetAIR.Cells["AL" + count].Formula = "VLOOKUP(H" + count + ",BK!$C$16:$M$" + rowCount1 + ",7,0)"; //AL
                        WorksheetAIR.Cells["AN" + count].Formula = "VLOOKUP(H" + count + ",BK!$C$16:$M$" + rowCount1 + ",8,0)"; //AN

                        //Tinh don gia
                        WorksheetAIR.Cells["AZ" + count].Formula = "AA" + count + "+AB" + count + "+AC" + count + "+AD" + count + "+AF" + count + "+AG" + count + "+AJ" + count + "+AL" + count + "+AN" + count + "+AP" + count + "+AR" + count + "+AT" + count + "+AV" + count + "+AX" + count + "+AH" + count;

                        //Tinh thue giom day
                        WorksheetAIR.Cells["BA" + count].Formula = "AZ" + count + "*0.1";

                        //Tinh Thanh tien
                        WorksheetAIR.Cells["BB" + count].Formula = "AZ" + count + "+BA" + count;

                        // Tinh tong cong
                        WorksheetAIR.Cells["BC" + count].Formula = "+BB" + count + "+Y" + count;

                        // Each AIR row gets this chain: AZ adds the charge columns, BA is 10% of
                        // AZ, BB is AZ + BA, and BC is BB + Y. For example, AZ 1,000,000 gives BA
                        // 100,000 and BB 1,100,000, and with Y 50,000, BC is 1,150,000.
                        i++;
                    }
                    // With no AIR items the total row goes to 5, below the single row 4.
                    i = Math.Max(i, 5);
                    // Column A and the D date format are applied through count, the last AIR data
                    // row.
                    WorksheetAIR.Cells["A:A" + count].Style.Numberformat.Format = "0";
                    WorksheetAIR.Cells["D:D" + count].Style.Numberformat.Format = "[$-en-US]d-mmm-yy;@";


                    //Tinh tong Sheet Air
                    WorksheetAIR.Cells["Y" + i.ToString()].Formula = "SUM(Y4:Y" + count + ")"; //Y
                    // AIR total row i sums rows 4 through count. Only Y, AC, AL, AN and AZ to BC
                    // get totals.
                    WorksheetAIR.Cells["AC" + i.ToString()].Formula = "SUM(AC4:AC" + count + ")"; //AC
                    WorksheetAIR.Cells["AL" + i.ToString()].Formula = "SUM(AL4:AL" + count + ")"; //AL
                    WorksheetAIR.Cells["AN" + i.ToString()].Formula = "SUM(AN4:AN" + count + ")"; //AN
                    WorksheetAIR.Cells["AZ" + i.ToString()].Formula = "SUM(AZ4:AZ" + count + ")"; //AZ
                    WorksheetAIR.Cells["BA" + i.ToString()].Formula = "SUM(BA4:BA" + count + ")"; //BA
                    WorksheetAIR.Cells["BB" + i.ToString()].Formula = "SUM(BB4:BB" + count + ")"; //BB
                    WorksheetAIR.Cells["BC" + i.ToString()].Formula = "SUM(BC4:BC" + count + ")"; //BC


                    // Shows G as three digits, a hyphen, then two groups of four digits.
                    WorksheetAIR.Cells["G4:G" + count].Style.Numberformat.Format = "000\"-\"0000 0000";
                    // Ranges ending at i include the AIR total row, so totals share the data
                    // formats.
                    WorksheetAIR.Cells["L4:N" + i.ToString()].Style.Numberformat.Format = "0.0";
                    WorksheetAIR.Cells["Y4:Y" + i.ToString()].Style.Numberformat.Format = "###,###,##0";
                    WorksheetAIR.Cells["AA4:AA" + i.ToString()].Style.Numberformat.Format = "_-* #,##0_-;-* #,##0_-;_-* \"-\"_-;_-@_-";
                    WorksheetAIR.Cells["AC4:AC" + i.ToString()].Style.Numberformat.Format = "#,##0";
                    WorksheetAIR.Cells["AL4:AL" + i.ToString()].Style.Numberformat.Format = "#,##0";
                    WorksheetAIR.Cells["AN4:AN" + i.ToString()].Style.Numberformat.Format = "#,##0";
                    WorksheetAIR.Cells["AZ4:BC" + i.ToString()].Style.Numberformat.Format = "#,##0";




                    // rowCount marks the last AIR data row, so the dotted borders stop above the
                    // total row.
                    using (ExcelRange Rng = WorksheetAIR.Cells["A4:BC" + rowCount])
                    {
                        Rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                        Rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                        Rng.Style.Border.Bottom.Style = ExcelBorderStyle.Dotted;

                    }



                    // Single-row box around the AIR total row, which is also filled yellow.
                    WorksheetAIR.Cells["A" + i.ToString() + ":BC" + i.ToString()].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                    WorksheetAIR.Cells["A" + i.ToString() + ":BC" + i.ToString()].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                    WorksheetAIR.Cells["A" + i.ToString() + ":BC" + i.ToString()].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    WorksheetAIR.Cells["A" + i.ToString() + ":BC" + i.ToString()].Style.Border.Right.Style = ExcelBorderStyle.Thin;

                    WorksheetAIR.Cells["A" + i.ToString() + ":BC" + i.ToString()].Style.Fill.BackgroundColor.SetColor(Color.Yellow);
                    // Computes the bill sheet's values, whose formulas read IMP cells already
                    // calculated above.
                    WorksheetBillENG.Calculate();
                    package.Save();
                    // Returns the package's stream holding the saved workbook.
                    return package.Stream;
            }
        }
    }
}

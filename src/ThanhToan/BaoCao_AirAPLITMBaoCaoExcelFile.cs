/*
 * Builds an Excel billing workbook from a template downloaded with WebClient, fills three
 * worksheets from two lists, and returns the saved package stream. Sheet one gets one row per
 * import item from row 16, with values and per-row formulas, followed by total, VAT and grand
 * total rows and a signature block. Sheet three mirrors selected sheet-one columns by formulas
 * that read the sheet named IMP, and adds its own totals. Sheet two is loaded from the second list
 * at row 4 and gets formulas that look up the sheet named BK by column H. One row counter and its
 * string form serve both passes, so the order of steps matters: totals read the last data row the
 * loop leaves behind, and only then is the counter reset to 4 for sheet two.
 */
using System;
using DevExpress.XtraReports.UI;
using System.Web.Configuration;
using System.Net;
using System.Net.Http.Headers;
using DevExpress.XtraCharts;
using System.Drawing;
using System.Collections.Generic;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.IO;
using System.Runtime.InteropServices;
using System.Net.Mail;
using System.Data.Sql;

namespace IXROLIX.ThanhToan
{
    public partial class BaoCao : System.Web.UI.Page
    {

        /// <summary>
        /// Takes the import rows for sheets one and three and the rows for sheet two, and returns
        /// the package's stream after Save.
        /// </summary>
        private static Stream Create_AirAPLITMBaoCaoExcelFile(
            List<AIR_APLITM_IMP> cre_AIR_APLITM_IMPs,
            List<AIR_APLITML_AIRMOBILE> cre_AIR_APLITM_AIRMOBILEs
        )
        {
            WebClient request = new WebClient();
            String url = "";
            byte[] excelData=null;
            string folderName = "BAOCAO/TEMP";
            // Credentials come from the FTPUsername and FTPPassword app settings and are sent with
            // the download below.
            request.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            // The lookup tables the formulas use (AD3:AD4, AS12:AX13, BB10:BD13, BC2:BE5) are
            // never written by this method, so the template at this address must already hold
            // them.
            url = ftp + folderName + "/HCS_IXROLIX_APLITM_TEMP.xlsx";
            try
            {
                excelData = request.DownloadData(url);
            }
            catch (WebException)
            {
                // Only a WebException is caught, and it leaves excelData null; any other exception
                // from the download propagates.
                excelData = null;
            }

            // The package is opened over the downloaded bytes in memory, so every edit below
            // changes that copy, not the remote template.
            using (ExcelPackage pck = new ExcelPackage(new MemoryStream(excelData)))
            {
                // we had better add some document properties to the spreadsheet 

                // set some core property values
                pck.Workbook.Properties.Author = "HOANG";
                pck.Workbook.Properties.Title = "";
                pck.Workbook.Properties.Comments = "";
                // Sheets are taken by index. The formulas on hss3 read the sheet named IMP in
                // hss1's column layout, and those on hss2 look up the sheet named BK in hss3's
                // layout, so the template's sheet order and names have to agree.
                ExcelWorksheet hss1 = pck.Workbook.Worksheets[1];
                ExcelWorksheet hss2 = pck.Workbook.Worksheets[2];
                ExcelWorksheet hss3 = pck.Workbook.Worksheets[3];


                // Writes one row per item from A4 down without a header row, with columns in the
                // item type's property order; the second loop below adds formulas to these same
                // rows.
                hss2.Cells["A4"].LoadFromCollection(cre_AIR_APLITM_AIRMOBILEs, false);

                // The last data row on sheet 1 is Count + 15 because data starts at row 16. With 3
                // shipments it is 18, and the loop leaves currentRowHss0 at 19, which becomes the
                // total row. With none, row 16 (row 4 on sheet 2) is left blank.
                string lastRow_hss1 = (Math.Max(cre_AIR_APLITM_IMPs.Count, 1) + 15).ToString();
                // Used only for sheet two's border range: with 2 items this is 5 (rows 4–5), and
                // it is never below 4.
                string lastRow_hss2 = (Math.Max(cre_AIR_APLITM_AIRMOBILEs.Count, 1) + 3).ToString();
                var currentRowHss0 = 16;//index, tang sau moi row
                var rowHss0 = currentRowHss0.ToString();
                // These footer texts are placed on both sheet one and sheet three.
                string S_INFO_C0 = "Người mua hàng/ Customer";
                string S_INFO_C1 = "Người bán hàng/ Seller";
                string S_INFO_C2 = "Thủ trưởng đơn vị/ Director";
                string S_INFO_C3 = "Bắc Ninh, ngày    tháng    năm 2019";
                string S_INFO_C4 = "Trần Văn An";

                foreach (var ite in cre_AIR_APLITM_IMPs)
                {
                    // Refreshed at the start of each pass, so after the loop rowHss0 still names
                    // the last data row, which the total formulas below depend on.
                    rowHss0 = currentRowHss0.ToString();
                    hss1.Cells["A" + rowHss0].Value = ite.No;
                    hss1.Cells["B" + rowHss0].Value = ite.MAWB;
                    hss1.Cells["C" + rowHss0].Value = ite.HAWB;
                    hss1.Cells["D" + rowHss0].Value = ite.SoToKhai;
                    hss1.Cells["E" + rowHss0].Value = ite.DVTraHangCode; ;
                    hss1.Cells["F" + rowHss0].Value = ite.ChuyenBayTT;
                    hss1.Cells["G" + rowHss0].Value = ite.NgayBayTT;
                    hss1.Cells["H" + rowHss0].Value = ite.GioBayTT;
                    hss1.Cells["I" + rowHss0].Value = ite.NgayXuat;
                    hss1.Cells["J" + rowHss0].Value = ite.GioXuat;
                    hss1.Cells["K" + rowHss0].Value = ite.SoKienThuc;
                    hss1.Cells["L" + rowHss0].Value = ite.SoCanThuc;
                    hss1.Cells["M" + rowHss0].Value = ite.Code;
                    hss1.Cells["N" + rowHss0].Value = ite.MaGiaoHang;
                    hss1.Cells["O" + rowHss0].Value = ite.TachBill;
                    hss1.Cells["P" + rowHss0].Value = ite.MaKho;
                    hss1.Cells["Q" + rowHss0].Value = ite.StorageDayBefore;
                    hss1.Cells["R" + rowHss0].Value = ite.MaPhieuGiaoHang;
                    hss1.Cells["S" + rowHss0].Value = ite.TaiTrong;
                    hss1.Cells["T" + rowHss0].Value = ite.GhiChu;
                    hss1.Cells["AH" + rowHss0].Value = ite.NguoiNhanTrenMAWB;

                    // Picks the rate in AD4 for codes EXP1 or EXP2 in column M and the rate in AD3
                    // for any other code.
                    hss1.Cells["U" + rowHss0].Formula = "IF(OR(M" + rowHss0 + "=\"EXP1\",M" + rowHss0 + "=\"EXP2\"),$AD$4,$AD$3)";
                    // COUNTIF over the growing range Q16:Qn equals 1 only at the first row holding
                    // a given Q value, so only that row gets the HLOOKUP charge from AS12:AX13 and
                    // repeats get 0. With Q16=5 and Q17=5, V17 is 0.
                    hss1.Cells["V" + rowHss0].Formula = "IF(COUNTIF($Q$16:Q" + rowHss0 + ",Q" + rowHss0 + ")=1,HLOOKUP(Q" + rowHss0 + ",$AS$12:$AX$13,2,0),0)";
                    hss1.Cells["W" + rowHss0].Value = ite.Facility;
                    hss1.Cells["X" + rowHss0].Value = ite.SplitHAWB;
                    hss1.Cells["Y" + rowHss0].Value = ite.StorageCharge;
                    hss1.Cells["AF" + rowHss0].Value = ite.NCTS_Fee;
                    hss1.Cells["AG" + rowHss0].Value = ite.GhiChu;
                    hss1.Cells["Z" + rowHss0].Value = "0";

                    // Row amount: the sum of columns T through Y of the same row.
                    hss1.Cells["AA" + rowHss0].Formula = "SUM(T" + rowHss0 + ":Y" + rowHss0 + ")";
                    // Elapsed time from flight to release: (I + J) − (G + H). It is shown with the
                    // "d hh:mm" format set below.
                    hss1.Cells["AB" + rowHss0].Formula = "I" + rowHss0 + "+ J" + rowHss0 + "-G" + rowHss0 + "-H" + rowHss0;
                    hss1.Cells["AC" + rowHss0].Formula = "IF(OR(WEEKDAY(I" + rowHss0 + ",1)=1,WEEKDAY(I" + rowHss0 + ",1)=7,COUNTIF($BB$10:$BD$13,I" + rowHss0 + ")=1),30%,SUMPRODUCT(($BC$2:$BC$5<J" + rowHss0 + ")*($BD$2:$BD$5>J" + rowHss0 + ")*($BE$2:$BE$5)))";

                    hss1.Row(currentRowHss0).Height = 20;//row height

                    hss3.Cells["A" + rowHss0].Formula = "IMP!A" + rowHss0;
                    hss3.Cells["B" + rowHss0].Formula = "IMP!B" + rowHss0;
                    hss3.Cells["C" + rowHss0].Formula = "IMP!C" + rowHss0;
                    hss3.Cells["D" + rowHss0].Formula = "IMP!G" + rowHss0;
                    hss3.Cells["E" + rowHss0].Formula = "IMP!H" + rowHss0;
                    hss3.Cells["F" + rowHss0].Formula = "IMP!I" + rowHss0;
                    hss3.Cells["G" + rowHss0].Formula = "IMP!J" + rowHss0;
                    hss3.Cells["H" + rowHss0].Formula = "IMP!K" + rowHss0;
                    hss3.Cells["I" + rowHss0].Formula = "IMP!S" + rowHss0;
                    hss3.Cells["J" + rowHss0].Formula = "IMP!T" + rowHss0;
                    hss3.Cells["K" + rowHss0].Formula = "IMP!T" + rowHss0;
                    hss3.Cells["L" + rowHss0].Formula = "SUM(IMP!U" + rowHss0 + ":W" + rowHss0 + ")";
                    hss3.Cells["M" + rowHss0].Formula = "SUM(I" + rowHss0 + ":L" + rowHss0 + ")";
                    currentRowHss0++;
                }
                // On an empty list this puts the total row at 17, so the footer never lands on row
                // 16; otherwise the counter is already one past the last data row.
                currentRowHss0 = Math.Max(currentRowHss0, 17);

                hss1.Row(currentRowHss0).Height = 20;//row height
                hss1.Row(currentRowHss0 + 1).Height = 20;//row height
                hss1.Row(currentRowHss0 + 2).Height = 20;//row height
                // The formats that end at lastRow_hss1 cover data rows only. Those that end at
                // currentRowHss0 (K, L, P:R) also cover the total row; for 3 items, for example,
                // K16:K19.
                hss1.Cells["A16:A" + lastRow_hss1].Style.Numberformat.Format = "0";
                hss1.Cells["G16:G" + lastRow_hss1].Style.Numberformat.Format = "dd/MM/yyyy";
                hss1.Cells["H16:H" + lastRow_hss1].Style.Numberformat.Format = "hh:mm";
                hss1.Cells["I16:I" + lastRow_hss1].Style.Numberformat.Format = "dd/MM/yyyy";
                hss1.Cells["J16:J" + lastRow_hss1].Style.Numberformat.Format = "hh:mm";
                hss1.Cells["K16:K" + currentRowHss0].Style.Numberformat.Format = "0";
                hss1.Cells["L16:L" + currentRowHss0].Style.Numberformat.Format = "_(* #,##0.0_);_(* (#,##0.0);_(* \"-\"??_);_(@_)";
                hss1.Cells["P16:R" + currentRowHss0].Style.Numberformat.Format = "0";
                hss1.Cells["AB16:AB" + lastRow_hss1].Style.Numberformat.Format = "d hh:mm";
                hss1.Cells["AC16:AC" + lastRow_hss1].Style.Numberformat.Format = "0%";

                // The three footer rows start at the total row: total, VAT, and grand total, each
                // labelled in merged B:D.
                hss1.Cells["B" + currentRowHss0 + ":" + "D" + currentRowHss0].Merge = true;
                hss1.Cells["B" + (currentRowHss0 + 1) + ":" + "D" + (currentRowHss0 + 1)].Merge = true;
                hss1.Cells["B" + (currentRowHss0 + 2) + ":" + "D" + (currentRowHss0 + 2)].Merge = true;

                hss1.Cells["B" + currentRowHss0].Value = "Cộng/ Total:";
                hss1.Cells["B" + (currentRowHss0 + 1)].Value = "Thuế GTGT/ VAT Tax:";
                // This 10% is only a displayed label. The VAT formulas below multiply by 10%
                // themselves, so a rate change has to be made in both places.
                hss1.Cells["E" + (currentRowHss0 + 1)].Value = "10%";
                hss1.Cells["B" + (currentRowHss0 + 2)].Value = "Tổng cộng/ Total amount:";

                // Each total sums its own column, U to AA. rowHss0 still holds the last data row as
                // a string. With an empty list it holds "16", the blank row above the total row.
                hss1.Cells["U" + currentRowHss0].Formula = "SUM(U16:U" + rowHss0 + ")";
                hss1.Cells["V" + currentRowHss0].Formula = "SUM(V16:V" + rowHss0 + ")";
                hss1.Cells["W" + currentRowHss0].Formula = "SUM(W16:W" + rowHss0 + ")";
                hss1.Cells["X" + currentRowHss0].Formula = "SUM(X16:X" + rowHss0 + ")";
                hss1.Cells["Y" + currentRowHss0].Formula = "SUM(Y16:Y" + rowHss0 + ")";
                hss1.Cells["Z" + currentRowHss0].Formula = "SUM(Z16:Z" + rowHss0 + ")";
                hss1.Cells["AA" + currentRowHss0].Formula = "SUM(AA16:AA" + rowHss0 + ")";

                // The VAT row is each column's total times 10%. A U total of 2,000,000 gives
                // 200,000 here and 2,200,000 on the grand total row.
                hss1.Cells["U" + (currentRowHss0 + 1)].Formula = "U" + currentRowHss0 + "*10%";
                hss1.Cells["V" + (currentRowHss0 + 1)].Formula = "V" + currentRowHss0 + "*10%";
                hss1.Cells["W" + (currentRowHss0 + 1)].Formula = "W" + currentRowHss0 + "*10%";
                hss1.Cells["X" + (currentRowHss0 + 1)].Formula = "X" + currentRowHss0 + "*10%";
                hss1.Cells["Y" + (currentRowHss0 + 1)].Formula = "Y" + currentRowHss0 + "*10%";
                hss1.Cells["Z" + (currentRowHss0 + 1)].Formula = "Z" + currentRowHss0 + "*10%";
                hss1.Cells["AA" + (currentRowHss0 + 1)].Formula = "AA" + currentRowHss0 + "*10%";

                hss1.Cells["U" + (currentRowHss0 + 2)].Formula = "U" + currentRowHss0 + "+U" + (currentRowHss0 + 1);
                hss1.Cells["V" + (currentRowHss0 + 2)].Formula = "V" + currentRowHss0 + "+V" + (currentRowHss0 + 1);
                hss1.Cells["W" + (currentRowHss0 + 2)].Formula = "W" + currentRowHss0 + "+W" + (currentRowHss0 + 1);
                hss1.Cells["X" + (currentRowHss0 + 2)].Formula = "X" + currentRowHss0 + "+X" + (currentRowHss0 + 1);
                hss1.Cells["Y" + (currentRowHss0 + 2)].Formula = "Y" + currentRowHss0 + "+Y" + (currentRowHss0 + 1);
                hss1.Cells["Z" + (currentRowHss0 + 2)].Formula = "Z" + currentRowHss0 + "+Z" + (currentRowHss0 + 1);
                hss1.Cells["AA" + (currentRowHss0 + 2)].Formula = "AA" + currentRowHss0 + "+AA" + (currentRowHss0 + 1);

                // Bold covers the total block and the footer text down to the signature-title row;
                // the row after the grand total is left empty.
                hss1.Cells["B" + currentRowHss0 + ":" + "AA" + (currentRowHss0 + 5)].Style.Font.Bold = true;

                // The thousands format runs from the first data row through the grand total row
                // for the charge columns U to AA.
                hss1.Cells["U16:AA" + (currentRowHss0 + 2)].Style.Numberformat.Format = "_(* #,##0_);_(* (#,##0);_(* \"-\"??_);_(@_)";

                // The place-and-date line sits four rows below the total row, the signature titles
                // five rows below, and the signer's name ten rows below.
                hss1.Row(currentRowHss0 + 4).Style.Font.Size = 11;
                hss1.Row(currentRowHss0 + 5).Style.Font.Size = 12;

                hss1.Cells["B" + (currentRowHss0 + 5) + ":" + "F" + (currentRowHss0 + 5)].Merge = true;
                hss1.Cells["B" + (currentRowHss0 + 5)].Value = S_INFO_C0;
                hss1.Cells["J" + (currentRowHss0 + 5) + ":" + "U" + (currentRowHss0 + 5)].Merge = true;
                hss1.Cells["J" + (currentRowHss0 + 5)].Value = S_INFO_C1;

                hss1.Cells["V" + (currentRowHss0 + 4) + ":" + "Z" + (currentRowHss0 + 4)].Merge = true;
                hss1.Cells["V" + (currentRowHss0 + 4)].Value = S_INFO_C3;
                hss1.Cells["V" + (currentRowHss0 + 4)].Style.Font.Italic = true;
                
                hss1.Cells["V" + (currentRowHss0 + 5) + ":" + "Z" + (currentRowHss0 + 5)].Merge = true;
                hss1.Cells["V" + (currentRowHss0 + 5)].Value = S_INFO_C2;

                // Centres every footer line from the date row to the name row across B:Z.
                hss1.Cells["B" + (currentRowHss0 + 4) + ":" + "Z" + (currentRowHss0 + 10)].Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;

                hss1.Cells["J" + (currentRowHss0 + 10) + ":" + "U" + (currentRowHss0 + 10)].Merge = true;
                hss1.Cells["J" + (currentRowHss0 + 10)].Value = S_INFO_C4;
                hss1.Cells["J" + (currentRowHss0 + 10)].Style.Font.Size = 11;
                hss1.Cells["J" + (currentRowHss0 + 10)].Style.Font.Italic = true;

                // Evaluates sheet one's formulas with the library's engine. It runs after every
                // formula on this sheet has been written.
                hss1.Calculate();

                // Applies the font to the whole used block, header rows included, down to the
                // signer row.
                hss1.Cells["A1:BE" + (currentRowHss0 + 10)].Style.Font.Name = "Time New Roman";

                // Data rows get thin side borders and dotted bottoms as separators; the total
                // block gets a full thin box below.
                using (ExcelRange updateOrderRange = hss1.Cells["A16:AA" + lastRow_hss1])
                {
                    updateOrderRange.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    updateOrderRange.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    updateOrderRange.Style.Border.Bottom.Style = ExcelBorderStyle.Dotted;
                }

                hss1.Cells["A" + currentRowHss0 + ":AA" + (currentRowHss0 + 2)].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                hss1.Cells["A" + currentRowHss0 + ":AA" + (currentRowHss0 + 2)].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                hss1.Cells["A" + currentRowHss0 + ":AA" + (currentRowHss0 + 2)].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                hss1.Cells["A" + currentRowHss0 + ":AA" + (currentRowHss0 + 2)].Style.Border.Right.Style = ExcelBorderStyle.Thin;

                // Vertical centring spans from the data rows through the signature titles,
                // including the AB–AD helper columns.
                hss1.Cells["A16:AD" + (currentRowHss0 + 5)].Style.VerticalAlignment = ExcelVerticalAlignment.Center;

                //============= HSS3 ==============================
                hss3.Cells["A1:M" + (currentRowHss0 + 10)].Style.Font.Name = "Time New Roman";
                // Sheet three's rows line up with sheet one's, so the same 16-to-lastRow ranges
                // apply; its D:G hold sheet one's G:J values.
                hss3.Cells["A16:A" + lastRow_hss1].Style.Numberformat.Format = "0";
                hss3.Cells["D16:D" + lastRow_hss1].Style.Numberformat.Format = "dd/MM/yyyy";
                hss3.Cells["E16:E" + lastRow_hss1].Style.Numberformat.Format = "hh:mm";
                hss3.Cells["F16:F" + currentRowHss0].Style.Numberformat.Format = "0";
                hss3.Cells["G16:G" + currentRowHss0].Style.Numberformat.Format = "_(* #,##0.0_);_(* (#,##0.0);_(* \"-\"??_);_(@_)";

                hss3.Cells["B" + currentRowHss0 + ":" + "C" + currentRowHss0].Merge = true;
                hss3.Cells["B" + (currentRowHss0 + 1) + ":" + "C" + (currentRowHss0 + 1)].Merge = true;
                hss3.Cells["B" + (currentRowHss0 + 2) + ":" + "C" + (currentRowHss0 + 2)].Merge = true;

                hss3.Cells["B" + currentRowHss0].Value = "Cộng/ Total:";
                hss3.Cells["B" + (currentRowHss0 + 1)].Value = "Thuế GTGT/ VAT Tax:";
                hss3.Cells["B" + (currentRowHss0 + 2)].Value = "Tổng cộng/ Total amount:";

                // These totals reuse rowHss0 from the first loop and must stay before the reset to
                // row 4 further down.
                hss3.Cells["I" + currentRowHss0].Formula = "SUM(I16:I" + rowHss0 + ")";
                hss3.Cells["J" + currentRowHss0].Formula = "SUM(J16:J" + rowHss0 + ")";
                hss3.Cells["K" + currentRowHss0].Formula = "SUM(K16:K" + rowHss0 + ")";
                hss3.Cells["L" + currentRowHss0].Formula = "SUM(L16:L" + rowHss0 + ")";
                hss3.Cells["M" + currentRowHss0].Formula = "SUM(M16:M" + rowHss0 + ")";

                hss3.Cells["I" + (currentRowHss0 + 1)].Formula = "I" + currentRowHss0 + "*10%";
                hss3.Cells["J" + (currentRowHss0 + 1)].Formula = "J" + currentRowHss0 + "*10%";
                hss3.Cells["K" + (currentRowHss0 + 1)].Formula = "K" + currentRowHss0 + "*10%";
                hss3.Cells["L" + (currentRowHss0 + 1)].Formula = "L" + currentRowHss0 + "*10%";
                hss3.Cells["M" + (currentRowHss0 + 1)].Formula = "M" + currentRowHss0 + "*10%";

                hss3.Cells["I" + (currentRowHss0 + 2)].Formula = "I" + currentRowHss0 + "+I" + (currentRowHss0 + 1);
                hss3.Cells["J" + (currentRowHss0 + 2)].Formula = "J" + currentRowHss0 + "+J" + (currentRowHss0 + 1);
                hss3.Cells["K" + (currentRowHss0 + 2)].Formula = "K" + currentRowHss0 + "+K" + (currentRowHss0 + 1);
                hss3.Cells["L" + (currentRowHss0 + 2)].Formula = "L" + currentRowHss0 + "+L" + (currentRowHss0 + 1);
                hss3.Cells["M" + (currentRowHss0 + 2)].Formula = "M" + currentRowHss0 + "+M" + (currentRowHss0 + 1);

                hss3.Cells["B" + currentRowHss0 + ":" + "M" + (currentRowHss0 + 5)].Style.Font.Bold = true;

                hss3.Cells["I16:M" + (currentRowHss0 + 2)].Style.Numberformat.Format = "_(* #,##0_);_(* (#,##0);_(* \"-\"??_);_(@_)";


                hss3.Row(currentRowHss0 + 4).Style.Font.Size = 11;
                hss3.Row(currentRowHss0 + 5).Style.Font.Size = 12;

                // Sheet three's footer matches sheet one's layout with narrower merges: customer
                // in B:C, seller in F:J, and date and director in K:M.
                hss3.Cells["B" + (currentRowHss0 + 5) + ":" + "C" + (currentRowHss0 + 5)].Merge = true;
                hss3.Cells["B" + (currentRowHss0 + 5)].Value = S_INFO_C0;
                hss3.Cells["F" + (currentRowHss0 + 5) + ":" + "J" + (currentRowHss0 + 5)].Merge = true;
                hss3.Cells["F" + (currentRowHss0 + 5)].Value = S_INFO_C1;

                hss3.Cells["K" + (currentRowHss0 + 4) + ":" + "M" + (currentRowHss0 + 4)].Merge = true;
                hss3.Cells["K" + (currentRowHss0 + 4)].Value = S_INFO_C3;
                hss3.Cells["K" + (currentRowHss0 + 4)].Style.Font.Italic = true;

                hss3.Cells["K" + (currentRowHss0 + 5) + ":" + "M" + (currentRowHss0 + 5)].Merge = true;
                hss3.Cells["K" + (currentRowHss0 + 5)].Value = S_INFO_C2;

                hss3.Cells["B" + (currentRowHss0 + 4) + ":" + "M" + (currentRowHss0 + 10)].Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;

                hss3.Cells["F" + (currentRowHss0 + 10) + ":" + "J" + (currentRowHss0 + 10)].Merge = true;
                hss3.Cells["F" + (currentRowHss0 + 10)].Value = S_INFO_C4;
                hss3.Cells["F" + (currentRowHss0 + 10)].Style.Font.Size = 11;
                hss3.Cells["F" + (currentRowHss0 + 10)].Style.Font.Italic = true;

                // Borders use lastRow_hss1 because sheet three's data rows match sheet one's.
                using (ExcelRange updateOrderRange = hss3.Cells["A16:M" + lastRow_hss1])
                {
                    updateOrderRange.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    updateOrderRange.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    updateOrderRange.Style.Border.Bottom.Style = ExcelBorderStyle.Dotted;
                }
                hss3.Cells["A" + currentRowHss0 + ":M" + (currentRowHss0 + 2)].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                hss3.Cells["A" + currentRowHss0 + ":M" + (currentRowHss0 + 2)].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                hss3.Cells["A" + currentRowHss0 + ":M" + (currentRowHss0 + 2)].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                hss3.Cells["A" + currentRowHss0 + ":M" + (currentRowHss0 + 2)].Style.Border.Right.Style = ExcelBorderStyle.Thin;


                //=========DICH VU DUOI CHANG ==================
                currentRowHss0 = 4;
                rowHss0 = currentRowHss0.ToString();

                foreach (var ite in cre_AIR_APLITM_AIRMOBILEs)
                {
                    rowHss0 = currentRowHss0.ToString();
                    // Y copies the same row's U.
                    hss2.Cells["Y" + rowHss0].Formula = "U" + rowHss0;
                    hss2.Cells["AA" + rowHss0].Value = "0";
                    hss2.Cells["AC" + rowHss0].Formula = "VLOOKUP(H" + rowHss0 + ",BK!$C$16:$M$" + lastRow_hss1 + ",9,0)";
                    hss2.Cells["AL" + rowHss0].Formula = "VLOOKUP(H" + rowHss0 + ",BK!$C$16:$M$" + lastRow_hss1 + ",7,0)";
                    hss2.Cells["AN" + rowHss0].Formula = "VLOOKUP(H" + rowHss0 + ",BK!$C$16:$M$" + lastRow_hss1 + ",8,0)";
                    // AZ adds the listed charge columns of the row; AE, AI, AK and other columns
                    // in between are not part of the sum.
                    hss2.Cells["AZ" + rowHss0].Formula = "AA" + rowHss0 + "+AB" + rowHss0 + "+AC" + rowHss0 + "+AD" + rowHss0 + "+AF" + rowHss0 + "+AG" + rowHss0 + "+AJ" + rowHss0 + "+AL" + rowHss0 + "+AN" + rowHss0 + "+AP" + rowHss0 + "+AR" + rowHss0 + "+AT" + rowHss0 + "+AV" + rowHss0 + "+AX" + rowHss0 + "+AH" + rowHss0;
                    // Adds VAT and then Y: with AZ=1000, BA=100, BB=1100 and BC=1100+Y.
                    hss2.Cells["BA" + rowHss0].Formula = "AZ" + rowHss0 + "*0.1";
                    hss2.Cells["BB" + rowHss0].Formula = "AZ" + rowHss0 + "+BA" + rowHss0;
                    hss2.Cells["BC" + rowHss0].Formula = "+BB" + rowHss0 + "+Y" + rowHss0;
                    currentRowHss0++;
                }
                // The total row is one past the last item, at row 5 or below; with 3 items the
                // rows are 4–6 and the totals go on row 7.
                currentRowHss0 = Math.Max(currentRowHss0, 5);

                // "A:A" + rowHss0 yields something like "A:A8", which the library resolves as a
                // full-column range. On an empty list it becomes "A:A4".
                hss2.Cells["A:A" + rowHss0].Style.Numberformat.Format = "0";
                hss2.Cells["D:D" + rowHss0].Style.Numberformat.Format = "[$-en-US]d-mmm-yy;@";
                // Totals reuse rowHss0 as the last item row, the same way as on sheet one.
                hss2.Cells["Y" + currentRowHss0].Formula = "SUM(Y4:Y" + rowHss0 + ")";
                hss2.Cells["AC" + currentRowHss0].Formula = "SUM(AC4:AC" + rowHss0 + ")";
                hss2.Cells["AL" + currentRowHss0].Formula = "SUM(AL4:AL" + rowHss0 + ")";
                hss2.Cells["AN" + currentRowHss0].Formula = "SUM(AN4:AN" + rowHss0 + ")";
                hss2.Cells["AZ" + currentRowHss0].Formula = "SUM(AZ4:AZ" + rowHss0 + ")";
                hss2.Cells["BA" + currentRowHss0].Formula = "SUM(BA4:BA" + rowHss0 + ")";
                hss2.Cells["BB" + currentRowHss0].Formula = "SUM(BB4:BB" + rowHss0 + ")";
                hss2.Cells["BC" + currentRowHss0].Formula = "SUM(BC4:BC" + rowHss0 + ")";

                // Shows an 11-digit number as three digits, a hyphen, then two groups of four.
                hss2.Cells["G4:G" + rowHss0].Style.Numberformat.Format = "000\"-\"0000 0000";
                hss2.Cells["L4:N" + currentRowHss0].Style.Numberformat.Format = "0.0";
                hss2.Cells["Y4:Y" + currentRowHss0].Style.Numberformat.Format = "###,###,##0";
                hss2.Cells["AA4:AA" + currentRowHss0].Style.Numberformat.Format = "_-* #,##0_-;-* #,##0_-;_-* \"-\"_-;_-@_-";
                hss2.Cells["AC4:AC" + currentRowHss0].Style.Numberformat.Format = "#,##0";
                hss2.Cells["AL4:AL" + currentRowHss0].Style.Numberformat.Format = "#,##0";
                hss2.Cells["AN4:AN" + currentRowHss0].Style.Numberformat.Format = "#,##0";
                hss2.Cells["AZ4:BC" + currentRowHss0].Style.Numberformat.Format = "#,##0";

                // Data rows get thin side borders and dotted bottoms; the total row then gets a
                // full box and a yellow fill.
                using (ExcelRange updateOrderRange = hss2.Cells["A4:BC" + lastRow_hss2])
                {
                    updateOrderRange.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    updateOrderRange.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    updateOrderRange.Style.Border.Bottom.Style = ExcelBorderStyle.Dotted;
                }
                hss2.Cells["A" + currentRowHss0 + ":BC" + currentRowHss0].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                hss2.Cells["A" + currentRowHss0 + ":BC" + currentRowHss0].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                hss2.Cells["A" + currentRowHss0 + ":BC" + currentRowHss0].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                hss2.Cells["A" + currentRowHss0 + ":BC" + currentRowHss0].Style.Border.Right.Style = ExcelBorderStyle.Thin;
                hss2.Cells["A" + currentRowHss0 + ":BC" + currentRowHss0].Style.Fill.BackgroundColor.SetColor(Color.Yellow);

                // Sheet three's formulas read IMP, which was already calculated above.
                hss3.Calculate();

                // Save writes the filled workbook into the package, and its Stream is what the
                // caller receives.
                pck.Save();

                return pck.Stream;
            }

        }

    }
}

/*
 * Fills an Excel template downloaded over FTP with two lists of records and returns the saved
 * workbook as a stream. Three sheets of the template are written. The first gets one row of values
 * and charge formulas per IMP item from row 16. The third mirrors each of those rows through
 * formulas that point back at the first. The second gets the AIRMOBILE items from row 4, plus
 * formulas that look up charges on the third. The first and third sheets each end with total, VAT
 * and grand-total rows and a signature block, all placed relative to the last data row, so the
 * data loops must run before the code that places these rows.
 */
using System.IO;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using DevExpress.Web;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Net;
using System.Drawing;

namespace IXROLIX.ThanhToan
{
    public partial class BaoCao : System.Web.UI.Page
    {
        /// <summary>
        /// Builds the whole report in memory and returns the package stream after Save. Rows for
        /// the first and third sheets come from the IMP list, and rows for the second sheet come
        /// from the AIRMOBILE list.
        /// </summary>
        private static Stream Create_AirSFMTLBaoCaoExcelFile(List<AIR_SFMTL_IMP> cre_AIR_SFMTL_IMPs, List<AIR_SFMTL_AIRMOBILE> cre_AIR_SFMTL_AIRMOBILEs)
        {
            WebClient request = new WebClient();

            string url = "";
            byte[] newFileData = null;

            string templateFolder = "BAOCAO/TEMP";
            // The FTP login comes from the FTPUsername and FTPPassword app settings, and the
            // WebClient sends it with the download request.
            request.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            // The template path is the ftp prefix followed by the BAOCAO/TEMP folder and the
            // template file name.
            url = ftp + @templateFolder + "/HCS_IXROLIX_SFMTL_TEMP.xlsx";
            try
            {
                // Any WebException from the download is rethrown unchanged, so the caller sees the
                // failure and no workbook is built.
                newFileData = request.DownloadData(url);
            }
            catch (WebException) { throw; }

            // Opens the downloaded bytes as an EPPlus package. All edits below happen in memory
            // until Save at the end.
            using (var cre_Excel_SFMTL = new ExcelPackage(new MemoryStream(newFileData)))
            {
                cre_Excel_SFMTL.Workbook.Properties.Author = "Report Author";
                cre_Excel_SFMTL.Workbook.Properties.Title = "";
                cre_Excel_SFMTL.Workbook.Properties.Comments = "";

                // Formulas written below refer to sheets named IMP and BK, so the names in the
                // template must match what these formulas expect.
                ExcelWorksheet cre_Excel_SFMTL_Sheet = cre_Excel_SFMTL.Workbook.Worksheets[1];
                ExcelWorksheet cre_Excel_SFMTL_Sheet_AirMobile = cre_Excel_SFMTL.Workbook.Worksheets[2];
                ExcelWorksheet cre_Excel_SFMTL_Sheet_BK = cre_Excel_SFMTL.Workbook.Worksheets[3];

                // Writes one row per AIRMOBILE item from A4 down, with the item's public
                // properties as columns. The second loop later sets formulas in columns Y, AA, AC,
                // AL, AN and AZ to BC of the same rows, which replaces anything this load put in
                // those cells.
                cre_Excel_SFMTL_Sheet_AirMobile.Cells["A4"].LoadFromCollection(cre_AIR_SFMTL_AIRMOBILEs);

                string write_beginrowString;
                string write_beginrow_AirmobileString;
                // First data row on the IMP and BK sheets. The same variable later becomes the
                // totals row, and after that the AIRMOBILE row counter.
                int write_beginrow = 16;
                // Starts at "16", so the total formulas still get a valid one-row range when the
                // IMP list is empty.
                string write_rowString = write_beginrow.ToString();
                // The customer, seller and director captions are shared by the signature blocks of
                // both the IMP and BK sheets.
                string write_rowUSTring = "Người mua hàng/ Customer";
                string write_rowSTring = "Người bán hàng/ Seller";
                string write_rowAString = "Thủ trưởng đơn vị/ Director";
                // The date line leaves the day and month blank. It is written italic above the
                // director caption on both sheets.
                string ngaythang = "Bắc Ninh, ngày    tháng    năm 2019";
                // Printed under the seller caption, ten rows below the totals row, on both sheets.
                string nguoiky = "Lê Văn An";

                // Last IMP/BK data row. Rows start at 16, so 3 shipments fill rows 16, 17 and 18
                // and this gives "18". Every range ending in this string covers exactly the data
                // rows; with none it is "16", one blank row.
                write_beginrowString = (System.Math.Max(cre_AIR_SFMTL_IMPs.Count, 1) + 15).ToString();
                // Last AIRMOBILE data row, counting from row 4. For example, 2 deliveries give
                // "5", and an empty list gives "4". Only the border range of that sheet uses it.
                write_beginrow_AirmobileString = (System.Math.Max(cre_AIR_SFMTL_AIRMOBILEs.Count, 1) + 3).ToString();
                // Each IMP item takes row 16 + its index. The row is written on the IMP sheet and
                // then mirrored on the BK sheet at the same row number.
                foreach (AIR_SFMTL_IMP at in cre_AIR_SFMTL_IMPs)
                {
                    // After the loop this keeps the last row written, which the total SUM ranges
                    // below end on.
                    write_rowString = write_beginrow.ToString();

                    cre_Excel_SFMTL_Sheet.Cells["A" + write_rowString].Value = at.No;
                    cre_Excel_SFMTL_Sheet.Cells["B" + write_rowString].Value = at.MAWB;
                    cre_Excel_SFMTL_Sheet.Cells["C" + write_rowString].Value = at.HAWB;
                    cre_Excel_SFMTL_Sheet.Cells["D" + write_rowString].Value = at.SoToKhai;
                    cre_Excel_SFMTL_Sheet.Cells["E" + write_rowString].Value = at.DVTraHangCode;
                    cre_Excel_SFMTL_Sheet.Cells["F" + write_rowString].Value = at.ChuyenBayTT;
                    cre_Excel_SFMTL_Sheet.Cells["G" + write_rowString].Value = at.NgayBayTT;
                    cre_Excel_SFMTL_Sheet.Cells["H" + write_rowString].Value = at.GioBayTT;
                    cre_Excel_SFMTL_Sheet.Cells["I" + write_rowString].Value = at.NgayXuat;
                    cre_Excel_SFMTL_Sheet.Cells["J" + write_rowString].Value = at.GioXuat;
                    cre_Excel_SFMTL_Sheet.Cells["K" + write_rowString].Value = at.SoKienThuc;
                    cre_Excel_SFMTL_Sheet.Cells["L" + write_rowString].Value = at.SoCanThuc;
                    cre_Excel_SFMTL_Sheet.Cells["M" + write_rowString].Value = at.Code;
                    cre_Excel_SFMTL_Sheet.Cells["N" + write_rowString].Value = at.MaGiaoHang;
                    cre_Excel_SFMTL_Sheet.Cells["O" + write_rowString].Value = at.TachBill;
                    cre_Excel_SFMTL_Sheet.Cells["P" + write_rowString].Value = at.MaKho;
                    cre_Excel_SFMTL_Sheet.Cells["Q" + write_rowString].Value = at.StorageDayBefore;
                    cre_Excel_SFMTL_Sheet.Cells["R" + write_rowString].Value = at.MaPhieuGiaoHang;
                    cre_Excel_SFMTL_Sheet.Cells["S" + write_rowString].Value = at.TaiTrong;
                    // GhiChu goes to both T and AG on the same row.
                    cre_Excel_SFMTL_Sheet.Cells["T" + write_rowString].Value = at.GhiChu;
                    // Picks the rate in $AD$4 when the code in column M is EXP1 or EXP2, and the
                    // rate in $AD$3 otherwise.
                    cre_Excel_SFMTL_Sheet.Cells["U" + write_rowString].Formula = "IF(OR(M" + write_rowString + "=\"EXP1\",M" + write_rowString + "=\"EXP2\"),$AD$4,$AD$3)";
                    // The COUNTIF range grows from $Q$16 down to the current row, so it equals 1
                    // only on the first row holding a given Q value. Only that row gets the
                    // HLOOKUP charge from row 2 of AS12:AX13. For example, Q values A, B, A on
                    // rows 16 to 18 give charges on rows 16 and 17 and 0 on row 18.
                    cre_Excel_SFMTL_Sheet.Cells["V" + write_rowString].Formula = "IF(COUNTIF($Q$16:Q" + write_rowString + ",Q" + write_rowString + ")=1,HLOOKUP(Q" + write_rowString + ",$AS$12:$AX$13,2,0),0)";
                    cre_Excel_SFMTL_Sheet.Cells["W" + write_rowString].Value = at.Facility;
                    cre_Excel_SFMTL_Sheet.Cells["X" + write_rowString].Value = at.SplitHAWB;
                    cre_Excel_SFMTL_Sheet.Cells["Y" + write_rowString].Value = at.StorageCharge;
                    cre_Excel_SFMTL_Sheet.Cells["AF" + write_rowString].Value = at.NCTS_Fee;
                    cre_Excel_SFMTL_Sheet.Cells["AG" + write_rowString].Value = at.GhiChu;
                    cre_Excel_SFMTL_Sheet.Cells["AJ" + write_rowString].Value = at.CM;


                    cre_Excel_SFMTL_Sheet.Cells["Z" + write_rowString].Value = "0";
                    // Row total across columns T to Y.
                    cre_Excel_SFMTL_Sheet.Cells["AA" + write_rowString].Formula = "SUM(T" + write_rowString + ":Y" + write_rowString + ")";
                    // Export date plus time minus flight date plus time, as a day fraction. Format
                    // "d hh:mm" shows it as days and hours. For example, a flight at 1 Jan 08:00
                    // and an export at 2 Jan 14:30 give 1 06:30.
                    cre_Excel_SFMTL_Sheet.Cells["AB" + write_rowString].Formula = "I" + write_rowString + "+ J" + write_rowString + "-G" + write_rowString + "-H" + write_rowString + "";
                    // WEEKDAY type 1 returns 1 for Sunday and 7 for Saturday. Those days, or a
                    // date listed in BB10:BD13, get 30%. Otherwise SUMPRODUCT adds the rate in BE
                    // for each band in rows 2 to 5 whose BC start is below the export time J and
                    // whose BD end is above it. A time equal to a band bound matches no band and
                    // yields 0.
                    cre_Excel_SFMTL_Sheet.Cells["AC" + write_rowString].Formula = "IF(OR(WEEKDAY(I" + write_rowString + ",1)=1,WEEKDAY(I" + write_rowString + ",1)=7,COUNTIF($BB$10:$BD$13,I" + write_rowString + ")=1),30%,SUMPRODUCT(($BC$2:$BC$5<J" + write_rowString + ")*($BD$2:$BD$5>J" + write_rowString + ")*($BE$2:$BE$5)))";
                    cre_Excel_SFMTL_Sheet.Row(write_beginrow).Height = 20;

                    // Each BK cell refers to the same row on IMP, so BK always shows IMP's current
                    // values rather than copies.
                    cre_Excel_SFMTL_Sheet_BK.Cells["A" + write_rowString].Formula = "IMP!A" + write_rowString + "";
                    cre_Excel_SFMTL_Sheet_BK.Cells["B" + write_rowString].Formula = "IMP!B" + write_rowString + "";
                    cre_Excel_SFMTL_Sheet_BK.Cells["C" + write_rowString].Formula = "IMP!C" + write_rowString + "";
                    // BK columns D to G take IMP's flight and export date and time columns G to J.
                    cre_Excel_SFMTL_Sheet_BK.Cells["D" + write_rowString].Formula = "IMP!G" + write_rowString + "";
                    cre_Excel_SFMTL_Sheet_BK.Cells["E" + write_rowString].Formula = "IMP!H" + write_rowString + "";
                    cre_Excel_SFMTL_Sheet_BK.Cells["F" + write_rowString].Formula = "IMP!I" + write_rowString + "";
                    cre_Excel_SFMTL_Sheet_BK.Cells["G" + write_rowString].Formula = "IMP!J" + write_rowString + "";
                    cre_Excel_SFMTL_Sheet_BK.Cells["H" + write_rowString].Formula = "IMP!K" + write_rowString + "";
                    cre_Excel_SFMTL_Sheet_BK.Cells["I" + write_rowString].Formula = "IMP!S" + write_rowString + "";
                    cre_Excel_SFMTL_Sheet_BK.Cells["J" + write_rowString].Formula = "IMP!T" + write_rowString + "";
                    // J and K both take IMP column T.
                    cre_Excel_SFMTL_Sheet_BK.Cells["K" + write_rowString].Formula = "IMP!T" + write_rowString + "";
                    // Adds IMP columns U to W of the same row.
                    cre_Excel_SFMTL_Sheet_BK.Cells["L" + write_rowString].Formula = "SUM(IMP!U" + write_rowString + ":W" + write_rowString + ")";
                    cre_Excel_SFMTL_Sheet_BK.Cells["M" + write_rowString].Formula = "SUM(I" + write_rowString + ":L" + write_rowString + ")";

                    write_beginrow++;
                }
                // Row just below the last data row, which becomes the totals row. With an empty
                // list the loop leaves 16, and raising it to 17 keeps row 16 as one blank data row
                // above the totals.
                write_beginrow = System.Math.Max(write_beginrow, 17);

                // The totals row and the two rows below it get the same height as the data rows.
                cre_Excel_SFMTL_Sheet.Row(write_beginrow).Height = 20;
                cre_Excel_SFMTL_Sheet.Row(write_beginrow + 1).Height = 20;
                cre_Excel_SFMTL_Sheet.Row(write_beginrow + 2).Height = 20;

                //Apply Number Format
                cre_Excel_SFMTL_Sheet.Cells["A16:A" + write_beginrowString + ""].Style.Numberformat.Format = "0";
                cre_Excel_SFMTL_Sheet.Cells["G16:G" + write_beginrowString + ""].Style.Numberformat.Format = "dd/MM/yyyy";
                cre_Excel_SFMTL_Sheet.Cells["H16:H" + write_beginrowString + ""].Style.Numberformat.Format = "hh:mm";
                cre_Excel_SFMTL_Sheet.Cells["I16:I" + write_beginrowString + ""].Style.Numberformat.Format = "dd/MM/yyyy";
                cre_Excel_SFMTL_Sheet.Cells["J16:J" + write_beginrowString + ""].Style.Numberformat.Format = "hh:mm";
                // The K and L formats and the P to R format run through the totals row, not only
                // the data rows.
                cre_Excel_SFMTL_Sheet.Cells["K16:K" + write_beginrow + ""].Style.Numberformat.Format = "0";
                cre_Excel_SFMTL_Sheet.Cells["L16:L" + write_beginrow + ""].Style.Numberformat.Format = "_(* #,##0.0_);_(* (#,##0.0);_(* \"-\"??_);_(@_)";
                cre_Excel_SFMTL_Sheet.Cells["P16:R" + write_beginrow + ""].Style.Numberformat.Format = "0";
                cre_Excel_SFMTL_Sheet.Cells["AB16:AB" + write_beginrowString + ""].Style.Numberformat.Format = "d hh:mm";
                cre_Excel_SFMTL_Sheet.Cells["AC16:AC" + write_beginrowString + ""].Style.Numberformat.Format = "0%";

                // Columns B to D are merged on each of the three total rows, so each caption spans
                // the key columns.
                cre_Excel_SFMTL_Sheet.Cells["B" + write_beginrow + ":D" + write_beginrow + ""].Merge = true;
                cre_Excel_SFMTL_Sheet.Cells["B" + (write_beginrow + 1) + ":D" + (write_beginrow + 1) + ""].Merge = true;
                cre_Excel_SFMTL_Sheet.Cells["B" + (write_beginrow + 2) + ":D" + (write_beginrow + 2) + ""].Merge = true;

                cre_Excel_SFMTL_Sheet.Cells["B" + write_beginrow + ""].Value = "Cộng/ Total:";
                cre_Excel_SFMTL_Sheet.Cells["B" + (write_beginrow + 1) + ""].Value = "Thuế GTGT/ VAT Tax:";
                // The VAT rate shown here is only a caption. The VAT formulas below hard-code 10%
                // themselves.
                cre_Excel_SFMTL_Sheet.Cells["E" + (write_beginrow + 1) + ""].Value = "10%";
                cre_Excel_SFMTL_Sheet.Cells["B" + (write_beginrow + 2) + ""].Value = "Tổng cộng/ Total amount:";

                // Each total sums from row 16 to the last data row. For example, 3 items put the
                // totals on row 19 with SUM(U16:U18).
                cre_Excel_SFMTL_Sheet.Cells["U" + write_beginrow + ""].Formula = "SUM(U16:U" + write_rowString + ")";
                cre_Excel_SFMTL_Sheet.Cells["V" + write_beginrow + ""].Formula = "SUM(V16:V" + write_rowString + ")";
                cre_Excel_SFMTL_Sheet.Cells["W" + write_beginrow + ""].Formula = "SUM(W16:W" + write_rowString + ")";
                cre_Excel_SFMTL_Sheet.Cells["X" + write_beginrow + ""].Formula = "SUM(X16:X" + write_rowString + ")";
                cre_Excel_SFMTL_Sheet.Cells["Y" + write_beginrow + ""].Formula = "SUM(Y16:Y" + write_rowString + ")";
                cre_Excel_SFMTL_Sheet.Cells["Z" + write_beginrow + ""].Formula = "SUM(Z16:Z" + write_rowString + ")";
                cre_Excel_SFMTL_Sheet.Cells["AA" + write_beginrow + ""].Formula = "SUM(AA16:AA" + write_rowString + ")";

                // VAT row: each total times 10%. For example, U19 of 1,000,000 gives 100,000 in
                // U20.
                cre_Excel_SFMTL_Sheet.Cells["U" + (write_beginrow + 1) + ""].Formula = "U" + write_beginrow + "*10%";
                cre_Excel_SFMTL_Sheet.Cells["V" + (write_beginrow + 1) + ""].Formula = "V" + write_beginrow + "*10%";
                cre_Excel_SFMTL_Sheet.Cells["W" + (write_beginrow + 1) + ""].Formula = "W" + write_beginrow + "*10%";
                cre_Excel_SFMTL_Sheet.Cells["X" + (write_beginrow + 1) + ""].Formula = "X" + write_beginrow + "*10%";
                cre_Excel_SFMTL_Sheet.Cells["Y" + (write_beginrow + 1) + ""].Formula = "Y" + write_beginrow + "*10%";
                cre_Excel_SFMTL_Sheet.Cells["Z" + (write_beginrow + 1) + ""].Formula = "Z" + write_beginrow + "*10%";
                cre_Excel_SFMTL_Sheet.Cells["AA" + (write_beginrow + 1) + ""].Formula = "AA" + write_beginrow + "*10%";

                // Grand-total row: total plus VAT. Continuing the example, U21 = 1,000,000 +
                // 100,000 = 1,100,000.
                cre_Excel_SFMTL_Sheet.Cells["U" + (write_beginrow + 2) + ""].Formula = "U" + write_beginrow + "+U" + (write_beginrow + 1) + "";
                cre_Excel_SFMTL_Sheet.Cells["V" + (write_beginrow + 2) + ""].Formula = "V" + write_beginrow + "+V" + (write_beginrow + 1) + "";
                cre_Excel_SFMTL_Sheet.Cells["W" + (write_beginrow + 2) + ""].Formula = "W" + write_beginrow + "+W" + (write_beginrow + 1) + "";
                cre_Excel_SFMTL_Sheet.Cells["X" + (write_beginrow + 2) + ""].Formula = "X" + write_beginrow + "+X" + (write_beginrow + 1) + "";
                cre_Excel_SFMTL_Sheet.Cells["Y" + (write_beginrow + 2) + ""].Formula = "Y" + write_beginrow + "+Y" + (write_beginrow + 1) + "";
                cre_Excel_SFMTL_Sheet.Cells["Z" + (write_beginrow + 2) + ""].Formula = "Z" + write_beginrow + "+Z" + (write_beginrow + 1) + "";
                cre_Excel_SFMTL_Sheet.Cells["AA" + (write_beginrow + 2) + ""].Formula = "AA" + write_beginrow + "+AA" + (write_beginrow + 1) + "";

                // Bold runs from the totals row down to the signature caption row five rows below.
                cre_Excel_SFMTL_Sheet.Cells["B" + write_beginrow + ":AA" + (write_beginrow + 5) + ""].Style.Font.Bold = true;
                // Whole-number accounting format for the charge columns, over both the data rows
                // and the three total rows.
                cre_Excel_SFMTL_Sheet.Cells["U16:AA" + (write_beginrow + 2) + ""].Style.Numberformat.Format = "_(* #,##0_);_(* (#,##0);_(* \"-\"??_);_(@_)";

                // The date line sits four rows below the totals row and the captions five rows
                // below. Rows six to nine stay blank for signatures, and the signer's name goes on
                // row ten.
                cre_Excel_SFMTL_Sheet.Row(write_beginrow + 4).Style.Font.Size = 11;
                cre_Excel_SFMTL_Sheet.Row(write_beginrow + 5).Style.Font.Size = 12;
                cre_Excel_SFMTL_Sheet.Cells["B" + (write_beginrow + 5) + ":F" + (write_beginrow + 5) + ""].Merge = true;
                cre_Excel_SFMTL_Sheet.Cells["B" + (write_beginrow + 5) + ""].Value = write_rowUSTring;
                cre_Excel_SFMTL_Sheet.Cells["J" + (write_beginrow + 5) + ":U" + (write_beginrow + 5) + ""].Merge = true;
                cre_Excel_SFMTL_Sheet.Cells["J" + (write_beginrow + 5) + ""].Value = write_rowSTring;
                cre_Excel_SFMTL_Sheet.Cells["V" + (write_beginrow + 4) + ":Z" + (write_beginrow + 4) + ""].Merge = true;
                cre_Excel_SFMTL_Sheet.Cells["V" + (write_beginrow + 4) + ""].Value = ngaythang;
                cre_Excel_SFMTL_Sheet.Cells["V" + (write_beginrow + 4) + ""].Style.Font.Italic = true;
                cre_Excel_SFMTL_Sheet.Cells["V" + (write_beginrow + 5) + ":Z" + (write_beginrow + 5) + ""].Merge = true;
                cre_Excel_SFMTL_Sheet.Cells["V" + (write_beginrow + 5) + ""].Value = write_rowAString;
                // Centres the whole signature block, from the date line down to the signer row.
                cre_Excel_SFMTL_Sheet.Cells["B" + (write_beginrow + 4) + ":Z" + (write_beginrow + 10) + ""].Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                cre_Excel_SFMTL_Sheet.Cells["J" + (write_beginrow + 10) + ":U" + (write_beginrow + 10) + ""].Merge = true;
                cre_Excel_SFMTL_Sheet.Cells["J" + (write_beginrow + 10) + ""].Value = nguoiky;
                cre_Excel_SFMTL_Sheet.Cells["J" + (write_beginrow + 10) + ""].Style.Font.Size = 11;
                cre_Excel_SFMTL_Sheet.Cells["J" + (write_beginrow + 10) + ""].Style.Font.Italic = true;

                // Runs EPPlus's calculation over this sheet's formulas so the saved file holds
                // their computed values. It runs before the font, border and AIRMOBILE steps.
                cre_Excel_SFMTL_Sheet.Calculate();

                var cell_AD13 = cre_Excel_SFMTL_Sheet.Cells;
                // Applies the font over every column used, through BE, down to the signer row.
                cell_AD13["A1:BE" + (write_beginrow + 10) + ""].Style.Font.Name = "Time New Roman";

                // Data rows get thin side borders and dotted lines between them. The range ends on
                // the last data row, or on row 16 when the list is empty.
                using (var write_Cell_AA4 = cre_Excel_SFMTL_Sheet.Cells["A16:AA" + write_beginrowString + ""])
                {
                    write_Cell_AA4.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    write_Cell_AA4.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    write_Cell_AA4.Style.Border.Bottom.Style = ExcelBorderStyle.Dotted;   
                }

                var cell_AE14 = cre_Excel_SFMTL_Sheet.Cells;
                // Boxes the three total rows with thin borders on every side.
                cell_AE14["A" + write_beginrow + ":AA" + (write_beginrow + 2) + ""].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                cell_AE14["A" + write_beginrow + ":AA" + (write_beginrow + 2) + ""].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                cell_AE14["A" + write_beginrow + ":AA" + (write_beginrow + 2) + ""].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                cell_AE14["A" + write_beginrow + ":AA" + (write_beginrow + 2) + ""].Style.Border.Right.Style = ExcelBorderStyle.Thin;

                var cell_AE13 = cre_Excel_SFMTL_Sheet.Cells;
                // Vertical centring covers the data rows through the signature caption row.
                cell_AE13["A16:AD" + (write_beginrow + 5) + ""].Style.VerticalAlignment = ExcelVerticalAlignment.Center;

                var cell_AF11 = cre_Excel_SFMTL_Sheet_BK.Cells;
                // The BK sheet repeats the IMP layout with fewer columns, so the same totals and
                // signature rows apply there.
                cell_AF11["A1:M" + (write_beginrow + 10) + ""].Style.Font.Name = "Time New Roman";

                cre_Excel_SFMTL_Sheet_BK.Cells["A16:A" + write_beginrowString + ""].Style.Numberformat.Format = "0";
                cre_Excel_SFMTL_Sheet_BK.Cells["D16:D" + write_beginrowString + ""].Style.Numberformat.Format = "dd/MM/yyyy";
                cre_Excel_SFMTL_Sheet_BK.Cells["E16:E" + write_beginrowString + ""].Style.Numberformat.Format = "hh:mm";
                // The F and G formats run through the totals row.
                cre_Excel_SFMTL_Sheet_BK.Cells["F16:F" + write_beginrow + ""].Style.Numberformat.Format = "0";
                cre_Excel_SFMTL_Sheet_BK.Cells["G16:G" + write_beginrow + ""].Style.Numberformat.Format = "_(* #,##0.0_);_(* (#,##0.0);_(* \"-\"??_);_(@_)";

                cre_Excel_SFMTL_Sheet_BK.Cells["B" + write_beginrow + ":C" + write_beginrow + ""].Merge = true;
                cre_Excel_SFMTL_Sheet_BK.Cells["B" + (write_beginrow + 1) + ":C" + (write_beginrow + 1) + ""].Merge = true;
                cre_Excel_SFMTL_Sheet_BK.Cells["B" + (write_beginrow + 2) + ":C" + (write_beginrow + 2) + ""].Merge = true;

                cre_Excel_SFMTL_Sheet_BK.Cells["B" + write_beginrow + ""].Value = "Cộng/ Total:";
                cre_Excel_SFMTL_Sheet_BK.Cells["B" + (write_beginrow + 1) + ""].Value = "Thuế GTGT/ VAT Tax:";
                cre_Excel_SFMTL_Sheet_BK.Cells["B" + (write_beginrow + 2) + ""].Value = "Tổng cộng/ Total amount:";
                // The BK totals sum rows 16 to the last data row, just as on IMP. The VAT and
                // grand-total rows below use the same 10% and addition pattern.
                cre_Excel_SFMTL_Sheet_BK.Cells["I" + write_beginrow + ""].Formula = "SUM(I16:I" + write_rowString + ")";
                cre_Excel_SFMTL_Sheet_BK.Cells["J" + write_beginrow + ""].Formula = "SUM(J16:J" + write_rowString + ")";
                cre_Excel_SFMTL_Sheet_BK.Cells["K" + write_beginrow + ""].Formula = "SUM(K16:K" + write_rowString + ")";
                cre_Excel_SFMTL_Sheet_BK.Cells["L" + write_beginrow + ""].Formula = "SUM(L16:L" + write_rowString + ")";
                cre_Excel_SFMTL_Sheet_BK.Cells["M" + write_beginrow + ""].Formula = "SUM(M16:M" + write_rowString + ")";
                cre_Excel_SFMTL_Sheet_BK.Cells["I" + (write_beginrow + 1) + ""].Formula = "I" + write_beginrow + "*10%";
                cre_Excel_SFMTL_Sheet_BK.Cells["J" + (write_beginrow + 1) + ""].Formula = "J" + write_beginrow + "*10%";
                cre_Excel_SFMTL_Sheet_BK.Cells["K" + (write_beginrow + 1) + ""].Formula = "K" + write_beginrow + "*10%";
                cre_Excel_SFMTL_Sheet_BK.Cells["L" + (write_beginrow + 1) + ""].Formula = "L" + write_beginrow + "*10%";
                cre_Excel_SFMTL_Sheet_BK.Cells["M" + (write_beginrow + 1) + ""].Formula = "M" + write_beginrow + "*10%";
                cre_Excel_SFMTL_Sheet_BK.Cells["I" + (write_beginrow + 2) + ""].Formula = "I" + write_beginrow + "+I" + (write_beginrow + 1) + "";
                cre_Excel_SFMTL_Sheet_BK.Cells["J" + (write_beginrow + 2) + ""].Formula = "J" + write_beginrow + "+J" + (write_beginrow + 1) + "";
                cre_Excel_SFMTL_Sheet_BK.Cells["K" + (write_beginrow + 2) + ""].Formula = "K" + write_beginrow + "+K" + (write_beginrow + 1) + "";
                cre_Excel_SFMTL_Sheet_BK.Cells["L" + (write_beginrow + 2) + ""].Formula = "L" + write_beginrow + "+L" + (write_beginrow + 1) + "";
                cre_Excel_SFMTL_Sheet_BK.Cells["M" + (write_beginrow + 2) + ""].Formula = "M" + write_beginrow + "+M" + (write_beginrow + 1) + "";
                cre_Excel_SFMTL_Sheet_BK.Cells["B" + write_beginrow + ":M" + (write_beginrow + 5) + ""].Style.Font.Bold = true;
                cre_Excel_SFMTL_Sheet_BK.Cells["I16:M" + (write_beginrow + 2) + ""].Style.Numberformat.Format = "_(* #,##0_);_(* (#,##0);_(* \"-\"??_);_(@_)";

                cre_Excel_SFMTL_Sheet_BK.Row(write_beginrow + 4).Style.Font.Size = 11;
                cre_Excel_SFMTL_Sheet_BK.Row(write_beginrow + 5).Style.Font.Size = 12;
                // Caption placement on BK: customer in B to C, seller in F to J, date and director
                // in K to M, and signer in F to J on row ten.
                cre_Excel_SFMTL_Sheet_BK.Cells["B" + (write_beginrow + 5) + ":C" + (write_beginrow + 5) + ""].Merge = true;
                cre_Excel_SFMTL_Sheet_BK.Cells["B" + (write_beginrow + 5) + ""].Value = write_rowUSTring;
                cre_Excel_SFMTL_Sheet_BK.Cells["F" + (write_beginrow + 5) + ":J" + (write_beginrow + 5) + ""].Merge = true;
                cre_Excel_SFMTL_Sheet_BK.Cells["F" + (write_beginrow + 5) + ""].Value = write_rowSTring;
                cre_Excel_SFMTL_Sheet_BK.Cells["K" + (write_beginrow + 4) + ":M" + (write_beginrow + 4) + ""].Merge = true;
                cre_Excel_SFMTL_Sheet_BK.Cells["K" + (write_beginrow + 4) + ""].Value = ngaythang;
                cre_Excel_SFMTL_Sheet_BK.Cells["K" + (write_beginrow + 4) + ""].Style.Font.Italic = true;
                cre_Excel_SFMTL_Sheet_BK.Cells["K" + (write_beginrow + 5) + ":M" + (write_beginrow + 5) + ""].Merge = true;
                cre_Excel_SFMTL_Sheet_BK.Cells["K" + (write_beginrow + 5) + ""].Value = write_rowAString;
                cre_Excel_SFMTL_Sheet_BK.Cells["B" + (write_beginrow + 4) + ":M" + (write_beginrow + 10) + ""].Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                cre_Excel_SFMTL_Sheet_BK.Cells["F" + (write_beginrow + 10) + ":J" + (write_beginrow + 10) + ""].Merge = true;
                cre_Excel_SFMTL_Sheet_BK.Cells["F" + (write_beginrow + 10) + ""].Value = nguoiky;
                cre_Excel_SFMTL_Sheet_BK.Cells["F" + (write_beginrow + 10) + ""].Style.Font.Size = 11;
                cre_Excel_SFMTL_Sheet_BK.Cells["F" + (write_beginrow + 10) + ""].Style.Font.Italic = true;


                // The same thin-side and dotted-bottom borders as on IMP, over BK's A to M data
                // rows.
                using (var write_Cell_AA3_BK = cre_Excel_SFMTL_Sheet_BK.Cells["A16:M" + write_beginrowString + ""])
                {
                    write_Cell_AA3_BK.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    write_Cell_AA3_BK.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    write_Cell_AA3_BK.Style.Border.Bottom.Style = ExcelBorderStyle.Dotted;
                }

                // Boxes BK's three total rows.
                cre_Excel_SFMTL_Sheet_BK.Cells["A" + write_beginrow + ":M" + (write_beginrow + 2) + ""].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                cre_Excel_SFMTL_Sheet_BK.Cells["A" + write_beginrow + ":M" + (write_beginrow + 2) + ""].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                cre_Excel_SFMTL_Sheet_BK.Cells["A" + write_beginrow + ":M" + (write_beginrow + 2) + ""].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                cre_Excel_SFMTL_Sheet_BK.Cells["A" + write_beginrow + ":M" + (write_beginrow + 2) + ""].Style.Border.Right.Style = ExcelBorderStyle.Thin;

                // Restarts the counter at row 4 to match where the AIRMOBILE items were loaded.
                // Each formula row therefore lines up with its item.
                write_beginrow = 4;
                // Starts at "4", so the SUM ranges below still cover one row when the AIRMOBILE
                // list is empty.
                write_rowString = write_beginrow.ToString();
                foreach (AIR_SFMTL_AIRMOBILE afu in cre_AIR_SFMTL_AIRMOBILEs)
                {
                    write_rowString = write_beginrow.ToString();
                    // Column Y repeats the value in U of the same row.
                    cre_Excel_SFMTL_Sheet_AirMobile.Cells["Y" + write_rowString + ""].Formula = "U" + write_rowString + "";
                    cre_Excel_SFMTL_Sheet_AirMobile.Cells["AA" + write_rowString + ""].Value = "0";
                    // Finds this row's H value in BK column C, which mirrors IMP column C, with an
                    // exact match. The lookup range ends on the last IMP row. Column 9 of C:M is
                    // BK column K. On a repeated key, VLOOKUP returns the first matching row.
                    cre_Excel_SFMTL_Sheet_AirMobile.Cells["AC" + write_rowString + ""].Formula = "VLOOKUP(H" + write_rowString + ",BK!$C$16:$M$" + (write_beginrowString) + ",9,0)";
                    // Column 7 of C:M is BK column I, which mirrors IMP column S.
                    cre_Excel_SFMTL_Sheet_AirMobile.Cells["AL" + write_rowString + ""].Formula = "VLOOKUP(H" + write_rowString + ",BK!$C$16:$M$" + (write_beginrowString) + ",7,0)";
                    // Column 8 of C:M is BK column J, which mirrors IMP column T.
                    cre_Excel_SFMTL_Sheet_AirMobile.Cells["AN" + write_rowString + ""].Formula = "VLOOKUP(H" + write_rowString + ",BK!$C$16:$M$" + (write_beginrowString) + ",8,0)";
                    // Adds fifteen charge columns of the row. Columns between them, such as AE,
                    // AI, AK and AM, are not included.
                    cre_Excel_SFMTL_Sheet_AirMobile.Cells["AZ" + write_rowString + ""].Formula = "AA" + (write_beginrow) + "+AB" + (write_beginrow) + "+AC" + (write_beginrow) + "+AD" + (write_beginrow) + "+AF" + (write_beginrow) + "+AG" + (write_beginrow) + "+AJ" + (write_beginrow) + "+AL" + (write_beginrow) + "+AN" + (write_beginrow) + "+AP" + (write_beginrow) + "+AR" + (write_beginrow) + "+AT" + (write_beginrow) + "+AV" + (write_beginrow) + "+AX" + (write_beginrow) + "+AH" + (write_beginrow) + "";
                    // VAT at 10% of the row total, and BB then adds it to the total. Column BC
                    // adds Y on top. For example, AZ of 2,000,000 gives BA 200,000 and BB
                    // 2,200,000, and with Y at 500,000 BC is 2,700,000.
                    cre_Excel_SFMTL_Sheet_AirMobile.Cells["BA" + write_rowString + ""].Formula = "AZ" + (write_beginrow) + "*0.1";
                    cre_Excel_SFMTL_Sheet_AirMobile.Cells["BB" + write_rowString + ""].Formula = "AZ" + (write_beginrow) + "+BA" + (write_beginrow) + "";
                    cre_Excel_SFMTL_Sheet_AirMobile.Cells["BC" + write_rowString + ""].Formula = "+BB" + (write_beginrow) + "+Y" + (write_beginrow) + "";

                    write_beginrow++;
                }
                // Row below the last delivery, which becomes the totals row. An empty list leaves
                // 4, and raising it to 5 keeps row 4 as one blank row.
                write_beginrow = System.Math.Max(write_beginrow, 5);

                cre_Excel_SFMTL_Sheet_AirMobile.Cells["A:A" + write_rowString + ""].Style.Numberformat.Format = "0";
                cre_Excel_SFMTL_Sheet_AirMobile.Cells["D:D" + write_rowString + ""].Style.Numberformat.Format = "[$-en-US]d-mmm-yy;@";

                // The totals row sits directly below the last delivery, at the count + 4, or at
                // row 5 below one blank row when there is none.
                cre_Excel_SFMTL_Sheet_AirMobile.Cells["Y" + write_beginrow + ""].Formula = "SUM(Y4:Y" + write_rowString + ")";
                cre_Excel_SFMTL_Sheet_AirMobile.Cells["AC" + write_beginrow + ""].Formula = "SUM(AC4:AC" + write_rowString + ")";
                cre_Excel_SFMTL_Sheet_AirMobile.Cells["AL" + write_beginrow + ""].Formula = "SUM(AL4:AL" + write_rowString + ")";
                cre_Excel_SFMTL_Sheet_AirMobile.Cells["AN" + write_beginrow + ""].Formula = "SUM(AN4:AN" + write_rowString + ")";
                cre_Excel_SFMTL_Sheet_AirMobile.Cells["AZ" + write_beginrow + ""].Formula = "SUM(AZ4:AZ" + write_rowString + ")";
                cre_Excel_SFMTL_Sheet_AirMobile.Cells["BA" + write_beginrow + ""].Formula = "SUM(BA4:BA" + write_rowString + ")";
                cre_Excel_SFMTL_Sheet_AirMobile.Cells["BB" + write_beginrow + ""].Formula = "SUM(BB4:BB" + write_rowString + ")";
                cre_Excel_SFMTL_Sheet_AirMobile.Cells["BC" + write_beginrow + ""].Formula = "SUM(BC4:BC" + write_rowString + ")";

                //Apply Number Format
                cre_Excel_SFMTL_Sheet_AirMobile.Cells["G4:G" + write_rowString + ""].Style.Numberformat.Format = "000\"-\"0000 0000";
                // From here the formats run down through the totals row, so the sums share the
                // format of their columns.
                cre_Excel_SFMTL_Sheet_AirMobile.Cells["L4:N" + write_beginrow + ""].Style.Numberformat.Format = "0.0";
                cre_Excel_SFMTL_Sheet_AirMobile.Cells["Y4:Y" + write_beginrow + ""].Style.Numberformat.Format = "###,###,##0";
                cre_Excel_SFMTL_Sheet_AirMobile.Cells["AA4:AA" + write_beginrow + ""].Style.Numberformat.Format = "_-* #,##0_-;-* #,##0_-;_-* \"-\"_-;_-@_-";
                cre_Excel_SFMTL_Sheet_AirMobile.Cells["AC4:AC" + write_beginrow + ""].Style.Numberformat.Format = "#,##0";
                cre_Excel_SFMTL_Sheet_AirMobile.Cells["AL4:AL" + write_beginrow + ""].Style.Numberformat.Format = "#,##0";
                cre_Excel_SFMTL_Sheet_AirMobile.Cells["AN4:AN" + write_beginrow + ""].Style.Numberformat.Format = "#,##0";
                cre_Excel_SFMTL_Sheet_AirMobile.Cells["AZ4:BC" + write_beginrow + ""].Style.Numberformat.Format = "#,##0";

                // Bordered rows run from 4 to the last delivery row given by the AIRMOBILE row
                // string, which stops just above the totals row.
                using (var write_Cell_AA4_AirMobile = cre_Excel_SFMTL_Sheet_AirMobile.Cells["A4:BC" + write_beginrow_AirmobileString + ""])
                {
                    write_Cell_AA4_AirMobile.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    write_Cell_AA4_AirMobile.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    write_Cell_AA4_AirMobile.Style.Border.Bottom.Style = ExcelBorderStyle.Dotted;
                }

                // The single totals row is boxed and filled yellow.
                var cell_AE14_AirMobile = cre_Excel_SFMTL_Sheet_AirMobile.Cells["A" + write_beginrow + ":BC" + write_beginrow + ""];
                cell_AE14_AirMobile.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                cell_AE14_AirMobile.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                cell_AE14_AirMobile.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                cell_AE14_AirMobile.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                cell_AE14_AirMobile.Style.Fill.BackgroundColor.SetColor(Color.Yellow);

                // Calculates BK last, after the AIRMOBILE lookup formulas that read from it have
                // been written.
                cre_Excel_SFMTL_Sheet_BK.Calculate();


                // Save writes the workbook into the package's stream, and that stream is returned
                // to the caller as the finished file.
                cre_Excel_SFMTL.Save();
                return cre_Excel_SFMTL.Stream;
            }
        }
    }
}

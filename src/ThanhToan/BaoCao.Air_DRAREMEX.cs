/*
 * Builds a billing workbook from two lists of air shipment records. It downloads an .xlsx template
 * over FTP, fills three of its sheets with values and Excel formulas, and returns the saved
 * package as a stream. The shipment list goes onto the first sheet from row 16 and is mirrored by
 * formula onto the third sheet. The second list goes onto the second sheet from row 4, where
 * lookups read a sheet named BK up to the last shipment row. On every sheet the data loop's row
 * counter decides where the totals, VAT, grand total and signature rows land, so the loops must
 * run before the footer code that uses those counters.
 */
#region references

using System;
using System.Collections.Generic;
using System.Web.UI;
using DevExpress.XtraReports.UI;
using System.Web.UI.WebControls;
using System.IO;
using OfficeOpenXml;
using System.Net;
using DevExpress.Web;
using DevExpress.XtraCharts;
using System.Data.SqlClient;
using OfficeOpenXml.Style;
using System.Runtime.Remoting.Activation;
using System.Drawing;


using Newtonsoft.Json;
using System.Security.Policy;

#endregion

namespace IXROLIX.ThanhToan
{
    public partial class BaoCao : System.Web.UI.Page
    {
        /// <summary>
        /// Both lists must be non-null, because each is enumerated and its Count is read.
        /// LoadFromCollection lays out columns in the order of each item type's public properties,
        /// so reordering those properties shifts every column the formulas below refer to.
        /// </summary>
        private static Stream Create_AirDRAREMEXBaoCaoExcelFile(List<AIR_DRAREMEX_IMP> cre_AIR_DRAREMEX_IMPs, List<AIR_DRAREMEX_AIRMOBILE> cre_AIR_DRAREMEX_AIRMOBILEs)
        {
            WebClient ftpClient;

            #region Download
            ftpClient = new WebClient();

            string sFileName = "";
            byte[] downFileByteArr = null;

            string sFolder = "BAOCAO/TEMP";
            // The FTP user name and password come from the FTPUsername and FTPPassword app
            // settings.
            ftpClient.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            // The path is the ftp prefix, then the folder, then a fixed file name. The folder has
            // no leading slash, so the prefix must end with one for the pieces to join into a
            // valid path.
            sFileName = ftp + sFolder + "/" + "HCS_IXROLIX_DRAREMEX_TEMP" + ".xlsx";
            //down file
            try
            {
                // The whole template is read into memory. A failed download throws a WebException,
                // which is rethrown unchanged, so no workbook is produced.
                downFileByteArr = ftpClient.DownloadData(sFileName);
            }
            catch (WebException)
            {
                throw;
            }

            #endregion Download
            // The package works on an in-memory copy of the downloaded bytes. The template on the
            // server is never written back.
            using (ExcelPackage ep = new ExcelPackage(new MemoryStream(downFileByteArr)))
            {
                var properties = ep.Workbook.Properties;
                properties.Author = "Taro Yamada";
                properties.Title = "";
                properties.Comments = "";
                // Sheets 1, 2 and 3 are taken by index, so the template must contain at least
                // three sheets in the expected order.
                ExcelWorksheet worksheet = ep.Workbook.Worksheets[1];

                ExcelWorksheet worksheet2 = ep.Workbook.Worksheets[2];
                ExcelWorksheet worksheet3 = ep.Workbook.Worksheets[3];
                // Writes one row per shipment from A16 with no header row, because the second
                // argument is false. The loop below then fills or overwrites columns T to AF on
                // those same rows.
                worksheet.Cells["A" + (16).ToString()].LoadFromCollection(cre_AIR_DRAREMEX_IMPs, false);
                // The second list is written the same way from A4 on the second sheet, before its
                // own loop adds formulas on the right.
                worksheet2.Cells["A" + (4).ToString()].LoadFromCollection(cre_AIR_DRAREMEX_AIRMOBILEs, false);

                // This is the last data row on the shipment sheet, because rows start at 16. For 3
                // shipments it is 18; with none it is 16, left blank.
                string etd_min_BK = (Math.Max(cre_AIR_DRAREMEX_IMPs.Count, 1) + 15).ToString();
                // This is the last data row on the summary sheet, because rows start at 4. For 2
                // rows it is 5; with none it is 4, left blank.
                string etd_min_BKTinhKetQua = (Math.Max(cre_AIR_DRAREMEX_AIRMOBILEs.Count, 1) + 3).ToString();

                // This advances one row per shipment. After the loop it points to the row just
                // below the data: with 3 shipments it is 19, which is the Total row. VAT goes on
                // row 20, the grand total on 21, the date and titles on 23 and 24, and the name on
                // 29. With no shipments it is 17, below one blank row.
                int int_etd_min_BK = 16;
                // After the loop, cellBK holds the last row that was filled, and the totals
                // formulas use it as the end of their SUM ranges. With no shipments it stays "16",
                // so each sum covers just that one blank row.
                string cellBK = int_etd_min_BK.ToString();
                // These labels are written to the signature area of both the first and the third
                // sheet.
                string sNguoiMuaHang = "Người mua hàng/ Customer";
                string sNguoiBanHang = "Người bán hàng/ Seller";
                string sThuTruong = "Thủ trưởng đơn vị/ Director";
                string sNgayThang = "Bắc Ninh, ngày    tháng    năm 2019";
                string sTenNguoi = "Trần Văn An";
                foreach (var sdr in cre_AIR_DRAREMEX_IMPs)
                {
                    cellBK = int_etd_min_BK.ToString();
                    // The base fee comes from $AE$4 when column M is EXP1 or EXP2, and from $AE$3
                    // otherwise. Those two cells sit above the data rows, so writing ReMark into
                    // column AE on rows 16 and below never overwrites them.
                    worksheet.Cells["T" + cellBK].Formula = "IF(OR(M" + cellBK + "=\"EXP1\",M" + cellBK + "=\"EXP2\"),$AE$4,$AE$3)";

                    // The COUNTIF over rows 16 to the current row is 1 only for the first row with
                    // a given Q value. Only that row gets the HLOOKUP of R against AT12:AY13, with
                    // an exact match taken from the second row; later duplicates get 0. For Q
                    // values 100, 100, 200, rows 16 and 18 get the lookup and row 17 gets 0.
                    worksheet.Cells["U" + cellBK].Formula = "IF(COUNTIF($Q$16:Q" + cellBK + ",Q" + cellBK + ")=1,HLOOKUP(R" + cellBK + ",$AT$12:$AY$13,2,0),0)";
                    // Math.Round to 0 decimals rounds ties to the even number, so 2.5 becomes 2
                    // and 3.5 becomes 4.
                    worksheet.Cells["V" + cellBK].Value = Math.Round(sdr.Facility,0);
                    worksheet.Cells["W" + cellBK].Value = sdr.SplitHAWB;
                    worksheet.Cells["X" + cellBK].Value = sdr.StorageCharge;
                    // This writes the text "0", not a number. The SUM in column Z skips text held
                    // in a range, so the text does not change the row total.
                    worksheet.Cells["Y" + cellBK].Value = "0";
                    // Z is the row total of the charge columns T through Y.
                    worksheet.Cells["Z" + cellBK].Formula = "SUM(T" + cellBK + ":Y" + cellBK + ")";

                    // Adds the date in H to the time in I, then subtracts the date in F and the
                    // time in G. The result is the elapsed time between the two moments, shown
                    // with the "d hh:mm" format set later.
                    worksheet.Cells["AB" + cellBK].Formula = "H" + cellBK + "+ I" + cellBK + "-F" + cellBK + "-G" + cellBK + "";
                    // A 30% rate applies when H falls on a Sunday (WEEKDAY with type 1 returns 1)
                    // or a Saturday (7), or when H appears in BB10:BD13. Otherwise SUMPRODUCT adds
                    // up the BE2:BE5 rates of every band whose BC is before H and whose BD is
                    // after I.
                    worksheet.Cells["AC" + cellBK].Formula = "IF(OR(WEEKDAY(H" + cellBK + ",1)=1,WEEKDAY(H" + cellBK + ",1)=7,COUNTIF($BB$10:$BD$13,H" + cellBK + ")=1),30%,SUMPRODUCT(($BC$2:$BC$5<H" + cellBK + ")*($BD$2:$BD$5>I" + cellBK + ")*($BE$2:$BE$5)))";

                    worksheet.Cells["AD" + cellBK].Value = sdr.NCTS_Fee;
                    worksheet.Cells["AE" + cellBK].Value = sdr.ReMark;
                    worksheet.Cells["AF" + cellBK].Value = sdr.CM;
                    worksheet.Row(int_etd_min_BK).Height = 20;

                    //đưa qua sheet3
                    worksheet3.Cells["A" + cellBK].Formula = "IMP!A" + cellBK;
                    worksheet3.Cells["B" + cellBK].Formula = "IMP!B" + cellBK;
                    worksheet3.Cells["C" + cellBK].Formula = "IMP!C" + cellBK;
                    worksheet3.Cells["D" + cellBK].Formula = "IMP!G" + cellBK;
                    worksheet3.Cells["E" + cellBK].Formula = "IMP!H" + cellBK;
                    worksheet3.Cells["F" + cellBK].Formula = "IMP!I" + cellBK;
                    worksheet3.Cells["G" + cellBK].Formula = "IMP!J" + cellBK;
                    worksheet3.Cells["H" + cellBK].Formula = "IMP!K" + cellBK;
                    worksheet3.Cells["I" + cellBK].Formula = "IMP!S" + cellBK;
                    worksheet3.Cells["J" + cellBK].Formula = "IMP!T" + cellBK;
                    worksheet3.Cells["K" + cellBK].Formula = "IMP!X" + cellBK;
                    // L adds IMP columns U, V and W on the same row.
                    worksheet3.Cells["L" + cellBK].Formula = "SUM(IMP!U" + cellBK + ":W" + cellBK + ")";
                    worksheet3.Cells["M" + cellBK].Formula = "SUM(I" + cellBK + ":L" + cellBK + ")";

                    // Advances the counter so that after the loop it points just below the data,
                    // where the totals block starts.
                    int_etd_min_BK++;
                }
                int_etd_min_BK = Math.Max(int_etd_min_BK, 17);
                worksheet.Row(int_etd_min_BK).Height = 20;
                worksheet.Row(int_etd_min_BK + 1).Height = 20;
                worksheet.Row(int_etd_min_BK + 2).Height = 20;

                // Most data formats end at the last data row. J, K and P:Q run to int_etd_min_BK,
                // so they also cover the Total row.
                worksheet.Cells["A" + 16 + ":A" + etd_min_BK].Style.Numberformat.Format = "0";
                worksheet.Cells["F" + 16 + ":F" + etd_min_BK].Style.Numberformat.Format = "dd/MM/yyyy";
                worksheet.Cells["G" + 16 + ":G" + etd_min_BK].Style.Numberformat.Format = "hh:mm";
                worksheet.Cells["H" + 16 + ":H" + etd_min_BK].Style.Numberformat.Format = "dd/MM/yyyy";
                worksheet.Cells["I" + 16 + ":I" + etd_min_BK].Style.Numberformat.Format = "hh:mm";
                worksheet.Cells["J" + 16 + ":J" + int_etd_min_BK.ToString()].Style.Numberformat.Format = "0";
                worksheet.Cells["K" + 16 + ":K" + int_etd_min_BK.ToString()].Style.Numberformat.Format = "_(* #,##0.0_);_(* (#,##0.0);_(* \"-\"??_);_(@_)";
                worksheet.Cells["P" + 16 + ":Q" + int_etd_min_BK.ToString()].Style.Numberformat.Format = "0";
                // "d hh:mm" shows the elapsed value from AB as a day count plus hours and minutes.
                worksheet.Cells["AB" + 16 + ":AB" + etd_min_BK].Style.Numberformat.Format = "d hh:mm";
                worksheet.Cells["AC" + 16 + ":AC" + etd_min_BK].Style.Numberformat.Format = "0%";
                // Merges B:D on the Total, VAT and grand-total rows so that each label spans three
                // columns.
                worksheet.Cells["B" + int_etd_min_BK.ToString() + ":D" + int_etd_min_BK.ToString()].Merge = true;
                worksheet.Cells["B" + (int_etd_min_BK + 1).ToString() + ":D" + (int_etd_min_BK + 1).ToString()].Merge = true;
                worksheet.Cells["B" + (int_etd_min_BK + 2).ToString() + ":D" + (int_etd_min_BK + 2).ToString()].Merge = true;
                worksheet.Cells["B" + int_etd_min_BK.ToString()].Value = "Cộng/ Total:";
                worksheet.Cells["B" + (int_etd_min_BK + 1).ToString()].Value = "Thuế GTGT/ VAT Tax:";
                // This "10%" is only a display label. The VAT formulas below use a literal 10%, so
                // editing this cell changes no amount.
                worksheet.Cells["F" + (int_etd_min_BK + 1).ToString()].Value = "10%";
                worksheet.Cells["B" + (int_etd_min_BK + 2).ToString()].Value = "Tổng cộng/ Total amount:";
                // Each column total sums from row 16 to the last data row. With 3 shipments, T19
                // holds SUM(T16:T18).
                worksheet.Cells["T" + int_etd_min_BK.ToString()].Formula = "SUM(T16:T" + cellBK + ")";
                worksheet.Cells["U" + int_etd_min_BK.ToString()].Formula = "SUM(U16:U" + cellBK + ")";
                worksheet.Cells["V" + int_etd_min_BK.ToString()].Formula = "SUM(V16:V" + cellBK + ")";
                worksheet.Cells["W" + int_etd_min_BK.ToString()].Formula = "SUM(W16:W" + cellBK + ")";
                worksheet.Cells["X" + int_etd_min_BK.ToString()].Formula = "SUM(X16:X" + cellBK + ")";
                worksheet.Cells["Y" + int_etd_min_BK.ToString()].Formula = "SUM(Y16:Y" + cellBK + ")";
                worksheet.Cells["Z" + int_etd_min_BK.ToString()].Formula = "SUM(Z16:Z" + cellBK + ")";

                // The VAT row takes 10% of the total above it. A total of 5,000,000 gives 500,000.
                worksheet.Cells["T" + (int_etd_min_BK + 1).ToString()].Formula = "T" + int_etd_min_BK.ToString() + "*10%";
                worksheet.Cells["U" + (int_etd_min_BK + 1).ToString()].Formula = "U" + int_etd_min_BK.ToString() + "*10%";
                worksheet.Cells["V" + (int_etd_min_BK + 1).ToString()].Formula = "V" + int_etd_min_BK.ToString() + "*10%";
                worksheet.Cells["W" + (int_etd_min_BK + 1).ToString()].Formula = "W" + int_etd_min_BK.ToString() + "*10%";
                worksheet.Cells["X" + (int_etd_min_BK + 1).ToString()].Formula = "X" + int_etd_min_BK.ToString() + "*10%";
                worksheet.Cells["Y" + (int_etd_min_BK + 1).ToString()].Formula = "Y" + int_etd_min_BK.ToString() + "*10%";
                worksheet.Cells["Z" + (int_etd_min_BK + 1).ToString()].Formula = "Z" + int_etd_min_BK.ToString() + "*10%";

                // The grand total adds the total and the VAT, so 5,000,000 plus 500,000 gives
                // 5,500,000.
                worksheet.Cells["T" + (int_etd_min_BK + 2).ToString()].Formula = "T" + int_etd_min_BK.ToString() + "+T" + (int_etd_min_BK + 1).ToString();
                worksheet.Cells["U" + (int_etd_min_BK + 2).ToString()].Formula = "U" + int_etd_min_BK.ToString() + "+U" + (int_etd_min_BK + 1).ToString();
                worksheet.Cells["V" + (int_etd_min_BK + 2).ToString()].Formula = "V" + int_etd_min_BK.ToString() + "+V" + (int_etd_min_BK + 1).ToString();
                worksheet.Cells["W" + (int_etd_min_BK + 2).ToString()].Formula = "W" + int_etd_min_BK.ToString() + "+W" + (int_etd_min_BK + 1).ToString();
                worksheet.Cells["X" + (int_etd_min_BK + 2).ToString()].Formula = "X" + int_etd_min_BK.ToString() + "+X" + (int_etd_min_BK + 1).ToString();
                worksheet.Cells["Y" + (int_etd_min_BK + 2).ToString()].Formula = "Y" + int_etd_min_BK.ToString() + "+Y" + (int_etd_min_BK + 1).ToString();
                worksheet.Cells["Z" + (int_etd_min_BK + 2).ToString()].Formula = "Z" + int_etd_min_BK.ToString() + "+Z" + (int_etd_min_BK + 1).ToString();
                // Bolds from the Total row down to the signature-title row, five rows below it.
                worksheet.Cells["B" + int_etd_min_BK.ToString() + ":Z" + (int_etd_min_BK + 5).ToString()].Style.Font.Bold = true;
                // This accounting format shows zero as a dash and negatives in parentheses, from
                // row 16 through the grand-total row.
                worksheet.Cells["T16:Z" + (int_etd_min_BK + 2).ToString()].Style.Numberformat.Format = "_(* #,##0_);_(* (#,##0);_(* \"-\"??_);_(@_)";
                worksheet.Row(int_etd_min_BK + 4).Style.Font.Size = 11;
                worksheet.Row(int_etd_min_BK + 5).Style.Font.Size = 12;
                // Row +5 holds the buyer title in B:G, the seller title in J:U and the director
                // title in V:Z. Row +4 holds the place-and-date line above the director title.
                worksheet.Cells["B" + (int_etd_min_BK + 5).ToString() + ":G" + (int_etd_min_BK + 5).ToString()].Merge = true;
                worksheet.Cells["B" + (int_etd_min_BK + 5).ToString()].Value = sNguoiMuaHang;
                worksheet.Cells["J" + (int_etd_min_BK + 5).ToString() + ":U" + (int_etd_min_BK + 5).ToString()].Merge = true;
                worksheet.Cells["J" + (int_etd_min_BK + 5).ToString()].Value = sNguoiBanHang;
                worksheet.Cells["V" + (int_etd_min_BK + 4).ToString() + ":Z" + (int_etd_min_BK + 4).ToString()].Merge = true;
                worksheet.Cells["V" + (int_etd_min_BK + 4).ToString()].Value = sNgayThang;
                worksheet.Cells["V" + (int_etd_min_BK + 4).ToString()].Style.Font.Italic = true;
                worksheet.Cells["V" + (int_etd_min_BK + 5).ToString() + ":Z" + (int_etd_min_BK + 5).ToString()].Merge = true;
                worksheet.Cells["V" + (int_etd_min_BK + 5).ToString()].Value = sThuTruong;
                // Centers the whole signature area, from the date row (+4) to the name row (+10).
                worksheet.Cells["B" + (int_etd_min_BK + 4).ToString() + ":Z" + (int_etd_min_BK + 10).ToString()].Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                // The name line sits five rows under the seller title, in the same J:U span.
                worksheet.Cells["J" + (int_etd_min_BK + 10).ToString() + ":U" + (int_etd_min_BK + 10).ToString()].Merge = true;
                worksheet.Cells["J" + (int_etd_min_BK + 10).ToString()].Value = sTenNguoi;
                worksheet.Cells["J" + (int_etd_min_BK + 10).ToString()].Style.Font.Size = 11;
                worksheet.Cells["J" + (int_etd_min_BK + 10).ToString()].Style.Font.Italic = true;

                // Evaluates this sheet's formulas with EPPlus so their results are stored in the
                // file. The font and border changes that follow do not affect any values.
                worksheet.Calculate();

                // The font name is applied from A1 down to the name row, across columns A to BE.
                worksheet.Cells["A1:BE" + (int_etd_min_BK + 10).ToString()].Style.Font.Name = "Time New Roman";

                // The data rows get thin side borders and dotted lines between rows.
                using (ExcelRange rng = worksheet.Cells["A16:Z" + etd_min_BK])
                {
                    rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    rng.Style.Border.Bottom.Style = ExcelBorderStyle.Dotted;
                }
                // The three totals rows are boxed with thin lines on every side, across A to Z.
                worksheet.Cells["A" + int_etd_min_BK.ToString() + ":Z" + (int_etd_min_BK + 2).ToString()].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                worksheet.Cells["A" + int_etd_min_BK.ToString() + ":Z" + (int_etd_min_BK + 2).ToString()].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                worksheet.Cells["A" + int_etd_min_BK.ToString() + ":Z" + (int_etd_min_BK + 2).ToString()].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                worksheet.Cells["A" + int_etd_min_BK.ToString() + ":Z" + (int_etd_min_BK + 2).ToString()].Style.Border.Right.Style = ExcelBorderStyle.Thin;


                // Vertical centering covers the data rows through the signature titles, across
                // columns A to AD.
                worksheet.Cells["A16:AD" + (int_etd_min_BK + 5).ToString()].Style.VerticalAlignment = ExcelVerticalAlignment.Center;

                //--------------------sheet3
                worksheet3.Cells["A1:M" + (int_etd_min_BK + 10).ToString()].Style.Font.Name = "Time New Roman";

                // The third sheet takes the same kind of formats as the first, but on its own
                // column layout: D is a date, E a time, F a plain number and G a one-decimal
                // accounting value.
                worksheet3.Cells["A16:A" + etd_min_BK].Style.Numberformat.Format = "0";
                worksheet3.Cells["D16:D" + etd_min_BK].Style.Numberformat.Format = "dd/MM/yyyy";
                worksheet3.Cells["E16:E" + etd_min_BK].Style.Numberformat.Format = "hh:mm";
                worksheet3.Cells["F16:F" + int_etd_min_BK.ToString()].Style.Numberformat.Format = "0";
                worksheet3.Cells["G16:G" + int_etd_min_BK.ToString()].Style.Numberformat.Format = "_(* #,##0.0_);_(* (#,##0.0);_(* \"-\"??_);_(@_)";
                // On this narrower sheet the totals labels span B:C rather than B:D.
                worksheet3.Cells["B" + int_etd_min_BK.ToString() + ":C" + int_etd_min_BK.ToString()].Merge = true;
                worksheet3.Cells["B" + (int_etd_min_BK + 1).ToString() + ":C" + (int_etd_min_BK + 1).ToString()].Merge = true;
                worksheet3.Cells["B" + (int_etd_min_BK + 2).ToString() + ":C" + (int_etd_min_BK + 2).ToString()].Merge = true;
                worksheet3.Cells["B" + int_etd_min_BK.ToString()].Value = "Cộng/ Total:";
                worksheet3.Cells["B" + (int_etd_min_BK + 1).ToString()].Value = "Thuế GTGT/ VAT Tax:";
                worksheet3.Cells["B" + (int_etd_min_BK + 2).ToString()].Value = "Tổng cộng/ Total amount:";

                // Column totals again end at cellBK, which still holds the last shipment row,
                // because the summary loop has not yet reset it.
                worksheet3.Cells["I" + int_etd_min_BK.ToString()].Formula = "SUM(I16:I" + cellBK + ")";
                worksheet3.Cells["J" + int_etd_min_BK.ToString()].Formula = "SUM(J16:J" + cellBK + ")";
                worksheet3.Cells["K" + int_etd_min_BK.ToString()].Formula = "SUM(K16:K" + cellBK + ")";
                worksheet3.Cells["L" + int_etd_min_BK.ToString()].Formula = "SUM(L16:L" + cellBK + ")";
                worksheet3.Cells["M" + int_etd_min_BK.ToString()].Formula = "SUM(M16:M" + cellBK + ")";
                worksheet3.Cells["I" + (int_etd_min_BK + 1).ToString()].Formula = "I" + int_etd_min_BK.ToString() + "*10%";
                worksheet3.Cells["J" + (int_etd_min_BK + 1).ToString()].Formula = "J" + int_etd_min_BK.ToString() + "*10%";
                worksheet3.Cells["K" + (int_etd_min_BK + 1).ToString()].Formula = "K" + int_etd_min_BK.ToString() + "*10%";
                worksheet3.Cells["L" + (int_etd_min_BK + 1).ToString()].Formula = "L" + int_etd_min_BK.ToString() + "*10%";
                worksheet3.Cells["M" + (int_etd_min_BK + 1).ToString()].Formula = "M" + int_etd_min_BK.ToString() + "*10%";

                worksheet3.Cells["I" + (int_etd_min_BK + 2).ToString()].Formula = "I" + int_etd_min_BK.ToString() + "+I" + (int_etd_min_BK + 1).ToString();
                worksheet3.Cells["J" + (int_etd_min_BK + 2).ToString()].Formula = "J" + int_etd_min_BK.ToString() + "+J" + (int_etd_min_BK + 1).ToString();
                worksheet3.Cells["K" + (int_etd_min_BK + 2).ToString()].Formula = "K" + int_etd_min_BK.ToString() + "+K" + (int_etd_min_BK + 1).ToString();
                worksheet3.Cells["L" + (int_etd_min_BK + 2).ToString()].Formula = "L" + int_etd_min_BK.ToString() + "+L" + (int_etd_min_BK + 1).ToString();
                worksheet3.Cells["M" + (int_etd_min_BK + 2).ToString()].Formula = "M" + int_etd_min_BK.ToString() + "+M" + (int_etd_min_BK + 1).ToString();
                // The bold range runs from the Total row to the signature titles, across B to M.
                worksheet3.Cells["B" + int_etd_min_BK.ToString() + ":M" + (int_etd_min_BK + 5).ToString()].Style.Font.Bold = true;
                worksheet3.Cells["I16:M" + (int_etd_min_BK + 2).ToString()].Style.Numberformat.Format = "_(* #,##0_);_(* (#,##0);_(* \"-\"??_);_(@_)";
                worksheet3.Row(int_etd_min_BK + 4).Style.Font.Size = 11;
                worksheet3.Row(int_etd_min_BK + 5).Style.Font.Size = 12;
                // The signature layout is compressed to columns B to M. The buyer title is in B:C,
                // the seller title in F:J, and the date and director title in K:M.
                worksheet3.Cells["B" + (int_etd_min_BK + 5).ToString() + ":C" + (int_etd_min_BK + 5).ToString()].Merge = true;
                worksheet3.Cells["B" + (int_etd_min_BK + 5).ToString()].Value = sNguoiMuaHang;
                worksheet3.Cells["F" + (int_etd_min_BK + 5).ToString() + ":J" + (int_etd_min_BK + 5).ToString()].Merge = true;
                worksheet3.Cells["F" + (int_etd_min_BK + 5).ToString()].Value = sNguoiBanHang;
                worksheet3.Cells["K" + (int_etd_min_BK + 4).ToString() + ":M" + (int_etd_min_BK + 4).ToString()].Merge = true;
                worksheet3.Cells["K" + (int_etd_min_BK + 4).ToString()].Value = sNgayThang;
                worksheet3.Cells["K" + (int_etd_min_BK + 4).ToString()].Style.Font.Italic = true;
                worksheet3.Cells["K" + (int_etd_min_BK + 5).ToString() + ":M" + (int_etd_min_BK + 5).ToString()].Merge = true;
                worksheet3.Cells["K" + (int_etd_min_BK + 5).ToString()].Value = sThuTruong;
                worksheet3.Cells["B" + (int_etd_min_BK + 4).ToString() + ":M" + (int_etd_min_BK + 10).ToString()].Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                worksheet3.Cells["F" + (int_etd_min_BK + 10).ToString() + ":J" + (int_etd_min_BK + 10).ToString()].Merge = true;
                worksheet3.Cells["F" + (int_etd_min_BK + 10).ToString()].Value = sTenNguoi;
                worksheet3.Cells["F" + (int_etd_min_BK + 10).ToString()].Style.Font.Size = 11;
                worksheet3.Cells["F" + (int_etd_min_BK + 10).ToString()].Style.Font.Italic = true;

                // Same borders as the first sheet: thin sides and dotted row lines on the data
                // rows only.
                using (ExcelRange rng = worksheet3.Cells["A16:M" + etd_min_BK])
                {
                    rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    rng.Style.Border.Bottom.Style = ExcelBorderStyle.Dotted;
                }
                worksheet3.Cells["A" + int_etd_min_BK.ToString() + ":M" + (int_etd_min_BK + 2).ToString()].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                worksheet3.Cells["A" + int_etd_min_BK.ToString() + ":M" + (int_etd_min_BK + 2).ToString()].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                worksheet3.Cells["A" + int_etd_min_BK.ToString() + ":M" + (int_etd_min_BK + 2).ToString()].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                worksheet3.Cells["A" + int_etd_min_BK.ToString() + ":M" + (int_etd_min_BK + 2).ToString()].Style.Border.Right.Style = ExcelBorderStyle.Thin;


                //Tinh KQ
                int int_etd_min_BKTinhKetQua = 4;
                // cellBK is reused for the summary sheet. It starts at "4", and after the loop it
                // holds that sheet's last data row.
                cellBK = int_etd_min_BKTinhKetQua.ToString();
                foreach (var sdr in cre_AIR_DRAREMEX_AIRMOBILEs)
                {
                    cellBK = int_etd_min_BKTinhKetQua.ToString();
                    // Y repeats the value in U on the same row.
                    worksheet2.Cells["Y" + cellBK].Formula = "U" + cellBK;
                    // Text "0", as on the first sheet, so it adds nothing to the sums in BC.
                    worksheet2.Cells["AA" + cellBK].Value = "0";
                    // The lookup range C to M makes column C index 1, so index 9 returns column K.
                    // The range ends at the last shipment row; with 3 shipments it is
                    // BK!$C$16:$M$18. An H value missing from column C gives #N/A, because the
                    // match is exact.
                    worksheet2.Cells["AC" + cellBK].Formula = "VLOOKUP(H" + cellBK + ",BK!$C$16:$M$" + etd_min_BK + ",9,0)";
                    // Index 7 in the C to M range returns column I.
                    worksheet2.Cells["AL" + cellBK].Formula = "VLOOKUP(H" + cellBK + ",BK!$C$16:$M$" + etd_min_BK + ",7,0)";
                    // Index 8 in the C to M range returns column J.
                    worksheet2.Cells["AN" + cellBK].Formula = "VLOOKUP(H" + cellBK + ",BK!$C$16:$M$" + etd_min_BK + ",8,0)";

                    // AZ adds fifteen charge columns on the row. AH comes last in the formula, but
                    // its place in the sum changes nothing.
                    worksheet2.Cells["AZ" + cellBK].Formula = "AA" + cellBK + "+AB" + cellBK + "+AC" + cellBK + "+AD" + cellBK + "+AF" + cellBK + "+AG" + cellBK + "+AJ" + cellBK + "+AL" + cellBK + "+AN" + cellBK + "+AP" + cellBK + "+AR" + cellBK + "+AT" + cellBK + "+AV" + cellBK + "+AX" + cellBK + "+AH" + cellBK;
                    // BA is the 10% VAT on AZ, so 1,000,000 gives 100,000.
                    worksheet2.Cells["BA" + cellBK].Formula = "AZ" + cellBK + "*0.1";
                    // BB is the amount including VAT; for the example above it is 1,100,000.
                    worksheet2.Cells["BB" + cellBK].Formula = "AZ" + cellBK + "+BA" + cellBK;
                    // BC adds Y to the VAT-inclusive amount. The leading plus sign has no effect
                    // on the result.
                    worksheet2.Cells["BC" + cellBK].Formula = "+BB" + cellBK + "+Y" + cellBK;
                    int_etd_min_BKTinhKetQua++;
                }
                // With an empty list, the totals row becomes 5, leaving row 4 as a blank data row.
                int_etd_min_BKTinhKetQua = Math.Max(int_etd_min_BKTinhKetQua, 5);
                worksheet2.Cells["A:A" + cellBK].Style.Numberformat.Format = "0";
                // Shows dates in column D in the en-US "d-mmm-yy" style; the "@" part displays
                // text entries as they are.
                worksheet2.Cells["D:D" + cellBK].Style.Numberformat.Format = "[$-en-US]d-mmm-yy;@";
                // int_etd_min_BKTinhKetQua now points just below the data, so this is the totals
                // row. With 2 rows it is row 6, summing rows 4 to 5; with none it is row 5.
                worksheet2.Cells["Y" + int_etd_min_BKTinhKetQua.ToString()].Formula = "SUM(Y4:Y" + cellBK + ")";
                // The remaining totals follow the same pattern as Y, each summing its column from
                // row 4 to the last data row.
                worksheet2.Cells["AC" + int_etd_min_BKTinhKetQua.ToString()].Formula = "SUM(AC4:AC" + cellBK + ")";
                worksheet2.Cells["AL" + int_etd_min_BKTinhKetQua.ToString()].Formula = "SUM(AL4:AL" + cellBK + ")";
                worksheet2.Cells["AN" + int_etd_min_BKTinhKetQua.ToString()].Formula = "SUM(AN4:AN" + cellBK + ")";
                worksheet2.Cells["AZ" + int_etd_min_BKTinhKetQua.ToString()].Formula = "SUM(AZ4:AZ" + cellBK + ")";
                worksheet2.Cells["BA" + int_etd_min_BKTinhKetQua.ToString()].Formula = "SUM(BA4:BA" + cellBK + ")";
                worksheet2.Cells["BB" + int_etd_min_BKTinhKetQua.ToString()].Formula = "SUM(BB4:BB" + cellBK + ")";
                worksheet2.Cells["BC" + int_etd_min_BKTinhKetQua.ToString()].Formula = "SUM(BC4:BC" + cellBK + ")";
                // The format splits a number into groups of three, four and four digits, with a
                // hyphen after the first group and a space before the last. For example,
                // 12345678901 is shown as "123-4567 8901".
                worksheet2.Cells["G4:G" + cellBK].Style.Numberformat.Format = "000\"-\"0000 0000";
                // From L onward the formats end at the totals row, so the sums are formatted like
                // the data.
                worksheet2.Cells["L4:N" + int_etd_min_BKTinhKetQua.ToString()].Style.Numberformat.Format = "0.0";
                worksheet2.Cells["Y4:Y" + int_etd_min_BKTinhKetQua.ToString()].Style.Numberformat.Format = "###,###,##0";
                worksheet2.Cells["AA4:AA" + int_etd_min_BKTinhKetQua.ToString()].Style.Numberformat.Format = "_-* #,##0_-;-* #,##0_-;_-* \"-\"_-;_-@_-";
                worksheet2.Cells["AC4:AC" + int_etd_min_BKTinhKetQua.ToString()].Style.Numberformat.Format = "#,##0";
                worksheet2.Cells["AL4:AL" + int_etd_min_BKTinhKetQua.ToString()].Style.Numberformat.Format = "#,##0";
                worksheet2.Cells["AN4:AN" + int_etd_min_BKTinhKetQua.ToString()].Style.Numberformat.Format = "#,##0";
                worksheet2.Cells["AZ4:BC" + int_etd_min_BKTinhKetQua.ToString()].Style.Numberformat.Format = "#,##0";
                // Borders run to etd_min_BKTinhKetQua, the last data row. The totals row below
                // gets its own box.
                using (ExcelRange rng = worksheet2.Cells["A4:BC" + etd_min_BKTinhKetQua])
                {
                    rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    rng.Style.Border.Bottom.Style = ExcelBorderStyle.Dotted;
                }
                worksheet2.Cells["A" + int_etd_min_BKTinhKetQua.ToString() + ":BC" + int_etd_min_BKTinhKetQua.ToString()].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                worksheet2.Cells["A" + int_etd_min_BKTinhKetQua.ToString() + ":BC" + int_etd_min_BKTinhKetQua.ToString()].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                worksheet2.Cells["A" + int_etd_min_BKTinhKetQua.ToString() + ":BC" + int_etd_min_BKTinhKetQua.ToString()].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                worksheet2.Cells["A" + int_etd_min_BKTinhKetQua.ToString() + ":BC" + int_etd_min_BKTinhKetQua.ToString()].Style.Border.Right.Style = ExcelBorderStyle.Thin;

                // The summary totals row is filled yellow across A to BC.
                worksheet2.Cells["A" + int_etd_min_BKTinhKetQua.ToString() + ":BC" + int_etd_min_BKTinhKetQua.ToString()].Style.Fill.BackgroundColor.SetColor(Color.Yellow);

                // Only the first and third sheets are evaluated here; the second sheet has no
                // Calculate call.
                worksheet3.Calculate();
                // Save writes the edited package into the stream it was opened on, which is the
                // stream returned below.
                ep.Save();

                // The caller gets the package's own stream, holding the whole finished workbook.
                return ep.Stream;
            }
        }
    }
}

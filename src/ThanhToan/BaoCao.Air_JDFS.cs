/*
 * Builds a two-part billing workbook from two record lists and returns it as a stream. It
 * downloads a template .xlsx over FTP and writes the import list into the first worksheet from row
 * 16, one row per record, with per-row charge formulas, a Total / VAT / Total amount footer and a
 * signature block. The third worksheet repeats that layout through formulas that read the sheet
 * named IMP, and the second receives the mobile list from row 4 with lookups into the sheet named
 * BK. The counters cur_pos and cur_pos_stg carry over between steps: after each loop cur_pos is
 * the footer row and cur_pos_stg the last data row. So the first and third worksheets' footers
 * must be finished before cur_pos is reset to 4. The formulas also read template cells this code
 * never writes, such as AD3:AD4, AS12:AX13 and BB2:BE13.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using OfficeOpenXml;
using OfficeOpenXml.Style;

using System.Net;
using System.IO;
using Ionic.Zip;
using OfficeOpenXml.Drawing;
using System.Drawing;
using Newtonsoft.Json;


namespace IXROLIX.ThanhToan
{
    public partial class BaoCao : System.Web.UI.Page
    {
        /// <summary>
        /// Both lists are read through Count, so neither may be null. A failed template download
        /// surfaces as a WebException, and no workbook is built in that case.
        /// </summary>
        private static Stream Create_AirJDFSBaoCaoExcelFile(List<AIR_JDFS_IMP> cre_AIR_JDFS_IMPs, List<AIR_JDFS_AIRMOBILE> cre_AIR_JDFS_AIRMOBILEs)
        {
            /*#01 ===== DOWNLOAD DATA FROM FTP PATH =====*/
            WebClient wc = new WebClient();

            // The path is the class-level ftp prefix followed by the BAOCAO/TEMP directory and the
            // template file name, with no separator added between the prefix and the directory.
            String remoteFilePath = "";
            byte[] HCM_FILE_BYTES_ARRY = null;

            String ftpDirectory = "BAOCAO/TEMP";

            // The FTP login comes from the FTPUsername and FTPPassword appSettings entries.
            wc.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);

            remoteFilePath = ftp + ftpDirectory + "/HCS_IXROLIX_SFMTL_TEMP.xlsx";

            try
            {
                // The whole template is read into memory, and the package below opens over a
                // MemoryStream of these bytes.
                HCM_FILE_BYTES_ARRY = wc.DownloadData(remoteFilePath);

            }
            catch (WebException ex)
            {
                // `throw;` rethrows the same exception with its original stack trace.
                throw;
            }
            /*#END 01 ===== DOWNLOAD DATA FROM FTP PATH =====*/

            using (var ExcelPkg = new ExcelPackage(new MemoryStream(HCM_FILE_BYTES_ARRY)))
            {
                // Sets document metadata on the generated workbook only; the template on the FTP
                // server is unchanged.
                ExcelPkg.Workbook.Properties.Author = "ANNA";
                ExcelPkg.Workbook.Properties.Title = "";
                ExcelPkg.Workbook.Properties.Comments = "";

                // Worksheets are taken by position, so the code depends on the template keeping
                // this sheet order: the calculation sheet, then the mobile sheet, then the sheet
                // that mirrors the first.
                ExcelWorksheet calc_wsheet = ExcelPkg.Workbook.Worksheets[1];
                ExcelWorksheet vnm_wsheet = ExcelPkg.Workbook.Worksheets[2];
                ExcelWorksheet move_data_wsheet = ExcelPkg.Workbook.Worksheets[3];

                // LoadFromCollection with headers off writes one row per item from A4 down, with
                // the item's properties laid across the columns. The later formulas on this sheet
                // (H, U, AA and others) assume that column layout.
                vnm_wsheet.Cells["A4"].LoadFromCollection(cre_AIR_JDFS_AIRMOBILEs, false);

                // Last shipment row on worksheet 1: data starts at 16, so 3 items give rows 16..18
                // and "18". With an empty list this is "16", one blank row.
                String num_rows = (Math.Max(cre_AIR_JDFS_IMPs.Count, 1) + 15).ToString();

                // Last data row on worksheet 2 (start row 4): 5 items give "8". This bounds the
                // bordered block, and the total row then falls on Count + 4 (row 5 with none).
                String tieu_de_bang_vnm_so = (Math.Max(cre_AIR_JDFS_AIRMOBILEs.Count, 1) + 3).ToString();

                // Shipment data starts at row 16 on both the first and third worksheets.
                int cur_pos = 16;
                String cur_pos_stg = cur_pos.ToString();

                // These bilingual labels and the date and name lines are written into the
                // signature blocks of both the first and third worksheets.
                String txt_nguoi_mua_hang = "Người mua hàng/ Customer";
                String txt_nguoi_ban_hang = "Người bán hàng/ Seller";
                String txt_thu_truong_don_vi = "Thủ trưởng đơn vị/ Director";
                String txt_ngay_tao = "Bắc Ninh, ngày    tháng    năm 2019";
                String txt_thu_truong_ten = "Trần Văn An";

                foreach (var item in cre_AIR_JDFS_IMPs)
                {
                    cur_pos_stg = cur_pos.ToString();

                    // Columns A to T, then W to Y and AF to AJ, take plain values. GhiChu is
                    // written twice, to T and to AG.
                    calc_wsheet.Cells["A" + cur_pos_stg].Value = item.No;
                    calc_wsheet.Cells["B" + cur_pos_stg].Value = item.MAWB;
                    calc_wsheet.Cells["C" + cur_pos_stg].Value = item.HAWB;
                    calc_wsheet.Cells["D" + cur_pos_stg].Value = item.SoToKhai;
                    calc_wsheet.Cells["E" + cur_pos_stg].Value = item.DVTraHangCode;
                    calc_wsheet.Cells["F" + cur_pos_stg].Value = item.ChuyenBayTT;
                    calc_wsheet.Cells["G" + cur_pos_stg].Value = item.NgayBayTT;
                    calc_wsheet.Cells["H" + cur_pos_stg].Value = item.GioBayTT;
                    calc_wsheet.Cells["I" + cur_pos_stg].Value = item.NgayXuat;
                    calc_wsheet.Cells["J" + cur_pos_stg].Value = item.GioXuat;
                    calc_wsheet.Cells["K" + cur_pos_stg].Value = item.SoKienThuc;
                    calc_wsheet.Cells["L" + cur_pos_stg].Value = item.SoCanThuc;
                    calc_wsheet.Cells["M" + cur_pos_stg].Value = item.Code;
                    calc_wsheet.Cells["N" + cur_pos_stg].Value = item.MaGiaoHang;
                    calc_wsheet.Cells["O" + cur_pos_stg].Value = item.TachBill;
                    calc_wsheet.Cells["P" + cur_pos_stg].Value = item.MaKho;
                    calc_wsheet.Cells["Q" + cur_pos_stg].Value = item.StorageDayBefore;
                    calc_wsheet.Cells["R" + cur_pos_stg].Value = item.MaPhieuGiaoHang;
                    calc_wsheet.Cells["S" + cur_pos_stg].Value = item.TaiTrong;
                    calc_wsheet.Cells["T" + cur_pos_stg].Value = item.GhiChu;
                    // The rate comes from column M: "EXP1" or "EXP2" picks $AD$4, and any other
                    // code picks $AD$3.
                    calc_wsheet.Cells["U" + cur_pos_stg].Formula = "IF(OR(M" + cur_pos_stg + "=\"EXP1\",M" + cur_pos_stg + "=\"EXP2\"),$AD$4,$AD$3)";
                    // The COUNTIF over the growing range $Q$16:Q(row) equals 1 only on the first
                    // row carrying a given Q value, so a repeated value is charged once. For
                    // example, if rows 16 and 17 both hold Q=2, row 16 does the HLOOKUP in
                    // AS12:AX13 and row 17 gets 0. Its last argument 0 asks for an exact match.
                    calc_wsheet.Cells["V" + cur_pos_stg].Formula = "IF(COUNTIF($Q$16:Q" + cur_pos_stg + ",Q" + cur_pos_stg + ")=1,HLOOKUP(Q" + cur_pos_stg + ",$AS$12:$AX$13,2,0),0)";
                    calc_wsheet.Cells["W" + cur_pos_stg].Value = item.Facility;
                    calc_wsheet.Cells["X" + cur_pos_stg].Value = item.SplitHAWB;
                    calc_wsheet.Cells["Y" + cur_pos_stg].Value = item.StorageCharge;
                    calc_wsheet.Cells["AF" + cur_pos_stg].Value = item.NCTS_Fee;
                    calc_wsheet.Cells["AG" + cur_pos_stg].Value = item.GhiChu;
                    calc_wsheet.Cells["AH" + cur_pos_stg].Value = item.NgayGiao;
                    calc_wsheet.Cells["AI" + cur_pos_stg].Value = item.GioGiao;
                    calc_wsheet.Cells["AJ" + cur_pos_stg].Value = item.CM;
                    // Z receives the string "0", not a number.
                    calc_wsheet.Cells["Z" + cur_pos_stg].Value = "0";
                    // Adds columns T through Y of the row. SUM skips text cells, so the note in T
                    // adds nothing.
                    calc_wsheet.Cells["AA" + cur_pos_stg].Formula = "SUM(T" + cur_pos_stg + ":Y" + cur_pos_stg + ")";
                    // Subtracts the flight date and time (G+H) from the exit date and time (I+J)
                    // to get elapsed time. For example, exit day 10 at 14:00 and flight day 8 at
                    // 09:30 gives 2.1875, shown as "2 04:30" by the AB format set below.
                    calc_wsheet.Cells["AB" + cur_pos_stg].Formula = "I" + cur_pos_stg + "+ J" + cur_pos_stg + "-G" + cur_pos_stg + "-H" + cur_pos_stg;
                    // Weekends (WEEKDAY type 1 gives 1 for Sunday and 7 for Saturday) and dates
                    // listed in BB10:BD13 get 30%. Otherwise SUMPRODUCT adds the BE rate of each
                    // band in BC2:BD5 whose bounds strictly enclose the exit time J. A time equal
                    // to a bound, or outside every band, yields 0.
                    calc_wsheet.Cells["AC" + cur_pos_stg].Formula = "IF(OR(WEEKDAY(I" + cur_pos_stg + ",1)=1,WEEKDAY(I" + cur_pos_stg + ",1)=7,COUNTIF($BB$10:$BD$13,I" + cur_pos_stg + ")=1),30%,SUMPRODUCT(($BC$2:$BC$5<J" + cur_pos_stg + ")*($BD$2:$BD$5>J" + cur_pos_stg + ")*($BE$2:$BE$5)))";
                    calc_wsheet.Row(cur_pos).Height = 20;

                    // Each cell of the third worksheet points at the same row of the sheet named
                    // IMP. For example, row 16 gets D=IMP!G16 and I=IMP!S16, and both J and K read
                    // IMP!T16.
                    move_data_wsheet.Cells["A" + cur_pos_stg].Formula = "IMP!A" + cur_pos_stg;
                    move_data_wsheet.Cells["B" + cur_pos_stg].Formula = "IMP!B" + cur_pos_stg;
                    move_data_wsheet.Cells["C" + cur_pos_stg].Formula = "IMP!C" + cur_pos_stg;
                    move_data_wsheet.Cells["D" + cur_pos_stg].Formula = "IMP!G" + cur_pos_stg;
                    move_data_wsheet.Cells["E" + cur_pos_stg].Formula = "IMP!H" + cur_pos_stg;
                    move_data_wsheet.Cells["F" + cur_pos_stg].Formula = "IMP!I" + cur_pos_stg;
                    move_data_wsheet.Cells["G" + cur_pos_stg].Formula = "IMP!J" + cur_pos_stg;
                    move_data_wsheet.Cells["H" + cur_pos_stg].Formula = "IMP!K" + cur_pos_stg;
                    move_data_wsheet.Cells["I" + cur_pos_stg].Formula = "IMP!S" + cur_pos_stg;
                    move_data_wsheet.Cells["J" + cur_pos_stg].Formula = "IMP!T" + cur_pos_stg;
                    move_data_wsheet.Cells["K" + cur_pos_stg].Formula = "IMP!T" + cur_pos_stg;
                    move_data_wsheet.Cells["L" + cur_pos_stg].Formula = "SUM(IMP!U" + cur_pos_stg + ":W" + cur_pos_stg + ")";
                    move_data_wsheet.Cells["M" + cur_pos_stg].Formula = "SUM(I" + cur_pos_stg + ":L" + cur_pos_stg + ")";


                    // After the loop cur_pos is the first row past the data: Total at cur_pos, VAT
                    // at +1, Total amount at +2, date line at +4, titles at +5, name at +10.
                    // cur_pos_stg still holds the last data row, which the SUM ranges below rely
                    // on. With an empty list it stays "16", the blank row above the Total row 17.
                    cur_pos++;
                }
                // With an empty list cur_pos stays 16, and raising it to 17 keeps the footer off
                // row 16, which is still formatted and bordered as a data row through num_rows.
                cur_pos = Math.Max(cur_pos, 17);

                // Fixes the height of the three footer rows: Total, VAT and Total amount.
                calc_wsheet.Row(cur_pos).Height = 20;
                calc_wsheet.Row(cur_pos + 1).Height = 20;
                calc_wsheet.Row(cur_pos + 2).Height = 20;

                // Data-only formats stop at num_rows, the last data row. K, L and P:R below run to
                // cur_pos so the Total row shares the format.
                calc_wsheet.Cells["A16:A" + num_rows].Style.Numberformat.Format = "0";

                calc_wsheet.Cells["G16:G" + num_rows].Style.Numberformat.Format = "dd/MM/yyyy";
                calc_wsheet.Cells["H16:H" + num_rows].Style.Numberformat.Format = "hh:mm";

                calc_wsheet.Cells["I16:I" + num_rows].Style.Numberformat.Format = "dd/MM/yyyy";
                calc_wsheet.Cells["J16:J" + num_rows].Style.Numberformat.Format = "hh:mm";

                calc_wsheet.Cells["K16:K" + cur_pos.ToString()].Style.Numberformat.Format = "0";

                calc_wsheet.Cells["L16:L" + cur_pos.ToString()].Style.Numberformat.Format = "_(* #,##0.0_);_(* (#,##0.0);_(* \"-\"??_);_(@_)";

                calc_wsheet.Cells["P16:R" + cur_pos.ToString()].Style.Numberformat.Format = "0";

                calc_wsheet.Cells["AB16:AB" + num_rows].Style.Numberformat.Format = "d hh:mm";

                calc_wsheet.Cells["AC16:AC" + num_rows].Style.Numberformat.Format = "0%";

                // Each label spans B:D of its footer row, and the text goes into B, the merged
                // range's first cell.
                calc_wsheet.Cells["B" + cur_pos.ToString() + ":D" + cur_pos.ToString()].Merge = true;
                calc_wsheet.Cells["B" + (cur_pos + 1).ToString() + ":D" + (cur_pos + 1).ToString()].Merge = true;
                calc_wsheet.Cells["B" + (cur_pos + 2).ToString() + ":D" + (cur_pos + 2).ToString()].Merge = true;

                calc_wsheet.Cells["B" + cur_pos.ToString()].Value = "Cộng/ Total:";
                calc_wsheet.Cells["B" + (cur_pos + 1).ToString()].Value = "Thuế GTGT/ VAT Tax:";
                // The "10%" in E is label text only. The VAT formulas below apply their own 10%
                // factor.
                calc_wsheet.Cells["E" + (cur_pos + 1).ToString()].Value = "10%";
                calc_wsheet.Cells["B" + (cur_pos + 2).ToString()].Value = "Tổng cộng/ Total amount:";

                // Each footer SUM reads its own column (U sums U, V sums V, and so on), so each
                // total sits directly under the data it adds up.
                calc_wsheet.Cells["U" + cur_pos.ToString()].Formula = "SUM(U16:U" + cur_pos_stg + ")";
                calc_wsheet.Cells["V" + cur_pos.ToString()].Formula = "SUM(V16:V" + cur_pos_stg + ")";
                calc_wsheet.Cells["W" + cur_pos.ToString()].Formula = "SUM(W16:W" + cur_pos_stg + ")";
                calc_wsheet.Cells["X" + cur_pos.ToString()].Formula = "SUM(X16:X" + cur_pos_stg + ")";
                calc_wsheet.Cells["Y" + cur_pos.ToString()].Formula = "SUM(Y16:Y" + cur_pos_stg + ")";
                calc_wsheet.Cells["Z" + cur_pos.ToString()].Formula = "SUM(Z16:Z" + cur_pos_stg + ")";
                calc_wsheet.Cells["AA" + cur_pos.ToString()].Formula = "SUM(AA16:AA" + cur_pos_stg + ")";

                // VAT row: each column's Total times 10%. Total amount row: Total plus VAT. For
                // example, a Total of 1,000,000 gives VAT 100,000 and a Total amount of 1,100,000.
                calc_wsheet.Cells["U" + (cur_pos + 1).ToString()].Formula = "U" + cur_pos.ToString() + "*10%";
                calc_wsheet.Cells["V" + (cur_pos + 1).ToString()].Formula = "V" + cur_pos.ToString() + "*10%";
                calc_wsheet.Cells["W" + (cur_pos + 1).ToString()].Formula = "W" + cur_pos.ToString() + "*10%";
                calc_wsheet.Cells["X" + (cur_pos + 1).ToString()].Formula = "X" + cur_pos.ToString() + "*10%";
                calc_wsheet.Cells["Y" + (cur_pos + 1).ToString()].Formula = "Y" + cur_pos.ToString() + "*10%";
                calc_wsheet.Cells["Z" + (cur_pos + 1).ToString()].Formula = "Z" + cur_pos.ToString() + "*10%";
                calc_wsheet.Cells["AA" + (cur_pos + 1).ToString()].Formula = "AA" + cur_pos.ToString() + "*10%";

                calc_wsheet.Cells["U" + (cur_pos + 2).ToString()].Formula = "U" + cur_pos.ToString() + "+U" + (cur_pos + 1).ToString();
                calc_wsheet.Cells["V" + (cur_pos + 2).ToString()].Formula = "V" + cur_pos.ToString() + "+V" + (cur_pos + 1).ToString();
                calc_wsheet.Cells["W" + (cur_pos + 2).ToString()].Formula = "W" + cur_pos.ToString() + "+W" + (cur_pos + 1).ToString();
                calc_wsheet.Cells["X" + (cur_pos + 2).ToString()].Formula = "X" + cur_pos.ToString() + "+X" + (cur_pos + 1).ToString();
                calc_wsheet.Cells["Y" + (cur_pos + 2).ToString()].Formula = "Y" + cur_pos.ToString() + "+Y" + (cur_pos + 1).ToString();
                calc_wsheet.Cells["Z" + (cur_pos + 2).ToString()].Formula = "Z" + cur_pos.ToString() + "+Z" + (cur_pos + 1).ToString();
                calc_wsheet.Cells["AA" + (cur_pos + 2).ToString()].Formula = "AA" + cur_pos.ToString() + "+AA" + (cur_pos + 1).ToString();

                // Bolds from the Total row through the signature titles at cur_pos+5, including
                // the date line.
                calc_wsheet.Cells["B" + cur_pos.ToString() + ":AA" + (cur_pos + 5).ToString()].Style.Font.Bold = true;
                // Integer accounting format across the charge columns, from the first data row
                // through the Total amount row.
                calc_wsheet.Cells["U16:AA" + (cur_pos + 2).ToString()].Style.Numberformat.Format = "_(* #,##0_);_(* (#,##0);_(* \"-\"??_);_(@_)";

                // Row +4 holds the italic date line and row +5 holds the three signature titles.
                // Row +10, set below, holds the name under the seller title.
                calc_wsheet.Row(cur_pos + 4).Style.Font.Size = 11f;
                calc_wsheet.Row(cur_pos + 5).Style.Font.Size = 12f;

                calc_wsheet.Cells["B" + (cur_pos + 5).ToString() + ":F" + (cur_pos + 5).ToString()].Merge = true;
                calc_wsheet.Cells["B" + (cur_pos + 5).ToString()].Value = txt_nguoi_mua_hang;
                calc_wsheet.Cells["J" + (cur_pos + 5).ToString() + ":U" + (cur_pos + 5).ToString()].Merge = true;
                calc_wsheet.Cells["J" + (cur_pos + 5).ToString()].Value = txt_nguoi_ban_hang;

                calc_wsheet.Cells["V" + (cur_pos + 4).ToString() + ":Z" + (cur_pos + 4).ToString()].Merge = true;
                calc_wsheet.Cells["V" + (cur_pos + 4).ToString()].Value = txt_ngay_tao;
                calc_wsheet.Cells["V" + (cur_pos + 4).ToString()].Style.Font.Italic = true;

                calc_wsheet.Cells["V" + (cur_pos + 5).ToString() + ":Z" + (cur_pos + 5).ToString()].Merge = true;
                calc_wsheet.Cells["V" + (cur_pos + 5).ToString()].Value = txt_thu_truong_don_vi;

                // Centres every cell from the date line to the name row between B and Z, so the
                // merged title and name cells are centred.
                calc_wsheet.Cells["B" + (cur_pos + 4).ToString() + ":Z" + (cur_pos + 10).ToString()].Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;

                calc_wsheet.Cells["J" + (cur_pos + 10).ToString() + ":U" + (cur_pos + 10).ToString()].Merge = true;
                calc_wsheet.Cells["J" + (cur_pos + 10).ToString()].Value = txt_thu_truong_ten;
                calc_wsheet.Cells["J" + (cur_pos + 10).ToString()].Style.Font.Size = 11f;
                calc_wsheet.Cells["J" + (cur_pos + 10).ToString()].Style.Font.Italic = true;


                /* Called to re - calculated formula */
                calc_wsheet.Calculate();

                // Covers the template's header rows and the extra columns up to BE as well as the
                // written area.
                calc_wsheet.Cells["A1:BE" + (cur_pos + 10).ToString()].Style.Font.Name = "Time New Roman";

                // The data block gets medium side borders and a thin line under each row. It is
                // bounded by num_rows, so with an empty list only row 16 is bordered.
                using (var range = calc_wsheet.Cells["A16:AA" + num_rows])
                {
                    range.Style.Border.Left.Style = ExcelBorderStyle.Medium;
                    range.Style.Border.Right.Style = ExcelBorderStyle.Medium;
                    range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                };

                // Sets every side on each cell of the three footer rows, so each footer row gets
                // its own medium box.
                calc_wsheet.Cells["A" + cur_pos.ToString() + ":AA" + (cur_pos + 2).ToString()].Style.Border.Top.Style = ExcelBorderStyle.Medium;
                calc_wsheet.Cells["A" + cur_pos.ToString() + ":AA" + (cur_pos + 2).ToString()].Style.Border.Bottom.Style = ExcelBorderStyle.Medium;
                calc_wsheet.Cells["A" + cur_pos.ToString() + ":AA" + (cur_pos + 2).ToString()].Style.Border.Left.Style = ExcelBorderStyle.Medium;
                calc_wsheet.Cells["A" + cur_pos.ToString() + ":AA" + (cur_pos + 2).ToString()].Style.Border.Right.Style = ExcelBorderStyle.Medium;
                // Bottom alignment runs from the first data row through the signature titles.
                calc_wsheet.Cells["A16:AD" + (cur_pos + 5).ToString()].Style.VerticalAlignment = ExcelVerticalAlignment.Bottom;


                // Formats, footer and signature block here repeat the first worksheet's layout
                // over the narrower A:M width.
                move_data_wsheet.Cells["A1:M" + (cur_pos + 10).ToString()].Style.Font.Name = "Time New Roman";
                move_data_wsheet.Cells["A16:A" + num_rows].Style.Numberformat.Format = "0";
                move_data_wsheet.Cells["D16:D" + num_rows].Style.Numberformat.Format = "dd/MM/yyyy";
                move_data_wsheet.Cells["E16:E" + num_rows].Style.Numberformat.Format = "hh:mm";
                move_data_wsheet.Cells["F16:F" + cur_pos.ToString()].Style.Numberformat.Format = "0";
                move_data_wsheet.Cells["G16:G" + cur_pos.ToString()].Style.Numberformat.Format = "_(* #,##0.0_);_(* (#,##0.0);_(* \"-\"??_);_(@_)";





                // Labels span B:C here instead of B:D.
                move_data_wsheet.Cells["B" + cur_pos.ToString() + ":C" + cur_pos.ToString()].Merge = true;
                move_data_wsheet.Cells["B" + (cur_pos + 1).ToString() + ":C" + (cur_pos + 1).ToString()].Merge = true;
                move_data_wsheet.Cells["B" + (cur_pos + 2).ToString() + ":C" + (cur_pos + 2).ToString()].Merge = true;

                move_data_wsheet.Cells["B" + cur_pos.ToString()].Value = "Cộng/ Total:";
                move_data_wsheet.Cells["B" + (cur_pos + 1).ToString()].Value = "Thuế GTGT/ VAT Tax:";
                move_data_wsheet.Cells["B" + (cur_pos + 2).ToString()].Value = "Tổng cộng/ Total amount:";

                // Footer SUMs stop at cur_pos_stg, the last data row from the first loop, which is
                // still unchanged at this point.
                move_data_wsheet.Cells["I" + cur_pos.ToString()].Formula = "SUM(I16:I" + cur_pos_stg + ")";
                move_data_wsheet.Cells["J" + cur_pos.ToString()].Formula = "SUM(J16:J" + cur_pos_stg + ")";
                move_data_wsheet.Cells["K" + cur_pos.ToString()].Formula = "SUM(K16:K" + cur_pos_stg + ")";
                move_data_wsheet.Cells["L" + cur_pos.ToString()].Formula = "SUM(L16:L" + cur_pos_stg + ")";
                move_data_wsheet.Cells["M" + cur_pos.ToString()].Formula = "SUM(M16:M" + cur_pos_stg + ")";

                // VAT and Total amount follow the same scheme as on the first worksheet: 10% of
                // the Total, then the Total plus VAT.
                move_data_wsheet.Cells["I" + (cur_pos + 1).ToString()].Formula = "I" + cur_pos.ToString() + "*10%";
                move_data_wsheet.Cells["J" + (cur_pos + 1).ToString()].Formula = "J" + cur_pos.ToString() + "*10%";
                move_data_wsheet.Cells["K" + (cur_pos + 1).ToString()].Formula = "K" + cur_pos.ToString() + "*10%";
                move_data_wsheet.Cells["L" + (cur_pos + 1).ToString()].Formula = "L" + cur_pos.ToString() + "*10%";
                move_data_wsheet.Cells["M" + (cur_pos + 1).ToString()].Formula = "M" + cur_pos.ToString() + "*10%";

                move_data_wsheet.Cells["I" + (cur_pos + 2).ToString()].Formula = "I" + cur_pos.ToString() + "+I" + (cur_pos + 1).ToString();
                move_data_wsheet.Cells["J" + (cur_pos + 2).ToString()].Formula = "J" + cur_pos.ToString() + "+J" + (cur_pos + 1).ToString();
                move_data_wsheet.Cells["K" + (cur_pos + 2).ToString()].Formula = "K" + cur_pos.ToString() + "+K" + (cur_pos + 1).ToString();
                move_data_wsheet.Cells["L" + (cur_pos + 2).ToString()].Formula = "L" + cur_pos.ToString() + "+L" + (cur_pos + 1).ToString();
                move_data_wsheet.Cells["M" + (cur_pos + 2).ToString()].Formula = "M" + cur_pos.ToString() + "+M" + (cur_pos + 1).ToString();

                move_data_wsheet.Cells["B" + cur_pos.ToString() + ":M" + (cur_pos + 5).ToString()].Style.Font.Bold = true;
                move_data_wsheet.Cells["I16:M" + (cur_pos + 2).ToString()].Style.Numberformat.Format = "_(* #,##0_);_(* (#,##0);_(* \"-\"??_);_(@_)";

                move_data_wsheet.Row(cur_pos + 4).Style.Font.Size = 11f;
                move_data_wsheet.Row(cur_pos + 5).Style.Font.Size = 12f;

                // The signature titles sit in B:C, F:J and K:M, with the name in F:J at row +10.
                move_data_wsheet.Cells["B" + (cur_pos + 5).ToString() + ":C" + (cur_pos + 5).ToString()].Merge = true;
                move_data_wsheet.Cells["B" + (cur_pos + 5).ToString()].Value = txt_nguoi_mua_hang;
                move_data_wsheet.Cells["F" + (cur_pos + 5).ToString() + ":J" + (cur_pos + 5).ToString()].Merge = true;
                move_data_wsheet.Cells["F" + (cur_pos + 5).ToString()].Value = txt_nguoi_ban_hang;

                move_data_wsheet.Cells["K" + (cur_pos + 4).ToString() + ":M" + (cur_pos + 4).ToString()].Merge = true;
                move_data_wsheet.Cells["K" + (cur_pos + 4).ToString()].Value = txt_ngay_tao;
                move_data_wsheet.Cells["K" + (cur_pos + 4).ToString()].Style.Font.Italic = true;

                move_data_wsheet.Cells["K" + (cur_pos + 5).ToString() + ":M" + (cur_pos + 5).ToString()].Merge = true;
                move_data_wsheet.Cells["K" + (cur_pos + 5).ToString()].Value = txt_thu_truong_don_vi;

                move_data_wsheet.Cells["B" + (cur_pos + 4).ToString() + ":M" + (cur_pos + 10).ToString()].Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;

                move_data_wsheet.Cells["F" + (cur_pos + 10).ToString() + ":J" + (cur_pos + 10).ToString()].Merge = true;
                move_data_wsheet.Cells["F" + (cur_pos + 10).ToString()].Value = txt_thu_truong_ten;
                move_data_wsheet.Cells["F" + (cur_pos + 10).ToString()].Style.Font.Size = 11f;
                move_data_wsheet.Cells["F" + (cur_pos + 10).ToString()].Style.Font.Italic = true;

                // Same data-row borders as the first worksheet, bounded by the same num_rows.
                using (var range = move_data_wsheet.Cells["A16:M" + num_rows])
                {
                    range.Style.Border.Left.Style = ExcelBorderStyle.Medium;
                    range.Style.Border.Right.Style = ExcelBorderStyle.Medium;
                    range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                };

                // Boxes each of the three footer rows with medium borders.
                move_data_wsheet.Cells["A" + cur_pos.ToString() + ":M" + (cur_pos + 2).ToString()].Style.Border.Top.Style = ExcelBorderStyle.Medium;
                move_data_wsheet.Cells["A" + cur_pos.ToString() + ":M" + (cur_pos + 2).ToString()].Style.Border.Bottom.Style = ExcelBorderStyle.Medium;
                move_data_wsheet.Cells["A" + cur_pos.ToString() + ":M" + (cur_pos + 2).ToString()].Style.Border.Left.Style = ExcelBorderStyle.Medium;
                move_data_wsheet.Cells["A" + cur_pos.ToString() + ":M" + (cur_pos + 2).ToString()].Style.Border.Right.Style = ExcelBorderStyle.Medium;


                // Switches the shared counters to the second worksheet, whose data block starts at
                // row 4 where LoadFromCollection wrote it. The first and third worksheets' footers
                // are complete by this point.
                cur_pos = 4;
                cur_pos_stg = cur_pos.ToString();

                foreach (var item2 in cre_AIR_JDFS_AIRMOBILEs)
                {
                    cur_pos_stg = cur_pos.ToString();

                    // Y copies the row's U value. AA is set to the string "0".
                    vnm_wsheet.Cells["Y" + cur_pos_stg].Formula = "U" + cur_pos_stg;
                    vnm_wsheet.Cells["AA" + cur_pos_stg].Value = "0";
                    vnm_wsheet.Cells["AC" + cur_pos_stg].Formula = "VLOOKUP(H" + cur_pos_stg + ",BK!$C$16:$M$" + num_rows + ",9,0)";
                    vnm_wsheet.Cells["AL" + cur_pos_stg].Formula = "VLOOKUP(H" + cur_pos_stg + ",BK!$C$16:$M$" + num_rows + ",7,0)";
                    vnm_wsheet.Cells["AN" + cur_pos_stg].Formula = "VLOOKUP(H" + cur_pos_stg + ",BK!$C$16:$M$" + num_rows + ",8,0)";
                    // AZ adds fifteen charge cells of the row, which are not all adjacent: AA, AB,
                    // AC, AD, AF, AG, AJ, AL, AN, AP, AR, AT, AV, AX and AH.
                    vnm_wsheet.Cells["AZ" + cur_pos_stg].Formula = "AA" + cur_pos_stg + "+AB" + cur_pos_stg + "+AC" + cur_pos_stg + "+AD" + cur_pos_stg + "+AF" + cur_pos_stg + "+AG" + cur_pos_stg + "+AJ" + cur_pos_stg + "+AL" + cur_pos_stg + "+AN" + cur_pos_stg + "+AP" + cur_pos_stg + "+AR" + cur_pos_stg + "+AT" + cur_pos_stg + "+AV" + cur_pos_stg + "+AX" + cur_pos_stg + "+AH" + cur_pos_stg;
                    // BA is 10% of AZ, BB is AZ plus BA, and BC adds Y. For example, AZ=500,000
                    // gives BA=50,000 and BB=550,000, and with Y=20,000, BC=570,000.
                    vnm_wsheet.Cells["BA" + cur_pos_stg].Formula = "AZ" + cur_pos_stg + "*0.1";
                    vnm_wsheet.Cells["BB" + cur_pos_stg].Formula = "AZ" + cur_pos_stg + "+BA" + cur_pos_stg;
                    vnm_wsheet.Cells["BC" + cur_pos_stg].Formula = "+BB" + cur_pos_stg + "+Y" + cur_pos_stg;


                    cur_pos++;
                }
                // An empty list would leave cur_pos at 4, the first data row. Raising it to 5 puts
                // the totals below that row.
                cur_pos = Math.Max(cur_pos, 5);

                vnm_wsheet.Cells["A:A" + cur_pos_stg].Style.Numberformat.Format = "0";
                vnm_wsheet.Cells["D:D" + cur_pos_stg].Style.Numberformat.Format = "[$-en-US]d-mmm-yy;@";

                // Totals go on the row just past the data, Count + 4. With an empty list they go
                // on row 5 and cur_pos_stg holds 4, the blank row above.
                vnm_wsheet.Cells["Y" + cur_pos.ToString()].Formula = "SUM(Y4:Y" + cur_pos_stg + ")";
                vnm_wsheet.Cells["AC" + cur_pos.ToString()].Formula = "SUM(AC4:AC" + cur_pos_stg + ")";
                vnm_wsheet.Cells["AL" + cur_pos.ToString()].Formula = "SUM(AL4:AL" + cur_pos_stg + ")";
                vnm_wsheet.Cells["AN" + cur_pos.ToString()].Formula = "SUM(AN4:AN" + cur_pos_stg + ")";
                vnm_wsheet.Cells["AZ" + cur_pos.ToString()].Formula = "SUM(AZ4:AZ" + cur_pos_stg + ")";
                vnm_wsheet.Cells["BA" + cur_pos.ToString()].Formula = "SUM(BA4:BA" + cur_pos_stg + ")";
                vnm_wsheet.Cells["BB" + cur_pos.ToString()].Formula = "SUM(BB4:BB" + cur_pos_stg + ")";
                vnm_wsheet.Cells["BC" + cur_pos.ToString()].Formula = "SUM(BC4:BC" + cur_pos_stg + ")";

                // Formats stopping at cur_pos_stg cover only data rows. Those running to cur_pos
                // also include the totals row.
                vnm_wsheet.Cells["G4:G" + cur_pos_stg].Style.Numberformat.Format = "000\"-\"0000 0000";
                vnm_wsheet.Cells["L4:N" + cur_pos.ToString()].Style.Numberformat.Format = "0.0";
                vnm_wsheet.Cells["Y4:Y" + cur_pos.ToString()].Style.Numberformat.Format = "###,###,##0";
                vnm_wsheet.Cells["AA4:AA" + cur_pos.ToString()].Style.Numberformat.Format = "_-* #,##0_-;-* #,##0_-;_-* \"-\"_-;_-@_-";
                vnm_wsheet.Cells["AC4:AC" + cur_pos.ToString()].Style.Numberformat.Format = "#,##0";
                vnm_wsheet.Cells["AL4:AL" + cur_pos.ToString()].Style.Numberformat.Format = "#,##0";
                vnm_wsheet.Cells["AN4:AN" + cur_pos.ToString()].Style.Numberformat.Format = "#,##0";
                vnm_wsheet.Cells["AZ4:BC" + cur_pos.ToString()].Style.Numberformat.Format = "#,##0";

                // Borders rows 4 through tieu_de_bang_vnm_so, the last data row, which is 4 when
                // the list is empty.
                using (var range = vnm_wsheet.Cells["A4:BC" + tieu_de_bang_vnm_so])
                {
                    range.Style.Border.Left.Style = ExcelBorderStyle.Medium;
                    range.Style.Border.Right.Style = ExcelBorderStyle.Medium;
                    range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                };


                // The totals row gets a medium box and a yellow fill across A:BC.
                vnm_wsheet.Cells["A" + cur_pos.ToString() + ":BC" + cur_pos.ToString()].Style.Border.Top.Style = ExcelBorderStyle.Medium;
                vnm_wsheet.Cells["A" + cur_pos.ToString() + ":BC" + cur_pos.ToString()].Style.Border.Bottom.Style = ExcelBorderStyle.Medium;
                vnm_wsheet.Cells["A" + cur_pos.ToString() + ":BC" + cur_pos.ToString()].Style.Border.Left.Style = ExcelBorderStyle.Medium;
                vnm_wsheet.Cells["A" + cur_pos.ToString() + ":BC" + cur_pos.ToString()].Style.Border.Right.Style = ExcelBorderStyle.Medium;
                vnm_wsheet.Cells["A" + cur_pos.ToString() + ":BC" + cur_pos.ToString()].Style.Fill.BackgroundColor.SetColor(Color.Yellow);


                /* Called to re - calculated formula */
                move_data_wsheet.Calculate();

                // Save writes the workbook, with all three worksheets, into the package's stream.
                ExcelPkg.Save();

                // Returns the stream the package saved into, so the caller receives the finished
                // workbook.
                return ExcelPkg.Stream;
            }
        }
    }
}

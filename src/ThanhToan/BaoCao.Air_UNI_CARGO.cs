/*
 * Builds Excel report workbooks from templates kept on an FTP server and uploads finished
 * workbooks back to that server. Each builder downloads its template with a WebClient, fills data
 * rows from a fixed start row, applies number formats and borders, saves the package and returns
 * its stream. Each save method calls a builder, copies the stream into a byte array and uploads it
 * with an FtpWebRequest to BAOCAO/<filename>.xlsx. The static members ftp, user and pass of the
 * partial class supply the server address and upload credentials.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Web;
using OfficeOpenXml;

namespace IXROLIX.ThanhToan
{
    public partial class BaoCao : System.Web.UI.Page
    {
        /// <summary>
        /// Fills one row per AIR_UNI item, starting at row 16 of the UNIQUE template, then formats
        /// the filled area and returns the stream of the saved package.
        /// </summary>
        private static System.IO.Stream Create_AirUNIBaoCaoExcelFile(List<AIR_UNI> aIR_UNIs)
        {
            // The template is fetched with the FTPUsername and FTPPassword app settings, joined to
            // the ftp base address; the upload methods use the user and pass members instead.
            WebClient request = new WebClient();
            string url = "";
            byte[] objData = null;
            string templatepath = "BAOCAO/TEMP";

            request.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            url = ftp + templatepath + "/HCS_IXROLIX_UNIQUE.xlsx";
            try
            {
                objData = request.DownloadData(url);
            }
            catch (WebException)
            {
                // A failed download is rethrown unchanged, so no workbook is built when the
                // template cannot be read.
                throw;
            }
            using (ExcelPackage package = new ExcelPackage(new System.IO.MemoryStream(objData)))
            {
                // set some document properties
                package.Workbook.Properties.Author = "HOANG";
                package.Workbook.Properties.Title = "";
                package.Workbook.Properties.Comments = "";
                // Takes the worksheet at index 1 of the template; every cell address below refers
                // to that sheet.
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];
                // The first item goes on row 16 and TT numbers the items from 1, so row 16 holds
                // 1, row 17 holds 2, and so on.
                int rowIndex = 16;
                int TT = 1;
                foreach (AIR_UNI air_carg in aIR_UNIs)
                {
                    worksheet.Cells["A" + rowIndex.ToString()].Value = TT; //STT
                    worksheet.Cells["B" + rowIndex.ToString()].Value = air_carg.SoMAWB; //AWB NO
                    worksheet.Cells["C" + rowIndex.ToString()].Value = ""; //HAWB NO
                    worksheet.Cells["D" + rowIndex.ToString()].Value = air_carg.ChuyenBay; //FLIGHT NO
                    worksheet.Cells["E" + rowIndex.ToString()].Value = air_carg.NgayBayBK; //FLTDATE
                    worksheet.Cells["F" + rowIndex.ToString()].Value = air_carg.GioBayBK; //Gio DAP
                    worksheet.Cells["G" + rowIndex.ToString()].Value = air_carg.SoKien; //PC
                    worksheet.Cells["H" + rowIndex.ToString()].Value = air_carg.TotalWeight; //CN Nhập
                    if (air_carg.TotalWeight > air_carg.KichThuocTinhGW)
                    {
                        worksheet.Cells["I" + rowIndex.ToString()].Value = air_carg.TotalWeight;
                    }
                    else
                    {
                        worksheet.Cells["I" + rowIndex.ToString()].Value = Math.Round(air_carg.KichThuocTinhGW, 3);
                    }
                    worksheet.Cells["J" + rowIndex.ToString()].Value = air_carg.NgayNhap; //NGAY
                    worksheet.Cells["K" + rowIndex.ToString()].Value = (air_carg.GioLamSLI); //GIO
                    worksheet.Cells["L" + rowIndex.ToString()].Value = (air_carg.NgayLamSLI);
                    worksheet.Cells["M" + rowIndex.ToString()].Value = ""; //Thoi gian tiep nhan CERT/ CERT REPLY
                    worksheet.Cells["N" + rowIndex.ToString()].Value = air_carg.LG_StorageCharge;
                    worksheet.Cells["O" + rowIndex.ToString()].Value = air_carg.MaPV;
                    worksheet.Cells["P" + rowIndex.ToString()].Value = air_carg.Note; //Note
                    worksheet.Cells["Q" + rowIndex.ToString()].Value = air_carg.FWD;
                    worksheet.Cells["R" + rowIndex.ToString()].Value = "";
                    worksheet.Cells["S" + rowIndex.ToString()].Value = "";
                    worksheet.Cells["T" + rowIndex.ToString()].Value = "";
                    worksheet.Cells["U" + rowIndex.ToString()].Value = "";
                    worksheet.Cells["V" + rowIndex.ToString()].Value = air_carg.LG_Terminal;
                    // After the last item, rowIndex points one row past the data, so the ranges
                    // below reach one row further: three items fill rows 16 to 18, and the ranges
                    // end at row 19.
                    rowIndex++;
                    TT++;
                }
                // With an empty list rowIndex is still 16, and formats and borders apply only to
                // row 16.
                worksheet.Cells["I16:I" + rowIndex.ToString()].Style.Numberformat.Format = "#,##0.000";
                worksheet.Cells["J16:J" + rowIndex.ToString()].Style.Numberformat.Format = "dd/MM/yyyy";
                using (var range = worksheet.Cells["A16:Z" + rowIndex.ToString()])
                {
                    range.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Dashed;
                    range.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin ;
                    range.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    range.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Dashed;
                    range.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    range.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                }
                package.Save();
                // The stream holds the workbook as saved just above; the caller reads it after the
                // package's using block ends.
                return package.Stream;
            }
        }

        /// <summary>
        /// Builds the air cargo workbook from both lists and stores it on the FTP server under
        /// BAOCAO, adding the .xlsx extension to filename.
        /// </summary>
        public static void SaveAirBaoCaoExcelToFTP(string filename, List<AIR_CARGO> save_AIR_CARGOs, List<AIR_ToKhai> save_AIR_ToKhais)
        {
            using (var file = Create_AirBaoCaoExcelFile(save_AIR_CARGOs, save_AIR_ToKhais))
            {
                // The builder's stream is cast to MemoryStream so that ToArray can copy the whole
                // saved workbook in one call.
                var ms = file as System.IO.MemoryStream;
                try
                {
                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    request.Method = WebRequestMethods.Ftp.UploadFile;
                    request.Credentials = new NetworkCredential(user, pass);
                    // ContentLength is the full length of the saved workbook, which is the same
                    // number of bytes written below.
                    request.ContentLength = file.Length;
                    request.UsePassive = true;
                    request.UseBinary = true;
                    request.ServicePoint.ConnectionLimit = (int)file.Length;
                    request.EnableSsl = false;
                    

                    using (System.IO.Stream requestStream = request.GetRequestStream())
                    {
                        byte[] fileByte = ms.ToArray();
                        requestStream.Write(fileByte, 0, fileByte.Length);
                        requestStream.Close();
                    }
                    // GetResponse completes the FTP upload; the response is closed at once because
                    // only success or failure matters.
                    FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                    response.Close();
                }
                catch (WebException ex)
                {
                    // An FTP error is rethrown as a plain Exception whose message is the server's
                    // status text when an FtpWebResponse came back, or the WebException message
                    // otherwise; the original stays as the inner exception.
                    throw new Exception((ex.Response as FtpWebResponse) != null ? (ex.Response as FtpWebResponse).StatusDescription : ex.Message, ex);
                }
            }
        }


        /// <summary>
        /// Groups cargo items by HAWB into one row each, then adds rows for declarations from the
        /// second list, and writes Excel formulas for durations, surcharges and charges that are
        /// calculated before saving. Data rows start at 17, because rowIndex is advanced before
        /// each new row is written.
        /// </summary>
        private static System.IO.Stream Create_AirBaoCaoExcelFile(List<AIR_CARGO> cre_AIR_CARGOs, List<AIR_ToKhai> cre_AIR_ToKhais)
        {
            WebClient request = new WebClient();
            string url = "";
            byte[] objData = null;
            string templatepath = "BAOCAO/TEMP";

            request.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            url = ftp + templatepath + "/HCS_IXROLIX_JALTALOR_TEMP.xlsx";
            try
            {
                objData = request.DownloadData(url);
            }
            catch (WebException)
            {
                throw;
            }
            using (ExcelPackage package = new ExcelPackage(new System.IO.MemoryStream(objData)))
            {
                // set some document properties
                package.Workbook.Properties.Author = "HOANG";
                package.Workbook.Properties.Title = "";
                package.Workbook.Properties.Comments = "";
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];
                int rowIndex = 16;
                // These five values hold the declarations of the HAWB group being built; they are
                // written to columns S to W only when the group ends, because later items of the
                // same HAWB still add to them.
                int SoToKhai = 0;
                string ToKhai = "";
                string Luong = "";
                string NgayThongQuan = "";
                string GioThongQuan = "";
                string HAWB = "";
                // Items with the same HAWB must be adjacent in the list: a HAWB that shows up
                // again after another one opens a second row.
                foreach (AIR_CARGO air_carg in cre_AIR_CARGOs)
                {
                    // A new HAWB opens a row. If the very first item has an empty HAWB, it matches
                    // the starting empty value, so it adds to the held values without opening a
                    // row, and its per-item cells land on row 16.
                    if (HAWB != air_carg.HAWB)
                    {
                        // When rowIndex is still 16, no row exists yet, so there is no finished
                        // group to write. Otherwise rowIndex still points at the previous group's
                        // row, and its held declaration values go there.
                        if (rowIndex != 16)
                        {
                            worksheet.Cells["S" + rowIndex.ToString()].Value = SoToKhai;
                            worksheet.Cells["T" + rowIndex.ToString()].Value = ToKhai;
                            worksheet.Cells["U" + rowIndex.ToString()].Value = Luong;
                            worksheet.Cells["V" + rowIndex.ToString()].Value = GioThongQuan;
                            worksheet.Cells["W" + rowIndex.ToString()].Value = NgayThongQuan;
                        }
                        rowIndex++;
                        // Column A numbers rows from 1: row 17 gets "1" and row 18 gets "2",
                        // written as text.
                        worksheet.Cells["A" + rowIndex.ToString()].Value = (rowIndex - 16).ToString();
                        worksheet.Cells["B" + rowIndex.ToString()].Value = ""; //SO HUU VAN DON
                        worksheet.Cells["C" + rowIndex.ToString()].Value = air_carg.MAWB; //SO VAN DON CHANG
                        worksheet.Cells["D" + rowIndex.ToString()].Value = air_carg.HAWB; //SO HOP HANG
                        worksheet.Cells["E" + rowIndex.ToString()].Value = air_carg.ChuyenBayTT; //FLIGHT NO
                        worksheet.Cells["F" + rowIndex.ToString()].Value = air_carg.NgayBayTT; //NGAY BAY
                        worksheet.Cells["G" + rowIndex.ToString()].Value = air_carg.GioBayTT; //GIO BAY
                        worksheet.Cells["H" + rowIndex.ToString()].Value = air_carg.NgayYeuCauTraHang; //NGAY YC TRA HANG
                        worksheet.Cells["I" + rowIndex.ToString()].Value = air_carg.GioYeuCauTraHang; //GIO YC TRA HANG
                        worksheet.Cells["J" + rowIndex.ToString()].Value = air_carg.NgayXuat; //NGAY XUAT HANG
                        worksheet.Cells["K" + rowIndex.ToString()].Value = air_carg.GioXuat; //GIO XUAT HANG
                        worksheet.Cells["L" + rowIndex.ToString()].Value = air_carg.SoKienThuc; //SO KIEN
                        worksheet.Cells["M" + rowIndex.ToString()].Value = air_carg.SoCanThuc; //TRONG LUONG
                        worksheet.Cells["N" + rowIndex.ToString()].Value = air_carg.Code; //CODE CHU HANG NHAP
                        worksheet.Cells["O" + rowIndex.ToString()].Value = air_carg.MaDVHN; //CODE DON VI HAI QUAN
                        worksheet.Cells["P" + rowIndex.ToString()].Value = air_carg.TachBill; //TACH BILL
                        worksheet.Cells["Q" + rowIndex.ToString()].Value = air_carg.MaKho; //MÃ KHO
                        worksheet.Cells["R" + rowIndex.ToString()].Value = air_carg.Invoice; //INVOICE CHU HANG
                        // Columns A to R, X, AI and AJ take their values from the first item of
                        // the group only; the held declaration values restart from this item.
                        SoToKhai = 1;
                        ToKhai = air_carg.SoToKhai + "/" + air_carg.LoaiHinhToKhai;
                        Luong = air_carg.LuongToKhai;
                        NgayThongQuan = air_carg.NgayThongQuan;
                        GioThongQuan = air_carg.GioThongQuan;
                        HAWB = air_carg.HAWB;
                        worksheet.Cells["X" + rowIndex.ToString()].Value = ""; //VAN DON SPLIT
                        worksheet.Cells["AI" + rowIndex.ToString()].Value = air_carg.MaGiaoHang; //MA GIAO HANG
                        worksheet.Cells["AJ" + rowIndex.ToString()].Value = air_carg.TaiTrong; //TAI TRONG
                    }
                    else
                    {
                        SoToKhai++;
                        // Each further declaration for the same HAWB is appended after a line
                        // feed, so one cell lists all of them; wrap text on S..W makes them show
                        // as separate lines.
                        ToKhai = ToKhai + '\n' + air_carg.SoToKhai + "/" + air_carg.LoaiHinhToKhai;
                        Luong = Luong + '\n' + air_carg.LuongToKhai;
                        NgayThongQuan = NgayThongQuan + '\n' + air_carg.NgayThongQuan;
                        GioThongQuan = GioThongQuan + '\n' + air_carg.GioThongQuan;
                        HAWB = air_carg.HAWB;
                    }
                    // Columns AF to BK are rewritten for every item in the group, so the row keeps
                    // the last item's Facility, SplitHAWB, StorageCharge, NCTS_Fee, GhiChu and CM
                    // values.
                    worksheet.Cells["AF" + rowIndex.ToString()].Value = air_carg.Facility; //MA KHO VAN HANH
                    worksheet.Cells["AG" + rowIndex.ToString()].Value = air_carg.SplitHAWB; //SO SPLIT VAN ĐƠN
                    worksheet.Cells["AH" + rowIndex.ToString()].Value = air_carg.StorageCharge; //PHI NỊ KHÁC
                    // AR shows the day part of the span in AS, which for spans under 32 days is
                    // the number of whole days: a flight on 01/03 at 10:00 and an export on 03/03
                    // at 14:00 give AS = 2 days and 4 hours, so AR is 2 and AS shows 04:00.
                    worksheet.Cells["AR" + rowIndex.ToString()].Formula = "DAY(AS" + rowIndex.ToString() + ")"; //so ngay thu
                    // AS adds the export date J and export time K, then takes away the flight date
                    // F and flight time G, giving the span as a day fraction.
                    worksheet.Cells["AS" + rowIndex.ToString()].Formula = "K" + rowIndex.ToString() + "+J" + rowIndex.ToString() + "-G" + rowIndex.ToString() + "-F" + rowIndex.ToString(); //SO GIO THU
                    // AT gives 30% when the export date J appears in BC9:BE14 or falls on a Sunday
                    // or Saturday. Otherwise it looks in rows 2 to 5 for the band where BD is at
                    // most K and BE is at least K, and takes the BF value of that band.
                    worksheet.Cells["AT" + rowIndex.ToString()].Formula = "IF(OR(COUNTIF($BC$9:$BE$14,J" + rowIndex.ToString() + ")=1,WEEKDAY(J" + rowIndex.ToString() + ",1)=1,WEEKDAY(J" + rowIndex.ToString() + ",1)=7),30%,SUMPRODUCT(($BD$2:$BD$5<=K" + rowIndex.ToString() + ")*($BE$2:$BE$5>=K" + rowIndex.ToString() + ")*($BF$2:$BF$5))" + ")"; //BU HANG
                    // Same day test as AT, on J, giving 0.5; on other days 0.3 applies only when the
                    // time of day in K is after 16:30.
                    worksheet.Cells["AW" + rowIndex.ToString()].Formula = "IF(OR(COUNTIF($BC$9:$BE$14,J" + rowIndex.ToString() + ")=1,WEEKDAY(J" + rowIndex.ToString() + ",1)=1,WEEKDAY(J" + rowIndex.ToString() + ",1)=7),0.5,IF(MOD(K" + rowIndex.ToString() + ",1)>TIME(16,30,0),0.3,0))"; //BU DOI
                    // Same rule as AW, but tested on the clearance date in W and the clearance
                    // time in V.
                    worksheet.Cells["AX" + rowIndex.ToString()].Formula = "IF(OR(COUNTIF($BC$9:$BE$14,W" + rowIndex.ToString() + ")=1,WEEKDAY(W" + rowIndex.ToString() + ",1)=1,WEEKDAY(W" + rowIndex.ToString() + ",1)=7),0.5,IF(MOD(V" + rowIndex.ToString() + ",1)>TIME(16,30,0),0.3,0))"; //BU THONG QUAN
                    // BF copies the load in AJ that was written for the group's first item.
                    worksheet.Cells["BF" + rowIndex.ToString()].Formula = "AJ" + rowIndex.ToString(); //GW
                    // BG multiplies each of AY to BD on this row by the matching rate in row 14
                    // and adds the six products; BH then takes AK away from that charge.
                    worksheet.Cells["BG" + rowIndex.ToString()].Formula = "AY" + rowIndex.ToString() + "*$AY$14+AZ" + rowIndex.ToString() + "*$AZ$14+BA" + rowIndex.ToString() + "*$BA$14+BB" + rowIndex.ToString() + "*$BB$14+BC" + rowIndex.ToString() + "*$BC$14+BD" + rowIndex.ToString() + "*$BD$14"; //CHARGEN
                    worksheet.Cells["BH" + rowIndex.ToString()].Formula = "BG" + rowIndex.ToString() + "-AK" + rowIndex.ToString(); //VARIANCE CHARGE
                    worksheet.Cells["BI" + rowIndex.ToString()].Value = air_carg.NCTS_Fee;
                    worksheet.Cells["BJ" + rowIndex.ToString()].Value = air_carg.GhiChu; //NOTE
                    worksheet.Cells["BK" + rowIndex.ToString()].Value = air_carg.CM; //CM

                }
                // Writes the held declaration values of the last cargo group, since no following
                // HAWB triggered that write inside the loop.
                worksheet.Cells["S" + rowIndex.ToString()].Value = SoToKhai;
                worksheet.Cells["T" + rowIndex.ToString()].Value = ToKhai;
                worksheet.Cells["U" + rowIndex.ToString()].Value = Luong;
                worksheet.Cells["V" + rowIndex.ToString()].Value = GioThongQuan;
                worksheet.Cells["W" + rowIndex.ToString()].Value = NgayThongQuan;
                // Each declaration is grouped by SoHoaDon in the same way, and the grouping
                // continues from the last cargo row. A first declaration whose SoHoaDon equals the
                // last cargo HAWB is added to that cargo row instead of opening a new one.
                foreach (AIR_ToKhai air_ToKh in cre_AIR_ToKhais)
                {
                    if (HAWB != air_ToKh.SoHoaDon)
                    {
                        // The held values are written to the current row unless rowIndex equals 16
                        // plus the number of cargo items. For the last cargo row, these are the
                        // same values that were written just after the cargo loop.
                        if (rowIndex != 16 + cre_AIR_CARGOs.Count)
                        {
                            worksheet.Cells["S" + rowIndex.ToString()].Value = SoToKhai;
                            worksheet.Cells["T" + rowIndex.ToString()].Value = ToKhai;
                            worksheet.Cells["U" + rowIndex.ToString()].Value = Luong;
                            worksheet.Cells["V" + rowIndex.ToString()].Value = GioThongQuan;
                            worksheet.Cells["W" + rowIndex.ToString()].Value = NgayThongQuan;
                        }
                        rowIndex++;
                        // Declaration rows keep the running number and fill only A, B and D along
                        // with S to W; they get no formulas, so the formula columns stay empty on
                        // those rows.
                        worksheet.Cells["A" + rowIndex.ToString()].Value = (rowIndex - 16).ToString();
                        worksheet.Cells["B" + rowIndex.ToString()].Value = air_ToKh.SoContainer; //SO HUU VAN DON
                        worksheet.Cells["D" + rowIndex.ToString()].Value = air_ToKh.SoHoaDon; //SO HOP HANG
                        SoToKhai = 1;
                        ToKhai = air_ToKh.SoToKhai + "/" + air_ToKh.LoaiHinhToKhai;
                        Luong = air_ToKh.LuongToKhai;
                        NgayThongQuan = air_ToKh.NgayThongQuan;
                        GioThongQuan = air_ToKh.GioThongQuan;
                        HAWB = air_ToKh.SoHoaDon;
                    }
                    else
                    {
                        SoToKhai++;
                        ToKhai = ToKhai + '\n' + air_ToKh.SoToKhai + "/" + air_ToKh.LoaiHinhToKhai;
                        Luong = Luong + '\n' + air_ToKh.LuongToKhai;
                        NgayThongQuan = NgayThongQuan + '\n' + air_ToKh.NgayThongQuan;
                        GioThongQuan = GioThongQuan + '\n' + air_ToKh.GioThongQuan;
                        HAWB = air_ToKh.SoHoaDon;
                    }

                }
                // Writes the held declaration values of the final row. With both lists empty, row
                // 16 gets 0 and empty strings.
                worksheet.Cells["S" + rowIndex.ToString()].Value = SoToKhai;
                worksheet.Cells["T" + rowIndex.ToString()].Value = ToKhai;
                worksheet.Cells["U" + rowIndex.ToString()].Value = Luong;
                worksheet.Cells["V" + rowIndex.ToString()].Value = GioThongQuan;
                worksheet.Cells["W" + rowIndex.ToString()].Value = NgayThongQuan;
                // Wrapping text on S to W makes each line-feed-separated declaration show on its
                // own line within the cell.
                worksheet.Cells["S17:S" + rowIndex.ToString()].Style.WrapText = true;
                worksheet.Cells["T17:T" + rowIndex.ToString()].Style.WrapText = true;
                worksheet.Cells["U17:U" + rowIndex.ToString()].Style.WrapText = true;
                worksheet.Cells["V17:V" + rowIndex.ToString()].Style.WrapText = true;
                worksheet.Cells["W17:W" + rowIndex.ToString()].Style.WrapText = true;

                worksheet.Cells["F17:F" + rowIndex.ToString()].Style.Numberformat.Format = "dd/MM/yyyy";
                worksheet.Cells["G17:G" + rowIndex.ToString()].Style.Numberformat.Format = "HH:mm";
                worksheet.Cells["H17:H" + rowIndex.ToString()].Style.Numberformat.Format = "dd/MM/yyyy";
                worksheet.Cells["I17:I" + rowIndex.ToString()].Style.Numberformat.Format = "HH:mm";
                worksheet.Cells["J17:J" + rowIndex.ToString()].Style.Numberformat.Format = "dd/MM/yyyy";
                worksheet.Cells["K17:K" + rowIndex.ToString()].Style.Numberformat.Format = "HH:mm";
                worksheet.Cells["S17:S" + rowIndex.ToString()].Style.Numberformat.Format = "#,##0";
                worksheet.Cells["AF17:AH" + rowIndex.ToString()].Style.Numberformat.Format = "#,##0";
                // The totals in L14 and M14 add up the packages and weights from row 17 down to
                // the last row, and are calculated right away so that the saved file holds their
                // values.
                worksheet.Cells["L14"].Formula = "SUM(L17: L" + rowIndex.ToString() + ")";
                worksheet.Cells["M14"].Formula = "SUM(M17: M" + rowIndex.ToString() + ")";
                worksheet.Cells["L14"].Calculate();
                worksheet.Cells["M14"].Calculate();

                worksheet.Cells["L14"].Style.Numberformat.Format = "#,##0";
                worksheet.Cells["L14:L" + rowIndex.ToString()].Style.Numberformat.Format = "#,##0";
                worksheet.Cells["M14"].Style.Numberformat.Format = "#,##0.0";
                worksheet.Cells["M14:M" + rowIndex.ToString()].Style.Numberformat.Format = "#,##0.0";
                // Each formula column is calculated by EPPlus before saving, so the workbook
                // carries computed values as well as formulas. Calculating AS before AR and BG
                // before BH does not affect the result, because EPPlus resolves a cell's
                // references while it calculates.
                worksheet.Cells["AR17:AR" + rowIndex.ToString()].Calculate();
                worksheet.Cells["AR17:AR" + rowIndex.ToString()].Style.Numberformat.Format = "#,##0";
                worksheet.Cells["AS17:AS" + rowIndex.ToString()].Calculate();
                worksheet.Cells["AS17:AS" + rowIndex.ToString()].Style.Numberformat.Format = "HH:mm";
                worksheet.Cells["AT17:AT" + rowIndex.ToString()].Calculate();
                worksheet.Cells["AT17:AT" + rowIndex.ToString()].Style.Numberformat.Format = "0%";
                worksheet.Cells["AW17:AW" + rowIndex.ToString()].Calculate();
                worksheet.Cells["AX17:AX" + rowIndex.ToString()].Calculate();
                worksheet.Cells["AW17:AX" + rowIndex.ToString()].Style.Numberformat.Format = "0%";
                worksheet.Cells["BF17:BF" + rowIndex.ToString()].Calculate();
                worksheet.Cells["BG17:BG" + rowIndex.ToString()].Calculate();
                worksheet.Cells["BH17:BH" + rowIndex.ToString()].Calculate();
                worksheet.Cells["BG17:BH" + rowIndex.ToString()].Style.Numberformat.Format = "#,##0";

                // Borders and centring cover every data row from 17 to the last one, up to column
                // AO; the formula columns beyond AO keep the template's styling.
                using (var range = worksheet.Cells["A17:AO" + rowIndex.ToString()])
                {
                    range.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Dashed;
                    range.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    range.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    range.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Dashed;
                    range.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    range.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                }
                // The last data row gets a thin bottom border in place of the dashed one, so the
                // table looks closed.
                worksheet.Cells["A" + rowIndex.ToString() + ":AO" + rowIndex.ToString()].Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;

                package.Save();
                return package.Stream;
            }
        }

        /// <summary>
        /// Follows the same upload steps as SaveAirBaoCaoExcelToFTP, but builds the workbook from
        /// the DRAREMEX import and AIRMOBILE lists.
        /// </summary>
        public static void SaveAirDRAREMEXBaoCaoExcelToFTP(string filename, List<AIR_DRAREMEX_IMP> save_AIR_DRAREMEX_IMPs, List<AIR_DRAREMEX_AIRMOBILE> save_AIR_DRAREMEX_AIRMOBILEs)
        {
            using (var file = Create_AirDRAREMEXBaoCaoExcelFile(save_AIR_DRAREMEX_IMPs, save_AIR_DRAREMEX_AIRMOBILEs))
            {
                var ms = file as System.IO.MemoryStream;
                try
                {
                    // Same upload steps as the air report, applied to the DRAREMEX workbook.
                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    request.Method = WebRequestMethods.Ftp.UploadFile;
                    request.Credentials = new NetworkCredential(user, pass);
                    request.ContentLength = file.Length;
                    request.UsePassive = true;
                    request.UseBinary = true;
                    // ConnectionLimit is set from the file length, cast to int, exactly as in the
                    // air cargo upload.
                    request.ServicePoint.ConnectionLimit = (int)file.Length;
                    request.EnableSsl = false;


                    using (System.IO.Stream requestStream = request.GetRequestStream())
                    {
                        byte[] fileByte = ms.ToArray();
                        requestStream.Write(fileByte, 0, fileByte.Length);
                        requestStream.Close();
                    }
                    FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                    response.Close();
                }
                catch (WebException ex)
                {
                    // FTP errors are wrapped in the same way as in the air cargo upload, with the
                    // server's status text when there is one and the original exception kept
                    // inside.
                    throw new Exception((ex.Response as FtpWebResponse) != null ? (ex.Response as FtpWebResponse).StatusDescription : ex.Message, ex);
                }
            }
        }
    }
}

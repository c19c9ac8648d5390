/*
 * Builds three Excel reports from lists of records and uploads each one as an .xlsx file to an FTP
 * server. Each public Save method calls its private Create method to get the workbook stream, then
 * sends the bytes with an FtpWebRequest to BAOCAO/<filename>.xlsx under the configured server. The
 * KWE and LANVOTOR_ITM builders start from template workbooks downloaded from BAOCAO/TEMP; the
 * ATT_ITM builder starts from a blank workbook. The LANVOTOR_ITM builder writes one row per item
 * from row 18 along with per-row formulas, then adds a footer with totals, VAT, the grand total
 * and a signature block. FTP upload failures are rethrown as a plain Exception that carries the
 * server's status text.
 */
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;
using System.Collections.Generic;
using System.Net;

namespace IXROLIX.ThanhToan
{
    public partial class BaoCao : System.Web.UI.Page
    {
        /// <summary>
        /// Read once, when the class is first initialised, and shared by every upload. The ftp
        /// value is joined directly to "BAOCAO/", so it must end with a slash for the paths to come
        /// out right.
        /// </summary>
        private static string user = System.Configuration.ConfigurationManager.AppSettings["FTPUsername"];
        private static string pass = System.Configuration.ConfigurationManager.AppSettings["FTPPassword"];
        private static string ftp = System.Configuration.ConfigurationManager.AppSettings["FTPServer"];

        #region tạo báo cáo excel
        /// <summary>
        /// Builds the KWE workbook and uploads it. Template download errors come from the Create
        /// call, outside the try, so they reach the caller as the raw WebException without the
        /// wrapping applied below.
        /// </summary>
        public static void SaveAirKWEMBaoCaoExcelToFTP(string filename, List<AIR_KWE> save_AIR_KWEs)
        {
            using (var stream = Create_AirKWEBaoCaoExcelFile(save_AIR_KWEs))
            {
                // ToArray below copies the whole content of this MemoryStream whatever its current
                // position, so the stream does not need to be rewound after the package is saved.
                System.IO.MemoryStream save_MemoryStream = (stream as System.IO.MemoryStream);

                try
                {
                    // For example, filename "KWE_01" targets <ftp>BAOCAO/KWE_01.xlsx; the
                    // extension is always appended here, so callers pass the bare name.
                    var request = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    request.Method = WebRequestMethods.Ftp.UploadFile;
                    request.Credentials = new NetworkCredential(user, pass);
                    request.ContentLength = stream.Length;
                    // Binary mode stops FTP ASCII translation from changing the bytes of the
                    // zipped xlsx content.
                    request.UsePassive = true;
                    request.UseBinary = true;
                    request.ServicePoint.ConnectionLimit = (int)stream.Length;
                    request.EnableSsl = false;
                    using (var requestStream = request.GetRequestStream())
                    {
                        var buffer = save_MemoryStream.ToArray();
                        requestStream.Write(buffer, 0, buffer.Length);
                        requestStream.Close();
                    }

                    // GetResponse finishes the transfer, and any error reply from the server
                    // surfaces here as a WebException; the response is closed to release the
                    // connection.
                    FtpWebResponse ftpWebResponse = (FtpWebResponse)request.GetResponse();
                    ftpWebResponse.Close();

                }
                catch (WebException ex)
                {
                    // When the server did reply, its status description becomes the message;
                    // otherwise the WebException's own message is used. The original exception is
                    // kept as the inner exception either way.
                    var errorResponse = ex.Response as FtpWebResponse;
                    throw new Exception(errorResponse != null ? errorResponse.StatusDescription : ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Downloads the TEMP_KWE.xlsx template with the same credentials, read again from app
        /// settings, loads it into an EPPlus package, fills it and returns the saved package
        /// stream.
        /// </summary>
        private static System.IO.Stream Create_AirKWEBaoCaoExcelFile(List<AIR_KWE> cre_AIR_KWEs)
        {
            WebClient retreive = new WebClient();

            string fileUrl = "";
            byte[] fileBytes = null;
            string folder_Url = "BAOCAO/TEMP";
            retreive.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);

            fileUrl = ftp + folder_Url + "/TEMP_KWE.xlsx";
            try
            {
                // Download failures are rethrown unchanged, with no workbook created.
                fileBytes = retreive.DownloadData(fileUrl);
            }
            catch (WebException)
            {
                throw;
            }

            //create excel
            using (var p = new ExcelPackage(new System.IO.MemoryStream(fileBytes)))
            {
                p.Workbook.Properties.Author = "REPORT AUTHOR";
                p.Workbook.Properties.Title = "";
                p.Workbook.Properties.Comments = "";

                // Rows come from the template sheet at index 1, starting at A2 so the template's
                // row 1 is left as it is. With no header flag passed, each item fills one row, its
                // public properties in order from column A.
                var wsDt = p.Workbook.Worksheets[1]; //format
                wsDt.Cells["A2"].LoadFromCollection(cre_AIR_KWEs);

                // Calculate stores computed values for the template's formulas, so the saved file
                // shows results for the new rows.
                wsDt.Calculate();

                p.Save();
                return p.Stream;
            };
        }
        #endregion

        #region AIR_LANVOTOR_ITM import phân hệ AIR
        public static void SaveAirLANVOTOR_ITMBaoCaoExcelToFTP(string filename, List<AIR_LANVOTOR_ITM_IMP> save_AIR_LANVOTOR_ITM_IMPs)
        {
            using (var stream = Create_AirLANVOTOR_ITMBaoCaoExcelFile(save_AIR_LANVOTOR_ITM_IMPs))
            {
                System.IO.MemoryStream save_MemoryStream = (stream as System.IO.MemoryStream);

                try
                {
                    var request = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    request.Method = WebRequestMethods.Ftp.UploadFile;
                    request.Credentials = new NetworkCredential(user, pass);
                    request.ContentLength = stream.Length;
                    request.UsePassive = true;
                    request.UseBinary = true;
                    request.ServicePoint.ConnectionLimit = (int)stream.Length;
                    request.EnableSsl = false;
                    using (var requestStream = request.GetRequestStream())
                    {
                        var buffer = save_MemoryStream.ToArray();
                        requestStream.Write(buffer, 0, buffer.Length);
                        requestStream.Close();
                    }

                    FtpWebResponse ftpWebResponse = (FtpWebResponse)request.GetResponse();
                    ftpWebResponse.Close();

                }
                catch (WebException ex)
                {
                    var errorResponse = ex.Response as FtpWebResponse;
                    throw new Exception(errorResponse != null ? errorResponse.StatusDescription : ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Fills the LANVOTOR_ITM template: one row per item from row 18 with three formula
        /// columns, then a three-row total block, a signature block and styling sized to the item
        /// count.
        /// </summary>
        private static System.IO.Stream Create_AirLANVOTOR_ITMBaoCaoExcelFile(List<AIR_LANVOTOR_ITM_IMP> cre_AIR_LANVOTOR_ITM_IMPs)
        {
            WebClient retreive = new WebClient();

            string fileUrl = "";
            byte[] fileBytes = null;
            string folder_Url = "BAOCAO/TEMP";

            retreive.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);

            //ghi sẵn cái footer thep size bên excel 
            fileUrl = ftp + folder_Url + "/HCS_IXROLIX_LANVOTOR_ITM_TEMP.xlsx";
            try
            {
                fileBytes = retreive.DownloadData(fileUrl);
            }
            catch (WebException)
            {
                throw;
            }

            //create excel
            using (var p = new ExcelPackage(new System.IO.MemoryStream(fileBytes)))
            {
                p.Workbook.Properties.Author = "REPORT AUTHOR";
                p.Workbook.Properties.Title = "";
                p.Workbook.Properties.Comments = "";

                var wsDt = p.Workbook.Worksheets[1];
                // This is the last data row, with at least one row; for example, 3 items give "20"
                // (rows 18–20), and an empty list gives "18", so the formatting and border ranges
                // always cover row 18.
                string formoul_end_row = (Math.Max(cre_AIR_LANVOTOR_ITM_IMPs.Count, 1) + 17).ToString(); // để tham chiếu đến các dòng bên dưới, dòng 17 bắt đầu format comment



                // The current data row. It is incremented after each item, so after the loop it
                // points to the first row below the data.
                int dt_row = 18;
                // After the loop this holds the last written row, which the footer SUM ranges use
                // as their end; for an empty list it stays "18".
                string number_row = dt_row.ToString();
                string Footer_1_congcho_khach = "Người mua hàng/ Customer";
                string Footer_1_thanhtoan_congty = "Người bán hàng/ Seller";
                string Footer_2_Seller = "Thủ trưởng đơn vị/ Director";

                string Footer_dia_diem_ngay_thang_nam = "Bắc Ninh, ngày    tháng    năm 2019";
                string Footer_tencty = "Trần Văn An";

                // The columns are written out of alphabetical order; T, V and W get formulas
                // instead of item values.
                foreach (AIR_LANVOTOR_ITM_IMP item in cre_AIR_LANVOTOR_ITM_IMPs)
                {
                    // tạo from lưu trữ dữ liệu từ dòng 18 đến dòng 
                    number_row = dt_row.ToString(); // input number line from excel

                    //---------------
                    wsDt.Cells["A" + number_row].Value = item.No; //STT 0
                    wsDt.Cells["B" + number_row].Value = item.MAWB; //MAWB//1
                    wsDt.Cells["C" + number_row].Value = item.HAWB; //hawb//2

                    wsDt.Cells["D" + number_row].Value = item.ChuyenBayTT; // Flight/ Voyer No
                    //công thức tính g
                    wsDt.Cells["E" + number_row].Value = item.NgayBayTT; // ArivalTime ngay 4
                    wsDt.Cells["F" + number_row].Value = item.GioBayTT; // ArivalTime Gio

                    //công thóc tính g
                    wsDt.Cells["G" + number_row].Value = item.NgayXuat; //ReleasedDate 7
                    wsDt.Cells["H" + number_row].Value = item.GioXuat; //ReleasedTime

                    wsDt.Cells["I" + number_row].Value = item.SoKienThuc; //quantity chargeable/ Quantity 9
                    wsDt.Cells["J" + number_row].Value = item.SoCanThuc; //Actual weight 10

                    wsDt.Cells["K" + number_row].Value = item.Code; // Rate code // 37
                    wsDt.Cells["L" + number_row].Value = item.MaGiaoHang; //delivery No 13
                    wsDt.Cells["M" + number_row].Value = item.TachBill; //tax Bill 14
                    wsDt.Cells["N" + number_row].Value = item.MaKho; //ware house code 15
                    wsDt.Cells["O" + number_row].Value = item.StorageDayBefore; //freetimestorage;16

                    wsDt.Cells["U" + number_row].Value = item.NguoiNhanTrenMAWB; //Notify name trên airway bill //20
                    wsDt.Cells["AC" + number_row].Value = item.GhiChu; //GHI CHU 28
                    wsDt.Cells["AF" + number_row].Value = item.NCTS_Fee; //fee ncts 30
                    wsDt.Cells["P" + number_row].Value = item.Facility; // 41
                    wsDt.Cells["Q" + number_row].Value = item.SplitHAWB; // 38

                    wsDt.Cells["R" + number_row].Value = item.StorageCharge; // 28
                    wsDt.Cells["AD" + number_row].Value = item.NgayYeuCauTraHang; //dateRequest  29
                    wsDt.Cells["AE" + number_row].Value = item.GioYeuCauTraHang; // 31
                    // MaGiaoHang is written to both L and AG.
                    wsDt.Cells["AG" + number_row].Value = item.MaGiaoHang; // 32

                    wsDt.Cells["AH" + number_row].Value = item.BKSXeGiao; // 33
                    wsDt.Cells["AI" + number_row].Value = item.DonViVanTai; // 34
                    wsDt.Cells["AJ" + number_row].Value = item.TaiTrong; // 35
                    wsDt.Cells["AK" + number_row].Value = item.CM; // 36

                    // S holds the text "0", not a number; Excel's SUM over a range skips text
                    // cells, so it adds nothing to T or to the S total.
                    wsDt.Cells["S" + number_row].Value = "0"; // 39


                    // Row total of P:S, for example SUM(P18:S18) for the first item.
                    wsDt.Cells["T" + number_row].Formula = "SUM(P" + number_row + ":S" + number_row + ")";  //40
                    // Release date plus release time minus arrival date plus time gives the
                    // elapsed duration, shown later with the "d hh:mm" format; for row 18 the
                    // formula is G18+ H18-E18-F18.
                    wsDt.Cells["V" + number_row].Formula = "G" + number_row + "+ H" + number_row + "-E" + number_row + "-F" + number_row + "";//39
                    //surcharge
                    wsDt.Cells["W" + number_row].Formula = @"IF(OR(WEEKDAY(G" + number_row + ",1)=1,WEEKDAY(G" + number_row + ",1)=7,COUNTIF($AV$10:$AX$13,G" + number_row + ")=1),30%,SUMPRODUCT(($AW$2:$AW$5<H" + number_row + ")*($AX$2:$AX$5>H" + number_row + ")*($AY$2:$AY$5)))";
                    wsDt.Row(dt_row).Height = 20;
                    dt_row++;
                }
                // With items, dt_row is already 18 plus the count (at least 19), for example 21
                // for 3 items. For an empty list it is raised from 18 to 19 so the footer does not
                // land on the only data row.
                dt_row = Math.Max(dt_row, 19);
                // Phần Format Dòng Footer

                wsDt.Row(dt_row).Height = 20;
                wsDt.Row(dt_row + 1).Height = 20;
                wsDt.Row(dt_row + 2).Height = 20;

                // Columns A, E–H, V, W and AD are formatted only through the last data row, while
                // I, J and O:P use dt_row and so also cover the Total row.
                wsDt.Cells["A18:A" + formoul_end_row + ""].Style.Numberformat.Format = "0"; // cột A;
                wsDt.Cells["E18:E" + formoul_end_row + ""].Style.Numberformat.Format = "dd/MM/yyyy"; // cột E
                wsDt.Cells["F18:F" + formoul_end_row + ""].Style.Numberformat.Format = "hh:mm"; // cột F
                wsDt.Cells["G18:G" + formoul_end_row + ""].Style.Numberformat.Format = "dd/MM/yyyy"; // cột G
                wsDt.Cells["H18:H" + formoul_end_row + ""].Style.Numberformat.Format = "hh:mm"; // cột H
                wsDt.Cells["I18:I" + dt_row.ToString() + ""].Style.Numberformat.Format = "0"; //Với số kiện thực chuyển thành định dạng số nguyên, cột I
                wsDt.Cells["J18:J" + dt_row.ToString() + ""].Style.Numberformat.Format = @"_(* #,##0.0_);_(* (#,##0.0);_(* ""-""??_);_(@_)"; //Với số cân thực chuyển thành định dạng số có 1 số thập phân, cột J
                wsDt.Cells["O18:P" + dt_row.ToString() + ""].Style.Numberformat.Format = "0"; //Với số ngày storage before //Facility chuyển thành định dạng số nguyên,
                wsDt.Cells["V18:V" + formoul_end_row + ""].Style.Numberformat.Format = "d hh:mm"; //ArrivalToRelease
                wsDt.Cells["W18:W" + formoul_end_row + ""].Style.Numberformat.Format = "0%"; // surcharge
                wsDt.Cells["AD18:AD" + formoul_end_row + ""].Style.Numberformat.Format = "dd/MM/yyyy"; //ngày

                // add cell footer;
                wsDt.Cells["B" + dt_row.ToString() + ":D" + dt_row.ToString() + ""].Merge = true;
                wsDt.Cells["B" + (dt_row + 1).ToString() + ":D" + (dt_row + 1).ToString() + ""].Merge = true;
                wsDt.Cells["B" + (dt_row + 2).ToString() + ":D" + (dt_row + 2).ToString() + ""].Merge = true;
                // The footer has three rows, total, VAT and total amount, each labelled in merged
                // B:D.
                wsDt.Cells["B" + dt_row.ToString() + ""].Value = "Cộng/ Total:";
                wsDt.Cells["B" + (dt_row + 1).ToString() + ""].Value = "Thuế GTGT/ VAT Tax:";
                wsDt.Cells["E" + (dt_row + 1).ToString() + ""].Value = "10%";
                wsDt.Cells["B" + (dt_row + 2).ToString() + ""].Value = "Tổng cộng/ Total amount:";
                //3 dòng cuối
                wsDt.Cells["P" + dt_row.ToString() + ""].Formula = "SUM(P18:P" + number_row + ")";
                // The totals run from row 18 to number_row; for example, with 3 items they sum
                // P18:P20 into P21. For an empty list the range is P18:P18 and the footer starts
                // at 19.
                wsDt.Cells["Q" + dt_row.ToString() + ""].Formula = "SUM(Q18:Q" + number_row + ")";
                wsDt.Cells["R" + dt_row.ToString() + ""].Formula = "SUM(R18:R" + number_row + ")";
                wsDt.Cells["S" + dt_row.ToString() + ""].Formula = "SUM(S18:S" + number_row + ")";
                wsDt.Cells["T" + dt_row.ToString() + ""].Formula = "SUM(T18:T" + number_row + ")"; // add up tổng số cột tiền tại dòng cuối;

                // The VAT row is the total times 10%. The "10%" in column E is only a label, so a
                // rate change needs both it and these formulas updated.
                wsDt.Cells["P" + (dt_row + 1).ToString() + ""].Formula = "P" + dt_row.ToString() + "*10%";
                wsDt.Cells["Q" + (dt_row + 1).ToString() + ""].Formula = "Q" + dt_row.ToString() + "*10%";
                wsDt.Cells["R" + (dt_row + 1).ToString() + ""].Formula = "R" + dt_row.ToString() + "*10%";
                wsDt.Cells["S" + (dt_row + 1).ToString() + ""].Formula = "S" + dt_row.ToString() + "*10%";
                wsDt.Cells["T" + (dt_row + 1).ToString() + ""].Formula = "T" + dt_row.ToString() + "*10%";

                // Total amount is the total plus the VAT.
                wsDt.Cells["P" + (dt_row + 2).ToString() + ""].Formula = "P" + dt_row.ToString() + "+P" + (dt_row + 1).ToString() + "";
                wsDt.Cells["Q" + (dt_row + 2).ToString() + ""].Formula = "Q" + dt_row.ToString() + "+Q" + (dt_row + 1).ToString() + "";
                wsDt.Cells["R" + (dt_row + 2).ToString() + ""].Formula = "R" + dt_row.ToString() + "+R" + (dt_row + 1).ToString() + "";
                wsDt.Cells["S" + (dt_row + 2).ToString() + ""].Formula = "S" + dt_row.ToString() + "+S" + (dt_row + 1).ToString() + "";
                wsDt.Cells["T" + (dt_row + 2).ToString() + ""].Formula = "T" + dt_row.ToString() + "+T" + (dt_row + 1).ToString() + "";

                /* edit font cho dòng footer 
                 */
                wsDt.Cells["B" + (dt_row).ToString() + ":T" + (dt_row + 5).ToString() + ""].Style.Font.Bold = true;

                // This runs after the "0" format set on O:P, so column P from row 18 through the
                // total amount row ends up with this integer accounting format.
                wsDt.Cells["P18:T" + (dt_row + 2) + ""].Style.Numberformat.Format = @"_(* #,##0_);_(* (#,##0);_(* ""-""??_);_(@_)";
                // dt_row+3 stays empty; the place and date line sits in dt_row+4 and the signer
                // titles in dt_row+5.
                wsDt.Row(dt_row + 4).Style.Font.Size = 11;

                wsDt.Row(dt_row + 5).Style.Font.Size = 12;
                wsDt.Cells["B" + (dt_row + 5).ToString() + ":F" + (dt_row + 5).ToString() + ""].Merge = true;
                wsDt.Cells["B" + (dt_row + 5).ToString() + ""].Value = Footer_1_congcho_khach;


                wsDt.Cells["I" + (dt_row + 5).ToString() + ":O" + (dt_row + 5).ToString() + ""].Merge = true;
                // Seller title in merged I:O, between the customer title in B:F and the director
                // title in P:T.
                wsDt.Cells["I" + (dt_row + 5).ToString() + ""].Value = Footer_1_thanhtoan_congty;

                wsDt.Cells["P" + (dt_row + 4).ToString() + ":T" + (dt_row + 4).ToString() + ""].Merge = true;
                wsDt.Cells["P" + (dt_row + 4).ToString() + ""].Value = Footer_dia_diem_ngay_thang_nam;
                wsDt.Cells["P" + (dt_row + 4).ToString() + ""].Style.Font.Italic = true;

                wsDt.Cells["P" + (dt_row + 5).ToString() + ":T" + (dt_row + 5).ToString() + ""].Merge = true;
                wsDt.Cells["P" + (dt_row + 5).ToString() + ""].Value = Footer_2_Seller;

                //add chi tiết footer
                wsDt.Cells["B" + (dt_row + 4).ToString() + ":T" + (dt_row + 10).ToString() + ""].Style.HorizontalAlignment = ExcelHorizontalAlignment.Center; //căn giữa



                // The name goes five rows below the titles, leaving the rows between for
                // signatures.
                wsDt.Cells["I" + (dt_row + 10).ToString() + ":O" + (dt_row + 10).ToString() + ""].Merge = true;
                wsDt.Cells["I" + (dt_row + 10).ToString() + ""].Value = Footer_tencty;
                wsDt.Cells["I" + (dt_row + 10).ToString() + ""].Style.Font.Size = 11;
                wsDt.Cells["I" + (dt_row + 10).ToString() + ""].Style.Font.Italic = true;



                // Caches the values of the row formulas and footer formulas in the saved file.
                wsDt.Calculate();
                // set font cho toan bo  tu a1 nam0
                wsDt.Cells["A1:BD" + (dt_row + 10).ToString() + ""].Style.Font.Name = "Times New Roman";

                // border cho phần print
                using (ExcelRange rng = wsDt.Cells["A18:T" + formoul_end_row + ""])
                {
                    // The data rows, from 18 through formoul_end_row and columns A–T, get thin
                    // side borders and dotted bottoms; disposing the range releases only the
                    // EPPlus range object.
                    rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    rng.Style.Border.Bottom.Style = ExcelBorderStyle.Dotted;
                }
                //...................

                wsDt.Cells["A" + dt_row.ToString() + ":T" + (dt_row + 2).ToString() + ""].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                // Every cell in the three total rows gets thin borders on all sides, boxing the
                // totals.
                wsDt.Cells["A" + dt_row.ToString() + ":T" + (dt_row + 2).ToString() + ""].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;

                wsDt.Cells["A" + dt_row.ToString() + ":T" + (dt_row + 2).ToString() + ""].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                wsDt.Cells["A" + dt_row.ToString() + ":T" + (dt_row + 2).ToString() + ""].Style.Border.Right.Style = ExcelBorderStyle.Thin;

                // Vertical centring runs from the first data row through the signer title row.
                wsDt.Cells["A18:T" + (dt_row + 5) + ""].Style.VerticalAlignment = ExcelVerticalAlignment.Center;

                // Saving writes the workbook into the package stream that is returned to the
                // upload method.
                p.Save();
                return p.Stream;

            };
        }
        #endregion

        #region AIR_ATT_ITM

        /// <summary>
        /// Needs no template: it makes a new workbook with a sheet named "ATT.ITM" and loads the
        /// list at A1 with headers on, so property names fill row 1 and the items start on row 2.
        /// </summary>
        private static System.IO.Stream Create_AirATT_ITMBaoCaoExcelFile(List<AIR_ATT_ITM> cre_AIR_ATT_ITMs)
        {
            ExcelPackage p = new ExcelPackage();
            p.Workbook.Worksheets.Add("ATT.ITM").Cells["A1"].LoadFromCollection(cre_AIR_ATT_ITMs, true);
            p.Save();
            return p.Stream;
        }

        /// <summary>
        /// Uploads exactly as the other two Save methods do; because no template is downloaded,
        /// only the FTP upload step can fail over the network.
        /// </summary>
        public static void SaveAirATT_ITMBaoCaoExcelToFTP(string filename, List<AIR_ATT_ITM> save_AIR_ATT_ITM_IMPs)
        {
            using (var stream = Create_AirATT_ITMBaoCaoExcelFile(save_AIR_ATT_ITM_IMPs))
            {
                System.IO.MemoryStream save_MemoryStream = (stream as System.IO.MemoryStream);

                try
                {
                    var request = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    request.Method = WebRequestMethods.Ftp.UploadFile;
                    request.Credentials = new NetworkCredential(user, pass);
                    request.ContentLength = stream.Length;
                    request.UsePassive = true;
                    request.UseBinary = true;
                    request.ServicePoint.ConnectionLimit = (int)stream.Length;
                    request.EnableSsl = false;
                    using (var requestStream = request.GetRequestStream())
                    {
                        var buffer = save_MemoryStream.ToArray();
                        requestStream.Write(buffer, 0, buffer.Length);
                        requestStream.Close();
                    }

                    FtpWebResponse ftpWebResponse = (FtpWebResponse)request.GetResponse();
                    ftpWebResponse.Close();

                }
                catch (WebException ex)
                {
                    var errorResponse = ex.Response as FtpWebResponse;
                    throw new Exception(errorResponse != null ? errorResponse.StatusDescription : ex.Message, ex);
                }
            }
        }
        #endregion
    }
}

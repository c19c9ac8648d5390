/*
 * Builds a monthly timesheet workbook and uploads it to an FTP server. XuatBangCong reads punch
 * rows for a month and year from the Cc_chitietcong procedure and keeps the ones for the requested
 * department. It hands them to Save_BaoCao_ChamCongExcelToFTP, which takes the workbook stream
 * from Create_BaoCao_ChamCongExcelFile and writes it under BaoCao. Create downloads a template
 * from the same server and walks the rows employee by employee, passing each type "0" punch and
 * the following type "1" punch to GetCongNgayDem. That method splits the interval into day and
 * night hours per calendar day and adds them into the thread-static congNgay and congDem arrays.
 * Create writes those arrays to two sheet rows per employee and then resets them.
 */
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using IXROLIX.cs;
using System.Data;
using static IXROLIX.cs.HamDungChung;
using System.IO;
using OfficeOpenXml.Style;
using System.Net;

namespace IXROLIX.ChamCong
{
    public partial class XuatBangChamCong : System.Web.UI.Page
    {
        /// <summary>
        /// Session WebUID values allowed to open the page and run the export; being an instance
        /// field, the static web method reaches it through a new page instance.
        /// </summary>
        List<string> listIdAdmin = new List<string>() { "1", "8", "9","12","26","94","103","106"};
        protected void Page_Load(object sender, EventArgs e)
        {
           // A missing session value is null and matches no entry, so it is redirected too.
           string uid =(string) Session["WebUID"];
           if (!listIdAdmin.Any(x => x == uid))
           {
               Response.Redirect("../Default.aspx");
           }
        }

        #region instance
        /// <summary>
        /// Shared by all calls; used for the single read in XuatBangCong.
        /// </summary>
        static SIUD siud = new SIUD();
        #endregion instance
        #region Method

        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string XuatBangCong(HamDungChung.ajaxGet3 ajaxGet3)
        {
            // The null-conditional access yields null when there is no context or session, and
            // null then fails the list check.
            string uid = HttpContext.Current?.Session?["WebUID"] as string;
            if (!new XuatBangChamCong().listIdAdmin.Any(x => x == uid))
            {
                // The same "OK" is returned to a refused caller and after a finished export.
                return "OK";
            }
            List<ChiTietCong> list = new List<ChiTietCong>();
            Pr pr = new Pr();
            // Command "5" with get1 as month and get2 as year; the same two values later build the
            // file name and the month range inside the workbook.
            pr.ChiTietCongParameter("5", ajaxGet3.get1, ajaxGet3.get2, "", "", "", "", "", "", "");
            System.Data.DataSet ds = siud.ScripSIUD(_connectionStringChamCong, "Cc_chitietcong", "swp", pr.pname, pr.pvalue);

            // Department filtering happens here rather than in the procedure: get3 "ALL" keeps
            // every row, and any other value must equal BoPhan once its line breaks are removed.
            if (ds.Tables.Count > 0)
                if (ds.Tables[0].Rows.Count > 0)
                    foreach (DataRow item in ds.Tables[0].Rows)
                    {
                        if (ajaxGet3.get3 == "ALL" || ajaxGet3.get3==(item["BoPhan"].ToString().Replace(Environment.NewLine, string.Empty)) )
                        {
                            // Row order is kept as returned, because the workbook builder detects
                            // a new employee and pairs punches by comparing each row with the one
                            // before it.
                            list.Add(new ChiTietCong
                            {
                                ChamCongId = item["ChamCongId"].ToString(), 
                                NhanVienId = item["NhanVienId"].ToString(), 
                                NgayGioChamCong = item["NgayGioChamCong"].ToString(), 
                                LoaiChamCong = item["LoaiChamCong"].ToString(), 
                                TenNhanVien = item["TenNhanVien"].ToString().Trim(),
                                SAP_MaNhanVien = item["SAP_MaNhanVien"].ToString(), 
                                BoPhan2 = item["BoPhan2"].ToString()
                            });
                        }
                    }
            // The file name follows BangChamCong_<get3>_Thang_<get1>_Nam_<get2>, e.g. get3 "ALL"
            // and get1 "3" give BangChamCong_ALL_Thang_3_Nam_ followed by get2.
            Save_BaoCao_ChamCongExcelToFTP("BangChamCong_"+ajaxGet3.get3+"_Thang_"+ajaxGet3.get1+"_Nam_"+ajaxGet3.get2, ajaxGet3.get1, ajaxGet3.get2, list);
            return "OK";
        }

        public class NgayDem
        {
            public int ngay { get; set; }
            public float CongNgay { get; set; }
            public float CongDem { get; set; }
        }
        /// <summary>
        /// One punch row; the workbook builder treats a type "0" row and the next type "1" row as
        /// the start and end of an interval, and BoPhan2 feeds the label in column E.
        /// </summary>
        public class ChiTietCong
        {
            public string ChamCongId { get; set; }
            public string NhanVienId { get; set; }
            public string NgayGioChamCong { get; set; }
            public string LoaiChamCong { get; set; }
            public string TenNhanVien { get; set; }
            public string SAP_MaNhanVien { get; set; }
            public string BoPhan2 { get; set; }
        }
        #region Header

        /// <summary>
        /// Read once from appSettings; ftp already ends in ChamCong/, so both the template and the
        /// reports sit below that folder.
        /// </summary>
        private static string user = System.Configuration.ConfigurationManager.AppSettings["FTPUsername"];
        private static string pass = System.Configuration.ConfigurationManager.AppSettings["FTPPassword"];
        private static string ftp = System.Configuration.ConfigurationManager.AppSettings["FTPServer"] + "ChamCong/";

        /// <summary>
        /// Uploads the stream from Create_BaoCao_ChamCongExcelFile as filename plus .xlsx in the
        /// BaoCao folder, then reads the server's reply to finish the transfer.
        /// </summary>
        public static void Save_BaoCao_ChamCongExcelToFTP(string filename, string save_thang, string save_nam, List<ChiTietCong> save_chiTietCongs)
        {

            using (Stream ms = Create_BaoCao_ChamCongExcelFile(save_thang, save_nam, save_chiTietCongs))
            {
                // Treated as a MemoryStream so its whole content can be taken with ToArray below.
                var exceldata = ms as MemoryStream;
                try
                {
                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftp + @"BaoCao/" + filename + ".xlsx");
                    request.Method = WebRequestMethods.Ftp.UploadFile;
                    request.Credentials = new NetworkCredential(user, pass);
                    // ContentLength is the full stream length, which matches the byte array
                    // written below.
                    request.ContentLength = ms.Length;
                    request.UsePassive = true;
                    request.UseBinary = true;
                    request.ServicePoint.ConnectionLimit = (int)ms.Length;
                    request.EnableSsl = false;
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        byte[] fileBytes = exceldata.ToArray();
                        requestStream.Write(fileBytes, 0, fileBytes.Length);
                        requestStream.Close();
                    }


                    // GetResponse completes the upload and turns a server rejection into a
                    // WebException.
                    FtpWebResponse response = (FtpWebResponse)request.GetResponse();

                    response.Close();
                }
                catch (WebException ex)
                {
                    // Failures are rethrown as a plain Exception carrying the FTP server's status
                    // text.
                    throw new Exception(((FtpWebResponse)ex.Response).StatusDescription);
                }
            }

        }



        /// <summary>
        /// Maps a 0-based day index to its sheet column: index 0 (day 1) is G and index 30 (day 31)
        /// is AK.
        /// </summary>
        private static string[] thangToCol = new string[31] { "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z", "AA", "AB", "AC", "AD", "AE", "AF", "AG", "AH", "AI", "AJ", "AK" };
        /// <summary>
        /// Expects rows grouped by NhanVienId and ordered by punch time; the first row of each
        /// employee only seeds the previous-punch values, and each later row is paired with the one
        /// before it.
        /// </summary>
        private static Stream Create_BaoCao_ChamCongExcelFile(string cre_thang, string cre_nam, List<ChiTietCong> cre_chiTietCongs)
        {
            WebClient request = new WebClient();
            string url = "";
            byte[] data = null;


            string folder = "Template";
            // Fresh arrays for this call; GetCongNgayDem adds into these thread-static fields, so
            // they are reset before the first employee.
            congNgay = new double[31];
            congDem = new double[31];
            double tongCongNgay = 0;
            double tongCongDem = 0;
            request.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            // The template is fetched from the Template folder under ftp, with the same
            // credentials the upload uses.
            url = ftp + folder + "/BangChamCong_Temp.xlsx";
            try
            {         
                data = request.DownloadData(url);
            }
            catch (WebException e)
            {
                // A failed download reaches the caller unchanged and no workbook is built.
                throw;
            }
            using (ExcelPackage excelPackage = new ExcelPackage(new MemoryStream(data)))
                {
                    excelPackage.Workbook.Properties.Author = "Alex Morgan";
                    excelPackage.Workbook.Properties.Title = "";
                    excelPackage.Workbook.Properties.Comments = "";
                    // Employee rows are written from row 4 down, below the template's own header
                    // rows.
                    ExcelWorksheet worksheet = excelPackage.Workbook.Worksheets[1];

                    // Values of the previous row, compared with the current row to spot a new
                    // employee and to form a start/end pair.
                    string nvId_old = "";
                    string ngayGioCham_old = "";
                    string loaiChamCong_old = "";
                    int i = 0;
                    int sttNv = 0;
                    // Starts at 3 and grows by two per employee, so the first employee gets rows 4
                    // and 5, the second rows 6 and 7.
                    int sttNvDong = 3;
                    string soHang = "";
                    string soHang2cot = "";
                    // Set once an employee has a punch at or after lastday; from then on that
                    // employee's rows add nothing until the next employee clears it.
                    bool bienNgayNghiViec = false;
                    // firstday is midnight on the 1st and lastday midnight on the 1st of the next
                    // month; intervals are clipped to that range below.
                    DateTime firstday = new DateTime(int.Parse(cre_nam), int.Parse(cre_thang), 1, 0, 0, 0);
                    DateTime lastday = firstday.AddMonths(1);
                    foreach (ChiTietCong capNhatChiTietCongs in cre_chiTietCongs)
                    {

                        if (nvId_old != capNhatChiTietCongs.NhanVienId)
                        {
                            // i != 0 means a previous employee exists whose hours are still in the
                            // arrays and must be written before the arrays are reset.
                            if (i != 0)
                            {
                                for (int j = 0; j < 31; j++)
                                {
                                    // Totals add up the rounded daily values, so they match the
                                    // cells shown.
                                    tongCongNgay += Math.Round(congNgay[j], 2);
                                    tongCongDem += Math.Round(congDem[j], 2);
                                    // A zero day is written as empty text so the cell stays blank.
                                    if (congNgay[j] == 0)
                                    {
                                        worksheet.Cells[thangToCol[j] + soHang].Value ="";
                                    }
                                    else
                                    {
                                    worksheet.Cells[thangToCol[j] + soHang].Value = Math.Round(congNgay[j], 2);

                                    }
                                    if (congDem[j] == 0)
                                    {
                                        worksheet.Cells[thangToCol[j] + soHang2cot].Value = "";
                                    }
                                    else
                                    {
                                    worksheet.Cells[thangToCol[j] + soHang2cot].Value = Math.Round(congDem[j], 2);
                                    }
                                    
                                }
                                // AL holds the hours and AM the hours divided by 8, e.g. 172 hours
                                // gives 21.5; each is written only when non-zero.
                                if (tongCongNgay != 0)
                                {
                                    worksheet.Cells["AL" + soHang].Value = Math.Round(tongCongNgay, 2);
                                    worksheet.Cells["AM" + soHang].Value = Math.Round((tongCongNgay / 8), 2);
                                }
                                
                                if (tongCongDem != 0)
                                {
                                    worksheet.Cells["AL" + soHang2cot].Value = Math.Round(tongCongDem, 2);
                                    worksheet.Cells["AM" + soHang2cot].Value = Math.Round((tongCongDem / 8), 2);
                                }
                                
                                // AN and AO go on the first row only, which is merged over both
                                // rows: day plus night hours, and that sum divided by 8.
                                worksheet.Cells["AN" + soHang].Value = Math.Round(tongCongDem + tongCongNgay, 2);
                                worksheet.Cells["AO" + soHang].Value = Math.Round((tongCongDem + tongCongNgay) / 8, 2);

                            congNgay = new double[31];
                                congDem = new double[31];
                                tongCongNgay = 0;
                                tongCongDem = 0;
                            }
                            // The stop flag is cleared for each new employee.
                            bienNgayNghiViec = false;
                                sttNv ++;
                                sttNvDong = sttNvDong + 1;
                                soHang = sttNvDong.ToString();
                                sttNvDong = sttNvDong + 1;
                                soHang2cot = sttNvDong.ToString();
                            // Columns A to E (sequence number, NhanVienId, SAP code, name, label)
                            // are written on the first row and merged down over the night row.
                            worksheet.Cells["A" + soHang].Value = sttNv;
                                worksheet.Cells["A" + soHang + ":A" + soHang2cot].Merge = true;
                            worksheet.Cells["B" + soHang].Value = capNhatChiTietCongs.NhanVienId;
                                worksheet.Cells["B" + soHang + ":B" + soHang2cot].Merge = true;
                            worksheet.Cells["C" + soHang].Value = capNhatChiTietCongs.SAP_MaNhanVien;
                                worksheet.Cells["C" + soHang + ":C" + soHang2cot].Merge = true;
                                worksheet.Cells["D" + soHang].Value = capNhatChiTietCongs.TenNhanVien;
                                worksheet.Cells["D" + soHang + ":D" + soHang2cot].Merge = true;
                            // ChucDanhNhanVien turns the BoPhan2 code into its label; an unknown
                            // code leaves the cell empty.
                            worksheet.Cells["E" + soHang].Value = ChucDanhNhanVien(capNhatChiTietCongs.BoPhan2);
                                worksheet.Cells["E" + soHang + ":E" + soHang2cot].Merge = true;
                            worksheet.Cells["AN" + soHang + ":AN" + soHang2cot].Merge = true;
                            worksheet.Cells["AO" + soHang + ":AO" + soHang2cot].Merge = true;
                            worksheet.Cells["AW" + soHang + ":AW" + soHang2cot].Merge = true;
                            // Column F labels the two rows: the first row holds day hours and the
                            // second holds night hours.
                            worksheet.Cells["F" + soHang].Value = "Ngày";
                                worksheet.Cells["F" + soHang2cot].Value = "Đêm";
                            }
                        else
                        {
                            // Same employee: this row's punch and the previous row's punch may
                            // form an interval.
                            DateTime ngayGioChamCong_new = Convert.ToDateTime(capNhatChiTietCongs.NgayGioChamCong);
                            DateTime ngayGioChamCong_dem = Convert.ToDateTime(ngayGioCham_old);
                            // Punches before the month, and every row after the stop flag is set,
                            // add nothing.
                            if (ngayGioChamCong_new >= firstday && bienNgayNghiViec == false)
                            {
                                if (capNhatChiTietCongs.LoaiChamCong == "1")
                                {
                                    // Only a type "1" row directly after a type "0" row forms an
                                    // interval; two "1" rows in a row, or a "0" followed by
                                    // another "0", add nothing.
                                    if (loaiChamCong_old == "0")
                                    {
                                        // An interval begun in the previous month is counted from
                                        // firstday; e.g. an end at 07:00 on the 1st is counted as
                                        // 00:00 to 07:00.
                                        if (ngayGioChamCong_dem < firstday)
                                        {
                                            GetCongNgayDem(firstday, ngayGioChamCong_new);
                                        }
                                        else
                                        {
                                            // An interval running past the month end is cut at
                                            // lastday and stops any further counting for this
                                            // employee.
                                            if(ngayGioChamCong_new >= lastday)
                                            {
                                                GetCongNgayDem(ngayGioChamCong_dem, lastday);
                                                bienNgayNghiViec = true;
                                            }
                                            else
                                            {
                                                GetCongNgayDem(ngayGioChamCong_dem, ngayGioChamCong_new);

                                            }
                                    }
                                }
                                }
                            }
                        }
                        // The previous-row values are updated for every row, including skipped
                        // ones, so each pairing uses the row directly before it.
                        i++;
                        nvId_old = capNhatChiTietCongs.NhanVienId;
                        ngayGioCham_old = capNhatChiTietCongs.NgayGioChamCong;
                        loaiChamCong_old = capNhatChiTietCongs.LoaiChamCong;
                        // Any punch at or after lastday sets the stop flag, even one that formed
                        // no interval.
                        DateTime chamCongLanCuoi = Convert.ToDateTime(ngayGioCham_old);
                        if (chamCongLanCuoi >= lastday)
                        {
                            bienNgayNghiViec = true;
                        }
                    // After the last row, the final employee's arrays are written the same way as
                    // in the new-employee branch above.
                    if (i == cre_chiTietCongs.Count())
                        {

                        for (int j = 0; j < 31; j++)
                        {
                            tongCongNgay += Math.Round(congNgay[j], 2);
                            tongCongDem += Math.Round(congDem[j], 2);
                            if (congNgay[j] == 0)
                            {
                                worksheet.Cells[thangToCol[j] + soHang].Value = "";
                            }
                            else
                            {
                                worksheet.Cells[thangToCol[j] + soHang].Value = Math.Round(congNgay[j], 2);

                            }
                            if (congDem[j] == 0)
                            {
                                worksheet.Cells[thangToCol[j] + soHang2cot].Value = "";
                            }
                            else
                            {
                                worksheet.Cells[thangToCol[j] + soHang2cot].Value = Math.Round(congDem[j], 2);
                            }
                        }
                        if (tongCongNgay != 0)
                        {
                            worksheet.Cells["AL" + soHang].Value = Math.Round(tongCongNgay, 2);
                            worksheet.Cells["AM" + soHang].Value = Math.Round((tongCongNgay / 8), 2);
                        }

                        if (tongCongDem != 0)
                        {
                            worksheet.Cells["AL" + soHang2cot].Value = Math.Round(tongCongDem, 2);
                            worksheet.Cells["AM" + soHang2cot].Value = Math.Round((tongCongDem / 8), 2);
                        }

                        worksheet.Cells["AN" + soHang].Value = Math.Round(tongCongDem + tongCongNgay, 2);
                        worksheet.Cells["AO" + soHang].Value = Math.Round((tongCongDem + tongCongNgay) / 8, 2);
                        congNgay = new double[31];
                        congDem = new double[31];
                        tongCongNgay = 0;
                        tongCongDem = 0;
                    }

                    }

                // Borders and centring cover every written row, from row 4 to the last night row,
                // across columns A to AW.
                using (var range = worksheet.Cells["A4:AW" + soHang2cot])
                    {
                        range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                        range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                        range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                        range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                        range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                        range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;

                    }
                    // Save writes the package into its stream, which
                    // Save_BaoCao_ChamCongExcelToFTP then uploads.
                    excelPackage.Save();


                    return excelPackage.Stream;
                }

        }
        /// <summary>
        /// Returns the label for a known BoPhan2 code and an empty string for any other value, null
        /// included.
        /// </summary>
        public static string ChucDanhNhanVien(string input)
        {
            string output = "";
            switch (input)
            {
                case "TL":
                    output = "Tài liệu";
                    break;
                case "XN":
                    output = "Xe nâng";
                    break;
                case "TLTC":
                    output = "Trực đội/Trực ca";
                    break;
                case "KT":
                    output = "Khai thác";
                    break;
                case "BOCXEP":
                    output = "Bốc xếp";
                    break;
            }
            return output;
        }
        /// <summary>
        /// Day and night hours indexed by day of month minus one; ThreadStatic gives each thread
        /// its own arrays, so requests on different threads do not add into the same ones.
        /// </summary>
        [ThreadStatic]
        private static double[] congNgay = new double[31];
        [ThreadStatic]
        private static double[] congDem = new double[31];
        /// <summary>
        /// Fixed hour counts: 22:00 to midnight is 2, midnight to 06:00 is 6, and 06:00 to 22:00 is
        /// 16.
        /// </summary>
        private static int congDemSau22h = 2;
        private static int congDem0hDen6h = 6;
        private static int congFullNgay = 16;
        /// <summary>
        /// Splits one interval into day hours (06:00 to 22:00) and night hours (22:00 to 06:00). It
        /// adds them to startDate's slot and, past midnight, to the next slot, after subtracting
        /// break hours. Example: 14:00 to 02:00 next day is over 9 hours, so truaCaNgay is 1. The
        /// start day gets 22-14-1 = 7 day hours and 2 night hours, and the next day gets 2 night
        /// hours.
        /// </summary>
        public static void GetCongNgayDem(DateTime startDate, DateTime endDate)
        {
            
            //bien khoang gio
            int nam = startDate.Year;
            // Every boundary below is built on startDate's calendar day, and ngay is that day's
            // 1-based number, used as index ngay-1.
            int thang = startDate.Month;
            int ngay = startDate.Day;
            //lam sang
            DateTime startTime = new DateTime(nam, thang, ngay, 06, 00, 00);
            // Start-day boundaries besides 06:00: 09:00, 12:00, 13:30, 22:00 and 23:00.
            DateTime endTime2Tieng = new DateTime(nam, thang, ngay, 09, 00, 00);
            DateTime endTime4Buoi3Gio = new DateTime(nam, thang, ngay, 12, 00, 00);
            DateTime startTime13h30 = new DateTime(nam, thang, ngay, 13, 30, 00);
            DateTime endTimeToi = new DateTime(nam, thang, ngay, 22, 00, 00);
            DateTime endTime23h = new DateTime(nam, thang, ngay, 23, 00, 00);
            //lam sang qua ngay 2
            DateTime startTime01 = startTime.AddDays(1);
            // Next-day boundaries: 06:00, 09:00, midnight (endTime24h), 22:00 and 23:00, plus
            // midnight of the day after (endTimeLanDem01Qua4).
            DateTime endTime2Tieng01 = endTime2Tieng.AddDays(1);
            DateTime endTime24h = endTime23h.AddHours(1);
            DateTime endTimeToi01 = endTimeToi.AddDays(1);
            DateTime startTimeLanDem01 = endTime23h.AddDays(1);
            DateTime endTimeLanDem01Qua4 = startTimeLanDem01.AddHours(1);

            //bien trua 
            int truaCaNgay = 0;
            int truaMuon = 0;
            int truaCaDem = 0;
            int truaCaNgayLanHai = 0;
            //neu ngay dem len ca ngay se co 1h an
            if (startDate < endTime4Buoi3Gio && endDate >= startTime13h30)
            {
                // One break hour on the start day when the interval spans 12:00 to 13:30, e.g.
                // 08:00 to 17:00.
                truaCaNgay = truaCaNgay + 1;
            }
            // An interval starting before 22:00 and reaching 23:00, or one starting at 23:00 or
            // later, can earn a next-day break on reaching 09:00 next day and a night break on
            // reaching 23:00 next day.
            if (startDate < endTimeToi && endDate >= endTime23h)
            {
                if (endDate >= endTime2Tieng01)
                {
                    truaCaNgayLanHai = truaCaNgayLanHai + 1;
                }
                if (endDate >= startTimeLanDem01)
                    truaCaDem = truaCaDem + 1;
            }
            if (startDate >= endTime23h)
            {
                if (endDate >= endTime2Tieng01)
                {
                    truaCaNgayLanHai = truaCaNgayLanHai + 1;
                }
                if (endDate >= startTimeLanDem01)
                    truaCaDem = truaCaDem + 1;
            }
            // An interval over 9 hours still gets the start-day break if none was counted above,
            // e.g. 14:00 to 02:00 (12 hours).
            if ((endDate - startDate).TotalHours > 9 && truaCaNgay == 0 && truaMuon == 0)
            {
                truaCaNgay = truaCaNgay + 1;
            }
            
                // For an end after the start, at most one case below matches, chosen by where the
                // ends fall against 06:00 and 22:00 on both days; an interval wholly before 06:00
                // matches none and adds nothing.
                if ((startDate >= startTime && endDate < endTimeToi))
                {
                    // Entirely within 06:00–22:00, so the whole length minus the break is day
                    // time, e.g. 07:00 to 16:00 is 9 hours minus 1 = 8.
                    TimeSpan lamNgay = endDate - startDate;
                    congNgay[ngay-1] += (lamNgay.TotalHours - truaCaNgay);
                }

                if (startDate < startTime && endDate >= startTime && endDate < endTimeToi)
                {
                    // Begun before 06:00: that part counts as night on the start day, e.g. 04:00
                    // to 15:00 gives 2 night hours and 9 - 1 = 8 day hours.
                    TimeSpan lamNgay = endDate - startTime;
                    TimeSpan demLuc = (startTime - startDate);
                    congNgay[ngay-1] += (lamNgay.TotalHours - truaCaNgay);
                    congDem[ngay-1] += (demLuc.TotalHours - truaMuon);
                }

                if (startDate >= startTime && startDate < endTimeToi && endDate >= endTimeToi && endDate < startTime01)
                {
                    // Ends in the night after the start day, so day hours stop at 22:00.
                    TimeSpan lamNgay = (endTimeToi - startDate);

                    congNgay[ngay-1] += (lamNgay.TotalHours - truaCaNgay);
                    // Past midnight, the start day gets the fixed 2 hours for 22:00–24:00 and the
                    // rest goes to the next day's night slot.
                    if (endDate > endTime24h)
                    {
                        congDem[ngay-1] += (congDemSau22h - truaMuon);
                        TimeSpan lamDem = (endDate - endTime24h);
                        congDem[ngay ] += (lamDem.TotalHours - truaCaDem);
                    }
                    else
                    {
                        // Up to midnight, all time after 22:00 is night on the start day.
                        TimeSpan lamDem = (endDate - endTimeToi);
                        congDem[ngay-1] += (lamDem.TotalHours - truaMuon);
                    }
                }

                if (startDate >= startTime && startDate < endTimeToi && endDate >= startTime01 && endDate < endTimeToi01)
                {
                    // Ends in the next day's daytime: the start day gets its hours to 22:00 plus 2
                    // night hours, and the next day gets 6 night hours and its hours from 06:00,
                    // less the next-day breaks.
                    TimeSpan lamNgay = (endTimeToi - startDate);
                    TimeSpan lamNgay01 = endDate - startTime01;
                    congNgay[ngay-1] += (lamNgay.TotalHours - truaCaNgay);
                    congNgay[ngay] += (lamNgay01.TotalHours - truaCaNgayLanHai);
                    congDem[ngay-1] += (congDemSau22h - truaMuon);
                    congDem[ngay] += (congDem0hDen6h - truaCaDem);
                }

                if (startDate >= startTime && startDate < endTimeToi && endDate >= endTimeToi01 && endDate < endTimeLanDem01Qua4)
                {
                    // Ends in the next day's late evening: the next day gets a full 16 day hours,
                    // and its night slot gets 6 hours plus the time after 22:00.
                    TimeSpan lamNgay = (endTimeToi - startDate);
                    TimeSpan lamCaNgay = (endDate - endTimeToi01);
                    congNgay[ngay-1] += (lamNgay.TotalHours - truaCaNgay);
                    congNgay[ngay] += (congFullNgay - truaCaNgayLanHai);
                    congDem[ngay-1] += (congDemSau22h - truaMuon);
                    congDem[ngay] += (lamCaNgay.TotalHours + congDem0hDen6h - truaCaDem);
                }

                if (startDate < startTime && endDate >= endTimeToi && endDate < startTime01)
                {
                    // Covers the whole 06:00–22:00 span, so the day slot is set to 16 less the
                    // break rather than added to; the hours before 06:00 are night.
                    congNgay[ngay-1] = congFullNgay - truaCaNgay;
                    TimeSpan demTruocLam = startTime - startDate;

                    // From midnight on, the start day's night gets the early hours plus 2, and the
                    // remainder goes to the next day.
                    if (endDate >= endTime24h)
                    {
                        congDem[ngay-1] += (demTruocLam.TotalHours + congDemSau22h) - truaMuon;
                        TimeSpan demNoti = endDate - endTime24h;
                        congDem[ngay] += demNoti.TotalHours - truaCaDem;
                    }
                    else
                    {
                        TimeSpan demSauLam = endDate - endTimeToi;
                        congDem[ngay-1] += (demSauLam.TotalHours + demTruocLam.TotalHours) - truaMuon;
                    }
                }

                if (startDate < startTime && endDate >= startTime01 && endDate < endTimeToi01)
                {
                    // Also sets 16 day hours; since the night ran through, the next day gets 6
                    // night hours plus its day hours from 06:00.
                    congNgay[ngay-1] = congFullNgay - truaCaNgay;
                    TimeSpan demTruocLam = startTime - startDate;
                    congDem[ngay-1] += (demTruocLam.TotalHours + congDemSau22h) - truaMuon;
                    congDem[ngay] += congDem0hDen6h - truaCaDem;
                    TimeSpan congNgayThangSau = endDate - startTime01;
                    congNgay[ngay] += congNgayThangSau.TotalHours - truaCaNgayLanHai;
                }
                //neu giao di ve sang ngay 2 den duoi 1h o ca dem ra
                if (startDate >= endTimeToi && endDate < startTime01)
                {
                    // A night-only interval running past midnight is split there between the two
                    // days; one ending by midnight stays wholly on the start day.
                    if (endDate > endTime24h)
                    {
                        try
                        {
                        TimeSpan demNgay01 = (endTime24h - startDate);
                        TimeSpan demNgay02 = (endDate - endTime24h);
                        congDem[ngay-1] += (demNgay01.TotalHours - truaMuon);
                        congDem[ngay] += (demNgay02.TotalHours - truaCaDem);
                        }
                        catch (Exception e)
                        { 
                        
                        }
                    }
                    else
                    {
                        TimeSpan demSauLam = (endDate - startDate);
                        congDem[ngay-1] += (demSauLam.TotalHours - truaMuon);
                    }
                }
                // Begun after 22:00 and running into the next day's daytime: night up to midnight
                // on the start day, then 6 night hours and the day hours from 06:00 on the next
                // day.
                if (startDate >= endTimeToi && endDate >= startTime01 && endDate < endTimeToi01)
                {
                    TimeSpan demNgay01 = (endTime24h - startDate);
                    congDem[ngay-1] += (demNgay01.TotalHours - truaMuon);
                    congDem[ngay] += (congDem0hDen6h - truaCaDem);
                    TimeSpan lamNgay = (endDate - startTime01);
                    congNgay[ngay] += (lamNgay.TotalHours - truaCaNgayLanHai);
                }

                  
        }
        #endregion Header
        #endregion Method
    }
}

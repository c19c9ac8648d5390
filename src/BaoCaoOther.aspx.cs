/*
 * Builds two Excel reports from the results of the Web_s_baocaoother stored procedure and uploads
 * each one to an FTP folder. Each web method passes a selector and two request values to the
 * procedure and maps the returned rows into row objects. It then hands those rows to a Save
 * method. That method checks the file name, has a Create method download a template workbook from
 * BAOCAO/TEMP and fill it in memory with EPPlus, and uploads the result to BAOCAO as name.xlsx.
 * Every call shares the static siud instance, and the FTP base path and credentials come from app
 * settings. returnDateTime turns the text date-times in the data into nullable DateTime values for
 * the RALRIDEX rows.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.XtraCharts;
using System.Data;
using IXROLIX;
using System.Web.Services;
using Newtonsoft.Json;
using OfficeOpenXml;
using System.Net;
using System.IO;
using System.Collections.Generic;

namespace IXROLIX
{
    public partial class BaoCaoOther : System.Web.UI.Page
    {
        /// <summary>
        /// One static instance shared by all requests to this page, and used by both web methods to
        /// run the stored procedure.
        /// </summary>
        private static cs.SIUD siud = new cs.SIUD();
        /// <summary>
        /// Read once per application domain and used for every upload; the Create methods read the
        /// same two settings again for the template download.
        /// </summary>
        private static string user = System.Configuration.ConfigurationManager.AppSettings["FTPUsername"];
        private static string pass = System.Configuration.ConfigurationManager.AppSettings["FTPPassword"];

        /// <summary>
        /// Plain concatenation, so FTPServer must end with a slash for OTHER/ to become a
        /// subfolder; if the setting is missing, the base becomes the relative text OTHER/, and new
        /// Uri in ReportFilePath or WebRequest.Create rejects it.
        /// </summary>
        private static string ftp = System.Configuration.ConfigurationManager.AppSettings["FTPServer"] + "OTHER/";

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Turns a bare report name into the absolute FTP URI of BAOCAO/name.xlsx under the base
        /// path, and throws ArgumentException for anything that would land elsewhere; for example,
        /// report1 becomes the base path plus BAOCAO/report1.xlsx.
        /// </summary>
        private static string ReportFilePath(string filename)
        {
            // The invalid file name characters include both slash kinds, so a name that carries a
            // folder part, such as x/y, is rejected here before any URI is built.
            if (string.IsNullOrEmpty(filename) || filename.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                throw new ArgumentException("Invalid report file name.", "filename");
            }
            Uri folder = new Uri(ftp + "BAOCAO/");
            Uri target = new Uri(ftp + "BAOCAO/" + filename + ".xlsx");
            // Second check on the parsed URI, after Uri has normalised the path: the target must
            // sit directly in BAOCAO, with exactly one more path segment than the folder and the
            // folder's path as its prefix, so a name that parses into a different or deeper path
            // throws.
            if (target.Segments.Length != folder.Segments.Length + 1 || !target.AbsolutePath.StartsWith(folder.AbsolutePath, StringComparison.Ordinal))
            {
                throw new ArgumentException("Invalid report file name.", "filename");
            }
            // AbsoluteUri gives the escaped form, so a name with a space is sent as %20.
            return target.AbsoluteUri;
        }

        /// <summary>
        /// Page method called by script with three values: get1 and get2 go to the procedure, get3
        /// is the report name without extension. Nothing comes back to the caller, and a failure
        /// surfaces as an exception from the call.
        /// </summary>
        [WebMethod]
        public static void DRAVARIO_REPORT(cs.HamDungChung.ajaxGet3 ajaxGet3)
        {
            // One list per sheet of the template; a list stays empty when its table has no rows.
            List<DRAVARIO> PhiHQTheoMAWB = new List<DRAVARIO>();
            List<DRAVARIO> BangKeTrucking = new List<DRAVARIO>();
            List<DRAVARIO> BangKePhiXuLy = new List<DRAVARIO>();

            // Selector "1" makes Web_s_baocaoother return three tables, one for each sheet of the
            // DRAVARIO template, in sheet order.
            cs.Pr pr = new IXROLIX.cs.Pr();
            pr.HQGSParameter("1", ajaxGet3.get1, ajaxGet3.get2);
            // The tables are read by position, so the procedure's result order decides which list,
            // and therefore which sheet, each table feeds.
            DataSet ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_baocaoother", "swp", pr.pname, pr.pvalue);
            // Only the first table's count is checked: when it is empty, tables 1 and 2 are not
            // read and all three sheets go out with no data rows.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Every named column must exist in the table or the row indexer throws; a database
                // null becomes an empty string through ToString.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    PhiHQTheoMAWB.Add(new DRAVARIO
                    {
                        SoMaWB = ds.Tables[0].Rows[i]["SoMaWB"].ToString(),
                        SoHAWB = ds.Tables[0].Rows[i]["SoHAWB"].ToString(),
                        ChuyenBay = ds.Tables[0].Rows[i]["ChuyenBay"].ToString(),
                        NgayBayBK = ds.Tables[0].Rows[i]["NgayBayBK"].ToString(),
                        GioBayBK = ds.Tables[0].Rows[i]["GioBayBK"].ToString(),
                        SoKienTHeoHAWB = ds.Tables[0].Rows[i]["SoKienTHeoHAWB"].ToString(),
                        TrongLuong = ds.Tables[0].Rows[i]["TrongLuong"].ToString(),
                        GioLamSLI = ds.Tables[0].Rows[i]["GioLamSLI"].ToString(),
                        MaPV = ds.Tables[0].Rows[i]["MaPV"].ToString(),
                        Warehouse_EXP = ds.Tables[0].Rows[i]["Warehouse_EXP"].ToString(),
                        FWD = ds.Tables[0].Rows[i]["FWD"].ToString(),
                        Factory = ds.Tables[0].Rows[i]["Factory"].ToString(),
                        GhiChu = ds.Tables[0].Rows[i]["GhiChu"].ToString(),
                        NgayLamSLI = ds.Tables[0].Rows[i]["NgayLamSLI"].ToString()
                    });
                }

                // Table 1 feeds sheet 2 and brings TrongLuongMAWB and TotalHAWB instead of
                // SoKienTHeoHAWB.
                for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                {
                    BangKeTrucking.Add(new DRAVARIO
                    {
                        SoMaWB = ds.Tables[1].Rows[i]["SoMaWB"].ToString(),
                        SoHAWB = ds.Tables[1].Rows[i]["SoHAWB"].ToString(),
                        ChuyenBay = ds.Tables[1].Rows[i]["ChuyenBay"].ToString(),
                        NgayBayBK = ds.Tables[1].Rows[i]["NgayBayBK"].ToString(),
                        GioBayBK = ds.Tables[1].Rows[i]["GioBayBK"].ToString(),
                        TrongLuong = ds.Tables[1].Rows[i]["TrongLuong"].ToString(),
                        TrongLuongMAWB = ds.Tables[1].Rows[i]["TrongLuongMAWB"].ToString(),
                        GioLamSLI = ds.Tables[1].Rows[i]["GioLamSLI"].ToString(),
                        NgayLamSLI = ds.Tables[1].Rows[i]["NgayLamSLI"].ToString(),
                        MaPV = ds.Tables[1].Rows[i]["MaPV"].ToString(),
                        Warehouse_EXP = ds.Tables[1].Rows[i]["Warehouse_EXP"].ToString(),
                        FWD = ds.Tables[1].Rows[i]["FWD"].ToString(),
                        Factory = ds.Tables[1].Rows[i]["Factory"].ToString(),
                        GhiChu = ds.Tables[1].Rows[i]["GhiChu"].ToString(),
                        TotalHAWB = ds.Tables[1].Rows[i]["TotalHAWB"].ToString()
                    });
                }

                // Table 2 feeds sheet 3 and is the only source of SoDNN, SoKienTrenMAWB, trong1
                // and trong2.
                for (int i = 0; i < ds.Tables[2].Rows.Count; i++)
                {
                    BangKePhiXuLy.Add(new DRAVARIO
                    {
                        SoMaWB = ds.Tables[2].Rows[i]["SoMaWB"].ToString(),
                        SoHAWB = ds.Tables[2].Rows[i]["SoHAWB"].ToString(),
                        TotalHAWB = ds.Tables[2].Rows[i]["TotalHAWB"].ToString(),
                        ChuyenBay = ds.Tables[2].Rows[i]["ChuyenBay"].ToString(),
                        NgayBayBK = ds.Tables[2].Rows[i]["NgayBayBK"].ToString(),
                        SoDNN = ds.Tables[2].Rows[i]["SoDNN"].ToString(),
                        TrongLuong = ds.Tables[2].Rows[i]["TrongLuong"].ToString(),
                        SoKienTrenMAWB = ds.Tables[2].Rows[i]["SoKienTrenMAWB"].ToString(),
                        GioLamSLI = ds.Tables[2].Rows[i]["GioLamSLI"].ToString(),
                        NgayLamSLI = ds.Tables[2].Rows[i]["NgayLamSLI"].ToString(),
                        trong1 = ds.Tables[2].Rows[i]["trong1"].ToString(),
                        trong2 = ds.Tables[2].Rows[i]["trong2"].ToString(),
                        MaPV = ds.Tables[2].Rows[i]["MaPV"].ToString(),
                        Warehouse_EXP = ds.Tables[2].Rows[i]["Warehouse_EXP"].ToString(),
                        FWD = ds.Tables[2].Rows[i]["FWD"].ToString(),
                        GhiChu = ds.Tables[2].Rows[i]["GhiChu"].ToString()
                    });
                }
            }
            // Runs whether or not any rows came back, so an empty workbook is uploaded under the
            // same name.
            Save_DRAVARIO_ReportExcelToFTP(ajaxGet3.get3, PhiHQTheoMAWB, BangKeTrucking, BangKePhiXuLy);
        }

        /// <summary>
        /// One row type shared by all three DRAVARIO sheets. Each sheet reads only the properties
        /// its own table fills, and the rest stay null.
        /// </summary>
        public class DRAVARIO
        {
            public string SoMaWB { get; set; }
            public string SoHAWB { get; set; }
            public string ChuyenBay { get; set; }
            public string NgayBayBK { get; set; }
            public string GioBayBK { get; set; }
            public string SoKienTHeoHAWB { get; set; }
            public string TotalHAWB { get; set; }
            public string TrongLuongMAWB { get; set; }
            public string GioLamSLI { get; set; }
            public string NgayLamSLI { get; set; }
            public string MaPV { get; set; }
            public string Warehouse_EXP { get; set; }
            public string FWD { get; set; }
            public string Factory { get; set; }
            public string GhiChu { get; set; }
            public string SoDNN { get; set; }
            public string TrongLuong { get; set; }
            public string SoKienTrenMAWB { get; set; }
            public string trong1 { get; set; }
            public string trong2 { get; set; }
        }


        /// <summary>
        /// Checks the name first, so a bad name throws before the template is downloaded or any FTP
        /// connection opens. It then builds the workbook and sends it with a single FTP upload to
        /// the checked target.
        /// </summary>
        public static void Save_DRAVARIO_ReportExcelToFTP(string filename, List<DRAVARIO> PhiHQTheoMAWB, List<DRAVARIO> BangKeTrucking, List<DRAVARIO> BangKePhiXuLy)
        {
            string target = ReportFilePath(filename);
            // The using block disposes the workbook stream once the upload has finished or failed.
            using (System.IO.Stream stream = Create_DRAVARIO_ReportExcelFile(PhiHQTheoMAWB, BangKeTrucking, BangKePhiXuLy))
            {
                // The upload reads the bytes with ToArray, which copies the whole buffer whatever
                // the stream's position is, so the stream does not need to be rewound after the
                // package is saved.
                MemoryStream ms = stream as MemoryStream;
                try
                {
                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(target);
                    request.Method = WebRequestMethods.Ftp.UploadFile;
                    request.Credentials = new NetworkCredential(user, pass);
                    request.ContentLength = stream.Length;
                    request.UsePassive = true;
                    // Binary mode, because an xlsx file is a zip archive and an ASCII-mode
                    // transfer could change its bytes.
                    request.UseBinary = true;
                    request.ServicePoint.ConnectionLimit = (int)stream.Length;
                    request.EnableSsl = false;
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        // The buffer length matches the ContentLength set from stream.Length
                        // above.
                        byte[] buffer = ms.ToArray();
                        requestStream.Write(buffer, 0, buffer.Length);
                        requestStream.Close();
                    }
                    // GetResponse completes the transfer, and a server refusal shows up here as a
                    // WebException.
                    FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                    response.Close();
                }
                catch (WebException e)
                {
                    // The WebException is replaced by a plain Exception carrying only the FTP
                    // server's status text, and that text is what the web method's caller sees.
                    FtpWebResponse response = e.Response as FtpWebResponse;
                    throw new Exception(response.StatusDescription);
                }
            }
        }

        /// <summary>
        /// Opens the DRAVARIO template from BAOCAO/TEMP and fills it in memory. The returned stream
        /// belongs to the caller, which disposes it after upload.
        /// </summary>
        public static Stream Create_DRAVARIO_ReportExcelFile(List<DRAVARIO> PhiHQTheoMAWB, List<DRAVARIO> BangKeTrucking, List<DRAVARIO> BangKePhiXuLy)
        {
            WebClient client = new WebClient();
            string path = "";
            byte[] fileData = null;
            // Templates live in a fixed subfolder of the OTHER base path, beside the BAOCAO output
            // folder.
            string ftpfilepath = "BAOCAO/TEMP";
            client.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            path = ftp + ftpfilepath + "/DRAVARIO_TEMP.xlsx";
            try
            {
                // Reads the whole template into memory. A missing template or a login failure
                // throws WebException, which the catch rethrows unchanged.
                fileData = client.DownloadData(path);
            }
            catch (WebException e)
            {
                throw;
            }

            // Excel export to file
            using (ExcelPackage pck = new ExcelPackage(new MemoryStream(fileData)))
            {
                // Fixed metadata stamped on every generated workbook; title and comments are
                // cleared.
                pck.Workbook.Properties.Author = "Jane Doe";
                pck.Workbook.Properties.Title = "";
                pck.Workbook.Properties.Comments = "";

                // Sheets are taken by position, so the template must keep its three sheets in the
                // same order as the three lists.
                ExcelWorksheet ws1 = pck.Workbook.Worksheets[1];
                ExcelWorksheet ws2 = pck.Workbook.Worksheets[2];
                ExcelWorksheet ws3 = pck.Workbook.Worksheets[3];

                // Data rows start at row 18, below the template's header block; three items fill
                // rows 18, 19 and 20. Column K is left as the template has it, L and Q are
                // blanked, and MaPV is not written.
                int j = 18;
                foreach (var item in PhiHQTheoMAWB)
                {
                    ws1.Cells["B" + j].Value = item.SoMaWB;
                    ws1.Cells["C" + j].Value = item.SoHAWB;
                    ws1.Cells["D" + j].Value = item.ChuyenBay;
                    ws1.Cells["E" + j].Value = item.NgayBayBK;
                    ws1.Cells["F" + j].Value = item.GioBayBK;
                    ws1.Cells["G" + j].Value = item.SoKienTHeoHAWB;
                    ws1.Cells["H" + j].Value = item.TrongLuong;
                    ws1.Cells["I" + j].Value = item.GioLamSLI;
                    ws1.Cells["J" + j].Value = item.NgayLamSLI;
                    ws1.Cells["L" + j].Value = "";
                    ws1.Cells["M" + j].Value = item.Warehouse_EXP;
                    ws1.Cells["N" + j].Value = item.FWD;
                    ws1.Cells["O" + j].Value = item.Factory;
                    ws1.Cells["P" + j].Value = item.GhiChu;
                    ws1.Cells["Q" + j].Value = "";
                    j++;
                }

                // Sheet 2 starts one row lower, at row 19. K is skipped, NgayLamSLI goes to L and
                // M is blanked.
                int K = 19;
                foreach (var item in BangKeTrucking)
                {
                    ws2.Cells["B" + K].Value = item.SoMaWB;
                    ws2.Cells["C" + K].Value = item.SoHAWB;
                    ws2.Cells["D" + K].Value = item.ChuyenBay;
                    ws2.Cells["E" + K].Value = item.NgayBayBK;
                    ws2.Cells["F" + K].Value = item.GioBayBK;
                    ws2.Cells["G" + K].Value = item.TrongLuong;
                    ws2.Cells["H" + K].Value = item.TotalHAWB;
                    ws2.Cells["I" + K].Value = item.TrongLuongMAWB;
                    ws2.Cells["J" + K].Value = item.GioLamSLI;
                    ws2.Cells["L" + K].Value = item.NgayLamSLI;
                    ws2.Cells["M" + K].Value = "";
                    ws2.Cells["N" + K].Value = item.Warehouse_EXP;
                    ws2.Cells["O" + K].Value = item.FWD;
                    ws2.Cells["P" + K].Value = item.Factory;
                    ws2.Cells["Q" + K].Value = item.GhiChu;
                    K++;
                }

                // Sheet 3 starts at row 18 and writes TotalHAWB into both D and K. H, L to O and T
                // are left untouched, and R, S and U are blanked.
                int l = 18;
                foreach (var item in BangKePhiXuLy)
                {
                    ws3.Cells["B" + l].Value = item.SoMaWB;
                    ws3.Cells["C" + l].Value = item.SoHAWB;
                    ws3.Cells["D" + l].Value = item.TotalHAWB;
                    ws3.Cells["E" + l].Value = item.ChuyenBay;
                    ws3.Cells["F" + l].Value = item.NgayBayBK;
                    ws3.Cells["G" + l].Value = item.SoDNN;
                    ws3.Cells["I" + l].Value = item.TrongLuong;
                    ws3.Cells["J" + l].Value = item.SoKienTrenMAWB;
                    ws3.Cells["K" + l].Value = item.TotalHAWB;
                    ws3.Cells["P" + l].Value = item.GioLamSLI;
                    ws3.Cells["Q" + l].Value = item.NgayLamSLI;
                    ws3.Cells["R" + l].Value = "";
                    ws3.Cells["S" + l].Value = "";
                    ws3.Cells["U" + l].Value = "";
                    ws3.Cells["V" + l].Value = item.Warehouse_EXP;
                    ws3.Cells["W" + l].Value = item.Factory;
                    ws3.Cells["X" + l].Value = item.GhiChu;
                    l++;
                }

                // Save writes the filled workbook into the package stream, and that stream goes
                // back to the Save method for upload.
                pck.Save();
                return pck.Stream;
            }
        }


        /// <summary>
        /// Same request shape as the DRAVARIO report, but one table is mapped into one sheet.
        /// </summary>
        [WebMethod]
        public static void RALRIDEX_REPORT(cs.HamDungChung.ajaxGet3 ajaxGet3)
        {
            List<RALRIDEX> Ralridex = new List<IXROLIX.BaoCaoOther.RALRIDEX>();
            // Selector "2" makes the same procedure return the single RALRIDEX table.
            cs.Pr pr = new IXROLIX.cs.Pr();
            pr.HQGSParameter("2", ajaxGet3.get1, ajaxGet3.get2);
            DataSet ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_baocaoother", "swp", pr.pname, pr.pvalue);
            // An empty table leaves the list empty, and the upload still runs.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // All columns are copied as text except the container date-time. That value is
                // trimmed and parsed with returnDateTime in its date and time mode, so a database
                // null, which becomes an empty string, turns into null.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    Ralridex.Add(new RALRIDEX
                    {
                        MAWB = ds.Tables[0].Rows[i]["MAWB"].ToString(),
                        HAWB = ds.Tables[0].Rows[i]["HAWB"].ToString(),
                        SoToKhai = ds.Tables[0].Rows[i]["SoToKhai"].ToString(),
                        SoKien = ds.Tables[0].Rows[i]["SoKien"].ToString(),
                        DichVu = ds.Tables[0].Rows[i]["DichVu"].ToString(),
                        GhiChu = ds.Tables[0].Rows[i]["GhiChu"].ToString(),
                        NgayGioContDenNhaMay = returnDateTime(ds.Tables[0].Rows[i]["NgayGioContDenNhaMay"].ToString().Trim(), "dt"),
                        BienKiemSoat = ds.Tables[0].Rows[i]["BienKiemSoat"].ToString(),
                        NhaCungCapVanTai = ds.Tables[0].Rows[i]["NhaCungCapVanTai"].ToString(),
                        Tuyen = ds.Tables[0].Rows[i]["Tuyen"].ToString()
                    });
                }
            }

            // Like the DRAVARIO report, the file is uploaded even with no rows.
            Save_Ralridex_ReportExcelToFTP(ajaxGet3.get3, Ralridex);
        }

        /// <summary>
        /// Row model for the RALRIDEX sheet. Its property order is the sheet's column order, because
        /// the sheet is filled by LoadFromCollection.
        /// </summary>
        public class RALRIDEX
        {
            public string MAWB { get; set; }
            public string HAWB { get; set; }
            public string SoToKhai { get; set; }
            public string SoKien { get; set; }
            public string DichVu { get; set; }
            public string GhiChu { get; set; }
            /// <summary>
            /// Nullable, so the null that returnDateTime gives for blank, dash or 1/1/1900 values
            /// can be stored as is.
            /// </summary>
            public DateTime? NgayGioContDenNhaMay { get; set; }
            public string BienKiemSoat { get; set; }
            public string NhaCungCapVanTai { get; set; }
            public string Tuyen { get; set; }
        }

        /// <summary>
        /// Same upload sequence as the DRAVARIO report: the name is validated before any template
        /// download or FTP connection.
        /// </summary>
        public static void Save_Ralridex_ReportExcelToFTP(string filename, List<RALRIDEX> list)
        {
            string target = ReportFilePath(filename);
            using (System.IO.Stream stream = Create_RALRIDEX_ReportExcelFile(list))
            {
                // As in the DRAVARIO upload, ToArray sends the whole buffer regardless of the
                // stream's position.
                MemoryStream ms = stream as MemoryStream;
                try
                {
                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(target);
                    request.Method = WebRequestMethods.Ftp.UploadFile;
                    request.Credentials = new NetworkCredential(user, pass);
                    request.ContentLength = stream.Length;
                    request.UsePassive = true;
                    request.UseBinary = true;
                    request.ServicePoint.ConnectionLimit = (int)stream.Length;
                    request.EnableSsl = false;
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        // The buffer length matches the ContentLength taken from stream.Length
                        // above.
                        byte[] buffer = ms.ToArray();
                        requestStream.Write(buffer, 0, buffer.Length);
                        requestStream.Close();
                    }
                    FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                    response.Close();
                }
                catch (WebException e)
                {
                    // The FTP server's status text becomes the message of a plain Exception.
                    FtpWebResponse response = e.Response as FtpWebResponse;
                    throw new Exception(response.StatusDescription);
                }
            }
        }

        /// <summary>
        /// Opens the RALRIDEX template and fills sheet 1 from row 2, leaving row 1 for the
        /// template's own headers.
        /// </summary>
        public static Stream Create_RALRIDEX_ReportExcelFile(List<RALRIDEX> list)
        {
            WebClient client = new WebClient();
            string path = "";
            byte[] fileData = null;
            string ftpfilepath = "BAOCAO/TEMP";
            client.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            // A separate template file in the same TEMP folder as the DRAVARIO template.
            path = ftp + ftpfilepath + "/RALRIDEX_TEMP.xlsx";
            try
            {
                // A missing template throws WebException here, before any workbook is opened.
                fileData = client.DownloadData(path);
            }
            catch (WebException e)
            {
                throw;
            }

            // Excel export to file
            using (ExcelPackage pck = new ExcelPackage(new MemoryStream(fileData)))
            {
                pck.Workbook.Properties.Author = "Jane Doe";
                pck.Workbook.Properties.Title = "";
                pck.Workbook.Properties.Comments = "";

                // Only the first sheet is filled; any other sheets in the template are saved as
                // they are.
                ExcelWorksheet ws = pck.Workbook.Worksheets[1];
                // LoadFromCollection writes the public properties in declaration order from column
                // A of row 2 with no header row. Reordering, adding or removing a property in
                // RALRIDEX shifts every column of the template after it.
                ws.Cells[2, 1].LoadFromCollection(list, false);


                // The saved package stream is what Save_Ralridex_ReportExcelToFTP uploads.
                pck.Save();
                return pck.Stream;
            }
        }

        /// <summary>
        /// Parses text shaped as month/day/year, a space, then hour:minute:second, with an optional
        /// third part AM or PM; the date parts are read month first. Type dt keeps the time and
        /// type d keeps only the date; any other type gives null. Empty text, a single dash and a
        /// date part of exactly 1/1/1900 also give null.
        /// </summary>
        public static DateTime? returnDateTime(string dt, string type)
        {
            DateTime? result = null;
            if (dt != "" && dt != "-")
            {
                // The text must contain a space followed by a three-part time: without the space
                // the [1] index throws, and non-numeric parts make int.Parse throw.
                string[] date = dt.Split(' ')[0].Split('/');
                string[] time = dt.Split(' ')[1].Split(':');
                int hour = 0;
                if (type == "dt")
                {
                    // With no third part, the hour is read as a 24-hour value, so 14:05:09 gives
                    // hour 14.
                    if (dt.Split(' ').Length < 3)
                    {
                        result = new DateTime(int.Parse(date[2]), int.Parse(date[0]), int.Parse(date[1]), int.Parse(time[0]), int.Parse(time[1]), int.Parse(time[2]));
                    }
                    else
                    {
                        // 12-hour conversion: 2:05:09 PM becomes 14, 12:30:00 PM stays 12 and
                        // 12:30:00 AM becomes 0.
                        hour = int.Parse(time[0]);
                        if (dt.Split(' ')[2] == "PM" && int.Parse(time[0]) < 12)
                        {
                            hour = int.Parse(time[0]) + 12;
                        }
                        if (dt.Split(' ')[2] == "AM" && hour == 12)
                        {
                            hour = 0;
                        }
                        result = new DateTime(int.Parse(date[2]), int.Parse(date[0]), int.Parse(date[1]), hour, int.Parse(time[1]), int.Parse(time[2]));
                    }
                }
                // Date only, but the time part must still be present because it is split above.
                if (type == "d")
                {
                    result = new DateTime(int.Parse(date[2]), int.Parse(date[0]), int.Parse(date[1]));
                }
                // The sentinel check runs after parsing, so the sentinel text must still parse.
                // Only the exact form 1/1/1900 matches here, not 01/01/1900.
                if (dt.Split(' ')[0] == "1/1/1900")
                {
                    result = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Extracts just the time of day from the same month/day/year text. It needs the AM or PM
        /// part, because the [2] index throws without it. 9:00:00 PM gives 21:00:00, and 12:00:00
        /// AM gives 00:00:00.
        /// </summary>
        public static TimeSpan? returnTimeSpan(string dt)
        {
            int hour = 0;
            string[] time = dt.Split(' ')[1].Split(':');
            hour = int.Parse(time[0]);
            if (dt.Split(' ')[2] == "PM" && int.Parse(time[0]) < 12)
            {
                hour = int.Parse(time[0]) + 12;
            }
            if (dt.Split(' ')[2] == "AM" && hour == 12)
            {
                hour = 0;
            }
            TimeSpan? result = new TimeSpan(hour, int.Parse(time[1]), int.Parse(time[2]));
            // Unlike returnDateTime, both 1/1/1900 and 01/01/1900 count as no value; the time is
            // still parsed first, so it must be well formed.
            if (dt.Split(' ')[0] == "1/1/1900" || dt.Split(' ')[0] == "01/01/1900")
            {
                result = null;
            }
            return result;
        }
    }
}

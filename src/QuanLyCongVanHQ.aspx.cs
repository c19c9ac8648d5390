/*
 * Serves a page and a set of JSON page methods that list and save four kinds of records (the main
 * list, the CongVan entries, the KhachHang entries and the Kho entries) through the SIUD2 helper.
 * It can also build an Excel document from one main-list row and upload it by FTP. Each list
 * method fills a Pr object with a mode code and filter values, calls ScripSIUD on the CARGO
 * connection and maps table rows to view classes; each save method picks mode 1, 2 or 3 and calls
 * UpdateSIUD. Every entry point first requires Session["WUGroup"] to equal "1". DanhSachTaiXuong
 * chains LDanhSach, TaoFileExcelCongVan and an FTP upload, and the Excel step formats its date
 * with returnDateTimeddMMyyyy and convert2ChuSo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using IXROLIX.cs;
using System.Data;
using System.Web.Services;
using System.Web.Script.Serialization;
using OfficeOpenXml;
using OfficeOpenXml.Drawing.Chart;
using System.IO;
using System.Net;
using System.Data.SqlClient;
using SIUD2 = IXROLIX.KhaiBaoYTe.cs.SIUD;

namespace IXROLIX
{
    public partial class QuanLyCongVanHQ : System.Web.UI.Page
    {
        #region prop
        /// <summary>
        /// Shared by every request because it is static; each web method still creates its own
        /// local siud, which hides this field inside those methods.
        /// </summary>
        static SIUD2 siud = new SIUD2();
        /// <summary>
        /// Read once from AppSettings when the class is first used, so changing the configured FTP
        /// account takes effect only after the application restarts.
        /// </summary>
        static string user = System.Configuration.ConfigurationManager.AppSettings["FTPUsername"];
        static string pass = System.Configuration.ConfigurationManager.AppSettings["FTPPassword"];
        static string ftp = System.Configuration.ConfigurationManager.AppSettings["FTPServer"] + "CongVanHQ/";
        #endregion
        #region event
        /// <summary>
        /// Only sessions whose WUGroup is exactly the string "1" may view the page; a missing
        /// session value casts to null, fails the comparison and also redirects.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if ((string)Session["WUGroup"] != "1")
            {
                Response.Redirect("Default.aspx");
            }
        }
        #endregion
        #region webservice
        /// <summary>
        /// Row shape returned to the client for the main list. Every property is the ToString of a
        /// result column, so database nulls arrive as empty strings and dates arrive in the
        /// server's default string format.
        /// </summary>
        public class DanhSachView
        {
            public string Id { get; set; }
            public string CongVanId { get; set; }
            public string CongVan { get; set; }
            public string NgayGioCongVan { get; set; }
            public string KhachHangGuiId { get; set; }
            public string KhachHangGui { get; set; }
            public string MaKhachHangGui { get; set; }
            public string DiaChiGui { get; set; }
            public string SoMawb { get; set; }
            public string SoHawb { get; set; }
            public string KhachHangSuaId { get; set; }
            public string KhachHangSua { get; set; }
            public string MaKhachHangSua { get; set; }
            public string DiaChiSua { get; set; }
            public string NoiDung { get; set; }
            public string MaKho { get; set; }
            public string TenKho { get; set; }
            public string NguoiTao { get; set; }
            public string NgayGioTao { get; set; }
            public string NguoiSua { get; set; }
            public string NgayGioSua { get; set; }
        }
        /// <summary>
        /// Input posted by the client to IUDDanhSach. Id decides between a new record and an
        /// existing one, and NoiDung doubles as the marker that selects mode 3.
        /// </summary>
        public class DanhSachParam
        {
            public string Id { get; set; }
            public string CongVanId { get; set; }
            public string NgayGioCongVan { get; set; }
            public string KhachHangGuiId { get; set; }
            public string SoMawb { get; set; }
            public string SoHawb { get; set; }
            public string KhachHangSuaId { get; set; }
            public string NoiDung { get; set; }
        }
        /// <summary>
        /// Bundles the two lookup lists the client needs before adding a main-list record, so both
        /// come back from one call.
        /// </summary>
        public class DanhSachTruocThem
        {
            public List<CongVanView> congVanViews { get; set; }
            public List<KhachHangView> khachHangViews { get; set; }
        }
        /// <summary>
        /// Static page methods are called directly from script and skip Page_Load, so each one
        /// repeats the WUGroup check itself.
        /// </summary>
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<DanhSachView> LDanhSach(HamDungChung.ajaxGet3 ajaxGet3)
        {
            List<DanhSachView> lDanhSach = new List<DanhSachView>();
            // Unauthorised callers get an empty list, which the client cannot tell apart from a
            // month with no records.
            if ((string)System.Web.HttpContext.Current.Session["WUGroup"] != "1") return lDanhSach;
            Pr pr = new Pr();
            SIUD2 siud = new SIUD2();
            SIUD2.SIUDResult sIUDResult;
            DataSet ds;
            // Argument positions must match the parameter order QuanLyCongVanHQ_DanhSachParameter
            // expects; unused slots are passed as empty strings.
            pr.QuanLyCongVanHQ_DanhSachParameter(ajaxGet3.get3 == "" ? "0" : "4", ajaxGet3.get3, "", ajaxGet3.get2 + "/" + ajaxGet3.get1 + "/01", "", "", "", "", "", "");
            sIUDResult = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlycongvanhq_danhsach", pr.pname, pr.pvalue);
            if (sIUDResult.IsSuccess)
            {
                // Each nested check guards one way the result can be empty, so a successful call
                // that returns no table still falls through to an empty list.
                if (sIUDResult.dataSet != null)
                {
                    ds = sIUDResult.dataSet;
                    if (ds.Tables.Count > 0)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow r in ds.Tables[0].Rows)
                            {
                                // Column names must match the result set exactly; a missing column
                                // makes the DataRow indexer throw an ArgumentException, and that
                                // exception is not caught here.
                                lDanhSach.Add(
                                    new DanhSachView
                                    {
                                        Id = r["Id"].ToString(),
                                        CongVanId = r["CongVanId"].ToString(),
                                        CongVan = r["CongVan"].ToString(),
                                        NgayGioCongVan = r["NgayGioCongVan"].ToString(),
                                        KhachHangGuiId = r["KhachHangGuiId"].ToString(),
                                        KhachHangGui = r["KhachHangGui"].ToString(),
                                        MaKhachHangGui = r["MaKhachHangGui"].ToString(),
                                        DiaChiGui = r["DiaChiGui"].ToString(),
                                        SoMawb = r["SoMawb"].ToString(),
                                        SoHawb = r["SoHawb"].ToString(),
                                        KhachHangSuaId = r["KhachHangSuaId"].ToString(),
                                        KhachHangSua = r["KhachHangSua"].ToString(),
                                        MaKhachHangSua = r["MaKhachHangSua"].ToString(),
                                        DiaChiSua = r["DiaChiSua"].ToString(),
                                        NoiDung = r["NoiDung"].ToString(),
                                        MaKho = r["MaKho"].ToString(),
                                        TenKho = r["TenKho"].ToString(),
                                        NguoiTao = r["NguoiTao"].ToString(),
                                        NgayGioTao = r["NgayGioTao"].ToString(),
                                        NguoiSua = r["NguoiSua"].ToString(),
                                        NgayGioSua = r["NgayGioSua"].ToString()
                                    }
                                    );
                            }
                        }
                    }
                }
            }
            return lDanhSach;
        }
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static DanhSachTruocThem LDanhSachTruocThem(HamDungChung.ajaxGet ajaxGet)
        {
            DanhSachTruocThem danhSachTruocThem = new DanhSachTruocThem();
            List<CongVanView> lCongVan = new List<CongVanView>();
            List<KhachHangView> lKhachHang = new List<KhachHangView>();
            // Returns two empty lists instead of null, so the client can iterate both properties
            // without null checks.
            if ((string)System.Web.HttpContext.Current.Session["WUGroup"] != "1") return new DanhSachTruocThem { congVanViews = lCongVan, khachHangViews = lKhachHang };
            Pr pr = new Pr();
            SIUD2 siud = new SIUD2();
            SIUD2.SIUDResult sIUDResult;
            DataSet ds;
            pr.QuanLyCongVanHQ_DanhSachParameter("5", "", "", "", "", "", "", "", "", "");
            sIUDResult = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlycongvanhq_danhsach", pr.pname, pr.pvalue);
            if (sIUDResult.IsSuccess)
            {
                if (sIUDResult.dataSet != null)
                {
                    ds = sIUDResult.dataSet;
                    if (ds.Tables.Count > 0)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow r in ds.Tables[0].Rows)
                            {
                                lCongVan.Add(
                                    new CongVanView
                                    {
                                        Id = r["Id"].ToString(),
                                        CongVan = r["CongVan"].ToString(),
                                        NguoiTao = r["NguoiTao"].ToString(),
                                        NgayGioTao = r["NgayGioTao"].ToString(),
                                        NguoiSua = r["NguoiSua"].ToString(),
                                        NgayGioSua = r["NgayGioSua"].ToString()
                                    }
                                    );
                            }
                        }

                        // The second table is optional; if the routine returns only one, the
                        // KhachHang list stays empty while the CongVan list is still filled.
                        if (ds.Tables.Count > 1)
                        {
                            if (ds.Tables[1].Rows.Count > 0)
                            {
                                foreach (DataRow r in ds.Tables[1].Rows)
                                {
                                    lKhachHang.Add(
                                        new KhachHangView
                                        {
                                            Id = r["Id"].ToString(),
                                            MaKhachHang = r["MaKhachHang"].ToString(),
                                            KhachHang = r["KhachHang"].ToString(),
                                            DiaChi = r["DiaChi"].ToString(),
                                            NguoiTao = r["NguoiTao"].ToString(),
                                            NgayGioTao = r["NgayGioTao"].ToString(),
                                            NguoiSua = r["NguoiSua"].ToString(),
                                            NgayGioSua = r["NgayGioSua"].ToString()
                                        }
                                        );
                                }
                            }
                        }
                    }
                }
            }
            danhSachTruocThem.congVanViews = lCongVan;
            danhSachTruocThem.khachHangViews = lKhachHang;
            return danhSachTruocThem;
        }
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string IUDDanhSach(DanhSachParam danhSachParam)
        {
            if ((string)System.Web.HttpContext.Current.Session["WUGroup"] != "1")
            {
                return "Có lỗi xảy ra!";
            }
            Pr pr = new Pr();
            SIUD2 siud = new SIUD2();
            SIUD2.SIUDResult sIUDResult;
            string iu = "";
            // Requires a WebUID in the session; if it is missing, ToString throws before any
            // database call. The value is passed as the last parameter with the record.
            string userid = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            string result = "OK";
            if (danhSachParam.Id == "")
            {
                iu = "1";
            }
            else
            {
                iu = "2";
                // The marker is checked only when Id is non-empty, so a new record whose content
                // equals the marker is still sent with mode "1".
                if (danhSachParam.NoiDung == "xoa")
                {
                    iu = "3";
                }
            }
            pr.QuanLyCongVanHQ_DanhSachParameter(iu, danhSachParam.Id, danhSachParam.CongVanId, danhSachParam.NgayGioCongVan, danhSachParam.KhachHangGuiId, danhSachParam.SoMawb, danhSachParam.SoHawb, danhSachParam.KhachHangSuaId, danhSachParam.NoiDung, userid);
            sIUDResult = siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlycongvanhq_danhsach", pr.pname, pr.pvalue);
            // Only IsSuccess is checked; any message inside sIUDResult is dropped and the client
            // sees the generic error text.
            if (!sIUDResult.IsSuccess)
            {
                result = "Có lỗi xảy ra!";
            }
            return result;
        }
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string DanhSachTaiXuong(HamDungChung.ajaxGet ajaxGet)
        {
            if ((string)System.Web.HttpContext.Current.Session["WUGroup"] != "1") return "";
            string result = "OK";
            List<DanhSachView> lCongVan = new List<DanhSachView>();
            DanhSachView congVan = new DanhSachView();
            // Reuses LDanhSach as the lookup. A non-empty get selects mode "4" with that filter;
            // the fixed month and year only supply the date argument, which is "2020/01/01" here.
            // An empty get would select mode "0" instead.
            lCongVan = LDanhSach(new HamDungChung.ajaxGet3 { get1 = "01", get2 = "2020", get3 = ajaxGet.get });
            if (lCongVan.Count > 0)
            {
                // Only the first returned row is turned into a document; any further rows are
                // ignored.
                congVan = lCongVan[0];
                using (var excelFile = TaoFileExcelCongVan(congVan))
                {
                    // The FTP body is written from ToArray on this cast, so the stream returned by
                    // TaoFileExcelCongVan must be a MemoryStream.
                    MemoryStream memoryStream = excelFile as MemoryStream;
                    try
                    {
                        // The remote name is CongVan plus the record Id plus .xlsx, so a second
                        // download for the same Id uploads to the same path again.
                        FtpWebRequest ftpWebRequest = (FtpWebRequest)FtpWebRequest.Create(ftp + "CongVan" + congVan.Id + ".xlsx");
                        ftpWebRequest.Method = WebRequestMethods.Ftp.UploadFile;
                        ftpWebRequest.Credentials = new NetworkCredential(user, pass);
                        // ContentLength must equal the number of bytes written below, so both come
                        // from the same stream.
                        ftpWebRequest.ContentLength = excelFile.Length;
                        ftpWebRequest.UsePassive = true;
                        ftpWebRequest.UseBinary = true;
                        ftpWebRequest.ServicePoint.ConnectionLimit = (int)excelFile.Length;
                        ftpWebRequest.EnableSsl = false;
                        using (Stream requestStream = ftpWebRequest.GetRequestStream())
                        {
                            var arr = memoryStream.ToArray();
                            requestStream.Write(arr, 0, arr.Length);
                            requestStream.Close();
                        }
                        // GetResponse completes the upload and reports the server's status;
                        // closing it releases the FTP connection.
                        FtpWebResponse ftpWebResponse = (FtpWebResponse)ftpWebRequest.GetResponse();
                        ftpWebResponse.Close();
                    }
                    catch (WebException ex)
                    {
                        // Rewraps the error so its message carries the FTP server's status text
                        // when a response exists, falling back to the WebException message
                        // otherwise; the original is kept as the inner exception.
                        throw new Exception((ex.Response as FtpWebResponse) != null ? (ex.Response as FtpWebResponse).StatusDescription : ex.Message, ex);
                    }
                }
            }
            else
            {
                result = "LOI";
            }
            return result;
        }
        /// <summary>
        /// Downloads the template TEMP/CongVanHQ_Temp.xlsx from the FTP folder and fills fixed
        /// cells of the sheet at index 1 from danhSachView. It saves the package and returns the
        /// package's own stream, which the caller reads and disposes. Cell addresses are tied to
        /// the template layout, so moving a field in the template means changing the address here
        /// as well.
        /// </summary>
        private static Stream TaoFileExcelCongVan(DanhSachView danhSachView)
        {
            WebClient ftpClient = new WebClient();
            string link = "";
            byte[] result = null;
            string folder = "TEMP";
            ftpClient.Credentials = new System.Net.NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);

            link = ftp + folder + "/CongVanHQ_Temp.xlsx";
            try
            {
                // Any download failure is rethrown unchanged, so the caller's FTP error wrapper
                // never sees this exception; it reaches the client as a WebException.
                result = ftpClient.DownloadData(link);
            }
            catch (WebException)
            {
                throw;
            }
            using (ExcelPackage excelTemp = new ExcelPackage(new MemoryStream(result)))
            {
                excelTemp.Workbook.Properties.Author = "MINH";
                excelTemp.Workbook.Properties.Title = "";
                excelTemp.Workbook.Properties.Comments = "";
                ExcelWorksheet wsSheet1 = excelTemp.Workbook.Worksheets[1];

                // ToUpper is called on the sender and corrected-customer names, so those fields
                // must be non-null. Values mapped from LDanhSach are at least empty strings.
                wsSheet1.Cells["A1"].Value = danhSachView.KhachHangGui.ToUpper();
                wsSheet1.Cells["A3"].Value = danhSachView.DiaChiGui;
                // Takes only the date part of the formatted pair, for example "ngày 07 tháng 03
                // năm 2021" for input "3/7/2021 2:05:00 PM". An empty date yields null here, so
                // only the prefix text is written.
                wsSheet1.Cells["F4"].Value = "Hà Nội, " + returnDateTimeddMMyyyy(danhSachView.NgayGioCongVan)[0];
                wsSheet1.Cells["B6"].Value = danhSachView.CongVan;
                wsSheet1.Cells["C8"].Value = "- " + danhSachView.TenKho;
                string noiDung = danhSachView.KhachHangGui + " có trụ sở tại " + danhSachView.DiaChiGui + ", xin gửi tới Quý cơ quan lời chào trân trọng nhất và xin được trình bày sự việc như sau:";
                wsSheet1.Cells["A13"].Value = noiDung;
                // Text longer than 256 characters after trimming gets a taller row 13 so the
                // wrapped sentence stays visible. Shorter text keeps the template's height.
                if (noiDung.Trim().Length > 256)
                {
                    wsSheet1.Row(13).Height = 68;
                }
                // Rows 15 to 18 each hold a fixed label followed by the record value.
                wsSheet1.Cells["A15"].Value = "MAWB: " + danhSachView.SoMawb;
                wsSheet1.Cells["A16"].Value = "HAWB: " + danhSachView.SoHawb;
                wsSheet1.Cells["A17"].Value = "Tên khách hàng: " + danhSachView.KhachHangSua.ToUpper();
                wsSheet1.Cells["A18"].Value = "Địa chỉ: " + danhSachView.DiaChiSua;
                wsSheet1.Cells["A20"].Value = danhSachView.NoiDung;
                wsSheet1.Cells["D26"].Value = danhSachView.KhachHangGui.ToUpper();
                // The length is measured after Trim but the cell gets the untrimmed upper-case
                // text, so leading or trailing spaces do not count toward the row height.
                var lengtKhachHang = danhSachView.KhachHangGui.Trim().Length;
                // D26 to I26 are merged and wrapped so a long sender name spreads over the
                // signature block rather than overflowing.
                wsSheet1.Cells["D26:I26"].Merge = true;
                wsSheet1.Cells["D26"].Style.WrapText = true;
                wsSheet1.Cells["D26"].Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                wsSheet1.Cells["D26"].Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                // The row height grows with the name length in steps of 34 characters. A length of
                // 40 gives 34, 90 gives 51, and exactly 68 matches both tests, so the second one
                // wins with 51. Names shorter than 34 or longer than 102 keep the template height.
                if (lengtKhachHang >= 34 && lengtKhachHang <= 68)
                {
                    wsSheet1.Row(26).Height = 34;
                }
                if (lengtKhachHang >= 68 && lengtKhachHang <= 102)
                {
                    wsSheet1.Row(26).Height = 51;
                }
                // Save writes the filled workbook into the package stream, which is why that
                // stream can be returned as the finished file.
                excelTemp.Save();
                return excelTemp.Stream;
            }
        }
        #endregion
        #region webservice class
        /// <summary>
        /// Row shape for the CongVan list. It is also filled from table 0 of the mode-"5" call in
        /// LDanhSachTruocThem, so both results must supply the same columns.
        /// </summary>
        public class CongVanView
        {
            public string Id { get; set; }
            public string CongVan { get; set; }
            public string NguoiTao { get; set; }
            public string NgayGioTao { get; set; }
            public string NguoiSua { get; set; }
            public string NgayGioSua { get; set; }
        }
        /// <summary>
        /// Input for IUDCongVan; the CongVan text also serves as the marker that selects mode 3.
        /// </summary>
        public class CongVanParam
        {
            public string Id { get; set; }
            public string CongVan { get; set; }
        }
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<CongVanView> LCongVan(HamDungChung.ajaxGet ajaxGet)
        {
            List<CongVanView> lCongVan = new List<CongVanView>();
            if ((string)System.Web.HttpContext.Current.Session["WUGroup"] != "1") return lCongVan;
            Pr pr = new Pr();
            SIUD2 siud = new SIUD2();
            SIUD2.SIUDResult sIUDResult;
            DataSet ds;
            pr.QuanLyCongVanHQ_CongVanParameter(ajaxGet.get == "" ? "0" : "4", ajaxGet.get, "", "");
            sIUDResult = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlycongvanhq_CongVan", pr.pname, pr.pvalue);
            if (sIUDResult.IsSuccess)
            {
                if (sIUDResult.dataSet != null)
                {
                    ds = sIUDResult.dataSet;
                    if (ds.Tables.Count > 0)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow r in ds.Tables[0].Rows)
                            {
                                lCongVan.Add(
                                    new CongVanView
                                    {
                                        Id = r["Id"].ToString(),
                                        CongVan = r["CongVan"].ToString(),
                                        NguoiTao = r["NguoiTao"].ToString(),
                                        NgayGioTao = r["NgayGioTao"].ToString(),
                                        NguoiSua = r["NguoiSua"].ToString(),
                                        NgayGioSua = r["NgayGioSua"].ToString()
                                    }
                                    );
                            }
                        }
                    }
                }
            }
            return lCongVan;
        }
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string IUDCongVan(CongVanParam congVanParam)
        {
            if ((string)System.Web.HttpContext.Current.Session["WUGroup"] != "1")
            {
                return "Có lỗi xảy ra!";
            }
            Pr pr = new Pr();
            SIUD2 siud = new SIUD2();
            SIUD2.SIUDResult sIUDResult;
            string iu = "";
            string userid = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            string result = "OK";
            if (congVanParam.Id == "")
            {
                iu = "1";
            }
            else
            {
                iu = "2";
                if (congVanParam.CongVan == "xoa")
                {
                    iu = "3";
                }
            }
            pr.QuanLyCongVanHQ_CongVanParameter(iu, congVanParam.Id, congVanParam.CongVan, userid);
            sIUDResult = siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlycongvanhq_CongVan", pr.pname, pr.pvalue);
            if (!sIUDResult.IsSuccess)
            {
                result = "Có lỗi xảy ra!";
            }
            return result;
        }
        /// <summary>
        /// Row shape for the KhachHang list, also filled from table 1 of the mode-"5" call in
        /// LDanhSachTruocThem.
        /// </summary>
        public class KhachHangView
        {
            public string Id { get; set; }
            public string MaKhachHang { get; set; }
            public string KhachHang { get; set; }
            public string DiaChi { get; set; }
            public string NguoiTao { get; set; }
            public string NgayGioTao { get; set; }
            public string NguoiSua { get; set; }
            public string NgayGioSua { get; set; }
        }
        /// <summary>
        /// Input for IUDKhachHang; the KhachHang field doubles as the marker that selects mode 3.
        /// </summary>
        public class KhachHangParam
        {
            public string Id { get; set; }
            public string MaKhachHang { get; set; }
            public string KhachHang { get; set; }
            public string DiaChi { get; set; }
        }
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<KhachHangView> LKhachHang(HamDungChung.ajaxGet ajaxGet)
        {
            List<KhachHangView> lKhachHang = new List<KhachHangView>();
            if ((string)System.Web.HttpContext.Current.Session["WUGroup"] != "1") return lKhachHang;
            Pr pr = new Pr();
            SIUD2 siud = new SIUD2();
            SIUD2.SIUDResult sIUDResult;
            DataSet ds;
            pr.QuanLyCongVanHQ_KhachHangParameter(ajaxGet.get == "" ? "0" : "4", ajaxGet.get, "", "", "", "");
            sIUDResult = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlycongvanhq_KhachHang", pr.pname, pr.pvalue);
            if (sIUDResult.IsSuccess)
            {
                if (sIUDResult.dataSet != null)
                {
                    ds = sIUDResult.dataSet;
                    if (ds.Tables.Count > 0)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow r in ds.Tables[0].Rows)
                            {
                                lKhachHang.Add(
                                    new KhachHangView
                                    {
                                        Id = r["Id"].ToString(),
                                        MaKhachHang = r["MaKhachHang"].ToString(),
                                        KhachHang = r["KhachHang"].ToString(),
                                        DiaChi = r["DiaChi"].ToString(),
                                        NguoiTao = r["NguoiTao"].ToString(),
                                        NgayGioTao = r["NgayGioTao"].ToString(),
                                        NguoiSua = r["NguoiSua"].ToString(),
                                        NgayGioSua = r["NgayGioSua"].ToString()
                                    }
                                    );
                            }
                        }
                    }
                }
            }
            return lKhachHang;
        }
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string IUDKhachHang(KhachHangParam khachHangParam)
        {
            if ((string)System.Web.HttpContext.Current.Session["WUGroup"] != "1")
            {
                return "Có lỗi xảy ra!";
            }
            Pr pr = new Pr();
            SIUD2 siud = new SIUD2();
            SIUD2.SIUDResult sIUDResult;
            string iu = "";
            string userid = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            string result = "OK";
            if (khachHangParam.Id == "")
            {
                iu = "1";
            }
            else
            {
                iu = "2";
                if (khachHangParam.KhachHang == "xoa")
                {
                    iu = "3";
                }
            }
            pr.QuanLyCongVanHQ_KhachHangParameter(iu, khachHangParam.Id, khachHangParam.MaKhachHang, khachHangParam.KhachHang, khachHangParam.DiaChi, userid);
            sIUDResult = siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlycongvanhq_KhachHang", pr.pname, pr.pvalue);
            if (!sIUDResult.IsSuccess)
            {
                result = "Có lỗi xảy ra!";
            }
            return result;
        }
        /// <summary>
        /// Row shape for the Kho list. MaKho and TenKho also appear on main-list rows, where TenKho
        /// fills cell C8 of the Excel document.
        /// </summary>
        public class KhoView
        {
            public string Id { get; set; }
            public string MaKho { get; set; }
            public string TenKho { get; set; }
            public string NguoiTao { get; set; }
            public string NgayGioTao { get; set; }
            public string NguoiSua { get; set; }
            public string NgayGioSua { get; set; }
        }
        public class KhoParam
        {
            public string Id { get; set; }
            public string MaKho { get; set; }
            public string TenKho { get; set; }
        }
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<KhoView> LKho(HamDungChung.ajaxGet ajaxGet)
        {
            List<KhoView> lKho = new List<KhoView>();
            if ((string)System.Web.HttpContext.Current.Session["WUGroup"] != "1") return lKho;
            Pr pr = new Pr();
            SIUD2 siud = new SIUD2();
            SIUD2.SIUDResult sIUDResult;
            DataSet ds;
            pr.QuanLyCongVanHQ_KhoParameter(ajaxGet.get == "" ? "0" : "4", ajaxGet.get, "", "", "");
            sIUDResult = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlycongvanhq_Kho", pr.pname, pr.pvalue);
            if (sIUDResult.IsSuccess)
            {
                if (sIUDResult.dataSet != null)
                {
                    ds = sIUDResult.dataSet;
                    if (ds.Tables.Count > 0)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow r in ds.Tables[0].Rows)
                            {
                                lKho.Add(
                                    new KhoView
                                    {
                                        Id = r["Id"].ToString(),
                                        MaKho = r["MaKho"].ToString(),
                                        TenKho = r["TenKho"].ToString(),
                                        NguoiTao = r["NguoiTao"].ToString(),
                                        NgayGioTao = r["NgayGioTao"].ToString(),
                                        NguoiSua = r["NguoiSua"].ToString(),
                                        NgayGioSua = r["NgayGioSua"].ToString()
                                    }
                                    );
                            }
                        }
                    }
                }
            }
            return lKho;
        }
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string IUDKho(KhoParam khoParam)
        {
            if ((string)System.Web.HttpContext.Current.Session["WUGroup"] != "1")
            {
                return "Có lỗi xảy ra!";
            }
            Pr pr = new Pr();
            SIUD2 siud = new SIUD2();
            SIUD2.SIUDResult sIUDResult;
            string iu = "";
            string userid = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            string result = "OK";
            if (khoParam.Id == "")
            {
                iu = "1";
            }
            else
            {
                iu = "2";
                if (khoParam.TenKho == "xoa")
                {
                    iu = "3";
                }
            }
            pr.QuanLyCongVanHQ_KhoParameter(iu, khoParam.Id, khoParam.MaKho, khoParam.TenKho, userid);
            sIUDResult = siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlycongvanhq_Kho", pr.pname, pr.pvalue);
            if (!sIUDResult.IsSuccess)
            {
                result = "Có lỗi xảy ra!";
            }
            return result;
        }
        #endregion
        #region webservice const
        /// <summary>
        /// Turns a string such as "3/7/2021 2:05:00 PM" into a date phrase and a 24-hour time. The
        /// first part is read as month/day/year, so that example gives "ngày 07 tháng 03 năm 2021"
        /// and "14:05". The input must contain three space-separated parts; fewer make the indexing
        /// throw. An empty input returns an array of two nulls.
        /// </summary>
        public static string[] returnDateTimeddMMyyyy(string dt)
        {
            string[] returnValue = new string[2];
            if (dt != "")
            {
                string[] date = dt.Split(' ')[0].Split('/');
                string[] time = dt.Split(' ')[1].Split(':');
                int hhmm = 0;
                hhmm = int.Parse(time[0]);
                // Adds 12 only for PM hours below 12, so "12:30:00 PM" stays 12. AM hours are
                // never changed, so "12:15:00 AM" gives "12:15" rather than "00:15".
                if (dt.Split(' ')[2] == "PM" && int.Parse(time[0]) < 12)
                {
                    hhmm = int.Parse(time[0]) + 12;
                }
                returnValue[0] = "ngày " + convert2ChuSo(date[1]) + " tháng " + convert2ChuSo(date[0]) + " năm " + convert2ChuSo(date[2]);
                returnValue[1] = convert2ChuSo(hhmm.ToString()) + ":" + convert2ChuSo(time[1]);
                // The date 1/1/1900 is handled as no value and replaced by dashes in both slots;
                // this check runs after formatting, so the earlier parse must still succeed.
                if (dt.Split(' ')[0] == "1/1/1900")
                {
                    returnValue[0] = "-";
                    returnValue[1] = "-";
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Left-pads with one zero when the trimmed text is shorter than two characters: "7"
        /// becomes "07" and "" becomes "0". Longer values such as "2021" are returned unchanged.
        /// </summary>
        public static string convert2ChuSo(string string1chu)
        {
            if (string1chu.Trim().Length < 2)
            {
                string1chu = "0" + string1chu;
            }
            return string1chu;
        }
        #endregion
    }
}

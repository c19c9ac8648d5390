/*
 * Page methods for the OPS page. Four methods write to the Web_s_ops_handling procedure in modes
 * 3, 4, 6 and 13, tagged with the session user where a user slot is filled, and return a ThongBao
 * title and message. Two dispatchers build Excel forms. A dispatcher picks the procedure and
 * template from the form name in get3 and stores them in the static storeName and excel_temp. It
 * then calls the form's loader, which reads one row by get1. The loader hands the row to a save
 * method. The save method has a create method fill a template downloaded from the FTP TEMP folder,
 * then uploads the result to the BAOCAO folder under the name in get2. storeName and excel_temp
 * must be set before the loader runs, because the loader and the create method both read them.
 */
using IXROLIX.cs;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace IXROLIX
{
    public partial class OPS : System.Web.UI.Page
    {

        /// <summary>
        /// Mode "3" sends ajaxGet.get in the third slot and the session user in the thirty-fourth;
        /// all other slots are empty. An exception from the update becomes the failure notice
        /// instead of reaching the client.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static ThongBao DOPS_Handling(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();

            ThongBao thongBao = new ThongBao();
            // Read before the try, so a missing WebUID entry throws to the caller instead of
            // producing the failure notice.
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            pr.OPSParameter("3", "", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", userId, "", "", "", "");
            try
            {
                siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_s_ops_handling", "swp", pr.pname, pr.pvalue);
                thongBao.TieuDe = "Thành công!";
                thongBao.NoiDung = "Thông tin kế hoạch đã được cập nhật";
            }
            catch
            {
                thongBao.TieuDe = "Thất bại!";
                thongBao.NoiDung = "Dữ liệu chưa được cập nhật";
            }
            return thongBao;
        }

        /// <summary>
        /// Writes each row of DataInput in mode "4", with one procedure call per row in list order.
        /// The session user goes in the slot between NgayTao and NgaySua, and the last three slots
        /// are empty. An empty list makes no call and still returns the success notice.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static ThongBao UpdateOPSSR(List<OPSReViews> DataInput)
        {
            Pr pr = new Pr();
            // A session without WUGroup throws here, before any row is written.
            string userGroup = HttpContext.Current.Session["WUGroup"].ToString();
            ThongBao thongBao = new ThongBao();
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            // Exceptions from a row's update propagate to the caller; the try below wraps only the
            // notice text.
            foreach (OPSReViews Each in DataInput)
            {
                pr.OPSParameter("4", Each.Id, Each.MAWB, Each.FLTNO, Each.FLTDatetime, Each.DEST_MAWB,
                      Each.FWD, Each.HAWB, Each.DEST_HAWB, Each.DO, Each.PO, Each.SR, Each.PLT, Each.CTN, Each.QTY, Each.GW, Each.DIM, Each.MODEL,
                      Each.REMARK_MAWB, Each.REMARK_DO, Each.SLIDateTime, Each.SLI, Each.LABEL, Each.DOC,
                      Each.TRUCK_ID, Each.TRUCKDatetime, Each.SITE, Each.SOP, Each.ICT, Each.PICKUP_DATETIME,
                      Each.HienThi, Each.NguoiTao, Each.NgayTao, userId, Each.NgaySua,
                      "", "", "");
                siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_s_ops_handling", "swp", pr.pname, pr.pvalue);
            }
            try
            {
                thongBao.TieuDe = "Thành công!";
                thongBao.NoiDung = "Thông tin kế hoạch đã được cập nhật";
            }
            catch
            {
                thongBao.TieuDe = "Thất bại!";
                thongBao.NoiDung = "Dữ liệu chưa được cập nhật";
            }
            return thongBao;
        }

        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static ThongBao UpdateOPSCapNhatHangThucTe(List<OPSReViews> DataInput)
        {
            Pr pr = new Pr();
            string userGroup = HttpContext.Current.Session["WUGroup"].ToString();
            ThongBao thongBao = new ThongBao();
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            foreach (OPSReViews Each in DataInput)
            {
                // Same slots as mode "4", except that PaletNo fills the thirty-sixth slot, which
                // UpdateOPSSR sends empty.
                pr.OPSParameter("6", Each.Id, Each.MAWB, Each.FLTNO, Each.FLTDatetime, Each.DEST_MAWB,
                      Each.FWD, Each.HAWB, Each.DEST_HAWB, Each.DO, Each.PO, Each.SR, Each.PLT, Each.CTN, Each.QTY, Each.GW, Each.DIM, Each.MODEL,
                      Each.REMARK_MAWB, Each.REMARK_DO, Each.SLIDateTime, Each.SLI, Each.LABEL, Each.DOC,
                      Each.TRUCK_ID, Each.TRUCKDatetime, Each.SITE, Each.SOP, Each.ICT, Each.PICKUP_DATETIME,
                      Each.HienThi, Each.NguoiTao, Each.NgayTao, userId, Each.NgaySua,
                      Each.PaletNo, "", "");
                siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_s_ops_handling", "swp", pr.pname, pr.pvalue);
            }
            try
            {
                thongBao.TieuDe = "Thành công!";
                thongBao.NoiDung = "Thông tin kế hoạch đã được cập nhật";
            }
            catch
            {
                thongBao.TieuDe = "Thất bại!";
                thongBao.NoiDung = "Dữ liệu chưa được cập nhật";
            }
            return thongBao;
        }

        /// <summary>
        /// Mode "13" touches two slots. get1 goes in the third, where the row methods put MAWB, and
        /// get2 in the nineteenth, where they put REMARK_MAWB.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static ThongBao UpdateGhiChuMAWB(HamDungChung.ajaxGet2 ajaxGet2)
        {
            Pr pr = new Pr();
            string userGroup = HttpContext.Current.Session["WUGroup"].ToString();
            ThongBao thongBao = new ThongBao();

            string userId = HttpContext.Current.Session["WebUID"].ToString();
            // Every other slot, the user slot included, is sent empty in this mode.
            pr.OPSParameter("13", "", ajaxGet2.get1, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ajaxGet2.get2,
                      "", "", "", "", "", "", "", "", "", "", "",
                      "", "", "", "", "", "", "", "");
            siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_s_ops_handling", "swp", pr.pname, pr.pvalue);
            try
            {
                thongBao.TieuDe = "Thành công!";
                thongBao.NoiDung = "Thông tin kế hoạch đã được cập nhật";
            }
            catch
            {
                thongBao.TieuDe = "Thất bại!";
                thongBao.NoiDung = "Dữ liệu chưa được cập nhật";
            }
            return thongBao;
        }

        /// <summary>
        /// Handles a single form name, "Bateries_Declaration_Form_QR", spelled as here. Any other
        /// get3 returns "lỗi" without touching the database or the FTP server. "ok" is returned
        /// only after the form method returns; exceptions from the query, template download or
        /// upload reach the caller.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string ReOPSBaoCaoPIN(HamDungChung.ajaxGet4 ajaxGet4)
        {
            // storeName and excel_temp are static, so they are shared by every request. The loader
            // runs the procedure named in storeName, and the create method downloads the template
            // named in excel_temp.
            storeName = "";
            excel_temp = "";
            bool result = false;
            string messager = "";
            switch (ajaxGet4.get3)
            {
                case "Bateries_Declaration_Form_QR":
                    storeName = "Web_S_OPS_FORM_PIN_QR";
                    excel_temp = "QR.Security Declaration.xlsx";
                    OPS_PIN_Form_QR_BAOCAO(ajaxGet4);
                    result = true;
                    break;
                default:
                    result = false;
                    break;
            }
            if (!result)
            {
                messager = "lỗi";
            }
            else
            {
                messager = "ok";
            }
            return messager;
        }

        // BaoCao_OPS_QR
        public static void OPS_PIN_Form_QR_BAOCAO(HamDungChung.ajaxGet4 ajaxGet4)
        {
            // Passes get1 through AirLineParameter in mode "0" before pname and pvalue are read.
            // It then runs the procedure held in storeName and copies five trimmed columns from
            // the first returned row.
            Pr pr = new Pr(); DataSet ds = new DataSet();
            Airline_QR airline_QR = new Airline_QR();
            pr.AirLineParameter("0", ajaxGet4.get1);
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, storeName, "swp", pr.pname, pr.pvalue);
            // With no tables the Airline_QR keeps its initial values and the form is still built
            // and uploaded. A first table with no rows throws at Rows[0].
            if (ds.Tables.Count > 0)
            {
                airline_QR.MAWB = ds.Tables[0].Rows[0]["MAWB"].ToString().Trim();
                airline_QR.SoLuong = ds.Tables[0].Rows[0]["SoLuong"].ToString().Trim();
                airline_QR.totalGW = ds.Tables[0].Rows[0]["totalGW"].ToString().Trim();
                airline_QR.DEST_MAWB = ds.Tables[0].Rows[0]["DEST_MAWB"].ToString().Trim();
                airline_QR.PORT = ds.Tables[0].Rows[0]["PORT"].ToString().Trim();
            }
            // get2 becomes the uploaded file name after BaoCaoFileName checks and escapes it.
            Save_OPS_PIN_Form_QR_BaoCaoExcelToFTP(ajaxGet4.get2, airline_QR);
        }

        // BaoCao_OPS_QR
        public static void Save_OPS_PIN_Form_QR_BaoCaoExcelToFTP(string filename, Airline_QR airline_QR)
        {
            // The name is checked before the workbook is built, so a bad name fails without
            // downloading the template.
            string baoCaoName = BaoCaoFileName(filename);
            using (Stream stream = Create_OPS_PIN_Form_QR_BaoCaoExcelFile(airline_QR))
            {
                // ToArray below copies the whole buffer of this MemoryStream, whatever its current
                // position.
                MemoryStream data = stream as MemoryStream;
                try
                {
                    // E.g. a name "QR 01" uploads to ftp + "BAOCAO/QR%2001.xlsx". An existing file
                    // of that name is the target of the upload.
                    var _fileinfo = (FtpWebRequest)WebRequest.Create(ftp + @"BAOCAO/" + baoCaoName + ".xlsx");
                    _fileinfo.Method = WebRequestMethods.Ftp.UploadFile;
                    _fileinfo.Credentials = new NetworkCredential(user, pass);
                    _fileinfo.ContentLength = stream.Length;
                    _fileinfo.UsePassive = true;
                    _fileinfo.UseBinary = true;
                    _fileinfo.ServicePoint.ConnectionLimit = (int)stream.Length;
                    _fileinfo.EnableSsl = false;
                    using (Stream fs = _fileinfo.GetRequestStream())
                    {
                        byte[] dataa = data.ToArray();
                        fs.Write(dataa, 0, dataa.Length);
                        fs.Close();
                    }
                    // Getting the response completes the upload; it is closed at once because only
                    // success matters.
                    var result = (FtpWebResponse)_fileinfo.GetResponse();
                    result.Close();
                }
                catch (WebException ex)
                {
                    // FTP errors surface as a plain Exception carrying the server's status text.
                    throw new Exception(((FtpWebResponse)ex.Response).StatusDescription);
                }
            }
        }

        private static string BaoCaoFileName(string filename)
        {
            // Rejects names that contain characters Windows forbids in file names; e.g. "a/b" or
            // "x:y" throws ArgumentException. A null name passes and becomes an empty string,
            // giving an upload named ".xlsx".
            if (filename != null && filename.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                throw new ArgumentException("Tên file không hợp lệ", "filename");
            }
            // Percent-encodes the rest so it can sit in the FTP URL; e.g. "Form QR#1" becomes
            // "Form%20QR%231".
            return Uri.EscapeDataString(filename ?? "");
        }

        // BaoCao_OPS_QR
        private static Stream Create_OPS_PIN_Form_QR_BaoCaoExcelFile(Airline_QR airline_QR)
        {
            // Template downloads use the FTPUsername and FTPPassword app settings, while uploads
            // use the user and pass fields. The template on the server is only read, never
            // changed.
            WebClient request = new WebClient();
            string url2 = "";
            byte[] newFileData = null;
            string inputPath = @"TEMP";

            request.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);

            url2 = ftp + inputPath + @"/" + excel_temp;
            try
            {
                newFileData = request.DownloadData(url2);
            }
            catch (WebException e)
            {
                // Download failures propagate unchanged, so no workbook is built.
                throw;
            }
            // The package is loaded from the downloaded bytes. Save writes the filled workbook to
            // excelPackage.Stream, which is returned to the save method.
            using (ExcelPackage excelPackage = new ExcelPackage(new MemoryStream(newFileData)))
            {
                excelPackage.Workbook.Properties.Author = "BRAVENIX";
                excelPackage.Workbook.Properties.Title = "";
                excelPackage.Workbook.Properties.Comments = "";
                // The cell addresses below are tied to this template's layout; moving a field in
                // the template means changing its address here.
                ExcelWorksheet workSheet1 = excelPackage.Workbook.Worksheets[1];

                // Only MAWB, as read, into S16 and PORT into J23 are written for this form.
                workSheet1.Cells["S16"].Value = airline_QR.MAWB;
                workSheet1.Cells["J23"].Value = airline_QR.PORT;
                excelPackage.Save();
                return excelPackage.Stream;
            }
        }

        /// <summary>
        /// Maps five form names to their procedure, template and form method; an unknown get3
        /// returns "lỗi" with no query or upload. As with the PIN dispatcher, "ok" only follows a
        /// form method that returned without throwing.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string ReOPSBaoCao(HamDungChung.ajaxGet4 ajaxGet4)
        {
            // Both static values are set in each case before its form method runs, since the
            // loader and the template download read them.
            storeName = "";
            excel_temp = "";
            bool result = false;
            string messager = "";
            switch (ajaxGet4.get3)
            {
                case "CSD_Form_EY":
                    storeName = "Web_S_OPS_FORM_AIRLINE_EY";
                    excel_temp = "CSD_Form_EY.xlsx";
                    OPS_CSD_Form_EY_BAOCAO(ajaxGet4);
                    result = true;
                    break;
                case "CSD_Form_KE":
                    storeName = "Web_S_OPS_FORM_AIRLINE_KE";
                    excel_temp = "CSD_Form_KE.xlsx";
                    OPS_CSD_Form_KE_BAOCAO(ajaxGet4);
                    result = true;
                    break;
                case "CSD_Form_EK":
                    storeName = "Web_S_OPS_FORM_AIRLINE_EK";
                    excel_temp = "CSD_Form_EK.xlsx";
                    OPS_CSD_Form_EK_BAOCAO(ajaxGet4);
                    result = true;
                    break;
                case "CSD_Form_MH":
                    storeName = "Web_S_OPS_FORM_AIRLINE_MH";
                    excel_temp = "CSD_Form_MH.xlsx";
                    OPS_CSD_Form_MH_BAOCAO(ajaxGet4);
                    result = true;
                    break;
                case "CSD_Form_SQ":
                    storeName = "Web_S_OPS_FORM_AIRLINE_SQ";
                    excel_temp = "CSD_Form_SQ.xlsx";
                    OPS_CSD_Form_SQ_BAOCAO(ajaxGet4);
                    result = true;
                    break;
                default:
                    result = false;
                    break;
            }
            if (!result)
            {
                messager = "lỗi";
            }
            else
            {
                messager = "ok";
            }
            return messager;
        }

        // BaoCao_OPS_SQ
        public static void OPS_CSD_Form_SQ_BAOCAO(HamDungChung.ajaxGet4 ajaxGet4)
        {
            // Same loading steps as the QR form, but COMMODITY is copied instead of PORT.
            Pr pr = new Pr(); DataSet ds = new DataSet();
            Airline_SQ airline_SQ = new Airline_SQ();
            pr.AirLineParameter("0", ajaxGet4.get1);
            // Runs Web_S_OPS_FORM_AIRLINE_SQ, the value set by ReOPSBaoCao just before this call.
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, storeName, "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count > 0)
            {
                airline_SQ.MAWB = ds.Tables[0].Rows[0]["MAWB"].ToString().Trim();
                airline_SQ.SoLuong = ds.Tables[0].Rows[0]["SoLuong"].ToString().Trim();
                airline_SQ.totalGW = ds.Tables[0].Rows[0]["totalGW"].ToString().Trim();
                airline_SQ.DEST_MAWB = ds.Tables[0].Rows[0]["DEST_MAWB"].ToString().Trim();
                airline_SQ.COMMODITY = ds.Tables[0].Rows[0]["COMMODITY"].ToString().Trim();
            }
            // The upload follows the same naming and FTP steps as the QR form.
            Save_OPS_CSD_Form_SQ_BaoCaoExcelToFTP(ajaxGet4.get2, airline_SQ);
        }

        // BaoCao_OPS_SQ
        public static void Save_OPS_CSD_Form_SQ_BaoCaoExcelToFTP(string filename, Airline_SQ airline_SQ)
        {
            // A name with forbidden characters throws here, before the CSD_Form_SQ.xlsx template
            // is fetched.
            string baoCaoName = BaoCaoFileName(filename);
            using (Stream stream = Create_OPS_CSD_Form_SQ_BaoCaoExcelFile(airline_SQ))
            {
                MemoryStream data = stream as MemoryStream;
                try
                {
                    // Target is ftp + "BAOCAO/" + escaped name + ".xlsx", the same folder for
                    // every form, so different forms given the same get2 share one file name.
                    var _fileinfo = (FtpWebRequest)WebRequest.Create(ftp + @"BAOCAO/" + baoCaoName + ".xlsx");
                    _fileinfo.Method = WebRequestMethods.Ftp.UploadFile;
                    _fileinfo.Credentials = new NetworkCredential(user, pass);
                    _fileinfo.ContentLength = stream.Length;
                    _fileinfo.UsePassive = true;
                    _fileinfo.UseBinary = true;
                    _fileinfo.ServicePoint.ConnectionLimit = (int)stream.Length;
                    _fileinfo.EnableSsl = false;
                    using (Stream fs = _fileinfo.GetRequestStream())
                    {
                        byte[] dataa = data.ToArray();
                        fs.Write(dataa, 0, dataa.Length);
                        fs.Close();
                    }
                    var result = (FtpWebResponse)_fileinfo.GetResponse();
                    result.Close();
                }
                catch (WebException ex)
                {
                    throw new Exception(((FtpWebResponse)ex.Response).StatusDescription);
                }
            }
        }

        // BaoCao_OPS_SQ
        private static Stream Create_OPS_CSD_Form_SQ_BaoCaoExcelFile(Airline_SQ airline_SQ)
        {
            // Fetches CSD_Form_SQ.xlsx from the TEMP folder, since excel_temp was set by the
            // dispatcher.
            WebClient request = new WebClient();
            string url2 = "";
            byte[] newFileData = null;
            string inputPath = @"TEMP";

            request.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);

            url2 = ftp + inputPath + @"/" + excel_temp;
            try
            {
                newFileData = request.DownloadData(url2);
            }
            catch (WebException e)
            {
                throw;
            }
            using (ExcelPackage excelPackage = new ExcelPackage(new MemoryStream(newFileData)))
            {
                excelPackage.Workbook.Properties.Author = "BRAVENIX";
                excelPackage.Workbook.Properties.Title = "";
                excelPackage.Workbook.Properties.Comments = "";
                ExcelWorksheet workSheet1 = excelPackage.Workbook.Worksheets[1];
                // Only the MAWB cell is written for this form, after passing through reMAWBCat.
                workSheet1.Cells["G5"].Value = reMAWBCat(airline_SQ.MAWB);
                excelPackage.Save();
                return excelPackage.Stream;
            }
        }

        // BaoCao_OPS_MH
        public static void OPS_CSD_Form_MH_BAOCAO(HamDungChung.ajaxGet4 ajaxGet4)
        {
            // Loads MAWB, SoLuong, totalGW, DEST_MAWB and COMMODITY from the first row of the MH
            // procedure result.
            Pr pr = new Pr(); DataSet ds = new DataSet();
            Airline_MH airline_MH = new Airline_MH();
            pr.AirLineParameter("0", ajaxGet4.get1);
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, storeName, "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count > 0)
            {
                airline_MH.MAWB = ds.Tables[0].Rows[0]["MAWB"].ToString().Trim();
                airline_MH.SoLuong = ds.Tables[0].Rows[0]["SoLuong"].ToString().Trim();
                airline_MH.totalGW = ds.Tables[0].Rows[0]["totalGW"].ToString().Trim();
                airline_MH.DEST_MAWB = ds.Tables[0].Rows[0]["DEST_MAWB"].ToString().Trim();
                airline_MH.COMMODITY = ds.Tables[0].Rows[0]["COMMODITY"].ToString().Trim();
            }
            // The loaded data goes straight into the upload, with get2 as the name.
            Save_OPS_CSD_Form_MH_BaoCaoExcelToFTP(ajaxGet4.get2, airline_MH);
        }

        // BaoCao_OPS_MH
        public static void Save_OPS_CSD_Form_MH_BaoCaoExcelToFTP(string filename, Airline_MH airline_MH)
        {
            string baoCaoName = BaoCaoFileName(filename);
            // The stream returned by the create method is disposed when the upload finishes or
            // throws.
            using (Stream stream = Create_OPS_CSD_Form_MH_BaoCaoExcelFile(airline_MH))
            {
                MemoryStream data = stream as MemoryStream;
                try
                {
                    var _fileinfo = (FtpWebRequest)WebRequest.Create(ftp + @"BAOCAO/" + baoCaoName + ".xlsx");
                    _fileinfo.Method = WebRequestMethods.Ftp.UploadFile;
                    _fileinfo.Credentials = new NetworkCredential(user, pass);
                    _fileinfo.ContentLength = stream.Length;
                    _fileinfo.UsePassive = true;
                    _fileinfo.UseBinary = true;
                    _fileinfo.ServicePoint.ConnectionLimit = (int)stream.Length;
                    _fileinfo.EnableSsl = false;
                    using (Stream fs = _fileinfo.GetRequestStream())
                    {
                        byte[] dataa = data.ToArray();
                        fs.Write(dataa, 0, dataa.Length);
                        fs.Close();
                    }
                    var result = (FtpWebResponse)_fileinfo.GetResponse();
                    result.Close();
                }
                catch (WebException ex)
                {
                    throw new Exception(((FtpWebResponse)ex.Response).StatusDescription);
                }
            }
        }

        // BaoCao_OPS_MH
        private static Stream Create_OPS_CSD_Form_MH_BaoCaoExcelFile(Airline_MH airline_MH)
        {
            // Uses the template in excel_temp, CSD_Form_MH.xlsx when reached through ReOPSBaoCao.
            WebClient request = new WebClient();
            string url2 = "";
            byte[] newFileData = null;
            string inputPath = @"TEMP";

            request.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);

            url2 = ftp + inputPath + @"/" + excel_temp;
            try
            {
                newFileData = request.DownloadData(url2);
            }
            catch (WebException e)
            {
                throw;
            }
            using (ExcelPackage excelPackage = new ExcelPackage(new MemoryStream(newFileData)))
            {
                excelPackage.Workbook.Properties.Author = "BRAVENIX";
                excelPackage.Workbook.Properties.Title = "";
                excelPackage.Workbook.Properties.Comments = "";
                ExcelWorksheet workSheet1 = excelPackage.Workbook.Worksheets[1];
                // Three cells are written: MAWB through reMAWBCat into I6, the destination into
                // E15 and the commodity into B9.
                workSheet1.Cells["I6"].Value = reMAWBCat(airline_MH.MAWB);
                workSheet1.Cells["E15"].Value = airline_MH.DEST_MAWB;
                workSheet1.Cells["B9"].Value = airline_MH.COMMODITY;
                excelPackage.Save();
                return excelPackage.Stream;
            }
        }

        // BaoCao_OPS_EK
        public static void OPS_CSD_Form_EK_BAOCAO(HamDungChung.ajaxGet4 ajaxGet4)
        {
            // Copies four columns; the EK form does not load COMMODITY.
            Pr pr = new Pr(); DataSet ds = new DataSet();
            Airline_EK airline_EK = new Airline_EK();
            pr.AirLineParameter("0", ajaxGet4.get1);
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, storeName, "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count > 0)
            {
                airline_EK.MAWB = ds.Tables[0].Rows[0]["MAWB"].ToString().Trim();
                airline_EK.SoLuong = ds.Tables[0].Rows[0]["SoLuong"].ToString().Trim();
                airline_EK.totalGW = ds.Tables[0].Rows[0]["totalGW"].ToString().Trim();
                airline_EK.DEST_MAWB = ds.Tables[0].Rows[0]["DEST_MAWB"].ToString().Trim();
            }
            // The name in get2 is checked before the template download starts.
            Save_OPS_CSD_Form_EK_BaoCaoExcelToFTP(ajaxGet4.get2, airline_EK);
        }

        // BaoCao_OPS_EK
        public static void Save_OPS_CSD_Form_EK_BaoCaoExcelToFTP(string filename, Airline_EK airline_EK)
        {
            string baoCaoName = BaoCaoFileName(filename);
            // Builds the EK workbook before any FTP connection for the upload is opened.
            using (Stream stream = Create_OPS_CSD_Form_EK_BaoCaoExcelFile(airline_EK))
            {
                MemoryStream data = stream as MemoryStream;
                try
                {
                    var _fileinfo = (FtpWebRequest)WebRequest.Create(ftp + @"BAOCAO/" + baoCaoName + ".xlsx");
                    _fileinfo.Method = WebRequestMethods.Ftp.UploadFile;
                    _fileinfo.Credentials = new NetworkCredential(user, pass);
                    _fileinfo.ContentLength = stream.Length;
                    _fileinfo.UsePassive = true;
                    _fileinfo.UseBinary = true;
                    _fileinfo.ServicePoint.ConnectionLimit = (int)stream.Length;
                    _fileinfo.EnableSsl = false;
                    using (Stream fs = _fileinfo.GetRequestStream())
                    {
                        byte[] dataa = data.ToArray();
                        fs.Write(dataa, 0, dataa.Length);
                        fs.Close();
                    }
                    var result = (FtpWebResponse)_fileinfo.GetResponse();
                    result.Close();
                }
                catch (WebException ex)
                {
                    throw new Exception(((FtpWebResponse)ex.Response).StatusDescription);
                }
            }
        }

        // BaoCao_OPS_EK
        private static Stream Create_OPS_CSD_Form_EK_BaoCaoExcelFile(Airline_EK airline_EK)
        {
            // Downloads CSD_Form_EK.xlsx into memory; a download failure leaves no workbook.
            WebClient request = new WebClient();
            string url2 = "";
            byte[] newFileData = null;
            string inputPath = @"TEMP";

            request.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);

            url2 = ftp + inputPath + @"/" + excel_temp;
            try
            {
                newFileData = request.DownloadData(url2);
            }
            catch (WebException e)
            {
                throw;
            }
            using (ExcelPackage excelPackage = new ExcelPackage(new MemoryStream(newFileData)))
            {
                excelPackage.Workbook.Properties.Author = "BRAVENIX";
                excelPackage.Workbook.Properties.Title = "";
                excelPackage.Workbook.Properties.Comments = "";
                ExcelWorksheet workSheet1 = excelPackage.Workbook.Worksheets[1];
                // SoLuong and totalGW are written as the trimmed text read from the database, and
                // the destination goes into C11.
                workSheet1.Cells["C5"].Value = reMAWBCat(airline_EK.MAWB);
                workSheet1.Cells["F7"].Value = airline_EK.SoLuong;
                workSheet1.Cells["H7"].Value = airline_EK.totalGW;
                workSheet1.Cells["C11"].Value = airline_EK.DEST_MAWB;
                excelPackage.Save();
                return excelPackage.Stream;
            }
        }

        // BaoCao_OPS_KE
        public static void OPS_CSD_Form_KE_BAOCAO(HamDungChung.ajaxGet4 ajaxGet4)
        {
            // Copies five columns, COMMODITY included, from the first row of the KE result.
            Pr pr = new Pr(); DataSet ds = new DataSet();
            Airline_KE airline_KE = new Airline_KE();
            pr.AirLineParameter("0", ajaxGet4.get1);
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, storeName, "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count > 0)
            {
                airline_KE.MAWB = ds.Tables[0].Rows[0]["MAWB"].ToString().Trim();
                airline_KE.SoLuong = ds.Tables[0].Rows[0]["SoLuong"].ToString().Trim();
                airline_KE.totalGW = ds.Tables[0].Rows[0]["totalGW"].ToString().Trim();
                airline_KE.DEST_MAWB = ds.Tables[0].Rows[0]["DEST_MAWB"].ToString().Trim();
                airline_KE.COMMODITY = ds.Tables[0].Rows[0]["COMMODITY"].ToString().Trim();
            }
            // Uploads under the checked and escaped get2 name.
            Save_OPS_CSD_Form_KE_BaoCaoExcelToFTP(ajaxGet4.get2, airline_KE);
        }

        // BaoCao_OPS_KE
        public static void Save_OPS_CSD_Form_KE_BaoCaoExcelToFTP(string filename, Airline_KE airline_KE)
        {
            string baoCaoName = BaoCaoFileName(filename);
            // Same upload steps as the other forms, to the BAOCAO folder.
            using (Stream stream = Create_OPS_CSD_Form_KE_BaoCaoExcelFile(airline_KE))
            {
                MemoryStream data = stream as MemoryStream;
                try
                {
                    var _fileinfo = (FtpWebRequest)WebRequest.Create(ftp + @"BAOCAO/" + baoCaoName + ".xlsx");
                    _fileinfo.Method = WebRequestMethods.Ftp.UploadFile;
                    _fileinfo.Credentials = new NetworkCredential(user, pass);
                    _fileinfo.ContentLength = stream.Length;
                    _fileinfo.UsePassive = true;
                    _fileinfo.UseBinary = true;
                    _fileinfo.ServicePoint.ConnectionLimit = (int)stream.Length;
                    _fileinfo.EnableSsl = false;
                    using (Stream fs = _fileinfo.GetRequestStream())
                    {
                        byte[] dataa = data.ToArray();
                        fs.Write(dataa, 0, dataa.Length);
                        fs.Close();
                    }
                    var result = (FtpWebResponse)_fileinfo.GetResponse();
                    result.Close();
                }
                catch (WebException ex)
                {
                    throw new Exception(((FtpWebResponse)ex.Response).StatusDescription);
                }
            }
        }

        // BaoCao_OPS_KE
        private static Stream Create_OPS_CSD_Form_KE_BaoCaoExcelFile(Airline_KE airline_KE)
        {
            // Fetches CSD_Form_KE.xlsx from the TEMP folder with the app-setting credentials.
            WebClient request = new WebClient();
            string url2 = "";
            byte[] newFileData = null;
            string inputPath = @"TEMP";

            request.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);

            url2 = ftp + inputPath + @"/" + excel_temp;
            try
            {
                newFileData = request.DownloadData(url2);
            }
            catch (WebException e)
            {
                throw;
            }
            using (ExcelPackage excelPackage = new ExcelPackage(new MemoryStream(newFileData)))
            {
                excelPackage.Workbook.Properties.Author = "BRAVENIX";
                excelPackage.Workbook.Properties.Title = "";
                excelPackage.Workbook.Properties.Comments = "";
                ExcelWorksheet workSheet1 = excelPackage.Workbook.Worksheets[1];
                workSheet1.Cells["M5"].Value = reMAWBCat(airline_KE.MAWB);
                workSheet1.Cells["I7"].Value = airline_KE.SoLuong;
                workSheet1.Cells["M7"].Value = airline_KE.totalGW;

                // Prefixes the commodity with "CONSOL "; e.g. a COMMODITY of "ELECTRONICS" gives
                // "CONSOL ELECTRONICS" in K8.
                workSheet1.Cells["K8"].Value = "CONSOL " + airline_KE.COMMODITY;

                excelPackage.Save();
                return excelPackage.Stream;
            }
        }

        // BaoCao_OPS_EY
        public static void OPS_CSD_Form_EY_BAOCAO(HamDungChung.ajaxGet4 ajaxGet4)
        {
            // Copies four columns from the first row of the EY result; a result with no tables
            // leaves them as constructed.
            Pr pr = new Pr(); DataSet ds = new DataSet();
            Airline_EY airline_EY = new Airline_EY();
            pr.AirLineParameter("0", ajaxGet4.get1);
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, storeName, "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count > 0)
            {
                airline_EY.MAWB = ds.Tables[0].Rows[0]["MAWB"].ToString().Trim();
                airline_EY.SoLuong = ds.Tables[0].Rows[0]["SoLuong"].ToString().Trim();
                airline_EY.totalGW = ds.Tables[0].Rows[0]["totalGW"].ToString().Trim();
                airline_EY.DEST_MAWB = ds.Tables[0].Rows[0]["DEST_MAWB"].ToString().Trim();
            }
            // get2 names the uploaded EY file.
            Save_OPS_CSD_Form_EY_BaoCaoExcelToFTP(ajaxGet4.get2, airline_EY);
        }

        // BaoCao_OPS_EY
        public static void Save_OPS_CSD_Form_EY_BaoCaoExcelToFTP(string filename, Airline_EY airline_EY)
        {
            string baoCaoName = BaoCaoFileName(filename);
            // The stream from the EY create method feeds the upload below.
            using (Stream stream = Create_OPS_CSD_Form_EY_BaoCaoExcelFile(airline_EY))
            {
                MemoryStream data = stream as MemoryStream;
                try
                {
                    var _fileinfo = (FtpWebRequest)WebRequest.Create(ftp + @"BAOCAO/" + baoCaoName + ".xlsx");
                    _fileinfo.Method = WebRequestMethods.Ftp.UploadFile;
                    _fileinfo.Credentials = new NetworkCredential(user, pass);
                    _fileinfo.ContentLength = stream.Length;
                    _fileinfo.UsePassive = true;
                    _fileinfo.UseBinary = true;
                    _fileinfo.ServicePoint.ConnectionLimit = (int)stream.Length;
                    _fileinfo.EnableSsl = false;
                    using (Stream fs = _fileinfo.GetRequestStream())
                    {
                        byte[] dataa = data.ToArray();
                        fs.Write(dataa, 0, dataa.Length);
                        fs.Close();
                    }
                    var result = (FtpWebResponse)_fileinfo.GetResponse();
                    result.Close();
                }
                catch (WebException ex)
                {
                    throw new Exception(((FtpWebResponse)ex.Response).StatusDescription);
                }
            }
        }

        // BaoCao_OPS_EY
        private static Stream Create_OPS_CSD_Form_EY_BaoCaoExcelFile(Airline_EY airline_EY)
        {
            // Downloads CSD_Form_EY.xlsx, the template set by the dispatcher.
            WebClient request = new WebClient();
            string url2 = "";
            byte[] newFileData = null;
            string inputPath = @"TEMP";

            request.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);

            url2 = ftp + inputPath + @"/" + excel_temp;
            try
            {
                newFileData = request.DownloadData(url2);
            }
            catch (WebException e)
            {
                throw;
            }
            using (ExcelPackage excelPackage = new ExcelPackage(new MemoryStream(newFileData)))
            {
                excelPackage.Workbook.Properties.Author = "BRAVENIX";
                excelPackage.Workbook.Properties.Title = "";
                excelPackage.Workbook.Properties.Comments = "";
                ExcelWorksheet workSheet1 = excelPackage.Workbook.Worksheets[1];
                // Unlike the SQ, MH, EK and KE forms, the EY form writes MAWB as read, without
                // reMAWBCat.
                workSheet1.Cells["B5"].Value = airline_EY.MAWB;
                workSheet1.Cells["D9"].Value = airline_EY.DEST_MAWB;
                workSheet1.Cells["E5"].Value = airline_EY.SoLuong;
                workSheet1.Cells["F5"].Value = airline_EY.totalGW;

                // These formats shape how Excel shows numeric content in B5, E5 and F5; "00" shows
                // 7 as 07 and "0" shows whole numbers.
                workSheet1.Cells["B5"].Style.Numberformat.Format = "0";
                workSheet1.Cells["E5"].Style.Numberformat.Format = "00";
                workSheet1.Cells["F5"].Style.Numberformat.Format = "0";

                excelPackage.Save();
                return excelPackage.Stream;
            }
        }
    }
}

/*
 * Produces the TORTEDEX, LUX and SFMTL report workbooks and stores them on the FTP server under
 * BAOCAO. Each public Save method asks its matching Create method for a finished workbook stream,
 * then uploads the bytes with an FtpWebRequest. The TORTEDEX and LUX Create methods first download
 * a template workbook from BAOCAO/TEMP with a WebClient, fill it in memory with EPPlus and return
 * the saved package stream. The class's ftp, user and pass values are shared by every method: ftp
 * is the prefix of every URL, and user and pass sign the uploads. Template downloads sign in with
 * the FTPUsername and FTPPassword app settings instead.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using Encoder = System.Drawing.Imaging.Encoder;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Web.UI;
using System.Net;
using System.Net.Http;
using OfficeOpenXml;
using Ionic.Zip;
using OfficeOpenXml.Style;
using Newtonsoft.Json;
using System.Text;
using System.IO.Compression;

namespace IXROLIX.ThanhToan
{
    public partial class BaoCao : System.Web.UI.Page
    {
        /// <summary>
        /// Builds the TORTEDEX report from the shipment list and uploads it as
        /// BAOCAO/&lt;filename&gt;.xlsx, replacing any file of that name.
        /// </summary>
        public static void SaveAirTORTEDEXBaoCaoExcelToFTP(string filename, List<AIR_TORTEDEX_IMP> save_AIR_TORTEDEX_IMPs)
        {
            // The workbook is fully built and saved before any FTP connection is opened, so a
            // template or data error stops the method before the server is touched.
            using (Stream mStr = Create_AirTORTEDEXBaoCaoExcelFile(save_AIR_TORTEDEX_IMPs))
            {
                // ToArray below copies the whole buffer whatever the stream's Position is, so the
                // stream left at its end after Save does not need rewinding.
                MemoryStream memStream = mStr as MemoryStream;
                try
                {
                    // The parts are joined with no separator, so ftp has to end with a slash; with
                    // filename "R01" the target is ftp + "BAOCAO/R01.xlsx".
                    FtpWebRequest ftp_req = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    ftp_req.Method = WebRequestMethods.Ftp.UploadFile;
                    ftp_req.Credentials = new NetworkCredential(user, pass);
                    ftp_req.ContentLength = mStr.Length;
                    // Passive mode makes the client open the data connection, and binary mode
                    // sends the xlsx bytes without ASCII line-ending translation, which would
                    // corrupt the zip container.
                    ftp_req.UsePassive = true;
                    ftp_req.UseBinary = true;
                    ftp_req.ServicePoint.ConnectionLimit = (int)mStr.Length;
                    // Credentials and file bytes travel as plain FTP with no TLS.
                    ftp_req.EnableSsl = false;
                    using (Stream s = ftp_req.GetRequestStream())
                    {
                        byte[] data = memStream.ToArray();
                        s.Write(data, 0, data.Length);
                        s.Close();
                    }
                    // Only GetResponse finishes the transfer and reads the server's reply, so a
                    // refused upload shows up here as a WebException rather than while writing.
                    FtpWebResponse resp = (FtpWebResponse)ftp_req.GetResponse();
                    resp.Close();
                }
                catch (WebException wex)
                {
                    // Callers get a plain Exception whose message is the server's status text, not
                    // the WebException itself.
                    throw new Exception(((wex.Response as FtpWebResponse).StatusDescription));
                }
            }
        }
        /// <summary>
        /// Fills the first sheet of the TORTEDEX template, one row per shipment from row 15. Only the
        /// template supplies the header rows above it and any formulas.
        /// </summary>
        private static Stream Create_AirTORTEDEXBaoCaoExcelFile(List<AIR_TORTEDEX_IMP> cre_AIR_TORTEDEX_IMPs)
        {
            WebClient request = new WebClient();
            string temp_uri = "";
            Byte[] temp_Bytes = null;
            string temp_FilePath = "BAOCAO/TEMP";
            // These credentials come from app settings and are used only for the template
            // download. The upload signs in with user and pass.
            request.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            temp_uri = ftp + temp_FilePath + "/HCS_IXROLIX_TORTEDEX_TEMP.xlsx";
            try
            {
                // The template is read into a byte array, so the package below edits a copy in
                // memory and the file in BAOCAO/TEMP stays unchanged.
                temp_Bytes = request.DownloadData(temp_uri);
            }
            catch (WebException ex)
            {

                // A failed download is rethrown unchanged with its stack, and no workbook is
                // built.
                throw;
            }
            using (ExcelPackage package = new ExcelPackage(new MemoryStream(temp_Bytes)))
            {
                package.Workbook.Properties.Author = @"JANE";
                package.Workbook.Properties.Title = @"";
                package.Workbook.Properties.Comments = @"";

                // EPPlus of this style indexes worksheets from 1, so this is the template's first
                // sheet.
                ExcelWorksheet workSheet = package.Workbook.Worksheets[1];
                // With headers off, every public property of each shipment is written in
                // declaration order, one row per item from A15. The loop below then overwrites the
                // columns it names in those same rows.
                workSheet.Cells["A15"].LoadFromCollection(cre_AIR_TORTEDEX_IMPs, false);
                // Marks the last row of the border range. With 3 shipments the loop fills rows 15
                // to 17 and finalRow is "18".
                string finalRow = (cre_AIR_TORTEDEX_IMPs.Count + 15).ToString();
                int start_row = 15;
                string row = string.Empty;
                int number = 1;
                foreach (AIR_TORTEDEX_IMP save_AIR_TORTEDEX_IMP in cre_AIR_TORTEDEX_IMPs)
                {
                    row = start_row.ToString();
                    // Column A holds a running number from 1, stored as text, and replaces
                    // whatever the first property wrote there.
                    workSheet.Cells["A" + row].Value = number.ToString();
                    workSheet.Cells["B" + row].Value = save_AIR_TORTEDEX_IMP.MAWB;
                    workSheet.Cells["C" + row].Value = save_AIR_TORTEDEX_IMP.HAWB;
                    workSheet.Cells["D" + row].Value = save_AIR_TORTEDEX_IMP.ChuyenBayTT;
                    workSheet.Cells["E" + row].Value = save_AIR_TORTEDEX_IMP.NgayBayTT;
                    workSheet.Cells["F" + row].Value = save_AIR_TORTEDEX_IMP.GioBayTT;
                    workSheet.Cells["G" + row].Value = save_AIR_TORTEDEX_IMP.NgayXuat;
                    workSheet.Cells["H" + row].Value = save_AIR_TORTEDEX_IMP.GioXuat;
                    workSheet.Cells["H" + row].Value = save_AIR_TORTEDEX_IMP.GioXuat;
                    workSheet.Cells["I" + row].Value = save_AIR_TORTEDEX_IMP.SoKienThuc;
                    workSheet.Cells["J" + row].Value = save_AIR_TORTEDEX_IMP.SoCanThuc;
                    // K, L and T to W are set to empty strings, which blanks whatever
                    // LoadFromCollection had put in those columns.
                    workSheet.Cells["K" + row].Value = "";
                    workSheet.Cells["L" + row].Value = "";
                    workSheet.Cells["M" + row].Value = save_AIR_TORTEDEX_IMP.Code;
                    workSheet.Cells["N" + row].Value = save_AIR_TORTEDEX_IMP.MaGiaoHang;
                    workSheet.Cells["O" + row].Value = save_AIR_TORTEDEX_IMP.TachBill;
                    workSheet.Cells["P" + row].Value = save_AIR_TORTEDEX_IMP.MaKho;
                    workSheet.Cells["Q" + row].Value = save_AIR_TORTEDEX_IMP.StorageDayBefore;
                    workSheet.Cells["R" + row].Value = save_AIR_TORTEDEX_IMP.MaPhieuGiaoHang;
                    workSheet.Cells["S" + row].Value = save_AIR_TORTEDEX_IMP.TaiTrong;
                    workSheet.Cells["T" + row].Value = "";
                    workSheet.Cells["U" + row].Value = "";
                    workSheet.Cells["V" + row].Value = "";
                    workSheet.Cells["W" + row].Value = "";
                    // Math.Round with no mode rounds halves to the even neighbour, so a Facility
                    // of 2.5 becomes 2 and 3.5 becomes 4.
                    workSheet.Cells["X" + row].Value = System.Math.Round(save_AIR_TORTEDEX_IMP.Facility);
                    workSheet.Cells["Y" + row].Value = save_AIR_TORTEDEX_IMP.SplitHAWB;
                    workSheet.Cells["Z" + row].Value = save_AIR_TORTEDEX_IMP.StorageCharge;
                    workSheet.Cells["AA" + row].Value = save_AIR_TORTEDEX_IMP.ReMark;
                    // BG is column 59, outside the 1 to 28 range that gets borders below, so this
                    // value is written with no border styling.
                    workSheet.Cells["BG" + row].Value = save_AIR_TORTEDEX_IMP.CM;
                    start_row++;
                    number++;
                }
                // Columns 1 to 28 span A to AA. With an empty list the range is just row 15, so
                // that row still gets borders.
                using (ExcelRange r = workSheet.Cells[15, 1, Convert.ToInt32(finalRow), 28])
                {
                    r.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    r.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    // Thin side lines with a dotted bottom give every row in the range a light
                    // divider. Top borders keep whatever the template set.
                    r.Style.Border.Bottom.Style = ExcelBorderStyle.Dotted;
                }
                package.Save();
                // After Save, package.Stream holds the finished workbook that the Save method
                // uploads.
                return package.Stream;
            }
        }

        /// <summary>
        /// Same upload steps as the TORTEDEX report, for the LUX workbook with its two data lists.
        /// </summary>
        public static void SaveAirLUXBaoCaoExcelToFTP(string filename, List<AIR_LUX_IMP> save_AIR_LUX_IMPs, List<AIR_LUX_AIRMOBILE> save_AIR_LUX_AIRMOBILEs)
        {
            // Uses the same target path, transfer settings and error conversion as the TORTEDEX
            // upload.
            using (Stream mStr = Create_AirLUXBaoCaoExcelFile(save_AIR_LUX_IMPs, save_AIR_LUX_AIRMOBILEs))
            {
                MemoryStream memStream = mStr as MemoryStream;
                try
                {
                    FtpWebRequest ftp_req = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    ftp_req.Method = WebRequestMethods.Ftp.UploadFile;
                    ftp_req.Credentials = new NetworkCredential(user, pass);
                    ftp_req.ContentLength = mStr.Length;
                    ftp_req.UsePassive = true;
                    ftp_req.UseBinary = true;
                    ftp_req.ServicePoint.ConnectionLimit = (int)mStr.Length;
                    ftp_req.EnableSsl = false;
                    using (Stream s = ftp_req.GetRequestStream())
                    {
                        byte[] data = memStream.ToArray();
                        s.Write(data, 0, data.Length);
                        s.Close();
                    }
                    FtpWebResponse resp = (FtpWebResponse)ftp_req.GetResponse();
                    resp.Close();
                }
                catch (WebException wex)
                {
                    throw new Exception(((wex.Response as FtpWebResponse).StatusDescription));
                }
            }
        }
        /// <summary>
        /// Downloads the LUX template, writes the import list from A16 on the first sheet and the
        /// airmobile list from A4 on the second, recalculates the third sheet and returns the saved
        /// package stream.
        /// </summary>
        private static Stream Create_AirLUXBaoCaoExcelFile(List<AIR_LUX_IMP> cre_AIR_LUX_IMPs, List<AIR_LUX_AIRMOBILE> cre_AIR_LUX_AIRMOBILEs)
        {
            WebClient request = new WebClient();
            string temp_uri = "";
            Byte[] temp_Bytes = null;
            string temp_FilePath = "BAOCAO/TEMP";
            request.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            temp_uri = ftp + temp_FilePath + "/HCS_IXROLIX_LUX_TEMP.xlsx";
            try
            {
                temp_Bytes = request.DownloadData(temp_uri);
            }
            catch (WebException ex)
            {

                throw;
            }
            using (ExcelPackage package = new ExcelPackage(new MemoryStream(temp_Bytes)))
            {
                package.Workbook.Properties.Author = @"JANE";
                package.Workbook.Properties.Title = @"";
                package.Workbook.Properties.Comments = @"";

                ExcelWorksheet workSheet = package.Workbook.Worksheets[1];
                // The template has to contain at least three sheets, because the second and third
                // are used by position.
                ExcelWorksheet workSheetAM = package.Workbook.Worksheets[2];
                ExcelWorksheet workSheetDecl = package.Workbook.Worksheets[3];

                // Column order on both sheets follows the property declaration order of each item
                // type, and no header rows are written.
                workSheet.Cells["A16"].LoadFromCollection(cre_AIR_LUX_IMPs, false);
                workSheetAM.Cells["A4"].LoadFromCollection(cre_AIR_LUX_AIRMOBILEs, false);

                string finalRow = (cre_AIR_LUX_IMPs.Count + 15).ToString();
                string finalRowAM = (cre_AIR_LUX_AIRMOBILEs.Count + 3).ToString();
                int start_row = 16;
                foreach (AIR_LUX_IMP save_AIR_LUX_IMP in cre_AIR_LUX_IMPs)
                {
                    start_row++;
                }

                // Only the third sheet's formulas are evaluated here, so the cached results saved
                // in the file reflect the rows just loaded.
                workSheetDecl.Calculate();
                package.Save();
                return package.Stream;
            }
        }

        /// <summary>
        /// Uploads the workbook stream from Create_AirSFMTLBaoCaoExcelFile for the two SFMTL lists
        /// to BAOCAO/filename.xlsx, with the same FTP settings as the other Save methods.
        /// </summary>
        public static void SaveAirSFMTLBaoCaoExcelToFTP(string filename, List<AIR_SFMTL_IMP> save_AIR_SFMTL_IMPs, List<AIR_SFMTL_AIRMOBILE> save_AIR_SFMTL_AIRMOBILEs)
        {
            using (Stream mStr = Create_AirSFMTLBaoCaoExcelFile(save_AIR_SFMTL_IMPs, save_AIR_SFMTL_AIRMOBILEs))
            {
                MemoryStream memStream = mStr as MemoryStream;
                try
                {
                    FtpWebRequest ftp_req = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    ftp_req.Method = WebRequestMethods.Ftp.UploadFile;
                    ftp_req.Credentials = new NetworkCredential(user, pass);
                    ftp_req.ContentLength = mStr.Length;
                    ftp_req.UsePassive = true;
                    ftp_req.UseBinary = true;
                    ftp_req.ServicePoint.ConnectionLimit = (int)mStr.Length;
                    ftp_req.EnableSsl = false;
                    using (Stream s = ftp_req.GetRequestStream())
                    {
                        byte[] data = memStream.ToArray();
                        s.Write(data, 0, data.Length);
                        s.Close();
                    }
                    FtpWebResponse resp = (FtpWebResponse)ftp_req.GetResponse();
                    resp.Close();
                }
                catch (WebException wex)
                {
                    // As in the other uploads, the FTP server's status text becomes the message of
                    // a plain Exception.
                    throw new Exception(((wex.Response as FtpWebResponse).StatusDescription));
                }
            }
        }
    }
}

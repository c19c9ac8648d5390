/*
 * Serves two script-callable JSON web methods for a transport report. Each one runs a stored
 * procedure through siud.ScripSIUD and reads the first result table. The first returns only the
 * carrier names. The second maps each row to a CHI_TIET_VAN_TAI record and then calls
 * SaveChiTietVanTaiBaoCaoExcelToFTP. That call downloads an Excel template over FTP, fills it from
 * row 6 down, and uploads the finished workbook back under BAOCAO/ with the caller's file name.
 * The price columns are always written blank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Web.Services;
using System.Web.Script.Services;
using System.Net;
using System.IO;
using OfficeOpenXml;
using Newtonsoft.Json;

namespace IXROLIX.ThanhToan
{
    public partial class BaoCao : System.Web.UI.Page
    {
        /// <summary>
        /// Returns one record per row of the first result table, with only DonViVanChuyen filled.
        /// It returns an empty list when the procedure yields no table or no rows.
        /// </summary>
        [WebMethod()]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<CHI_TIET_VAN_TAI_NHA_CUNG_CAP_VAN_TAI> ReVanTaiBaoCao_DonViVanChuyen(cs.HamDungChung.ajaxGet ajaxGet)
        {
            cs.Pr pr = new cs.Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            List<CHI_TIET_VAN_TAI_NHA_CUNG_CAP_VAN_TAI> l_CHI_TIET_VAN_TAI_NHA_CUNG_CAP_VAN_TAI = new List<CHI_TIET_VAN_TAI_NHA_CUNG_CAP_VAN_TAI>();
            // The parameter list is built from the fixed value "0", so the result does not depend
            // on the incoming ajaxGet5-style arguments.
            pr.THANHTOAN_BAOCAO_DONVIVANTAIParameter("0");
            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Bang_ke_chi_tiet_van_tai_donvivanchuyen", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
                if (ds.Tables[0].Rows.Count != 0)
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        l_CHI_TIET_VAN_TAI_NHA_CUNG_CAP_VAN_TAI.Add(new CHI_TIET_VAN_TAI_NHA_CUNG_CAP_VAN_TAI
                        {
                            DonViVanChuyen = ds.Tables[0].Rows[i]["DonViVanChuyen"].ToString()
                        });
                    }
            return l_CHI_TIET_VAN_TAI_NHA_CUNG_CAP_VAN_TAI;
        }

        /// <summary>
        /// Builds the report rows from the four filter values get1 to get4 and uploads them as an
        /// Excel file named by get5. get3 also goes to the workbook builder as dichvu. It returns
        /// "ok" whenever nothing throws, including when the procedure yields no table and so no
        /// file is uploaded.
        /// </summary>
        [WebMethod()]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string ReChiTietVanTaiBaoCao(cs.HamDungChung.ajaxGet5 ajaxGet5)
        {
            cs.Pr pr = new cs.Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            List<CHI_TIET_VAN_TAI> l_CHI_TIET_VAN_TAI = new List<CHI_TIET_VAN_TAI>();
            pr.THANHTOAN_BAOCAO_BANG_KE_CHI_TIET_VAN_TAI(ajaxGet5.get1, ajaxGet5.get2, ajaxGet5.get3, ajaxGet5.get4);
            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Bang_ke_chi_tiet_van_tai_InsertTable", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        l_CHI_TIET_VAN_TAI.Add(new CHI_TIET_VAN_TAI
                        {
                            Ngay = returnDateTime(ds.Tables[0].Rows[i]["Ngay"].ToString(), "dt"),
                            DonViVanTai = ds.Tables[0].Rows[i]["DonViVanTai"].ToString().Trim(),
                            KhachHang = ds.Tables[0].Rows[i]["KhachHang"].ToString().Trim(),
                            BienKiemSoat_KeHoach = ds.Tables[0].Rows[i]["BienKiemSoat_KeHoach"].ToString().Trim(),
                            TaiTrong_KeHoach = ds.Tables[0].Rows[i]["TaiTrong_KeHoach"].ToString().Trim(),
                            BienKiemSoat_ThucTe = ds.Tables[0].Rows[i]["BienKiemSoat_ThucTe"].ToString().Trim(),
                            TaiTrong_ThucTe = ds.Tables[0].Rows[i]["TaiTrong_ThucTe"].ToString().Trim(),
                            DiemDongHang = ds.Tables[0].Rows[i]["DiemDongHang"].ToString().Trim(),
                            DiemTraHang = ds.Tables[0].Rows[i]["DiemTraHang"].ToString().Trim(),
                            GiaBan = "",
                            GiaMua = "",
                            ChiPhiPhatSinh = "",
                            Ghichu = ds.Tables[0].Rows[i]["Ghichu"].ToString().Trim(),
                            Loai = ds.Tables[0].Rows[i]["Loai"].ToString().Trim(),
                            MAWB = ds.Tables[0].Rows[i]["MAWB"].ToString().Trim(),
                            HAWB = ds.Tables[0].Rows[i]["HAWB"].ToString().Trim(),
                            SoKien = ds.Tables[0].Rows[i]["SoKien"].ToString().Trim(),
                            TrongLuong = ds.Tables[0].Rows[i]["TrongLuong"].ToString().Trim(),
                            MaDiaDiemNhan = ds.Tables[0].Rows[i]["MaDiaDiemNhan"].ToString().Trim(),
                            NgayGioXeVe = returnDateTime(ds.Tables[0].Rows[i]["NgayGioXeVe"].ToString().Trim(), "dt"),
                            DonViVanTai1 = ds.Tables[0].Rows[i]["DonViVanTai1"].ToString().Trim()
                        });
                    }
                }
                // Runs only when at least one table came back. An empty table still produces and
                // uploads a workbook with no data rows.
                SaveChiTietVanTaiBaoCaoExcelToFTP(ajaxGet5.get5, l_CHI_TIET_VAN_TAI, ajaxGet5.get3);
            }
            return "ok";
        }

        /// <summary>
        /// Accepts a name only if it is non-empty, contains none of the platform's invalid
        /// file-name characters (on Windows these include '/' and '\'), and has no '%'. The name
        /// therefore cannot add path segments or percent-escapes to the FTP URL built from it.
        /// </summary>
        private static bool IsPlainFileName(string name)
        {
            return !string.IsNullOrEmpty(name)
                && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
                && name.IndexOf('%') < 0;
        }

        /// <summary>
        /// Checks the name first, then builds the workbook stream and uploads it to ftp + "BAOCAO/"
        /// + filename + ".xlsx". A name such as "report_01" becomes ".../BAOCAO/report_01.xlsx".
        /// </summary>
        public static void SaveChiTietVanTaiBaoCaoExcelToFTP(string filename, List<CHI_TIET_VAN_TAI> l_CHI_TIET_VAN_TAI, string dichvu)
        {
            if (!IsPlainFileName(filename))
            {
                throw new ArgumentException("Invalid file name.", "filename");
            }
            Stream stream = Create_ChiTietVanTaiBaoCaoExcelFile(l_CHI_TIET_VAN_TAI, dichvu);
            using (stream)
            {
                // The upload writes the bytes of this MemoryStream view, while ContentLength is
                // taken from the same stream's Length.
                MemoryStream str = stream as MemoryStream;
                try
                {
                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftp + @"BAOCAO/" + filename + ".xlsx");
                    request.Method = WebRequestMethods.Ftp.UploadFile;
                    request.Credentials = new NetworkCredential(user, pass);
                    request.ContentLength = stream.Length;
                    // The transfer uses passive mode, binary type and no SSL.
                    request.UsePassive = true;
                    request.UseBinary = true;
                    request.ServicePoint.ConnectionLimit = (int)stream.Length;
                    request.EnableSsl = false;
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        byte[] buffer = str.ToArray();
                        requestStream.Write(buffer, 0, buffer.Length);
                        requestStream.Close();
                    }
                    // Getting the response completes the FTP upload, and a server rejection
                    // surfaces here as a WebException.
                    FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                    response.Close();
                }
                catch (WebException ex)
                {
                    // Rethrows with the FTP server's status text when the failure carries an
                    // FtpWebResponse, and with the exception message otherwise. The original
                    // exception is kept as the inner exception.
                    FtpWebResponse ftpResponse = ex.Response as FtpWebResponse;
                    throw new Exception(ftpResponse != null ? ftpResponse.StatusDescription : ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Downloads the template KIEM_SOAT_VAN_TAI_TEMP.xlsx from BAOCAO/TEMP, writes one row per
        /// record into the sheet at index 1, applies formats and borders, and returns the saved
        /// package stream.
        /// </summary>
        private static Stream Create_ChiTietVanTaiBaoCaoExcelFile(List<CHI_TIET_VAN_TAI> l_CHI_TIET_VAN_TAI, string dichvu)
        {
            WebClient request = new WebClient();
            string FULURLMAUEXCEL = "";
            byte[] newFileData = null;

            string HOMEFTP = @"BAOCAO/TEMP";

            // The template download uses the FTPUsername and FTPPassword app settings.
            request.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);

            FULURLMAUEXCEL = ftp + HOMEFTP + @"/KIEM_SOAT_VAN_TAI_TEMP.xlsx";

            try
            {
                // A failed download rethrows the WebException unchanged, so no workbook is built.
                newFileData = request.DownloadData(FULURLMAUEXCEL);
            }
            catch (WebException)
            {

                throw;
            }
            using (ExcelPackage p = new ExcelPackage(new MemoryStream(newFileData)))
            {
                //GHI VAO TEMPLATE
                p.Workbook.Properties.Author = "Alex Sample";
                p.Workbook.Properties.Title = "";
                p.Workbook.Properties.Comments = "";
                ExcelWorksheet ws = p.Workbook.Worksheets[1];
                // Rows 1 to 5 are left as the template has them, and records fill rows 6, 7, 8 and
                // so on in list order.
                int i = 6;
                foreach (var item in l_CHI_TIET_VAN_TAI)
                {
                    ws.Cells["A" + i.ToString()].Value = item.Ngay;
                    ws.Cells["B" + i.ToString()].Value = item.DonViVanTai;
                    ws.Cells["C" + i.ToString()].Value = item.KhachHang;
                    ws.Cells["D" + i.ToString()].Value = item.NgayGioXeVe;
                    ws.Cells["E" + i.ToString()].Value = item.DonViVanTai1;
                    ws.Cells["F" + i.ToString()].Value = item.BienKiemSoat_KeHoach;
                    ws.Cells["G" + i.ToString()].Value = item.TaiTrong_KeHoach;
                    ws.Cells["H" + i.ToString()].Value = item.BienKiemSoat_ThucTe;
                    ws.Cells["I" + i.ToString()].Value = item.TaiTrong_ThucTe;
                    ws.Cells["J" + i.ToString()].Value = item.DiemDongHang;
                    ws.Cells["K" + i.ToString()].Value = item.DiemTraHang;
                    ws.Cells["L" + i.ToString()].Value = item.MaDiaDiemNhan;
                    // GiaBan, GiaMua and ChiPhiPhatSinh arrive as empty strings, so columns M to O
                    // are blank.
                    ws.Cells["M" + i.ToString()].Value = item.GiaBan;
                    ws.Cells["N" + i.ToString()].Value = item.GiaMua;
                    ws.Cells["O" + i.ToString()].Value = item.ChiPhiPhatSinh;
                    ws.Cells["P" + i.ToString()].Value = item.Ghichu;
                    ws.Cells["Q" + i.ToString()].Value = item.Loai;
                    ws.Cells["R" + i.ToString()].Value = item.MAWB;
                    ws.Cells["S" + i.ToString()].Value = item.HAWB;
                    ws.Cells["T" + i.ToString()].Value = item.SoKien;
                    ws.Cells["U" + i.ToString()].Value = item.TrongLuong;
                    i++;
                }
                // j is the last data row, which is the count plus 5. For example, 3 records occupy
                // rows 6 to 8, so j is "8". With no records j is "6", so the ranges below still
                // cover one row.
                string j;
                if (l_CHI_TIET_VAN_TAI.Count != 0)
                {
                    j = (l_CHI_TIET_VAN_TAI.Count + 5).ToString();
                }
                else
                {
                    j = "6";
                }
                // Columns A and D hold the two converted date values and get a day/month/year
                // hour:minute format.
                ws.Cells["A6:A" + j].Style.Numberformat.Format = "dd/MM/yyyy HH:mm";
                ws.Cells["D6:D" + j].Style.Numberformat.Format = "dd/MM/yyyy HH:mm";
                // Thin borders and centring reach only columns A to P. Columns Q to U receive data
                // but none of this styling.
                using (ExcelRange an = ws.Cells["A6:P" + j])
                {
                    an.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    an.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    an.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    an.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    an.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    an.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                }
                // Save writes the workbook into the package's stream, and that stream is returned
                // for the upload.
                p.Save();
                return p.Stream;
            }
        }
    }
}

/*
 * Produces an Excel report on an FTP server and prints shipment labels on a network printer
 * through two static page methods. For the report, a template workbook is downloaded from FTP,
 * filled in memory with EPPlus and uploaded back to a fixed report path, all within one request.
 * For the label, one row of label data is loaded from a stored procedure, turned into a ZPL
 * command string and written over a raw TCP socket to the printer address the client gives, as
 * many times as the client asks. The FTP upload and the template download read the same
 * appSettings keys.
 */
using System;
using System.Net.Sockets;
using System.Web;
using System.IO;
using System.Net;
using System.Collections.Generic;
using OfficeOpenXml;
using System.Data;
using IXROLIX.cs;
using System.Linq;
using System.Text;
using System.Web.Services;
using IXROLIX;

namespace IXROLIX
{
    public partial class KeHoachDetails : System.Web.UI.Page
    {
        static SIUD siud = new SIUD();
        /// <summary>
        /// Read once, when the type is first initialised, and kept for the life of the application
        /// domain.
        /// </summary>
        static string user = System.Configuration.ConfigurationManager.AppSettings["FTPUsername"];
        static string pass = System.Configuration.ConfigurationManager.AppSettings["FTPPassword"];
        /// <summary>
        /// Every FTP path here is built under this OTHER/ folder: the template is at
        /// OTHER/BAOCAO/TEMP/Bookng_TEMP.xlsx and the report at OTHER/BAOCAO/Report_Kehoach.xlsx.
        /// </summary>
        static string ftp = System.Configuration.ConfigurationManager.AppSettings["FTPServer"] + "OTHER/";
        protected void Page_Load(object sender, EventArgs e)
        {
            
           
        }

        public class IntemLabel
        {
            public string AirlinesName { get; set; }
            public string MAWB { get; set; }
            public string HAWB { get; set; }
            public string DestHAWB { get; set; }
            public string DestMAWB { get; set; }
            public string DestTRANSIT { get; set; }
            public string EST_PCS { get; set; }
            public string EST_PCSTotal { get; set; }
            public string FWD { get; set; }
            public string PO { get; set; }
            public string IATADesignator { get; set; }
            public string EST_PCS_HAWB { get; set; }
            public string SoKien { get; set; }
        }

        /// <summary>
        /// Rows written into the report. LoadFromCollection writes the public properties as columns
        /// in declaration order, so reordering or adding a property shifts the columns relative to
        /// the template.
        /// </summary>
        public class ChiTietKeHoachBooking
        {
            public string SoMawb { get; set; }
            public string SoHawb { get; set; }
            public string SoShipment { get; set; }
            public string KichThuoc { get; set; }
            public string SoKien { get; set; }
            public string TrongLuong { get; set; }
            public string ViTri { get; set; }
            public string FWD { get; set; }
            public string GhiChuDNN { get; set; }
            public string SoDNN { get; set; }
            public string NgayNhap { get; set; }
            public string GioNhap { get; set; }
            public string NgayGioCanXong { get; set; }
        }

        /// <summary>
        /// The client's JSON array binds to datas. The file name is always Report_Kehoach, so every
        /// call targets the same path as the one before it.
        /// </summary>
        [WebMethod]
        public static void KeHoach_Report(List<ChiTietKeHoachBooking> datas)
        {
            Save_KeHoach_ReportExcelToFTP("Report_Kehoach", datas);
        }

        public static void Save_KeHoach_ReportExcelToFTP(string filename, List<ChiTietKeHoachBooking> datas)
        {
            // The returned package stream is cast to MemoryStream because the upload sends its
            // whole buffer through ToArray.
            using (Stream stream = Create_Kehoach_ReportExcelFile(datas))
            {
                var ms = stream as MemoryStream;
                try
                {
                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    request.Method = WebRequestMethods.Ftp.UploadFile;
                    request.Credentials = new NetworkCredential(user, pass);
                    request.ContentLength = stream.Length;
                    request.UsePassive = true;
                    request.UseBinary = true;
                    request.ServicePoint.ConnectionLimit = (int)stream.Length;
                    request.EnableSsl = false;

                    using (Stream requestStream = request.GetRequestStream())
                    {
                        byte[] rqStream = ms.ToArray();
                        requestStream.Write(rqStream, 0, rqStream.Length);
                        requestStream.Close();
                    }
                    FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                    response.Close();
                }
                catch (WebException ex)
                {
                    // Rethrows as a plain Exception whose message is the FTP status text when a
                    // response exists, otherwise the WebException message. The original exception
                    // stays as InnerException.
                    throw new Exception((ex.Response as FtpWebResponse) != null ? (ex.Response as FtpWebResponse).StatusDescription : ex.Message, ex);
                }

            }
        }

        /// <summary>
        /// If the template download fails, the WebException reaches the caller unchanged and
        /// nothing is uploaded.
        /// </summary>
        public static Stream Create_Kehoach_ReportExcelFile(List<ChiTietKeHoachBooking> datas)
        {
            WebClient request = new WebClient();
            string filePath = "";
            byte[] newFileData = null;
            string ftpfilesub = "BAOCAO/TEMP";
            request.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            filePath = ftp + ftpfilesub + "/Bookng_TEMP.xlsx";
            try
            {
                newFileData = request.DownloadData(filePath);
            }
            catch (WebException)
            {
                throw;
            }

            // The package wraps a MemoryStream over the downloaded bytes, so the template file on
            // the server is never changed.
            using (var p = new ExcelPackage(new MemoryStream(newFileData)))
            {
                p.Workbook.Properties.Author = "Planner";
                p.Workbook.Properties.Title = "";
                p.Workbook.Properties.Comments = "";
                ExcelWorksheet uatsheet = p.Workbook.Worksheets[1];
                // Data starts at row 2, column 1, with no header row (false), so the template's
                // row 1 stays. For example, three items fill rows 2 to 4.
                uatsheet.Cells[2, 1].LoadFromCollection(datas, false);
                p.Save();
                return p.Stream;
            }
        } 

        /// <summary>
        /// get1 and get2 select the label data, get3 is the printer's IP address and get4 is the
        /// copy count. The port is fixed at 9100.
        /// </summary>
        [WebMethod]
        public static string ReLabelMAWBDHL(cs.HamDungChung.ajaxGet5 ajaxGet5)
        {
            string ip = ajaxGet5.get3;
            int port = 9100;

            Pr pr = new Pr();
            // Action "0" with the two identifiers. Only the first row of the first result table is
            // used.
            pr.IntemDRAVARIO("0", ajaxGet5.get1, ajaxGet5.get2);
            DataSet ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_intemdhl_capnhatvitri", "swp", pr.pname, pr.pvalue);

            string AirlinesName = "";
            string MAWB = "";
            string HAWB = "";
            string DestHAWB = "";
            string DestMAWB = "";
            string DestTRANSIT = "";
            string EST_PCS = "";
            string EST_PCSTotal = "";
            string FWD = "";
            string PO = "";
            string IATADesignator = "";
            string EST_PCS_Hawb = "";
            string soKien = "";
            string kien = "";
            string kien1 = "";
            string privateCmd = "";

            // lấy dữ liệu từ db
            if (ds != null && ds.Tables.Count >= 1)
            {
                // Reached only when the DataSet has a table; otherwise nothing is printed and the
                // method answers "ok". A first table with no rows throws here, outside the try
                // below.
                AirlinesName = ds.Tables[0].Rows[0]["AirlinesName"].ToString().Trim();
                MAWB = ds.Tables[0].Rows[0]["MAWB"].ToString().Trim();
                HAWB = ds.Tables[0].Rows[0]["HAWB"].ToString().Trim();
                DestHAWB = ds.Tables[0].Rows[0]["DestHAWB"].ToString().Trim();
                DestMAWB = ds.Tables[0].Rows[0]["DestMAWB"].ToString().Trim();
                DestTRANSIT = ds.Tables[0].Rows[0]["DestTRANSIT"].ToString().Trim();
                EST_PCS = ds.Tables[0].Rows[0]["EST_PCS"].ToString().Trim();
                EST_PCSTotal = ds.Tables[0].Rows[0]["EST_PCSTotal"].ToString().Trim();
                FWD = ds.Tables[0].Rows[0]["FWD"].ToString().Trim();
                PO = ds.Tables[0].Rows[0]["PO"].ToString().Trim();
                IATADesignator = ds.Tables[0].Rows[0]["IATADesignator"].ToString().Trim();
                EST_PCS_Hawb = ds.Tables[0].Rows[0]["EST_PCS_HAWB"].ToString().Trim();
                soKien = ds.Tables[0].Rows[0]["SoKien"].ToString().Trim();
                kien = ds.Tables[0].Rows[0]["Kien"].ToString().Trim();
                kien1 = ds.Tables[0].Rows[0]["Kien1"].ToString().Trim();

                    // Kien1 and Kien must be integer text: int.Parse throws on a blank value, and
                    // the try below does not catch it. Kien1 is padded to five digits and Kien to
                    // four, so 7 becomes "00007" and 12 becomes "0012".
                    int item1 = int.Parse(kien1);
                    string item1_str = item1.ToString("D5");
                    int item = int.Parse(kien);
                    string item_star = item.ToString("D4");
                    // sau khi get đc dữ liệu, gửi command tới máy in
                    privateCmd =
                            "^XA" +
                            "^FO500,1100^GFA,6327,6327,37,,::::::::::::::::::::::::::::::::::::::::::::::::::::::V07QFEL0KFE007KF80LF8,V0SFCJ01KFE007KF01LF,U01TFJ01KFC00KFE01KFE,U03TF8I03KF801KFC03KFC,U03TFCI07KF001KFC07KFC,U07TFEI0LF003KF80LF8,U0UFEI0KFE007KF00LF,T01VF001KFC00KFE01KFE,T01VF003KF800KFE03KFE,T03VF007KF801KFC07KFC,T07VF007KF003KF807KF8,gK03KF00KFE007KF80LF8,gK03KF01TF01LF,gK03JFE01SFE01KFE,W07KF007JFC03SFC03KFC,W0KFE00KFC07SFC07KFC,W0KFE01KF80TF80LF8,V01KFC01KF00TF00LF,V03KF803JFE01SFE01KFE,V07KF007JFE03SFE03KFE,V07KF007JFC07SFC07KFC,V0KFE,U01KFC,U03KFE,K07NFC3RFE03KFC00KFE03RFE1MF,K07NF87RFC03KF801KFC03RFC3MF,U0SF807KF003KFC07RF8,U0SF00KFE003KF80SF8,K07MFC1RFE01KFE007KF00SF0NF,K07MFC3RFC01KFC00KFE01RFE1NF,K07MF87RF803KF801KFE01RFE1NF,T07QFE007KF001KFC00RFC,T0RFC00LF003KF800RF8,K07LFE1QFEI0KFE007KFI07QF0OF,K07LFC3QF8001KFC00LFI01QF0OF,K07LF83PFJ01KF800KFEJ01OFE1OF,,::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::" +
                            "^FS" +

                            "^PW800" +
                            "^LL1200" +
                            "^CI28" +

                            "^FO50,5^A0N,20,20^FDAirline^FS" +
                            "^FO50,20^GB800,150,100^FS" +
                            "^FO200,70^FR^A0N,80,80^FD" + AirlinesName + "^FS" +

                            "^FO150,190^BY3^BCN,180,Y,N,N^FD" + MAWB + item1_str + "^FS" +

                            "^FO50,405^GB800,5,5^FS" +

                            "^FO50,420^A0N,20,20^FDMaster Air Waybill Number^FS" +
                            "^FO180,455^A0N,90,90^FD" + CutMAWB(MAWB) + "^FS" +

                            "^FO50,535^GB800,5,5^FS" +

                            "^FO50,545^A0N,20,20^FDDestination^FS" +
                            "^FO200,575^A0N,75,75^FD" + DestMAWB + "^FS" +

                            "^FO400,535^GB5,110,5^FS" +

                            "^FO405,545^A0N,20,20^FDTotal No. of Pieces^FS" +
                            "^FO500,575^A0N,75,75^FD" + EST_PCSTotal + "^FS" +

                            "^FO50,640^GB800,5,5^FS" +

                            "^FO150,670^BY3^BCN,180,Y,N,N^FDH" + HAWB + "+Y" + item_star + "+^FS" +

                            "^FO50,920^GB800,5,5^FS" +

                            "^FO50,935^A0N,20,20^FDHouse Air Waybill Number^FS" +
                            "^FO250,960^A0N,90,90^FD" + HAWB + "^FS" +

                            "^FO50,1035^GB800,5,5^FS" +

                            "^FO50,1050^A0N,20,20^FDOrigin^FS" +
                            "^FO100,1070^A0N,65,65^FDHAN^FS" +

                            "^FO300,1040^GB5,85,5^FS" +

                            "^FO320,1050^A0N,20,20^FDDestination^FS" +
                            "^FO350,1070^A0N,65,65^FD" + DestHAWB + "^FS" +

                            "^FO550,1040^GB5,85,5^FS" +

                            "^FO570,1050^A0N,20,20^FDTotal No. of HAWB pieces^FS" +
                            "^FO600,1070^A0N,65,65^FD" + EST_PCS_Hawb + "^FS" +

                            "^FO50,1120^GB800,5,5^FS" +
                            "^FO50,1140^A0N,20,20^FDService Type^FS^" +
                            "^FO400,1120^GB5,50,5^FS" +
                            "^XZ";
                // The string above is ZPL for an 800-dot-wide, 1200-dot-long label with UTF-8 text
                // (^CI28). It holds a black bar with the airline name printed reversed (^FR), and
                // a Code 128 barcode of MAWB followed by the padded Kien1. Below come the MAWB
                // formatted by CutMAWB, the destination and piece totals, and a second Code 128
                // barcode built as "H" + HAWB + "+Y" + padded Kien + "+", for example H123+Y0012+
                // for HAWB 123 and Kien 12.
                try
                {
                    // A connection or write failure is caught below, and the method returns "lỗi"
                    // instead of "ok".
                    using (var client = new TcpClient(ip, port))
                    using (var stream = client.GetStream())
                    {

                        // get4 is parsed at each loop test, and the same label is written that
                        // many times over one connection. A value of 0 prints nothing, and
                        // non-numeric text throws, which the catch turns into "lỗi".
                        for (int i = 0; i < int.Parse(ajaxGet5.get4); i++)
                        {
                            // UTF-8 bytes agree with the ^CI28 encoding set inside the label.
                            byte[] data = Encoding.UTF8.GetBytes(privateCmd);

                            stream.Write(data, 0, data.Length);
                        }

                        stream.Close();
                    }

                }
                catch
                {
                    return "lỗi";
                }

            }
            return "ok";
        }

        /// <summary>
        /// Formats a MAWB as a three-character prefix, a dash and the next eight characters, so
        /// "12345678901" becomes "123-45678901". Input shorter than 11 characters throws
        /// ArgumentOutOfRangeException, and characters after the eleventh are dropped.
        /// </summary>
        public static string CutMAWB(string input)
        {
            string result = input.Substring(0, 3) + "-" + input.Substring(3, 8);

            return result;
        }
    }
}

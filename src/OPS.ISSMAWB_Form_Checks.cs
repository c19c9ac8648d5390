/*
 * Builds an Excel MAWB form from stored-procedure results and uploads it over FTP; it also records
 * and reads per-MAWB document checks. OPS_Form_ISSMAWB reads the procedure's result tables into a
 * listISSMAWB, then Save_OPS_Form_ISSMAWB gets the filled workbook stream from
 * Create_OPS_Form_ISSMAWB and uploads it under the BAOCAO folder. The workbook starts from a
 * template downloaded from the TEMP folder, and its file name travels through the thread-static
 * excel_temp, so it must be set on the same thread before Create runs. updateMAWBCheck and
 * reOPSCheck write and read check state through a second procedure, and the static helpers
 * reformat MAWB numbers and date strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using System.Net;

using System.IO;
using OfficeOpenXml;
using OfficeOpenXml.Drawing;
using IXROLIX.cs;
using Newtonsoft.Json;
using static IXROLIX.cs.HamDungChung;
using System.Web.Services;

namespace IXROLIX
{
    public partial class OPS : System.Web.UI.Page
    {
        public partial class OPSReViews
        {
            public string Id { get; set; }
            public string MAWB { get; set; }
            public string FLTNO { get; set; }
            public string FLTDatetime { get; set; }
            public string DEST_MAWB { get; set; }
            public string FWD { get; set; }

            public string HAWB { get; set; }
            public string DEST_HAWB { get; set; }
            public string DO { get; set; }
            public string PO { get; set; }
            public string SR { get; set; }

            public string PLT { get; set; }
            public string CTN { get; set; }
            public string QTY { get; set; }
            public string GW { get; set; }
            public string DIM { get; set; }
            public string MODEL { get; set; }

            public string REMARK_MAWB { get; set; }
            public string REMARK_DO { get; set; }
            public string SLIDateTime { get; set; }
            public string SLI { get; set; }
            public string LABEL { get; set; }
            public string DOC { get; set; }

            public string TRUCK_ID { get; set; }
            public string TRUCKDatetime { get; set; }
            public string SITE { get; set; }
            public string SOP { get; set; }
            public string ICT { get; set; }

            public string PICKUP_DATETIME { get; set; }
            public string HienThi { get; set; }

            public string NguoiTao { get; set; }
            public string NgayTao { get; set; }
            public string NguoiSua { get; set; }
            public string NgaySua { get; set; }

            public string FullName2 { get; set; }

            public string CNEE { get; set; }
            public string CNEE_Add { get; set; }
            public string SHIPPER { get; set; }
            public string SHIPPER_Add { get; set; }

            public string CNEEPhu { get; set; }
            public string CNEE_AddPhu { get; set; }
            public string SHIPPERPhu { get; set; }
            public string SHIPPER_AddPhu { get; set; }

            public string NOTIFY { get; set; }
            public string COMMODITY { get; set; }
            public string NOTIFY_Add { get; set; }

            public string Warehouse { get; set; }

            public string COMMODITYPhu { get; set; }
            public string NOTIFYPhu { get; set; }
        }

        public class Airline_QR
        {
            public string MAWB { get; set; }
            public string SoLuong { get; set; }
            public string totalGW { get; set; }
            public string DEST_MAWB { get; set; }
            public string PORT { get; set; }
        }

        public class Airline_EY
        {
            public string MAWB { get; set; }
            public string SoLuong { get; set; }
            public string totalGW { get; set; }
            public string DEST_MAWB { get; set; }
        }

        public class Airline_KE
        {
            public string MAWB { get; set; }
            public string SoLuong { get; set; }
            public string totalGW { get; set; }
            public string DEST_MAWB { get; set; }
            public string COMMODITY { get; set; }
        }

        public class Airline_EK
        {
            public string MAWB { get; set; }
            public string SoLuong { get; set; }
            public string totalGW { get; set; }
            public string DEST_MAWB { get; set; }
            public string COMMODITY { get; set; }
        }

        public class Airline_MH
        {
            public string MAWB { get; set; }
            public string SoLuong { get; set; }
            public string totalGW { get; set; }
            public string DEST_MAWB { get; set; }
            public string COMMODITY { get; set; }
        }

        public class Airline_SQ
        {
            public string MAWB { get; set; }
            public string SoLuong { get; set; }
            public string totalGW { get; set; }
            public string DEST_MAWB { get; set; }
            public string COMMODITY { get; set; }
        }

        public class ThongBao
        {
            public string NoiDung { get; set; }
            public string TieuDe { get; set; }
        }

        /// <summary>
        /// Four parallel groups, one each for SLI, DOC, LABEL and PHIEUCAN, each holding the stored
        /// flag, the staff value and the time value as trimmed strings; reOPSCheck fills every
        /// field from one result row.
        /// </summary>
        public class OPSReViewsCheck
        {
            public string SLI { get; set; }
            public string NVCheckSLI { get; set; }
            public string NgayGioCheckSLI { get; set; }

            public string DOC { get; set; }
            public string NVCheckDOC { get; set; }
            public string NgayGioCheckDOC { get; set; }

            public string LABEL { get; set; }
            public string NgayGioCheckLabel { get; set; }
            public string NVCheckLabel { get; set; }

            public string PHIEUCAN { get; set; }
            public string NgayGioPhieucan { get; set; }
            public string NVCheckPhieucan { get; set; }
        }

        /// <summary>
        /// These FTP settings are read once, when the type is first used, and are shared by every
        /// request; ftp always ends in "OPS/", so the TEMP and BAOCAO folders are resolved under
        /// it.
        /// </summary>
        private static string user = System.Configuration.ConfigurationManager.AppSettings["FTPUsername"];
        private static string pass = System.Configuration.ConfigurationManager.AppSettings["FTPPassword"];
        private static string ftp = System.Configuration.ConfigurationManager.AppSettings["FTPServer"] + "OPS/";
        [ThreadStatic] private static string storeName;
        /// <summary>
        /// Thread-static, so each request thread sees only the template name it set itself;
        /// OPS_Form_ISSMAWB assigns it before Create_OPS_Form_ISSMAWB reads it, and a thread that
        /// never set it gets null.
        /// </summary>
        [ThreadStatic] private static string excel_temp;
        private static SIUD siud = new SIUD();

        /// <summary>
        /// Page method called by AJAX: ajaxGet2.get1 selects the MAWB passed to the procedure, and
        /// ajaxGet2.get2 becomes the uploaded file name without its .xlsx extension.
        /// </summary>
        [WebMethod]
        public static void OPS_Form_ISSMAWB(ajaxGet2 ajaxGet2)
        {
            listISSMAWB ls = new listISSMAWB();
            INMAWB reMawb = new INMAWB();
            List<INMAWB> listDIM = new List<INMAWB>();
            List<INMAWB> reHawbChuaPin = new List<INMAWB>();
            List<InMNF> inMNFs = new List<InMNF>();
            // Set before the save call, because Create_OPS_Form_ISSMAWB builds the template URL
            // from this thread-static value.
            excel_temp = "Form_MAWB.xlsx";
            Pr pr = new Pr(); SIUD siud = new SIUD(); string tongHAWB = "";
            // Operation code "22" goes first and the MAWB key third; every other position is
            // passed as an empty string.
            pr.OPSParameter("22", "", ajaxGet2.get1, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_OPS_HANDLING", "swp", pr.pname, pr.pvalue);
            // Once any table comes back, the code reads tables 0, 1, 3, 4 and 5 by index, and
            // table 0 must hold at least one row, so a result with fewer tables or an empty first
            // table throws here.
            if (ds.Tables.Count > 0)
            {
                reMawb.MAWB = ds.Tables[0].Rows[0]["MAWB"].ToString().Trim();
                reMawb.HANGBAY = ds.Tables[0].Rows[0]["HANGBAY"].ToString().Trim();
                reMawb.FLTNO = ds.Tables[0].Rows[0]["FLTNO"].ToString().Trim();
                reMawb.DEST_MAWB = ds.Tables[0].Rows[0]["DEST_MAWB"].ToString().Trim();
                reMawb.FWD = ds.Tables[0].Rows[0]["FWD"].ToString().Trim();
                reMawb.GW = ds.Tables[0].Rows[0]["GW"].ToString().Trim();
                reMawb.PLT = ds.Tables[0].Rows[0]["PLT"].ToString().Trim();
                reMawb.CNEE = ds.Tables[0].Rows[0]["CNEE"].ToString().Trim();
                reMawb.CNEE_Add = ds.Tables[0].Rows[0]["CNEE_Add"].ToString().Trim();
                reMawb.SHIPPER = ds.Tables[0].Rows[0]["SHIPPER"].ToString().Trim();
                reMawb.SHIPPER_Add = ds.Tables[0].Rows[0]["SHIPPER_Add"].ToString().Trim();
                reMawb.NOTIFY = ds.Tables[0].Rows[0]["NOTIFY"].ToString().Trim();
                reMawb.NOTIFY_Add = ds.Tables[0].Rows[0]["NOTIFY_Add"].ToString().Trim();
                reMawb.COMMODITY = ds.Tables[0].Rows[0]["COMMODITY"].ToString().Trim();
                reMawb.Warehouse = ds.Tables[0].Rows[0]["Warehouse"].ToString().Trim();
                reMawb.HANDLING_INFO = ds.Tables[0].Rows[0]["HANDLING_INFO"].ToString().Trim();
                reMawb.BATTERRY = ds.Tables[0].Rows[0]["BATTERRY"].ToString().Trim();
                reMawb.REMARK_SLI = ds.Tables[0].Rows[0]["REMARK_SLI"].ToString().Trim();
                reMawb.PACKAGE = ds.Tables[0].Rows[0]["PACKAGE"].ToString().Trim();
                reMawb.CW = ds.Tables[0].Rows[0]["CW"].ToString().Trim();
                reMawb.DEST = ds.Tables[0].Rows[0]["DEST"].ToString().Trim();
                reMawb.BOOK = ds.Tables[0].Rows[0]["BOOK"].ToString().Trim();
                reMawb.HANDLING_INFO = ds.Tables[0].Rows[0]["HANDLING_INFO"].ToString().Trim();
                reMawb.PACKAGE = ds.Tables[0].Rows[0]["PACKAGE"].ToString().Trim();
                reMawb.HSCODE = ds.Tables[0].Rows[0]["HSCODE"].ToString().Trim();

                reMawb.Airline_Name = ds.Tables[0].Rows[0]["Airline_Name"].ToString().Trim();
                reMawb.Airline_Add = ds.Tables[0].Rows[0]["Airline_Add"].ToString().Trim();
                reMawb.Airline_Code = ds.Tables[0].Rows[0]["Airline_Code"].ToString().Trim();
                reMawb.Airline_Acc_No = ds.Tables[0].Rows[0]["Airline_Acc_No"].ToString().Trim();
                reMawb.Airline_IATA_Code = ds.Tables[0].Rows[0]["Airline_IATA_Code"].ToString().Trim();

                // Only the date part is kept ("d" mode), so FLTDATETIME becomes a date at
                // midnight, or null for an empty value, "-" or the 1/1/1900 marker.
                reMawb.FLTDATETIME = returnDateTime(ds.Tables[0].Rows[0]["FLTDATETIME"].ToString().Trim(), "d");
                reMawb.CITY = ds.Tables[0].Rows[0]["CITY"].ToString().Trim();
                reMawb.Country = ds.Tables[0].Rows[0]["Country"].ToString().Trim();
                reMawb.FWD = ds.Tables[0].Rows[0]["FWD"].ToString().Trim();

                // Table 1 supplies the DIM/PLT pairs that Create writes down columns H and I.
                for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                {
                   listDIM.Add(new INMAWB { 
                       DIM = ds.Tables[1].Rows[i]["DIM"].ToString().Trim(), 
                       PLT = ds.Tables[1].Rows[i]["PLT"].ToString().Trim() 
                   });
                }

                // tongHAWB stays empty when table 3 has no row, and is then written as-is into
                // cell C23.
                if (ds.Tables[3].Rows.Count > 0)
                {
                    tongHAWB = ds.Tables[3].Rows[0]["tongHAWB"].ToString().Trim();
                }

                // Each table-4 row becomes one entry whose PLT, QTY and CTN text is later summed
                // with int.Parse, so these columns must hold integers.
                if (ds.Tables[4].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[4].Rows.Count; i++)
                    {
                        reHawbChuaPin.Add(new INMAWB
                        {
                            HAWBChuaPin = ds.Tables[4].Rows[i]["HAWB"].ToString().Trim(),
                            TongHAWBChuaPin = ds.Tables[4].Rows[i]["PLT"].ToString().Trim(),
                            QTY = ds.Tables[4].Rows[i]["QTY"].ToString().Trim(),
                            CTN = ds.Tables[4].Rows[i]["CTN"].ToString().Trim()
                        });
                    }


                }

                // Table 5 gives the manifest lines; Create numbers them on the manifest sheet and
                // also takes the header values from the last one.
                if (ds.Tables[5].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[5].Rows.Count; i++)
                    {
                        inMNFs.Add(new InMNF
                        {
                            MAWB = ds.Tables[5].Rows[i]["MAWB"].ToString().Trim(),
                            HAWB = ds.Tables[5].Rows[i]["HAWB"].ToString().Trim(),
                            DO = ds.Tables[5].Rows[i]["DO"].ToString().Trim(),
                            MODEL = ds.Tables[5].Rows[i]["MODEL"].ToString().Trim(),
                            GW = ds.Tables[5].Rows[i]["GW"].ToString().Trim(),
                            DIM = ds.Tables[5].Rows[i]["DIM"].ToString().Trim(),
                            PLT = ds.Tables[5].Rows[i]["PLT"].ToString().Trim(),
                            CTN = ds.Tables[5].Rows[i]["CTN"].ToString().Trim(),
                            PO = ds.Tables[5].Rows[i]["PO"].ToString().Trim(),
                            SR = ds.Tables[5].Rows[i]["SR"].ToString().Trim(),
                            REMARK_MAWB = ds.Tables[5].Rows[i]["REMARK_MAWB"].ToString().Trim(),
                            FWD = ds.Tables[5].Rows[i]["FWD"].ToString().Trim(),
                            SOP = ds.Tables[5].Rows[i]["SOP"].ToString().Trim(),
                            SITE = ds.Tables[5].Rows[i]["SITE"].ToString().Trim(),
                            FLTDATETIME = ds.Tables[5].Rows[i]["FLTDATETIME"].ToString().Trim(),
                            QTY = ds.Tables[5].Rows[i]["QTY"].ToString().Trim(),
                            DEST_MAWB = ds.Tables[5].Rows[i]["DEST_MAWB"].ToString().Trim(),
                            DEST_HAWB = ds.Tables[5].Rows[i]["DEST_HAWB"].ToString().Trim(),
                            FLTNO = ds.Tables[5].Rows[i]["FLTNO"].ToString().Trim(),
                            Warehouse = ds.Tables[5].Rows[i]["Warehouse"].ToString().Trim(),
                            REMARK_MIX = ds.Tables[5].Rows[i]["REMARK_MIX"].ToString().Trim(),
                            ICT = ds.Tables[5].Rows[i]["ICT"].ToString().Trim(),
                            COMMODYTI = ds.Tables[5].Rows[i]["COMMODITY"].ToString().Trim(),
                            BATTERRY = ds.Tables[5].Rows[i]["BATTERRY"].ToString().Trim(),
                            DEST = ds.Tables[5].Rows[i]["DEST"].ToString().Trim()
                        });
                    }
                        
                }
                
            }

            // The DTO is assembled even when the procedure returned no tables, and in that case it
            // holds empty lists and an empty reMawb.
            ls.reMAWB = reMawb;
            ls.listDIM = listDIM;
            ls.reHawbChuaPin = reHawbChuaPin;
            ls.inMNFs = inMNFs;
            // The upload runs synchronously inside the page method, so any FTP or parsing
            // exception reaches the AJAX caller.
            Save_OPS_Form_ISSMAWB(ajaxGet2.get2, ls,tongHAWB);
        }

        /// <summary>
        /// Uploads the workbook built from listISSMAWB as BAOCAO/&lt;filename&gt;.xlsx on the
        /// configured FTP server.
        /// </summary>
        public static void Save_OPS_Form_ISSMAWB(string filename,listISSMAWB listISSMAWB, string tongHAWB)
        {
            using (Stream objStream = Create_OPS_Form_ISSMAWB(listISSMAWB, tongHAWB))
            {
                // The buffer is copied out with ToArray below, so the stream returned by Create is
                // expected to be a MemoryStream.
                MemoryStream ms = objStream as MemoryStream;

                // Both URIs share the same prefix, and IsBaseOf rejects a filename whose resolved
                // path falls outside the BAOCAO/ folder, for example one containing "../"
                // segments.
                Uri baseUri = new Uri(ftp + "BAOCAO/");
                Uri targetUri = new Uri(ftp + "BAOCAO/" + filename + ".xlsx");
                if (!baseUri.IsBaseOf(targetUri))
                {
                    throw new ArgumentException("Invalid file name.", "filename");
                }

                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(targetUri);
                request.Method =  WebRequestMethods.Ftp.UploadFile;
                request.Credentials = new NetworkCredential(user, pass);
                // The length is declared up front, so the request body written below must match
                // the stream length exactly.
                request.ContentLength = objStream.Length;
                request.UsePassive = true;
                request.UseBinary = true;
                request.ServicePoint.ConnectionLimit = (int)objStream.Length;
                request.EnableSsl = false;
                try
                {
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        var data = ms.ToArray();
                        requestStream.Write(data, 0, data.Length);
                        requestStream.Close();
                    }
                    FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                    response.Close();
                }
                catch (WebException ex)
                {
                    // Rethrows with the FTP server's status text when the failure came with an
                    // FtpWebResponse, otherwise with the WebException message, keeping the
                    // original as the inner exception.
                    throw new Exception((ex.Response as FtpWebResponse) != null ? (ex.Response as FtpWebResponse).StatusDescription : ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Downloads the template, fills the summary sheet and the manifest sheet from listISSMAWB,
        /// saves the package and returns its stream.
        /// </summary>
        private static Stream Create_OPS_Form_ISSMAWB(listISSMAWB listISSMAWB, string tongHAWB)
        {

            WebClient request = new WebClient();

            string url = "";
            byte[] currentContents = null;
            string doitac = "TEMP";
            request.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            // Resolves to <FTPServer>OPS/TEMP/<excel_temp>, which is why excel_temp must already
            // be set on this thread.
            url = ftp + doitac + "/" + excel_temp;

            try
            {
                // The whole template is held in memory; any download failure propagates unchanged
                // to the caller.
                currentContents = request.DownloadData(url);
            }
            catch (WebException ewb)
            {

                throw;
            }

            using (var package = new ExcelPackage(new MemoryStream(currentContents)))
            {
                package.Workbook.Properties.Author = "TARO";
                package.Workbook.Properties.Title = "";
                package.Workbook.Properties.Comments = "";

                // addWs receives the single-value fields and the DIM list, and sheet receives the
                // manifest lines and their totals.
                ExcelWorksheet addWs = package.Workbook.Worksheets[1];
                ExcelWorksheet sheet = package.Workbook.Worksheets[3];

                addWs.Cells["C2"].Value = listISSMAWB.reMAWB.MAWB;
                addWs.Cells["C3"].Value = listISSMAWB.reMAWB.SHIPPER;
                addWs.Cells["C4"].Value = listISSMAWB.reMAWB.SHIPPER_Add;
                addWs.Cells["C5"].Value = listISSMAWB.reMAWB.CNEE;
                addWs.Cells["C6"].Value = listISSMAWB.reMAWB.CNEE_Add;
                addWs.Cells["C7"].Value = listISSMAWB.reMAWB.NOTIFY;
                addWs.Cells["C8"].Value = listISSMAWB.reMAWB.NOTIFY_Add;
                addWs.Cells["C9"].Value = listISSMAWB.reMAWB.BOOK;

                addWs.Cells["C10"].Value = listISSMAWB.reMAWB.DEST_MAWB;
                addWs.Cells["C11"].Value = listISSMAWB.reMAWB.HANGBAY;
                addWs.Cells["C12"].Value = listISSMAWB.reMAWB.Airline_Add;

                // Route text: the literal "HAN - " followed by DEST and DEST_MAWB, each joined by
                // " - ".
                addWs.Cells["C13"].Value = "HAN - " + listISSMAWB.reMAWB.DEST + " - " + listISSMAWB.reMAWB.DEST_MAWB;
                addWs.Cells["C14"].Value = listISSMAWB.reMAWB.CITY;
                addWs.Cells["C15"].Value = listISSMAWB.reMAWB.FLTNO;
                // FLTDATETIME is a nullable DateTime, so the cell gets a date value or stays empty
                // when it is null.
                addWs.Cells["C16"].Value = listISSMAWB.reMAWB.FLTDATETIME;
                addWs.Cells["C17"].Value = listISSMAWB.reMAWB.COMMODITY;

                addWs.Cells["C18"].Value = listISSMAWB.reMAWB.PLT;
                addWs.Cells["C19"].Value = listISSMAWB.reMAWB.GW;

                addWs.Cells["C20"].Value = listISSMAWB.reMAWB.CW;

                addWs.Cells["C21"].Value = listISSMAWB.reMAWB.BATTERRY;
                addWs.Cells["C22"].Value = listISSMAWB.reMAWB.HSCODE;
                addWs.Cells["C23"].Value = tongHAWB;
                addWs.Cells["C24"].Value = listISSMAWB.reMAWB.FWD;


                // Sums the entries from table 4; for example, rows H1 (PLT 2, QTY 10, CTN 4) and
                // H2 (PLT 1, QTY 5, CTN 3) give C25 "3", C26 "15", C27 "H1, H2, " and C28 "7".
                int tongHAWBChuaPin = 0;
                string DanhSachHAWChuaPIN = "";
                int tongQtyChuaPIN = 0;
                int tongCTNChuaPIN = 0;
                foreach (var v in listISSMAWB.reHawbChuaPin)
                {
                    // int.Parse throws on empty or non-integer text, so a single bad row stops the
                    // whole form.
                    tongHAWBChuaPin = tongHAWBChuaPin + int.Parse(v.TongHAWBChuaPin);
                    DanhSachHAWChuaPIN = DanhSachHAWChuaPIN + v.HAWBChuaPin + ", ";
                    tongQtyChuaPIN = tongQtyChuaPIN + int.Parse(v.QTY);
                    tongCTNChuaPIN = tongCTNChuaPIN + int.Parse(v.CTN);
                }
                addWs.Cells["C25"].Value = tongHAWBChuaPin.ToString();
                addWs.Cells["C26"].Value = tongQtyChuaPIN.ToString();
                addWs.Cells["C27"].Value = DanhSachHAWChuaPIN;
                addWs.Cells["C28"].Value = tongCTNChuaPIN.ToString();

                // DIM rows start at row 2, so n entries fill H2:I(n+1) in order.
                int ccDIM = 2;
                foreach (var v in listISSMAWB.listDIM)
                {
                    addWs.Cells["H" + ccDIM.ToString()].Value = v.DIM;
                    addWs.Cells["I" + ccDIM.ToString()].Value = v.PLT;
                    ccDIM++;
                }

                // ccLd11 is the sheet row, starting at 8 under the template's header, and ccLd12
                // is the 1-based sequence number shown in column A.
                int ccLd11 = 8; int ccLd12 = 1;
                string MAWB = ""; string FLTNO = ""; string FLTDATETIME = ""; string DEST_MAWB = ""; string DEST_HAWB = "";
                string COMMODITY = ""; string BATTERRY = ""; string DEST = ""; string Warehouse = "";
                int tongQty = 0; float tongGW = 0; int tongPlt = 0; int tongCTN = 0;

                foreach (var v in listISSMAWB.inMNFs)
                {
                    sheet.Cells["A" + ccLd11.ToString()].Value = ccLd12.ToString();
                    sheet.Cells["B" + ccLd11.ToString()].Value = "";
                    sheet.Cells["C" + ccLd11.ToString()].Value = v.HAWB;
                    sheet.Cells["D" + ccLd11.ToString()].Value = v.DO;
                    sheet.Cells["E" + ccLd11.ToString()].Value = v.MODEL;
                    sheet.Cells["F" + ccLd11.ToString()].Value = v.GW;
                    sheet.Cells["G" + ccLd11.ToString()].Value = v.DIM;
                    sheet.Cells["H" + ccLd11.ToString()].Value = v.QTY;
                    sheet.Cells["I" + ccLd11.ToString()].Value = v.PLT;
                    sheet.Cells["J" + ccLd11.ToString()].Value = v.CTN;
                    sheet.Cells["K" + ccLd11.ToString()].Value = v.PO;
                    sheet.Cells["L" + ccLd11.ToString()].Value = v.SR;
                    sheet.Cells["M" + ccLd11.ToString()].Value = v.REMARK_MIX;
                    sheet.Cells["N" + ccLd11.ToString()].Value = v.ICT;
                    sheet.Cells["O" + ccLd11.ToString()].Value = v.SOP;
                    sheet.Cells["P" + ccLd11.ToString()].Value = v.SITE;
                    sheet.Cells["Q" + ccLd11.ToString()].Value = "";

                    ccLd11++;
                    ccLd12++;

                    // These header values are overwritten on every pass, so the ones written to
                    // the sheet come from the last manifest line.
                    MAWB = v.MAWB; FLTNO = v.FLTNO; FLTDATETIME = v.FLTDATETIME; DEST_MAWB = v.DEST_MAWB; DEST_HAWB = v.DEST_HAWB;
                    COMMODITY = v.COMMODYTI; BATTERRY = v.BATTERRY; DEST = v.DEST; Warehouse = v.Warehouse;
                    tongQty = tongQty + int.Parse(v.QTY);
                    // float.Parse follows the current culture's decimal separator, so GW text must
                    // match the server culture, and the sum may show float rounding.
                    tongGW = tongGW + float.Parse(v.GW);
                    tongPlt = tongPlt + int.Parse(v.PLT);
                    tongCTN = tongCTN + int.Parse(v.CTN);
                }

                // The header calls need at least one manifest line; with none, MAWB and
                // FLTDATETIME stay empty, and catchu and convertDateUS throw when they take
                // substrings or indexes.
                sheet.Cells["C2"].Value = catchu(MAWB);
                sheet.Cells["C3"].Value = FLTNO + " / " + convertDateUS(FLTDATETIME);
                sheet.Cells["C4"].Value = DEST_MAWB + "/" + DEST_HAWB;
                sheet.Cells["G2"].Value = COMMODITY;
                sheet.Cells["G3"].Value = "HAN - " + DEST + " - " + DEST_MAWB;
                sheet.Cells["L3"].Value = BATTERRY;
                sheet.Cells["O4"].Value = Warehouse;
                sheet.Cells["O1"].Value = convertDateUS(FLTDATETIME);

                // Example: lines with GW 10.5 and 4.5, QTY 3 and 2, PLT 1 and 1, CTN 2 and 3 give
                // "TOTAL:    15 Kgs / 5 Pcs /  2  Plts /  5  Ctns".
                sheet.Cells["G6"].Value = "TOTAL:    " + tongGW.ToString() + " Kgs / " + tongQty.ToString() + " Pcs /  " + tongPlt.ToString() + "  Plts /  " + tongCTN.ToString() + " Ctns";

                package.Save();

                // The stream holds the saved workbook, and Save_OPS_Form_ISSMAWB uploads its
                // contents.
                return package.Stream;

            }

        }

        /// <summary>
        /// Records a check or uncheck for one MAWB document type on behalf of the session user, and
        /// always returns the fixed success message when the update call does not throw.
        /// </summary>
        [WebMethod]
        public static string updateMAWBCheck(ajaxGet3 ajaxGet3)
        {
            // Requires a WebUID entry in the session; without it, ToString is called on null and
            // throws.
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr(); SIUD siud = new SIUD();

            string docTipe = "";
            // The code is even for "check" and odd for any other get3 value: dtt 0/1, doc 2/3,
            // label 4/5, phieucan 6/7.
            switch (ajaxGet3.get2)
            {
                case "dtt":
                    {
                        if (ajaxGet3.get3 == "check")
                        {
                            docTipe = "0";// SLI check
                        }
                        else
                        {
                            docTipe = "1";
                        }
                        break;
                    }
                case "doc":
                    {
                        if (ajaxGet3.get3 == "check")
                        {
                            docTipe = "2";// DOC check
                        }
                        else
                        {
                            docTipe = "3";
                        }
                        break;
                    }
                case "label":
                    {
                        if (ajaxGet3.get3 == "check")
                        {
                            docTipe = "4";// label check
                        }
                        else
                        {
                            docTipe = "5";
                        }
                        break;
                    }
                case "phieucan":
                    {
                        if (ajaxGet3.get3 == "check")
                        {
                            docTipe = "6";// phieucan check
                        }
                        else
                        {
                            docTipe = "7";
                        }
                        break;
                    }
                // An unknown get2 leaves docTipe empty, and the update still runs with that empty
                // code.
                default:
                    break;
            }
            // ajaxGet3.get1 is the MAWB key, and userId is recorded as the checking user.
            pr.CheckOPSParameter(docTipe, "", ajaxGet3.get1, userId);
            siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_S_OPS_HANDLING_CHECK", "swp", pr.pname, pr.pvalue);
            return "Đã cập nhật thành công!";
        }

        /// <summary>
        /// Reads the current check state for the MAWB in ajaxGet.get, and returns an object with
        /// all fields null when no table comes back.
        /// </summary>
        [WebMethod]
        public static OPSReViewsCheck reOPSCheck(ajaxGet ajaxGet)
        {
            OPSReViewsCheck ls = new OPSReViewsCheck();
            Pr pr = new Pr(); SIUD siud = new SIUD();
            // Code "100" is the read operation on the same procedure that updateMAWBCheck writes
            // through, with no user passed.
            pr.CheckOPSParameter("100", "", ajaxGet.get, "");
            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_OPS_HANDLING_CHECK", "swp", pr.pname, pr.pvalue);
            // Only the table count is tested, so a first table with no rows throws when Rows[0] is
            // read.
            if (ds != null && ds.Tables.Count >= 1)
            {
                ls.SLI = ds.Tables[0].Rows[0]["SLI"].ToString().Trim();
                ls.NVCheckSLI = ds.Tables[0].Rows[0]["NVCheckSLI"].ToString().Trim();
                ls.NgayGioCheckSLI = ds.Tables[0].Rows[0]["NgayGioCheckSLI"].ToString().Trim();

                ls.DOC = ds.Tables[0].Rows[0]["DOC"].ToString().Trim();
                ls.NVCheckDOC = ds.Tables[0].Rows[0]["NVCheckDOC"].ToString().Trim();
                ls.NgayGioCheckDOC = ds.Tables[0].Rows[0]["NgayGioCheckDOC"].ToString().Trim();

                ls.LABEL = ds.Tables[0].Rows[0]["LABEL"].ToString().Trim();
                ls.NgayGioCheckLabel = ds.Tables[0].Rows[0]["NgayGioCheckLabel"].ToString().Trim();
                ls.NVCheckLabel = ds.Tables[0].Rows[0]["NVCheckLabel"].ToString().Trim();

                ls.PHIEUCAN = ds.Tables[0].Rows[0]["PHIEUCAN"].ToString().Trim();
                ls.NgayGioPhieucan = ds.Tables[0].Rows[0]["NgayGioPhieucan"].ToString().Trim();
                ls.NVCheckPhieucan = ds.Tables[0].Rows[0]["NVCheckPhieucan"].ToString().Trim();


            }

            return ls;
        }

        /// <summary>
        /// Inserts a dash after the first three characters, keeping the next eight: "12345678901"
        /// becomes "123-45678901"; input shorter than 11 characters throws.
        /// </summary>
        public static string reMAWBCat(string input)
        {
            string chuoi = "";
            string p1 = input.Substring(3, 8);
            string p2 = input.Substring(0, 3);
            chuoi = p2 + "-" + p1;

            return chuoi;
        }

        /// <summary>
        /// Parses month/day/year text followed by a time; "d" returns the date only, "dt" the date
        /// and time, and any other type returns null.
        /// </summary>
        public static DateTime? returnDateTime(string dt, string type)
        {
            DateTime? dtes = null;
            // Empty text and "-" give null; any other text must contain a space followed by the
            // time, or the index below throws.
            if (dt != "" && dt != "-")
            {
                string[] ngay = dt.Split(' ')[0].Split('/');
                string[] gio = dt.Split(' ')[1].Split(':');
                int h = 0;
                if (type == "dt")
                {
                    // Two tokens are read as a 24-hour time; a third token makes this an AM/PM
                    // string.
                    if (dt.Split(' ').Length < 3)
                    {
                        dtes = new DateTime(int.Parse(ngay[2]), int.Parse(ngay[0]), int.Parse(ngay[1]), int.Parse(gio[0]), int.Parse(gio[1]), int.Parse(gio[2]));
                    }
                    else
                    {
                        h = int.Parse(gio[0]);
                        // PM adds 12 to hours below 12, so "3/7/20YY 2:05:09 PM" gives 14:05:09,
                        // while an AM hour is kept as it is.
                        if (dt.Split(' ')[2] == "PM" && int.Parse(gio[0]) < 12)
                        {
                            h = int.Parse(gio[0]) + 12;
                        }
                        dtes = new DateTime(int.Parse(ngay[2]), int.Parse(ngay[0]), int.Parse(ngay[1]), h, int.Parse(gio[1]), int.Parse(gio[2]));
                    }
                }
                if (type == "d")
                {
                    dtes = new DateTime(int.Parse(ngay[2]), int.Parse(ngay[0]), int.Parse(ngay[1]));
                }

                // A 1/1/1900 date part is treated as no value and gives null for both types.
                if (dt.Split(' ')[0] == "1/1/1900")
                {
                    dtes = null;
                }

            }

            return dtes;
        }

        /// <summary>
        /// convert 084330405179
        /// </summary>
        public static string catchu(string input)
        {
            // "084330405179" becomes "084-33040517": the first three characters, a dash, then the
            // next eight; any characters past the eleventh are dropped, and shorter input throws.
            string chuoi = "";
            string p1 = input.Substring(0, 3);
            string p2 = input.Substring(3, 8);
            chuoi = p1 + "-" + p2;
            return chuoi;
        }

        /// <summary>
        /// Turns month/day/year text into day-Mon-yy, so "3/7/20YY ..." gives "7-Mar-YY";
        /// everything after the first space is ignored.
        /// </summary>
        public static string convertDateUS(string input)
        {
            string re = "";
            string[] monthName = new string[] { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sept", "Oct", "Nov", "Dec" };
            string[] inp = input.Split(' ');
            string[] ngay = inp[0].Split('/');
            // The month number indexes monthName from 1, so a value outside 1 to 12 throws, and
            // the year needs at least four characters for Substring(2, 2).
            re = ngay[1] + "-" + monthName[int.Parse(ngay[0]) - 1] + "-" + ngay[2].Substring(2, 2);
            return re;
        }

    }
}

/*
 * Serves a delivery-plan page that only a fixed set of session user ids may open, plus static JSON
 * web methods that list plans, list the rows of one plan and remove rows, all through one stored
 * procedure on the CARGO connection. Every database call fills a Pr object with
 * DistributionDeliveryOrderParameter, whose first argument selects the branch, and then passes
 * Pr's pname and pvalue to SIUD.ScripSIUD. DocFileKeHoach lists a folder on the FTP server with
 * directoryList and downloads each spreadsheet. It parses the rows from the third one down into
 * KeHoachGiaoHangChiTiet objects with reString and sends each one to the same procedure. The FTP
 * credentials and base address are static fields read once from appSettings.
 */
using IXROLIX.cs;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Web.Script.Serialization;
using System.Web.Services;

namespace IXROLIX.Distribution
{
    public class DeliveryOrders : System.Web.UI.Page
    {
        /// <summary>
        /// Session "WebUID" values that are let through, compared as exact strings. Page_Load and
        /// each web method check against this list, so a user id not listed here gets a redirect or
        /// an empty result.
        /// </summary>
        private List<string> listIdAdmin = new List<string>(new string[] { "1", "8", "9", "20", "12", "29", "94" });

        protected void Page_Load(object sender, EventArgs e)
        {
            string uid = (string)Session["WebUID"];
            // A missing session value gives a null uid, which matches no entry and so leads to the
            // redirect.
            if (!listIdAdmin.Any(x => x == uid))
            {
                Response.Redirect("../Default.aspx");
            }
        }

        #region KeHoachGiaoHang
        /// <summary>
        /// Each method below declares its own local SIUD, which hides this static field inside
        /// those methods.
        /// </summary>
        static SIUD siud = new SIUD();
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<KeHoachGiaoHang> LoadKeHoachGiaoHang(HamDungChung.ajaxGet2 ajaxGet2)
        {
            List<KeHoachGiaoHang> lst = new List<KeHoachGiaoHang>();
            // The web method is static, so a throwaway page instance is built only to read the
            // instance list. A missing "WebUID" becomes null through "as string" and fails
            // Contains, giving an empty list.
            if (!new DeliveryOrders().listIdAdmin.Contains(System.Web.HttpContext.Current.Session["WebUID"] as string)) return lst;
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            DataSet ds = null;
            // Branch "0" with the two values from ajaxGet2 in the second and third positions;
            // every other parameter is an empty string.
            pr.DistributionDeliveryOrderParameter("0", ajaxGet2.get1, ajaxGet2.get2, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_Distribution_deliveryorders", "swp", pr.pname, pr.pvalue);
            
            // The result is empty both when ScripSIUD returns null and when its first table has no
            // rows; only Tables[0] is read.
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Every column is turned into a string with ToString, so a DBNull value
                    // arrives at the client as an empty string.
                    lst.Add(new KeHoachGiaoHang()
                    {
                        PlanDateTime = dr["PlanDateTime"].ToString(),
                        GhiChu = dr["GhiChu"].ToString()
                    });
                }
            }
            // The list is serialized to JSON by the ScriptMethod attribute; the caller cannot tell
            // an unauthorised user from a query with no rows.
            return lst;
        }

        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<KeHoachGiaoHangChiTiet> LoadKeHoachGiaoHangChiTiet(HamDungChung.ajaxGet ajaxGet)
        {
            List<KeHoachGiaoHangChiTiet> lst = new List<KeHoachGiaoHangChiTiet>();
            // Same gate as LoadKeHoachGiaoHang: anyone whose session id is not in listIdAdmin gets
            // an empty list.
            if (!new DeliveryOrders().listIdAdmin.Contains(System.Web.HttpContext.Current.Session["WebUID"] as string)) return lst;
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            DataSet ds = null;
            // Branch "4" with the single client value in the fifth position, the same slot
            // DocFileKeHoach fills with PlanDateTime.
            pr.DistributionDeliveryOrderParameter("4", "", "", "", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_Distribution_deliveryorders", "swp", pr.pname, pr.pvalue);
            

            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Each property is read from the column of the same name, so renaming a column
                    // in the procedure's result throws ArgumentException for that row here.
                    lst.Add(new KeHoachGiaoHangChiTiet()
                    {
                        Id = dr["Id"].ToString(),
                        PlanDateTime = dr["PlanDateTime"].ToString(),
                        DeliveryDate = dr["DeliveryDate"].ToString(),
                        DeliveryInTime = dr["DeliveryInTime"].ToString(),
                        OrderNo = dr["OrderNo"].ToString(),
                        PoNo = dr["PoNo"].ToString(),
                        CustomerCode = dr["CustomerCode"].ToString(),
                        CustomerName = dr["CustomerName"].ToString(),
                        DealerWH = dr["DealerWH"].ToString(),
                        CarInfo = dr["CarInfo"].ToString(),
                        DeliveryRequie = dr["DeliveryRequie"].ToString(),
                        ProductId = dr["ProductId"].ToString(),
                        ProductName = dr["ProductName"].ToString(),
                        QuailityOrder = dr["QuailityOrder"].ToString(),
                        QuailityPromotion = dr["QuailityPromotion"].ToString(),
                        QuailityStock = dr["QuailityStock"].ToString(),
                        QuailityPromotionStock = dr["QuailityPromotionStock"].ToString(),
                        WHOutStatus = dr["WHOutStatus"].ToString(),
                        WHOutWH = dr["WHOutWH"].ToString(),
                        PromotionDate = dr["PromotionDate"].ToString(),
                        BoxReceive = dr["BoxReceive"].ToString(),
                        PMTReceive = dr["PMTReceive"].ToString(),
                        Status = dr["Status"].ToString(),
                        DeliveryStatus = dr["DeliveryStatus"].ToString(),
                        PODStatus = dr["PODStatus"].ToString(),
                        TruckID = dr["TruckID"].ToString(),
                        TruckInfo = dr["TruckInfo"].ToString(),
                        Issue = dr["Issue"].ToString(),
                        Remark = dr["Remark"].ToString(),
                        TinhTrangGiao = dr["TinhTrangGiao"].ToString(),
                        HienThi = dr["HienThi"].ToString(),
                        NguoiTao = dr["NguoiTao"].ToString(),
                        NgayTao = dr["NgayTao"].ToString(),
                        NguoiSua = dr["NguoiSua"].ToString(),
                        NgaySua = dr["NgaySua"].ToString()
                    });
                }
            }

            return lst;
        }
        /// <summary>
        /// EnableSession is set here, and the code also allows for HttpContext.Current.Session
        /// being null, which then counts as an unknown user.
        /// </summary>
        [WebMethod(EnableSession = true)]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string DeleteByPlanDateTime(HamDungChung.ajaxGet ajaxGet)
        {
            var session = System.Web.HttpContext.Current.Session;
            string uid = session == null ? null : (string)session["WebUID"];
            if (!new DeliveryOrders().listIdAdmin.Any(x => x == uid))
            {
                // An empty string marks a refused call, while "ok" marks one that reached the
                // database.
                return "";
            }
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            DataSet ds = null;
            string nguoitao = "1";
            // Branch "3" with the client value in the fifth position and nguoitao "1" in the
            // twenty-sixth, the slot DocFileKeHoach uses for NguoiTao.
            pr.DistributionDeliveryOrderParameter("3", "", "", "", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", nguoitao, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_Distribution_deliveryorders", "swp", pr.pname, pr.pvalue);
            // "ok" is returned once ScripSIUD has returned, whatever DataSet it gave back; the
            // DataSet is not inspected.
            return "ok";
        }

        /// <summary>
        /// One plan as returned by branch "0": its PlanDateTime key and a note.
        /// </summary>
        public class KeHoachGiaoHang
        {
            public string PlanDateTime { get; set; }
            public string GhiChu { get; set; }
        }
        /// <summary>
        /// One delivery row with every field kept as a string. It is filled from database columns
        /// of the same names in LoadKeHoachGiaoHangChiTiet and from spreadsheet columns A to Q in
        /// DocFileKeHoach.
        /// </summary>
        public class KeHoachGiaoHangChiTiet
        {
            public string Id { get; set; }
            public string PlanDateTime { get; set; }
            public string DeliveryDate { get; set; }
            public string DeliveryInTime { get; set; }
            public string OrderNo { get; set; }
            public string PoNo { get; set; }
            public string CustomerCode { get; set; }
            public string CustomerName { get; set; }
            public string DealerWH { get; set; }
            public string CarInfo { get; set; }
            public string DeliveryRequie { get; set; }
            public string ProductId { get; set; }
            public string ProductName { get; set; }
            public string QuailityOrder { get; set; }
            public string QuailityPromotion { get; set; }
            public string QuailityStock { get; set; }
            public string QuailityPromotionStock { get; set; }
            public string WHOutStatus { get; set; }
            public string WHOutWH { get; set; }
            public string PromotionDate { get; set; }
            public string BoxReceive { get; set; }
            public string PMTReceive { get; set; }
            public string Status { get; set; }
            public string DeliveryStatus { get; set; }
            public string PODStatus { get; set; }
            public string TruckID { get; set; }
            public string TruckInfo { get; set; }
            public string Issue { get; set; }
            public string Remark { get; set; }
            public string TinhTrangGiao { get; set; }
            public string HienThi { get; set; }
            public string NguoiTao { get; set; }
            public string NgayTao { get; set; }
            public string NguoiSua { get; set; }
            public string NgaySua { get; set; }
        }
        /// <summary>
        /// Imports every spreadsheet found in DeliveryOrders/{folder} on the FTP server, tagging
        /// each row with kehoachngay as PlanDateTime and passing folder as one more parameter.
        /// Nothing is returned; rows are written one by one as each file is processed.
        /// </summary>
        public static void DocFileKeHoach(string kehoachngay, string folder)
        {
            WebClient client = new WebClient();
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            DataSet ds = null;
            string ketqua = "";
            byte[] bytedata = null;
            // directoryList gives {""} when the listing fails and a trailing "" otherwise, so the
            // loop below must skip empty names.
            string[] fileInDirectory = directoryList("DeliveryOrders/" + folder);
            client.Credentials = new NetworkCredential(user, pass);

            foreach (string filename in fileInDirectory)
            {
                if (filename != "")
                {
                    // The download address joins the static ftp base with the same relative path
                    // used for the listing plus the file name.
                    ketqua = ftp + "DeliveryOrders/" + folder + "/" + filename;
                    try
                    {
                        // A WebException here, or anywhere in the try block, is caught below. That
                        // file is skipped and the loop goes on with the next name.
                        bytedata = client.DownloadData(ketqua);
                        List<KeHoachGiaoHangChiTiet> lstNNL = new List<KeHoachGiaoHangChiTiet>();
                        using (OfficeOpenXml.ExcelPackage excelPackage = new OfficeOpenXml.ExcelPackage(new MemoryStream(bytedata)))
                        {
                            // Only the worksheet at index 1 of the package is read; any other
                            // sheets in the workbook are ignored.
                            OfficeOpenXml.ExcelWorksheet worksheet = excelPackage.Workbook.Worksheets[1];
                            string nguoitao = "1";
                            // Data starts at row 3, so the first two rows are taken as headings. A
                            // sheet with no cells has a null Dimension, and the loop body then
                            // never runs.
                            for (int i = 3; worksheet.Dimension != null && i <= worksheet.Dimension.End.Row; i++)
                            {
                                // A row counts only when column A, the delivery date, is non-blank
                                // after trimming. Blank rows between data rows are therefore
                                // skipped instead of ending the import.
                                if (reString((worksheet.Cells["A" + i.ToString()]).Value) != "")
                                {
                                    // Spreadsheet columns A to Q map in order to the fields below.
                                    // The two stock quantities, TinhTrangGiao and HienThi, are not
                                    // in the file and start empty, while Issue, TruckID and the
                                    // other fields that are not set stay null.
                                    lstNNL.Add(new KeHoachGiaoHangChiTiet()
                                    {
                                        Id = "",
                                        PlanDateTime = kehoachngay,
                                        DeliveryDate = reString((worksheet.Cells["A" + i.ToString()]).Value),
                                        DeliveryInTime = reString((worksheet.Cells["B" + i.ToString()]).Value),
                                        OrderNo = reString((worksheet.Cells["C" + i.ToString()]).Value),
                                        PoNo = reString((worksheet.Cells["D" + i.ToString()]).Value),
                                        CustomerCode = reString((worksheet.Cells["E" + i.ToString()]).Value),
                                        CustomerName = reString((worksheet.Cells["F" + i.ToString()]).Value),
                                        DealerWH = reString((worksheet.Cells["G" + i.ToString()]).Value),
                                        CarInfo = reString((worksheet.Cells["H" + i.ToString()]).Value),
                                        DeliveryRequie = reString((worksheet.Cells["I" + i.ToString()]).Value),
                                        ProductId = reString((worksheet.Cells["J" + i.ToString()]).Value),
                                        ProductName = reString((worksheet.Cells["K" + i.ToString()]).Value),
                                        QuailityOrder = reString((worksheet.Cells["L" + i.ToString()]).Value),
                                        QuailityPromotion = reString((worksheet.Cells["M" + i.ToString()]).Value),
                                        QuailityStock = "",
                                        QuailityPromotionStock = "",
                                        WHOutStatus = reString((worksheet.Cells["N" + i.ToString()]).Value),
                                        WHOutWH = reString((worksheet.Cells["O" + i.ToString()]).Value),
                                        PromotionDate = reString((worksheet.Cells["P" + i.ToString()]).Value),
                                        Remark = reString((worksheet.Cells["Q" + i.ToString()]).Value),
                                        TinhTrangGiao = "",
                                        HienThi = "",
                                        NguoiTao = nguoitao,

                                    });
                                }

                            }
                        }

                        // Rows are written only after the whole sheet has been parsed. An
                        // exception that is not a WebException while parsing therefore leaves this
                        // file with nothing written.
                        foreach (KeHoachGiaoHangChiTiet kh in lstNNL)
                        {
                            // Branch "1": PlanDateTime takes the fifth slot, the spreadsheet
                            // fields follow in column order, NguoiTao is twenty-sixth and folder
                            // is twenty-seventh.
                            pr.DistributionDeliveryOrderParameter("1", "", "", "", kh.PlanDateTime, kh.DeliveryDate, kh.DeliveryInTime, kh.OrderNo, kh.PoNo, kh.CustomerCode, kh.CustomerName, kh.DealerWH, kh.CarInfo,
                                kh.DeliveryRequie, kh.ProductId, kh.ProductName, kh.QuailityOrder, kh.QuailityPromotion, kh.QuailityStock, kh.QuailityPromotionStock, kh.WHOutStatus, kh.WHOutWH, kh.PromotionDate, kh.Remark, kh.TinhTrangGiao, kh.NguoiTao, folder,
                                "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
                            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_Distribution_deliveryorders", "swp", pr.pname, pr.pvalue);
                        }

                    }
                    catch (WebException)
                    {
                    }
                }
            }

        }
        

        /// <summary>
        /// The FTP user name, password and server are read from appSettings once, when the class is
        /// first used.
        /// </summary>
        static String user = System.Configuration.ConfigurationManager.AppSettings["FTPUsername"];
        static String pass = System.Configuration.ConfigurationManager.AppSettings["FTPPassword"];
        /// <summary>
        /// Every FTP path in this class is relative to the configured server plus "Distribution/".
        /// </summary>
        static String ftp = System.Configuration.ConfigurationManager.AppSettings["FTPServer"] + "Distribution/";
        /// <summary>
        /// Returns the names in an FTP directory listing, or the single-element array {""} when any
        /// step throws.
        /// </summary>
        public static String[] directoryList(String directory)
        {
            FtpWebRequest ftpRequest = null;
            FtpWebResponse ftpResponse = null;
            Stream ftpStream = null;
            try
            {
                ftpRequest = (FtpWebRequest)WebRequest.Create(ftp + "/" + directory);
                ftpRequest.Credentials = new NetworkCredential(user, pass);
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;
                ftpRequest.Method = WebRequestMethods.Ftp.ListDirectory;

                ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                ftpStream = ftpResponse.GetResponseStream();
                StreamReader streamReader = new StreamReader(ftpStream);

                String directoryRaw = null;
                // Each listing line gets a "|" after it. For example, lines "a.xlsx" and "b.xlsx"
                // give "a.xlsx|b.xlsx|", which splits into "a.xlsx", "b.xlsx" and "".
                try { while (streamReader.Peek() != -1) { directoryRaw += streamReader.ReadLine() + "|"; } }
                catch (Exception ex) { Console.WriteLine(ex.ToString()); }
                streamReader.Close();
                ftpStream.Close();
                ftpResponse.Close();
                ftpRequest = null;
                // An empty listing leaves directoryRaw null. Split then throws
                // NullReferenceException, which is caught and logged, so the method falls through
                // to {""}.
                try { String[] directoryList = directoryRaw.Split("|".ToCharArray()); return directoryList; } catch (Exception ex) { Console.WriteLine(ex.ToString()); }
            }
            catch (Exception ex) { Console.WriteLine(ex.ToString()); }
            // Reached whenever an earlier step threw, so callers get one empty name instead of an
            // exception.
            return new string[] { "" };
        }
        /// <summary>
        /// Turns a cell value into text: null gives "", and anything else gives its trimmed
        /// ToString. For example, " PO-1 " becomes "PO-1", and a numeric cell holding 5 becomes
        /// "5".
        /// </summary>
        public static string reString(object value)
        {
            string str = "";
            if (value != null)
            {
                str = value.ToString().Trim();
            }
            return str;
        }

        #endregion
    }
}

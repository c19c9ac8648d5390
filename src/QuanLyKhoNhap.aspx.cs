/*
 * Backs a warehouse page with JSON page methods. Customer and stock lookups run stored procedures
 * on the cargo connection string and map each result row into a flat DTO, and two more methods
 * write product-code rows back. Both report paths follow one pattern: download an .xlsx template
 * from the FTP BAOCAO/TEMP folder, fill its worksheets from row 2 down with one list item per row
 * through EPPlus, then upload the workbook to the FTP BAOCAO folder under a name the caller
 * chooses. LoadDataExcel fills the three-sheet template from a three-table result set, and
 * excelToTableLoHang fills the one-sheet template straight from rows the client sends. The FTP
 * credentials and base address are read once from appSettings into static fields that every
 * request shares.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Cryptography;
using OfficeOpenXml;
using System.Net;
using System.Data.SqlClient;
using IXROLIX.cs;
using System.Data;
using System.Net.Mail;
using System.Net.Security;
using DevExpress.XtraReports.UI;
using System.Security.Cryptography.X509Certificates;
using System.Web.Services;
using System.Web.Script.Services;



using System.IO.Compression;

using Newtonsoft.Json;

namespace IXROLIX
{
    /// <summary>
    /// Page class whose work is done in static WebMethods, so no instance state carries between
    /// calls; each method reads what it needs from the current HttpContext session or its
    /// arguments.
    /// </summary>
    public class QuanLyKhoNhap : System.Web.UI.Page
    {
        /// <summary>
        /// The FTP login from appSettings is read once when the type initialises. Both upload
        /// methods use it, and the template downloads read the same two keys again directly from
        /// configuration.
        /// </summary>
        private static string user = System.Configuration.ConfigurationManager.AppSettings["FTPUsername"];
        private static string pass = System.Configuration.ConfigurationManager.AppSettings["FTPPassword"];
        /// <summary>
        /// Base FTP address for every report path; "ThanhToan/" is appended here, so BAOCAO and
        /// BAOCAO/TEMP are resolved under it.
        /// </summary>
        private static string ftp = System.Configuration.ConfigurationManager.AppSettings["FTPServer"] + "ThanhToan/";
        /// <summary>
        /// One static SIUD instance shared by all requests. Only LoadCustomers and updateQuatity
        /// use it; the other methods create their own local SIUD, which hides this field inside
        /// those methods.
        /// </summary>
        private static SIUD siud = new SIUD();

        protected Literal ltrTrial;

        /// <summary>
        /// Row shape returned by LoadCustomers, with one string per customer column of the stored
        /// procedure's first table.
        /// </summary>
        public class Customer
        {
            public string id { get; set; }
            public string tenkh { get; set; }
            public string dienthoai { get; set; }
            public string diachi { get; set; }
            public string ghichu { get; set; }
            public string makh { get; set; }
        }

        /// <summary>
        /// Row shape returned by LoadData to the page; it has the same stock columns as the three
        /// report classes plus BKS and Qty, which the report sheets do not carry.
        /// </summary>
        public class KhoHangXuatNhapTon
        {
            public string SoSHIPMENT;
            public string SoDNN;
            public string Kien;
            public string TrongLuong;
            public string KichThuoc;
            public string ViTri;
            public string NgayNhap;
            public string GioNhap;
            public string FWD;
            public string GhiChuDNN;
            public string model;
            public string ProductCode;
            /// <summary>
            /// The only numeric field; it is filled with int.Parse, so a row whose Quantity is null
            /// or not an integer fails the whole load.
            /// </summary>
            public int Quantity;
            public string DateProduct;


            public string BKS;
            public string Qty;
        }
        /// <summary>
        /// Row type for the first report worksheet; the field set is identical to KhoHangXuat and
        /// KhoHangTon, and the three exist so each list stays typed to its sheet.
        /// </summary>
        public class KhoHangNhap
        {
            public string SoSHIPMENT;
            public string SoDNN;
            public string Kien;
            public string TrongLuong;
            public string KichThuoc;
            public string ViTri;
            public string NgayNhap;
            public string GioNhap;
            public string FWD;
            public string GhiChuDNN;
            public string model;
            public string ProductCode;
            public int Quantity;
            public string DateProduct;
        }

        /// <summary>
        /// Row type for the second report worksheet, filled from the first table of the report
        /// result set.
        /// </summary>
        public class KhoHangXuat
        {
            public string SoSHIPMENT;
            public string SoDNN;
            public string Kien;
            public string TrongLuong;
            public string KichThuoc;
            public string ViTri;
            public string NgayNhap;
            public string GioNhap;
            public string FWD;
            public string GhiChuDNN;
            public string model;
            public string ProductCode;
            public int Quantity;
            public string DateProduct;
        }

        /// <summary>
        /// Row type for the third report worksheet, filled from the third table of the report
        /// result set.
        /// </summary>
        public class KhoHangTon
        {
            public string SoSHIPMENT;
            public string SoDNN;
            public string Kien;
            public string TrongLuong;
            public string KichThuoc;
            public string ViTri;
            public string NgayNhap;
            public string GioNhap;
            public string FWD;
            public string GhiChuDNN;
            public string model;
            public string ProductCode;
            public int Quantity;
            public string DateProduct;
        }
        /// <summary>
        /// Input item for insertProductCode and updateQuatity. All values stay strings and are
        /// passed through to the stored procedure parameters unchanged.
        /// </summary>
        public class ProductCodeClass
        {
            public string PaletID { get; set; }
            public string ProductCode { get; set; }
            public string Quantity { get; set; }
            public string DateProduct { get; set; }
            public string PO { get; set; }
        }
        /// <summary>
        /// Client-sent row for the one-sheet report. ID is deserialised but never written to the
        /// sheet, and PCS, GW and QUANTITY stay as strings, so the workbook receives text unless
        /// the template converts it.
        /// </summary>
        public class taiExcelToTable
        {
            public string ID { get; set; }
            public string DNN { get; set; }
            public string PALETID { get; set; }
            public string PO { get; set; }
            public string PCS { get; set; }
            public string GW { get; set; }
            public string DIM { get; set; }
            public string POSITION { get; set; }
            public string DATE { get; set; }
            public string TIME { get; set; }
            public string FWD { get; set; }
            public string PRODUCTCODE { get; set; }
            public string QUANTITY { get; set; }
            public string DATEPRODUCT { get; set; }
            public string REMARK { get; set; }
        }
        /// <summary>
        /// Reads the user's group, id and department from session on each load; the page methods
        /// read the session again themselves instead of relying on values kept here.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            string wug = (string)Session["WUGroup"];
            string uid = (string)Session["WebUID"];
            string wphong = (string)Session["WUPhong"];
        }

        /// <summary>
        /// Returns every customer row. The request argument is not read, and the procedure always
        /// gets action "0" with six empty filters. The session lookup throws a
        /// NullReferenceException when WUGroupName is absent, so an unauthenticated call fails
        /// before reaching the database.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<Customer> LoadCustomers(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            List<Customer> getdata = new List<Customer>();

            string wugname = System.Web.HttpContext.Current.Session["WUGroupName"].ToString();

            DataSet ds = new DataSet();

            // Pr collects the parameter names and values into pname/pvalue, and ScripSIUD consumes
            // them on the next line, so this call must come first.
            pr.QuanLyHangThuong_KhachHang_Parameter("0", "", "", "", "", "", "");

            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlyhangthuong_khachhang", "swp", pr.pname, pr.pvalue);

            // A null DataSet or one with no tables yields an empty list rather than an error; only
            // the first table is mapped.
            if (ds != null)
                if (ds.Tables.Count > 0)
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        getdata.Add(new Customer()
                        {
                            id = ds.Tables[0].Rows[i]["id"].ToString(),
                            tenkh = ds.Tables[0].Rows[i]["tenkh"].ToString(),
                            dienthoai = ds.Tables[0].Rows[i]["dienthoai"].ToString(),
                            diachi = ds.Tables[0].Rows[i]["diachi"].ToString(),
                            ghichu = ds.Tables[0].Rows[i]["ghichu"].ToString(),
                            makh = ds.Tables[0].Rows[i]["makh"].ToString()
                        });
                    }

            return getdata;
        }

        /// <summary>
        /// Stock grid query. get1, get2 and get3 are passed as the procedure's filter arguments,
        /// get4 as the search text, and the user's group name scopes the result. Every row of the
        /// first table becomes one KhoHangXuatNhapTon.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<KhoHangXuatNhapTon> LoadData(HamDungChung.ajaxGet4 ajaxGet4)
        {
            List<KhoHangXuatNhapTon> getdata = new List<KhoHangXuatNhapTon>();

            string wugname = System.Web.HttpContext.Current.Session["WUGroupName"].ToString();
            string wug = System.Web.HttpContext.Current.Session["WUGroup"].ToString();

            // Selects the procedure mode. Users whose session group code is "42" or "28" get mode
            // "3"; everyone else gets mode "0". For example, group "28" with get4 "ABC" calls the
            // procedure with show "3" and search "ABC".
            string show = "0";

            if (wug == "42" || wug == "28")
            {
                show = "3";
            }

            // get4 is the only argument given its own local; it is passed unchanged as the last
            // parameter.
            string _search4 = ajaxGet4.get4;

            Pr pr = new Pr();
            SIUD siud = new SIUD();
            pr.QuanLyKhoHangParameter(show, ajaxGet4.get1, ajaxGet4.get2, ajaxGet4.get3, wugname, _search4);

            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlykhohang", "swp", pr.pname, pr.pvalue);

            if (ds != null)
                if (ds.Tables.Count > 0)
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        getdata.Add(new KhoHangXuatNhapTon()
                        {
                            SoSHIPMENT = ds.Tables[0].Rows[i]["SoSHIPMENT"].ToString(),
                            SoDNN = ds.Tables[0].Rows[i]["SoDNN"].ToString(),
                            Kien = ds.Tables[0].Rows[i]["SoKien"].ToString(),
                            TrongLuong = ds.Tables[0].Rows[i]["TrongLuong"].ToString(),
                            KichThuoc = ds.Tables[0].Rows[i]["KichThuoc"].ToString(),
                            ViTri = ds.Tables[0].Rows[i]["ViTri"].ToString(),
                            NgayNhap = ds.Tables[0].Rows[i]["NgayNhap"].ToString(),
                            GioNhap = ds.Tables[0].Rows[i]["GioNhap"].ToString(),
                            FWD = ds.Tables[0].Rows[i]["FWD"].ToString(),
                            GhiChuDNN = ds.Tables[0].Rows[i]["GhiChuDNN"].ToString(),
                            model = ds.Tables[0].Rows[i]["model"].ToString(),
                            ProductCode = ds.Tables[0].Rows[i]["ProductCode"].ToString(),
                            Quantity = int.Parse(ds.Tables[0].Rows[i]["Quantity"].ToString()),
                            DateProduct = ds.Tables[0].Rows[i]["DateProduct"].ToString(),
                            BKS = ds.Tables[0].Rows[i]["BKS"].ToString(),
                            Qty = ds.Tables[0].Rows[i]["Qty"].ToString()
                            
                        });
                    }

            return getdata;
        }

        /// <summary>
        /// Builds and uploads the three-sheet stock report and returns "ok"; the rows are not sent
        /// back to the client. Mode "1" is called with get1 and get2 as the filters, and get4
        /// becomes the uploaded file name. When the DataSet is null or has no tables, nothing is
        /// uploaded and "ok" is still returned.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string LoadDataExcel(HamDungChung.ajaxGet4 ajaxGet4)
        {
            List<KhoHangNhap> KhoHangNhaps = new List<KhoHangNhap>();
            List<KhoHangXuat> KhoHangXuats = new List<KhoHangXuat>();
            List<KhoHangTon> KhoHangTons = new List<KhoHangTon>();

            Pr pr = new Pr();
            SIUD siud = new SIUD();
            pr.QuanLyKhoHangParameter("1", "", ajaxGet4.get1, ajaxGet4.get2, "", "");

            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlykhohang", "swp", pr.pname, pr.pvalue);

            if (ds != null)
                if (ds.Tables.Count > 0)
                {
                    // The first result table feeds KhoHangXuats, the second KhoHangNhaps and the
                    // third KhoHangTons. The procedure must therefore return at least three tables
                    // whenever it returns any, or Tables[1] or Tables[2] throws.
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        KhoHangXuats.Add(new KhoHangXuat()
                        {
                            SoSHIPMENT = ds.Tables[0].Rows[i]["SoSHIPMENT"].ToString(),
                            SoDNN = ds.Tables[0].Rows[i]["SoDNN"].ToString(),
                            Kien = ds.Tables[0].Rows[i]["SoKien"].ToString(),
                            TrongLuong = ds.Tables[0].Rows[i]["TrongLuong"].ToString(),
                            KichThuoc = ds.Tables[0].Rows[i]["KichThuoc"].ToString(),
                            ViTri = ds.Tables[0].Rows[i]["ViTri"].ToString(),
                            NgayNhap = ds.Tables[0].Rows[i]["NgayNhap"].ToString(),
                            GioNhap = ds.Tables[0].Rows[i]["GioNhap"].ToString(),
                            FWD = ds.Tables[0].Rows[i]["FWD"].ToString(),
                            GhiChuDNN = ds.Tables[0].Rows[i]["GhiChuDNN"].ToString(),
                            model = ds.Tables[0].Rows[i]["model"].ToString(),
                            ProductCode = ds.Tables[0].Rows[i]["ProductCode"].ToString(),
                            Quantity = int.Parse(ds.Tables[0].Rows[i]["Quantity"].ToString()),
                            DateProduct = ds.Tables[0].Rows[i]["DateProduct"].ToString()

                        });
                    }

                    for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                    {
                        KhoHangNhaps.Add(new KhoHangNhap()
                        {
                            SoSHIPMENT = ds.Tables[1].Rows[i]["SoSHIPMENT"].ToString(),
                            SoDNN = ds.Tables[1].Rows[i]["SoDNN"].ToString(),
                            Kien = ds.Tables[1].Rows[i]["SoKien"].ToString(),
                            TrongLuong = ds.Tables[1].Rows[i]["TrongLuong"].ToString(),
                            KichThuoc = ds.Tables[1].Rows[i]["KichThuoc"].ToString(),
                            ViTri = ds.Tables[1].Rows[i]["ViTri"].ToString(),
                            NgayNhap = ds.Tables[1].Rows[i]["NgayNhap"].ToString(),
                            GioNhap = ds.Tables[1].Rows[i]["GioNhap"].ToString(),
                            FWD = ds.Tables[1].Rows[i]["FWD"].ToString(),
                            GhiChuDNN = ds.Tables[1].Rows[i]["GhiChuDNN"].ToString(),
                            model = ds.Tables[1].Rows[i]["model"].ToString(),
                            ProductCode = ds.Tables[1].Rows[i]["ProductCode"].ToString(),
                            Quantity = int.Parse(ds.Tables[1].Rows[i]["Quantity"].ToString()),
                            DateProduct = ds.Tables[1].Rows[i]["DateProduct"].ToString()
                        });
                    }

                    for (int i = 0; i < ds.Tables[2].Rows.Count; i++)
                    {
                        KhoHangTons.Add(new KhoHangTon()
                        {
                            SoSHIPMENT = ds.Tables[2].Rows[i]["SoSHIPMENT"].ToString(),
                            SoDNN = ds.Tables[2].Rows[i]["SoDNN"].ToString(),
                            Kien = ds.Tables[2].Rows[i]["SoKien"].ToString(),
                            TrongLuong = ds.Tables[2].Rows[i]["TrongLuong"].ToString(),
                            KichThuoc = ds.Tables[2].Rows[i]["KichThuoc"].ToString(),
                            ViTri = ds.Tables[2].Rows[i]["ViTri"].ToString(),
                            NgayNhap = ds.Tables[2].Rows[i]["NgayNhap"].ToString(),
                            GioNhap = ds.Tables[2].Rows[i]["GioNhap"].ToString(),
                            FWD = ds.Tables[2].Rows[i]["FWD"].ToString(),
                            GhiChuDNN = ds.Tables[2].Rows[i]["GhiChuDNN"].ToString(),
                            model = ds.Tables[2].Rows[i]["model"].ToString(),
                            ProductCode = ds.Tables[2].Rows[i]["ProductCode"].ToString(),
                            Quantity = int.Parse(ds.Tables[2].Rows[i]["Quantity"].ToString()),
                            DateProduct = ds.Tables[2].Rows[i]["DateProduct"].ToString()
                        });
                    }

                    //chuyen data de tai excelcongvan
                    SaveKhoHangBaoCaoExcelToFTP(ajaxGet4.get4, KhoHangNhaps, KhoHangXuats, KhoHangTons);
                }


            return "ok";
        }

        /// <summary>
        /// Accepts only a bare file name and URI-escapes it for the FTP path. Null becomes an empty
        /// string. Any value that contains a directory part, such as "x/y", differs from
        /// Path.GetFileName("x/y") == "y" and throws ArgumentException. "bao cao" becomes
        /// "bao%20cao". An empty name passes and produces a file called just ".xlsx".
        /// </summary>
        private static string BaoCaoFileName(string filename)
        {
            filename = filename ?? "";
            if (Path.GetFileName(filename) != filename)
                throw new ArgumentException("Invalid file name.", "filename");
            return Uri.EscapeDataString(filename);
        }

        /// <summary>
        /// Builds the three-sheet workbook, then uploads it by FTP to BAOCAO/&lt;escaped
        /// name&gt;.xlsx, overwriting under the server's usual STOR rules. The stream comes back
        /// from the builder positioned after Save; ToArray is used instead of reading it, so the
        /// position does not matter.
        /// </summary>
        public static void SaveKhoHangBaoCaoExcelToFTP(string filename, List<KhoHangNhap> khoNhaps, List<KhoHangXuat> khoXuats, List<KhoHangTon> khoTons)
        {
            using (Stream fileStreamForUpload = Create_KhoHangBaoCaoExcelFile(khoNhaps, khoXuats, khoTons))
            {
                // The uploaded bytes come from MemoryStream.ToArray, so this relies on the builder
                // returning a MemoryStream-backed package stream.
                var memoryStream = fileStreamForUpload as MemoryStream;

                try
                {
                    // BaoCaoFileName runs before the request is created, so an invalid name throws
                    // ArgumentException without touching the server.
                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + BaoCaoFileName(filename) + ".xlsx");
                    request.Method = WebRequestMethods.Ftp.UploadFile;

                    request.Credentials = new NetworkCredential(user, pass);

                    request.ContentLength = fileStreamForUpload.Length;

                    // Passive mode means the client opens the data connection, and binary mode
                    // keeps the .xlsx bytes unaltered in transfer.
                    request.UsePassive = true;
                    request.UseBinary = true;
                    request.ServicePoint.ConnectionLimit = (int)fileStreamForUpload.Length;
                    request.EnableSsl = false;

                    using (Stream requestStream = request.GetRequestStream())
                    {
                        byte[] chunk = memoryStream.ToArray();

                        requestStream.Write(chunk, 0, chunk.Length);
                        requestStream.Close();
                    }

                    // GetResponse completes the STOR and surfaces any server rejection as a
                    // WebException, which the catch below turns into a plain Exception.
                    FtpWebResponse response = (FtpWebResponse)request.GetResponse();

                    response.Close();
                }
                catch (WebException ex) { throw new Exception((ex.Response as FtpWebResponse) != null ? (ex.Response as FtpWebResponse).StatusDescription : ex.Message, ex); }
            }
        }

        /// <summary>
        /// Downloads the KHO_HANG.xlsx template and writes each list into one of its first three
        /// worksheets: khoNhaps into the sheet marked Nhap, khoXuats into Xuat and khoTons into
        /// Ton. Every sheet gets columns A to N from row 2 on, which keeps row 1 of the template as
        /// its header.
        /// </summary>
        private static Stream Create_KhoHangBaoCaoExcelFile(List<KhoHangNhap> khoNhaps, List<KhoHangXuat> khoXuats, List<KhoHangTon> khoTons)
        {
            WebClient wc = new WebClient();

            string url = "";
            byte[] outputFileContent = null;

            string subPatch = "BAOCAO/TEMP";
            wc.Credentials = new System.Net.NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            url = ftp + subPatch + "/KHO_HANG.xlsx";
            // A failed template download propagates as the original WebException, so no workbook
            // is built or uploaded.
            try { outputFileContent = wc.DownloadData(url); }
            catch (WebException) { throw; }

            // The package is opened over the downloaded bytes, so every edit is made in memory and
            // the template file on the FTP server is never changed.
            using (var stream = new MemoryStream(outputFileContent))
            using (ExcelPackage package = new ExcelPackage(stream))
            {
                package.Workbook.Properties.Author = "WAREHOUSE";
                package.Workbook.Properties.Title = "";
                package.Workbook.Properties.Comments = "";
                ExcelWorksheet worksheet1 = package.Workbook.Worksheets[1]; //Nhap
                ExcelWorksheet worksheet2 = package.Workbook.Worksheets[2]; //Xuat
                ExcelWorksheet worksheet3 = package.Workbook.Worksheets[3]; //Ton

                // sheet 1
                string myIndex = "";

                // The row counter starts at 2 and advances once per item, so it ends one past the
                // last written row. For example, three items fill rows 2, 3 and 4 and leave int1
                // at 5.
                int int1 = 2;

                foreach (KhoHangNhap v2 in khoNhaps)
                {
                    myIndex = int1.ToString();

                    worksheet1.Cells["A" + myIndex].Value = v2.SoSHIPMENT;
                    worksheet1.Cells["B" + myIndex].Value = v2.SoDNN;
                    worksheet1.Cells["C" + myIndex].Value = v2.Kien;
                    worksheet1.Cells["D" + myIndex].Value = v2.TrongLuong;
                    worksheet1.Cells["E" + myIndex].Value = v2.KichThuoc;
                    worksheet1.Cells["F" + myIndex].Value = v2.ViTri;
                    worksheet1.Cells["G" + myIndex].Value = v2.NgayNhap;
                    worksheet1.Cells["H" + myIndex].Value = v2.GioNhap;
                    worksheet1.Cells["I" + myIndex].Value = v2.FWD;

                    // Rows whose FWD is exactly "SF.WNL" (a case-sensitive match) keep only the
                    // product code in L and blank J, K and M. Every other row fills J to M with
                    // model, DNN note, product code and production date.
                    if (v2.FWD == "SF.WNL")
                    {
                        worksheet1.Cells["J" + myIndex].Value = "";
                        worksheet1.Cells["K" + myIndex].Value = "";
                        worksheet1.Cells["L" + myIndex].Value = v2.ProductCode;
                        worksheet1.Cells["M" + myIndex].Value = "";
                    }
                    else
                    { 
                        worksheet1.Cells["J" + myIndex].Value = v2.model;
                        worksheet1.Cells["K" + myIndex].Value = v2.GhiChuDNN;
                        worksheet1.Cells["L" + myIndex].Value = v2.ProductCode;
                        worksheet1.Cells["M" + myIndex].Value = v2.DateProduct;
                    }
                    worksheet1.Cells["N" + myIndex].Value = v2.Quantity;

                    int1++;
                }
                // The ranges run from row 2 to int1, which includes the first blank row after the
                // data. With an empty list this is B2:B2. Column B holds SoDNN but gets a
                // one-decimal accounting format; because the values are strings, the format only
                // shows if Excel treats them as numbers.
                worksheet1.Cells["B2:B" + int1.ToString()].Style.Numberformat.Format = "_(* #,##0.0_);_(* (#,##0.0);_(* \"-\"??_);_(@_)";
                // N holds the int Quantity, so the "0" format shows it as a whole number.
                worksheet1.Cells["N2:N" + int1.ToString()].Style.Numberformat.Format = "0";

                // sheet 2
                myIndex = "";

                int int2 = 2;

                // Same column layout and SF.WNL rule as sheet 1, applied to the second list.
                foreach (KhoHangXuat v2 in khoXuats)
                {
                    myIndex = int2.ToString();

                    worksheet2.Cells["A" + myIndex].Value = v2.SoSHIPMENT;
                    worksheet2.Cells["B" + myIndex].Value = v2.SoDNN;
                    worksheet2.Cells["C" + myIndex].Value = v2.Kien;
                    worksheet2.Cells["D" + myIndex].Value = v2.TrongLuong;
                    worksheet2.Cells["E" + myIndex].Value = v2.KichThuoc;
                    worksheet2.Cells["F" + myIndex].Value = v2.ViTri;
                    worksheet2.Cells["G" + myIndex].Value = v2.NgayNhap;
                    worksheet2.Cells["H" + myIndex].Value = v2.GioNhap;
                    worksheet2.Cells["I" + myIndex].Value = v2.FWD;

                    if (v2.FWD == "SF.WNL")
                    {
                        worksheet2.Cells["J" + myIndex].Value = "";
                        worksheet2.Cells["K" + myIndex].Value = "";
                        worksheet2.Cells["L" + myIndex].Value = v2.ProductCode;
                        worksheet2.Cells["M" + myIndex].Value = "";
                    }
                    else
                    {
                        worksheet2.Cells["J" + myIndex].Value = v2.model;
                        worksheet2.Cells["K" + myIndex].Value = v2.GhiChuDNN;
                        worksheet2.Cells["L" + myIndex].Value = v2.ProductCode;
                        worksheet2.Cells["M" + myIndex].Value = v2.DateProduct;
                    }
                    worksheet2.Cells["N" + myIndex].Value = v2.Quantity;

                    int2++;
                }
                myIndex = "";
                worksheet2.Cells["B2:B" + int2.ToString()].Style.Numberformat.Format = "_(* #,##0.0_);_(* (#,##0.0);_(* \"-\"??_);_(@_)";
                // On this sheet the whole-number format goes to column A, the shipment number,
                // while N keeps whatever format the template gives it.
                worksheet2.Cells["A2:A" + int2.ToString()].Style.Numberformat.Format = "0";

                // sheet 3
                int int3 = 2;

                // Same column layout and SF.WNL rule again for the third list. The counter
                // restarts at 2, independent of the other two sheets.
                foreach (KhoHangTon v2 in khoTons)
                {
                    myIndex = int3.ToString();

                    worksheet3.Cells["A" + myIndex].Value = v2.SoSHIPMENT;
                    worksheet3.Cells["B" + myIndex].Value = v2.SoDNN;
                    worksheet3.Cells["C" + myIndex].Value = v2.Kien;
                    worksheet3.Cells["D" + myIndex].Value = v2.TrongLuong;
                    worksheet3.Cells["E" + myIndex].Value = v2.KichThuoc;
                    worksheet3.Cells["F" + myIndex].Value = v2.ViTri;
                    worksheet3.Cells["G" + myIndex].Value = v2.NgayNhap;
                    worksheet3.Cells["H" + myIndex].Value = v2.GioNhap;
                    worksheet3.Cells["I" + myIndex].Value = v2.FWD;

                    if (v2.FWD == "SF.WNL")
                    {
                        worksheet3.Cells["J" + myIndex].Value = "";
                        worksheet3.Cells["K" + myIndex].Value = "";
                        worksheet3.Cells["L" + myIndex].Value = v2.ProductCode;
                        worksheet3.Cells["M" + myIndex].Value = "";
                    }
                    else
                    {
                        worksheet3.Cells["J" + myIndex].Value = v2.model;
                        worksheet3.Cells["K" + myIndex].Value = v2.GhiChuDNN;
                        worksheet3.Cells["L" + myIndex].Value = v2.ProductCode;
                        worksheet3.Cells["M" + myIndex].Value = v2.DateProduct;
                    }
                    worksheet3.Cells["N" + myIndex].Value = v2.Quantity;

                    int3++;
                }
                worksheet3.Cells["B2:B" + int3.ToString()].Style.Numberformat.Format = "_(* #,##0.0_);_(* (#,##0.0);_(* \"-\"??_);_(@_)";
                worksheet3.Cells["N2:N" + int3.ToString()].Style.Numberformat.Format = "0";

                // save package
                worksheet1.Calculate();
                worksheet2.Calculate();
                worksheet3.Calculate();
                package.Save();
                // Save writes the workbook into the package stream, and that stream is what the
                // upload method turns into bytes.
                return package.Stream;
            }
        }

        /// <summary>
        /// Inserts one product-code record per item through action "0", stamping each with the
        /// session user id. Items are sent one stored-procedure call at a time in list order, and
        /// "ok" is returned once the loop finishes. An empty list makes no calls.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string insertProductCode(List<ProductCodeClass> DataInput)
        {
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr();
            SIUD siud = new SIUD();

            foreach (ProductCodeClass v in DataInput)
            {
                // One Pr instance is reused for every item, and ProductCodeParameter is called
                // again for each item before UpdateSIUD reads pname/pvalue.
                pr.ProductCodeParameter("0", "", v.PaletID, v.ProductCode, v.Quantity, v.DateProduct, v.PO, userId, "", "", "");

                siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_S_tbl_SoLieu_ProductCode", "swp", pr.pname, pr.pvalue);
            }
            return "ok";
        }

        /// <summary>
        /// Updates quantity per item through action "1". Only PaletID, Quantity and PO are passed,
        /// with the product code, date and user id left empty. The session read still requires
        /// WebUID to exist, even though its value is not sent.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string updateQuatity(List<ProductCodeClass> DataInput)
        {
            Pr pr = new Pr();
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();

            foreach (ProductCodeClass v in DataInput)
            {
                pr.ProductCodeParameter("1", "", v.PaletID, "", v.Quantity, "", v.PO, "", "", "", "");

                siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_S_tbl_SoLieu_ProductCode", "swp", pr.pname, pr.pvalue);
            }
            return "ok";
        }
        /// <summary>
        /// Writes the client's rows into the one-sheet template and uploads it as
        /// &lt;filename&gt;.xlsx under BAOCAO. The returned "ok" means only that no exception was
        /// thrown.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string excelToTableLoHang(List<taiExcelToTable> lohang, string filename)
        {
            SaveKhoHangBangBaoCaoExcelToFTP(filename, lohang);

            return "ok";
        }

        /// <summary>
        /// Same FTP upload sequence as SaveKhoHangBaoCaoExcelToFTP, with the same file-name check
        /// and error wrapping, but for the KHO_HANG_BANG workbook built from client rows.
        /// </summary>
        public static void SaveKhoHangBangBaoCaoExcelToFTP(string filename, List<taiExcelToTable> taiExcelToTables)
        {
            using (Stream fileStreamForUpload = Create_KhoHangBangBaoCaoExcelFile(taiExcelToTables))
            {
                var memoryStream = fileStreamForUpload as MemoryStream;

                try
                {
                    // The file name comes straight from the page method argument, so the bare-name
                    // check in BaoCaoFileName is the only validation it gets.
                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + BaoCaoFileName(filename) + ".xlsx");
                    request.Method = WebRequestMethods.Ftp.UploadFile;

                    request.Credentials = new NetworkCredential(user, pass);

                    request.ContentLength = fileStreamForUpload.Length;

                    request.UsePassive = true;
                    request.UseBinary = true;
                    request.ServicePoint.ConnectionLimit = (int)fileStreamForUpload.Length;
                    request.EnableSsl = false;

                    using (Stream requestStream = request.GetRequestStream())
                    {
                        byte[] chunk = memoryStream.ToArray();

                        requestStream.Write(chunk, 0, chunk.Length);
                        requestStream.Close();
                    }

                    FtpWebResponse response = (FtpWebResponse)request.GetResponse();

                    response.Close();
                }
                catch (WebException ex) { throw new Exception((ex.Response as FtpWebResponse) != null ? (ex.Response as FtpWebResponse).StatusDescription : ex.Message, ex); }
            }
        }

        /// <summary>
        /// Downloads KHO_HANG_BANG.xlsx and writes one row per client item into its first worksheet
        /// from row 2 down. The column order differs from the three-sheet report: PO goes in J and
        /// REMARK in K, while product code, production date and quantity fill L to N.
        /// </summary>
        private static Stream Create_KhoHangBangBaoCaoExcelFile(List<taiExcelToTable> taiExcelToTables)
        {
            WebClient wc = new WebClient();

            string url = "";
            byte[] outputFileContent = null;

            string subPatch = "BAOCAO/TEMP";
            wc.Credentials = new System.Net.NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            url = ftp + subPatch + "/KHO_HANG_BANG.xlsx";
            // As in the other template path, a download failure is rethrown unchanged and stops
            // the upload.
            try { outputFileContent = wc.DownloadData(url); }
            catch (WebException) { throw; }

            using (var stream = new MemoryStream(outputFileContent))
            using (ExcelPackage package = new ExcelPackage(stream))
            {
                package.Workbook.Properties.Author = "WAREHOUSE";
                package.Workbook.Properties.Title = "";
                package.Workbook.Properties.Comments = "";
                ExcelWorksheet worksheet1 = package.Workbook.Worksheets[1];

                string myIndex = "";

                int int1 = 2;

                foreach (taiExcelToTable v2 in taiExcelToTables)
                {
                    myIndex = int1.ToString();

                    // Every value written here is a string taken directly from the request, so the
                    // cells hold text, whatever the column's purpose.
                    worksheet1.Cells["A" + myIndex].Value = v2.DNN;
                    worksheet1.Cells["B" + myIndex].Value = v2.PALETID;
                    worksheet1.Cells["C" + myIndex].Value = v2.PCS;
                    worksheet1.Cells["D" + myIndex].Value = v2.GW;
                    worksheet1.Cells["E" + myIndex].Value = v2.DIM;
                    worksheet1.Cells["F" + myIndex].Value = v2.POSITION;
                    worksheet1.Cells["G" + myIndex].Value = v2.DATE;
                    worksheet1.Cells["H" + myIndex].Value = v2.TIME;
                    worksheet1.Cells["I" + myIndex].Value = v2.FWD;
                    worksheet1.Cells["J" + myIndex].Value = v2.PO;
                    worksheet1.Cells["K" + myIndex].Value = v2.REMARK;
                    worksheet1.Cells["L" + myIndex].Value = v2.PRODUCTCODE;
                    worksheet1.Cells["M" + myIndex].Value = v2.DATEPRODUCT;
                    worksheet1.Cells["N" + myIndex].Value = v2.QUANTITY;

                    int1++;
                }
                // Both ranges end at int1, one row past the data. B (pallet id) and N (quantity)
                // get the same one-decimal accounting format, which affects only cells Excel reads
                // as numbers.
                worksheet1.Cells["B2:B" + int1.ToString()].Style.Numberformat.Format = "_(* #,##0.0_);_(* (#,##0.0);_(* \"-\"??_);_(@_)";
                worksheet1.Cells["N2:N" + int1.ToString()].Style.Numberformat.Format = "_(* #,##0.0_);_(* (#,##0.0);_(* \"-\"??_);_(@_)";

                myIndex = "";

                // save package
                worksheet1.Calculate();
                package.Save();
                // The returned package stream holds the saved workbook; the upload method reads it
                // with ToArray instead of from its current position.
                return package.Stream;
            }
        }

    }
}

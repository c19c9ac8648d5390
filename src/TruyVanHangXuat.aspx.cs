/*
 * Backs a page for looking up export shipments by master air waybill number and for exporting a
 * grouped spreadsheet of them to an FTP server. The search button stores the entered number in
 * session, rebinds the grid, and fills the detail text boxes and status labels from the first row
 * a stored procedure returns. Page_Load runs before that handler and clears those boxes, so
 * details show only on the postback that ran the search. Separately, the static web method
 * reFileExcel turns another stored procedure's rows into TaifileExcel records and passes them to
 * Save_TaifileExcelToFTP. That method has Create_TaifileExcelFile fill a template downloaded from
 * the same FTP server, then uploads the result, using FTP settings read once into static fields.
 */
using DevExpress.Web;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace IXROLIX
{
    public partial class TruyVanHangXuat : System.Web.UI.Page
    {
        /// <summary>
        /// Connection string looked up in configuration under the name held in
        /// HamDungChung._connectionStringCARGO; only the search button's direct ADO.NET call uses
        /// it.
        /// </summary>
        private string strConnString = System.Configuration.ConfigurationManager.
          ConnectionStrings[IXROLIX.cs.HamDungChung._connectionStringCARGO].ConnectionString;
        /// <summary>
        /// One static instance shared by every request, because reFileExcel runs in a static
        /// context and cannot reach instance fields.
        /// </summary>
        static IXROLIX.cs.SIUD siud = new IXROLIX.cs.SIUD();
        /// <summary>
        /// Read once when the class is first used; ftp ends in "EI/", so both the template and the
        /// uploaded report live under that folder's BAOCAO subfolder.
        /// </summary>
        static string user = ConfigurationManager.AppSettings["FTPUsername"], pass = ConfigurationManager.AppSettings["FTPPassword"], ftp = ConfigurationManager.AppSettings["FTPServer"] + "EI/";
        /// <summary>
        /// One spreadsheet row of the export. Every value except NgayBayBK is kept as trimmed text;
        /// Create_TaifileExcelFile later parses SoKien, DIMPCS and DIMPCS2 as int and TrongLuong as
        /// float, and splits KichThuoc on 'x'.
        /// </summary>
        public class TaifileExcel
        {
            public string SoMaWB { get; set; }
            public string SoHAWB { get; set; }
            public string ChuyenBay { get; set; }
            /// <summary>
            /// Null when the source text is empty, "-", or has the 1/1/1900 first token that
            /// returnDateTime treats as no value.
            /// </summary>
            public Nullable<DateTime> NgayBayBK { get; set; }
            public string GioBayBK { get; set; }
            public string DiemDen { get; set; }
            public string SoKien { get; set; }
            public string TrongLuong { get; set; }
            /// <summary>
            /// Expected as three parts joined by lowercase 'x': "120x80x60" fills columns J, K and
            /// L with 120, 80 and 60, while fewer than three parts throws IndexOutOfRangeException
            /// when the sheet is built.
            /// </summary>
            public string KichThuoc { get; set; }
            /// <summary>
            /// Written into column M on every row; it reaches a Total row only when the very first
            /// item of the list forms a group by itself.
            /// </summary>
            public string DIMPCS { get; set; }
            /// <summary>
            /// Replaces the carried value for every item after the first, so a Total row's column M
            /// shows the last item's DIMPCS2 rather than a sum.
            /// </summary>
            public string DIMPCS2 { get; set; }
        }
        /// <summary>
        /// Runs on every request, postbacks included, before the button handler; that order is why
        /// the detail boxes are emptied here and refilled by ASPxbtnLoc_Click only on the search
        /// postback.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // ten label
            ASPxLabel9.Text = "Số Kiện";
            ASPxLabel10.Text = "Sô HAWB";
            ASPxLabel11.Text = "Tên Hàng";
            ASPxLabel12.Text = "Giờ Làm SLI";
            ASPxLabel13.Text = "Giờ KT Hàng";
            ASPxLabel14.Text = "Trọng Lượng";
            ASPxLabel15.Text = "Chuyến Bay";
            ASPxLabel16.Text = "Mã Xử Lý";
            ASPxLabel17.Text = "Vị Trí";
            ASPxLabel18.Text = "Nhân Viên KT";
            ASPxLabel20.Text = "Ngày Bay";
            ASPxLabel21.Text = "Tờ Khai HQ Số";
            ASPxLabel22.Text = "Mã DV";
            ASPxLabel23.Text = "Ghi Chú";
            ASPxLabel24.Text = "Giờ Bay";
            ASPxLabel25.Text = "Số BBBG";
            ASPxLabel26.Text = "Ngày Xuất";
            ASPxLabel27.Text = "Số Niêm Phong HQ";
            ASPxLabel28.Text = "Tên NV Xuất";
            ASPxLabel30.Text = "BKS Xe Xuất";
            ASPxLabel31.Text = "Giờ Xuất";
            ASPxLabel32.Text = "Số Niêm Phong AN";
            ASPxLabel33.Text = "Ghi Chú";
            // Only session group "1" sees tvhxav; a missing session value is null and hides it as
            // well.
            string WUGroup = (string)Session["WUGroup"];
            if (WUGroup != "1")
            {
                tvhxav.Visible = false;
            }
            // Once a search has stored a number in session, every later load rebinds the grid to
            // SqlDataSourceTVHX so it stays filled across postbacks.
            if (Session["tvsomawb"] != null)
            {
                ASPxGridViewTVHX.DataSource = SqlDataSourceTVHX;
                ASPxGridViewTVHX.DataBind();
            }
            // Boxes 5 to 31 are cleared on each load; the search never refills box 10, so it
            // always stays empty.
            ASPxTextBox5.Text = "";
            ASPxTextBox6.Text = "";
            ASPxTextBox7.Text = "";
            ASPxTextBox8.Text = "";
            ASPxTextBox9.Text = "";
            ASPxTextBox10.Text = "";
            ASPxTextBox11.Text = "";
            ASPxTextBox12.Text = "";
            ASPxTextBox13.Text = "";
            ASPxTextBox14.Text = "";
            ASPxTextBox15.Text = "";
            ASPxTextBox16.Text = "";
            ASPxTextBox17.Text = "";
            ASPxTextBox18.Text = "";
            ASPxTextBox19.Text = "";
            ASPxTextBox20.Text = "";
            ASPxTextBox21.Text = "";
            ASPxTextBox22.Text = "";
            ASPxTextBox23.Text = "";
            ASPxTextBox24.Text = "";
            ASPxTextBox25.Text = "";
            ASPxTextBox26.Text = "";
            ASPxTextBox27.Text = "";
            ASPxTextBox28.Text = "";
            ASPxTextBox29.Text = "";
            ASPxTextBox30.Text = "";
            ASPxTextBox31.Text = "";
        }
        /// <summary>
        /// Saves the entered number to session before binding, so the grid and later page loads see
        /// it, then reads the detail fields from WebCTTruyVanHangXuat. Only the first returned row
        /// is used; with no rows the boxes keep the empty values Page_Load set and the status
        /// labels are left unchanged.
        /// </summary>
        protected void ASPxbtnLoc_Click(object sender, EventArgs e)
        {
            Session["tvsomawb"] = ASPxtxtSoMaWB.Text;
            string somawb = ASPxtxtSoMaWB.Text;
            ASPxGridViewTVHX.DataSource = SqlDataSourceTVHX;
            ASPxGridViewTVHX.DataBind();
            using (SqlConnection cnn = new SqlConnection(strConnString))
            {
            SqlCommand sqlComm = new SqlCommand();
            sqlComm.Connection = cnn;
            sqlComm.CommandType = CommandType.StoredProcedure;
            sqlComm.CommandText = "WebCTTruyVanHangXuat";
            // The raw text box value is passed through as-is, including an empty string.
            sqlComm.Parameters.AddWithValue("@tvsomawb", somawb);
            cnn.Open();
            SqlDataReader reader = sqlComm.ExecuteReader();
            if (reader.HasRows)
            {
                reader.Read();
                // Columns map by position: 0 to 4 fill boxes 5 to 9, 5 to 12 fill boxes 11 to 18,
                // and 14 to 21 fill boxes 19 to 26, so reordering the procedure's result columns
                // shifts every box.
                ASPxTextBox5.Text = reader[0].ToString();
                ASPxTextBox6.Text = reader[1].ToString();
                ASPxTextBox7.Text = reader[2].ToString();
                ASPxTextBox8.Text = reader[3].ToString();
                ASPxTextBox9.Text = reader[4].ToString();
                ASPxTextBox11.Text = reader[5].ToString();
                ASPxTextBox12.Text = reader[6].ToString();
                ASPxTextBox13.Text = reader[7].ToString();
                ASPxTextBox14.Text = reader[8].ToString();
                ASPxTextBox15.Text = reader[9].ToString();
                ASPxTextBox16.Text = reader[10].ToString();
                ASPxTextBox17.Text = reader[11].ToString();
                ASPxTextBox18.Text = reader[12].ToString();
                // Compared as text, so only a value whose ToString is "True" (a bit column holding
                // 1) shows the ready label; null or 0 shows not ready.
                if (reader[13].ToString() == "True")
                {
                    ASPxLabel19.Text = "Sẵn sàng";
                }
                else
                {
                    ASPxLabel19.Text = "Không sẵn sàng";
                }
                ASPxTextBox19.Text = reader[14].ToString();
                ASPxTextBox20.Text = reader[15].ToString();
                ASPxTextBox21.Text = reader[16].ToString();
                ASPxTextBox22.Text = reader[17].ToString();
                ASPxTextBox23.Text = reader[18].ToString();
                ASPxTextBox24.Text = reader[19].ToString();
                ASPxTextBox25.Text = reader[20].ToString();
                ASPxTextBox26.Text = reader[21].ToString();
                // The exported status comes from column 23 while column 22 goes to box 27 below,
                // so columns 22 to 27 are not read in order.
                if (reader[23].ToString() == "True")
                {
                    ASPxLabel29.Text = "Đã xuất";
                }
                else
                {
                    ASPxLabel29.Text = "Chưa xuất";
                }
                ASPxTextBox27.Text = reader[22].ToString();
                ASPxTextBox28.Text = reader[24].ToString();
                ASPxTextBox29.Text = reader[25].ToString();
                ASPxTextBox30.Text = reader[26].ToString();
                ASPxTextBox31.Text = reader[27].ToString();
            }
            }
        }
        protected void ASPxGridViewTVHX_CustomCallback(object sender, DevExpress.Web.ASPxGridViewCustomCallbackEventArgs e)
        {
        }

        /// <summary>
        /// Called from client script as a page method with the MAWB number in ajaxGet.get;
        /// MAWBParameter builds the parameter set and the shared siud helper runs
        /// WebCTTruyVanHangXuat_TaiFile. Rows of the first result table become records in result
        /// order, which the sheet builder depends on when grouping by HAWB. It returns "ok" only
        /// after the upload finishes; failures while building or uploading propagate as exceptions
        /// instead.
        /// </summary>
        [WebMethod]
        public static string reFileExcel(cs.HamDungChung.ajaxGet ajaxGet)
        {
            List<TaifileExcel> taifileExceList = new List<TaifileExcel>() { };
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
            pr.MAWBParameter("0", ajaxGet.get);
            DataSet ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "WebCTTruyVanHangXuat_TaiFile",
                          "swp", pr.pname, pr.pvalue);
            // With no result table the list stays empty, and an empty report is still built and
            // uploaded.
            if (ds.Tables.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    taifileExceList.Add(new TaifileExcel
                    {
                        SoMaWB = ds.Tables[0].Rows[i]["MAWB"].ToString().Trim(),
                        SoHAWB = ds.Tables[0].Rows[i]["HAWB"].ToString().Trim(),
                        ChuyenBay = ds.Tables[0].Rows[i]["ChuyenBay"].ToString().Trim(),
                        NgayBayBK = returnDateTime(ds.Tables[0].Rows[i]["NgayBay"].ToString().Trim(), "d"),
                        GioBayBK = ds.Tables[0].Rows[i]["GioBay"].ToString().Trim(),
                        DiemDen = ds.Tables[0].Rows[i]["DiemDen"].ToString().Trim(),
                        SoKien = ds.Tables[0].Rows[i]["SoKien"].ToString().Trim(),
                        TrongLuong = ds.Tables[0].Rows[i]["TrongLuong"].ToString().Trim(),
                        KichThuoc = ds.Tables[0].Rows[i]["KichThuoc"].ToString().Trim(),
                        DIMPCS = ds.Tables[0].Rows[i]["DIMPCS"].ToString().Trim(),
                        DIMPCS2 = ds.Tables[0].Rows[i]["DIMPCS2"].ToString().Trim()
                    });
                }
            }
            // The name is fixed, so every call overwrites the same EI.xlsx on the server.
            Save_TaifileExcelToFTP("EI", taifileExceList);
            return "ok";
        }
        /// <summary>
        /// Builds the workbook, then uploads it in one binary, passive-mode FTP write to
        /// BAOCAO/&lt;filename&gt;.xlsx under the EI folder, setting ContentLength from the stream
        /// length before writing the whole byte array at once.
        /// </summary>
        public static void Save_TaifileExcelToFTP(string filename, List<TaifileExcel> taifileExcels)
        {
            using (System.IO.Stream stream = Create_TaifileExcelFile(taifileExcels))
            {
                // ToArray below needs the returned stream to be a MemoryStream.
                MemoryStream MStream = stream as MemoryStream;
                try
                {
                    FtpWebRequest ftpClient = (FtpWebRequest)FtpWebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    ftpClient.Method = System.Net.WebRequestMethods.Ftp.UploadFile;
                    ftpClient.Credentials = new System.Net.NetworkCredential(user, pass);
                    ftpClient.ContentLength = stream.Length;
                    ftpClient.UsePassive = true;
                    ftpClient.UseBinary = true;
                    ftpClient.ServicePoint.ConnectionLimit = (int)stream.Length;
                    ftpClient.EnableSsl = false;
                    using (Stream requestStream = ftpClient.GetRequestStream())
                    {
                        Byte[] buffer = MStream.ToArray();
                        requestStream.Write(buffer, 0, buffer.Length);
                        requestStream.Close();
                    }
                    // Fetching the response completes the upload and raises a WebException when
                    // the server rejects it.
                    FtpWebResponse ftpWebResponse = (FtpWebResponse)ftpClient.GetResponse();
                    ftpWebResponse.Close();
                }
                catch (WebException ex)
                {
                    // Rewraps the failure so the message carries the FTP server's status text when
                    // there is an FTP response, otherwise the WebException message; the original
                    // stays as the inner exception.
                    throw new Exception((ex.Response as FtpWebResponse) != null ? (ex.Response as FtpWebResponse).StatusDescription : ex.Message, ex);
                }
            }
        }
        private static Stream Create_TaifileExcelFile(List<TaifileExcel> list)
        {
            WebClient web = new WebClient();
            string urlTEMP = "";
            Byte[] bytes = null;

            string path = "BAOCAO/TEMP";
            web.Credentials = new NetworkCredential(user, pass);
            urlTEMP = ftp + path + "/" + "EI" + "_temp" + ".xlsx";
            try
            {
                // A missing template or failed login rethrows the WebException unchanged to the
                // caller.
                bytes = web.DownloadData(urlTEMP);
            }
            catch (WebException) { throw; }
            // The downloaded bytes back an in-memory package, so the template on the server is
            // left unchanged.
            using (ExcelPackage pck = new ExcelPackage(new MemoryStream(bytes)))
            {
                pck.Workbook.Properties.Author = "ReportWriter";
                pck.Workbook.Properties.Title = "";
                pck.Workbook.Properties.Comments = "";
                ExcelWorksheet ws = pck.Workbook.Worksheets[1];
                // i counts processed items to detect the last one; j is always the next free row
                // and starts at 2.
                int i = 0, j = 2;
                string CellColumnA = "";
                // Running values for the current HAWB group: pieces and weight accumulate, while
                // _DIMPCS is overwritten on each row.
                float _TRONGLUONG = 0;
                int _SOKIEN = 0, _DIMPCS = 0;
                string _HAWB = "", _KICHTHUOC = "";
                // First row of the current run of equal dimensions; merging M from here to j - 1
                // closes the run.
                string CellColumnM2M_start = "", CellColumnM2M_end = "";
                // Example: H1 10x20x30 (2 pieces, 5 kg), H1 10x20x30 (1, 3), then H2 gives rows 2
                // and 3, merges M2:M3, writes a Total of 3 and 8 in row 4, puts H2 in row 5,
                // merges M5:M5 and writes its Total in row 6.
                foreach (var item in list)
                {
                    // j is 2 only for the very first item, which opens the first group without
                    // writing a Total.
                    if (j == 2)
                    {
                        CellColumnA = j.ToString();
                        CellColumnM2M_start = j.ToString();
                        ws.Cells["A" + CellColumnA].Value = item.SoMaWB;
                        ws.Cells["B" + CellColumnA].Value = item.ChuyenBay;
                        ws.Cells["C" + CellColumnA].Value = item.NgayBayBK;
                        ws.Cells["D" + CellColumnA].Value = item.GioBayBK;
                        ws.Cells["E" + CellColumnA].Value = item.DiemDen;
                        ws.Cells["F" + CellColumnA].Value = "";
                        ws.Cells["G" + CellColumnA].Value = item.SoHAWB;
                        ws.Cells["H" + CellColumnA].Value = item.SoKien;
                        ws.Cells["I" + CellColumnA].Value = item.TrongLuong;
                        ws.Cells["J" + CellColumnA].Value = item.KichThuoc.Split('x')[0];
                        ws.Cells["K" + CellColumnA].Value = item.KichThuoc.Split('x')[1];
                        ws.Cells["L" + CellColumnA].Value = item.KichThuoc.Split('x')[2];
                        ws.Cells["M" + CellColumnA].Value = item.DIMPCS;
                        ws.Cells["N" + CellColumnA].Value = "";
                        ws.Cells["O" + CellColumnA].Value = "";
                        // Throws FormatException on empty or non-numeric text; float.Parse and
                        // int.Parse follow the server's current culture.
                        _TRONGLUONG = float.Parse(item.TrongLuong);
                        _SOKIEN = int.Parse(item.SoKien);
                        _DIMPCS = int.Parse(item.DIMPCS);
                        _HAWB = item.SoHAWB;
                        _KICHTHUOC = item.KichThuoc;
                        j++;
                    }
                    else
                    {
                        // Only adjacent items are compared, so a HAWB that reappears after a
                        // different one starts a separate group with its own Total.
                        if (_HAWB == item.SoHAWB)
                        {
                            // A size change inside a group closes the previous M merge at the row
                            // above and begins a new run on this row.
                            if (_KICHTHUOC != item.KichThuoc)
                            {
                                ws.Cells["M" + CellColumnM2M_start + ":M" + (j - 1).ToString()].Merge = true;
                                ws.Cells["M" + CellColumnM2M_start + ":M" + (j - 1).ToString()].Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                                CellColumnM2M_start = j.ToString();
                            }                            
                            CellColumnA = j.ToString();                            
                            ws.Cells["A" + CellColumnA].Value = item.SoMaWB;
                            ws.Cells["B" + CellColumnA].Value = item.ChuyenBay;
                            ws.Cells["C" + CellColumnA].Value = item.NgayBayBK;
                            ws.Cells["D" + CellColumnA].Value = item.GioBayBK;
                            ws.Cells["E" + CellColumnA].Value = item.DiemDen;
                            ws.Cells["F" + CellColumnA].Value = "";
                            ws.Cells["G" + CellColumnA].Value = item.SoHAWB;
                            ws.Cells["H" + CellColumnA].Value = item.SoKien;
                            ws.Cells["I" + CellColumnA].Value = item.TrongLuong;
                            ws.Cells["J" + CellColumnA].Value = item.KichThuoc.Split('x')[0];
                            ws.Cells["K" + CellColumnA].Value = item.KichThuoc.Split('x')[1];
                            ws.Cells["L" + CellColumnA].Value = item.KichThuoc.Split('x')[2];
                            ws.Cells["M" + CellColumnA].Value = item.DIMPCS;
                            ws.Cells["N" + CellColumnA].Value = "";
                            ws.Cells["O" + CellColumnA].Value = "";
                            _TRONGLUONG = _TRONGLUONG + float.Parse(item.TrongLuong);
                            _SOKIEN = _SOKIEN + int.Parse(item.SoKien);
                            _DIMPCS = int.Parse(item.DIMPCS2);
                            _HAWB = item.SoHAWB;
                            _KICHTHUOC = item.KichThuoc;
                            j++;
                        }
                        else
                        {
                            // A new HAWB closes the current M run, writes the previous group's
                            // Total row, then starts the new group one row lower.
                            ws.Cells["M" + CellColumnM2M_start + ":M" + (j - 1).ToString()].Merge = true;
                            ws.Cells["M" + CellColumnM2M_start + ":M" + (j - 1).ToString()].Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                            CellColumnA = j.ToString();
                            ws.Cells["G" + CellColumnA].Value = "Total";
                            ws.Cells["H" + CellColumnA].Value = _SOKIEN;
                            ws.Cells["I" + CellColumnA].Value = _TRONGLUONG;
                            ws.Cells["M" + CellColumnA].Value = _DIMPCS;
                            j++;
                            CellColumnM2M_start = j.ToString();
                            CellColumnA = j.ToString();
                            ws.Cells["A" + CellColumnA].Value = item.SoMaWB;
                            ws.Cells["B" + CellColumnA].Value = item.ChuyenBay;
                            ws.Cells["C" + CellColumnA].Value = item.NgayBayBK;
                            ws.Cells["D" + CellColumnA].Value = item.GioBayBK;
                            ws.Cells["E" + CellColumnA].Value = item.DiemDen;
                            ws.Cells["F" + CellColumnA].Value = "";
                            ws.Cells["G" + CellColumnA].Value = item.SoHAWB;
                            ws.Cells["H" + CellColumnA].Value = item.SoKien;
                            ws.Cells["I" + CellColumnA].Value = item.TrongLuong;
                            ws.Cells["J" + CellColumnA].Value = item.KichThuoc.Split('x')[0];
                            ws.Cells["K" + CellColumnA].Value = item.KichThuoc.Split('x')[1];
                            ws.Cells["L" + CellColumnA].Value = item.KichThuoc.Split('x')[2];
                            ws.Cells["M" + CellColumnA].Value = item.DIMPCS;
                            ws.Cells["N" + CellColumnA].Value = "";
                            ws.Cells["O" + CellColumnA].Value = "";
                            _TRONGLUONG = float.Parse(item.TrongLuong);
                            _SOKIEN = int.Parse(item.SoKien);
                            _DIMPCS = int.Parse(item.DIMPCS2);
                            _HAWB = item.SoHAWB;
                            _KICHTHUOC = item.KichThuoc;
                            j++;
                        }
                    }
                    // After the last item, the open M run is merged and its Total written at j
                    // without advancing j, so the ranges below end on that Total row; with an
                    // empty list this never runs and no Total is written.
                    if (i == (list.Count - 1))
                    {
                        ws.Cells["M" + CellColumnM2M_start + ":M" + (j - 1).ToString()].Merge = true;
                        ws.Cells["M" + CellColumnM2M_start + ":M" + (j - 1).ToString()].Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                        CellColumnA = j.ToString();
                        ws.Cells["G" + CellColumnA].Value = "Total";
                        ws.Cells["H" + CellColumnA].Value = _SOKIEN;
                        ws.Cells["I" + CellColumnA].Value = _TRONGLUONG;
                        ws.Cells["M" + CellColumnA].Value = _DIMPCS;                        
                    }
                    i++;
                }
                // Covers rows 2 to j, which for a non-empty list includes the final Total row.
                ws.Cells["C2:C" + (j).ToString()].Style.Numberformat.Format = "dd/MM/yyyy";
                using (ExcelRange rng = ws.Cells["A2:O" + (j).ToString()])
                {
                    rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    rng.Style.Border.Bottom.Style = ExcelBorderStyle.Dashed;
                    rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                }
                // Writes the workbook into the package's stream, which is handed back to the
                // uploader.
                pck.Save();
                return pck.Stream;
            }
        }
        /// <summary>
        /// Parses database date text shaped month/day/year, a space, then a time; "" and "-" give
        /// null. "dt" keeps the time: with two space tokens the hour is 24-hour, with a third token
        /// PM adds 12 to hours below 12, so "2:05:00 PM" gives 14. "d" keeps only the date, and any
        /// other type returns null.
        /// </summary>
        public static Nullable<DateTime> returnDateTime(string dt, string type)
        {
            Nullable<DateTime> _value = null;
            if (dt != "" && dt != "-")
            {
                string[] _date = dt.Split(' ')[0].Split('/');
                // Read before the type is checked, so even a "d" request throws when the text has
                // no space and time.
                string[] _time = dt.Split(' ')[1].Split(':');
                int gio = 0;
                if (type == "dt")
                {
                    if (dt.Split(' ').Length < 3)
                    {
                        _value = new DateTime(int.Parse(_date[2]), int.Parse(_date[0]), int.Parse(_date[1]), int.Parse(_time[0]), int.Parse(_time[1]), int.Parse(_time[2]));
                    }
                    else
                    {
                        gio = int.Parse(_time[0]);
                        if (dt.Split(' ')[2] == "PM" && int.Parse(_time[0]) < 12)
                        {
                            gio = int.Parse(_time[0]) + 12;
                        }
                        _value = new DateTime(int.Parse(_date[2]), int.Parse(_date[0]), int.Parse(_date[1]), gio, int.Parse(_time[1]), int.Parse(_time[2]));
                    }
                }
                if (type == "d")
                {
                    _value = new DateTime(int.Parse(_date[2]), int.Parse(_date[0]), int.Parse(_date[1]));
                }
                // A first token of exactly "1/1/1900" nulls the result after parsing; the
                // zero-padded form is not matched here.
                if (dt.Split(' ')[0] == "1/1/1900")
                {
                    _value = null;
                }
            }
            return _value;
        }
        /// <summary>
        /// Applies the same hour rule as returnDateTime but always needs a third AM/PM token,
        /// throwing without one; a date token of "1/1/1900" or "01/01/1900" turns the parsed time
        /// into null.
        /// </summary>
        public static Nullable<TimeSpan> returnTimeSpan(string dt)
        {
            int gio = 0;
            string[] _time = dt.Split(' ')[1].Split(':');
            gio = int.Parse(_time[0]);
            if (dt.Split(' ')[2] == "PM" && int.Parse(_time[0]) < 12)
            {
                gio = int.Parse(_time[0]) + 12;
            }
            Nullable<TimeSpan> _value = new TimeSpan(gio, int.Parse(_time[1]), int.Parse(_time[2]));
            if (dt.Split(' ')[0] == "1/1/1900" || dt.Split(' ')[0] == "01/01/1900")
            {
                _value = null;
            }
            return _value;
        }
    }
}

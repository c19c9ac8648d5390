/*
 * Backs a page that shows dimension rows for cargo by MAWB and HAWB numbers and exports them as an
 * Excel report to FTP. The reDim methods call the Web_s_candim procedure with a mode code and MAWB
 * and/or HAWB text from the client. Each turns table 0 into dimension rows and table 1 into HAWB
 * numbers or a piece count. reDimExcel instead runs Xem_s_candim_excel and hands its rows to
 * SaveCanDimBaoCaoExcelToFTP, which uploads the workbook that Create_CanDimBaoCaoExcelFile builds
 * from a template downloaded from the same FTP area. The FTP credentials and the CanDim/ base path
 * are static fields shared by these methods.
 */
using IXROLIX.cs;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using static IXROLIX.cs.HamDungChung;

namespace IXROLIX
{
    public partial class XemCanDIM : System.Web.UI.Page
    {
        /// <summary>
        /// One shared instance for every request, because the static page methods cannot use page
        /// instance fields.
        /// </summary>
        static SIUD siud = new SIUD();
        static string user = System.Configuration.ConfigurationManager.AppSettings["FTPUsername"];
        static string pass = System.Configuration.ConfigurationManager.AppSettings["FTPPassword"];
        /// <summary>
        /// Every FTP path on this page is built under this base; reports go to BAOCAO/ and the
        /// template is read from BAOCAO/TEMP/.
        /// </summary>
        static string ftp = System.Configuration.ConfigurationManager.AppSettings["FTPServer"] + "CanDim/";
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        #region DATA
        /// <summary>
        /// Result sent back to the page by all four reDim methods; each fills only some members,
        /// and the unfilled ones serialize as null.
        /// </summary>
        public class listdim
        {
            public List<dim> dims { get; set; }
            public List<listHawb> listHawb { get; set; }
            public string kienSo { get; set; }
            public string mawb { get; set; }
        }


        /// <summary>
        /// Holder for the single piece-count value that reDimHAWB copies into listdim.kienSo.
        /// </summary>
        public class kienSo
        {
            public string Kien { get; set; }
        }
        /// <summary>
        /// The methods here fill only TrongLuong, SoKien and KichThuoc; SoMaWB and SoHAWB stay
        /// null.
        /// </summary>
        public class dim
        {

            public string SoMaWB { get; set; }
            public string SoHAWB { get; set; }
            public string TrongLuong { get; set; }
            public string SoKien { get; set; }
            public string KichThuoc { get; set; }

        };

        public class dimHawb
        {

            public string SoMaWB { get; set; }
            public string SoHAWB { get; set; }
            public string TrongLuong { get; set; }
            public string SoKien { get; set; }
            public string KichThuoc { get; set; }

        };
        public class listHawb
        {
            public string Hawb { get; set; }

        };

        /// <summary>
        /// One input row for the Excel report. KichThuoc must hold at least three numbers separated
        /// by 'x', and SoKien and TrongLuong must be whole numbers, because the report builder
        /// parses them that way and throws otherwise.
        /// </summary>
        public class listCanDimExcel
        {
            public string SoMAWBHAWB { get; set; }
            public string KichThuoc { get; set; }
            public string SoKien { get; set; }
            public string TrongLuong { get; set; }
        };

        /// <summary>
        /// Mode "0" with get1: table 0 becomes the dimension list and table 1 the HAWB numbers,
        /// while mawb and kienSo are left null.
        /// </summary>
        [System.Web.Services.WebMethod, System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static listdim reDim(ajaxGet2 ajaxGet2)
        {
            listdim Datas = new listdim();
            List<dim> dims = new List<dim>();
            List<listHawb> listHawb = new List<listHawb>();

            DataSet ds = new DataSet();

            Pr pr = new Pr();
            pr.CanDIM("0", ajaxGet2.get1, "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_candim", "swp", pr.pname, pr.pvalue);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                dims.Add(new dim()
                {
                    TrongLuong = ds.Tables[0].Rows[i]["TrongLuong"].ToString(),
                    SoKien = ds.Tables[0].Rows[i]["SoKien"].ToString(),
                    KichThuoc = ds.Tables[0].Rows[i]["KichThuoc"].ToString(),
                });
            }
            for (int j = 0; j < ds.Tables[1].Rows.Count; j++)
            {
                listHawb.Add(new listHawb()
                {
                    Hawb = ds.Tables[1].Rows[j]["SoHAWB"].ToString(),
                });
            }
            Datas.dims = dims;
            Datas.listHawb = listHawb;
            return Datas;
        }
        /// <summary>
        /// Mode "1" passes only get2 and, unlike reDim, also returns the MAWB read from a third
        /// result table.
        /// </summary>
        [System.Web.Services.WebMethod, System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static listdim reDimtheohawb(ajaxGet2 ajaxGet2)
        {
            listdim Datas = new listdim();
            List<dim> dims = new List<dim>();
            List<listHawb> listHawbs = new List<listHawb>();
            DataSet ds = new DataSet();
            Pr pr = new Pr();
            pr.CanDIM("1", "", ajaxGet2.get2);
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_candim", "swp", pr.pname, pr.pvalue);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                dims.Add(new dim()
                {
                 
                    TrongLuong = ds.Tables[0].Rows[i]["TrongLuong"].ToString(),
                    SoKien = ds.Tables[0].Rows[i]["SoKien"].ToString(),
                    KichThuoc = ds.Tables[0].Rows[i]["KichThuoc"].ToString(),
                });
            }

            for (int j = 0; j < ds.Tables[1].Rows.Count; j++)
            {
                listHawbs.Add(new listHawb()
                {
                    Hawb = ds.Tables[1].Rows[j]["SoHAWB"].ToString(),
                });
            }

            // Needs a third result table with at least one row; without one, the indexing throws
            // and the page call fails instead of returning data.
            string Mawb = ds.Tables[2].Rows[0]["SoMaWBtrave"].ToString();

            Datas.dims = dims;
            Datas.listHawb = listHawbs;
            Datas.mawb = Mawb;
            return Datas;

        }
        /// <summary>
        /// Mode "2" passes both get1 and get2; the result carries dimensions and the HAWB list but
        /// no mawb.
        /// </summary>
        [System.Web.Services.WebMethod, System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static listdim reDimtheohawbvamawb(ajaxGet2 ajaxGet2)
        {
            listdim Datas = new listdim();
            List<dim> dims = new List<dim>();
            List<listHawb> listHawb = new List<listHawb>();


            DataSet ds = new DataSet();
            Pr pr = new Pr();
            pr.CanDIM("2", ajaxGet2.get1, ajaxGet2.get2);
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_candim", "swp", pr.pname, pr.pvalue);

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                dims.Add(new dim()
                {
                    TrongLuong = ds.Tables[0].Rows[i]["TrongLuong"].ToString(),
                    SoKien = ds.Tables[0].Rows[i]["SoKien"].ToString(),
                    KichThuoc = ds.Tables[0].Rows[i]["KichThuoc"].ToString()
                });
            }

            for (int j = 0; j < ds.Tables[1].Rows.Count; j++)
            {
                listHawb.Add(new listHawb()
                {
                    Hawb = ds.Tables[1].Rows[j]["SoHAWB"].ToString()
                });
            }

            Datas.dims = dims;
            Datas.listHawb = listHawb;
            return Datas;
        }
        /// <summary>
        /// Mode "10" with both values; here table 1 supplies a piece count instead of a HAWB list,
        /// so listHawb stays null.
        /// </summary>
        [System.Web.Services.WebMethod, System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static listdim reDimHAWB(ajaxGet2 ajaxGet2)
        {


            listdim Datas = new listdim();
            kienSo kienSo = new kienSo();
            List<dim> dims = new List<dim>();
            DataSet ds = new DataSet();
            Pr pr = new Pr();
            pr.CanDIM("10", ajaxGet2.get1, ajaxGet2.get2);
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_candim", "swp", pr.pname, pr.pvalue);

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                dims.Add(new dim()
                {
                    TrongLuong = ds.Tables[0].Rows[i]["TrongLuong"].ToString(),
                    SoKien = ds.Tables[0].Rows[i]["SoKien"].ToString(),
                    KichThuoc = ds.Tables[0].Rows[i]["KichThuoc"].ToString()
                });
            }

            // Each row overwrites Kien, so only the last row's value is kept; with no rows, kienSo
            // is null.
            for (int j = 0; j < ds.Tables[1].Rows.Count; j++)
            {
                kienSo.Kien = ds.Tables[1].Rows[j]["Kien"].ToString();
            }
            Datas.dims = dims;
            Datas.kienSo = kienSo.Kien;
            return Datas;
        }

        /// <summary>
        /// Fetches report rows for get1 and uploads them as an Excel file named from get2. It
        /// returns "ok" only after the upload has finished, since any failure throws out of this
        /// method.
        /// </summary>
        [System.Web.Services.WebMethod, System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string reDimExcel(ajaxGet2 ajaxGet2)
        {
            List<listCanDimExcel> listCanDimExcels = new List<listCanDimExcel>();
            DataSet ds = new DataSet();

            Pr pr = new Pr();
            pr.XemDimExcelParameter("", ajaxGet2.get1, "");
            // Rows must come back ordered so that lines with the same SoMAWBHAWB are adjacent,
            // because the report builder groups only consecutive equal values.
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Xem_s_candim_excel", "swp", pr.pname, pr.pvalue);

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                listCanDimExcels.Add(new listCanDimExcel()
                {
                    SoMAWBHAWB = ds.Tables[0].Rows[i]["SoMAWBHAWB"].ToString(),
                    TrongLuong = ds.Tables[0].Rows[i]["TrongLuong"].ToString(),
                    SoKien = ds.Tables[0].Rows[i]["SoKien"].ToString(),
                    KichThuoc = ds.Tables[0].Rows[i]["KichThuoc"].ToString()
                });
            }

            SaveCanDimBaoCaoExcelToFTP(ajaxGet2.get2, listCanDimExcels);
            return "ok";
        }
        /// <summary>
        /// Builds the workbook and uploads it to BAOCAO/ under the given name with .xlsx appended;
        /// Path.GetFileName keeps only the last path segment, so "x/y" becomes "y.xlsx".
        /// </summary>
        public static void SaveCanDimBaoCaoExcelToFTP(string filename, List<listCanDimExcel> canDimExcels)
        {
            using (Stream stream = Create_CanDimBaoCaoExcelFile(canDimExcels))
            {
                // The upload below reads its bytes through this cast, so it depends on the builder
                // returning a MemoryStream.
                MemoryStream ms = stream as MemoryStream;
                try
                {
                    //tạo kết nối
                    FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + Path.GetFileName(filename) + ".xlsx");
                    //method
                    ftpRequest.Method = WebRequestMethods.Ftp.UploadFile;
                    //thông tin đăng nhập
                    ftpRequest.Credentials = new NetworkCredential(user, pass);
                    //nội dung gửi lên server
                    ftpRequest.ContentLength = stream.Length;

                    ftpRequest.UsePassive = true;
                    ftpRequest.UseBinary = true;
                    ftpRequest.ServicePoint.ConnectionLimit = (int)stream.Length;
                    ftpRequest.EnableSsl = false;


                    //get nội dung & thực hiện post file
                    using (Stream requestStream = ftpRequest.GetRequestStream())
                    {
                        // ToArray copies the whole buffer regardless of the stream's position, so
                        // no rewind is needed after the package was saved.
                        byte[] mybyte = ms.ToArray();
                        requestStream.Write(mybyte, 0, mybyte.Length);
                        requestStream.Close();
                    }

                    //phản hồi từ sever
                    FtpWebResponse ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                    // Waiting for the response makes a server-side FTP error surface here as a
                    // WebException; the response itself is not used.
                    ftpResponse.Close();
                }
                catch (WebException ex)
                {

                    // FTP failures reach the caller as a plain Exception whose message is the
                    // server's status text.
                    throw new Exception(((FtpWebResponse)(ex.Response)).StatusDescription);
                }
            }
        }
        /// <summary>
        /// Fills the CAN_DIM.xlsx template with one block per run of equal SoMAWBHAWB values and
        /// returns the saved package stream. Column F gets one row per input item, written as
        /// "KichThuoc/SoKien". Columns A to E hold the group's key and totals in cells merged down
        /// across that group's rows.
        /// </summary>
        private static Stream Create_CanDimBaoCaoExcelFile(List<listCanDimExcel> canDimExcels)
        {
            WebClient wc = new WebClient();
            string fileurl = "";
            byte[] myByte = null;
            wc.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);

            string sfolder = "BAOCAO/TEMP";
            fileurl = ftp + sfolder + "/CAN_DIM.xlsx";


            try
            {
                // A missing template or any other WebException is rethrown unchanged, so no report
                // is built.
                myByte = wc.DownloadData(fileurl);
            }
            catch (WebException)
            {
                throw;
            }

            using (ExcelPackage excelPackage = new ExcelPackage(new MemoryStream(myByte)))
            {
                excelPackage.Workbook.Properties.Author = "Report Writer";
                excelPackage.Workbook.Properties.Title = "";
                excelPackage.Workbook.Properties.Comments = "";

                ExcelWorksheet workSheet = excelPackage.Workbook.Worksheets[1];

                #region BODY
                // State of the open group: MAWB is its key, showSoKien and showTrongLuong sum its
                // pieces and weight, and showTLQuyDoi and showTLTi sum its two volume figures.
                string MAWB = "";

                int row = 0;
                string[] listsoLuong;
                float lngLenth, lngWidth, lngHeight;
                double lngLenthchia, lngWidthchia, lngHeightchia;

                double showTLTi = 0;
                double showTLQuyDoi = 0;

                int showSoKien = 0;
                int showTrongLuong = 0;

                // rowbegin is the last sheet row written so far, with row 1 left to the template,
                // and rowend is the first row of the open group; their starting values put the
                // first item on row 2.
                int rowbegin = 1;
                int rowend = 2;

                string beginrow = "";
                string endrow = "";

                // row counts processed items; when it reaches T, the current item is the last one
                // and its group must be written.
                int T = canDimExcels.Count;
                foreach (listCanDimExcel CanDIM in canDimExcels)
                {
                    if (row == 0)
                    {
                        showSoKien = int.Parse(CanDIM.SoKien);
                        showTrongLuong = int.Parse(CanDIM.TrongLuong);
                        MAWB = CanDIM.SoMAWBHAWB;

                        // A KichThuoc such as "100x50x40" splits into three numbers; fewer than
                        // three parts makes the indexing below throw.
                        listsoLuong = CanDIM.KichThuoc.Split('x');

                        lngLenth = float.Parse(listsoLuong[0]);
                        lngWidth = float.Parse(listsoLuong[1]);
                        lngHeight = float.Parse(listsoLuong[2]);

                        lngLenthchia = float.Parse(listsoLuong[0]) / 100;
                        lngWidthchia = float.Parse(listsoLuong[1]) / 100;
                        lngHeightchia = float.Parse(listsoLuong[2]) / 100;

                        // Worked example: "100x50x40" with 2 pieces gives 100*50*40*2/6000 = 66.67
                        // here, and 1*0.5*0.4*2 = 0.4 for showTLTi.
                        showTLQuyDoi = lngLenth * lngWidth * lngHeight * float.Parse(CanDIM.SoKien) / 6000;
                        showTLTi = lngLenthchia * lngWidthchia * lngHeightchia * float.Parse(CanDIM.SoKien);

                        row += 1;
                        rowbegin += 1;
                        // Each item writes its own detail line in column F, one row below the
                        // previous item.
                        workSheet.Cells["F" + Convert.ToString(rowbegin)].Value = CanDIM.KichThuoc + "/" + CanDIM.SoKien;
                    }

                    else
                    {
                        // Same key as the previous item: add this item to the running totals and
                        // keep the group open.
                        if (MAWB == CanDIM.SoMAWBHAWB)
                        {
                            showSoKien += int.Parse(CanDIM.SoKien);
                            showTrongLuong += int.Parse(CanDIM.TrongLuong);
                            MAWB = CanDIM.SoMAWBHAWB;

                            listsoLuong = CanDIM.KichThuoc.Split('x');

                            lngLenth = float.Parse(listsoLuong[0]);
                            lngWidth = float.Parse(listsoLuong[1]);
                            lngHeight = float.Parse(listsoLuong[2]);

                            lngLenthchia = float.Parse(listsoLuong[0]) / 100;
                            lngWidthchia = float.Parse(listsoLuong[1]) / 100;
                            lngHeightchia = float.Parse(listsoLuong[2]) / 100;

                            showTLQuyDoi += lngLenth * lngWidth * lngHeight * float.Parse(CanDIM.SoKien) / 6000;
                            showTLTi += lngLenthchia * lngWidthchia * lngHeightchia * float.Parse(CanDIM.SoKien);

                            row += 1;
                            rowbegin += 1;
                            workSheet.Cells["F" + Convert.ToString(rowbegin)].Value = CanDIM.KichThuoc + "/" + CanDIM.SoKien;
                        }
                        else
                        {
                            // Key changed, so the finished group is flushed first. Column D gets
                            // the larger of summed weight and summed showTLQuyDoi; with a weight
                            // of 50 against the 66.67 above, D gets 66.67.
                            double showTLTinhCuoc;
                            if (showTLQuyDoi < showTrongLuong)
                            {
                                showTLTinhCuoc = showTrongLuong;
                            }
                            else
                            {
                                showTLTinhCuoc = showTLQuyDoi;
                            }

                            beginrow = Convert.ToString(rowend);
                            endrow = Convert.ToString(rowbegin);

                            workSheet.Cells["A" + beginrow].Value = MAWB;
                            workSheet.Cells["B" + beginrow].Value = showSoKien;
                            workSheet.Cells["C" + beginrow].Value = showTrongLuong;
                            workSheet.Cells["D" + beginrow].Value = showTLTinhCuoc;
                            workSheet.Cells["E" + beginrow].Value = Math.Round(showTLTi, 2);

                            // A to E are merged from the group's first row to its last, so a group
                            // of one item merges a single cell.
                            workSheet.Cells["A" + beginrow + ":A" + endrow].Merge = true;
                            workSheet.Cells["B" + beginrow + ":B" + endrow].Merge = true;
                            workSheet.Cells["C" + beginrow + ":C" + endrow].Merge = true;
                            workSheet.Cells["D" + beginrow + ":D" + endrow].Merge = true;
                            workSheet.Cells["E" + beginrow + ":E" + endrow].Merge = true;

                            // Start the new group's totals from this item.
                            showSoKien = int.Parse(CanDIM.SoKien);
                            showTrongLuong = int.Parse(CanDIM.TrongLuong);
                            MAWB = CanDIM.SoMAWBHAWB;

                            listsoLuong = CanDIM.KichThuoc.Split('x');

                            lngLenth = float.Parse(listsoLuong[0]);
                            lngWidth = float.Parse(listsoLuong[1]);
                            lngHeight = float.Parse(listsoLuong[2]);

                            lngLenthchia = float.Parse(listsoLuong[0]) / 100;
                            lngWidthchia = float.Parse(listsoLuong[1]) / 100;
                            lngHeightchia = float.Parse(listsoLuong[2]) / 100;


                            showTLQuyDoi = lngLenth * lngWidth * lngHeight * float.Parse(CanDIM.SoKien) / 6000;
                            showTLTi = lngLenthchia * lngWidthchia * lngHeightchia * float.Parse(CanDIM.SoKien);

                            row += 1;
                            rowbegin += 1;
                            // The new group begins on the row just used for this item's detail
                            // line.
                            rowend = rowbegin;

                            workSheet.Cells["F" + Convert.ToString(rowbegin)].Value = CanDIM.KichThuoc + "/" + CanDIM.SoKien;
                        }
                    }

                    // After the last item, its open group is written the same way, because no
                    // later key change will flush it. Trace: keys A, A, B fill F2 to F4; group A
                    // is flushed into A2:A3 when B arrives, and B is written into row 4 here.
                    if (row == T)
                    {
                        double showTLTinhCuoc;
                        if (showTLQuyDoi < showTrongLuong)
                        {
                            showTLTinhCuoc = showTrongLuong;
                        }
                        else
                        {
                            showTLTinhCuoc = showTLQuyDoi;
                        }

                        beginrow = Convert.ToString(rowend);
                        endrow = Convert.ToString(rowbegin);

                        workSheet.Cells["A" + beginrow].Value = MAWB;
                        workSheet.Cells["B" + beginrow].Value = showSoKien;
                        workSheet.Cells["C" + beginrow].Value = showTrongLuong;
                        workSheet.Cells["D" + beginrow].Value = showTLTinhCuoc;
                        workSheet.Cells["E" + beginrow].Value = Math.Round(showTLTi, 2);

                        workSheet.Cells["A" + beginrow + ":A" + endrow].Merge = true;
                        workSheet.Cells["B" + beginrow + ":B" + endrow].Merge = true;
                        workSheet.Cells["C" + beginrow + ":C" + endrow].Merge = true;
                        workSheet.Cells["D" + beginrow + ":D" + endrow].Merge = true;
                        workSheet.Cells["E" + beginrow + ":E" + endrow].Merge = true;
                    }
                }
                #endregion
                #region STYLE
                // Thin borders and centered text cover row 1 through the last written row, across
                // columns A to F.
                using (ExcelRange rngTable = workSheet.Cells["A1:F" + endrow])
                {
                    rngTable.Style.Border.Top.Style =
                         rngTable.Style.Border.Left.Style =
                             rngTable.Style.Border.Right.Style =
                      rngTable.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rngTable.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    rngTable.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                    rngTable.Style.Font.Bold = false;
                    rngTable.Style.Font.Italic = false;
                }
                #endregion

                // Formulas are recalculated before saving, so the stored results reflect the newly
                // written values.
                workSheet.Calculate();
                excelPackage.Save();
                // The caller receives the package's stream after Save, and
                // SaveCanDimBaoCaoExcelToFTP reads its bytes for the upload.
                return excelPackage.Stream;
            }
        }

        #endregion

    }
}

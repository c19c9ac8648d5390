/*
 * Serves a page through static page methods that the browser calls with AJAX. Three readers run
 * the stored procedure Web_s_quanlyintem_khachhang with different mode codes and map each result
 * row to IntemKuNaGel. Two writers send edits or deletions through the same procedure. Each
 * database call builds its thirteen arguments with a fresh Pr and runs them through the shared
 * static siud, so the argument order of QuanLyInTemParameter is the contract between this page and
 * the database. The writers read the user id from session, and a separate method extracts text
 * from an uploaded PDF.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Data;
using System.Collections.Generic;
using System.Web.Services;
using System.Data.SqlClient;
using System.Web.Script.Services;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using OfficeOpenXml.Drawing;


using IXROLIX.cs;

namespace IXROLIX
{
    public partial class QuanLyInTem : System.Web.UI.Page
    {

        #region<Biến dùng chung trong lớp>

        static string WebUID = "";
        string WUGroup = "";

        /// <summary>
        /// Created once per application domain and shared by every request, because page methods
        /// are static and have no page instance of their own.
        /// </summary>
        static SIUD siud = new SIUD();


        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        #region <KếHoạchBaoLâu>

        /// <summary>
        /// Row shape for the procedure's results and for the list the client posts back to IUIntem.
        /// Every value is held as a string, so quantities and counts travel as text in both
        /// directions.
        /// </summary>
        public class IntemKuNaGel
        {
            public string iu { get; set; }
            public string Id { get; set; }
            public string BarcodeMawb { get; set; }
            public string MawbNumber { get; set; }
            public string DesMawb { get; set; }
            public string MawbQt { get; set; }
            public string SSCC { get; set; }
            public string HawbNumber { get; set; }
            public string DesHawb { get; set; }
            public string HawbCount { get; set; }
            public string HawbQt { get; set; }
            public string NguoiTaoSua { get; set; }
            public string NgayTaoSua { get; set; }

        }

        /// <summary>
        /// Returns a summary list in which only MawbNumber, DesMawb and MawbQt are copied from each
        /// row, so the other properties reach the client as null. The call always uses mode 0 with
        /// every other slot empty, so the result does not depend on the request.
        /// </summary>
        [WebMethod]
        public static List<IntemKuNaGel> reKuNaGels(HamDungChung.ajaxGet ajaxGet)
        {
            List<IntemKuNaGel> getRow = new List<IntemKuNaGel>();
            Pr pr = new Pr();

            pr.QuanLyInTemParameter("0", "", "", "", "", "", "", "", "", "","","", "");
            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlyintem_khachhang", "swp", pr.pname, pr.pvalue);

            // Zero rows gives an empty list rather than null.
            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow rows in ds.Tables[0].Rows)
                {
                    getRow.Add(new IntemKuNaGel
                    {
                        MawbNumber = rows["MawbNumber"].ToString(),
                        DesMawb = rows["DesMawb"].ToString(),
                        MawbQt = rows["MawbQt"].ToString(),

                    });
                }
            }
            return getRow;
        }

        [WebMethod]
        public static List<IntemKuNaGel> reKuenagelByMawb(HamDungChung.ajaxGet ajaxGet)
        {
            List<IntemKuNaGel> getRow = new List<IntemKuNaGel>();
            Pr pr = new Pr();

            // ajaxGet.get fills the fourth slot, the one IUIntem fills with MawbNumber, under mode
            // 5.
            pr.QuanLyInTemParameter("5", "", "", ajaxGet.get, "","","", "", "", "", "","", "");
            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlyintem_khachhang", "swp", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow rows in ds.Tables[0].Rows)
                {
                    getRow.Add(new IntemKuNaGel
                    {
                        Id = rows["Id"].ToString(),
                        BarcodeMawb = rows["BarcodeMawb"].ToString(),
                        MawbNumber = rows["MawbNumber"].ToString(),
                        DesMawb = rows["DesMawb"].ToString(),
                        MawbQt = rows["MawbQt"].ToString(),
                        HawbNumber = rows["HawbNumber"].ToString(),
                        DesHawb = rows["DesHawb"].ToString(),
                        HawbCount = rows["HawbCount"].ToString(),
                        HawbQt = rows["HawbQt"].ToString(),
                        SSCC = rows["SSCC"].ToString(),
                        
                    });
                }
            }
            return getRow;
        }

        /// <summary>
        /// Fills the same ten properties as reKuenagelByMawb but narrows the query by both a MAWB
        /// and a HAWB value.
        /// </summary>
        [WebMethod]
        public static List<IntemKuNaGel> reKuNaGelsByMawbHawb(HamDungChung.ajaxGet2 ajaxGet2)
        {
            List<IntemKuNaGel> getRow = new List<IntemKuNaGel>();
            Pr pr = new Pr();

            // get1 goes in the MawbNumber slot and get2 in the HawbNumber slot, under mode 3.
            // DeleteInTem uses the same pairing with mode 4.
            pr.QuanLyInTemParameter("3", "", "", ajaxGet2.get1, "", "", "", ajaxGet2.get2, "", "", "","", "");
            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlyintem_khachhang", "swp", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow rows in ds.Tables[0].Rows)
                {
                    getRow.Add(new IntemKuNaGel
                    {
                        Id = rows["Id"].ToString(),
                        BarcodeMawb = rows["BarcodeMawb"].ToString(),
                        MawbNumber = rows["MawbNumber"].ToString(),
                        DesMawb = rows["DesMawb"].ToString(),
                        MawbQt = rows["MawbQt"].ToString(),
                        HawbNumber = rows["HawbNumber"].ToString(),
                        DesHawb = rows["DesHawb"].ToString(),
                        HawbCount = rows["HawbCount"].ToString(),
                        HawbQt = rows["HawbQt"].ToString(),
                        SSCC = rows["SSCC"].ToString(),

                    });
                }
            }
            return getRow;
        }

        /// <summary>
        /// Saves each posted row with its own procedure call and picks the mode from Id. For
        /// example, Id "" gives mode 1 and Id "17" gives mode 2, and a null Id also gives mode 2
        /// because null is not equal to "". The loop stops at the first exception and the method
        /// returns "lỗi", and rows already passed to UpdateSIUD before that point are not undone
        /// here.
        /// </summary>
        [WebMethod]
        public static string IUIntem(List<IntemKuNaGel> keHoachIntems)
        {
            // Read before the try block, so a missing session value throws to the caller instead
            // of producing "lỗi".
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr();

            string result = "";

            try
            {
                foreach (IntemKuNaGel item in keHoachIntems)
                {
                    string iud = "1";
                    if (item.Id != "")
                    {
                        iud = "2";
                    }

                    // Arguments follow the property order of IntemKuNaGel, with the session user
                    // id in the twelfth slot and the last slot left empty.
                    pr.QuanLyInTemParameter(iud, item.Id, item.BarcodeMawb, item.MawbNumber, item.DesMawb, item.MawbQt, item.SSCC, item.HawbNumber, item.DesHawb, item.HawbCount, item.HawbQt,userId , "");
                    siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlyintem_khachhang", "swp", pr.pname, pr.pvalue);
                }

                result = "ok";
            }
            catch (Exception)
            {
                result = "lỗi";
            }

            return result;
        }

        /// <summary>
        /// Deletion is keyed by the same MawbNumber and HawbNumber slots as reKuNaGelsByMawbHawb,
        /// with the session user id added. Any exception from the procedure call becomes "lỗi"
        /// instead of reaching the client.
        /// </summary>
        [WebMethod]
        public static string DeleteInTem(HamDungChung.ajaxGet2 ajaxGet2)
        {
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr();

            string result = "";

            try
            {
                pr.QuanLyInTemParameter("4", "", "", ajaxGet2.get1, "", "", "", ajaxGet2.get2, "", "", "", userId, "");
                siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlyintem_khachhang", "swp", pr.pname, pr.pvalue);

                result = "ok";
            }
            catch (Exception)
            {
                result = "lỗi";
            }

            return result;
        }
        #endregion

        #region PDF
        /// <summary>
        /// Reads the multipart field named pdfFile from the current request rather than from a
        /// method parameter, so the client must post the file as form data. An absent or
        /// zero-length file returns the error text as an ordinary string, which the caller has to
        /// tell apart from extracted text.
        /// </summary>
        [WebMethod]
        public static string ProcessPdf()
        {
            HttpPostedFile file = HttpContext.Current.Request.Files["pdfFile"];
            if (file != null && file.ContentLength > 0)
            {
                //Chuyển PDF sang Text
                string pdfText = string.Empty;

                using (iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(file.InputStream))
                {
                    // iTextSharp numbers pages from 1, so the loop runs from 1 to NumberOfPages
                    // inclusive. Page texts are joined with no separator between them.
                    for (int i = 1; i <= reader.NumberOfPages; i++)
                    {
                        pdfText += iTextSharp.text.pdf.parser.PdfTextExtractor.GetTextFromPage(reader, i);
                    }
                }

                return pdfText;
            }

            return "Error: No file uploaded.";
        }
        #endregion

    }
}

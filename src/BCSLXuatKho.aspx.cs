/*
 * Builds and shows a DevExpress report filtered by a date range and an optional [FWD] clause, all
 * taken from the query string on every load. Dates arrive as month/day/year and are rewritten two
 * ways: year-month-day for the [Ngayxuat] filter, and day/month/year for two header labels. The
 * daily value picks the extra clause, and the document is generated only after the filter and
 * labels are set.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;

namespace IXROLIX
{
    public partial class BCSLXuatKho : System.Web.UI.Page
    {
        public String ngaydau;
        public String ngaycuoi;
        public String chonbc;
        public String chondl;
        /// <summary>
        /// Stays null when daily is missing or is not 0 to 3; concatenating null in C# adds
        /// nothing, so the filter then has only the date range.
        /// </summary>
        private string chondaily = null;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

            }
            // Only the start date is checked here; Redirect ends the response, so the report
            // branch never runs for such a request.
            if (Request.QueryString["ngaydau"] == null)
            {
                Response.Redirect("/Default.aspx");
            }
            else
            {
                ngaydau = Request.QueryString["ngaydau"];
                ngaycuoi = Request.QueryString["ngaycuoi"];
                chonbc = Request.QueryString["baocao"];
                chondl = Request.QueryString["daily"];

                // Each date must split into three slash-separated parts, or the indexing below
                // throws IndexOutOfRangeException.
                string[] ngaydauchange = ngaydau.Split('/');
                string[] ngaycuoichange = ngaycuoi.Split('/');

                //Thu tu ngay cho sql
                string ngaydausql = ngaydauchange[2] + "-" + ngaydauchange[0] + "-" + ngaydauchange[1];
                // For example, an input of 12/31/yyyy splits into [12, 31, yyyy] and becomes
                // yyyy-12-31.
                string ngaycuoisql = ngaycuoichange[2] + "-" + ngaycuoichange[0] + "-" + ngaycuoichange[1];

                switch (chondl)
                {
                    case "0":
                        chondaily = "";
                        break;
                    case "1":
                        chondaily = "And [FWD] = 'AGI'";
                        break;
                    case "2":
                        chondaily = "And [FWD] = 'DRAVARIO'";
                        break;
                    case "3":
                        chondaily = "And [FWD] = 'SCK'";
                        break;
                }

                XtraReportBCHX xtReport = new XtraReportBCHX();
                ASPxDocumentViewer1.Report = xtReport;
                ASPxDocumentViewer1.Report.FilterString = null;

                string[] thedate1words = ngaydau.Split('/');
                string[] thedate2words = ngaycuoi.Split('/');
                // The labels swap the first two parts for display, so 12/31/yyyy shows as
                // 31/12/yyyy.
                xtReport.xrLabel20.Text = thedate1words[1] + '/' + thedate1words[0] + '/' + thedate1words[2];
                xtReport.xrLabel22.Text = thedate2words[1] + '/' + thedate2words[0] + '/' + thedate2words[2];

                // With daily=0 this gives, for example, [Ngayxuat] Between(#yyyy-12-01#,
                // #yyyy-12-31#) followed by an empty clause; the other choices append their And
                // [FWD] condition.
                ASPxDocumentViewer1.Report.FilterString = "[Ngayxuat] Between(#" + ngaydausql + "#, #" + ngaycuoisql + "#) " + chondaily;
                // CreateDocument runs after the filter and labels are assigned, so the generated
                // pages reflect both.
                xtReport.CreateDocument();
                ASPxDocumentViewer1.Report = xtReport;
            }
        }
    }
}

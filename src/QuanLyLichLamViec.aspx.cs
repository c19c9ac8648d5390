/*
 * Builds a late-arrival report page for users whose session group is "1", taking month, year and
 * day from the query string. Page_Load must set those three values and the heading before LoadData
 * runs one stored procedure with them. The three result tables become HTML table rows in three
 * literals, with every value HTML-encoded.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace IXROLIX
{
    public class QuanLyLichLamViec : System.Web.UI.Page
    {
        protected Literal ltrTieuDe;
        protected Literal ltrCount;
        protected Literal ltrListDS;
        protected Literal ltrTongNgay;
        /// <summary>
        /// These three fields collect rows for table 0, table 1 and table 2 of the result set; each
        /// starts empty for each request.
        /// </summary>
        private string html = "";
        private string htmlcount = "";
        private string htmltongngay = "";
        private string thang = "";
        private string nam = "";
        private string ngay = "";
        private string tieudethang = "";
        private string tieudengay = "";
        /// <summary>
        /// Taken when the page object is built, and used only when no year is given.
        /// </summary>
        private DateTime dt = DateTime.Now;
        private cs.SIUD siud = new cs.SIUD();
        private cs.Pr pr = new cs.Pr();
        private System.Data.DataSet ds = new System.Data.DataSet();
        private string WUGroup = "";

        protected void Page_Load(object sender, System.EventArgs e)
        {
            WUGroup = (string)Session["WUGroup"];
            if (WUGroup != "1")
            {
                // Response.Redirect with one argument ends the response, so the rest of Page_Load
                // is skipped for any other group.
                Response.Redirect("/default.aspx");
            }
            thang = Request.QueryString["Thang"];
            nam = Request.QueryString["Nam"];
            ngay = Request.QueryString["Ngay"];
            // Only a missing year falls back to today's date; a given year with no month or day
            // keeps those values as they came in.
            if (nam == null)
            {
                thang = dt.Month.ToString();
                nam= dt.Year.ToString();
                ngay = dt.Day.ToString();
            }
            html = "";
            // A month value of "13" leaves the month out of the heading.
            if (thang != "13")
            {
                tieudethang = tieudethang + "THÁNG " + HttpUtility.HtmlEncode(thang) + " ";
            }
            // A day of "0" or no day at all leaves the day out of the heading; otherwise the
            // heading reads day, then month, then year.
            if (ngay != "0" && ngay != null)
            {
                tieudengay = tieudengay + "NGÀY " + HttpUtility.HtmlEncode(ngay) + " ";
            }
            ltrTieuDe.Text = "<h1>DANH SÁCH NHÂN VIÊN ĐI MUỘN " + tieudengay+tieudethang  + "NĂM " + HttpUtility.HtmlEncode(nam) + "</h1>";
            LoadData();
        }
        private void LoadData()
        {
            // Fills pr.pname and pr.pvalue, which the next call passes to the stored procedure.
            pr.Web_QuanLyLichLamViecParameter("0", thang, nam, ngay);
            // Indexes 0 to 2 below assume the procedure returns at least three tables.
            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringChamCong, "Web_QuanLyLichLamViec", "swp", pr.pname, pr.pvalue);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Column 0 becomes the row's "nvid-" class suffix, and columns 1 to 3 become the
                // cells.
                html = html + "<tr class=\"nvid-" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][0].ToString()) + "\">";
                html = html + "<td class=\"dimuon-ngay\">" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][1].ToString()) + "</td>";
                html = html + "<td class=\"dimuon-gio\">" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][2].ToString()) + "</td>";
                html = html + "<td class=\"dimuon-thang\">" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][3].ToString()) + "</td>"; 
                html = html + "</tr>";
            }
            for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
            {
                // The same id from column 0 goes into both the class and the nvid attribute; the
                // first cell is a running number, so row 0 shows 1.
                htmlcount = htmlcount + "<tr class=\"tr-dimuon-count  nvid-" + HttpUtility.HtmlEncode(ds.Tables[1].Rows[i][0].ToString()) + "\" nvid=\"" + HttpUtility.HtmlEncode(ds.Tables[1].Rows[i][0].ToString()) + "\">";
                htmlcount = htmlcount + "<td>"+(i+1).ToString()+"</td>";
                htmlcount = htmlcount + "<td class=\"td-dimuon-ten\" >" + HttpUtility.HtmlEncode(ds.Tables[1].Rows[i][1].ToString()) + "</td>";
                htmlcount = htmlcount + "<td class=\"td-dimuon-solan\">" + HttpUtility.HtmlEncode(ds.Tables[1].Rows[i][2].ToString()) + "</td>";
                // The total-days and rate cells are left empty in the server output.
                htmlcount = htmlcount + "<td class=\"td-dimuon-tongngay\"></td>";
                htmlcount = htmlcount + "<td class=\"td-dimuon-tyle\"></td>";
                htmlcount = htmlcount + "<td class=\"td-dimuon-bophan\">" + HttpUtility.HtmlEncode(ds.Tables[1].Rows[i][3].ToString()) + "</td>";
                htmlcount = htmlcount + "<td class=\"td-dimuon-noilamviec\">" + HttpUtility.HtmlEncode(ds.Tables[1].Rows[i][4].ToString()) + "</td>"; 
                htmlcount = htmlcount + "</tr>";

            }
            for (int i = 0; i < ds.Tables[2].Rows.Count; i++)
            {
                // These rows carry the same kind of nvid attribute as the count rows, so both can
                // be matched by employee id.
                htmltongngay = htmltongngay + "<tr nvid=\"" + HttpUtility.HtmlEncode(ds.Tables[2].Rows[i][0].ToString()) + "\">";
                htmltongngay = htmltongngay + "<td class=\"tongngay\">" + HttpUtility.HtmlEncode(ds.Tables[2].Rows[i][1].ToString()) + "</td>"; 
                htmltongngay = htmltongngay + "</tr>";

            }
            ltrTongNgay.Text = htmltongngay;
            ltrCount.Text = htmlcount;
            ltrListDS.Text = html;
        }
    }
}

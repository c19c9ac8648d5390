/*
 * Builds a report table, but only for users whose session group is "1" or "8"; any other user is
 * sent to the default page. Each of the three buttons picks a report code (12, 13 or 14) and
 * redirects back to this page with that code and the two textbox dates in the query string. On
 * that non-postback request, LoadData reads the query string, restores the textboxes, asks
 * ConnReturnDS.ReturnDS for a DataSet, and writes a header plus one row per record into the ltrTB
 * literal. Without query dates it only fills the textboxes with a default range.
 */
using IXROLIX.cs;
using System;
using System.Data;
using System.Web;

namespace IXROLIX
{
    public partial class ReportHaiQuan : System.Web.UI.Page
    {
        /// <summary>
        /// Collects the thead and tbody markup that ltrTB receives.
        /// </summary>
        string html = "";
        /// <summary>
        /// Set on every load: now and the moment two days earlier bound the default date range.
        /// </summary>
        DateTime now, datet2;
        /// <summary>
        /// tungay and denngay hold the year/month/day strings from the query string, while cvtungay
        /// and cvdenngay hold the day/month/year form shown in the textboxes.
        /// </summary>
        string baocao = "", tungay = "", denngay = "", cvtungay = "", cvdenngay = "";
        string reporthq = "", hienthingay = "";
        string WUGroup = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // The test compares strings, so a missing session value (null) fails both checks and
            // also redirects.
            WUGroup = (string)Session["WUGroup"];
            if (WUGroup != "1"
                && WUGroup != "8")
            {
                // Redirect with only a URL ends the response, so LoadData does not run for other
                // groups.
                Response.Redirect("/default.aspx");
            }
            now = System.DateTime.Now;
            datet2 = now.AddDays(-2);
            LoadData();
        }
        void LoadData()
        {
            DataSet ds = new DataSet();
            ConnReturnDS dsrt = new ConnReturnDS();
            baocao = Request.QueryString["BaoCao"];
            tungay = Request.QueryString["Tu"];
            denngay = Request.QueryString["Den"];
            // Only a first request renders. Postbacks come from the buttons, which redirect with
            // new query values.
            if (!IsPostBack)
                if (tungay != null)
                {
                    // Reverses the split parts, so a value with parts y/m/d becomes d/m/y. Den is
                    // read the same way and is expected whenever Tu is present.
                    cvtungay = tungay.Split('/')[2] + "/" + tungay.Split('/')[1] + "/" + tungay.Split('/')[0];
                    cvdenngay = denngay.Split('/')[2] + "/" + denngay.Split('/')[1] + "/" + denngay.Split('/')[0];
                    txtTuNgay.Text = cvtungay;
                    txtDenNgay.Text = cvdenngay;
                    // Codes other than 12, 13 and 14 leave the title and date line empty but still
                    // load the table.
                    switch (baocao)
                    {
                        case "12": //Xuất
                            reporthq = "Báo cáo hàng xuất kho";
                            hienthingay = htngay(cvtungay, cvdenngay);
                            break;
                        case "13": //Nhập
                            reporthq = "Báo cáo hàng nhập kho";
                            hienthingay = htngay(cvtungay, cvdenngay);
                            break;
                        case "14": //Tồn
                            reporthq = "Báo cáo hàng tồn kho";
                            hienthingay = htngay(cvtungay, cvdenngay);
                            break;
                    }
                    html = "";
                    html += "<thead>";
                    html += "<tr>";
                    // colspan 10 matches the ten header cells below.
                    html += "<td colspan=\"10\">";
                    html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:14.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">" + reporthq + "<o:p></o:p></span></b></p>";
                    html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:11.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">" + HttpUtility.HtmlEncode(hienthingay) + "<o:p></o:p></span></b></p>";
                    html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\">&nbsp;</p>";
                    html += "</td>";
                    html += "</tr>";
                    html += "<tr>";
                    html += "<th>STT</th>";
                    html += "<th>MAWB</th>";
                    html += "<th>HAWB</th>";
                    html += "<th>Số Kiện</th>";
                    html += "<th>Trọng Lượng</th>";
                    html += "<th>Chuyến Bay</th>";
                    html += "<th>Ngày Bay</th>";
                    // These classes repeat on the matching body cells, so styles can address the
                    // whole column.
                    html += "<th class=\"r-ngaynhap\">Ngày Nhập</th>";
                    html += "<th class=\"r-ngayxuat\">Ngày Xuất</th>";
                    html += "<th class=\"r-daily\">Đại Lý</th>";
                    html += "</tr>";
                    html += "</thead>";
                    html += "<tbody>";
                    // ReturnDS receives the raw year/month/day strings from the query, not the
                    // display form.
                    ds = dsrt.ReturnDS(baocao, tungay, denngay);
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        html += "<tr>";
                        html += "<td>" + ((i + 1)).ToString() + "</td>";
                        // Cells follow header order, so dataset columns are read as 0, 8, 2, 1, 3,
                        // 4, 5, 6, 7, and each value is HTML-encoded.
                        html += "<td>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][0].ToString()) + "</td>";
                        html += "<td>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][8].ToString()) + "</td>";
                        html += "<td>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][2].ToString()) + "</td>";
                        html += "<td>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][1].ToString()) + "</td>";
                        html += "<td>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][3].ToString()) + "</td>";
                        html += "<td>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][4].ToString()) + "</td>";
                        html += "<td class=\"r-ngaynhap\">" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][5].ToString()) + "</td>";
                        html += "<td class=\"r-ngayxuat\">" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][6].ToString()) + "</td>";
                        html += "<td class=\"r-daily\">" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][7].ToString()) + "</td>";
                        html += "</tr>";
                    }
                    html += "</tbody>";
                    ltrTB.Text = html;
                }
                else
                {
                    // With no query dates, the range runs from two days ago through today, with
                    // day and month zero-padded.
                    txtTuNgay.Text = ConvertNumber(datet2.Day) + "/" + ConvertNumber(datet2.Month) + "/" + datet2.Year.ToString();
                    txtDenNgay.Text = ConvertNumber(now.Day) + "/" + ConvertNumber(now.Month) + "/" + now.Year.ToString();
                }
        }
        /// <summary>
        /// Equal trimmed inputs give "(a)" and different ones give "(a-b)"; the untrimmed values
        /// are what get inserted.
        /// </summary>
        string htngay(string tn, string dn)
        {
            string nht = "";
            if (tn.Trim() == dn.Trim())
                nht = "(" + tn + ")";
            else
                nht = "(" + tn + "-" + dn + ")";
            return nht;
        }
        protected void btnXuat_Click(object sender, EventArgs e)
        {
            BtnRedirect("12");
        }
        protected void btnNhap_Click(object sender, EventArgs e)
        {
            BtnRedirect("13");
        }
        protected void btnTonKho_Click(object sender, EventArgs e)
        {
            BtnRedirect("14");
        }
        /// <summary>
        /// Pads to two digits: 7 gives "07" and 12 stays "12".
        /// </summary>
        string ConvertNumber(int nt)
        {
            string n = "";
            if (nt < 10)
                n = "0" + nt.ToString();
            else
                n = nt.ToString();
            return n;
        }
        void BtnRedirect(string r)
        {
            // A filled textbox is taken as day/month/year and its parts are reversed as typed.
            if (txtTuNgay.Text != "")
            {
                var tT = txtTuNgay.Text.Split('/');
                tungay = tT[2] + "/" + tT[1] + "/" + tT[0];
            }
            else
                tungay = datet2.Year.ToString() + "/" + datet2.Month.ToString() + "/" + datet2.Day.ToString();
            if (txtDenNgay.Text != "")
            {
                var dN = txtDenNgay.Text.Split('/');
                denngay = dN[2] + "/" + dN[1] + "/" + dN[0];
            }
            else
                denngay = now.Year.ToString() + "/" + now.Month.ToString() + "/" + now.Day.ToString();
            // The redirect starts a new non-postback request, and that is where LoadData builds
            // the report.
            Response.Redirect("/ReportHaiQuan.aspx?BaoCao=" + r + "&Tu=" + tungay + "&Den=" + denngay);
        }
    }
}

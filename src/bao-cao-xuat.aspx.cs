/*
 * Renders cargo and warehouse reports as HTML table markup on an ASP.NET page. Page_Load checks
 * the session group and reads the report number, date range and forwarder from the query string.
 * On first load it dispatches to one report method, which fetches a DataSet through one of the
 * ReturnDS helpers, walks its rows and writes a thead and tbody string into ltrTB. The report
 * methods share the page fields html, dts, now, cvtungay and cvdenngay, so Page_Load must set them
 * before any report runs. btnShow_Click turns the form back into query values and redirects, which
 * starts the cycle again. The static listItem page method supplies the forwarder choices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using IXROLIX.cs;
using System.Data.OleDb;
using System.Xml.XPath;
using Ionic.Zip;
using Newtonsoft.Json.Linq;
using System.Web.Services;

namespace IXROLIX
{
    public partial class XuatBaoCao : System.Web.UI.Page
    {
        /// <summary>
        /// Shared output buffer. Every report method resets it, appends the whole table markup,
        /// then copies it into ltrTB.Text.
        /// </summary>
        string html = "";
        /// <summary>
        /// Raw Tu and Den query values, in the year/month/day order that btnShow_Click builds. They
        /// are passed unchanged to the data helpers.
        /// </summary>
        string tungay = "";
        string denngay = "";
        /// <summary>
        /// Day/month/year copies of tungay and denngay for the report headings. They are filled
        /// only on first load when Tu is present, so without Tu the headings show just " - ".
        /// Example: "Y/M/D" splits into three parts and rebuilds as "D/M/Y".
        /// </summary>
        string cvtungay = "";
        string cvdenngay = "";
        /// <summary>
        /// Per-row scratch fields for reports 1 to 3 and 11. Each loop pass overwrites them before
        /// writing its row, so no value carries from one row to the next.
        /// </summary>
        string mawb = "";
        string diemden = "";
        string trongluong = "";
        string bksxexuat = "";
        string ngayxuat = "";
        string gioxuat = "";
        string ghichu = "";
        string sonpan = "";
        string daily = "";
        string fwd = "";
        string hawb = "";
        string ngaybay = "";
        string giobay = "";
        string ngaygiao = "";
        string giogiao = "";
        string ngaygiaoxong = "";
        string giogiaoxong = "";
        string thoigiangiao = "";
        string thoigianchoxe = "";
        string nvgiao = "";
        string ghichu1 = "";
        string ghichu2 = "";
        string ghichu3 = "";
        /// <summary>
        /// Session user ID. Reports 5, 6, 7, 9 and 10 are allowed only for the fixed set of IDs
        /// checked in Page_Load.
        /// </summary>
        string userid = "";
        /// <summary>
        /// Date of the open group in report 8. A change in column 9 closes the previous group with
        /// a subtotal row.
        /// </summary>
        string ngaynhap8 = "";
        /// <summary>
        /// Reference date: midnight of the Den date, or the current time when Den is absent.
        /// Reports 5 to 7 take the year and the number of month columns from it.
        /// </summary>
        DateTime now;
        /// <summary>
        /// Start of the default seven-day range that btnShow_Click uses when the start box is
        /// empty.
        /// </summary>
        DateTime datet7;
        /// <summary>
        /// Running row number within a date group of report 8. It starts at 0 on each request
        /// because ASP.NET creates a new page instance per request.
        /// </summary>
        int icong = 0;
        /// <summary>
        /// Result of the last data call. Report methods overwrite it and read its tables by index.
        /// </summary>
        DataSet dts = new DataSet();
        string baocao = "";
        /// <summary>
        /// Forwarder filter from the FWD query value. Only report 1 sends it to the data call.
        /// </summary>
        string ddlfwd = "";
        /// <summary>
        /// Session group code. Any value other than "1" is redirected away.
        /// </summary>
        private string WUGroup = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing session entry casts to null, which fails the "1" test and redirects like
            // any other group.
            WUGroup = (string)Session["WUGroup"];
            if (WUGroup != "1")
            {
                // Response.Redirect with only a URL ends the current response, so nothing below
                // runs for other groups.
                Response.Redirect("/default.aspx");
            }
            // Requires a WebUID session entry; calling ToString on a missing entry throws.
            userid = Session["WebUID"].ToString();
            // Reports 5, 6, 7, 9 and 10 are limited to the listed user IDs. The other report
            // numbers have no per-user check.
            if (Request.QueryString["BaoCao"] == "5" || Request.QueryString["BaoCao"] == "6" || Request.QueryString["BaoCao"] == "7" || Request.QueryString["BaoCao"] == "9" || Request.QueryString["BaoCao"] == "10")
            {
                if (userid != "1" && userid != "8" && userid != "9" && userid != "20")
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "Lưu ý", "alert('Xin lỗi bạn không có quyền truy cập chức năng này');", true);
                    // The redirect ends the response here, so no report is built for a user
                    // outside the list.
                    Response.Redirect("XuatBaoCao.aspx");
                }
            }
            if (Request.QueryString["Den"] != null)
            {
                // Den is parsed with the server's culture after a midnight time is appended. It
                // must therefore be in a form Convert.ToDateTime accepts; btnShow_Click writes it
                // as year/month/day.
                now = Convert.ToDateTime(Request.QueryString["Den"] + " 00:00:00.00");
            }
            else
            {
                now = DateTime.Now;
            }
            // Seven days before the reference date. Only btnShow_Click reads it, as its default
            // start.
            datet7 = now.AddDays(-7);
            tungay = Request.QueryString["Tu"];
            denngay = Request.QueryString["Den"];
            baocao = Request.QueryString["BaoCao"];
            ddlfwd = Request.QueryString["FWD"];
            // Reports are built only on a first (non-postback) request. The Show button's postback
            // skips them and its handler redirects to a fresh GET instead.
            if (!Page.IsPostBack)
            {
                if (tungay != null)
                {
                    // Reverses the slash-separated parts. A Tu or Den value with fewer than three
                    // parts throws IndexOutOfRangeException, and Den is assumed present whenever
                    // Tu is.
                    cvtungay = tungay.Split('/')[2] + "/" + tungay.Split('/')[1] + "/" + tungay.Split('/')[0];
                    cvdenngay = denngay.Split('/')[2] + "/" + denngay.Split('/')[1] + "/" + denngay.Split('/')[0];
                    // The text boxes receive the raw day/month/year text. Encoding is applied
                    // afterwards, and only to the copies placed inside report markup.
                    txtTuNgay.Text = cvtungay;
                    txtDenNgay.Text = cvdenngay;
                    cvtungay = HttpUtility.HtmlEncode(cvtungay);
                    cvdenngay = HttpUtility.HtmlEncode(cvdenngay);
                }
                // Restores both dropdowns to the query values so the form matches the report on
                // display.
                ddlTenBC.SelectedValue = baocao;
                ddlFWD1.SelectedValue = ddlfwd;
                // A report number not listed here renders no table and leaves ltrTB untouched.
                switch (baocao)
                {
                    case "1":
                        BaoCao1();
                        break;
                    case "2":
                        BaoCao2();
                        break;
                    case "3":
                        BaoCao3();
                        break;
                    case "4":
                        BaoCao4();
                        break;
                    case "5":
                        BaoCao5();
                        break;
                    case "6":
                        BaoCao6();
                        break;
                    case "7":
                        BaoCao7();
                        break;
                    case "8":
                        BaoCao8();
                        break;
                    case "9":
                        BaoCao9();
                        break;
                    case "10":
                        BaoCao10();
                        break;
                    case "11":
                        BaoCao11();
                        break;
                    case "15":
                        BaoCao15();
                        break;
                    case "16":
                        BaoCao16();
                        break;
                    case "17":
                        BaoCao17();
                        break;
                    case "HT-LANVAFEN-HSD":
                        BaoCaoHT_LANVAFEN_HSD();
                        break;
                }
            }
        }
        /// <summary>
        /// Builds a stock-by-expiry matrix for the customer code "LANVAFEN": one row per product
        /// code, one column per expiry value, then a total column. Table 1 supplies the expiry
        /// column headers in display order, and Table 0 supplies one row per product and expiry
        /// pair.
        /// </summary>
        private void BaoCaoHT_LANVAFEN_HSD()
        {
            html = "";
            // Table 0 and Table 1 come back HTML-encoded, so product text can go straight into
            // cells. The customer code is hard-coded.
            dts = ReturnDSQuanLyHangThuongReport("LANVAFEN");
            html += "<thead>";
            html += "<tr>";
            // The title spans three fixed columns, one per expiry value and the total column. With
            // 5 expiry values it spans 5 + 4 = 9 columns.
            html += "<td colspan=\"" + (dts.Tables[1].Rows.Count + 4) + "\">";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:14.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">BÁO CÁO HẠN SỬ DỤNG HÀNG TỒN KHO<o:p></o:p></span></b></p>";
            // Only the end date is shown. An empty Den leaves the brackets empty.
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:11.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">(" + cvdenngay + ")<o:p></o:p></span></b></p>";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\">&nbsp;</p>";

            html += "</td>";
            html += "</tr>";
            html += "<tr>";
            html += "<th>STT</th>";
            html += "<th>MÃ HÀNG</th>";
            html += "<th>TÊN HÀNG</th>";
            //Lấy 1 mảng 
            string hsd = "";
            // Holds the total of each expiry column (the footer), with the same indexes as vitri.
            int[] shsd = new int[dts.Tables[1].Rows.Count];
            // Product code of the row being built. An empty value means no row is open yet.
            string hawbpt = "";
            // Column index of the current row's expiry value within vitri.
            int vtPosition = 0;
            // Raw expiry values in header order. Lookups use the raw text, so "0" stays "0" here
            // even though its header reads N/A.
            List<string> vitri = new List<string>();
            for (int i = 0; i < dts.Tables[1].Rows.Count; i++)
            {
                hsd = dts.Tables[1].Rows[i]["hsd"].ToString();
                // An expiry of "0" is displayed as N/A but is still matched as "0".
                if (dts.Tables[1].Rows[i]["hsd"].ToString() == "0")
                {
                    hsd = "N/A";
                }
                vitri.Add(dts.Tables[1].Rows[i]["hsd"].ToString());
                html += "<th>" + hsd + "</th>";
            }
            html += "<th>TỔNG</th>";
            html += "</tr>";
            html += "</thead>";
            html += "<tbody>";
            int stt1 = 0;
            int tồn_cuoi1 = 0; // tồn bên ngoài (đây là tổng số lượng từng mã hàng có cùng hsd
            int tồn_cuoi2;// tồn bên trong (đây là tồn từng mã hàng theo hsd)
            // Index in vitri of the last cell written in the open row. It is used to count the
            // blank cells needed before the next value and at the row end.
            int cellx = 0;
            for (int i = 0; i < dts.Tables[0].Rows.Count; i++)
            {
                // Every expiry value in Table 0 must appear in Table 1. Otherwise IndexOf returns
                // -1 and shsd[-1] below throws IndexOutOfRangeException.
                vtPosition = vitri.IndexOf(dts.Tables[0].Rows[i]["hsd"].ToString());
                // ton_cuoi must be integer text for int.Parse.
                tồn_cuoi2 = int.Parse(dts.Tables[0].Rows[i]["ton_cuoi"].ToString());//kl
                shsd[vtPosition] += tồn_cuoi2;
                // Rows must come grouped by product code and, within a product, in Table 1's
                // expiry order. The gap arithmetic below assumes each position is greater than the
                // one before.
                if (hawbpt == "" || hawbpt != dts.Tables[0].Rows[i]["mahang"].ToString())
                {
                    if (hawbpt != "")
                    {
                        // Closes the previous product's row by padding from after its last filled
                        // column to the end. With 3 expiry columns and the last cell at index 2, x
                        // runs while x < 1, adding nothing; with the last cell at 0 it adds 2
                        // blanks.
                        for (int x = 1; x < vitri.Count - cellx; x++)
                        {
                            html += "<td></td>";
                        }
                        html += "<td>" + tồn_cuoi1 + "</td>";
                        html += "</tr>";
                        tồn_cuoi1 = 0;
                    }
                    cellx = vtPosition;
                    html += "<tr>";
                    // stt1 counts rows that continued a product, so i - stt1 + 1 equals the number
                    // of products started so far. Example: rows P, P, Q number Q as 2 - 1 + 1 = 2.
                    html += "<td>" + (i - stt1 + 1) + "</td>";
                    html += "<td>" + dts.Tables[0].Rows[i]["mahang"].ToString() + "</td>";
                    html += "<td>" + dts.Tables[0].Rows[i]["tenhang"].ToString() + "</td>";
                    // Blank cells for the expiry columns before this product's first value.
                    for (int j = 0; j < vtPosition; j++)
                    {
                        html += "<td></td>";
                    }
                    tồn_cuoi1 += tồn_cuoi2;
                    hawbpt = dts.Tables[0].Rows[i]["mahang"].ToString();

                }
                else
                {
                    // Blank cells between the previous filled column and this one. Previous at 0
                    // and current at 2 gives one blank, for column 1; adjacent or equal positions
                    // add none.
                    for (int j = 1; j < vtPosition - cellx; j++)
                    {
                        html += "<td></td>";
                    }
                    stt1++;
                    cellx = vtPosition;
                    tồn_cuoi1 += tồn_cuoi2;
                }
                html += "<td>" + dts.Tables[0].Rows[i]["ton_cuoi"].ToString() + "</td>";
                // The last row closes the open product row and writes the footer of column totals.
                // An empty Table 0 leaves the body with no rows and no footer.
                if (i == dts.Tables[0].Rows.Count - 1)
                {
                    for (int x = 1; x < vitri.Count - cellx; x++)
                    {
                        html += "<td></td>";
                    }
                    html += "<td>" + tồn_cuoi1 + "</td>";
                    html += "</tr>";
                    html += "<tr>";
                    html += "<td>" + "10000" + "</td>";
                    html += "<td colspan=\"2\">" + "Tổng" + "</td>";
                    foreach (var ton_cuoiInChuoi in shsd)
                    {
                        html += "<td>" + ton_cuoiInChuoi + "</td>";
                    }
                    // Sum of all column totals, which equals the sum of every product total.
                    html += "<td>" + shsd.Sum() + "</td>";
                    html += "</tr>";
                }
            }
            html += "</tbody>";
            ltrTB.Text = html;
        }
        /// <summary>
        /// Lists rows for the date range, filtered by the forwarder value. The ten headers are the
        /// nine data columns 0 to 8 plus a running number.
        /// </summary>
        private void BaoCao1()
        {
            html = "";
            html += "<thead>";
            html += "<tr>";
            html += "<td colspan=\"10\">";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:14.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">THỐNG KÊ GIÁM SÁT<o:p></o:p></span></b></p>";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:11.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">(" + cvtungay + " - " + cvdenngay + ")<o:p></o:p></span></b></p>";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\">&nbsp;</p>";
            html += "</td>";
            html += "</tr>";
            html += "<tr>";
            html += "<th>No</th>";
            html += "<th>MAWB</th>";
            html += "<th>DEST</th>";
            html += "<th>Kgs</th>";
            html += "<th>Truck ID</th>";
            html += "<th>Date Out</th>";
            html += "<th>Time Out</th>";
            html += "<th>Remark</th>";
            html += "<th>NPAN</th>";
            html += "<th>FWD</th>";
            html += "</tr>";
            html += "</thead>";
            html += "<tbody>";
            // This is the only report that passes the forwarder filter. The helper HTML-encodes
            // text values before they are concatenated.
            dts = ReturnDSXuatBaoCao3("1", tungay, denngay, ddlfwd);
            for (int i = 0; i < dts.Tables[0].Rows.Count; i++)
            {
                // Columns are read by position, so the result's column order must match the header
                // labels.
                mawb = dts.Tables[0].Rows[i][0].ToString();
                diemden = dts.Tables[0].Rows[i][1].ToString();
                trongluong = dts.Tables[0].Rows[i][2].ToString();
                bksxexuat = dts.Tables[0].Rows[i][3].ToString();
                ngayxuat = dts.Tables[0].Rows[i][4].ToString();
                gioxuat = dts.Tables[0].Rows[i][5].ToString();
                ghichu = dts.Tables[0].Rows[i][6].ToString();
                sonpan = dts.Tables[0].Rows[i][7].ToString();
                daily = dts.Tables[0].Rows[i][8].ToString();

                html += "<tr>";
                // The running number starts at 1 from the loop index.
                html += "<td>" + (i + 1) + "</td>";
                html += "<td>" + mawb + "</td>";
                html += "<td>" + diemden + "</td>";
                html += "<td>" + trongluong + "</td>";
                html += "<td>" + bksxexuat + "</td>";
                html += "<td>" + ngayxuat + "</td>";
                html += "<td>" + gioxuat + "</td>";
                html += "<td>" + ghichu + "</td>";
                html += "<td>" + sonpan + "</td>";
                html += "<td>" + daily + "</td>";
                html += "</tr>";
            }
            html += "</tbody>";
            ltrTB.Text = html;
        }
        /// <summary>
        /// Same shape as report 1 but with four data columns and no forwarder filter.
        /// </summary>
        private void BaoCao2()
        {
            html = "";
            html += "<thead>";
            html += "<tr>";
            html += "<td colspan=\"5\">";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:14.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">THỐNG KÊ THEO DEST<o:p></o:p></span></b></p>";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:11.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">(" + cvtungay + " - " + cvdenngay + ")<o:p></o:p></span></b></p>";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\">&nbsp;</p>";
            html += "</td>";
            html += "</tr>";
            html += "<tr>";
            html += "<th>No</th>";
            html += "<th>FWD</th>";
            html += "<th>DEST</th>";
            html += "<th>Kgs</th>";
            html += "<th>Date Out</th>";
            html += "</tr>";
            html += "</thead>";
            html += "<tbody>";
            // ReturnDSXuatBaoCao sends an empty forwarder value.
            dts = ReturnDSXuatBaoCao("2", tungay, denngay);
            for (int i = 0; i < dts.Tables[0].Rows.Count; i++)
            {
                daily = dts.Tables[0].Rows[i][0].ToString();
                diemden = dts.Tables[0].Rows[i][1].ToString();
                trongluong = dts.Tables[0].Rows[i][2].ToString();
                ngayxuat = dts.Tables[0].Rows[i][3].ToString();

                html += "<tr>";
                html += "<td>" + (i + 1) + "</td>";
                html += "<td>" + daily + "</td>";
                html += "<td>" + diemden + "</td>";
                html += "<td>" + trongluong + "</td>";
                html += "<td>" + ngayxuat + "</td>";
                html += "</tr>";
            }
            html += "</tbody>";
            ltrTB.Text = html;
        }
        private void BaoCao3()
        {
            html = "";
            html += "<thead>";
            html += "<tr>";
            html += "<td colspan=\"15\">";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:14.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">THỐNG KÊ THỜI GIAN CHỜ<o:p></o:p></span></b></p>";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:11.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">(" + cvtungay + " - " + cvdenngay + ")<o:p></o:p></span></b></p>";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\">&nbsp;</p>";
            html += "</td>";
            html += "</tr>";
            html += "<tr>";
            html += "<th>No</th>";
            html += "<th>FWD</th>";
            html += "<th>HAWB</th>";
            html += "<th>Ngày Bay</th>";
            html += "<th>Giờ Bay</th>";
            html += "<th>Ngày Giao</th>";
            html += "<th>Giờ Giao</th>";
            html += "<th>Ngày Giao Xong</th>";
            html += "<th>Giờ Giao Xong</th>";
            html += "<th>Thời Gian Giao</th>";
            html += "<th>Thời Gian Chờ Xe</th>";
            html += "<th>Nhân Viên Giao</th>";
            html += "<th>Ghi Chú</th>";
            html += "<th>Ghi Chú</th>";
            html += "<th>Ghi Chú</th>";
            html += "</tr>";
            html += "</thead>";
            html += "<tbody>";
            // Fourteen data columns read by position, plus the running number, fill the 15
            // headers.
            dts = ReturnDSXuatBaoCao("3", tungay, denngay);
            for (int i = 0; i < dts.Tables[0].Rows.Count; i++)
            {
                fwd = dts.Tables[0].Rows[i][0].ToString();
                hawb = dts.Tables[0].Rows[i][1].ToString();
                ngaybay = dts.Tables[0].Rows[i][2].ToString();
                giobay = dts.Tables[0].Rows[i][3].ToString();
                ngaygiao = dts.Tables[0].Rows[i][4].ToString();
                giogiao = dts.Tables[0].Rows[i][5].ToString();
                ngaygiaoxong = dts.Tables[0].Rows[i][6].ToString();
                giogiaoxong = dts.Tables[0].Rows[i][7].ToString();
                thoigiangiao = dts.Tables[0].Rows[i][8].ToString();
                thoigianchoxe = dts.Tables[0].Rows[i][9].ToString();
                nvgiao = dts.Tables[0].Rows[i][10].ToString();
                ghichu1 = dts.Tables[0].Rows[i][11].ToString();
                ghichu2 = dts.Tables[0].Rows[i][12].ToString();
                ghichu3 = dts.Tables[0].Rows[i][13].ToString();

                html += "<tr>";
                html += "<td>" + (i + 1) + "</td>";
                html += "<td>" + fwd + "</td>";
                html += "<td>" + hawb + "</td>";
                html += "<td>" + ngaybay + "</td>";
                html += "<td>" + giobay + "</td>";
                html += "<td>" + ngaygiao + "</td>";
                html += "<td>" + giogiao + "</td>";
                html += "<td>" + ngaygiaoxong + "</td>";
                html += "<td>" + giogiaoxong + "</td>";
                // Delivery time is highlighted when it is 16 or more, and a non-empty value must
                // be integer text. Example: "16" gets td-bg-red, while "15" and "" do not.
                if (thoigiangiao != "" && int.Parse(thoigiangiao) >= 16)
                {
                    html += "<td class=\"td-bg-red\">" + thoigiangiao + "</td>";
                }
                else
                {
                    html += "<td>" + thoigiangiao + "</td>";
                }

                html += "<td>" + thoigianchoxe + "</td>";
                html += "<td>" + nvgiao + "</td>";
                html += "<td>" + ghichu1 + "</td>";
                html += "<td>" + ghichu2 + "</td>";
                html += "<td>" + ghichu3 + "</td>";
                html += "</tr>";
            }
            html += "</tbody>";
            ltrTB.Text = html;
        }
        private void BaoCao4()
        {
            html = "";
            html += "<thead>";
            html += "<tr>";
            html += "<td colspan=\"24\">";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:14.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">THỐNG KÊ SOP<o:p></o:p></span></b></p>";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:11.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">(" + cvtungay + " - " + cvdenngay + ")<o:p></o:p></span></b></p>";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\">&nbsp;</p>";
            html += "</td>";
            html += "</tr>";
            html += "<tr>";
            html += "<th>#</th>";
            html += "<th>MAWB</th>";
            html += "<th>HAWB</th>";
            html += "<th>Chuyến Bay</th>";
            html += "<th>Ngày Bay</th>";
            html += "<th>Giờ Bay</th>";
            html += "<th>Ngày Đến VSIP</th>";
            html += "<th>Giờ Đến VSIP</th>";
            html += "<th>Tổng Giờ Đến VSIP</th>";
            html += "<th>Ngày Nhận KH</th>";
            html += "<th>Giờ Nhận KH</th>";
            html += "<th>Ngày Xuất</th>";
            html += "<th>Giờ Xuất</th>";
            html += "<th>Ngày Giao</th>";
            html += "<th>Giờ Giao</th>";
            html += "<th>Thời Gian Giao Hàng</th>";
            html += "<th>Ngày YC Trả</th>";
            html += "<th>Giờ YC Trả</th>";
            html += "<th>Thời Gian Trả So YC</th>";
            html += "<th>Ngày Giao Xong</th>";
            html += "<th>Giờ Giao Xong</th>";
            html += "<th>Số Kiện</th>";
            html += "<th>Số Cân</th>";
            html += "<th>Đại Lý</th>";
            html += "</tr>";
            html += "</thead>";
            html += "<tbody>";
            // Twenty-three data cells plus the row number fill the 24 headers.
            dts = ReturnDSXuatBaoCao("4", tungay, denngay);
            for (int i = 0; i < dts.Tables[0].Rows.Count; i++)
            {
                html += "<tr>";
                html += "<td>" + (i + 1) + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][0].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][1].ToString() + "</td>";
                // Column 21 is shown fourth, under the flight header, and column 22 is shown last.
                // The other columns follow their position.
                html += "<td>" + dts.Tables[0].Rows[i][21].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][2].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][3].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][4].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][5].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][6].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][7].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][8].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][9].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][10].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][11].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][12].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][13].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][14].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][15].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][16].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][17].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][18].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][19].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][20].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][22].ToString() + "</td>";
                html += "</tr>";
            }
            html += "</tbody>";
            ltrTB.Text = html;
        }
        private void LoadData()
        {
        }
        /// <summary>
        /// Returns the blank cells between two month numbers: tt1 - tt - 1 of them, or none when
        /// the gap is 1 or less. Example: ("3", "6") gives 2 cells for months 4 and 5; ("0", "4")
        /// gives 3 cells for months 1 to 3. Both arguments must be integer text.
        /// </summary>
        private string tinhthang(string tt, string tt1)
        {
            int j = int.Parse(tt);
            int tt12 = int.Parse(tt1);
            string tt123 = "";
            for (int i = 1; i < tt12 - j; i++)
            {
                tt123 += "<td></td>";
            }
            return tt123;
        }
        /// <summary>
        /// Runs the WebBaoCao call on the cargo connection with the report number, both date
        /// strings and an empty forwarder value. It then HTML-encodes the text columns of the
        /// result in place.
        /// </summary>
        private System.Data.DataSet ReturnDSXuatBaoCao(string baocao, string tungay, string denngay)
        {
            cs.SIUD siud = new cs.SIUD();
            cs.Pr pr = new Pr();
            DataSet ds = new DataSet();
            pr.WebBaoCaoParameter(baocao, tungay, denngay, "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "WebBaoCao", "swp", pr.pname, pr.pvalue);
            return HtmlEncodeText(ds);
        }
        /// <summary>
        /// Fetches the stock-by-expiry tables for one customer code through the same helper,
        /// encoded like the report data.
        /// </summary>
        private System.Data.DataSet ReturnDSQuanLyHangThuongReport(string makh)
        {
            cs.SIUD siud = new cs.SIUD();
            cs.Pr pr = new Pr();
            DataSet ds = new DataSet();
            pr.QuanLyHangThuongReportParameter(makh);
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlyhangthuong_report", "swp", pr.pname, pr.pvalue);
            return HtmlEncodeText(ds);
        }
        /// <summary>
        /// Rewrites every string value in every table with HttpUtility.HtmlEncode and returns the
        /// same DataSet instance. Example: "&lt;b&gt;" becomes "&amp;lt;b&amp;gt;", so values
        /// concatenated into cells show as text.
        /// </summary>
        private static DataSet HtmlEncodeText(DataSet ds)
        {
            foreach (DataTable table in ds.Tables)
            {
                foreach (DataColumn column in table.Columns)
                {
                    // Only plain string columns are changed. Non-string columns keep their values,
                    // and computed columns are skipped because their values come from Expression
                    // rather than stored data.
                    if (column.DataType != typeof(string) || !string.IsNullOrEmpty(column.Expression))
                    {
                        continue;
                    }
                    // The read-only flag is cleared and the length limit lifted because the
                    // encoded text is often longer than the stored value. Example: "A&B" (3
                    // characters) becomes "A&amp;B" (7), which a column limited to 3 would reject.
                    column.ReadOnly = false;
                    column.MaxLength = -1;
                    foreach (DataRow row in table.Rows)
                    {
                        // DBNull values stay DBNull, and ToString later renders them as empty
                        // cells.
                        if (row[column] != DBNull.Value)
                        {
                            row[column] = HttpUtility.HtmlEncode((string)row[column]);
                        }
                    }
                }
            }
            return ds;
        }
        private void listthang(string thangx)
        {
        }
        /// <summary>
        /// Turns the form back into query values and redirects. The report is then built by
        /// Page_Load on the next GET rather than in this postback.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            // Only the start box is tested. The end box must then also hold day/month/year text
            // with two slashes, or the split indexing throws.
            if (txtTuNgay.Text != "")
            {
                string[] stu = txtTuNgay.Text.Split('/');
                // Day/month/year becomes year/month/day, the order that Page_Load reverses again
                // for display.
                tungay = stu[2] + "/" + stu[1] + "/" + stu[0];
                string[] sden = txtDenNgay.Text.Split('/');
                denngay = sden[2] + "/" + sden[1] + "/" + sden[0];
            }
            else
            {
                // Without a start date, the range is the seven days up to the reference date,
                // written without zero padding, so a one-digit month stays one digit. now and
                // datet7 were set by Page_Load, which runs before this handler.
                tungay = datet7.Year.ToString() + "/" + datet7.Month.ToString() + "/" + datet7.Day.ToString();
                denngay = now.Year.ToString() + "/" + now.Month.ToString() + "/" + now.Day.ToString();
            }
            // The values go into the URL as they are. Page_Load reads them back as Tu, Den, BaoCao
            // and FWD.
            Response.Redirect("/XuatBaoCao.aspx?BaoCao=" + ddlTenBC.SelectedValue + "&Tu=" + tungay + "&Den=" + denngay + "&FWD=" + ddlFWD1.SelectedValue);
        }
        /// <summary>
        /// Page method that returns the forwarder choices: "ALL" first, then each FWD value from
        /// report 18 in result order. Because it is static, it reads the session through
        /// HttpContext and calls the static ReturnDSXuatBaoCao2.
        /// </summary>
        [WebMethod]
        public static List<ListItem> listItem()
        {
            System.Data.DataSet ds = new DataSet();
            List<ListItem> list = new List<ListItem>();
            // Callers outside group "1" get an empty list rather than an error.
            if ((string)HttpContext.Current.Session["WUGroup"] != "1") return list;
            list.Add(new ListItem { Value = "ALL", Text = "ALL" });
            ds = ReturnDSXuatBaoCao2("18", "", "");
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Value and Text are the same FWD string.
                    list.Add(new ListItem { Value = ds.Tables[0].Rows[i]["FWD"].ToString(), Text = ds.Tables[0].Rows[i]["FWD"].ToString() });
                }
            }
            return list;
        }
        /// <summary>
        /// Static form of ReturnDSXuatBaoCao for listItem. It returns the text without HTML
        /// encoding.
        /// </summary>
        private static System.Data.DataSet ReturnDSXuatBaoCao2(string baocao, string tungay, string denngay)
        {
            cs.SIUD siud = new cs.SIUD();
            cs.Pr pr = new Pr();
            DataSet ds = new DataSet();
            pr.WebBaoCaoParameter(baocao, tungay, denngay, "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "WebBaoCao", "swp", pr.pname, pr.pvalue);
            return ds;
        }
        /// <summary>
        /// Same call with a forwarder value in the fourth parameter; report 1 uses it.
        /// </summary>
        private System.Data.DataSet ReturnDSXuatBaoCao3(string baocao, string tungay, string denngay, string FWD)
        {
            cs.SIUD siud = new cs.SIUD();
            cs.Pr pr = new Pr();
            DataSet ds = new DataSet();
            pr.WebBaoCaoParameter(baocao, tungay, denngay, FWD);
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "WebBaoCao", "swp", pr.pname, pr.pvalue);
            return HtmlEncodeText(ds);
        }
        /// <summary>
        /// Builds per-key weights by month for the reference year: an EX row, an IM row and a total
        /// row per key, then a grand total row. Table 0 gives the key in column 0, month in 1,
        /// weight in 2, and in column 3 a flag where "X" means EX and any other value IM.
        /// </summary>
        private void BaoCao5()
        {
            html = "";
            html += "<thead>";
            html += "<tr>";
            // The title spans three leading columns, one per month up to the reference month, and
            // the grand total. In month 6 that is 6 + 4 = 10 columns.
            html += "<td colspan=\"" + (now.Month + 4) + "\">";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:14.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">SUM OF WEIGHT(FLT)<o:p></o:p></span></b></p>";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\">&nbsp;</p>";
            html += "</td>";
            html += "</tr>";
            html += "<tr>";
            html += "<th style=\"text-align:center\" rowspan=\"2\">#</th>";
            html += "<th style=\"text-align:center\" rowspan=\"2\">Sum of WEIGHT</th>";
            html += "<th style=\"text-align:center\" rowspan=\"2\">REMARK</th>";
            html += "<th style=\"text-align:center\" colspan=\"" + now.Month + "\">MONTH</th>";
            html += "<th style=\"text-align:center\" rowspan=\"2\">Grand Total</th>";
            html += "</tr>";

            html += "<tr>";
            for (int i = 1; i <= now.Month; i++)
            {
                html += "<th>" + i + "</th>";
            }
            html += "</tr>";
            html += "<tr>";
            html += "<th style=\"text-align:center\"></th>";
            html += "<th style=\"text-align:center\"></th>";
            html += "<th style=\"text-align:center\"></th>";
            html += "<th style=\"text-align:center\" colspan=\"" + now.Month + "\">MONTH</th>";
            html += "<th style=\"text-align:center\"></th>";
            html += "</tr>";
            html += "</thead>";
            html += "<tbody>";
            // Both dates are the first of January of the reference year.
            dts = ReturnDSXuatBaoCao("5", now.Year + "-01-01", now.Year + "-01-01");
            string hawb = "";
            // mawb and tt1 hold the last month written in the EX and IM rows. "0" means none yet,
            // so the first cell gets month - 1 blanks before it.
            string mawb = "0";
            string tt1 = "0";
            string tt12 = "";
            string j2 = "";
            // myTotal and myTotal1 are the EX and IM sums of the open key. kq2019 holds the key's
            // per-month sum of both, and kq2018 the per-month sum over all keys.
            float myTotal = 0;
            float myTotal1 = 0;
            string t12 = "";
            string t01 = "";
            int stt = 0;
            float[] kq2019 = new float[12];
            float[] kq2018 = new float[12];
            float mytotal2018 = 0;
            float mytotal2019 = 0;
            for (int i = 0; i < dts.Tables[0].Rows.Count; i++)
            {
                // The first row opens the first key without emitting anything. Its cells carry no
                // month class, unlike cells added later.
                if (i == 0)
                {
                    hawb = dts.Tables[0].Rows[i][0].ToString();
                    tt12 = dts.Tables[0].Rows[i][2].ToString();
                    t01 = dts.Tables[0].Rows[i][3].ToString();
                    if (t01 == "X")
                    {
                        mawb = dts.Tables[0].Rows[i][1].ToString();
                        // For an EX month of 3, this writes 2 blanks (months 1 and 2) and then the
                        // weight.
                        t12 += tinhthang("0", mawb);
                        t12 += "<td>" + tt12 + "</td>";
                        myTotal += float.Parse(tt12);
                        // Month numbers must be 1 to 12 for the array index, and at most the
                        // reference month to fit the columns.
                        kq2019[int.Parse(mawb) - 1] += float.Parse(tt12);
                        kq2018[int.Parse(mawb) - 1] += float.Parse(tt12);
                    }
                    else
                    {
                        tt1 = dts.Tables[0].Rows[i][1].ToString();
                        j2 += tinhthang("0", tt1);
                        j2 += "<td>" + dts.Tables[0].Rows[i][2].ToString() + "</td>";
                        myTotal1 += float.Parse(dts.Tables[0].Rows[i][2].ToString());
                        kq2019[int.Parse(tt1) - 1] += float.Parse(dts.Tables[0].Rows[i][2].ToString());
                        kq2018[int.Parse(tt1) - 1] += float.Parse(dts.Tables[0].Rows[i][2].ToString());
                    }
                }
                else
                {
                    // A new key closes the previous one with three rows. Rows must be sorted by
                    // key and, within a key and flag, by ascending month so the gap counts stay
                    // positive.
                    if (hawb != dts.Tables[0].Rows[i][0].ToString())
                    {
                        stt++;
                        html += "<tr>";
                        // The number and key cells span the EX, IM and total rows, so the total
                        // row's first cell falls in the REMARK column.
                        html += "<td rowspan=\"3\">" + stt + "</td>";
                        html += "<td rowspan=\"3\">" + hawb + "</td>";
                        html += "<td>EX</td>";
                        html += t12;
                        // Pads the EX row from its last month to the reference month. Example with
                        // reference month 6 and EX months 2 and 5: 1 blank, month 2, 2 blanks,
                        // month 5, then tinhthang("5", "7") adds 1 blank, six month cells in all.
                        html += tinhthang(mawb, (now.Month + 1).ToString());
                        // The "#,##0" format rounds to a whole number and groups thousands with
                        // the current culture's separator. For example, 12345.6 shows as 12,346
                        // where the separator is a comma.
                        html += "<td>" + string.Format("{0:#,##0}", myTotal) + "</td>";//tinh tong
                        html += "</tr>";
                        html += "<tr>";
                        html += "<td>IM</td>";
                        html += j2;
                        html += tinhthang(tt1, (now.Month + 1).ToString());
                        html += "<td>" + string.Format("{0:#,##0}", myTotal1) + "</td>";
                        html += "</tr>";
                        html += "<tr>";
                        html += "<td class=\"td-dam\">" + hawb + " Total</td>";
                        // Empty months show as blank cells. Each entry is cleared as it is read so
                        // the array can serve the next key.
                        for (int j = 0; j < now.Month; j++)
                        {
                            if (kq2019[j] == 0)
                                html += "<td></td>";
                            else
                            {
                                html += "<td class=\"td-dam\">" + string.Format("{0:#,##0}", kq2019[j]) + "</td>";
                            }
                            mytotal2019 += kq2019[j];
                            kq2019[j] = 0;
                        }
                        html += "<td class=\"td-dam\">" + string.Format("{0:#,##0}", mytotal2019) + "</td>";
                        html += "</tr>";
                        // Resets the per-key state before the current row opens the next key.
                        t12 = "";
                        j2 = "";
                        mawb = "0";
                        tt1 = "0";
                        mytotal2019 = 0;
                        myTotal1 = 0;
                        myTotal = 0;

                        hawb = dts.Tables[0].Rows[i][0].ToString();
                        tt12 = dts.Tables[0].Rows[i][2].ToString();
                        t01 = dts.Tables[0].Rows[i][3].ToString();
                        if (t01 == "X")
                        {
                            // Gap from the key's last EX month ("0" after the reset) to this row's
                            // month, then the cell tagged with that month.
                            t12 += tinhthang(mawb, dts.Tables[0].Rows[i][1].ToString());
                            mawb = dts.Tables[0].Rows[i][1].ToString();
                            t12 += "<td class=\"ex-" + mawb + "\">" + tt12 + "</td>";
                            myTotal += float.Parse(tt12);
                            kq2019[int.Parse(mawb) - 1] += float.Parse(tt12);
                            kq2018[int.Parse(mawb) - 1] += float.Parse(tt12);
                        }
                        else
                        {
                            j2 += tinhthang(tt1, dts.Tables[0].Rows[i][1].ToString());
                            tt1 = dts.Tables[0].Rows[i][1].ToString();
                            j2 += "<td class=\"im-" + tt1 + "\">" + tt12 + "</td>";
                            myTotal1 += float.Parse(tt12);
                            kq2019[int.Parse(tt1) - 1] += float.Parse(tt12);
                            kq2018[int.Parse(tt1) - 1] += float.Parse(tt12);
                        }

                    }
                    else
                    {
                        // Same key: the row extends the EX or IM string of the open key.
                        hawb = dts.Tables[0].Rows[i][0].ToString();
                        tt12 = dts.Tables[0].Rows[i][2].ToString();
                        t01 = dts.Tables[0].Rows[i][3].ToString();
                        if (t01 == "X")
                        {
                            t12 += tinhthang(mawb, dts.Tables[0].Rows[i][1].ToString());
                            mawb = dts.Tables[0].Rows[i][1].ToString();
                            t12 += "<td class=\"ex-" + mawb + "\">" + tt12 + "</td>";
                            myTotal += float.Parse(tt12);
                            kq2019[int.Parse(mawb) - 1] += float.Parse(tt12);
                            kq2018[int.Parse(mawb) - 1] += float.Parse(tt12);
                        }
                        else
                        {
                            j2 += tinhthang(tt1, dts.Tables[0].Rows[i][1].ToString());
                            tt1 = dts.Tables[0].Rows[i][1].ToString();
                            j2 += "<td class=\"im-" + tt1 + "\">" + tt12 + "</td>";
                            myTotal1 += float.Parse(tt12);
                            kq2019[int.Parse(tt1) - 1] += float.Parse(tt12);
                            kq2018[int.Parse(tt1) - 1] += float.Parse(tt12);
                        }
                    }
                }
                // After the last row is added, the open key is flushed with the same three rows; a
                // one-row result reaches this straight from the first branch. An empty Table 0
                // writes no key rows, only the grand total with zeros.
                if (i == dts.Tables[0].Rows.Count - 1)
                {
                    stt++;
                    html += "<tr>";
                    html += "<td rowspan=\"3\">" + stt + "</td>";
                    html += "<td rowspan=\"3\">" + hawb + "</td>";
                    html += "<td>EX</td>";
                    html += t12;
                    html += tinhthang(mawb, (now.Month + 1).ToString());
                    html += "<td>" + string.Format("{0:#,##0}", myTotal) + "</td>";//tinh tong
                    html += "</tr>";
                    html += "<tr>";
                    html += "<td>IM</td>";
                    html += j2;
                    html += tinhthang(tt1, (now.Month + 1).ToString());
                    html += "<td>" + string.Format("{0:#,##0}", myTotal1) + "</td>";
                    html += "</tr>";
                    html += "<tr>";
                    html += "<td class=\"td-dam\">" + hawb + " Total</td>";
                    for (int j = 0; j < now.Month; j++)
                    {
                        if (kq2019[j] == 0)
                            html += "<td></td>";
                        else
                        {
                            html += "<td class=\"td-dam\">" + string.Format("{0:#,##0}", kq2019[j]) + "</td>";
                        }
                        mytotal2019 += kq2019[j];
                        kq2019[j] = 0;
                    }
                    html += "<td class=\"td-dam\">" + string.Format("{0:#,##0}", mytotal2019) + "</td>";
                    html += "</tr>";
                }
            }
            html += "<tr>";
            html += "<td style=\"text-align:center\" class=\"td-dam\"></td>";
            html += "<td style=\"text-align:center\" class=\"td-dam\">Grand Total</td>";
            html += "<td style=\"text-align:center\" class=\"td-dam\"></td>";
            // In the grand total row, zero months show "0" rather than a blank cell.
            for (int i = 0; i < now.Month; i++)
            {
                if (kq2018[i] == 0)
                    html += "<td class=\"td-dam\">0</td>";
                else
                {
                    html += "<td class=\"td-dam\">" + string.Format("{0:#,##0}", kq2018[i]) + "</td>";
                }
                mytotal2018 += kq2018[i];
            }
            html += "<td class=\"td-dam\">" + string.Format("{0:#,##0}", mytotal2018) + "</td>";
            html += "</tr>";
            html += "</tbody>";
            ltrTB.Text = html;
            html = "";
            for (int i = 0; i < dts.Tables[1].Rows.Count; i++)
            {
                html += "<tr>";
                html += "<td class=\"thang\">" + dts.Tables[1].Rows[i][0] + "</td>";
                html += "<td class=\"trongluong\">" + dts.Tables[1].Rows[i][0] + "</td>";
                html += "<td class=\"loai\">" + dts.Tables[1].Rows[i][0] + "</td>";
                html += "</tr>";
            }
        }
        /// <summary>
        /// Builds weights by forwarder, destination and month for the reference year. Table 0 gives
        /// the forwarder in column 0, destination in 1, weight in 2 and month in 3, sorted in that
        /// order. Each forwarder becomes a block of destination rows, a red total row and a spacer
        /// row, and a total row ends the table.
        /// </summary>
        private void BaoCao6()
        {
            html = "";
            html += "<thead>";
            html += "<tr>";
            html += "<td colspan=\"" + (now.Month + 4) + "\">";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:14.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">Export cargo statistics according FWDs and DES<o:p></o:p></span></b></p>";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\">&nbsp;</p>";
            html += "</td>";
            html += "</tr>";
            html += "<tr>";
            html += "<th style=\"text-align:center\" rowspan=\"2\">#</th>";
            html += "<th style=\"text-align:center\" rowspan=\"2\">FWDS</th>";
            html += "<th style=\"text-align:center\" rowspan=\"2\">DEST</th>";
            html += "<th style=\"text-align:center\" colspan=\"" + now.Month + "\">MONTH</th>";
            html += "<th style=\"text-align:center\" rowspan=\"2\">Grand Total</th>";
            html += "</tr>";
            html += "<tr>";
            for (int i = 1; i <= now.Month; i++)
            {
                html += "<th>" + i + "</th>";
            }
            html += "</tr>";
            html += "<tr>";
            html += "<th style=\"text-align:center\"></th>";
            html += "<th style=\"text-align:center\"></th>";
            html += "<th style=\"text-align:center\"></th>";
            html += "<th style=\"text-align:center\" colspan=\"" + now.Month + "\"></th>";
            html += "<th style=\"text-align:center\"></th>";
            html += "</tr>";
            html += "</thead>";
            html += "<tbody>";
            dts = ReturnDSXuatBaoCao("6", now.Year + "-01-01", now.Year + "-01-01");
            string hawb = "";
            string diemden = "";
            string mawb = "0";
            string tt12 = "";
            // Markup of each destination row of the open forwarder. At most 61 destinations per
            // forwarder fit in the array.
            string[] tt123 = new string[61];
            // stt indexes the destination row being built, and cell counts the destination rows of
            // the open forwarder.
            int stt = 0;
            int sttfwd = 0;
            int cell = 1;
            // kq is the open forwarder's per-month sum and is cleared as it is printed. kq1 sums
            // all forwarders for the final row.
            float[] kq = new float[12];
            float[] kq1 = new float[12];
            float myTotal1 = 0;
            float myTotal = 0;
            float grandtotal = 0;
            for (int i = 0; i < dts.Tables[0].Rows.Count; i++)
            {
                if (i == 0)
                {
                    hawb = dts.Tables[0].Rows[i][0].ToString();
                    diemden = dts.Tables[0].Rows[i][1].ToString();
                    tt12 = dts.Tables[0].Rows[i][2].ToString();
                    mawb = dts.Tables[0].Rows[i][3].ToString();
                    // The first destination row has no opening tr of its own. The tr written
                    // before the number cell opens it when the block is flushed.
                    tt123[stt] += "<td>" + diemden + "</td>";
                    tt123[stt] += tinhthang("0", mawb);
                    tt123[stt] += "<td>" + tt12 + "</td>";
                    myTotal1 += float.Parse(tt12);
                    kq[int.Parse(mawb) - 1] += float.Parse(tt12);
                    kq1[int.Parse(mawb) - 1] += float.Parse(tt12);
                }
                else
                {
                    if (hawb == dts.Tables[0].Rows[i][0].ToString())
                    {
                        // Same forwarder and destination: add this month's cell after the gap from
                        // the previous month.
                        if (diemden == dts.Tables[0].Rows[i][1].ToString())
                        {
                            hawb = dts.Tables[0].Rows[i][0].ToString();
                            diemden = dts.Tables[0].Rows[i][1].ToString();
                            tt12 = dts.Tables[0].Rows[i][2].ToString();
                            tt123[stt] += tinhthang(mawb, dts.Tables[0].Rows[i][3].ToString());
                            tt123[stt] += "<td>" + tt12 + "</td>";
                            mawb = dts.Tables[0].Rows[i][3].ToString();
                            myTotal1 += float.Parse(tt12);
                            kq[int.Parse(mawb) - 1] += float.Parse(tt12);
                            kq1[int.Parse(mawb) - 1] += float.Parse(tt12);
                        }
                        else
                        {
                            // New destination under the same forwarder: close the open row with
                            // its padding and total, then start a row that opens with its own tr.
                            cell++;
                            tt123[stt] += tinhthang(mawb, (now.Month + 1).ToString());
                            tt123[stt] += "<td style=\"font-weight:bold;\">" + string.Format("{0:#,##0}", myTotal1) + "</td>";
                            tt123[stt] += "</tr>";
                            myTotal1 = 0;
                            stt++;
                            tt123[stt] = "";
                            tt123[stt] += "<tr>";
                            hawb = dts.Tables[0].Rows[i][0].ToString();
                            diemden = dts.Tables[0].Rows[i][1].ToString();
                            tt12 = dts.Tables[0].Rows[i][2].ToString();
                            mawb = dts.Tables[0].Rows[i][3].ToString();
                            tt123[stt] += "<td>" + diemden + "</td>";
                            tt123[stt] += tinhthang("0", mawb);
                            tt123[stt] += "<td>" + tt12 + "</td>";
                            myTotal1 += float.Parse(tt12);
                            kq[int.Parse(mawb) - 1] += float.Parse(tt12);
                            kq1[int.Parse(mawb) - 1] += float.Parse(tt12);
                        }
                    }
                    else
                    {
                        // New forwarder: close the last destination row and flush the whole block.
                        tt123[stt] += tinhthang(mawb, (now.Month + 1).ToString());
                        tt123[stt] += "<td style=\"font-weight:bold\">" + string.Format("{0:#,##0}", myTotal1) + "</td>";
                        tt123[stt] += "</tr>";
                        html += "<tr>";
                        sttfwd++;
                        // The number cell spans the destination rows plus the total row, but the
                        // forwarder cell spans only the destination rows. So in the total row the
                        // first cell lands in FWDS and the empty second cell in DEST. With 3
                        // destinations the rowspans are 4 and 3.
                        html += "<td style=\"text-align:center\" rowspan=\"" + (cell + 1) + "\">" + sttfwd + "</td>";
                        html += "<td style=\"text-align:center; font-weight:bold;\" rowspan=\"" + cell + "\">" + hawb + "</td>";
                        for (int i1 = 0; i1 < cell; i1++)
                        {
                            html += tt123[i1];
                        }
                        cell = 1;
                        html += "<tr>";
                        html += "<td style=\"text-align:center;font-weight:bold;color:red;\">" + hawb + " Total</td>";
                        html += "<td></td>";
                        for (int j = 0; j < now.Month; j++)
                        {

                            if (kq[j] == 0)
                                html += "<td style=\"font-weight:bold;color:red;\">0</td>";
                            else
                            {
                                html += "<td  style=\"text-align:center;font-weight:bold;color:red;\" >" + string.Format("{0:#,##0}", kq[j]) + "</td>";
                            }
                            myTotal += kq[j];
                            kq[j] = 0;
                        }
                        // "#,##00" keeps at least two digits: 5 shows as 05 and 0 as 00.
                        html += "<td style=\"font-weight:bold;color:red;\">" + string.Format("{0:#,##00}", myTotal) + "</td>";
                        html += "</tr>";

                        html += "<tr>";
                        html += "<th style=\"text-align:center\"></th>";
                        html += "<th style=\"text-align:center\"></th>";
                        html += "<th style=\"text-align:center\"></th>";
                        html += "<th style=\"text-align:center\" colspan=\"" + now.Month + "\"></th>";
                        html += "<th style=\"text-align:center\"></th>";
                        html += "</tr>";
                        html += "<tr>";
                        myTotal = 0;
                        // All 61 slots are cleared so no markup of this forwarder carries into the
                        // next.
                        for (int j = 0; j < 61; j++)
                        {
                            tt123[j] = "";
                        }
                        stt = 0;
                        myTotal1 = 0;
                        hawb = dts.Tables[0].Rows[i][0].ToString();
                        diemden = dts.Tables[0].Rows[i][1].ToString();
                        tt12 = dts.Tables[0].Rows[i][2].ToString();
                        mawb = dts.Tables[0].Rows[i][3].ToString();
                        tt123[stt] += "<td>" + diemden + "</td>";
                        tt123[stt] += tinhthang("0", mawb);
                        tt123[stt] += "<td>" + tt12 + "</td>";
                        myTotal1 += float.Parse(tt12);
                        kq[int.Parse(mawb) - 1] += float.Parse(tt12);
                        kq1[int.Parse(mawb) - 1] += float.Parse(tt12);
                    }
                }
            }

            // After the loop, the last forwarder is flushed the same way. This also runs for an
            // empty Table 0, giving one block with a blank forwarder, blank month cells from
            // tinhthang("0", month + 1) and zero totals.
            tt123[stt] += tinhthang(mawb, (now.Month + 1).ToString());
            tt123[stt] += "<td style=\"font-weight:bold\">" + string.Format("{0:#,##0}", myTotal1) + "</td>";
            tt123[stt] += "</tr>";
            html += "<tr>";
            sttfwd++;
            html += "<td style=\"text-align:center\" rowspan=\"" + (cell + 1) + "\">" + sttfwd + "</td>";
            html += "<td style=\"text-align:center; font-weight:bold;\" rowspan=\"" + cell + "\">" + hawb + "</td>";
            for (int i1 = 0; i1 < cell; i1++)
            {
                html += tt123[i1];
            }
            cell = 1;
            html += "<tr>";
            html += "<td style=\"text-align:center;font-weight:bold;color:red;\">" + hawb + " Total</td>";
            html += "<td></td>";
            for (int j = 0; j < now.Month; j++)
            {
                if (kq[j] == 0)
                    html += "<td style=\"font-weight:bold;color:red;\">0</td>";
                else
                {
                    html += "<td  style=\"text-align:center;font-weight:bold;color:red;\" >" + string.Format("{0:#,##0}", kq[j]) + "</td>";
                }
                myTotal += kq[j];
                kq[j] = 0;
            }
            html += "<td style=\"font-weight:bold;color:red;\">" + string.Format("{0:#,##00}", myTotal) + "</td>";
            html += "</tr>";
            html += "<tr>";
            html += "<th style=\"text-align:center\"></th>";
            html += "<th style=\"text-align:center\"></th>";
            html += "<th style=\"text-align:center\"></th>";
            html += "<th style=\"text-align:center\" colspan=\"" + now.Month + "\"></th>";
            html += "<th style=\"text-align:center\"></th>";
            html += "</tr>";
            html += "<tr>";
            html += "<td  style=\"font-weight:bold;color:red;\" colspan=\"3\">" + "Total" + "</td>";
            // Per-month totals across all forwarders, in the same two-digit format.
            for (int j = 0; j < now.Month; j++)
            {
                html += "<td style=\"font-weight:bold;color:red;\">" + string.Format("{0:#,##00}", kq1[j]) + "</td>";
                grandtotal += kq1[j];
            }
            html += "<td style=\"font-weight:bold;color:red;\">" + string.Format("{0:#,##00}", grandtotal) + "</td>";
            html += "</tr>";
            html += "</tbody>";
            ltrTB.Text = html;
        }
        /// <summary>
        /// Builds one row per forwarder with weights by month for the reference year, plus a total
        /// row. Table 0 gives the forwarder in column 0, weight in 1 and month in 2, sorted by
        /// forwarder and month.
        /// </summary>
        private void BaoCao7()
        {
            html = "";
            html += "<thead>";
            html += "<tr>";
            // Two leading columns, the months and the total: month 6 gives 9.
            html += "<td colspan=\"" + (now.Month + 3) + "\">";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:14.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">Import cargo statistics according FWDs<o:p></o:p></span></b></p>";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\">&nbsp;</p>";
            html += "</td>";
            html += "</tr>";
            html += "<tr>";
            html += "<th style=\"text-align:center\" rowspan=\"2\">#</th>";
            html += "<th style=\"text-align:center\" rowspan=\"2\">FWDS</th>";
            html += "<th style=\"text-align:center\" colspan=\"" + now.Month + "\">MONTH</th>";
            html += "<th style=\"text-align:center\" rowspan=\"2\">Grand Total</th>";
            html += "</tr>";
            for (int i = 1; i <= now.Month; i++)
            {
                html += "<th style=\"text-align:center\">" + i + "</th>";
            }
            html += "</tr>";
            html += "<tr>";
            html += "<th style=\"text-align:center\"></th>";
            html += "<th style=\"text-align:center\"></th>";
            html += "<th style=\"text-align:center\" colspan=\"" + now.Month + "\"></th>";
            html += "<th style=\"text-align:center\"></th>";
            html += "</tr>";
            html += "<tr>";
            html += "</thead>";
            html += "<tbody>";
            dts = ReturnDSXuatBaoCao("7", now.Year + "-01-01", now.Year + "-01-01");
            string hawb = "";
            string tt1 = "0";
            string j2 = "";
            // t23 stays 0, so every cell of the open forwarder collects in j[0]. The output loops
            // append j[0] followed by empty strings.
            string[] j = { "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
            int t23 = 0;
            int stt = 0;
            // kq2020 holds the open forwarder's monthly sums and is cleared as the row total is
            // taken. kq2018 accumulates over all forwarders for the Total row.
            float[] kq2020 = new float[12];
            float[] kq2018 = new float[12];
            float myTotal1 = 0;
            float myTotal = 0;
            for (int i = 0; i < dts.Tables[0].Rows.Count; i++)
            {
                if (i == 0)
                {
                    hawb = dts.Tables[0].Rows[i][0].ToString();
                    j2 = dts.Tables[0].Rows[i][1].ToString();
                    tt1 = dts.Tables[0].Rows[i][2].ToString();
                    j[t23] += tinhthang("0", tt1);
                    j[t23] += "<td>" + j2 + "</td>";
                    kq2020[int.Parse(tt1) - 1] += float.Parse(j2);
                    kq2018[int.Parse(tt1) - 1] += float.Parse(j2);
                }
                else
                {
                    // Same forwarder: write the gap from the previous month, then this month's
                    // weight.
                    if (hawb == dts.Tables[0].Rows[i][0].ToString())
                    {
                        hawb = dts.Tables[0].Rows[i][0].ToString();
                        j2 = dts.Tables[0].Rows[i][1].ToString();
                        j[t23] += tinhthang(tt1, dts.Tables[0].Rows[i][2].ToString());
                        tt1 = dts.Tables[0].Rows[i][2].ToString();
                        j[t23] += "<td>" + j2 + "</td>";
                        kq2020[int.Parse(tt1) - 1] += float.Parse(j2);
                        kq2018[int.Parse(tt1) - 1] += float.Parse(j2);
                    }
                    else
                    {
                        // New forwarder: pad to the reference month, write the finished row with
                        // its total, then start the new forwarder's cells counting from month 0.
                        j[t23] += tinhthang(tt1, (now.Month + 1).ToString());
                        stt++;
                        html += "<tr>";
                        html += "<td>" + stt + "</td>";
                        html += "<td>" + hawb + "</td>";
                        for (int j4 = 0; j4 < now.Month; j4++)
                        {
                            html += j[j4];
                            myTotal += kq2020[j4];
                            kq2020[j4] = 0;
                        }
                        html += "<td style=\"font-weight:bold;color:red;\">" + string.Format("{0:#,##0}", myTotal) + "</td>";
                        html += "</tr>";
                        myTotal = 0;
                        j[t23] = "";
                        hawb = dts.Tables[0].Rows[i][0].ToString();
                        j2 = dts.Tables[0].Rows[i][1].ToString();
                        tt1 = dts.Tables[0].Rows[i][2].ToString();
                        j[t23] += tinhthang("0", tt1);
                        j[t23] += "<td>" + j2 + "</td>";
                        kq2020[int.Parse(tt1) - 1] += float.Parse(j2);
                        kq2018[int.Parse(tt1) - 1] += float.Parse(j2);
                    }
                }
                // The last row flushes the open forwarder. An empty Table 0 writes only the Total
                // row, with zeros.
                if (i + 1 == dts.Tables[0].Rows.Count)
                {
                    j[t23] += tinhthang(tt1, (now.Month + 1).ToString());
                    stt++;
                    html += "<tr>";
                    html += "<td>" + stt + "</td>";
                    html += "<td>" + hawb + "</td>";
                    for (int j1 = 0; j1 < now.Month; j1++)
                    {
                        html += j[j1];
                        myTotal += kq2020[j1];
                        kq2020[j1] = 0;
                    }
                    html += "<td  style=\"font-weight:bold;color:red;\">" + string.Format("{0:#,##0}", myTotal) + "</td>";
                    html += "</tr>";
                }
            }
            html += "<tr>";
            html += "<td style=\"font-weight:bold\" colspan=\"2\">Total</td>";
            for (int i = 0; i < now.Month; i++)
            {
                // Zero months show as 0 here, formatted like the row totals.
                html += "<td style=\"font-weight:bold;color:red;\">" + string.Format("{0:#,##0}", kq2018[i]) + "</td>";
                myTotal1 += kq2018[i];
            }
            html += "<td style=\"font-weight:bold;color:red;\">" + string.Format("{0:#,##0}", myTotal1) + "</td>";
            html += "</tr>";
            html += "</tbody>";
            ltrTB.Text = html;
        }
        /// <summary>
        /// Lists rows for the date range grouped by the date in column 9. Each record gets a
        /// numbered row, each date a TOTAL row, and the table ends with TOTAL ALL. Column 1 is
        /// parsed as an integer count and column 2 as a float weight.
        /// </summary>
        private void BaoCao8()
        {
            html = "";
            html += "<thead>";
            html += "<tr>";
            html += "<td colspan=\"12\">";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:14.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">TRUCKING REPORT (Fm Ms to IXROLIX WH)<o:p></o:p></span></b></p>";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:11.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">(" + cvtungay + " - " + cvdenngay + ")<o:p></o:p></span></b></p>";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\">&nbsp;</p>";
            html += "</td>";
            html += "</tr>";
            html += "<tr>";
            html += "<th style=\"text-align:center\">Date</th>";
            html += "<th style=\"text-align:center\">No</th>";
            html += "<th style=\"text-align:center\">TruckID</th>";
            html += "<th style=\"text-align:center\">Pcs</th>";
            html += "<th style=\"text-align:center\">Gw</th>";
            html += "<th style=\"text-align:center\">Date in MS</th>";
            html += "<th style=\"text-align:center\">Time in MS</th>";
            html += "<th style=\"text-align:center\">Date out MS</th>";
            html += "<th style=\"text-align:center\">Time out MS</th>";
            html += "<th style=\"text-align:center\">Waiting time</th>";
            html += "<th style=\"text-align:center\">Staff ID</th>";
            html += "<th style=\"text-align:center\">FWD</th>";
            html += "</tr>";
            html += "</thead>";
            html += "<tbody>";
            dts = ReturnDSXuatBaoCao("8", tungay, denngay);
            // somon and trongluong are the grand totals; a and B are the totals of the open date.
            // This local trongluong hides the string field of the same name.
            int somon = 0;
            float trongluong = 0;
            int a = 0;
            float B = 0;
            for (int i = 0; i < dts.Tables[0].Rows.Count; i++)
            {
                // The first row opens the first date. Its date is shown, and numbering starts at 1
                // from icong's initial 0.
                if (i == 0)
                {
                    html += "<tr>";
                    icong++;

                    ngaynhap8 = dts.Tables[0].Rows[i][9].ToString();
                    html += "<td>" + ngaynhap8 + "</td>";
                    html += "<td>" + icong + "</td>";
                    a += int.Parse(dts.Tables[0].Rows[i][1].ToString());
                    B += float.Parse(dts.Tables[0].Rows[i][2].ToString());

                    // Here a and B hold only this row, so adding them equals adding the row's own
                    // values.
                    somon += a;
                    trongluong += B;

                }
                else if (ngaynhap8 != dts.Tables[0].Rows[i][9].ToString())
                {
                    html += "<tr>";
                    html += "<td colspan=\"3\" style=\"font-weight: bold;text-align:left;\">TOTAL</td>";
                    html += "<td style=\"font-weight: bold;\">" + a + "</td>";
                    html += "<td style=\"font-weight: bold;\">" + B + "</td>";
                    html += "<td colspan=\"6\"></td>";
                    html += "</tr>";

                    html += "<tr>";
                    icong = 1;
                    ngaynhap8 = dts.Tables[0].Rows[i][9].ToString();
                    html += "<td>" + ngaynhap8 + "</td>";
                    html += "<td>" + icong + "</td>";
                    B = 0;
                    a = 0;
                    a += int.Parse(dts.Tables[0].Rows[i][1].ToString());
                    B += float.Parse(dts.Tables[0].Rows[i][2].ToString());

                    somon += a;
                    trongluong += B;
                }
                else
                {
                    // Same date: the date cell stays blank and numbering continues.
                    html += "<tr>";
                    icong++;

                    html += "<td></td>";
                    html += "<td>" + icong + "</td>";
                    a += int.Parse(dts.Tables[0].Rows[i][1].ToString());
                    B += float.Parse(dts.Tables[0].Rows[i][2].ToString());

                    somon += int.Parse(dts.Tables[0].Rows[i][1].ToString());
                    trongluong += float.Parse(dts.Tables[0].Rows[i][2].ToString());
                }

                // After the date and number cells come columns 0 to 8 and 10. Column 9 appears
                // only as the group date.
                html += "<td>" + dts.Tables[0].Rows[i][0].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][1].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][2].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][3].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][4].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][5].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][6].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][7].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][8].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][10].ToString() + "</td>";
                html += "</tr>";
            }
            // Subtotal of the last date, then the grand totals. With no rows, both show 0.
            html += "<tr>";
            html += "<td colspan=\"3\" style=\"font-weight: bold;text-align:left;\">TOTAL</td>";
            html += "<td style=\"font-weight: bold;\">" + a + "</td>";
            html += "<td style=\"font-weight: bold;\">" + B + "</td>";
            html += "<td colspan=\"6\"></td>";
            html += "</tr>";
            html += "<tr>";
            html += "<td colspan=\"3\" style=\"font-size: large; font-weight: bold; color: red;text-align:left;\">TOTAL ALL</td>";
            html += "<td style=\"font-size: large; font-weight: bold; color: red;\">" + somon + "</td>";
            html += "<td style=\"font-size: large; font-weight: bold; color: red;\">" + trongluong + "</td>";
            html += "<td colspan=\"6\"></td>";
            html += "</tr>";
            html += "</tbody>";
            ltrTB.Text = html;
        }
        /// <summary>
        /// Lists rows for the date range with totals of storage days (column 3), weight (column 5)
        /// and amount (column 4). Each must parse as a number in the server's culture.
        /// </summary>
        private void BaoCao9()
        {
            html = "";
            html += "<thead>";
            html += "<tr>";
            html += "<td colspan=\"8\">";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:14.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">THỐNG KÊ SẢN LƯỢNG LƯU KHO<o:p></o:p></span></b></p>";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:11.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">(" + cvtungay + " - " + cvdenngay + ")<o:p></o:p></span></b></p>";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\">&nbsp;</p>";
            html += "</td>";
            html += "</tr>";
            html += "<tr>";
            html += "<th style=\"text-align:center\">No</th>";
            html += "<th style=\"text-align:center\">DNN</th>";
            html += "<th style=\"text-align:center\">Date In</th>";
            html += "<th style=\"text-align:center\">Date SLI</th>";
            html += "<th style=\"text-align:center\">Storage Day</th>";
            html += "<th style=\"text-align:center\">Weight</th>";
            html += "<th style=\"text-align:center\">Price</th>";
            html += "<th style=\"text-align:center\">Amount</th>";
            html += "</tr>";
            html += "</thead>";
            html += "<tbody>";
            dts = ReturnDSXuatBaoCao("9", tungay, denngay);
            double myTotal = 0;
            double myTotal1 = 0;
            double myTotal2 = 0;
            for (int i = 0; i < dts.Tables[0].Rows.Count; i++)
            {
                myTotal += double.Parse(dts.Tables[0].Rows[i][5].ToString());
                myTotal1 += double.Parse(dts.Tables[0].Rows[i][3].ToString());
                myTotal2 += double.Parse(dts.Tables[0].Rows[i][4].ToString());
                html += "<tr>";
                html += "<td>" + (i + 1).ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][0].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][1].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][2].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][3].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][5].ToString() + "</td>";
                // The Price cell is a fixed value rather than a column of the result, and the
                // total row repeats it.
                html += "<td>60</td>";
                html += "<td>" + dts.Tables[0].Rows[i][4].ToString() + "</td>";
                html += "<tr>";
            }
            html += "<tr>";
            html += "<td></td>";
            html += "<td style=\"color:red;font-weight:bold;font-size:large\">GRAND TOTAL</td>";
            html += "<td></td>";
            html += "<td></td>";
            // The "#,##0" format rounds each total to a whole number.
            html += "<td style=\"color:red;font-weight:bold;font-size:large\">" + string.Format("{0:#,##0}", myTotal1) + "</td>";
            html += "<td style=\"color:red;font-weight:bold;font-size:large\">" + string.Format("{0:#,##0}", myTotal) + "</td>";
            html += "<td style=\"color:red;font-weight:bold;font-size:large\">60</td>";
            html += "<td style=\"color:red;font-weight:bold;font-size:large\">" + string.Format("{0:#,##0}", myTotal2) + "</td>";
            html += "<tr>";
            html += "</tbody>";
            ltrTB.Text = html;
        }
        /// <summary>
        /// Lists weight per warehouse code for the date range. The grand total is the first cell of
        /// Table 1, not a sum over Table 0.
        /// </summary>
        private void BaoCao10()
        {
            html = "";
            html += "<thead>";
            html += "<tr>";
            html += "<td colspan=\"3\">";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:14.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">THỐNG KÊ SẢN LƯỢNG XUẤT THEO MÃ KHO<o:p></o:p></span></b></p>";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:11.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">(" + cvtungay + " - " + cvdenngay + ")<o:p></o:p></span></b></p>";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\">&nbsp;</p>";
            html += "</td>";
            html += "</tr>";
            html += "<tr>";
            html += "<th style=\"text-align:center\">No</th>";
            html += "<th style=\"text-align:center\">KHO</th>";
            html += "<th style=\"text-align:center\">TRỌNG LƯỢNG</th>";
            html += "</tr>";
            html += "</thead>";
            html += "<tbody>";
            dts = ReturnDSXuatBaoCao("10", tungay, denngay);
            for (int i = 0; i < dts.Tables[0].Rows.Count; i++)
            {
                html += "<tr>";
                html += "<td>" + (i + 1).ToString() + "</td>";
                // An empty code is labelled OTHER.
                if (dts.Tables[0].Rows[i][0].ToString() != "")
                {
                    html += "<td>" + dts.Tables[0].Rows[i][0].ToString() + "</td>";
                }
                else
                {
                    html += "<td>" + "OTHER" + "</td>";
                }

                html += "<td>" + dts.Tables[0].Rows[i][1].ToString() + "</td>";
                html += "<tr>";
            }
            html += "<tr>";
            html += "<td></td>";
            html += "<td style=\"color:red;font-weight:bold;font-size:large\">GRAND TOTAL</td>";
            // Requires a second table with at least one row; otherwise Rows[0] throws.
            html += "<td style=\"color:red;font-weight:bold;font-size:large\">" + dts.Tables[1].Rows[0][0] + "</td>";
            html += "<tr>";
            html += "</tbody>";
            ltrTB.Text = html;
        }
        /// <summary>
        /// Lists weight per destination for the date range. As in report 10, the total is read from
        /// Table 1.
        /// </summary>
        private void BaoCao11()
        {
            html = "";
            html += "<thead>";
            html += "<tr>";
            html += "<td colspan=\"3\">";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:14.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">THỐNG KÊ THEO DEST<o:p></o:p></span></b></p>";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:11.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">(" + cvtungay + " - " + cvdenngay + ")<o:p></o:p></span></b></p>";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\">&nbsp;</p>";
            html += "</td>";
            html += "</tr>";

            html += "<tr>";
            html += "<th>No</th>";
            html += "<th>DEST</th>";
            html += "<th>Kgs</th>";
            html += "</tr>";
            html += "</thead>";
            html += "<tbody>";
            dts = ReturnDSXuatBaoCao("11", tungay, denngay);
            for (int i = 0; i < dts.Tables[0].Rows.Count; i++)
            {
                diemden = dts.Tables[0].Rows[i][0].ToString();
                trongluong = dts.Tables[0].Rows[i][1].ToString();
                html += "<tr>";
                html += "<td>" + (i + 1) + "</td>";
                html += "<td>" + diemden + "</td>";
                html += "<td>" + trongluong + "</td>";
                html += "</tr>";
            }
            html += "<tr>";
            html += "<td style=\"color:white;\">99999</td>";
            html += "<td style=\"color:red;font-weight:bold;font-size:large;\">TỔNG</td>";
            // Shows the total as the second table returns it, with no formatting.
            html += "<td style=\"color:red;font-weight:bold;font-size:large;\">" + dts.Tables[1].Rows[0][0] + "</td>";
            html += "</tr>";
            html += "</tbody>";
            ltrTB.Text = html;
        }
        /// <summary>
        /// Export SOP list. The two computed columns are differences from the NBA and IXROLIX
        /// cut-offs, produced by HamDungChung.CalDate.
        /// </summary>
        private void BaoCao15()
        {
            html = "";
            html += "<thead>";
            html += "<tr>";
            html += "<td colspan=\"18\">";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:14.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">THỐNG KÊ SOP(EXP)<o:p></o:p></span></b></p>";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:11.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">(" + cvtungay + " - " + cvdenngay + ")<o:p></o:p></span></b></p>";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\">&nbsp;</p>";
            html += "</td>";
            html += "</tr>";
            html += "<tr>";
            html += "<th>No</th>";
            html += "<th>MAWB</th>";
            html += "<th>Số Kiện</th>";
            html += "<th>Trọng Lượng</th>";
            html += "<th>Chuyến Bay</th>";
            html += "<th>Ngày Bay</th>";
            html += "<th>Giờ Bay</th>";
            html += "<th>Điểm Đến</th>";
            html += "<th>Ngày SLI</th>";
            html += "<th>Giờ SLI</th>";
            html += "<th>BKS</th>";
            html += "<th>Ngày Xuất</th>";
            html += "<th>Giờ Xuất</th>";
            html += "<th>FWD</th>";
            html += "<th>CUT OFF NBA</th>";
            html += "<th>(CUT OFF NBA)-Giờ Xuất</th>";
            html += "<th>CUT OFF IXROLIX</th>";
            html += "<th>(CUT OFF IXROLIX)-SLI</th>";
            html += "</tr>";
            html += "</thead>";
            html += "<tbody>";
            string tt = "";
            string tt1 = "";
            string tt2 = "";
            string tt3 = "";
            string tt4 = "";
            string tt5 = "";
            // Columns are read by name here, so the result may reorder them but must keep these
            // names.
            dts = ReturnDSXuatBaoCao("15", tungay, denngay);
            for (int i = 0; i < dts.Tables[0].Rows.Count; i++)
            {
                tt = dts.Tables[0].Rows[i]["ngaylamsli"].ToString();
                tt1 = dts.Tables[0].Rows[i]["giolamsli"].ToString();
                tt2 = dts.Tables[0].Rows[i]["ngayxuat"].ToString();
                tt3 = dts.Tables[0].Rows[i]["gioxuat"].ToString();
                tt4 = dts.Tables[0].Rows[i]["cutot"].ToString();
                tt5 = dts.Tables[0].Rows[i]["cute"].ToString();
                html += "<tr>";
                html += "<td>" + (i + 1).ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i]["mawb"].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i]["sokien"].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i]["trongluong"].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i]["chuyenbay"].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i]["ngaybay"].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i]["giobay"].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i]["diemden"].ToString() + "</td>";
                html += "<td>" + tt + "</td>";//ngaylamsli
                html += "<td>" + tt1 + "</td>";//giolamsli
                html += "<td>" + dts.Tables[0].Rows[i]["bksxexuat"].ToString() + "</td>";
                html += "<td>" + tt2 + "</td>";// ngayxuat
                html += "<td>" + tt3 + "</td>";//gioxuat
                html += "<td>" + dts.Tables[0].Rows[i]["fwd"].ToString() + "</td>";
                html += "<td>" + tt4 + "</td>";//cutot
                // The first argument joins the export date and time with a space.
                html += "<td>" + HamDungChung.CalDate(tt2 + " " + tt3, tt4) + "</td>";
                html += "<td>" + tt5 + "</td>";//cute
                // The same calculation for the SLI date and time against the second cut-off.
                html += "<td>" + HamDungChung.CalDate(tt + " " + tt1, tt5) + "</td>";
                html += "</tr>";
            }
            html += "</tbody>";
            ltrTB.Text = html;
        }
        /// <summary>
        /// Same as report 15, with the ngaydien and giodien columns added and a third difference
        /// taken from the NgayXuat90 and GioXuat90 columns against the first cut-off. The header
        /// colspan is 19.
        /// </summary>
        private void BaoCao16()
        {
            html = "";
            html += "<thead>";
            html += "<tr>";
            html += "<td colspan=\"19\">";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:14.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">THỐNG KÊ SOP(EXP) JALVEVIA<o:p></o:p></span></b></p>";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:11.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">(" + cvtungay + " - " + cvdenngay + ")<o:p></o:p></span></b></p>";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\">&nbsp;</p>";
            html += "</td>";
            html += "</tr>";
            html += "<tr>";
            html += "<th>No</th>";
            html += "<th>MAWB</th>";
            html += "<th>Số Kiện</th>";
            html += "<th>Trọng Lượng</th>";
            html += "<th>Chuyến Bay</th>";
            html += "<th>Ngày Bay</th>";
            html += "<th>Giờ Bay</th>";
            html += "<th>Điểm Đến</th>";
            html += "<th>Ngày SLI</th>";
            html += "<th>Giờ SLI</th>";
            html += "<th>BKS</th>";
            html += "<th>Ngày Xuất</th>";
            html += "<th>Giờ Xuất</th>";
            html += "<th>Ngày Điện</th>";
            html += "<th>Giờ Điện</th>";
            html += "<th>FWD</th>";
            html += "<th>CUT OFF NBA</th>";
            html += "<th>(CUT OFF NBA)-Giờ Xuất</th>";
            html += "<th>(CUT OFF NBA)- (Giờ Xuất + 90)</th>";
            html += "<th>CUT OFF IXROLIX</th>";
            html += "<th>(CUT OFF IXROLIX)-SLI</th>";
            html += "</tr>";
            html += "</thead>";
            html += "<tbody>";
            string tt = "";
            string tt1 = "";
            string tt2 = "";
            string tt3 = "";
            string tt4 = "";
            string tt5 = "";
            // Columns are read by name, as in report 15.
            dts = ReturnDSXuatBaoCao("16", tungay, denngay);
            for (int i = 0; i < dts.Tables[0].Rows.Count; i++)
            {
                tt = dts.Tables[0].Rows[i]["ngaylamsli"].ToString();
                tt1 = dts.Tables[0].Rows[i]["giolamsli"].ToString();
                tt2 = dts.Tables[0].Rows[i]["ngayxuat"].ToString();
                tt3 = dts.Tables[0].Rows[i]["gioxuat"].ToString();
                tt4 = dts.Tables[0].Rows[i]["cutot"].ToString();
                tt5 = dts.Tables[0].Rows[i]["cute"].ToString();
                html += "<tr>";
                html += "<td>" + (i + 1).ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i]["mawb"].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i]["sokien"].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i]["trongluong"].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i]["chuyenbay"].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i]["ngaybay"].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i]["giobay"].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i]["diemden"].ToString() + "</td>";
                html += "<td>" + tt + "</td>";//ngaylamsli
                html += "<td>" + tt1 + "</td>";//giolamsli
                html += "<td>" + dts.Tables[0].Rows[i]["bksxexuat"].ToString() + "</td>";
                html += "<td>" + tt2 + "</td>";// ngayxuat
                html += "<td>" + tt3 + "</td>";//gioxuat
                html += "<td>" + dts.Tables[0].Rows[i]["ngaydien"].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i]["giodien"].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i]["fwd"].ToString() + "</td>";
                html += "<td>" + tt4 + "</td>";//cutot
                html += "<td>" + HamDungChung.CalDate(tt2 + " " + tt3, tt4) + "</td>";
                // The shifted date and time come ready-made in the result; nothing here adds the
                // 90 from the header.
                html += "<td>" + HamDungChung.CalDate(dts.Tables[0].Rows[i]["NgayXuat90"].ToString() + " " + dts.Tables[0].Rows[i]["GioXuat90"].ToString(), tt4) + "</td>";
                html += "<td>" + tt5 + "</td>";//cute
                html += "<td>" + HamDungChung.CalDate(tt + " " + tt1, tt5) + "</td>";
                html += "</tr>";
            }
            html += "</tbody>";
            ltrTB.Text = html;
        }
        /// <summary>
        /// Same layout as report 4, with positions 24 and 25 inserted after the delivery date and
        /// time, giving 26 headers.
        /// </summary>
        private void BaoCao17()
        {
            html = "";
            html += "<thead>";
            html += "<tr>";
            html += "<td colspan=\"24\">";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:14.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">THỐNG KÊ SOP JALVEVIA<o:p></o:p></span></b></p>";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\"><b style=\"mso-bidi-font-weight:normal\"><span style=\"font-size:11.0pt;line-height:115%;font-family:&quot;Times New Roman&quot;,&quot;serif&quot;;color:black\">(" + cvtungay + " - " + cvdenngay + ")<o:p></o:p></span></b></p>";
            html += "<p class=\"MsoNormal\" style=\"text-align:center;margin: 0in 0in 0.0001pt\" align=\"center\">&nbsp;</p>";
            html += "</td>";
            html += "</tr>";

            html += "<tr>";
            html += "<th>#</th>";
            html += "<th>MAWB</th>";
            html += "<th>HAWB</th>";
            html += "<th>Chuyến Bay</th>";
            html += "<th>Ngày Bay</th>";
            html += "<th>Giờ Bay</th>";
            html += "<th>Ngày Đến VSIP</th>";
            html += "<th>Giờ Đến VSIP</th>";
            html += "<th>Tổng Giờ Đến VSIP</th>";
            html += "<th>Ngày Nhận KH</th>";
            html += "<th>Giờ Nhận KH</th>";
            html += "<th>Ngày Xuất</th>";
            html += "<th>Giờ Xuất</th>";
            html += "<th>Ngày Giao</th>";
            html += "<th>Giờ Giao</th>";
            html += "<th>Ngày Điện</th>";
            html += "<th>Giờ Điện</th>";
            html += "<th>Thời Gian Giao Hàng</th>";
            html += "<th>Ngày YC Trả</th>";
            html += "<th>Giờ YC Trả</th>";
            html += "<th>Thời Gian Trả So YC</th>";
            html += "<th>Ngày Giao Xong</th>";
            html += "<th>Giờ Giao Xong</th>";
            html += "<th>Số Kiện</th>";
            html += "<th>Số Cân</th>";
            html += "<th>Đại Lý</th>";
            html += "</tr>";
            html += "</thead>";
            html += "<tbody>";
            // Twenty-five data cells plus the row number fill the 26 headers.
            dts = ReturnDSXuatBaoCao("17", tungay, denngay);
            for (int i = 0; i < dts.Tables[0].Rows.Count; i++)
            {
                html += "<tr>";
                html += "<td>" + (i + 1).ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][0].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][1].ToString() + "</td>";
                // As in report 4, column 21 goes under the flight header and column 22 is shown
                // last.
                html += "<td>" + dts.Tables[0].Rows[i][21].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][2].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][3].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][4].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][5].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][6].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][7].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][8].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][9].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][10].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][11].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][12].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][24].ToString() + "</td>";//ngaydien
                html += "<td>" + dts.Tables[0].Rows[i][25].ToString() + "</td>";//giodien
                html += "<td>" + dts.Tables[0].Rows[i][13].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][14].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][15].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][16].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][17].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][18].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][19].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][20].ToString() + "</td>";
                html += "<td>" + dts.Tables[0].Rows[i][22].ToString() + "</td>";
                html += "</tr>";
            }
            html += "</tbody>";
            ltrTB.Text = html;
        }
    }
}

/*
 * Parses a pasted, pipe-delimited table from the text box into rows. Each valid row is passed to
 * NBAGETParameter and UpdateSIUD and appended as an HTML table row. The button click runs
 * InputData, which fills the html and htmlheader fields inside its loop and then writes them and a
 * status message to the literals.
 */
using IXROLIX.cs;
using System;
using System.Web;

namespace IXROLIX
{
    public partial class WebForm2 : System.Web.UI.Page
    {
        /// <summary>
        /// Row markup built up by InputData. It starts empty on each request because ASP.NET
        /// creates a new page object per request.
        /// </summary>
        string html = "";
        string htmlheader = "";

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        private void InputData()
        {
            if (txtInp.Text.Trim() != "")
            {
                // All spaces are stripped here, so any later space comes from the "|||" rewrite
                // below.
                string iText = txtInp.Text.Replace(" ", "").Trim();
                int type = 0;
                // Keeps the text from just after the first "|" of "|1|" up to the first "+-----+"
                // border, then removes line breaks and rewrites "|||" as "| ||" before the "||"
                // split.
                string hawbPreAlert = iText.Substring(iText.IndexOf("|1|") + 1).Split(new string[] { "+-----+" }, StringSplitOptions.None)[0]
                                                        .Trim()
                                                        .Replace("\r\n", "")
                                                        .Replace("|||", "| ||");

                // Drops the last character and splits at "||", giving one string per row.
                string[] hawbList = hawbPreAlert.Substring(0, hawbPreAlert.Length - 1).Split(new string[] { "||" }, StringSplitOptions.None);
                int c = hawbList.Length;
                int dem = 0;
                for (int i = 0; i < c; i++)
                {
                    // Skips past the row's own number and its pipe before splitting the cells. For
                    // i=0, "1|A|..." yields cells starting at "A".
                    string[] arr = hawbList[i].Substring(hawbList[i].IndexOf((i + 1) + "|") + ((i + 1) + "|").Length).Split('|');
                    // The time cell needs four characters because it is sliced into HH:MM below.
                    // The first bad row ends the loop, but rows before it are already stored and
                    // rendered.
                    if (arr.Length == 7 && arr[4].Length >= 4)
                    {
                        SIUD siud = new SIUD();
                        Pr pr = new Pr();
                        HamDungChung hdc = new HamDungChung();
                        // Cell order follows the header: arr[0] MAWB, arr[6] HAWB, arr[3] flight
                        // no, arr[5] date, arr[4] time, arr[1] PCS, arr[2] weight.
                        pr.NBAGETParameter("1", "0", arr[0], arr[6], arr[3], hdc.ConvertNgay(arr[5]), arr[4], arr[1], arr[2], "", "", "", "", "", "0.00", "");
                        siud.UpdateSIUD("NBAGETConnectionString", "NG_S_Get_NBA", "swp", pr.pname, pr.pvalue);

                        // The header is only built when the first row is valid.
                        if (i == 0)
                        {
                            htmlheader += "<tr>";
                            htmlheader += "<td>STT</td>";
                            htmlheader += "<td>MAWB</td>";
                            htmlheader += "<td>HAWB</td>";
                            htmlheader += "<td>FLIGHT NO</td>";
                            htmlheader += "<td>FLIGHT DATE</td>";
                            htmlheader += "<td>FLIGHT TIME</td>";
                            htmlheader += "<td>PCS</td>";
                            htmlheader += "<td>WEIGHT</td>";
                            htmlheader += "</tr>";
                        }
                        html += "<tr>";
                        html += "<td>" + (i + 1) + "</td>";
                        html += "<td>" + HttpUtility.HtmlEncode(arr[0]) + "</td>";
                        html += "<td>" + HttpUtility.HtmlEncode(arr[6]) + "</td>";
                        html += "<td>" + HttpUtility.HtmlEncode(arr[3]) + "</td>";
                        html += "<td>" + HttpUtility.HtmlEncode(arr[5]) + "</td>";
                        // A time cell of "1430" renders as "14:30".
                        html += "<td>" + HttpUtility.HtmlEncode(arr[4].Substring(0, 2)) + ":" + HttpUtility.HtmlEncode(arr[4].Substring(2, 2)) + "</td>";
                        html += "<td>" + HttpUtility.HtmlEncode(arr[1]) + "</td>";
                        html += "<td>" + HttpUtility.HtmlEncode(arr[2]) + "</td>";
                        html += "</tr>";
                        type = 2;
                        dem++;
                    }
                    else
                    {
                        type = 1;
                        break;
                    }
                }

                if (type == 1) { ltrMessenger.Text = "Dữ liệu đầu vào sai định dạng"; }
                else if (type == 2) { ltrMessenger.Text = "Lấy dữ liệu thành công: " + dem + " lô"; }

                // Both literals are written even after a format error, so earlier valid rows still
                // show.
                ltrTHead.Text = htmlheader;
                ltrResult.Text = html;
            }
            else
            {
                ltrMessenger.Text = "Không có dữ liệu";

            }
        }

        protected void btnInp_Click(object sender, EventArgs e)
        {
            InputData();
        }
    }
}

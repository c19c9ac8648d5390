/*
 * Renders one of several DNN check lists as HTML table rows, chosen by the Tab query-string value.
 * LoadTable runs on every request, postbacks included. It picks a stored procedure name for the
 * tab, runs it through SIUD.ScripSIUD with empty parameter lists, writes a title into ltrTieuDe,
 * and appends HTML-encoded cells to the html field, which ends up in ltrDNNCHECK. Any other or
 * missing Tab value falls back to the first string returned by DnnCheck.dsdnnc, which is used as
 * the table markup as it is.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using IXROLIX.cs;
using System.Data;
using System.Data.SqlClient;
namespace IXROLIX
{
    public partial class DNNCHECK : System.Web.UI.Page
    {
        /// <summary>
        /// Runs on postbacks too, so the table is rebuilt from the database on every request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            LoadTable();
        }
        /// <summary>
        /// Markup accumulator. A new page instance is created per request, so it starts empty each
        /// time; LoadTable never resets it.
        /// </summary>
        string html = "";
        /// <summary>
        /// Parameter names and values handed to ScripSIUD. LoadTable clears both at its start and
        /// adds nothing to them.
        /// </summary>
        List<string> pname = new List<string>();
        List<string> pvalue = new List<string>();
        private void LoadTable()
        {
            DataSet ds = new DataSet();
            IXROLIX.cs.SIUD siud = new IXROLIX.cs.SIUD();
            pname.Clear();
            pvalue.Clear();
            // The comparison is case-sensitive. A missing Tab gives null, which matches no branch
            // and lands in the final else.
            if (Request.QueryString["Tab"] == "SaiSoKien")
            {
                ltrTieuDe.Text = "<p>SaiKienSo</p>";
                ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "WebDNNDS", "s", pname, pvalue);
                // An empty result leaves html as "", so the literal renders no rows. This tab
                // writes no header row and takes columns 0 and 2, skipping column 1.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        html = html + "<tr>";
                        // The first cell is a one-based running number, e.g. the third row shows
                        // 3.
                        html = html + "<td>" + (i + 1).ToString() + "</td>";
                        // Values are HTML-encoded, so characters such as < and & show as text
                        // rather than being read as markup.
                        html = html + "<td>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][0].ToString()) + "</td>";
                        html = html + "<td>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][2].ToString()) + "</td>";
                        html = html + "</tr>";
                    }
                }
            }
            else if (Request.QueryString["Tab"] == "ChuaCoViTri")
            {
                ltrTieuDe.Text = "<p>Chưa có vị trí</p>";
                ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "WebDemViTriSai", "s", pname, pvalue);
                // This procedure's rows are read from its second result set (Tables[1]); Tables[0]
                // is not used.
                if (ds.Tables[1].Rows.Count > 0)
                {
                    html = html + "<tr>";
                    html = html + "<td>STT</td>";
                    html = html + "<td>DNN</td>";
                    html = html + "<td>FWD</td>";
                    html = html + "<td>Vị Trí</td>";
                    html = html + "<td>Kiện Số</td>";
                    html = html + "<td>Ngày Nhập</td>";
                    html = html + "<td>Giờ Nhập</td>";
                    html = html + "<tr>";
                    for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                    {
                        html = html + "<tr>";
                        html = html + "<td>" + (i + 1).ToString() + "</td>";
                        // Cells are emitted in column order 0, 3, 1, 2 to line up with the
                        // captions DNN, FWD, Vị Trí, Kiện Số, followed by the date and time
                        // columns read by name.
                        html = html + "<td>" + HttpUtility.HtmlEncode(ds.Tables[1].Rows[i][0].ToString()) + "</td>";
                        html = html + "<td>" + HttpUtility.HtmlEncode(ds.Tables[1].Rows[i][3].ToString()) + "</td>";
                        html = html + "<td>" + HttpUtility.HtmlEncode(ds.Tables[1].Rows[i][1].ToString()) + "</td>";
                        html = html + "<td>" + HttpUtility.HtmlEncode(ds.Tables[1].Rows[i][2].ToString()) + "</td>";
                        html = html + "<td>" + HttpUtility.HtmlEncode(ds.Tables[1].Rows[i]["NgayNhap"].ToString()) + "</td>";
                        html = html + "<td>" + HttpUtility.HtmlEncode(ds.Tables[1].Rows[i]["GioNhap"].ToString()) + "</td>";
                        html = html + "</tr>";
                    }
                }
            }
            else if (Request.QueryString["Tab"] == "KiemTonHangNhap")
            {
                ltrTieuDe.Text = "<p>Chưa kiểm tồn</p>";
                ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "WebKiemTonHangNhap", "s", pname, pvalue);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    html = html + "<tr>";
                    html = html + "<td>STT</td>";
                    html = html + "<td>MAWB</td>";
                    html = html + "<td>HAWB</td>";
                    html = html + "<td>Số kiện</td>";
                    html = html + "<td>Trọng lượng</td>";
                    html = html + "<td>Ngày Nhập</td>";
                    html = html + "<td>Giờ Nhập</td>";
                    html = html + "<td>Đại lý</td>";
                    html = html + "<tr>";
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        html = html + "<tr>";
                        html = html + "<td>" + (i + 1).ToString() + "</td>";
                        html = html + "<td>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["MAWB"].ToString()) + "</td>";
                        html = html + "<td>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["HAWB"].ToString()) + "</td>";
                        html = html + "<td>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["SoKien"].ToString()) + "</td>";
                        html = html + "<td>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["TrongLuong"].ToString()) + "</td>";
                        // Only the text before the first space is kept, so a combined date-time
                        // value shows just its date part; a value with no space is kept whole.
                        html = html + "<td>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["NgayNhap"].ToString().Split(' ')[0]) + "</td>";
                        html = html + "<td>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["GioNhap"].ToString()) + "</td>";
                        html = html + "<td>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["DaiLy"].ToString()) + "</td>";
                        html = html + "</tr>";
                    }
                }
            }
            else
            {
                ltrTieuDe.Text = "<p>DNN Khác Vị Trí</p>";
                // Fallback for any other Tab. The markup comes whole from element 0 of dsdnnc's
                // result and replaces html rather than being appended to it.
                IXROLIX.cs.DnnCheck dnnCheck = new DnnCheck();
                html = dnnCheck.dsdnnc()[0];
            }
            // Written even when empty, so a tab with no rows shows its title over an empty table
            // body.
            ltrDNNCHECK.Text = html;
        }
    }
}

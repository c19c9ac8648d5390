/*
 * Lists records in an HTML table and sends add, update and delete requests for them. On first load
 * Page_Load reads rows through SIUD.ScripSIUD and writes them into ltrDVAIPS. Each button calls
 * LoadData with an operation code; LoadData gathers the form fields, sends them through
 * SIUD.UpdateSIUD and redirects back here. The fields below hold values only within one request,
 * since each request builds a new page instance.
 */
using IXROLIX.cs;
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;

namespace IXROLIX
{
    public partial class DVAIPS : System.Web.UI.Page
    {
        #region Variable
        string bks = "";
        string thoigianyeucau = "";
        string thoigianxeden = "";
        string lydo = "";
        string canbo = "";
        string ghichu = "";
        string html = "";
        string dvaipsid = "";
        string tomau = "";
        #endregion

        #region Private Function

        /// <summary>
        /// Swaps the first and third slash-separated parts, so d/m/y becomes y/m/d. Text with fewer
        /// than two slashes makes the [2] index throw IndexOutOfRangeException, and parts after the
        /// third are dropped.
        /// </summary>
        private string convertgio(string gioip)
        {
            string returnstring = "";
            returnstring = gioip.Split('/')[2] + '/' + gioip.Split('/')[1] + '/' + gioip.Split('/')[0];
            return returnstring;
        }

        private void LoadData(string siudtype)
        {
            dvaipsid = txtDVAIPSID.Text;
            bks = txtBienKiemSoat.Text;
            if (txtThoiGianYeuCau.Text != "")
            {
                thoigianyeucau = convertgio(txtThoiGianYeuCau.Text) + " " + txtThoiGianYeuCauTime.Text;
            }
            if (txtThoiGianXeDen.Text != "")
            {
                thoigianxeden = convertgio(txtThoiGianXeDen.Text) + " " + txtThoiGianXeDenTime.Text;
            }
            lydo = ddlLyDo.SelectedValue;
            canbo = ddlCanBo.SelectedValue;
            ghichu = txtGhiChu.Text;
            // pname and pvalue are matched by index, so a new parameter must go into both lists at
            // the same position.
            List<string> pname = new List<string>();
            pname.Add("@loai");
            pname.Add("@dvaipsid");
            pname.Add("@bks");
            pname.Add("@thoigianyeucau");
            pname.Add("@thoigianxeden");
            pname.Add("@lydo");
            pname.Add("@canbo");
            pname.Add("@ghichu");
            List<string> pvalue = new List<string>();
            pvalue.Add(siudtype);
            pvalue.Add(dvaipsid);
            pvalue.Add(bks);
            pvalue.Add(thoigianyeucau);
            pvalue.Add(thoigianxeden);
            pvalue.Add(lydo);
            pvalue.Add(canbo);
            pvalue.Add(ghichu);
            SIUD siud = new SIUD();

            // Response.Redirect below ends this response, so the browser never shows these cleared
            // controls; it shows the freshly loaded page instead.
            txtBienKiemSoat.Text = "";
            txtThoiGianYeuCau.Text = "";
            txtThoiGianXeDen.Text = "";
            txtGhiChu.Text = "";
            txtDVAIPSID.Text = "";
            ddlCanBo.SelectedValue = canbo;
            popupxoa.ShowOnPageLoad = false;
            siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "WebDVAIPS", "u", pname, pvalue);
            // Carrying canbo in the query string lets Page_Load reselect the same ddlCanBo item
            // after the redirect.
            Response.Redirect("/DVAIPS.aspx?CanBo=" + canbo);
        }

        #endregion

        #region Event Controls
        protected void Page_Load(object sender, EventArgs e)
        {
            // The table is built only outside postbacks. Every button postback that reaches
            // LoadData ends in a redirect, which arrives as a new GET and rebuilds the table.
            if (!IsPostBack)
            {
                txtBienKiemSoat.Text = "";
                txtThoiGianYeuCau.Text = "";
                txtThoiGianXeDen.Text = "";
                txtGhiChu.Text = "";
                if (Request.QueryString["CanBo"] != null)
                {
                    ddlCanBo.SelectedValue = Request.QueryString["CanBo"];
                }
                List<string> pname = new List<string>();
                List<string> pvalue = new List<string>();
                DataSet ds = new DataSet();

                SIUD siud = new SIUD();
                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "WebAIPSGetTg", "s", pname, pvalue);

                // Column 0 is the record ID put into the dvaipsid attribute, and columns 1 to 7
                // are displayed. Columns 8 and 9 hold the IDs behind the texts in columns 4 and 5,
                // and column 10 picks the red class.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    if (ds.Tables[0].Rows[i][10].ToString() == "1")// Thoi gian xe den sau yeu cau hien mau
                    {
                        tomau = "tm-red";
                    }
                    else
                    {
                        // tomau is reset on every row, so one row's red class never carries into
                        // the next.
                        tomau = "";
                    }
                    html += @"<tr>";
                    // The first cell is the 1-based row number, so the third row shows 3. Every
                    // database value is HTML-encoded before it goes into a cell or an attribute.
                    html += @"<td>" + (i + 1).ToString() + "</td>";
                    html += @"<td class=""gbks"" dvaipsid =""" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][0].ToString()) + @""">" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][1].ToString()) + "</td>";
                    html += @"<td class=""gtgyc"" >" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][2].ToString()) + "</td>";
                    html += @"<td class=""gtgxd"" >" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][3].ToString()) + "</td>";
                    html += @"<td class=""gld"" ldid =""" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][8].ToString()) + @""">" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][4].ToString()) + "</td>";
                    html += @"<td class=""gcb"" cbid =""" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][9].ToString()) + @""">" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][5].ToString()) + "</td>";
                    html += @"<td class=""gtgc " + tomau + @""" >" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][6].ToString()) + "</td>";
                    html += @"<td class=""ggc"" >" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][7].ToString()) + "</td>";
                    html += @"<td><button type=""button"" class=""mani-btn btn btn-warning btn-sua"">Sửa</button></td>";
                    html += @"<td><button type=""button"" class=""mani-btn btn btn-primary btn-xoa"">Xóa</button></td>";
                    html += @"</tr>";
                }
                ltrDVAIPS.Text = html;

            }

        }

        protected void btnThem_Click(object sender, EventArgs e)
        {
            LoadData("1");
        }

        protected void btnCapNhat_Click(object sender, EventArgs e)
        {
            // Update runs only when a record ID is present; delete sends code 3 without this
            // check.
            if (txtDVAIPSID.Text != "")
            {
                LoadData("2");
            }
        }

        protected void btnXoaBKS_Click(object sender, EventArgs e)
        {
            LoadData("3");
        }
        #endregion
    }
}

/*
 * Builds one employee's monthly attendance page from punch records. Page_Load checks the session
 * group, fills the dropdown and the employee header through LoadData, then runs CCwU for the
 * month, year and NVID from the query string and walks the returned punches in order. With View
 * other than 1 it pairs in ("0") and out punches into numbered rows, with hours split at a
 * column-7 instant, and adds a totals row. With View=1 it lists the raw punches instead. The
 * button handlers write through the shared pname/pvalue lists and redirect to the same URL, so
 * Page_Load rebuilds the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using IXROLIX.cs;
using System.Data;

namespace IXROLIX
{
    public partial class BCCwU : System.Web.UI.Page
    {

        /// <summary>
        /// Employee key from the NVID query value; it is passed to both CCwU and K_LoadCTNV.
        /// </summary>
        string  nvid = "";
        string view = "";
        /// <summary>
        /// Scratch parameter lists shared by LoadDDLCCKhac and the button handlers; each user
        /// clears them before adding its own pairs.
        /// </summary>
        private List<String> pname = new List<string>();
        private List<String> pvalue = new List<string>();
        private List<String> pname1 = new List<string>();
        private List<String> pvalue1 = new List<string>();
        /// <summary>
        /// Accumulates table rows; at the end it goes to LiteralCCwU or LiteralDSCCwU, depending on
        /// View.
        /// </summary>
        string html = "";
        List<String> listboss = new List<string> {"1", "8", "12","94"  };
        /// <summary>
        /// datetime1 is the start of the pending pair and datetime2 is the current row's instant.
        /// datetime00 is the column-7 boundary and datet is the current time. A failed
        /// DateTime.TryParse leaves its target at DateTime.MinValue.
        /// </summary>
        DateTime datetime1, datetime2, datetime00, datet;
        /// <summary>
        /// State of the last kept punch: full timestamp (column 3), date (column 4), time (column
        /// 5) and direction (column 6). io starts empty.
        /// </summary>
        string ngaygio  = "", ngay = "", gio = "", io = "";
 
        /// <summary>
        /// Running hour totals over closed pairs. Each pair's whole span goes into tongtg and is
        /// split between or added whole to tongtgngay/tongtgdem, so tongtg stays equal to their
        /// sum.
        /// </summary>
        double tongtg = 0, tongtgngay = 0, tongtgdem = 0;
        string tennv = "";
        string userid = "";
        string uid = "";
        string cvngaygio = "";

        /// <summary>
        /// Row number shown in the first cell, starting at 1 and increased before each emitted
        /// paired row.
        /// </summary>
        int ku = 0;
        string thang = "";
        string nam = "";
        string WUGroup  = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Any group other than "1", including a missing session value, is sent away; the
            // one-argument Redirect ends the request, so nothing below runs.
            WUGroup = (string)(Session["WUGroup"]);
            if (WUGroup != "1")
            {
                Response.Redirect("/default.aspx");
            }
            
            // There is no IsPostBack check, so the dropdown is rebound on every request, postbacks
            // included.
            LoadDDLCCKhac();
            datet = DateTime.Now;
            // userid is what the button handlers compare with their permitted ids. uid from the
            // query string is the employee key used by inserts.
            userid = Session["WebUID"].ToString();
            nvid = Request.QueryString["NVID"];
            view = Request.QueryString["View"];
            uid = Request.QueryString["UID"];
            lblUID.Text = userid;
            DataSet ds = new DataSet();
            SIUD sd = new SIUD();
            Pr p = new Pr();

            // Must come before LoadData, which sends these lists to K_LoadCTNV.
            pname1.Add("@nvid");
            pvalue1.Add(nvid);

            // The default month is the number without padding, for example "3", not "03".
            if (Request.QueryString["Thang"] != null)
            {
                thang = Request.QueryString["Thang"];
            }
            else
            {
                thang = datet.Month.ToString();
            }

            if (Request.QueryString["Nam"] != null)
            {
                nam = Request.QueryString["Nam"];
            }
            else
            {
                nam = datet.Year.ToString();
            }
            

            // p collects the month, year and NVID parameters that ScripSIUD passes to CCwU. The
            // loop reads the first table's columns by position and pairs rows in the order they
            // arrive, so it needs them in time order.
            p.BCCwUParameter(thang, nam, nvid);
            ds = sd.ScripSIUD(HamDungChung._connectionStringChamCong, "CCwU", "swp", p.pname, p.pvalue);

            // Runs before the loop because tennv, set there, is written into the View=1 cell
            // attributes.
            LoadData();
            

            

            // Each row is compared with the state in io/ngaygio/ngay/gio. That state changes only
            // when a punch is kept, so ignored repeats never move it.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (view != "1")
                {
                    if (i == 0)
                    {
                        // A leading in punch opens a pair and emits nothing yet. If it is the only
                        // row, it is shown at once as an open "Đang Làm Việc" row.
                        if (ds.Tables[0].Rows[i][6].ToString() == "0")
                        {
                            io = ds.Tables[0].Rows[i][6].ToString();
                            ngaygio = ds.Tables[0].Rows[i][3].ToString();
                            ngay = ds.Tables[0].Rows[i][4].ToString();
                            gio = ds.Tables[0].Rows[i][5].ToString();

                            if (ds.Tables[0].Rows.Count == 1)
                            {
                                ku++;
                                html += "<tr>";
                                html += "<td>" + ku.ToString() + "</td>";
                                html += "<td>" + ngay + "</td>";
                                html += "<td>" + gio + "</td>";
                                html += "<td></td>";
                                html += "<td></td>";
                                html += "<td></td>";
                                html += "<td></td>";
                                html += "<td>Đang Làm Việc</td>";
                                html += "</tr>";
                            }
                        }
                        else
                        {
                            // A leading out punch has no in to pair with, so it is emitted alone
                            // with 0 in the arrival column. io stays empty, so the next row always
                            // takes the direction-changed branch.
                            ngaygio = ds.Tables[0].Rows[i][3].ToString();
                            ngay = ds.Tables[0].Rows[i][4].ToString();
                            gio = ds.Tables[0].Rows[i][5].ToString();
                            ku++;
                            html += "<tr>";
                            html += "<td>" + ku.ToString() + "</td>";
                            html += "<td>" + ngay + "</td>";
                            html += "<td>0</td>";
                            html += "<td>" + gio + "</td>";
                            html += "<td></td>";
                            html += "<td></td>";
                            html += "<td></td>";
                            html += "<td class=\"td-red\">Không giờ đến</td>";
                            html += "</tr>";
                        }

                    }
                    else
                    {
                        // Previous kept punch against the current row; an unparsable value becomes
                        // MinValue and skews the gap.
                        if (DateTime.TryParse((ngaygio), out datetime1)) { }
                        if (DateTime.TryParse((ds.Tables[0].Rows[i][3].ToString()), out datetime2)) { }

                        // Same direction as the last kept punch: either a repeat to ignore or a
                        // missing opposite punch.
                        if (io == ds.Tables[0].Rows[i][6].ToString())
                        {


                            // Only a gap over 7 hours counts as a new punch. For example, in at
                            // 08:00 then in at 08:05 gives 0.08 h, so the row is skipped and 08:00
                            // stays pending. In at 08:00 then in at 16:00 gives 8 h and takes this
                            // branch.
                            if (datetime2.Subtract(datetime1).TotalHours > 7)
                            {
                                if (io == "0")
                                {
                                    // The earlier in never got an out, so it is emitted with 0 in
                                    // the leave column. Then the current in becomes the pending
                                    // pair.
                                    ku++;
                                    html += "<tr>";

                                    html += "<td>" + ku.ToString() + "</td>";
                                    html += "<td>" + ngay + "</td>";
                                    html += "<td>" + gio + "</td>";
                                    html += "<td>0</td>";
                                    html += "<td></td>";
                                    html += "<td></td>";
                                    html += "<td></td>";
                                    html += "<td class=\"td-red\">Không giờ về</td>";
                                    html += "</tr>";

                                    io = ds.Tables[0].Rows[i][6].ToString();
                                    ngaygio = ds.Tables[0].Rows[i][3].ToString();
                                    ngay = ds.Tables[0].Rows[i][4].ToString();
                                    gio = ds.Tables[0].Rows[i][5].ToString();

                                    // A pending in on the last row would otherwise never be shown,
                                    // so it is emitted as an open row.
                                    if (i == ds.Tables[0].Rows.Count - 1)
                                    {
                                        ku++;
                                        html += "<tr>";
                                        html += "<td>" + ku.ToString() + "</td>";
                                        html += "<td>" + ngay + "</td>";
                                        html += "<td>" + gio + "</td>";
                                        html += "<td></td>";
                                        html += "<td></td>";
                                        html += "<td></td>";
                                        html += "<td></td>";
                                        html += "<td>Đang Làm Việc</td>";
                                        html += "</tr>";
                                    }
                                }
                                else
                                {

                                    // Two outs more than 7 hours apart: the later one is emitted
                                    // alone as lacking an arrival and becomes the reference punch.
                                    io = ds.Tables[0].Rows[i][6].ToString();
                                    ngaygio = ds.Tables[0].Rows[i][3].ToString();
                                    ngay = ds.Tables[0].Rows[i][4].ToString();
                                    gio = ds.Tables[0].Rows[i][5].ToString();
                                    ku++;
                                    html += "<tr>";
                                    html += "<td>" + ku.ToString() + "</td>";
                                    html += "<td>" + ngay + "</td>";
                                    html += "<td>0</td>";
                                    html += "<td>" + gio + "</td>";
                                    html += "<td></td>";
                                    html += "<td></td>";
                                    html += "<td></td>";
                                    html += "<td class=\"td-red\">Không giờ đến</td>";
                                    html += "</tr>";
                                }
                            }
                        }
                        else if (io != ds.Tables[0].Rows[i][6].ToString())
                        {
                            // An in after an out starts a new pair; it is only emitted here when
                            // it is the last row.
                            if (ds.Tables[0].Rows[i][6].ToString() == "0")
                            {
                                io = ds.Tables[0].Rows[i][6].ToString();
                                ngaygio = ds.Tables[0].Rows[i][3].ToString();
                                ngay = ds.Tables[0].Rows[i][4].ToString();
                                gio = ds.Tables[0].Rows[i][5].ToString();
                                if (i == ds.Tables[0].Rows.Count - 1)
                                {
                                    ku++;
                                    html += "<tr>";
                                    html += "<td>" + ku.ToString() + "</td>";
                                    html += "<td>" + ngay + "</td>";
                                    html += "<td>" + gio + "</td>";
                                    html += "<td></td>";
                                    html += "<td></td>";
                                    html += "<td></td>";
                                    html += "<td></td>";
                                    html += "<td>Đang Làm Việc</td>";
                                    html += "</tr>";
                                }
                            }
                            else
                            {

                                // An out after an in closes the pair: start, end, and the column-7
                                // boundary used to split the hours.
                                if (DateTime.TryParse((ngaygio), out datetime1)) { }
                                if (DateTime.TryParse((ds.Tables[0].Rows[i][3].ToString()), out datetime2)) { }
                                if (DateTime.TryParse((ds.Tables[0].Rows[i][7].ToString()), out datetime00)) { }
                                html += "<tr>";

                                // A pair that crosses into another date shows both dates in one
                                // cell.
                                if (ngay != ds.Tables[0].Rows[i][4].ToString())
                                {
                                    ku++;
                                    html += "<td>" + ku.ToString() + "</td>";
                                    html += "<td>" + ngay + " " + ds.Tables[0].Rows[i][4].ToString() + "</td>";
                                }
                                else
                                {

                                    ku++;
                                    html += "<td>" + ku.ToString() + "</td>";
                                    html += "<td>" + ngay + "</td>";
                                }

                                html += "<td>" + gio + "</td>";
                                html += "<td>" + ds.Tables[0].Rows[i][5].ToString() + "</td>";
                                // Example: in 08:00, out 19:00, boundary 17:00 gives 9.00 in the
                                // first hours column and 2.00 in the second, 11.00 in all. A
                                // boundary at or before the start, or an unparsed one (MinValue),
                                // puts the whole span in the first column.
                                if (datetime00.Subtract(datetime1).TotalHours > 0)
                                {
                                    html += "<td>" + string.Format("{0:0.00}", datetime00.Subtract(datetime1).TotalHours) + "</td>";
                                    html += "<td>" + string.Format("{0:0.00}", datetime2.Subtract(datetime00).TotalHours) + "</td>";
                                    tongtgdem += datetime2.Subtract(datetime00).TotalHours;
                                    tongtgngay += datetime00.Subtract(datetime1).TotalHours;
                                }
                                else
                                {
                                    html += "<td>" + string.Format("{0:0.00}", datetime2.Subtract(datetime1).TotalHours) + "</td>";
                                    html += "<td></td>";
                                    tongtgngay += datetime2.Subtract(datetime1).TotalHours;
                                }
                                // Full span of the pair, whatever the split.
                                html += "<td>" + string.Format("{0:0.00}", datetime2.Subtract(datetime1).TotalHours) + "</td>";
                                html += "<td></td>";
                                html += "</tr>";
                                

                                tongtg += datetime2.Subtract(datetime1).TotalHours;
                                // The out becomes the reference punch, so a following in takes the
                                // direction-changed branch again.
                                io = ds.Tables[0].Rows[i][6].ToString();
                                ngaygio = ds.Tables[0].Rows[i][3].ToString();
                                ngay = ds.Tables[0].Rows[i][4].ToString();
                                gio = ds.Tables[0].Rows[i][5].ToString();

                            }
                        }

                    }


                }
                else
                {
                    // Raw list: one row per punch, unpaired and uncounted, in the order CCwU
                    // returned it.
                    html += "<tr>";
                    html += "<td class=\"g-ngay\">" + ds.Tables[0].Rows[i][4].ToString() + "</td>";
                    html += "<td class=\"g-gio\">" + ds.Tables[0].Rows[i][5].ToString() + "</td>";
                    
                    if (ds.Tables[0].Rows[i][6].ToString() == "0")
                    {
                        // Column 6 picks the label and class; the cell also carries io, the
                        // column-3 timestamp, the column-0 record id and tennv as attributes.
                        html += "<td class=\"g-io mau0\" io=\"0\" ngaygio=\"" + ds.Tables[0].Rows[i][3].ToString() + "\" getioid=\"" + ds.Tables[0].Rows[i][0].ToString() + "\" tennv=\"" + tennv + "\">Vào</td>";
                    }
                    else
                    {
                        html += "<td class=\"g-io mau1\" io=\"1\" ngaygio=\"" + ds.Tables[0].Rows[i][3].ToString() + "\" getioid=\"" + ds.Tables[0].Rows[i][0].ToString() + "\" tennv=\"" + tennv + "\">Ra</td>";
                    }
                    html += "<td><button type=\"button\" class=\"mani-btn btn btn-primary popdel\">Sửa/Xóa</button></td>";
                    
                    html += "</tr>";

                }
            }
            // The totals row follows the paired view's column order; the View=1 list gets none.
            if (view != "1")
            {
                html += "<tr class=\"td-do\">";

                html += "<td><span style=\"color: white;\">100</span>Tổng</td>";
                html += "<td></td>";
                html += "<td></td>";
                html += "<td></td>";
                html += "<td>" + string.Format("{0:0.00}", tongtgngay) + "</td>";
                html += "<td>" + string.Format("{0:0.00}", tongtgdem) + "</td>";
                html += "<td>" + string.Format("{0:0.00}", tongtg) + "</td>";
                html += "<td></td>";
                html += "</tr>";
                LiteralCCwU.Text = html;
            }
            else
            {
                LiteralDSCCwU.Text = html;
            }
        }
        /// <summary>
        /// Fills the employee header from K_LoadCTNV on HRConnectionString, reading the first row's
        /// columns by position. An empty result throws at Rows[0]. It also caches the name in tennv
        /// for the View=1 rows.
        /// </summary>
        private void LoadData()
        {
            DataSet ds = new DataSet();
            SIUD siud = new SIUD();

            ds = siud.ScripSIUD("HRConnectionString", "K_LoadCTNV", "swp", pname1, pvalue1);
            lblNVID.Text = ds.Tables[0].Rows[0][1].ToString();
            lblTenNV.Text = ds.Tables[0].Rows[0][2].ToString();
            tennv = ds.Tables[0].Rows[0][2].ToString();

            lblPhong.Text = ds.Tables[0].Rows[0][5].ToString();
            lblSex.Text = ds.Tables[0].Rows[0][3].ToString();
            lblDoB.Text = ds.Tables[0].Rows[0][4].ToString();

            lblChucDanh.Text = ds.Tables[0].Rows[0][6].ToString();
            lblGhiChu.Text = ds.Tables[0].Rows[0][9].ToString();
            lblSDT.Text = ds.Tables[0].Rows[0][8].ToString();
        }

        private void RemoveButton()
        {
            
            if (listboss.Any(x => x == uid))
            {
                
            }
            else
            {
                
            }
        }
        /// <summary>
        /// Page_Load runs before this handler on a postback, so userid is already set. Three ids
        /// may delete the record whose id is in txtdelGetIOID, through CCDelete. Redirecting to
        /// RawUrl keeps the query string, so the same employee and month reload.
        /// </summary>
        protected void btnXoa_Click(object sender, EventArgs e)
        {
            if (userid == "1" || userid == "8" || userid == "12")
            {
                pname.Clear();
                pvalue.Clear();
                pname.Add("@getioid");
                pvalue.Add(txtdelGetIOID.Text);
                SIUD siud = new SIUD();
                siud.UpdateSIUD(HamDungChung._connectionStringChamCong, "CCDelete", "u", pname, pvalue);
                popupdelete.ShowOnPageLoad = false;
                Response.Redirect(Request.RawUrl);
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "Lưu ý", "alert('Xin lỗi bạn không đủ tuổi để xóa! ');", true);
                popupdelete.ShowOnPageLoad = false;
                Response.Redirect(Request.RawUrl);
            }
        }
        /// <summary>
        /// Hides the popup and reloads the same URL without writing anything.
        /// </summary>
        protected void btnHuyXoa_Click(object sender, EventArgs e)
        {
            popupdelete.ShowOnPageLoad = false;
            Response.Redirect(Request.RawUrl);
        }
        /// <summary>
        /// Four ids may change a record's direction: the id comes from txtdelGetIOID and the new
        /// value from ddlIO, sent to CCUpdate.
        /// </summary>
        protected void btnSua_Click(object sender, EventArgs e)
        {
            if (userid == "1" || userid == "8" || userid == "12" || userid == "94")
            {
                pname.Clear();
                pvalue.Clear();
                pname.Add("@getioid");
                pvalue.Add(txtdelGetIOID.Text);
                pname.Add("@io");
                pvalue.Add(ddlIO.SelectedValue);
                SIUD siud = new SIUD();
                siud.UpdateSIUD(HamDungChung._connectionStringChamCong, "CCUpdate", "u", pname, pvalue);
                popupdelete.ShowOnPageLoad = false;
                Response.Redirect(Request.RawUrl);
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "Lưu ý", "alert('Xin lỗi chú không đủ tuổi để xóa!');", true);

                popupdelete.ShowOnPageLoad = false;
                Response.Redirect(Request.RawUrl);
            }
        }

        /// <summary>
        /// Five ids may add a punch through CCInsert, for the employee in the UID query value, with
        /// the type from ddlThemCC and a timestamp built from txtNgay and txtGio.
        /// </summary>
        protected void btnThem_Click(object sender, EventArgs e)
        {
            if (userid == "1" || userid == "8" || userid == "9" || userid == "12" || userid =="94")
            {
                pname.Clear();
                pvalue.Clear();
                pname.Add("@uen");
                pvalue.Add(uid);
                pname.Add("@iom");
                pvalue.Add(ddlThemCC.SelectedValue);
                pname.Add("@date");
                string[] values = txtNgay.Text.Split('/');
                // With fewer than three parts it alerts and returns without redirecting, so the
                // page re-renders with the popup state unchanged.
                if (values.Length < 3)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "Lưu ý", "alert('Ngày không hợp lệ!');", true);
                    return;
                }
                // The parts are reversed: A/B/C with time T becomes "C/B/A T". Parts after the
                // third are ignored.
                cvngaygio = values[2].ToString() + "/" + values[1].ToString() + "/" + values[0].ToString() + " " + txtGio.Text;
                pvalue.Add(cvngaygio);

                SIUD siud = new SIUD();
                siud.UpdateSIUD(HamDungChung._connectionStringChamCong, "CCInsert", "i", pname, pvalue);
                popupthemcc.ShowOnPageLoad = false;
                Response.Redirect(Request.RawUrl);
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "Lưu ý", "alert('Xin lỗi chú không đủ tuổi để thêm!');", true);

                popupthemcc.ShowOnPageLoad = false;
                Response.Redirect(Request.RawUrl);
            }
        }

        /// <summary>
        /// Hides the add popup and reloads the same URL.
        /// </summary>
        protected void btnHuyThem_Click(object sender, EventArgs e)
        {
            popupthemcc.ShowOnPageLoad = false;
            Response.Redirect(Request.RawUrl);
        }

        protected void btnChonThang_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Clears the shared lists and calls Web_ChamCongKhac with no parameters, binding column
        /// CCK as text and CCKID as value. The first table must have both columns.
        /// </summary>
        private void LoadDDLCCKhac()
        {
            pname.Clear();
            pvalue.Clear();
            DataSet ds = new DataSet();
            SIUD siud = new SIUD();

            ds = siud.ScripSIUD(HamDungChung._connectionStringChamCong, "Web_ChamCongKhac", "s", pname, pvalue);

            ddlDSCCKhac.DataSource = ds.Tables[0];
            ddlDSCCKhac.DataTextField = "CCK";
            ddlDSCCKhac.DataValueField = "CCKID";
            ddlDSCCKhac.DataBind();
        }


    }
}

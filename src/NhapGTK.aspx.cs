/*
 * Builds an HTML table into LiteralTable from one of two stored procedures and saves, updates and
 * deletes rows of dbo.WebNgayGioToKhai. Without View=1 in the query string, Page_Load runs
 * WebNhapNGTK on every request and emits rows with input cells and a Get DT button. With View=1,
 * LoadData runs WebLogNGTK for a date range, first on the initial request and later whenever
 * btnXem_Click supplies new bounds. The session group controls what is visible: group 1 sees every
 * row and the save button, while any other group sees only rows whose agent column equals its
 * group name. The update and delete handlers act only for group 1 and reload the page afterwards.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Data.SqlClient;
using System.Data;
using IXROLIX.cs;

namespace IXROLIX
{
    public partial class NhapGTK : System.Web.UI.Page
    {
        string strConnString = ConfigurationManager.ConnectionStrings[HamDungChung._connectionStringCARGO].ConnectionString;
        /// <summary>
        /// Scratch fields for the current row's values. Both table loops overwrite them for each
        /// row before appending that row's markup to html.
        /// </summary>
        string uid = "", dnn = "", tongkien = "", ngaynhap = "", gionhap = "", bksxenhap = "", daily = "", thoigiancho = "", ngaytk = "", giotk = "";
        /// <summary>
        /// Collects the table markup across the loop; LiteralTable receives it at the end.
        /// </summary>
        string html = "";
        string nttc = "";
        /// <summary>
        /// Serves only as the out target of the TryParse test on the minutes part.
        /// </summary>
        int nx;
        string tkid = "";
        string wugn = "", wug = "";
        /// <summary>
        /// Date range bounds used by LoadData. An empty value selects the default range, and after
        /// LoadData both hold yyyy/MM/dd text.
        /// </summary>
        public string tungay = "";
        public string denngay = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // The session must hold WebUID, WUGroupName and WUGroup; if any is missing, ToString
            // on null throws before anything is rendered.
            uid = Session["WebUID"].ToString();
            wugn = Session["WUGroupName"].ToString();
            wug = Session["WUGroup"].ToString();
            // Only group 1 keeps the save button, and the same comparison later filters the table
            // rows.
            if (wug != "1")
            {
                btnLuu.Visible = false;
            }
            txt1.Text = uid;
            txt3.Text = wug;
            // Any View value other than 1, including none, shows the pending list. The list is
            // rebuilt on postbacks too, so the table is still present after a button click.
            if (Request.QueryString["View"] != "1")
            {              
                SqlConnection myConnection = new SqlConnection(strConnString);
                SqlCommand myCommand = new SqlCommand();
                SqlDataAdapter q = new SqlDataAdapter();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.StoredProcedure;
                myCommand.CommandText = "WebNhapNGTK";
                q.SelectCommand = myCommand;
                DataSet ds = new DataSet();
                myConnection.Open();
                q.Fill(ds);               

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    dnn = ds.Tables[0].Rows[i][0].ToString();
                    tongkien = ds.Tables[0].Rows[i][1].ToString();
                    ngaynhap = ds.Tables[0].Rows[i][2].ToString();
                    gionhap = ds.Tables[0].Rows[i][3].ToString();
                    bksxenhap = ds.Tables[0].Rows[i][4].ToString();
                    daily = ds.Tables[0].Rows[i][5].ToString();
                    thoigiancho = ds.Tables[0].Rows[i][6].ToString();
                    // The waiting time is expected as two colon-separated parts. A value without a
                    // colon leaves words with a single element, and words[1] then throws.
                    string[] words = thoigiancho.Split(':');
                    // A numeric second part below 10 gets a leading zero, so 3:5 becomes 3:05.
                    // Values such as 3:15, or a second part that is not a number, are kept
                    // unchanged.
                    if (Int32.TryParse(words[1], out nx))
                    {
                        if (Int32.Parse(words[1]) < 10)
                        {
                            nttc = words[0] + ":0" + words[1];
                        }
                        else
                        {
                            nttc = thoigiancho;
                        }
                    }
                    else
                    {
                        nttc = thoigiancho;
                    }
                    // The empty else belongs to the inner if, and the last else belongs to the
                    // outer one. For groups other than 1, a row is emitted only when its agent
                    // equals the group name; group 1 gets every row.
                    if (wug != "1")
                        if (daily == wugn)
                        {
                            // Class suffixes and the shown number use the dataset index i, not a
                            // count of displayed rows. If row 0 is filtered out, the first visible
                            // row is rowx1 and is numbered 2.
                            html = html + "<tr class=\"rowx" + i.ToString() + "\">";
                            html = html + "<td class=\"stt stt" + i.ToString() + "\">" + (i + 1).ToString() + "</td>";
                            html = html + "<td class=\"dnn dnn" + i.ToString() + "\">" + HttpUtility.HtmlEncode(dnn) + "</td>";
                            html = html + "<td class=\"tongkien tongkien" + i.ToString() + "\">" + tongkien + "</td>";
                            html = html + "<td class=\"bksxenhap bksxenhap" + i.ToString() + "\">" + bksxenhap + "</td>";
                            html = html + "<td class=\"ngaynhap ngaynhap" + i.ToString() + "\">" + ngaynhap + "</td>";
                            html = html + "<td class=\"gionhap gionhap" + i.ToString() + "\">" + gionhap + "</td>";
                            html = html + "<td class=\"daily daily" + i.ToString() + "\">" + daily + "</td>";
                            // In this list the two date and time cells are empty inputs, while in
                            // LoadData the same classes hold read-only values.
                            html = html + "<td class=\"c-remove\"><input class=\"inp ntk ntk" + i.ToString() + "\" type=\"text\" /></td>";
                            html = html + "<td class=\"c-remove\"><input class=\"inp gtk gtk" + i.ToString() + "\" type=\"text\" /></td>";
                            html = html + "<td class=\"tgc" + i.ToString() + "\">" +nttc+ "</td>";
                            // The row-index attribute carries i, which matches the suffix on every
                            // cell class in this row.
                            html = html + "<td class=\"btn-gdt c-remove\"><button type=\"button\" row-index=\"" + i.ToString() + "\" class=\"mani-btn btn btn-primary getdt\">Get DT</button></td>";
                            html += "</tr>";
                        }
                        else { }
                    else
                    {
                        html = html + "<tr class=\"rowx" + i.ToString() + "\">";
                        html = html + "<td class=\"stt stt" + i.ToString() + "\">" + (i + 1).ToString() + "</td>";
                        html = html + "<td class=\"dnn dnn" + i.ToString() + "\">" + HttpUtility.HtmlEncode(dnn) + "</td>";
                        html = html + "<td class=\"tongkien tongkien" + i.ToString() + "\">" + tongkien + "</td>";
                        html = html + "<td class=\"bksxenhap bksxenhap" + i.ToString() + "\">" + bksxenhap + "</td>";
                        html = html + "<td class=\"ngaynhap ngaynhap" + i.ToString() + "\">" + ngaynhap + "</td>";
                        html = html + "<td class=\"gionhap gionhap" + i.ToString() + "\">" + gionhap + "</td>";
                        html = html + "<td class=\"daily daily" + i.ToString() + "\">" + daily + "</td>";
                        html = html + "<td class=\"c-remove\"><input class=\"inp ntk ntk" + i.ToString() + "\" type=\"text\" /></td>";
                        html = html + "<td class=\"c-remove\"><input class=\"inp gtk gtk" + i.ToString() + "\" type=\"text\" /></td>";
                        html = html + "<td class=\"tgc" + i.ToString() + "\">" +nttc+ "</td>";
                        html = html + "<td class=\"btn-gdt c-remove\"><button type=\"button\" row-index=\"" + i.ToString() + "\" class=\"mani-btn btn btn-primary getdt\">Get DT</button></td>";
                        html += "</tr>";
                    }
                }
                myConnection.Close();
                LiteralTable.Text = html;
            }
            else // tự view ko lưu
            {
                // The log loads by itself only on the first request; later postbacks depend on
                // btnXem_Click to call LoadData.
                if (!IsPostBack)
                {
                    LoadData();
                }
            }
        }

        /// <summary>
        /// Normalizes both bounds to yyyy/MM/dd and turns them into yyyyMMdd integers for
        /// comparison. Only when the range is valid does it query WebLogNGTK and build the
        /// read-only table.
        /// </summary>
        private void LoadData()
        {
            int ngaybd = 0, ngaykt = 0;
            // An empty start defaults to yesterday. In a custom format the slash stands for the
            // current culture's date separator, so the Replace and int.Parse depend on that
            // separator being a slash.
            if (tungay == "")
            {
                DateTime datet = DateTime.Now;
                datet = datet.AddDays(-1);
                tungay = datet.ToString("yyyy/MM/dd");
                ngaybd = int.Parse(tungay.Replace("/", ""));
            }
            else
            {
                string[] arrtu = tungay.Split('/');
                // A first part shorter than four characters is read as DD/MM/YYYY and reordered to
                // YYYY/MM/DD. Any other value is taken as already year-first, with only the
                // slashes removed for the integer.
                if (arrtu[0].Length < 4)
                {
                    tungay = arrtu[2] + "/" + arrtu[1] + "/" + arrtu[0];
                    ngaybd = int.Parse(arrtu[2] + arrtu[1] + arrtu[0]);
                }
                else
                {
                    ngaybd = int.Parse(tungay.Replace("/", ""));
                }
            }
            if (denngay == "")
            {
                // An empty end defaults to today, so the default range runs from yesterday to
                // today and passes the check below.
                DateTime datet2 = DateTime.Now;
                denngay = datet2.ToString("yyyy/MM/dd");
                ngaykt = int.Parse(denngay.Replace("/", ""));
            }
            else
            {
                string[] arrden = denngay.Split('/');
                if (arrden[0].Length < 4)
                {
                    denngay = arrden[2] + "/" + arrden[1] + "/" + arrden[0];
                    ngaykt = int.Parse(arrden[2] + arrden[1] + arrden[0]);
                }
                else
                {
                    ngaykt = int.Parse(denngay.Replace("/", ""));
                }
            }

            // Comparing yyyyMMdd integers keeps date order. Only an end strictly after the start
            // gives a positive difference, so a range with equal bounds takes the alert branch.
            int slngay = ngaykt - ngaybd;
            if (slngay > 0)
            {
                SqlConnection myConnection = new SqlConnection(strConnString);
                SqlCommand myCommand = new SqlCommand();
                SqlDataAdapter q = new SqlDataAdapter();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.StoredProcedure;
                myCommand.CommandText = "WebLogNGTK";
                myCommand.Parameters.AddWithValue("@tungay", tungay);
                myCommand.Parameters.AddWithValue("@denngay", denngay);
                q.SelectCommand = myCommand;
                DataSet ds = new DataSet();
                myConnection.Open();
                q.Fill(ds);

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    dnn = ds.Tables[0].Rows[i][0].ToString();
                    tongkien = ds.Tables[0].Rows[i][1].ToString();
                    ngaynhap = ds.Tables[0].Rows[i][2].ToString();
                    gionhap = ds.Tables[0].Rows[i][3].ToString();
                    bksxenhap = ds.Tables[0].Rows[i][4].ToString();
                    daily = ds.Tables[0].Rows[i][5].ToString();
                    thoigiancho = ds.Tables[0].Rows[i][6].ToString();
                    // Column 11 is emitted below as the tkid attribute of the row's name cell,
                    // attribute-encoded.
                    tkid = ds.Tables[0].Rows[i][11].ToString();
                    string[] words = thoigiancho.Split(':');
                    // Here only a * as the minutes part is left untouched. Any other value that is
                    // not a number makes Int32.Parse throw, unlike the TryParse test in Page_Load.
                    if (words[1] != "*")
                    {
                        if (Int32.Parse(words[1]) < 10)
                        {
                            nttc = words[0] + ":0" + words[1];
                        }
                        else
                        {
                            nttc = thoigiancho;
                        }
                    }
                    else
                    {
                        nttc = thoigiancho;
                    }

                    ngaytk = ds.Tables[0].Rows[i][7].ToString();
                    giotk = ds.Tables[0].Rows[i][8].ToString();
                    if (wug != "1")
                        if (daily == wugn)
                        {
                            html = html + "<tr class=\"rowx" + i.ToString() + "\">";
                            html = html + "<td class=\"stt stt" + i.ToString() + "\">" + (i + 1).ToString() + "</td>";
                            html = html + "<td tkid=\"" + HttpUtility.HtmlAttributeEncode(tkid) + "\" class=\"dnn dnn" + i.ToString() + "\">" + HttpUtility.HtmlEncode(dnn) + "</td>";
                            html = html + "<td class=\"tongkien tongkien" + i.ToString() + "\">" + tongkien + "</td>";
                            html = html + "<td class=\"bksxenhap bksxenhap" + i.ToString() + "\">" + bksxenhap + "</td>";
                            html = html + "<td class=\"ngaynhap ngaynhap" + i.ToString() + "\">" + ngaynhap + "</td>";
                            html = html + "<td class=\"gionhap gionhap" + i.ToString() + "\">" + gionhap + "</td>";
                            html = html + "<td class=\"daily daily" + i.ToString() + "\">" + daily + "</td>";
                            html = html + "<td class=\"ntk ntk" + i.ToString() + "\">" + ngaytk + "</td>";
                            html = html + "<td class=\"gtk gtk" + i.ToString() + "\">" + giotk + "</td>";
                            html = html + "<td class=\"tgc tgc" + i.ToString() + "\">" + nttc + "</td>";
                            html += "</tr>";
                        }
                        else { }
                    else
                    {
                        html = html + "<tr class=\"rowx" + i.ToString() + "\">";
                        html = html + "<td class=\"stt stt" + i.ToString() + "\">" + (i + 1).ToString() + "</td>";
                        html = html + "<td tkid=\"" + HttpUtility.HtmlAttributeEncode(tkid) + "\" class=\"dnn dnn" + i.ToString() + "\">" + HttpUtility.HtmlEncode(dnn) + "</td>";
                        html = html + "<td class=\"tongkien tongkien" + i.ToString() + "\">" + tongkien + "</td>";
                        html = html + "<td class=\"bksxenhap bksxenhap" + i.ToString() + "\">" + bksxenhap + "</td>";
                        html = html + "<td class=\"ngaynhap ngaynhap" + i.ToString() + "\">" + ngaynhap + "</td>";
                        html = html + "<td class=\"gionhap gionhap" + i.ToString() + "\">" + gionhap + "</td>";
                        html = html + "<td class=\"daily daily" + i.ToString() + "\">" + daily + "</td>";
                        html = html + "<td class=\"ntk ntk" + i.ToString() + "\">" + ngaytk + "</td>";
                        html = html + "<td class=\"gtk gtk" + i.ToString() + "\">" + giotk + "</td>";
                        html = html + "<td class=\"tgc tgc" + i.ToString() + "\">" + nttc + "</td>";
                        html += "</tr>";
                    }
                }
                myConnection.Close();
                LiteralTable.Text = html;
                // Both date boxes are cleared in either branch, so a later search with the boxes
                // left empty falls back to the default range.
                txtTuNgay.Text = "";
                txtDenNgay.Text = "";
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "redirectMe", "alert('Lỗi: Ngày bắt đầu nhỏ hơn ngày kết thúc');", true);
                txtTuNgay.Text = "";
                txtDenNgay.Text = "";
            }
        }

        /// <summary>
        /// Inserts the VALUES list that HamDungChung.ValuesParameters builds from the command and
        /// txt2. txt2 is cleared only after ExecuteNonQuery returns without an exception.
        /// </summary>
        protected void btnLuu_Click(object sender, EventArgs e)
        {
            using (SqlConnection con = new SqlConnection(strConnString))
            {
                using (SqlCommand myCommand = new SqlCommand())
                {
                    myCommand.Connection = con;
                    myCommand.CommandType = CommandType.Text;
                    myCommand.CommandText = "INSERT INTO dbo.WebNgayGioToKhai (DNN, NgayTK, GioTK, NguoiXacNhan, NgayGioXacNhan) VALUES " + HamDungChung.ValuesParameters(myCommand, txt2.Text);
                    try
                    {
                        con.Open();
                        int rows = myCommand.ExecuteNonQuery();
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "redirectMe", "alert('Đã Lưu Thành Công');", true);
                        txt2.Text = "";
                    }
                    catch (SqlException ex)
                    {


                    }
                    finally
                    {
                        con.Close();
                    }
                }
            }
        }
        protected void btnXem_Click(object sender, EventArgs e)
        {
            // The trimmed box values replace the bounds; empty boxes make LoadData use its default
            // range.
            tungay = txtTuNgay.Text.Trim();
            denngay = txtDenNgay.Text.Trim();            
            LoadData();
        }
        protected void btnCapNhat_Click(object sender, EventArgs e)
        {
            // Only group 1 may update; for any other group the click does nothing.
            if (Session["WUGroup"].ToString() == "1")
            {
                using (SqlConnection con = new SqlConnection(strConnString))
                {
                    using (SqlCommand myCommand = new SqlCommand())
                    {
                        // txtNgayTK is expected as three slash-separated parts, which are reversed
                        // so DD/MM/YYYY is stored as YYYY/MM/DD. Fewer than three parts make the
                        // indexing throw.
                        string[] arr = txtNgayTK.Text.Split('/');
                        string ngaytk = arr[2] + "/" + arr[1] + "/" + arr[0];
                        string tkid = txtCDID.Text;
                        myCommand.Connection = con;
                        myCommand.CommandType = CommandType.Text;
                        myCommand.CommandText = "UPDATE  dbo.WebNgayGioToKhai SET NgayTK = @ngaytk, GioTK = @giotk, NguoiCapNhat = @nguoicapnhat, NgayGioCapNhat = @ngaygiocapnhat WHERE TKID = @tkid";
                        myCommand.Parameters.AddWithValue("@ngaytk", ngaytk);
                        myCommand.Parameters.AddWithValue("@giotk", txtGioTK.Text);
                        // uid was read from the session in Page_Load, which runs before this
                        // handler.
                        myCommand.Parameters.AddWithValue("@nguoicapnhat", uid);
                        // The timestamp is sent as text, and its slashes again follow the current
                        // culture's date separator.
                        myCommand.Parameters.AddWithValue("@ngaygiocapnhat", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                        myCommand.Parameters.AddWithValue("@tkid", tkid);
                        try
                        {
                            con.Open();
                            int rows = myCommand.ExecuteNonQuery();
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "redirectMe", "alert('Đã Lưu Thành Công');", true);
                        }
                        catch (SqlException ex)
                        {
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "redirectMe", "alert('Lỗi: Không cập nhật được dữ liệu');", true);
                            // On a SQL error the alert is registered and the method returns before
                            // the redirect, so the page renders with the message. The finally
                            // block still closes the connection.
                            return;


                        }
                        finally
                        {
                            con.Close();
                        }
                        // Redirecting to the same raw URL, query string included, reloads the page
                        // with a new GET so the table shows the change.
                        Response.Redirect(Request.RawUrl);
                    }
                }
            }
        }
        protected void btnDel_Click(object sender, EventArgs e)
        {
            // Uses the same group 1 check as btnCapNhat_Click.
            if (Session["WUGroup"].ToString() == "1")
            {
                using (SqlConnection con = new SqlConnection(strConnString))
                {
                    using (SqlCommand myCommand = new SqlCommand())
                    {
                        string tkid = txtCDID.Text;
                        myCommand.Connection = con;
                        myCommand.CommandType = CommandType.Text;
                        myCommand.CommandText = "DELETE FROM dbo.WebNgayGioToKhai WHERE TKID = @tkid";
                        myCommand.Parameters.AddWithValue("@tkid", tkid);
                        try
                        {
                            con.Open();
                            int rows = myCommand.ExecuteNonQuery();
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "redirectMe", "alert('Đã Xóa Thành Công');", true);
                        }
                        catch (SqlException ex)
                        {


                        }
                        finally
                        {
                            con.Close();
                        }
                        // This catch does not return, so the redirect runs after a failed delete
                        // as well as a successful one.
                        Response.Redirect(Request.RawUrl);
                    }
                }
            }
        }
    }
}

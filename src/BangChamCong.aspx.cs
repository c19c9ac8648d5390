/*
 * Renders a timesheet for one year and month, open only to sessions whose WUGroup is "1". The year
 * and month come from the query string and default to the current date. They pass through pr into
 * a ScripSIUD call named CC_BangChamCong, which returns a DataSet. The first table becomes HTML
 * rows in one literal. A non-empty second table fills a count message and a modal list of staff
 * rows, each with a button that opens NhanVien.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using IXROLIX.cs;
using System.Data;

namespace IXROLIX
{
    public partial class BangChamCong : System.Web.UI.Page
    {
        String html = "";
        string nam = "";
        string thang = "";
        /// <summary>
        /// Captured when the page object is created for the request, so the defaults use the
        /// server's local date.
        /// </summary>
        DateTime dt = DateTime.Now;
        DataSet ds = new DataSet();
        Pr pr = new Pr();
        SIUD siud = new SIUD();
        string WUGroup = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing WUGroup casts to null and fails the check below; a stored value that is
            // not a string would throw InvalidCastException.
            WUGroup = (string)Session["WUGroup"];

            if (WUGroup != "1")
            {
                Response.Redirect("/default.aspx");
            }
            else
            {
                LoadDSCong();
            }
        }

        private void LoadDSCong()
        {
            // The month default has no padding, so March gives "3", not "03".
            nam = dt.Year.ToString();
            thang = dt.Month.ToString();
            
            // Query values replace the defaults as given, with no numeric check; an empty Nam
            // still overrides the current year.
            if (Request.QueryString["Nam"] != null)
            {
                nam = Request.QueryString["Nam"];
            }
            if (Request.QueryString["Thang"] != null)
            {
                thang = Request.QueryString["Thang"];
            }

            // The year and month are handed to pr, whose pname and pvalue then supply the
            // parameters of the ScripSIUD call.
            pr.BangChamCongParameter(nam, thang);
            // The code needs at least two tables: the first is read by column position 0 to 8, the
            // second by column name.
            ds = siud.ScripSIUD(HamDungChung._connectionStringChamCong, "CC_BangChamCong", "swp", pr.pname, pr.pvalue);
            html = "";
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                html += "<tr>";
                html += "<td class=\"nvid\">" + ds.Tables[0].Rows[i][0].ToString() + "</td>";
                // The employee name is HTML-encoded before it goes into the markup.
                html += "<td class=\"tennv\">" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][1].ToString()) + "</td>";
                html += "<td class=\"ngay\">" + ds.Tables[0].Rows[i][2].ToString() + "</td>";
                html += "<td class=\"vao\">" + ds.Tables[0].Rows[i][3].ToString() + "</td>";
                html += "<td class=\"ra\">" + ds.Tables[0].Rows[i][4].ToString() + "</td>";
                html += "<td class=\"cangay\">" + ds.Tables[0].Rows[i][5].ToString() + "</td>";
                html += "<td class=\"cadem\">" + ds.Tables[0].Rows[i][6].ToString() + "</td>";
                html += "<td class=\"bophan\">" + ds.Tables[0].Rows[i][7].ToString() + "</td>";
                html += "<td class=\"noilamviec\">" + ds.Tables[0].Rows[i][8].ToString() + "</td>";
                html += "</tr>";
            }
            // Assigned once after the loop; with no rows, the literal becomes an empty string.
            ltrDscong.Text = html;

            // When the second table has no rows, neither the message literal nor the modal list
            // literal is set by this code.
            if (ds.Tables[1].Rows.Count > 0)
            {
                // The button uses the data-toggle and data-target attributes to open the element
                // with id myModal, which is where the list built below is shown.
                ltrNVSaiCong.Text = "Hiện có <span style=\"color:red;\">" + ds.Tables[1].Rows.Count + "</span> nhân viên chấm sai công!<button type=\"button\" class=\"btn btn-danger btn-xs\" data-toggle=\"modal\" data-target=\"#myModal\">Xem</button>";
                string dsnvsaicong = "";
                for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                {
                    dsnvsaicong += "<tr>";
                    // Row numbers shown to the user start at 1.
                    dsnvsaicong += "<td>" + (i + 1) + "</td>";
                    dsnvsaicong += "<td class=\"tennv\" >" + HttpUtility.HtmlEncode(ds.Tables[1].Rows[i]["tennv"].ToString()) + "</td>";
                    dsnvsaicong += "<td>" + ds.Tables[1].Rows[i]["ngaychamsai"] + "</td>";
                    dsnvsaicong += "<td>" + ds.Tables[1].Rows[i]["cangay"] + "</td>";
                    dsnvsaicong += "<td>" + ds.Tables[1].Rows[i]["cadem"] + "</td>";
                    dsnvsaicong += "<td>" + ds.Tables[1].Rows[i]["lydo"] + "</td>";
                    dsnvsaicong += "<td class=\"td-suaxoa\">";
                    // int.Parse drops leading zeros in the UID parameter, so an nvid of 0042 gives
                    // NVID=0042 but UID=42; an nvid that is not an integer throws FormatException.
                    dsnvsaicong += "<button type=\"button\"onclick=\"window.open('NhanVien.aspx?NVID=" + ds.Tables[1].Rows[i]["nvid"] + "&UID=" + int.Parse(ds.Tables[1].Rows[i]["nvid"].ToString()) + "&Nam=" + ds.Tables[1].Rows[i]["nam"] + "&Thang=" + ds.Tables[1].Rows[i]["thang"] + "&View=1')\" class=\"btn btn-warning btn-edit\">";
                    dsnvsaicong += "<i class=\"fa fa-pencil-square-o fa-lg\"></i>";
                    dsnvsaicong += "Sửa";
                    dsnvsaicong += "</button>";
                    dsnvsaicong += "</td>";
                    dsnvsaicong += "</tr>";
                }
                ltrDSNVSAICONG.Text = dsnvsaicong;
            }
        }
    } 
}

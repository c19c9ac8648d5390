/*
 * Builds an admin-only yearly summary report. Page_Load lets only session user ids in a fixed list
 * through and redirects everyone else. It takes the year from the "Nam" query string or the
 * current year, then runs one stored procedure that returns several result tables into ds. Each
 * Load method then turns one of those tables, by fixed index, into HTML table rows and puts them
 * into its own Literal. Every Load method shares the html buffer and clears it first, so each must
 * run only after ds has been filled.
 */
using IXROLIX.cs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;


namespace IXROLIX.BaoCao
{
    public partial class TongHop : System.Web.UI.Page
    {
        /// <summary>
        /// Shared string buffer. Each Load method resets it to empty before appending, so output
        /// never carries over from one table to the next.
        /// </summary>
        String html = "";
        String nam = "";
        /// <summary>
        /// Captured when the page instance is created; only its Year is used, as the default report
        /// year.
        /// </summary>
        DateTime dt = DateTime.Now;
        DataSet ds = new DataSet();
        Pr pr = new Pr();
        /// <summary>
        /// Session user ids allowed to view the report. They are compared as strings, so a session
        /// value of "1" matches but "01" does not.
        /// </summary>
        List<string> listIdAdmin = new List<string> {
            "1","8","9"
        };
        IXROLIX.cs.SIUD siud = new SIUD();

        protected void Page_Load(object sender, EventArgs e)
        {

            // A missing session entry gives null, which matches no list entry, so the request is
            // redirected.
            string uid = (string)Session["WebUID"];
            bool isadmin = listIdAdmin.Any(x => x == uid);
            if (!isadmin)
            {
                // The plain Redirect(url) overload ends the response, so no report data is loaded
                // for non-admins.
                Response.Redirect("../Default.aspx");
            }
            else
            {
                if (Request.QueryString["Nam"] == null)
                {
                    nam = dt.Year.ToString();
                }
                else
                {
                    // The raw query string value goes straight to the parameter builder without
                    // any validation.
                    nam = Request.QueryString["Nam"];
                }
                // Fills pr.pname and pr.pvalue, which the next call reads as parallel name and
                // value arrays.
                pr.BaoCaoTongHopParameter(nam);
                // The table order is fixed by the procedure. The indexes read below are 0 for SoW,
                // 1 for EAIA, 2 for ECSAF, 3 for ICSAF, 4 for EWH, 6 for ES, 7 for EDYEAR and 8
                // for EDMONTH. If fewer tables come back, Tables[n] throws.
                ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_BaoCao_TongHop", "swp", pr.pname, pr.pvalue);
                // The call order does not matter, because each method reads its own table and
                // clears html first.
                LoadSoW();
                LoadECSAF();
                LoadICSAF();
                LoadEWH();
                LoadES(); 
                LoadEAIA();
                LoadEDYEAR();
                LoadEDMONTH();
            }
        }

        void LoadSoW()
        {
            this.html = "";

            // One tr per result row. A table with 12 rows gives 12 rows in the Literal, and an
            // empty table leaves the Literal empty.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                html += "<tr>";
                html = html + "<td class=\"thang\">" + ds.Tables[0].Rows[i][0].ToString() + "</td>";
                html = html + "<td class=\"xuat\">" + ds.Tables[0].Rows[i][1].ToString() + "</td>";
                html = html + "<td class=\"nhap\">" + ds.Tables[0].Rows[i][2].ToString() + "</td>";
                html += "</tr>";
            }
            this.ltrSOW.Text = html;
        }

        void LoadECSAF()
        {
            this.html = "";

            for (int i = 0; i < ds.Tables[2].Rows.Count; i++)
            {
                html += "<tr>";
                html = html + "<td class=\"thang\">" + ds.Tables[2].Rows[i][0].ToString() + "</td>";
                html = html + "<td class=\"agi\">" + ds.Tables[2].Rows[i][1].ToString() + "</td>";
                html = html + "<td class=\"dam\">" + ds.Tables[2].Rows[i][2].ToString() + "</td>";
                html = html + "<td class=\"dravario\">" + ds.Tables[2].Rows[i][3].ToString() + "</td>";
                html = html + "<td class=\"ei\">" + ds.Tables[2].Rows[i][4].ToString() + "</td>";
                html = html + "<td class=\"sck\">" + ds.Tables[2].Rows[i][5].ToString() + "</td>";
                html = html + "<td class=\"pt\">" + ds.Tables[2].Rows[i][6].ToString() + "</td>";
                html += "</tr>";
            }
            this.ltrECSAF.Text = html;
        }
        
        void LoadICSAF()
        {
            this.html = "";

            for (int i = 0; i < ds.Tables[3].Rows.Count; i++)
            {
                html += "<tr>";
                html = html + "<td class=\"thang\">" + ds.Tables[3].Rows[i][0].ToString() + "</td>";
                html = html + "<td class=\"agi\">" + ds.Tables[3].Rows[i][1].ToString() + "</td>";
                html = html + "<td class=\"dam\">" + ds.Tables[3].Rows[i][2].ToString() + "</td>";
                html = html + "<td class=\"dravario\">" + ds.Tables[3].Rows[i][3].ToString() + "</td>";
                html = html + "<td class=\"ei\">" + ds.Tables[3].Rows[i][4].ToString() + "</td>";
                html += "</tr>";
            }
            this.ltrICSAF.Text = html;
        }
        
        void LoadEWH()
        {
            this.html = "";

            for (int i = 0; i < ds.Tables[4].Rows.Count; i++)
            {
                // The row class comes from column 0, but the visible month cell comes from column
                // 5. For example, a column 0 value of 3 gives class "thang-3".
                html = html + "<tr class=\"thang-" + ds.Tables[4].Rows[i][0].ToString() + "\">";
                html = html + "<td class=\"thang\">" + ds.Tables[4].Rows[i][5].ToString() + "</td>";
                // The extra ten attribute repeats the class name on each value cell.
                html = html + "<td class=\"asc\" ten=\"asc\">" + ds.Tables[4].Rows[i][1].ToString() + "</td>";
                html = html + "<td class=\"alsc\" ten=\"alsc\">" + ds.Tables[4].Rows[i][2].ToString() + "</td>";
                html = html + "<td class=\"mfs\" ten=\"mfs\">" + ds.Tables[4].Rows[i][3].ToString() + "</td>";
                html = html + "<td class=\"ncts\" ten=\"ncts\">" + ds.Tables[4].Rows[i][4].ToString() + "</td>";
                html += "</tr>";
            }
            this.ltrEWH.Text = html;
        }
        
        void LoadES()
        {
            this.html = "";

            for (int i = 0; i < ds.Tables[6].Rows.Count; i++)
            {
                // Column 0 is used both for the row class and for the displayed month cell.
                html = html + "<tr class=\"thang-" + ds.Tables[6].Rows[i][0].ToString() + "\">";
                html = html + "<td class=\"thang\" >" + ds.Tables[6].Rows[i][0].ToString() + "</td>";
                html = html + "<td class=\"amount\" >" + ds.Tables[6].Rows[i][1].ToString() + "</td>";
                html += "</tr>";
            }
            this.ltrES.Text = html;
        }
        
        void LoadEAIA()
        {
            this.html = "";

            for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
            {
                html += "<tr>";
                html = html + "<td class=\"cb\" >" + ds.Tables[1].Rows[i][0].ToString() + "</td>";
                html = html + "<td class=\"xuat\" >" + ds.Tables[1].Rows[i][1].ToString() + "</td>";
                html = html + "<td class=\"nhap\" >" + ds.Tables[1].Rows[i][2].ToString() + "</td>";
                html += "</tr>";
            }
            this.ltrEAIA.Text = html;
        }
        void LoadEDYEAR()
        {
            this.html = "";

            for (int i = 0; i < ds.Tables[7].Rows.Count; i++)
            {
                html += "<tr>";
                html = html + "<td class=\"des\" >" + ds.Tables[7].Rows[i][0].ToString() + "</td>";
                html = html + "<td class=\"trongluong\" >" + ds.Tables[7].Rows[i][1].ToString() + "</td>";
                html += "</tr>";
            }
            this.ltrEDYEAR.Text = html;
        }

         void LoadEDMONTH()
        {
            this.html = "";

            // Unlike EDYEAR, this table has a third column, which is written into the month cell.
            for (int i = 0; i < ds.Tables[8].Rows.Count; i++)
            {
                html += "<tr>";
                html = html + "<td class=\"des\" >" + ds.Tables[8].Rows[i][0].ToString() + "</td>";
                html = html + "<td class=\"trongluong\" >" + ds.Tables[8].Rows[i][1].ToString() + "</td>";
                html = html + "<td class=\"thang\" >" + ds.Tables[8].Rows[i][2].ToString() + "</td>";
                html += "</tr>";
            }
            this.ltrEDMONTH.Text = html;
        }
    }
}

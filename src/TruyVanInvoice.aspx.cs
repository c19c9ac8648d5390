/*
 * Looks up a pasted list of entries in the cargo database and renders the matching rows as HTML
 * table rows in a literal, with a volume for each row and a closing totals row. The button handler
 * joins the memo lines into one parameter, runs the WebTruyVanDNN procedure through the shared
 * helper, and walks the first result table. The user group that Page_Load reads from session
 * decides whether two extra date and time cells are rendered.
 */
using IXROLIX.cs;
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using System.Net.Mail;

namespace IXROLIX
{
    public partial class TruyVanInvoice : System.Web.UI.Page
    {
        DateTime dt = new DateTime(2015, 07, 30);
        DateTime now = DateTime.Today;

        private List<string> pname = new List<string>();
        private List<string> pvalue = new List<string>();
        private string wug = "";

        string[] kichthuoc_split;
        string kichthuoc = "";
        Double vol = 0;

        DataSet dsx = new DataSet();
        SIUD ds = new SIUD(); 

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing session entry gives null, so neither group test below matches and rows get
            // no extra cells.
            wug = ((string)Session["WUGroup"]);
        }

        protected void btnTruyVan_Click(object sender, EventArgs e)
        {
            // Each line break becomes the literal separator <**>, so three pasted lines A, B and C
            // travel as the single value "A<**>B<**>C".
            string listdnn= txtListDanhSachDNN.Text.Trim().Replace("\r\n","<**>");
            string bod       = "";

            int num_dnn      = 0;
            Double sum_vol   = 0;
            int sum_gw       = 0;

            // pname and pvalue are parallel lists: the name at each index in pname pairs with the
            // value at the same index in pvalue.
            pname.Add("@listdnn");
            pvalue.Add(listdnn);
            pname.Add("@iu");
            pvalue.Add("2");

            dsx = ds.ScripSIUD(HamDungChung._connectionStringCARGO, "WebTruyVanDNN", "swp", pname, pvalue);

            for (int i = 0; i < dsx.Tables[0].Rows.Count; i++)
            {
                kichthuoc               = dsx.Tables[0].Rows[i]["dim"].ToString();
                kichthuoc_split         = kichthuoc.Trim().Replace(" ", "").Split('x');
                // Spaces are removed before splitting on 'x', so "120 x 100 x 80" gives
                // 120*100*80/1000000 = 0.96. A dim with fewer than three parts throws
                // IndexOutOfRangeException, and a non-numeric part throws FormatException.
                vol                     = float.Parse(kichthuoc_split[0]) * float.Parse(kichthuoc_split[1]) * float.Parse(kichthuoc_split[2]) / 1000000;                

                num_dnn++;
                // gw must be an integer string; a value such as "12.5" makes Int32.Parse throw.
                sum_gw = sum_gw + Int32.Parse(dsx.Tables[0].Rows[i]["gw"].ToString());
                sum_vol = sum_vol + vol;

                bod = bod + "<tr>";
                bod = bod + "<td>" + (i + 1).ToString() + "</td>";
                bod = bod + "<td>" + dsx.Tables[0].Rows[i]["invoice_no"].ToString() + "</td>";
                bod = bod + "<td>" + dsx.Tables[0].Rows[i]["model"].ToString() + "</td>";
                bod = bod + "<td>" + dsx.Tables[0].Rows[i]["pallet_id"].ToString() + "</td>";
                bod = bod + "<td>" + dsx.Tables[0].Rows[i]["gw"].ToString() + "</td>";
                bod = bod + "<td>" + dsx.Tables[0].Rows[i]["dim"].ToString() + "</td>";
                bod = bod + "<td>" + String.Format("{0:0.00}", vol) + "</td>";
                bod = bod + "<td>" + dsx.Tables[0].Rows[i]["datecreate"].ToString() + "</td>";
                bod = bod + "<td>" + dsx.Tables[0].Rows[i]["timecreate"].ToString() + "</td>";
                bod = bod + "<td>" + dsx.Tables[0].Rows[i]["fwd"].ToString() + "</td>";
                // Group 1 always sees the two extra values, while group 4 sees them only where fwd
                // is exactly AGI. Blank cells keep the columns aligned in the other group 4 rows.
                if (wug == "4" || wug == "1")
                {
                    if ((wug == "4" && dsx.Tables[0].Rows[i]["fwd"].ToString() == "AGI") || wug == "1")
                    {
                        bod = bod + "<td>" + dsx.Tables[0].Rows[i]["NgayCanXong"].ToString() + "</td>";
                        bod = bod + "<td>" + dsx.Tables[0].Rows[i]["GioCanXong"].ToString() + "</td>";
                    }
                    else
                    {
                        bod = bod + "<td></td>";
                        bod = bod + "<td></td>";
                    }
                }
                bod = bod + "</tr>";
            }
            bod = bod + "<tr id=\"tr-qs-total\">";
            // The colspan of 3 covers the index, invoice and model columns, so the count lands
            // under pallet_id and the weight sum under gw. The totals row adds no cells for the
            // two extra group columns.
            bod = bod + "<td colspan=\"3\">TOTAL</td>";
            bod = bod + "<td>" + num_dnn + "</td>";
            bod = bod + "<td>" + sum_gw + "</td>";
            bod = bod + "<td></td>";
            bod = bod + "<td>" + String.Format("{0:0.00}", sum_vol) + "</td>";
            bod = bod + "<td></td>";
            bod = bod + "<td></td>";
            bod = bod + "<td></td>";
            bod = bod + "</tr>";
            ltrTVDNN.Text = bod;
        }
    }
}

/*
 * Shows summary figures and seven grids scoped to the logged-in user's group, which is read from
 * session. Page_Load runs on every request. It maps the session group name to a filter code and
 * reads up to ten rows of three values from a stored procedure into fixed label triples. It then
 * limits each grid to that code unless the user is ADMIN, and sets grid sort orders. A timer and a
 * refresh button both rebind the grids, and because Page_Load runs first on those postbacks, the
 * labels and filters are refreshed as well.
 */
using DevExpress.Web;
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using IXROLIX;
using IXROLIX.cs;

namespace IXROLIX
{
    public partial class HangDaVeKho : System.Web.UI.Page
    {

        /// <summary>
        /// The connection string is looked up by name in the configuration when each page instance
        /// is created. A missing name makes the indexer return null, so the .ConnectionString
        /// access throws.
        /// </summary>
        string strConnString = System.Configuration.ConfigurationManager.ConnectionStrings[HamDungChung._connectionStringCARGO].ConnectionString;


        protected void Page_Load(object sender, EventArgs e)
        {
            
            // The group name also serves as the filter code below. ADMIN sees all data, and
            // RALRIDEX is replaced by JD.FS before any query or filter uses it.
            string LoaiUser = (string)Session["WUGroupName"]; 
            if(LoaiUser == "RALRIDEX")
            {
                    LoaiUser = "JD.FS";
            }
            if (!IsPostBack)
            {

                // The & operators evaluate all three tests, but the last two follow from the
                // first. This redirects exactly when WUGroup is 1, and only on first load.
                if ((string)Session["WUGroup"] == "1" & (string)Session["WUGroup"] != "3" & (string)Session["WUGroup"] != "4")
                {
                    Response.Redirect("Default.aspx");
                }

            }

            try
            {
                SqlConnection myConnection = new SqlConnection(strConnString);
                SqlCommand myCommand = new SqlCommand();
                myCommand.CommandType = CommandType.StoredProcedure;
                myCommand.Connection = myConnection;
                // ADMIN calls the procedure with no parameters. Every other value of LoaiUser is
                // passed as @fwd to the _FWD procedure.
                if (LoaiUser == "ADMIN")
                {
                    myCommand.CommandText = "WebThongKeHangNhap";
                }
                else
                {
                    myCommand.CommandText = "WebThongKeHangNhap_FWD";
                    myCommand.Parameters.AddWithValue("@fwd", LoaiUser);
                }
                myConnection.Open();

                using (SqlDataReader reader = myCommand.ExecuteReader())
                {
                    // Rows are matched to labels by position. Row 0 fills the AN labels and row 1
                    // the AN1 labels. Rows 2 to 5 fill ASPxLabelx1 to x12, rows 6 to 8 fill x16 to
                    // x24, and row 9 fills x13 to x15. Each row supplies its first three columns.
                    // Rows after the tenth are read but ignored, and labels for rows that never
                    // arrive are not set here.
                    int rowcount = 0;
                    while (reader.Read())
                    {

                        if (rowcount == 0)
                        {
                            ASPxLabelANShipment.Text = reader.GetValue(0).ToString();
                            ASPxLabelANPcs.Text = reader.GetValue(1).ToString();
                            ASPxLabelANKgs.Text = reader.GetValue(2).ToString();
                        }
                        else if (rowcount == 1)
                        {
                            ASPxLabelAN1Shipment.Text = reader.GetValue(0).ToString();
                            ASPxLabelAN1Pcs.Text = reader.GetValue(1).ToString();
                            ASPxLabelAN1Kgs.Text = reader.GetValue(2).ToString();
                        }
                        else if (rowcount == 2)
                        {
                            ASPxLabelx1.Text = reader.GetValue(0).ToString();
                            ASPxLabelx2.Text = reader.GetValue(1).ToString();
                            ASPxLabelx3.Text = reader.GetValue(2).ToString();
                        }
                        else if (rowcount == 3)
                        {
                            ASPxLabelx4.Text = reader.GetValue(0).ToString();
                            ASPxLabelx5.Text = reader.GetValue(1).ToString();
                            ASPxLabelx6.Text = reader.GetValue(2).ToString();
                        }
                        else if (rowcount == 4)
                        {
                            ASPxLabelx7.Text = reader.GetValue(0).ToString();
                            ASPxLabelx8.Text = reader.GetValue(1).ToString();
                            ASPxLabelx9.Text = reader.GetValue(2).ToString();
                        }
                        else if (rowcount == 5)
                        {
                            ASPxLabelx10.Text = reader.GetValue(0).ToString();
                            ASPxLabelx11.Text = reader.GetValue(1).ToString();
                            ASPxLabelx12.Text = reader.GetValue(2).ToString();
                        }
                        else if (rowcount == 6)
                        {
                            ASPxLabelx16.Text = reader.GetValue(0).ToString();
                            ASPxLabelx17.Text = reader.GetValue(1).ToString();
                            ASPxLabelx18.Text = reader.GetValue(2).ToString();
                        }
                        else if (rowcount == 7)
                        {
                            ASPxLabelx19.Text = reader.GetValue(0).ToString();
                            ASPxLabelx20.Text = reader.GetValue(1).ToString();
                            ASPxLabelx21.Text = reader.GetValue(2).ToString();
                        }
                        else if (rowcount == 8)
                        {
                            ASPxLabelx22.Text = reader.GetValue(0).ToString();
                            ASPxLabelx23.Text = reader.GetValue(1).ToString();
                            ASPxLabelx24.Text = reader.GetValue(2).ToString();
                        }
                        else if (rowcount == 9)
                        {
                            ASPxLabelx13.Text = reader.GetValue(0).ToString();
                            ASPxLabelx14.Text = reader.GetValue(1).ToString();
                            ASPxLabelx15.Text = reader.GetValue(2).ToString();
                        }
                        rowcount = rowcount + 1;
                    }
                }
                myConnection.Close();
            }
            catch (SqlException sqlex)
            {
                // A SQL failure is written to the console and the page still renders. The grid
                // filters and sorts below are applied in either case.
                Console.WriteLine("SQL Error" + sqlex.Message.ToString());
            }


            // The filter is reapplied on every request, including postbacks. Grids 1 to 4 match
            // the code against MaDonViNhan, and grids 5 to 7 match it against FWDS.
            if (LoaiUser != ("ADMIN"))
            {
                ASPxGridView1.AutoFilterByColumn(ASPxGridView1.Columns["MaDonViNhan"], LoaiUser);
                ASPxGridView2.AutoFilterByColumn(ASPxGridView2.Columns["MaDonViNhan"], LoaiUser);
                ASPxGridView3.AutoFilterByColumn(ASPxGridView3.Columns["MaDonViNhan"], LoaiUser);
                ASPxGridView4.AutoFilterByColumn(ASPxGridView4.Columns["MaDonViNhan"], LoaiUser);
                ASPxGridView5.AutoFilterByColumn(ASPxGridView5.Columns["FWDS"], LoaiUser);
                ASPxGridView6.AutoFilterByColumn(ASPxGridView6.Columns["FWDS"], LoaiUser);
                ASPxGridView7.AutoFilterByColumn(ASPxGridView7.Columns["FWDS"], LoaiUser);
            }
            ((GridViewDataColumn)ASPxGridView5.Columns["NgayYeuCauTraHang"]).SortDescending();
            ((GridViewDataColumn)ASPxGridView5.Columns["GioYeuCauTraHang"]).SortAscending();
            ((GridViewDataColumn)ASPxGridView5.Columns["NgayBayTB"]).SortAscending();
            ((GridViewDataColumn)ASPxGridView5.Columns["GioBayTB"]).SortAscending();
            ((GridViewDataColumn)ASPxGridView2.Columns["NgayXuat"]).SortAscending();
            ((GridViewDataColumn)ASPxGridView2.Columns["GioXuat"]).SortAscending();
        }

        /// <summary>
        /// DataBind makes each grid read its data source again. Page_Load has already run for this
        /// postback, so the labels, filters and sorts are current before the rebind.
        /// </summary>
        protected void ASPxTimerAR_Tick(object sender, EventArgs e)
        {
            ASPxGridView1.DataBind();
            ASPxGridView2.DataBind();
            ASPxGridView3.DataBind();
            ASPxGridView4.DataBind();
            ASPxGridView5.DataBind();
            ASPxGridView6.DataBind();
            ASPxGridView7.DataBind();
            
        }

        /// <summary>
        /// The manual refresh reuses the timer handler, so both paths rebind the same seven grids.
        /// </summary>
        protected void ASPxButtonRF_Click(object sender, EventArgs e)
        {
            ASPxTimerAR_Tick(sender, e);
        }
    }
}

/*
 * Builds a storage-location report page for users whose session group is "1" and redirects
 * everyone else to the default page. With the query string View=1 it lists only the WebDemViTri
 * rows whose first column repeats in consecutive rows. Otherwise it fills two fixed slot tables
 * from WebViTri and sets summary labels from WebTongCanKienTTHX and WebDemViTriSai. All queries
 * share one connection that is opened and closed in turn inside a using block, and the two static
 * converters read only the DataSet passed to them.
 */
using System;
using System.Data ;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Data.SqlClient;
using IXROLIX.cs;

namespace IXROLIX
{
    public partial class ViTri : System.Web.UI.Page
    {
        /// <summary>
        /// This is resolved when the page object is constructed, before Page_Load runs. If the
        /// configuration has no connection string with that name, the indexer returns null and
        /// reading ConnectionString throws NullReferenceException.
        /// </summary>
        string IXROLIXConnectionString = ConfigurationManager.ConnectionStrings[IXROLIX.cs.HamDungChung._connectionStringCARGO].ConnectionString;
        string WUGroup = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            
            // A missing session entry gives null, which fails the "1" test below and leads to the
            // redirect.
            WUGroup = ((string)Session["WUGroup"]);

            if (WUGroup != "1")
            {
                // Response.Redirect with one argument ends the response by throwing
                // ThreadAbortException, so no query below runs for other groups.
                Response.Redirect("/default.aspx");
            }

            // Disposing the connection closes it on every path, including when a query throws
            // partway through.
            using (SqlConnection myConn = new SqlConnection(IXROLIXConnectionString))
            {
            // One command object serves whichever listing procedure the branch picks; only
            // CommandText differs between the two branches.
            SqlCommand myCmd = new SqlCommand();
            SqlDataAdapter myAdapter = new SqlDataAdapter();
            myCmd.Connection = myConn;
            myCmd.CommandType = System.Data.CommandType.StoredProcedure;

            // pre holds column 0 of the previous row. builder1 buffers the first row of a run
            // until a repeat shows the run has at least two rows. builder collects the output
            // rows, and num stays 0 until the current run has been written out.
            string pre = "";
            string cur = "";
            string pal = "";
            string builder = "";
            string builder1 = "";
            int num = 0;
            // Any View value other than exactly "1", including no value, shows the slot tables and
            // summary labels instead.
            if(Request.QueryString["View"] == "1")
                {
                    myCmd.CommandText = "WebDemViTri";
                    myAdapter.SelectCommand = myCmd;
                    DataSet myDataSet = new DataSet();
                    myConn.Open();
                    myAdapter.Fill(myDataSet);
                    // A row is emitted only if its column 0 equals that of the row next to it; a
                    // run of one row is buffered and then dropped. For column 0 values P1, P1, P2,
                    // P3, P3 the output is P1, P1, P3, P3, and P2 never appears. Only adjacent
                    // rows are grouped, so the order the procedure returns decides the result.
                    for (int i = 0; i < myDataSet.Tables[0].Rows.Count; i++)
                    {
                        // An empty pre also marks a fresh start, so a row whose column 0 is empty
                        // makes the next row begin a new run too.
                        if (pre == "")
                        {
                            num = 0;
                            pre = myDataSet.Tables[0].Rows[i][0].ToString();
                            cur = myDataSet.Tables[0].Rows[i][1].ToString();
                            pal = myDataSet.Tables[0].Rows[i][2].ToString();
                            builder1 = "<td>" + HttpUtility.HtmlEncode(pre) + "</td><td>" + HttpUtility.HtmlEncode(cur) + "</td><td>" + HttpUtility.HtmlEncode(pal) + "</td>";
                        }
                        else
                        {
                            if (pre == myDataSet.Tables[0].Rows[i][0].ToString())
                            {
                                // On the first repeat in a run, the buffered row is written first
                                // and then the current row, so the run's first row appears once
                                // and in order.
                                if(num == 0)
                                {
                                    builder = builder + "<tr>";
                                    builder = builder + builder1;
                                    builder = builder + "</tr>";
                                    pre = myDataSet.Tables[0].Rows[i][0].ToString();
                                    cur = myDataSet.Tables[0].Rows[i][1].ToString();
                                    pal = myDataSet.Tables[0].Rows[i][2].ToString();
                                    builder = builder + "<tr>";
                                    builder = builder + "<td>" + HttpUtility.HtmlEncode(pre) + "</td><td>" + HttpUtility.HtmlEncode(cur) + "</td><td>" + HttpUtility.HtmlEncode(pal) + "</td>";
                                    builder = builder + "</tr>";
                                    num = num + 1;
                                }
                                else
                                {
                                    // Later rows of the same run are written directly; here num
                                    // only needs to be non-zero, and its count is not used.
                                    num = num + 1;
                                    pre = myDataSet.Tables[0].Rows[i][0].ToString();
                                    cur = myDataSet.Tables[0].Rows[i][1].ToString();
                                    pal = myDataSet.Tables[0].Rows[i][2].ToString();
                                    builder = builder + "<tr>";
                                    builder = builder + "<td>" + HttpUtility.HtmlEncode(pre) + "</td><td>" + HttpUtility.HtmlEncode(cur) + "</td><td>" + HttpUtility.HtmlEncode(pal) + "</td>";
                                    builder = builder + "</tr>";                                
                                }
                            }
                            else
                            {
                                // A new column 0 value starts a run. The row is buffered and is
                                // discarded if the next row does not repeat its value.
                                num = 0;
                                pre = myDataSet.Tables[0].Rows[i][0].ToString();
                                cur = myDataSet.Tables[0].Rows[i][1].ToString();
                                pal = myDataSet.Tables[0].Rows[i][2].ToString();
                                builder1 = "<td>" + HttpUtility.HtmlEncode(pre) + "</td><td>" + HttpUtility.HtmlEncode(cur) + "</td><td>" + HttpUtility.HtmlEncode(pal) + "</td>";
                            }
                        }
                    }
                    // If no run reached two rows, builder stays empty and the literal renders
                    // nothing.
                    LiteralVT.Text = builder;
                }
            else
                {
                    myCmd.CommandText = "WebViTri";
                    myAdapter.SelectCommand = myCmd;
                    DataSet myDataSet = new DataSet();
                    myConn.Open();
                    myAdapter.Fill(myDataSet);
                    // Both converters scan the same first table, and the A table is placed before
                    // the B table in the single literal.
                    string tableA = ConvertDataTableToHTML(myDataSet);
                    string tableB = ConvertDataTableToHTML2(myDataSet);
                    LiteralTable.Text = tableA + tableB;
                    // Fill leaves an already opened connection open, and Open on an open
                    // connection throws InvalidOperationException. It is therefore closed here
                    // before the next command opens it again.
                    myConn.Close();
                    // Each summary procedure gets its own command on the shared connection, and
                    // neither takes parameters.
                    SqlCommand myCmd2 = new SqlCommand("WebTongCanKienTTHX", myConn);
                    myCmd2.CommandType = System.Data.CommandType.StoredProcedure;
                    myConn.Open();
                    // Only the first row is read. Its 25 columns map to the labels by position, so
                    // the procedure's column order must match the order below. With no rows the
                    // labels keep their markup text.
                    SqlDataReader myReader = myCmd2.ExecuteReader();
                    if (myReader.HasRows)
                    {
                        myReader.Read();
                        this.ASPxLabelPcs.Text = myReader[0].ToString();
                        this.ASPxLabelKgs.Text = myReader[1].ToString();
                        this.ASPxLabelSkid.Text = myReader[2].ToString();
                        this.ASPxLabelCarton.Text = myReader[3].ToString();
                        this.ASPxLabelkt.Text = myReader[4].ToString();
                        this.ASPxLabel1.Text = myReader[5].ToString();
                        this.ASPxLabelexpkgs.Text = myReader[6].ToString();
                        this.ASPxLabelMAWBsk.Text = myReader[7].ToString();
                        this.ASPxLabelMAWBtl.Text = myReader[8].ToString();
                        this.ASPxLabelexpYpcs.Text = myReader[9].ToString();
                        this.ASPxLabelexpYkgs.Text = myReader[10].ToString();
                        this.ASPxLabelDHLpcs.Text = myReader[11].ToString();
                        this.ASPxLabelDHLkgs.Text = myReader[12].ToString();
                        this.ASPxLabelAGIpcs.Text = myReader[13].ToString();
                        this.ASPxLabelAGIkgs.Text = myReader[14].ToString();
                        this.ASPxLabelSCKpcs.Text = myReader[15].ToString();
                        this.ASPxLabelSCKkgs.Text = myReader[16].ToString();
                        this.ASPxLabelEIpcs.Text = myReader[17].ToString();
                        this.ASPxLabelEIkgs.Text = myReader[18].ToString();
                        this.ASPxLabelDAMpcs.Text = myReader[19].ToString();
                        this.ASPxLabelDAMkgs.Text = myReader[20].ToString();
                        this.ASPxLabelSK.Text = myReader[21].ToString();
                        this.ASPxLabelTL.Text = myReader[22].ToString();
                        this.ASPxLabelSKY.Text = myReader[23].ToString();
                        this.ASPxLabelTLY.Text = myReader[24].ToString();

                    }
                    // Closing here also ends use of the open reader, which must happen before the
                    // connection can be opened again for the next procedure.
                    myConn.Close();
                    SqlCommand myCmd1 = new SqlCommand("WebDemViTriSai", myConn);
                    myCmd1.CommandType = System.Data.CommandType.StoredProcedure;
                    myConn.Open();
                    SqlDataReader myReader1 = myCmd1.ExecuteReader();
                    if (myReader1.HasRows)
                    {
                        myReader1.Read();
                        // Only column 0 of the first row is shown, after a fixed label.
                        this.ASPxLabelViTri.Text = "Số kiện chưa có vị trí mới: "+ myReader1[0].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Turns the location counts into a fixed two-column table with id khoA: 25 A rows, then
        /// R3, always in that order. Column 2 of each row is the key, compared as an exact string
        /// including case and spaces, and column 0 is the value shown. A slot whose key never
        /// appears shows "0", and when a key appears in several rows the last one wins.
        /// </summary>
        public static string ConvertDataTableToHTML(DataSet ds)
        {
            string html = "";

            string R3 = "0";
            string A1 = "0";
            string A2 = "0";
            string A3 = "0";
            string A4 = "0";
            string A5 = "0";
            string A6 = "0";
            string A7 = "0";
            string A8 = "0";
            string A9 = "0";
            string A10 = "0";
            string A11 = "0";
            string A12 = "0";
            string A13 = "0";
            string A14 = "0";
            string A15 = "0";
            string A16 = "0";
            string A17 = "0";
            string A18 = "0";
            string A19 = "0";
            string A20 = "0";
            string A21 = "0";
            string A22 = "0";
            string A23 = "0";
            string A24 = "0";
            string A25 = "0";
            // Every row is tested against every key without else or break, so a row keeps being
            // compared after one slot is filled.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (ds.Tables[0].Rows[i][2].ToString() == "01-01-01-01")
                {
                    A1 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "01-02-01-01")
                {
                    A2 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "01-03-01-01")
                {
                    A3 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "01-04-01-01")
                {
                    A4 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "01-05-01-01")
                {
                    A5 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "01-06-01-01")
                {
                    A6 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "01-07-01-01")
                {
                    A7 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "2")
                {
                    A8 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "1")
                {
                    A9 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "01-03-02-01")
                {
                    A10 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "01-03-03-01")
                {
                    A11 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "9")
                {
                    A12 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "01-04-02-01")
                {
                    A13 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "01-04-03-01")
                {
                    A14 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "01-05-01-01")
                {
                    A15 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "01-05-02-01")
                {
                    A16 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "01-06-03-01")
                {
                    A17 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "01-06-06-01")
                {
                    A18 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "01-06-07-01")
                {
                    A19 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "01-07-01-01")
                {
                    A20 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "01-07-02-01")
                {
                    A21 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "01-07-03-01")
                {
                    A22 = ds.Tables[0].Rows[i][0].ToString();
                }
                // This key must match exactly, trailing spaces included, so a trimmed database
                // value would not fill A23.
                if (ds.Tables[0].Rows[i][2].ToString() == "10300000266335   ")
                {
                    A23 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "101")
                {
                    A24 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "102")
                {
                    A25 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "R3")
                {
                    R3 = ds.Tables[0].Rows[i][0].ToString();
                }
            }

            // Values go in as ToString returns them, so a DBNull count renders as an empty cell
            // rather than 0.
            html = html + "<table id=\"khoA\" class=\"table table-bordered table-hover tb-bg\">";
            html = html + "<tr><td>A1</td>" + "<td>" + A1 + "</td>" + "</tr>";
            html = html + "<tr><td>A2</td>" + "<td>" + A2 + "</td>" + "</tr>";
            html = html + "<tr><td>A3</td>" + "<td>" + A3 + "</td>" + "</tr>";
            html = html + "<tr><td>A4</td>" + "<td>" + A4 + "</td>" + "</tr>";
            html = html + "<tr><td>A5</td>" + "<td>" + A5 + "</td>" + "</tr>";
            html = html + "<tr><td>A6</td>" + "<td>" + A6 + "</td>" + "</tr>";
            html = html + "<tr><td>A7</td>" + "<td>" + A7 + "</td>" + "</tr>";
            html = html + "<tr><td>A8</td>" + "<td>" + A8 + "</td>" + "</tr>";
            html = html + "<tr><td>A9</td>" + "<td>" + A9 + "</td>" + "</tr>";
            html = html + "<tr><td>A10</td>" + "<td>" + A10 + "</td>" + "</tr>";
            html = html + "<tr><td>A11</td>" + "<td>" + A11 + "</td>" + "</tr>";
            html = html + "<tr><td>A12</td>" + "<td>" + A12 + "</td>" + "</tr>";
            html = html + "<tr><td>A13</td>" + "<td>" + A13 + "</td>" + "</tr>";
            html = html + "<tr><td>A14</td>" + "<td>" + A14 + "</td>" + "</tr>";
            html = html + "<tr><td>A15</td>" + "<td>" + A15 + "</td>" + "</tr>";
            html = html + "<tr><td>A16</td>" + "<td>" + A16 + "</td>" + "</tr>";
            html = html + "<tr><td>A17</td>" + "<td>" + A17 + "</td>" + "</tr>";
            html = html + "<tr><td>A18</td>" + "<td>" + A18 + "</td>" + "</tr>";
            html = html + "<tr><td>A19</td>" + "<td>" + A19 + "</td>" + "</tr>";
            html = html + "<tr><td>A20</td>" + "<td>" + A20 + "</td>" + "</tr>";
            html = html + "<tr><td>A21</td>" + "<td>" + A21 + "</td>" + "</tr>";
            html = html + "<tr><td>A22</td>" + "<td>" + A22 + "</td>" + "</tr>";
            html = html + "<tr><td>A23</td>" + "<td>" + A23 + "</td>" + "</tr>";
            html = html + "<tr><td>A24</td>" + "<td>" + A24 + "</td>" + "</tr>";
            html = html + "<tr><td>A25</td>" + "<td>" + A25 + "</td>" + "</tr>";
            html = html + "<tr><td>R3</td>" + "<td>" + R3 + "</td>" + "</tr>";
            html = html + "</table>";
            return html;
        }

        /// <summary>
        /// Uses the same scan as the A table, but keys "201" to "225" fill B1 to B25 (key 200 + n
        /// fills Bn), followed by R1 and R2, for 27 rows in a table with id khoB. For example, a
        /// row with column 2 "207" and column 0 "15" shows 15 beside B7.
        /// </summary>
        public static string ConvertDataTableToHTML2(DataSet ds)
        {
            string html = "";
            string R1 = "0";
            string R2 = "0";
            string B1 = "0";
            string B2 = "0";
            string B3 = "0";
            string B4 = "0";
            string B5 = "0";
            string B6 = "0";
            string B7 = "0";
            string B8 = "0";
            string B9 = "0";
            string B10 = "0";
            string B11 = "0";
            string B12 = "0";
            string B13 = "0";
            string B14 = "0";
            string B15 = "0";
            string B16 = "0";
            string B17 = "0";
            string B18 = "0";
            string B19 = "0";
            string B20 = "0";
            string B21 = "0";
            string B22 = "0";
            string B23 = "0";
            string B24 = "0";
            string B25 = "0";

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (ds.Tables[0].Rows[i][2].ToString() == "201")
                {
                    B1 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "202")
                {
                    B2 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "203")
                {
                    B3 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "204")
                {
                    B4 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "205")
                {
                    B5 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "206")
                {
                    B6 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "207")
                {
                    B7 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "208")
                {
                    B8 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "209")
                {
                    B9 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "210")
                {
                    B10 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "211")
                {
                    B11 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "212")
                {
                    B12 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "213")
                {
                    B13 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "214")
                {
                    B14 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "215")
                {
                    B15 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "216")
                {
                    B16 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "217")
                {
                    B17 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "218")
                {
                    B18 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "219")
                {
                    B19 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "220")
                {
                    B20 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "221")
                {
                    B21 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "222")
                {
                    B22 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "223")
                {
                    B23 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "224")
                {
                    B24 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "225")
                {
                    B25 = ds.Tables[0].Rows[i][0].ToString();
                }
                // R1 and R2 use text keys rather than numbers and are written after B25.
                if (ds.Tables[0].Rows[i][2].ToString() == "R1")
                {
                    R1 = ds.Tables[0].Rows[i][0].ToString();
                }
                if (ds.Tables[0].Rows[i][2].ToString() == "R2")
                {
                    R2 = ds.Tables[0].Rows[i][0].ToString();
                }
            }
            // The row order is fixed and does not depend on the order in which the procedure
            // returned its rows; unmatched slots still print "0".
            html = html + "<table id=\"khoB\" class=\"table table-bordered table-hover tb-bg\">";
            html = html + "<tr><td>B1</td>" + "<td>" + B1 + "</td>" + "</tr>";
            html = html + "<tr><td>B2</td>" + "<td>" + B2 + "</td>" + "</tr>";
            html = html + "<tr><td>B3</td>" + "<td>" + B3 + "</td>" + "</tr>";
            html = html + "<tr><td>B4</td>" + "<td>" + B4 + "</td>" + "</tr>";
            html = html + "<tr><td>B5</td>" + "<td>" + B5 + "</td>" + "</tr>";
            html = html + "<tr><td>B6</td>" + "<td>" + B6 + "</td>" + "</tr>";
            html = html + "<tr><td>B7</td>" + "<td>" + B7 + "</td>" + "</tr>";
            html = html + "<tr><td>B8</td>" + "<td>" + B8 + "</td>" + "</tr>";
            html = html + "<tr><td>B9</td>" + "<td>" + B9 + "</td>" + "</tr>";
            html = html + "<tr><td>B10</td>" + "<td>" + B10 + "</td>" + "</tr>";
            html = html + "<tr><td>B11</td>" + "<td>" + B11 + "</td>" + "</tr>";
            html = html + "<tr><td>B12</td>" + "<td>" + B12 + "</td>" + "</tr>";
            html = html + "<tr><td>B13</td>" + "<td>" + B13 + "</td>" + "</tr>";
            html = html + "<tr><td>B14</td>" + "<td>" + B14 + "</td>" + "</tr>";
            html = html + "<tr><td>B15</td>" + "<td>" + B15 + "</td>" + "</tr>";
            html = html + "<tr><td>B16</td>" + "<td>" + B16 + "</td>" + "</tr>";
            html = html + "<tr><td>B17</td>" + "<td>" + B17 + "</td>" + "</tr>";
            html = html + "<tr><td>B18</td>" + "<td>" + B18 + "</td>" + "</tr>";
            html = html + "<tr><td>B19</td>" + "<td>" + B19 + "</td>" + "</tr>";
            html = html + "<tr><td>B20</td>" + "<td>" + B20 + "</td>" + "</tr>";
            html = html + "<tr><td>B21</td>" + "<td>" + B21 + "</td>" + "</tr>";
            html = html + "<tr><td>B22</td>" + "<td>" + B22 + "</td>" + "</tr>";
            html = html + "<tr><td>B23</td>" + "<td>" + B23 + "</td>" + "</tr>";
            html = html + "<tr><td>B24</td>" + "<td>" + B24 + "</td>" + "</tr>";
            html = html + "<tr><td>B25</td>" + "<td>" + B25 + "</td>" + "</tr>";
            html = html + "<tr><td>R1</td>" + "<td>" + R1 + "</td>" + "</tr>";
            html = html + "<tr><td>R2</td>" + "<td>" + R2 + "</td>" + "</tr>";
            html = html + "</table>";
            return html;
        }

    }
}

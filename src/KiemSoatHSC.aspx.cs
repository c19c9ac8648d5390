/*
 * Shows a day's list of scanned goods as an HTML table and saves new entries typed into a text
 * box. On the first request, Page_Load calls the stored procedure "WebGetKSHSC" and turns its
 * first result table into rows for the ltrNhapDNN literal. Without View=1 it passes @load "0" with
 * fixed dates; with View=1 it passes @load "1" and the TuNgay query value. The button handler
 * splits the typed code, saves it through "WebLuuKSHSC" with the current time, then redirects to
 * the same URL so the list loads again.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using IXROLIX.cs;
using System.Data;

namespace IXROLIX
{
    public partial class KiemSoatHSC : System.Web.UI.Page
    {
        private DateTime datet;
        /// <summary>
        /// pname and pvalue are paired by index when handed to ScripSIUD, so each name and its
        /// value must be added in the same order.
        /// </summary>
        List<string> pname = new List<string>();
        List<string> pvalue = new List<string>();
        string dnn = "", kienso = "";
        
        /// <summary>
        /// html collects the table rows, and sds holds the row count of the first result table,
        /// which stays 0 when nothing comes back.
        /// </summary>
        string html = "";
        int sds = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            // The query runs only on a first request, since a button postback ends in a redirect
            // that loads the page again.
            if (!IsPostBack)
            {
                sds = 0;
                DataSet ds = new DataSet();
                SIUD sd = new SIUD();
                if (Request.QueryString["View"] != "1")
                {
                    pname.Clear(); pvalue.Clear();
                    txtNhapDNN.Text = "";
                    txtNhapDNN.Focus();
                    pname.Add("@load");
                    pname.Add("@tungay");
                    pname.Add("@denngay");
                    pname.Add("@dnn");
                    pvalue.Add("0");
                    pvalue.Add("2015/01/01");
                    pvalue.Add("2015/01/01");
                    pvalue.Add("0");

                    ds = sd.ScripSIUD(HamDungChung._connectionStringCARGO, "WebGetKSHSC", "swp", pname, pvalue);
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        sds = ds.Tables[0].Rows.Count;
                    }
                }
                else
                {
                    // With View=1 but no TuNgay, no query runs, sds stays 0 and the table is
                    // empty.
                    if (Request.QueryString["TuNgay"] != null)
                    {
                        pname.Clear(); pvalue.Clear();
                        pname.Add("@load");
                        pname.Add("@tungay");
                        pname.Add("@denngay");
                        pname.Add("@dnn");
                        pvalue.Add("1");
                        pvalue.Add(Request.QueryString["TuNgay"]);
                        pvalue.Add(Request.QueryString["TuNgay"]);
                        pvalue.Add("0");
                        // TuNgay goes in as both the from and the to date, so one day is listed.
                        // It must split into at least three parts on '/', and a value a/b/c is
                        // shown in the heading as c/b/a.
                        string[]temp1=Request.QueryString["TuNgay"].Split('/');
                        ds = sd.ScripSIUD(HamDungChung._connectionStringCARGO, "WebGetKSHSC", "swp", pname, pvalue);
                        ltrTenBaoCao.Text = "DANH SÁCH HÀNG SOI CHIẾU NGÀY " + temp1[2]+"/"+temp1[1] +"/"+temp1[0];
                        if (ds != null && ds.Tables.Count > 0)
                        {
                            sds = ds.Tables[0].Rows.Count;
                        }                        
                    }                       
                }
                if (sds > 0)
                {
                    // Columns 0 and 3 are left out, the first cell is a 1-based row number, and
                    // each value is HTML-encoded before it goes into the literal.
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        html += "<tr>";
                        html = html + "<td>" + (i + 1).ToString() + "</td>";
                        html = html + "<td class=\"todam-dnn\">" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][1].ToString()) + "</td>";
                        html = html + "<td>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][2].ToString()) + "</td>";
                        html = html + "<td>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][4].ToString()) + "</td>";
                        html = html + "<td>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][5].ToString()) + "</td>";
                        html = html + "<td>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][6].ToString()) + "</td>";
                        html = html + "<td>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][7].ToString()) + "</td>";
                        html = html + "<td>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][8].ToString()) + "</td>";
                        html = html + "<td>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][9].ToString()) + "</td>";
                        html = html + "<td>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][10].ToString()) + "</td>";
                        html = html + "<td>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i][11].ToString()) + "</td>";
                        html += "</tr>";
                    }
                }
                else
                {
                }
                ltrNhapDNN.Text=html;
            }
        }
        protected void btnNhapDNN_Click(object sender, EventArgs e)
        {
            try
            {
                datet = DateTime.Now;
                DataSet ds = new DataSet();
                SIUD sd = new SIUD();
                // The last three characters become kienso and the rest becomes dnn, so "ABC12345"
                // gives "ABC12" and "345". Input shorter than three characters makes Substring
                // throw, which the catch handles.
                string dnn2 = txtNhapDNN.Text.Trim();                
                int c = dnn2.Length;
                int x = c - 3;
                dnn = dnn2.Substring(0, x);
                kienso = dnn2.Substring(x, 3);
                // The lists are empty here because Page_Load fills them only on a first request.
                pname.Add("@dnn");
                pname.Add("@kienso");
                pname.Add("@ngaygio");
                pvalue.Add(dnn);
                pvalue.Add(kienso);
                pvalue.Add(datet.ToString());
                ds = sd.ScripSIUD(HamDungChung._connectionStringCARGO, "WebLuuKSHSC", "swp", pname, pvalue);
                // Redirecting to the same URL makes a fresh GET, so Page_Load lists the rows
                // again, including the one just saved.
                Response.Redirect(Request.RawUrl);
            }
            catch
            {
                // Any failure shows a generic alert and reloads the top-level window.
                ClientScript.RegisterStartupScript(this.GetType(), "myalert", "alert('Loi');top.location = top.location;", true);
            }
        }
    }
}

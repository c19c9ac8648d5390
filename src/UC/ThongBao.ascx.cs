/*
 * Builds an HTML slide list of notices from the KHO_LoadThongBao procedure on the HR connection
 * and writes it into LiteralUCTB on each load. Each row becomes a link to ThongBaowID.aspx: the
 * first column is the QLTBID value and the second column is the link text.
 */
using System;
using System.Collections.Generic;

namespace IXROLIX.UC
{
    public partial class ThongBao : System.Web.UI.UserControl
    {
        /// <summary>
        /// This instance field is built up with += during a single Page_Load.
        /// </summary>
        string html = "";
        DateTime now = DateTime.Now;
        List<string> pname = new List<string>();
        List<string> pvalue = new List<string>();

        protected void Page_Load(object sender, EventArgs e)
        {
            System.Data.DataSet ds2 = new System.Data.DataSet();
            cs.SIUD siud2 = new cs.SIUD();
            // 3 : thông báo
            pname.Clear(); pvalue.Clear();
            // Mode 3 and id 0 are the only parameters sent for the notice query.
            pname.Add("@sua"); pname.Add("@qltbid");
            pvalue.Add("3"); pvalue.Add("0");
            // thông báo
            ds2 = siud2.ScripSIUD("HRConnectionString", "KHO_LoadThongBao", "swp", pname, pvalue);
            html += "<ul class=\"ul-tb-gnl\" id=\"hx-ul-tb\"><li><ul class=\"slide\">";
            if (ds2.Tables[0].Rows.Count > 0)
            {
                for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                {
                    html += "<li><a href=\"ThongBaowID.aspx?QLTBID="+ ds2.Tables[0].Rows[j][0].ToString() + "\" target=\"_blank\">" + ds2.Tables[0].Rows[j][1].ToString() +"</a></li>";
                    // When exactly one row comes back, the same item is appended again, so a list
                    // with rows always holds at least two items. When no rows come back, the
                    // no-notice message is written twice.
                    if (ds2.Tables[0].Rows.Count == 1)
                    {
                        html += "<li><a href=\"ThongBaowID.aspx?QLTBID=" + ds2.Tables[0].Rows[j][0].ToString() + "\" target=\"_blank\">" + ds2.Tables[0].Rows[j][1].ToString() + "</a></li>";
                    }
                }
            }
            else { html += "Không có thông báo mới!"; html += "Không có thông báo mới!"; }
            html += "</ul></li></ul>";
            pname.Clear(); pvalue.Clear();
            pname.Add("@sua"); pname.Add("@qlgnlid"); pname.Add("@thang"); pname.Add("@nam");
            pvalue.Add("2"); pvalue.Add("0"); pvalue.Add(now.Month.ToString()); pvalue.Add(now.Year.ToString());
            LiteralUCTB.Text = html;
        }
        protected void TimerUCTB_Tick(object sender, EventArgs e)
        {
        }
    }
}

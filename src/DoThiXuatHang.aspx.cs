/*
 * Shows a chart with two series and a grid, both limited to a NgayXuat date range. Every request
 * first applies a default range covering the last seven days up to today. The button handler then
 * replaces that range with the one in the two date editors. The DateChanged handlers copy editor
 * text into ngaybd and ngaykt, and the button reads the editors directly when those handlers did
 * not fire.
 */
using DevExpress.Web;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Web;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using IXROLIX;
using IXROLIX.cs;

namespace IXROLIX
{
    public partial class DoThiXuatHang : System.Web.UI.Page
    {
        #region Variable
        string ngaybd = null;
        string ngaykt = null;
        DateTime ngaycuoi = DateTime.Today;
        /// <summary>
        /// Today minus six days through today gives seven calendar days, counting both ends.
        /// </summary>
        DateTime ngaydau = DateTime.Today.AddDays(-6);
        #endregion

        #region Loading + Event Controls
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The editors get the default dates only on first load, so dates the user picks
                // survive postbacks.
                ASPxDateEdit1.Date = ngaydau;
                ASPxDateEdit2.Date = ngaycuoi;
            }
            // These filters also run on postbacks, so any request without a button click shows the
            // default seven-day range again in both the chart and the grid.
            DataFilter df1 = new DataFilter("NgayXuat", "System.DateTime", DataFilterCondition.GreaterThanOrEqual, ngaydau);
            DataFilter df2 = new DataFilter("NgayXuat", "System.DateTime", DataFilterCondition.LessThanOrEqual, ngaycuoi);
            Series series1 = WebChartControl1.Series[0];
            series1.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
            series1.DataFiltersConjunctionMode = DevExpress.XtraCharts.ConjunctionTypes.And;
            series1.DataFilters.Clear();
            series1.DataFilters.AddRange(new DataFilter[] { df1, df2 });
            Series series2 = WebChartControl1.Series[1];
            series2.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
            series2.DataFiltersConjunctionMode = DevExpress.XtraCharts.ConjunctionTypes.And;
            series2.DataFilters.Clear();
            series2.DataFilters.AddRange(new DataFilter[] { df1, df2 });
            // The DateTime values are formatted with the current culture inside the # delimiters,
            // whereas the button handler inserts the editors' text.
            string exp = string.Format("[NgayXuat] >= #{0}# AND [NgayXuat] <= #{1}#", ngaydau, ngaycuoi);
            ASPxGridView1.FilterExpression = exp;

        }


        protected void ASPxButton1_Click(object sender, EventArgs e)
        {
            // ASP.NET raises change events before the click event, so ngaybd is already set when
            // the start date changed in this postback. Otherwise the editor text is read here.
            if (ngaybd == null)
            { ngaybd = ASPxDateEdit1.Text; }
            if (ngaykt == null)
            { ngaykt = ASPxDateEdit2.Text; }

            string exp = string.Format("[NgayXuat] >= #{0}# AND [NgayXuat] <= #{1}#", ngaybd, ngaykt);
            ASPxGridView1.FilterExpression = exp;
            DataFilter df1 = new DataFilter("NgayXuat", "System.DateTime", DataFilterCondition.GreaterThanOrEqual, ngaybd);
            DataFilter df2 = new DataFilter("NgayXuat", "System.DateTime", DataFilterCondition.LessThanOrEqual, ngaykt);
            Series series1 = WebChartControl1.Series[0];
            series1.DataFiltersConjunctionMode = DevExpress.XtraCharts.ConjunctionTypes.And;
            series1.DataFilters.Clear();
            series1.DataFilters.AddRange(new DataFilter[] { df1, df2 });
            Series series2 = WebChartControl1.Series[1];
            series2.DataFiltersConjunctionMode = DevExpress.XtraCharts.ConjunctionTypes.And;
            series2.DataFilters.Clear();
            series2.DataFilters.AddRange(new DataFilter[] { df1, df2 });


        }

        protected void ASPxDateEdit1_DateChanged(object sender, EventArgs e)
        {
            ngaybd = ASPxDateEdit1.Text;
        }

        protected void ASPxDateEdit2_DateChanged(object sender, EventArgs e)
        {
            ngaykt = ASPxDateEdit2.Text;
        }
        #endregion
    }
}

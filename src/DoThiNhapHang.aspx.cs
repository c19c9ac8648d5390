/*
 * Shows imported goods as a two-series chart and a grid, both limited to a date range on NgayXeVe.
 * Every request first applies the default range, the seven days ending today, and the first load
 * also puts it into the two date editors. A button click then rebuilds the grid filter and both
 * series' data filters from the editors, overriding what Page_Load just applied.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using IXROLIX.cs;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Web;
namespace IXROLIX
{
    public partial class DoThiNhapHang : System.Web.UI.Page
    {
        /// <summary>
        /// Start and end text from the editors. A new page instance per request means these begin
        /// null, and only the change handlers set them during the same postback.
        /// </summary>
        string ngaybd = null;
        string ngaykt = null;
        DateTime ngaycuoi = DateTime.Today;
        /// <summary>
        /// Six days back through today, which is seven days inclusive.
        /// </summary>
        DateTime ngaydau = DateTime.Today.AddDays(-6);
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                ASPxDateEdit1.Date = ngaydau;
                ASPxDateEdit2.Date = ngaycuoi;
                
            }

            // Built on every request, so a postback without a button click shows the default range
            // again.
            DevExpress.XtraCharts.DataFilter dataFilter1 = new DevExpress.XtraCharts.DataFilter("NgayXeVe", "System.DateTime", DataFilterCondition.GreaterThanOrEqual, ngaydau );
            DevExpress.XtraCharts.DataFilter dataFilter2 = new DevExpress.XtraCharts.DataFilter("NgayXeVe", "System.DateTime", DataFilterCondition.LessThanOrEqual, ngaycuoi);

            // change Series Data Filter
            this.WebChartControl1.Series[0].LabelsVisibility = DevExpress.Utils.DefaultBoolean.True; 
            // And mode requires both filters to hold, which gives an inclusive range.
            this.WebChartControl1.Series[0].DataFiltersConjunctionMode = ConjunctionTypes.And;
            this.WebChartControl1.Series[0].DataFilters.Clear();
            this.WebChartControl1.Series[0].DataFilters.AddRange(new DevExpress.XtraCharts.DataFilter[] { dataFilter1, dataFilter2 });

            this.WebChartControl1.Series[1].LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
            this.WebChartControl1.Series[1].DataFiltersConjunctionMode = ConjunctionTypes.And;
            this.WebChartControl1.Series[1].DataFilters.Clear();
            this.WebChartControl1.Series[1].DataFilters.AddRange(new DevExpress.XtraCharts.DataFilter[] { dataFilter1, dataFilter2 });
            // Each DateTime goes between # delimiters in its default string form.
            string filtr = string.Format("[NgayXeVe] >= #{0}# AND [NgayXeVe] <= #{1}#", ngaydau, ngaycuoi); 
            ASPxGridView1.FilterExpression = filtr;
        }
        protected void ASPxButton1_Click(object sender, EventArgs e)
        {
            // ASP.NET raises change events before the click event, so a changed editor's text is
            // already here; otherwise the editor's current text is read.
            if (ngaybd == null)
                ngaybd = ASPxDateEdit1.Text;
            if (ngaykt == null)
                ngaykt = ASPxDateEdit2.Text;
            string filtr = string.Format("[NgayXeVe] >= #{0}# AND [NgayXeVe] <= #{1}#", ngaybd, ngaykt);

            this.ASPxGridView1.FilterExpression = filtr;

            DevExpress.XtraCharts.DataFilter dataFilter1 = new DevExpress.XtraCharts.DataFilter("NgayXeVe", "System.DateTime", DataFilterCondition.GreaterThanOrEqual, ngaybd);
            DevExpress.XtraCharts.DataFilter dataFilter2 = new DevExpress.XtraCharts.DataFilter("NgayXeVe", "System.DateTime", DataFilterCondition.LessThanOrEqual, ngaykt);

            // change Series Data Filter
            this.WebChartControl1.Series[0].DataFiltersConjunctionMode = ConjunctionTypes.And;
            this.WebChartControl1.Series[0].DataFilters.Clear();
            this.WebChartControl1.Series[0].DataFilters.AddRange(new DevExpress.XtraCharts.DataFilter[] { dataFilter1, dataFilter2 });

            this.WebChartControl1.Series[1].DataFiltersConjunctionMode = ConjunctionTypes.And;
            this.WebChartControl1.Series[1].DataFilters.Clear();
            this.WebChartControl1.Series[1].DataFilters.AddRange(new DevExpress.XtraCharts.DataFilter[] { dataFilter1, dataFilter2 });


            
        }
        /// <summary>
        /// Stores the new start text for ASPxButton1_Click within the same postback.
        /// </summary>
        protected void ASPxDateEdit1_DateChanged(object sender, EventArgs e)
        {
            ngaybd = ASPxDateEdit1.Text;
        }
        protected void ASPxDateEdit2_DateChanged(object sender, EventArgs e)
        {
            ngaykt = ASPxDateEdit2.Text;
        }
    }
}

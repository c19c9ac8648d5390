// Stand-in for DevExpress (which can't be had here): holds only what the project uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Internal;

namespace DevExpress.XtraCharts.Web
{
    /// <summary>
    /// A chart, rendered as plain HTML: one table per series listing its points (argument, value),
    /// taken from the rows of DataSource or of the data source control named by DataSourceID.
    /// Markup lists the series in <Series>.
    /// </summary>
    [ParseChildren(true), PersistChildren(false)]
    public class WebChartControl : WebControl
    {
        object dataSource;
        List<object> rows;

        public WebChartControl() : base(HtmlTextWriterTag.Div) { }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public SeriesCollection Series { get; } = new SeriesCollection();

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; rows = null; }
        }

        [DefaultValue("")]
        public string DataSourceID
        {
            get { return (string)ViewState["DataSourceID"] ?? string.Empty; }
            set { ViewState["DataSourceID"] = value; rows = null; }
        }

        /// <summary>Selects the chart's rows.</summary>
        public override void DataBind()
        {
            OnDataBinding(EventArgs.Empty);
            rows = dataSource == null && DataSourceID.Length == 0
                ? new List<object>()
                : DataRows.Select(this, dataSource, dataSource == null ? DataSourceID : null, null, out _);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (rows == null) DataBind();
        }

        /// <summary>
        /// Each series appears only as a plain table of its points. A real WebChartControl draws
        /// the chart as a picture, so diagram, axes and point labels never show here.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (rows == null) DataBind();
            foreach (Series series in Series)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Border, "1");
                writer.AddStyleAttribute(HtmlTextWriterStyle.BorderCollapse, "collapse");
                writer.RenderBeginTag(HtmlTextWriterTag.Table);
                writer.RenderBeginTag(HtmlTextWriterTag.Caption);
                writer.WriteEncodedText(series.Name ?? string.Empty);
                writer.RenderEndTag();
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                writer.RenderBeginTag(HtmlTextWriterTag.Th);
                writer.WriteEncodedText(series.ArgumentDataMember ?? string.Empty);
                writer.RenderEndTag();
                writer.RenderBeginTag(HtmlTextWriterTag.Th);
                writer.WriteEncodedText(series.ValueDataMembersSerializable ?? string.Empty);
                writer.RenderEndTag();
                writer.RenderEndTag();
                foreach (KeyValuePair<object, object> point in series.Points(rows))
                {
                    writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    writer.WriteEncodedText(DataRows.Format(point.Key));
                    writer.RenderEndTag();
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    writer.WriteEncodedText(DataRows.Format(point.Value));
                    writer.RenderEndTag();
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
            }
        }
    }
}

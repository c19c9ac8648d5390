// Stand-in for DevExpress (which can't be had here): holds only what the project uses.
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.Web
{
    /// <summary>Shows a report: here a div with the report's document as preformatted plain text.</summary>
    public class ASPxDocumentViewer : WebControl
    {
        public ASPxDocumentViewer() : base(HtmlTextWriterTag.Div) { }

        public XtraReport Report { get; set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (Report == null) return;
            writer.RenderBeginTag(HtmlTextWriterTag.Pre);
            foreach (string line in Report.DocumentLines)
            {
                writer.WriteEncodedText(line);
                writer.WriteLine();
            }
            writer.RenderEndTag();
        }
    }
}

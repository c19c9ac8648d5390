namespace IXROLIX
{
    public partial class ConsolManifest
    {
        protected global::DevExpress.XtraReports.Web.ASPxDocumentViewer ASPxDocumentViewer1;
    }
}

namespace IXROLIX
{
    public partial class BCSLXuatKho
    {
        protected global::DevExpress.XtraReports.Web.ASPxDocumentViewer ASPxDocumentViewer1;
    }
}

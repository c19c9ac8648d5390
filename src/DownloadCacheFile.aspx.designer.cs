namespace IXROLIX
{
    public partial class DownloadCacheFile
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}

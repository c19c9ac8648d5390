namespace IXROLIX
{
    public partial class KHMK
    {
        protected global::System.Web.UI.WebControls.Button btnDownloadKeHoachKH;
    }
}

namespace IXROLIX
{
    public partial class DNNCHECK
    {
        protected global::System.Web.UI.WebControls.Literal ltrTieuDe;
        protected global::System.Web.UI.WebControls.Literal ltrDNNCHECK;
    }
}

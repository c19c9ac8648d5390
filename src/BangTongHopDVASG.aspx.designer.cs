namespace IXROLIX
{
    public partial class BangTongHopDVASG
    {
        protected global::System.Web.UI.WebControls.Button btnTruyVan;
    }
}

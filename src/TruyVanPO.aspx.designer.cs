namespace IXROLIX
{
    public partial class TruyVanPO
    {
        protected global::System.Web.UI.WebControls.Literal ltrTrial;
    }
}

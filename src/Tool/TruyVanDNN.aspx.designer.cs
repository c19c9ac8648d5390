namespace IXROLIX.Tool
{
    public partial class TruyVanDNN
    {
        protected global::System.Web.UI.WebControls.Literal ltrTrial;
    }
}

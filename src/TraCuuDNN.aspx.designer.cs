namespace IXROLIX
{
    public partial class TraCuuDNN
    {
        protected global::System.Web.UI.WebControls.Literal ltrTrial;
    }
}

namespace IXROLIX
{
    public partial class inlabel
    {
        protected global::System.Web.UI.WebControls.Button btnPrint;
    }
}

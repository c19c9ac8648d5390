namespace IXROLIX
{
    public partial class WebForm2
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.TextBox txtInp;

        protected global::System.Web.UI.WebControls.Button btnInp;

        protected global::System.Web.UI.WebControls.Literal ltrMessenger;

        protected global::System.Web.UI.WebControls.Literal ltrTHead;

        protected global::System.Web.UI.WebControls.Literal ltrResult;
    }
}

namespace IXROLIX
{
    public partial class NhapDaiLy
    {
        protected global::System.Web.UI.WebControls.Button Button2;
        protected global::System.Web.UI.WebControls.Button Button3;
        protected global::System.Web.UI.HtmlControls.HtmlInputText MAWB;
        protected global::System.Web.UI.HtmlControls.HtmlInputText DEST;
        protected global::System.Web.UI.HtmlControls.HtmlInputText FLIGHT;
        protected global::System.Web.UI.HtmlControls.HtmlInputText DATE;
        protected global::System.Web.UI.HtmlControls.HtmlInputText TIME;
        protected global::System.Web.UI.HtmlControls.HtmlInputText ESTPLT;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.TextBox TextBoxDT;
        protected global::System.Web.UI.WebControls.TextBox TextBoxEDIT;
        protected global::System.Web.UI.WebControls.TextBox TextBoxGN;
    }
}

namespace IXROLIX
{
    public partial class Thoat
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}

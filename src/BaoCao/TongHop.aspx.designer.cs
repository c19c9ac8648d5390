namespace IXROLIX.BaoCao
{
    public partial class TongHop
    {
        protected global::System.Web.UI.WebControls.Literal ltrSOW;

        protected global::System.Web.UI.WebControls.Literal ltrECSAF;

        protected global::System.Web.UI.WebControls.Literal ltrICSAF;

        protected global::System.Web.UI.WebControls.Literal ltrEWH;

        protected global::System.Web.UI.WebControls.Literal ltrES;

        protected global::System.Web.UI.WebControls.Literal ltrEAIA;

        protected global::System.Web.UI.WebControls.Literal ltrEDYEAR;

        protected global::System.Web.UI.WebControls.Literal ltrEDMONTH;
    }
}

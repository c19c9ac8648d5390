namespace IXROLIX
{
    public partial class BangChamCong
    {
        protected global::System.Web.UI.WebControls.Literal ltrNVSaiCong;
        protected global::System.Web.UI.WebControls.Literal ltrDscong;
        protected global::System.Web.UI.WebControls.Literal ltrDSNVSAICONG;
    }
}

namespace IXROLIX
{
    public partial class KiemSoatHSC
    {
        protected global::System.Web.UI.WebControls.TextBox txtNhapDNN;
        protected global::System.Web.UI.WebControls.Button btnNhapDNN;
        protected global::System.Web.UI.WebControls.Literal ltrTenBaoCao;
        protected global::System.Web.UI.WebControls.Literal ltrNhapDNN;
    }
}

namespace IXROLIX
{
    public partial class ReportHaiQuan
    {
        protected global::System.Web.UI.WebControls.TextBox txtTuNgay;
        protected global::System.Web.UI.WebControls.TextBox txtDenNgay;
        protected global::System.Web.UI.WebControls.Button btnNhap;
        protected global::System.Web.UI.WebControls.Button btnXuat;
        protected global::System.Web.UI.WebControls.Button btnTonKho;
        protected global::System.Web.UI.WebControls.Literal ltrTB;
    }
}

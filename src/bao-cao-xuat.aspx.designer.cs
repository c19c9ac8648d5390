namespace IXROLIX
{
    public partial class XuatBaoCao
    {
        protected global::System.Web.UI.WebControls.DropDownList ddlTenBC;
        protected global::System.Web.UI.WebControls.DropDownList ddlFWD1;
        protected global::System.Web.UI.WebControls.TextBox txtTuNgay;
        protected global::System.Web.UI.WebControls.TextBox txtDenNgay;
        protected global::System.Web.UI.WebControls.Button btnShow;
        protected global::System.Web.UI.WebControls.Literal ltrTB;
    }
}

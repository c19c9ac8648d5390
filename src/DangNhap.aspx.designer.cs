namespace IXROLIX
{
    public partial class DangNhap
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox taikhoan;
        protected global::System.Web.UI.WebControls.TextBox matkhau;
        protected global::System.Web.UI.WebControls.CheckBox cbRememberMe;
        protected global::System.Web.UI.WebControls.Button btnDangNhap;
        protected global::System.Web.UI.WebControls.Label lbAlert;
    }
}

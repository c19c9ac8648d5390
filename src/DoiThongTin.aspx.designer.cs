namespace IXROLIX
{
    public partial class DoiThongTin
    {
        protected global::System.Web.UI.WebControls.LinkButton lbThayDoi;
        protected global::System.Web.UI.WebControls.LinkButton lbHuy;
        protected global::System.Web.UI.WebControls.TextBox txtID;
        protected global::System.Web.UI.WebControls.TextBox txtMaNhanVien;
        protected global::System.Web.UI.WebControls.TextBox txtTenTaiKhoan;
        protected global::System.Web.UI.WebControls.TextBox txtTenNhanVien;
        protected global::System.Web.UI.WebControls.TextBox txtMatKhauMoi;
        protected global::System.Web.UI.WebControls.TextBox txtXacNhanMatKhauMoi;
    }
}

namespace IXROLIX.Control
{
    public partial class PopupTTHX
    {
        protected global::DevExpress.Web.ASPxPopupControl ASPxPopupControl1;

        protected global::System.Web.UI.WebControls.TextBox txtMAWB;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::System.Web.UI.WebControls.CheckBox ckbDaGiaoHang;

        protected global::System.Web.UI.WebControls.TextBox txtNgayGiaoHang;

        protected global::System.Web.UI.WebControls.TextBox txtGioGiaoHang;

        protected global::System.Web.UI.WebControls.Label Label2;

        protected global::System.Web.UI.WebControls.CheckBox ckbDaGiaoDOC;

        protected global::System.Web.UI.WebControls.TextBox txtNgayGiaoDOC;

        protected global::System.Web.UI.WebControls.TextBox txtGioGiaoDOC;

        protected global::System.Web.UI.WebControls.Button btncapnhat;
    }
}

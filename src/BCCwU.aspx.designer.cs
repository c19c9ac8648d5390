namespace IXROLIX
{
    public partial class BCCwU
    {
        protected global::System.Web.UI.WebControls.Label lblUID;
        protected global::System.Web.UI.WebControls.Label lblNVID;
        protected global::System.Web.UI.WebControls.Label lblTenNV;
        protected global::System.Web.UI.WebControls.Label lblPhong;
        protected global::System.Web.UI.WebControls.Label lblSex;
        protected global::System.Web.UI.WebControls.Label lblDoB;
        protected global::System.Web.UI.WebControls.Label lblChucDanh;
        protected global::System.Web.UI.WebControls.Label lblSDT;
        protected global::System.Web.UI.WebControls.Label lblGhiChu;
        protected global::System.Web.UI.WebControls.DropDownList ddlDSCCKhac;
        protected global::System.Web.UI.WebControls.Button btnChonThang;
        protected global::System.Web.UI.WebControls.Literal LiteralCCwU;
        protected global::System.Web.UI.WebControls.Literal LiteralDSCCwU;
        protected global::DevExpress.Web.ASPxPopupControl popupdelete;
        protected global::System.Web.UI.WebControls.TextBox txtdelGetIOID;
        protected global::System.Web.UI.WebControls.DropDownList ddlIO;
        protected global::System.Web.UI.WebControls.Button btnSua;
        protected global::System.Web.UI.WebControls.Button btnXoa;
        protected global::System.Web.UI.WebControls.Button btnHuyXoa;
        protected global::DevExpress.Web.ASPxPopupControl popupthemcc;
        protected global::System.Web.UI.WebControls.DropDownList ddlThemCC;
        protected global::System.Web.UI.WebControls.TextBox txtNgay;
        protected global::System.Web.UI.WebControls.TextBox txtGio;
        protected global::System.Web.UI.WebControls.Button btnThem;
        protected global::System.Web.UI.WebControls.Button btnHuyThem;
    }
}

namespace IXROLIX
{
    public partial class NhapGTK
    {
        protected global::System.Web.UI.WebControls.Button btnLuu;
        protected global::System.Web.UI.WebControls.TextBox txt1;
        protected global::System.Web.UI.WebControls.TextBox txt2;
        protected global::System.Web.UI.WebControls.TextBox txt3;
        protected global::System.Web.UI.WebControls.TextBox txtTuNgay;
        protected global::System.Web.UI.WebControls.TextBox txtDenNgay;
        protected global::System.Web.UI.WebControls.Button btnXem;
        protected global::System.Web.UI.WebControls.Literal LiteralTable;
        protected global::DevExpress.Web.ASPxPopupControl popuptk;
        protected global::DevExpress.Web.ASPxPanel Panel1;
        protected global::System.Web.UI.WebControls.TextBox txtCDID;
        protected global::System.Web.UI.WebControls.Label lblDNN;
        protected global::System.Web.UI.WebControls.TextBox txtNgayTK;
        protected global::System.Web.UI.WebControls.TextBox txtGioTK;
        protected global::System.Web.UI.WebControls.Button btnCapNhat;
        protected global::System.Web.UI.WebControls.Button btnDel;
    }
}

namespace IXROLIX
{
    public partial class DVAIPS
    {
        protected global::System.Web.UI.WebControls.TextBox txtDVAIPSID;
        protected global::System.Web.UI.WebControls.TextBox txtBienKiemSoat;
        protected global::System.Web.UI.WebControls.TextBox txtThoiGianYeuCau;
        protected global::System.Web.UI.WebControls.TextBox txtThoiGianYeuCauTime;
        protected global::System.Web.UI.WebControls.TextBox txtThoiGianXeDen;
        protected global::System.Web.UI.WebControls.TextBox txtThoiGianXeDenTime;
        protected global::System.Web.UI.WebControls.DropDownList ddlLyDo;
        protected global::System.Web.UI.WebControls.DropDownList ddlCanBo;
        protected global::System.Web.UI.WebControls.TextBox txtGhiChu;
        protected global::System.Web.UI.WebControls.Button btnThem;
        protected global::System.Web.UI.WebControls.Button btnCapNhat;
        protected global::System.Web.UI.WebControls.Literal ltrDVAIPS;
        protected global::DevExpress.Web.ASPxPopupControl popupxoa;
        protected global::System.Web.UI.WebControls.Button btnXoaBKS;
    }
}

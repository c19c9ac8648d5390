namespace IXROLIX
{
    public partial class TrangThaiHangXuat
    {
        protected global::System.Web.UI.WebControls.Literal ltrHXViTri;
        protected global::System.Web.UI.WebControls.Literal ltrGetKiemTon;
        protected global::System.Web.UI.WebControls.Literal ltrSaiKienSo;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor abchx;
        protected global::System.Web.UI.WebControls.Literal LiteralSTTVSIP;
        protected global::System.Web.UI.WebControls.Literal LiteralSTTNB;
        protected global::System.Web.UI.WebControls.Literal LiteralSTTYP;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView6;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSourceHangChuaTaoPhieuCan;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView2;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSourceHangDaTaoPhieuCan;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView3;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSourceHangDaDuyetPhieuCan;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView4;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSourceHangDaGhepXe;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSourceHangDaChayTrenDuong;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView7;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSourceHangDaDenSanBay;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView5;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSourceHangDaGiaoXong;
        protected global::DevExpress.Web.ASPxPopupControl ASPxPopupControl1;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel3;
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateNgayDau;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel4;
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateNgayCuoi;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel5;
        protected global::DevExpress.Web.ASPxComboBox ASPxComboBox2;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel6;
        protected global::DevExpress.Web.ASPxComboBox ASPxComboBox1;
        protected global::DevExpress.Web.ASPxButton ASPxButton1;
        protected global::System.Web.UI.WebControls.Label lbUID;
    }
}

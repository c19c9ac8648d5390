namespace IXROLIX
{
    public partial class QuanLyKHVC2
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor iDSDNN;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor iTVDNN;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor iTVHX;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor iInputEcel;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelPcs;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelSkid;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelMAWBsk;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelkt;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelexpYpcs;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelexppcs;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelSKY;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelSK;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelKgs;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelCarton;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelMAWBtl;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel2;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelexpYkgs;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelexpkgs;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelTLY;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelTL;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView6;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSourceHangChuaTaoPhieuCan;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView21;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSourceHangDaTaoPhieuCan;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView31;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSourceHangDaDuyetPhieuCan;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView41;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSourceHangDaGhepXe;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView51;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSourceHangDaChayTrenDuong;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView7;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSourceHangDaDenSanBay;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView5;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSourceHangDaGiaoXong;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
    }
}

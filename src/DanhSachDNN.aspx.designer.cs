namespace IXROLIX
{
    public partial class DanhSachDNN
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl txtDSDNN;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton iDNNKC;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton iDNNKM;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton iTCDL;
        protected global::DevExpress.XtraReports.Web.ASPxDocumentViewer ASPxDocumentViewer1;
        protected global::System.Web.UI.WebControls.Literal LiteralTinh;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell thSoShippment;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell thModel;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell thDNN;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell thKienSo;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell thSoKien;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell thTrongLuong;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell thKichThuoc;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell thViTri;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell thSoKhoi;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell thNgayNhap;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell thGioNhap;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell thGhiChuDNN;
        protected global::System.Web.UI.WebControls.Literal LiteralDSDNN;
    }
}

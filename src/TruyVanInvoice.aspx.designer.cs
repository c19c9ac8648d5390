namespace IXROLIX
{
    public partial class TruyVanInvoice
    {
        protected global::System.Web.UI.WebControls.Literal ltrTrial;
        protected global::DevExpress.Web.ASPxMemo txtListDanhSachDNN;
        protected global::System.Web.UI.WebControls.Button btnTruyVan;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell thSoShippment;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell thModel;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell thDNN;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell thKienSo;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell thSoKien;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell thTrongLuong;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell thKichThuoc;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell thViTri;
        protected global::System.Web.UI.WebControls.Literal ltrTVDNN;
    }
}

namespace IXROLIX
{
    public partial class DoThiXuatHang
    {
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit1;
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit2;
        protected global::DevExpress.Web.ASPxButton ASPxButton1;
        protected global::DevExpress.XtraCharts.Web.WebChartControl WebChartControl1;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
    }
}

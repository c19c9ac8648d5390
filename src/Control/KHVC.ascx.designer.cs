namespace IXROLIX.Control
{
    public partial class KHVC
    {
        protected global::DevExpress.Web.ASPxGridView ASPxGridView1;

        protected global::DevExpress.Web.GridViewCommandColumnCustomButton BtnEdit;

        protected global::DevExpress.Web.GridViewCommandColumnCustomButton BtnPrint;

        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSourceQLKHVC;
    }
}

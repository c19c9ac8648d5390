namespace IXROLIX
{
    public partial class TruyVanHangXuat
    {
        protected global::DevExpress.Web.ASPxTextBox ASPxtxtSoMaWB;
        protected global::System.Web.UI.WebControls.Button btnLoc;
        protected global::DevExpress.Web.ASPxGridView ASPxGridViewTVHX;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSourceTVHX;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSourceCTTVHX;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel5;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox5;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel6;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox6;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel7;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox7;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel8;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox8;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel9;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox9;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel10;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox10;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel11;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox11;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel12;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox12;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel13;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox13;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel14;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox14;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel15;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox15;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel16;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox16;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel17;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox17;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel18;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox18;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel19;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel20;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox19;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel21;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox20;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel22;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox21;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel23;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox22;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel24;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox23;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl tvhxav;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel25;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox24;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel26;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox25;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel27;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox26;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel28;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox27;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel29;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel30;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox28;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel31;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox29;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel32;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox30;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel33;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBox31;
    }
}

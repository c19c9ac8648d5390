namespace IXROLIX
{
    public partial class HangDaVeKho
    {
        protected global::DevExpress.Web.ASPxLabel ASPxLabelANShipment;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelANPcs;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelANKgs;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelAN1Shipment;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelAN1Pcs;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelAN1Kgs;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelx1;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelx2;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelx3;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelx4;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelx5;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelx6;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelx7;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelx8;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelx9;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelx10;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelx11;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelx12;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelx13;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelx14;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelx15;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelx16;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelx17;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelx18;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelx19;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelx20;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelx21;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelx22;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelx23;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelx24;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView2;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView3;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView4;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView5;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView6;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView7;
    }
}

namespace IXROLIX
{
    public partial class ViTri
    {
        protected global::System.Web.UI.WebControls.Literal LiteralVT;
        protected global::System.Web.UI.WebControls.HyperLink HyperLink1;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelPcs;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelSkid;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelMAWBsk;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelkt;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelexpYpcs;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel1;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelDHLpcs;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelAGIpcs;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelSCKpcs;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelEIpcs;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelDAMpcs;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelSKY;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelSK;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelKgs;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelCarton;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelMAWBtl;
        protected global::DevExpress.Web.ASPxLabel ASPxLabel2;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelexpYkgs;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelexpkgs;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelDHLkgs;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelAGIkgs;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelSCKkgs;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelEIkgs;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelDAMkgs;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelTLY;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelTL;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelViTri;
        protected global::System.Web.UI.WebControls.Literal LiteralTable;
    }
}

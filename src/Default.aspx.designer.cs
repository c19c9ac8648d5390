namespace IXROLIX
{
    public partial class Default
    {
        protected global::DevExpress.Web.ASPxDockZone ASPxDockZone1;
    }
}

namespace IXROLIX.UC
{
    public partial class ThongBao
    {
        protected global::System.Web.UI.ScriptManager ScriptManagerUCTB;

        protected global::System.Web.UI.Timer TimerUCTB;

        protected global::System.Web.UI.UpdatePanel UpdatePanelUCTB;

        protected global::System.Web.UI.WebControls.Literal LiteralUCTB;
    }
}

using DevExpress.XtraReports.UI;
using IXROLIX.cs;

namespace IXROLIX.Report
{
    /// <summary>
    /// Consol manifest: the HAWB lines of the MAWBs; ConsolManifest.aspx filters it to one MAWB.
    /// </summary>
    public class XtraReportCM : XtraReport
    {
        private XRLabel xrLabelTitle = new XRLabel { Text = "CONSOL MANIFEST" };

        public XtraReportCM()
        {
            DataSource = new SIUD().ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_OPS_CONSOL_MANIFEST", "s", null, null);
        }
    }
}

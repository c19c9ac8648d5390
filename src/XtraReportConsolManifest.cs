using DevExpress.XtraReports.UI;
using IXROLIX.cs;

namespace IXROLIX
{
    /// <summary>The DNN list of DanhSachDNN as a report: the pieces in the warehouse; the page filters the rows.</summary>
    public class XtraReportConsolManifest : XtraReport
    {
        public XtraReportConsolManifest()
        {
            System.Data.DataSet ds = new SIUD().ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_ConsolManifestDNN", "s", new System.Collections.Generic.List<string>(), new System.Collections.Generic.List<string>());
            if (ds != null && ds.Tables.Count > 0)
                DataSource = ds.Tables[0];
        }
    }
}

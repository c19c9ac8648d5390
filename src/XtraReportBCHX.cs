using DevExpress.XtraReports.UI;
using IXROLIX.cs;

namespace IXROLIX
{
    /// <summary>The export volume report of BCSLXuatKho: the MAWBs that left the warehouse; the page sets the period labels and filters the rows.</summary>
    public class XtraReportBCHX : XtraReport
    {
        public XRLabel xrLabel20 = new XRLabel();
        public XRLabel xrLabel22 = new XRLabel();

        public XtraReportBCHX()
        {
            Pr pr = new Pr();
            pr.BaoCaoHangXuat_Parameter("0", "1900-01-01", "9999-12-31", "ALL");
            System.Data.DataSet ds = new SIUD().ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_BaoCaoHangXuat", "swp", pr.pname, pr.pvalue);
            if (ds != null && ds.Tables.Count > 0)
                DataSource = ds.Tables[0];
        }
    }
}

/*
 * Runs the WebBaoCao procedure on the cargo connection for a report name and a date range,
 * returning its DataSet.
 */
using System.Data;

namespace IXROLIX.cs
{
    public class ConnReturnDS
    {
        public DataSet ReturnDS(string baocao, string tungay, string denngay)
        {
            Pr pr = new Pr();
            pr.WebBaoCaoParameter(baocao, tungay, denngay, "");
            return new SIUD().ScripSIUD(HamDungChung._connectionStringCARGO, "WebBaoCao", "swp", pr.pname, pr.pvalue);
        }
    }
}

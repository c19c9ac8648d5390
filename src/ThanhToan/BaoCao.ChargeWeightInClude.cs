/*
 * Declares a plain data holder nested in the BaoCao page. It carries two decimal amounts and four
 * text fields, and has no behaviour of its own.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using IXROLIX.cs;
using Newtonsoft.Json;

namespace IXROLIX.ThanhToan
{
    public partial class BaoCao : System.Web.UI.Page
    {

        public class ChargeWeightInClude
        {
            public decimal DGR { get; set; }
            public decimal BG { get; set; }
            public string MaKho { get; set; }
            public string DaiLy { get; set; }
            public string FactoryIXROLIX { get; set; }
            public string GhiChu { get; set; }
        }


    }
}

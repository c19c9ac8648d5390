/*
 * Shows a master grid of weighing records and a detail grid driven by a SoMaWB value kept in
 * Session. A detail-grid callback reads SoMaWB from a master row, stores it, and rebinds the
 * detail grid; later page loads rebind from that stored value.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using System.Web.UI.HtmlControls;

namespace IXROLIX
{

    public class QuanLyPhieuCan : System.Web.UI.Page
    {
        protected ASPxGridView ASPxGridViewQLPC;
        protected ASPxGridView ASPxGridViewCTPC;
        protected SqlDataSource SqlDataSourceCTPhieuCan;
        protected SqlDataSource SqlDataSourcePhieuCan;

        /// <summary>
        /// Computed per request from the server clock in the current culture's short date format,
        /// so the first-load filter text follows that culture.
        /// </summary>
        string datetoday = DateTime.Now.ToShortDateString();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                ASPxGridViewQLPC.AutoFilterByColumn(ASPxGridViewQLPC.Columns["NgayLamSLI"], datetoday);
            }
            if (Session["SoMaWB"] != null) //Kiểm tra sẽ tránh lỗi khi ViewDetails tuy nhiên sẽ không xuất thông tin Chi Tiết Phiếu Cân đầu tiên. 
            {
                ASPxGridViewCTPC.DataSource = SqlDataSourceCTPhieuCan;
                ASPxGridViewCTPC.DataBind();
            }

        }



        protected void ASPxGridViewCTPC_CustomCallback(object sender, ASPxGridViewCustomCallbackEventArgs e)
        {
            // e.Parameters must parse as an integer row index; otherwise Convert.ToInt32 throws.
            object SoMaWB = ASPxGridViewQLPC.GetRowValues(Convert.ToInt32(e.Parameters), "SoMaWB");
            Session["SoMaWB"] = SoMaWB;
            ASPxGridViewCTPC.DataSource = SqlDataSourceCTPhieuCan;
            // Returns to page one so a page index from the previous selection doesn't carry over.
            ASPxGridViewCTPC.PageIndex = 0;
            ASPxGridViewCTPC.DataBind();
        }

        protected void ASPxGridViewQLPC_CustomCallback(object sender, ASPxGridViewCustomCallbackEventArgs e)
        {
        }

    }
}

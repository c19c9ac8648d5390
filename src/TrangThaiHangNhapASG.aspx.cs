/*
 * Declares an ASP.NET Web Forms page that holds seven DevExpress ASPxGridView fields, each listed
 * beside a SqlDataSource field, and runs no code of its own when it loads.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.XtraReports.UI;
using DevExpress.XtraCharts;
using IXROLIX.cs;
using System.Net.Http;
using System.Net.Http.Headers;

namespace IXROLIX
{
    public class TrangThaiHangNhapASG : System.Web.UI.Page
    {
        /// <summary>
        /// Left empty, so every request, postbacks included, passes through without setting data
        /// sources, filters or grid state here.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Protected so ASP.NET can assign each field to the page control whose ID matches the
        /// field name; renaming a field breaks that link.
        /// </summary>
        protected DevExpress.Web.ASPxGridView ASPxGridView6;
        protected System.Web.UI.WebControls.SqlDataSource SqlDataSourceHangDaCoMatTaiSanBay;
        protected DevExpress.Web.ASPxGridView ASPxGridView5;
        protected System.Web.UI.WebControls.SqlDataSource SqlDataSourceWebKeHoachLayHang;
        protected DevExpress.Web.ASPxGridView ASPxGridView7;
        protected System.Web.UI.WebControls.SqlDataSource SqlDataSourceWebHangDangVeKhoIXROLIX;
        protected DevExpress.Web.ASPxGridView ASPxGridView1;
        protected System.Web.UI.WebControls.SqlDataSource SqlDataSourceHangVeKho;
        protected DevExpress.Web.ASPxGridView ASPxGridView2;
        protected System.Web.UI.WebControls.SqlDataSource SqlDataSourceHQ;
        protected DevExpress.Web.ASPxGridView ASPxGridView3;
        protected System.Web.UI.WebControls.SqlDataSource SqlDataSourceDuocGiao;
        protected DevExpress.Web.ASPxGridView ASPxGridView4;
        protected System.Web.UI.WebControls.SqlDataSource SqlDataSourceGiaoXong;
    }
}

/*
 * Serves a report to page script. Nothing happens when the page loads. The static web method
 * getBaoCaoHangXuat takes three filter values from an ajaxGet3 object and runs the stored
 * procedure Web_S_BaoCaoHangXuatASG on the CARGO connection through SIUD.ScripSIUD. It returns
 * each row of the first result table as a BaoCaoHangXuat object. No state carries over between
 * calls, because each call builds its own parameter holder and data set.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using DevExpress.XtraReports.UI;
using DevExpress.XtraCharts;
using IXROLIX.cs;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Services;
using DevExpress.Web;
using System.Web.Script.Services;

namespace IXROLIX
{
    public class TrangThaiHangXuatASG : System.Web.UI.Page
    {
        int chonbc;
        int chondl;
        string tngaydau;
        string tngaycuoi;

        /// <summary>
        /// Holds one report row. Every property is the trimmed string form of the column with the
        /// same name, so counts, weights, dates and times reach the client as text. A DBNull column
        /// becomes an empty string.
        /// </summary>
        public class BaoCaoHangXuat
        {
            public string SoMaWB { get; set; }
            public string SoKien { get; set; }
            public string TrongLuong { get; set; }
            public string ChuyenBay { get; set; }
            public string NgayBayBK { get; set; }
            public string TenHang { get; set; }
            public string BKSXeXuat { get; set; }
            public string NgayXuat { get; set; }
            public string GioXuat { get; set; }
            public string MaPV { get; set; }
            public string FWD { get; set; }
            public string Warehouse { get; set; }
        }

        protected DevExpress.Web.ASPxGridView ASPxGridView2;
        protected System.Web.UI.WebControls.SqlDataSource SqlDataSourceHangDaTaoPhieuCan;
        protected DevExpress.Web.ASPxGridView ASPxGridView3;
        protected System.Web.UI.WebControls.SqlDataSource SqlDataSourceHangDaDuyetPhieuCan;
        protected DevExpress.Web.ASPxGridView ASPxGridView4;
        protected System.Web.UI.WebControls.SqlDataSource SqlDataSourceHangDaGhepXe;
        protected DevExpress.Web.ASPxGridView ASPxGridView1;
        protected System.Web.UI.WebControls.SqlDataSource SqlDataSourceHangDaChayTrenDuong;
        protected DevExpress.Web.ASPxGridView ASPxGridView7;
        protected System.Web.UI.WebControls.SqlDataSource SqlDataSourceHangDaDenSanBay;
        protected DevExpress.Web.ASPxGridView ASPxGridView5;
        protected System.Web.UI.WebControls.SqlDataSource SqlDataSourceHangDaGiaoXong;
        string ngaydau = null, ngaycuoi = null, io = "";
        int demvsip = 0, demnb = 0, demyp = 0, demtongvsip = 0, demtongnb = 0, demtongyp = 0;
        string diadiem = "", uid = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
            }
        }

        static private SIUD siud = new SIUD();

        /// <summary>
        /// WebMethod together with a JSON ScriptMethod makes this static method callable by POST
        /// from page script. The returned list is serialized to a JSON array with one object per
        /// row.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<BaoCaoHangXuat> getBaoCaoHangXuat(HamDungChung.ajaxGet3 ajaxGet3)
        {
            List<BaoCaoHangXuat> baoCaoHangXuat = new List<BaoCaoHangXuat>();
            DataSet ds = new DataSet();
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            // Fills pr.pname and pr.pvalue with a leading "0" followed by get1, get2 and get3 in
            // that order. The client must send its three values in the order the procedure reads
            // them.
            pr.BaoCaoHangXuat_Parameter("0", ajaxGet3.get1, ajaxGet3.get2, ajaxGet3.get3);
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_BaoCaoHangXuatASG", "swp", pr.pname, pr.pvalue);
            // Only the first table of the result is read. When it has no rows, the loop does not
            // run and an empty list is returned instead of an error.
            for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    baoCaoHangXuat.Add(new BaoCaoHangXuat
                    {
                        SoMaWB = ds.Tables[0].Rows[k]["SoMaWB"].ToString().Trim(),
                        SoKien = ds.Tables[0].Rows[k]["SoKien"].ToString().Trim(),
                        TrongLuong = ds.Tables[0].Rows[k]["TrongLuong"].ToString().Trim(),
                        NgayBayBK = ds.Tables[0].Rows[k]["NgayBayBK"].ToString().Trim(),
                        TenHang = ds.Tables[0].Rows[k]["TenHang"].ToString().Trim(),
                        BKSXeXuat = ds.Tables[0].Rows[k]["BKSXeXuat"].ToString().Trim(),
                        NgayXuat = ds.Tables[0].Rows[k]["NgayXuat"].ToString().Trim(),
                        GioXuat = ds.Tables[0].Rows[k]["GioXuat"].ToString().Trim(),
                        MaPV = ds.Tables[0].Rows[k]["MaPV"].ToString().Trim(),
                        FWD = ds.Tables[0].Rows[k]["FWD"].ToString().Trim(),
                        ChuyenBay = ds.Tables[0].Rows[k]["ChuyenBay"].ToString().Trim(),
                        Warehouse = ds.Tables[0].Rows[k]["Warehouse"].ToString().Trim(),
                    });
                }
            }
            return baoCaoHangXuat;
        }
    }
}

/*
 * Supplies two notice strings from the ERP database. Each method runs a stored procedure and reads
 * only the first row of its first two result tables, putting the first into ttsbd and the second
 * into hc. loadDataFreight builds text with a prefix from DESCRIPT and NGAYTHONGBAO, while
 * loadDataFreightNew calls a different procedure and passes DESCRIPT through unchanged. An empty
 * table gives an empty string for that field.
 */
using System;
using System.Web.UI;
using IXROLIX.cs;
using System.Data;
using System.Collections.Generic;
using System.Web.Services;

namespace IXROLIX
{
    public partial class tttc : Page
    {
        private static SIUD siud = new SIUD();
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static HamDungChung.responseDataToTable loadDataFreight(HamDungChung.ajaxGet ajaxGet)
        {
            SIUD siud = new SIUD();
            Pr pr = new Pr();
            pr.IUParameter("0");
            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringERP, "LoadBaoCao_TTTCShow_new", "swp", pr.pname, pr.pvalue);
            // Only row 0 is read, so if the procedure returns three rows the other two are
            // dropped. Concatenating a DBNull column adds nothing, since its text is empty.
            var htmlh = ds.Tables[0].Rows.Count == 0 ? "" : "Thông báo trễ chuyến: " + ds.Tables[0].Rows[0]["DESCRIPT"] + ". Ngày dự kiến" + ds.Tables[0].Rows[0]["NGAYTHONGBAO"];
            var htmlh2 = ds.Tables[1].Rows.Count == 0 ? "" : "Thông báo hủy chuyến: " + ds.Tables[1].Rows[0]["DESCRIPT"] + ". Ngày dự kiến" + ds.Tables[1].Rows[0]["NGAYTHONGBAO"];
            List<HamDungChung.responseData> dataResponse = new List<HamDungChung.responseData>();
            HamDungChung.responseDataToTable dDataResponse = new HamDungChung.responseDataToTable()
            {
                ttsbd = htmlh,
                hc = htmlh2
            };
            dataResponse.Add(dDataResponse);
            return dDataResponse;
        }

        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static HamDungChung.responseDataToTable loadDataFreightNew(HamDungChung.ajaxGet ajaxGet)
        {
            SIUD siud = new SIUD();
            Pr pr = new Pr();
            pr.IUParameter("0");
            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringERP, "LoadBaoCao_TTTCShow_v2", "swp", pr.pname, pr.pvalue);
            // ToString keeps DESCRIPT as it is, so any wording or date must already be in the
            // procedure's output.
            var htmlh = ds.Tables[0].Rows.Count == 0 ? "" : ds.Tables[0].Rows[0]["DESCRIPT"].ToString();
            var htmlh2 = ds.Tables[1].Rows.Count == 0 ? "" : ds.Tables[1].Rows[0]["DESCRIPT"].ToString();
            List<HamDungChung.responseData> dataResponse = new List<HamDungChung.responseData>();
            HamDungChung.responseDataToTable dDataResponse = new HamDungChung.responseDataToTable()
            {
                ttsbd = htmlh,
                hc = htmlh2
            };
            dataResponse.Add(dDataResponse);
            return dDataResponse;
        }
    }
}

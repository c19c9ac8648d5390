/*
 * An ASP.NET page whose JSON web methods list report templates, list reports, list the template
 * names linked to the logged-in user, and create or update a report. Page load and every web
 * method check the session's "WUGroup" against the same two allowed values. Page load redirects
 * other users, while the web methods return an empty list or an empty string. Each read fills Pr
 * parameters, runs a stored procedure through the shared static SIUD instance, and copies columns
 * of the first result table into strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using System.Web.Services;
using System.Web.Script.Services;
using System.Data.SqlClient;
using System.Data;
using IXROLIX.cs;

namespace IXROLIX
{
    public class BaoCaoNgay : System.Web.UI.Page
    {
        /// <summary>
        /// Static, so every request and thread calling these web methods uses this one instance.
        /// </summary>
        private static SIUD siud = new SIUD();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Convert.ToString turns a missing session value into an empty string, so a user
            // without a group fails the check below and is redirected.
            string userGroup = Convert.ToString(HttpContext.Current.Session["WUGroup"]);
            List<string> quyen = new List<string>() { "1", "26" };
            if (!quyen.Any(x => x == userGroup))
            {
                Response.Redirect("/default.aspx");
            }
        }
        /// <summary>
        /// Static page methods called over AJAX do not run Page_Load, so each one repeats the same
        /// group test through this helper.
        /// </summary>
        private static bool CoQuyen()
        {
            string group = Convert.ToString(HttpContext.Current.Session["WUGroup"]);
            return new List<string>() { "1", "26" }.Contains(group);
        }
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<CMauBaoCao> ReMauBaoCao(HamDungChung.ajaxGet ajaxGet)
        {
            List<CMauBaoCao> cMauBaoCao = new List<CMauBaoCao>();
            if (!CoQuyen()) return cMauBaoCao;
            DataSet ds = new DataSet();
            Pr pr = new Pr();
            // The first argument is a mode code; the read methods pass "0" with empty filters.
            pr.MauBaoCaoParameter("0", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_BaoCaoNgay_MauBaoCao", "swp", pr.pname, pr.pvalue);
            // Only the first table is read, and the indexer throws if a named column is absent;
            // DBNull values become empty strings through ToString.
            for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
            {
                cMauBaoCao.Add(new CMauBaoCao() { Id = ds.Tables[0].Rows[k]["Id"].ToString(), BoPhan = ds.Tables[0].Rows[k]["BoPhan"].ToString(), MauBaoCao = ds.Tables[0].Rows[k]["MauBaoCao"].ToString(), ThuTu = ds.Tables[0].Rows[k]["ThuTu"].ToString() });
            }
            return cMauBaoCao;
        }
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<CBaoCao> ReBaoCao(HamDungChung.ajaxGet ajaxGet)
        {
            List<CBaoCao> cBaoCao = new List<CBaoCao>();
            DataSet ds = new DataSet();
            if (!CoQuyen())
            {
                return cBaoCao;
            }
            Pr pr = new Pr();
            // The same procedure also serves CUBaoCao, so only the mode argument separates this
            // read from a write.
            pr.BaoCaoParameter("0", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_BaoCaoNgay_BaoCao", "swp", pr.pname, pr.pvalue);
            for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
            {
                cBaoCao.Add(new CBaoCao() { Id = ds.Tables[0].Rows[k]["Id"].ToString(), MauBaoCaoId = ds.Tables[0].Rows[k]["MauBaoCaoId"].ToString(), NgayBaoCao = ds.Tables[0].Rows[k]["NgayBaoCao"].ToString(), NoiDungBaoCao = ds.Tables[0].Rows[k]["NoiDungBaoCao"].ToString(), ThuTu = ds.Tables[0].Rows[k]["ThuTu"].ToString(), NgayTao = ds.Tables[0].Rows[k]["NgayTao"].ToString(), NguoiTao = ds.Tables[0].Rows[k]["NguoiTao"].ToString(), NgaySua = ds.Tables[0].Rows[k]["NgaySua"].ToString(), NguoiSua = ds.Tables[0].Rows[k]["NguoiSua"].ToString() });
            }
            return cBaoCao;
        }
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<string> ReUserBaoCao(HamDungChung.ajaxGet ajaxGet)
        {
            List<string> lsMauBaoCao = new List<string>();
            if (!CoQuyen()) return lsMauBaoCao;
            DataSet ds = new DataSet();
            Pr pr = new Pr();
            // The user id comes from the session, not from the request, and ToString throws if
            // "WebUID" is missing.
            pr.UserBaoCaoParameter("0", "", HttpContext.Current.Session["WebUID"].ToString(), "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_BaoCaoNgay_UserBaoCao", "swp", pr.pname, pr.pvalue);
            for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
            {
                lsMauBaoCao.Add(ds.Tables[0].Rows[k]["MauBaoCao"].ToString());
            }
            return lsMauBaoCao;
        }
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string CUBaoCao(CBaoCao cBaoCao)
        {
            if (!CoQuyen())
            {
                return "";
            }
            Pr pr = new Pr();
            // An empty Id selects mode "1" (new record) and any other Id selects "2". For example,
            // Id "" gives "1" and Id "15" gives "2"; a null Id also gives "2".
            pr.BaoCaoParameter(cBaoCao.Id == "" ? "1" : "2", cBaoCao.Id, cBaoCao.MauBaoCaoId, cBaoCao.NgayBaoCao, cBaoCao.NoiDungBaoCao, HttpContext.Current.Session["WebUID"].ToString());
            siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_S_BaoCaoNgay_BaoCao", "swp", pr.pname, pr.pvalue);
            // The returned label follows only the same Id test, not the outcome of UpdateSIUD.
            return cBaoCao.Id == "" ? "Thêm mới" : "Cập nhật";
        }
        public class CMauBaoCao
        {
            public string Id { get; set; }
            public string BoPhan { get; set; }
            public string MauBaoCao { get; set; }
            public string ThuTu { get; set; }
        }
        public class CBaoCaoView
        {
        }
        /// <summary>
        /// Used both as read output and as CUBaoCao input. On write only Id, MauBaoCaoId,
        /// NgayBaoCao and NoiDungBaoCao are sent, together with the session user.
        /// </summary>
        public class CBaoCao
        {
            public string Id { get; set; }
            public string MauBaoCaoId { get; set; }
            public string NgayBaoCao { get; set; }
            public string NoiDungBaoCao { get; set; }
            public string ThuTu { get; set; }
            public string NgayTao { get; set; }
            public string NguoiTao { get; set; }
            public string NgaySua { get; set; }
            public string NguoiSua { get; set; }
        }
    }
}

/*
 * Backs a late-arrival page with three JSON web methods: one lists work locations, one loads
 * late-arrival records and one saves an approval. Each method calls the stored procedure
 * Web_s_quanlychamcong_dimuon with its own command code. Page_Load sends any session whose WUGroup
 * is not "1" back to the default page. Every web method repeats that check, because page methods
 * run without Page_Load. The update also requires the caller's WebUID to be in a fixed list. Rows
 * from the first returned table are mapped into CDiMuon objects, filling only the columns each
 * command returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using IXROLIX.cs;
using static IXROLIX.cs.HamDungChung;

namespace IXROLIX.ChamCong
{
    public partial class DiMuon : System.Web.UI.Page
    {
        #region instance
        /// <summary>
        /// The web methods below declare a local SIUD with the same name, which hides this field
        /// inside them.
        /// </summary>
        static SIUD siud = new SIUD();
        #endregion instance
        protected void Page_Load(object sender, EventArgs e)
        {
            string group = (string)Session["WUGroup"];
            string userid = (string)Session["WebUID"];
            if (group != "1")
            {
                Response.Redirect("../Default.aspx");
            }

        }

        #region Class
        /// <summary>
        /// One row as sent to the client; ListNoiLamViec fills only NoiLamViec, while LoadDiMuon
        /// fills every property.
        /// </summary>
        public class CDiMuon
        {
            public string ChamCongId { get; set; }
            public string NgayGioChamCong { get; set; }
            public string LyDoDiMuon { get; set; }
            public string ChiTiet { get; set; }
            public string CanBoChoPhep { get; set; }
            public string NgayDuyet { get; set; }
            public string TenNhanVien { get; set; }
            public string BoPhan { get; set; }
            public string NoiLamViec { get; set; }
        }

        #endregion Class            

        #region Method

        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<CDiMuon> ListNoiLamViec(HamDungChung.ajaxGet2 ajaxGet2)
        {
            List<CDiMuon> list = new List<CDiMuon>();
            // Callers outside group "1" get an empty list rather than an error.
            if ((string)HttpContext.Current.Session["WUGroup"] != "1") return list;
            Pr pr = new Pr(); SIUD siud = new SIUD(); System.Data.DataSet ds;
            var cm = "5";
            // Command "5"; the client's get2 and get1 go into the last two arguments in that
            // order, the reverse of the order LoadDiMuon uses.
            pr.QuanLyChamCong_DiMuon_Parameter(cm, "", "", "", "", "", ajaxGet2.get2, ajaxGet2.get1);
            ds = siud.ScripSIUD(_connectionStringCARGO, "Web_s_quanlychamcong_dimuon", "swp", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    list.Add(new CDiMuon()
                    {
                        NoiLamViec = ds.Tables[0].Rows[i]["NoiLamViec"].ToString(),
                    });
                }
            }
            return list;
        }

        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<CDiMuon> LoadDiMuon(HamDungChung.ajaxGet4 ajaxGet4)
        {
            List<CDiMuon> list = new List<CDiMuon>();
            if ((string)HttpContext.Current.Session["WUGroup"] != "1") return list;
            Pr pr = new Pr(); SIUD siud = new SIUD(); System.Data.DataSet ds;
            var cm = "0";
            // get3 "0" keeps command "0"; any other get3 switches to command "4", e.g. get3 "15"
            // sends command "4" with "15" in the second argument.
            if (ajaxGet4.get3 != "0")
            {
                cm = "4";
            }
            // get3 is passed even when it is "0", so command "0" also receives it in the second
            // argument.
            pr.QuanLyChamCong_DiMuon_Parameter(cm, ajaxGet4.get3, "", ajaxGet4.get4, "", "", ajaxGet4.get1, ajaxGet4.get2);
            
            ds = siud.ScripSIUD(_connectionStringCARGO, "Web_s_quanlychamcong_dimuon", "swp", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    list.Add(new CDiMuon()
                    {
                        ChamCongId = ds.Tables[0].Rows[i]["ChamCongId"].ToString(),
                        NgayGioChamCong = ds.Tables[0].Rows[i]["NgayGioChamCong"].ToString(),
                        LyDoDiMuon = ds.Tables[0].Rows[i]["LyDoDiMuon"].ToString(),
                        ChiTiet = ds.Tables[0].Rows[i]["ChiTiet"].ToString(),
                        CanBoChoPhep = ds.Tables[0].Rows[i]["CanBoChoPhep"].ToString(),
                        NgayDuyet = ds.Tables[0].Rows[i]["NgayDuyet"].ToString(),
                        TenNhanVien = ds.Tables[0].Rows[i]["TenNhanVien"].ToString(),
                        BoPhan = ds.Tables[0].Rows[i]["BoPhan"].ToString(),
                        NoiLamViec = ds.Tables[0].Rows[i]["NoiLamViec"].ToString()
                    });
                }
            }
            return list;
        }

        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string UpdateDiMuon(HamDungChung.ajaxGet4 ajaxGet4)
        {
            if ((string)HttpContext.Current.Session["WUGroup"] != "1") return "";
            // Read only after the group check passes; passed to the procedure as the sixth
            // argument next to the record fields.
            string userid = HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr(); SIUD siud = new SIUD();
            // Only these user ids may write; other members of group "1" fall through without any
            // database call.
            List<string> list = new List<string>() { "1", "12", "26", "94", "106", "29", "78", "21", "117", "74" };
            if (list.Any(x => x == userid))
            {
                // Command "2" with get4 in the second argument and get1, get2, get3 after it; the
                // last two arguments stay empty.
                pr.QuanLyChamCong_DiMuon_Parameter("2", ajaxGet4.get4, ajaxGet4.get1, ajaxGet4.get2, ajaxGet4.get3, userid, "", "");
                siud.UpdateSIUD(_connectionStringCARGO, "Web_s_quanlychamcong_dimuon", "swp", pr.pname, pr.pvalue);
            }

            // "ok" is returned whether or not the update ran, while an empty string means the
            // group check failed.
            return "ok";
        }
        #endregion Method        
    }
}

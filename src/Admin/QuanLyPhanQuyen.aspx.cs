/*
 * Serves a page that is restricted to sessions whose WebUID is "1", and reads and saves permission
 * rows. Page_Load redirects any other session, and the two static JSON page methods do the data
 * work. RePhanQuyenView picks a code based on which of two filters is filled. It sends that code
 * through Pr to the shared SIUD instance against Web_S_TaiKhoan_PhanQuyen, then maps the first
 * result table to PhanQuyenTaiKhoan objects. IUPhanQuyen takes a batch of those same objects and
 * writes each one with its own call, choosing a code from the batch type and from whether the row
 * already has an Id.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Services;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Web.Script.Serialization;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Web.Script.Services;
using System.Web.Configuration;
using System.Security.Cryptography;

namespace IXROLIX.Admin
{
    public partial class QuanLyPhanQuyen : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The explicit cast throws if WebUID holds a non-string value; a missing value gives
            // null, which fails the check below and redirects.
            userId = (string)Session["WebUID"];
            if(userId != "1")
            {
                Response.Redirect("/default.aspx");
            }
        }

        #region Phân quyền
        [WebMethod]
        //Lấy danh sách phân quyền view.
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<PhanQuyenTaiKhoan> RePhanQuyenView(IXROLIX.cs.HamDungChung.ajaxGet2 ajaxGet2)
        {
            string iu = "";
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
            List<PhanQuyenTaiKhoan> rowCollection = new List<PhanQuyenTaiKhoan>();
            string shortCode = "";

            // get1 wins over get2: with get1 filled, code "4" is sent with get1 as the lookup
            // value, otherwise code "0" with get2; when both are empty no query runs and an empty
            // list is returned.
            if (ajaxGet2.get1 != "" || ajaxGet2.get2 != "")
            {
                if (ajaxGet2.get1 != "")
                {
                    iu = "4";
                    shortCode = ajaxGet2.get1;
                }
                else
                {
                    iu = "0";
                    shortCode = ajaxGet2.get2;
                }

                DataSet ds = new DataSet();
                pr.PhanQuyenParameter(iu, "", shortCode, "");
                ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_TaiKhoan_PhanQuyen", "swp", pr.pname, pr.pvalue);
                
                // Only the first table of the result is read; Id is kept as returned while the
                // other two columns are trimmed.
                for(int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    rowCollection.Add(new PhanQuyenTaiKhoan {
                        Id = ds.Tables[0].Rows[i]["Id"].ToString(),
                        TaiKhoanId = ds.Tables[0].Rows[i]["TaiKhoanId"].ToString().Trim(),
                        PhanQuyen = ds.Tables[0].Rows[i]["PhanQuyen"].ToString().Trim(),
                    });
                }
            }
            return rowCollection;
        }
        //Insert/Update phân quyền
        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string IUPhanQuyen(IUPhanQuyenTaiKhoan IUPhanQuyenTaiKhoan)
        {
            string iu = "";
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
            // This method enables session state and refuses any caller whose WebUID is not "1",
            // returning the same empty string it returns on success.
            if (HttpContext.Current.Session == null || (HttpContext.Current.Session["WebUID"] as string) != "1")
            {
                return "";
            }
            string iuThem = "";
            string pqCapNhat = IUPhanQuyenTaiKhoan.pqType;
            string pqCapNhatNhomCon = IUPhanQuyenTaiKhoan.pqCapNhatNhomCon;
            string pqCapNhatTaiKhoan = IUPhanQuyenTaiKhoan.pqCapNhatTaiKhoan;
            string pqDongBoNhomCon = IUPhanQuyenTaiKhoan.pqDongBoNhomCon;
            string pqDongBoTaiKhoan = IUPhanQuyenTaiKhoan.pqDongBoTaiKhoan;


            // Any pqType other than "taikhoan", including null, selects the "5"/"6" code pair
            // instead of "1"/"2".
            if (pqCapNhat == "taikhoan")
            {
                iuThem = "1";
            }
            else
            {
                iuThem = "5";
            }

            // Each row is a separate call with its own code: an empty Id takes the base code, a
            // filled Id the paired code. Example: pqType "taikhoan" with rows whose Ids are "" and
            // "7" sends "1" then "2"; any other pqType sends "5" then "6". An exception from
            // UpdateSIUD leaves the loop, and this method does nothing to undo rows already sent.
            foreach (PhanQuyenTaiKhoan pq in IUPhanQuyenTaiKhoan.pq)
            {
                if (pq.Id != "")
                {
                    if (iuThem == "1")
                    {
                        iu = "2";
                    }
                    else
                    {
                        iu = "6";
                    }
                }
                else
                {
                    iu = iuThem;
                }
                pr.PhanQuyenParameter(iu, pq.Id, pq.TaiKhoanId, pq.PhanQuyen);
                siud.UpdateSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_TaiKhoan_PhanQuyen", "swp", pr.pname, pr.pvalue);
            }
            
            return "";
        }
        #endregion

        #region Class
        /// <summary>
        /// JSON body bound to IUPhanQuyen; pqType picks the code pair and pq holds the rows to
        /// write.
        /// </summary>
        public class IUPhanQuyenTaiKhoan
        {
            public string pqType { get; set; }
            public string pqCapNhatNhomCon { get; set; }
            public string pqCapNhatTaiKhoan { get; set; }
            public string pqDongBoNhomCon { get; set; }
            public string pqDongBoTaiKhoan { get; set; }
            public List<PhanQuyenTaiKhoan> pq { get; set; }
        }

        /// <summary>
        /// One permission row, returned by RePhanQuyenView and sent back inside
        /// IUPhanQuyenTaiKhoan.pq; an empty Id marks a row that has none yet.
        /// </summary>
        public class PhanQuyenTaiKhoan
        {
            public string Id { get; set; }
            public string TaiKhoanId { get; set; }
            public string PhanQuyen { get; set; }
        }
        #endregion

        #region Khai bao bien he thong
        /// <summary>
        /// Set per request in Page_Load from the session.
        /// </summary>
        private string userId = "";
        /// <summary>
        /// Static so the static page methods can reach it; one instance is shared by every request.
        /// </summary>
        private static IXROLIX.cs.SIUD siud = new IXROLIX.cs.SIUD();
        #endregion
    }
}

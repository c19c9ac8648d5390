/*
 * Serves the account-group list to the page's client script through one JSON web method. Both the
 * page and the method are limited to the session whose WebUID is "1": Page_Load redirects any
 * other session to the default page, while the web method returns an empty list. The method makes
 * one stored procedure call and maps each returned row into a Nhom object.
 */
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using IXROLIX.cs;
using System.Data;
using static IXROLIX.cs.HamDungChung;

namespace IXROLIX.Admin
{
    public partial class QuanLyNhomTaiKhoan : System.Web.UI.Page
    {
        private string userId = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing session value casts to null, which also fails the check below and
            // redirects.
            this.userId = (String)Session["WebUID"];
            if (this.userId != "1")
            {
                Response.Redirect("/default.aspx");
            }
        }
        #region instance
        /// <summary>
        /// One static instance, shared by every call to the web method in this class.
        /// </summary>
        static SIUD siud = new SIUD();
        #endregion instance
        #region Class
        public class Nhom
        {
            public string Id { get; set; }
            public string MaNhom { get; set; }
            public string TenNhom { get; set; }
            public string DienGiai { get; set; }
            public string NhomCha { get; set; }
            public string ThemTaiKhoan { get; set; }
            public string ThuTu { get; set; }
        }
        #endregion Class
        #region Method
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<Nhom> ReDanhSachTaiKhoanView(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            List<Nhom> list = new List<Nhom>();
            // The check is repeated here because static page methods are called directly by script
            // and do not run Page_Load.
            if ((string)HttpContext.Current.Session["WebUID"] != "1") return list;
            System.Data.DataSet ds = new System.Data.DataSet();

            // Command "0" with all seven other arguments empty, so nothing from the client's
            // request reaches the procedure.
            pr.TaiKhoanNhomParameter("0","","","","","","","");
            ds = siud.ScripSIUD(_connectionStringCARGO, "Web_S_TaiKhoan_Nhom", "swp", pr.pname, pr.pvalue);           
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Id is copied as is and every other column is trimmed; a DBNull value becomes an
                // empty string through ToString.
                list.Add(
                    new Nhom()
                    {
                        Id = ds.Tables[0].Rows[i]["Id"].ToString(),
                        MaNhom = ds.Tables[0].Rows[i]["MaNhom"].ToString().Trim(),
                        TenNhom = ds.Tables[0].Rows[i]["TenNhom"].ToString().Trim(),
                        DienGiai = ds.Tables[0].Rows[i]["DienGiai"].ToString().Trim(),
                        NhomCha = ds.Tables[0].Rows[i]["NhomCha"].ToString().Trim(),
                        ThemTaiKhoan = ds.Tables[0].Rows[i]["ThemTaiKhoan"].ToString().Trim(),
                        ThuTu = ds.Tables[0].Rows[i]["ThuTu"].ToString().Trim(),

                    });
            }
            return list;
        }
        #endregion Method
    }
}

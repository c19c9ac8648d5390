/*
 * Serves a page whose static JSON web methods list, fetch, add, change and remove Danhsachvattu
 * records through siud on _connectionStringVatTu. Every method makes a fresh Pr and calls its
 * Danhsachvattu method with a leading code that differs by operation: "0" to list, "4" for one
 * record, "1" to add, "2" to change and "3" to remove. It then passes pr.pname and pr.pvalue with
 * Web_S_QuanLyVatTu and "swp". Reads turn the first returned table into Danhsachvattu objects,
 * while writes stamp the WebUID session value and answer "ok". The static siud is the only state
 * shared across requests.
 */
using IXROLIX.cs;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Services;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using static IXROLIX.cs.HamDungChung;
using Newtonsoft.Json;
using System.Web.SessionState;

namespace IXROLIX.DanhSachVatTu
{
    public class DanhSachVatTu : System.Web.UI.Page
    {
        /// <summary>
        /// Static, so one instance serves every request, and all six web methods make their calls
        /// through it.
        /// </summary>
        private static SIUD siud = new SIUD();
        /// <summary>
        /// Sent to and received from the browser as JSON: the load methods fill it from table
        /// columns and the write methods read it from the request. Only Id is numeric and the rest
        /// are strings; neither load method sets Hienthi.
        /// </summary>
        public class Danhsachvattu
        {
            public int Id { get; set; }
            public string MaVatTu { get; set; }
            public string TenVatTu { get; set; }
            public string Anh { get; set; }
            public string DonViTinh { get; set; }
            public string TrongLuong { get; set; }
            public string KichThuoc { get; set; }
            /// <summary>
            /// Filled from the SoLuongTon column by listDanhSachVatTu but from the SoLuong column
            /// by GetDanhSachVatTuById.
            /// </summary>
            public string SoLuong { get; set; }
            public string ThongSoKhac { get; set; }
            public string ThuocVatTu { get; set; }
            public string Hienthi { get; set; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Sends "0" with an empty string in every other position, so the list returned does not
        /// depend on the request.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<Danhsachvattu> listDanhSachVatTu(HamDungChung.ajaxGet ajaxGet)
        {
            List<Danhsachvattu> list = new List<Danhsachvattu>();
            Pr pr = new Pr();
            pr.Danhsachvattu("0", "", "", "", "", "", "", "", "", "", "", "", "", "");
            DataSet ds = siud.ScripSIUD(_connectionStringVatTu, "Web_S_QuanLyVatTu", "swp", pr.pname, pr.pvalue);
            // With no table returned the list stays empty and the client receives an empty array.
            if (ds.Tables.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Every text value is trimmed, and Id goes through int.Parse, so a blank or
                    // non-numeric Id throws and fails the whole call.
                    var danhsach = new Danhsachvattu
                    {
                        Id = int.Parse(ds.Tables[0].Rows[i]["Id"].ToString().Trim()),
                        MaVatTu = ds.Tables[0].Rows[i]["MaVatTu"].ToString().Trim(),
                        TenVatTu = ds.Tables[0].Rows[i]["TenVatTu"].ToString().Trim(),
                        Anh = ds.Tables[0].Rows[i]["Anh"].ToString().Trim(),
                        DonViTinh = ds.Tables[0].Rows[i]["DonViTinh"].ToString().Trim(),
                        TrongLuong = ds.Tables[0].Rows[i]["TrongLuong"].ToString().Trim(),
                        KichThuoc = ds.Tables[0].Rows[i]["KichThuoc"].ToString().Trim(),
                        ThongSoKhac = ds.Tables[0].Rows[i]["ThongSoKhac"].ToString().Trim(),
                        ThuocVatTu = ds.Tables[0].Rows[i]["ThuocVatTu"].ToString().Trim(),
                        SoLuong = ds.Tables[0].Rows[i]["SoLuongTon"].ToString().Trim(),
                    };
                    list.Add(danhsach);
                }
            }
            return list;
        }
        /// <summary>
        /// Looks up one record by the key in ajaxGet.get, which is passed right after the leading
        /// "4".
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static Danhsachvattu GetDanhSachVatTuById(HamDungChung.ajaxGet ajaxGet)
        {
            // If no row comes back, this default object is returned as it is, with Id 0 and null
            // strings, rather than null.
            Danhsachvattu list = new Danhsachvattu();
            Pr pr = new Pr();
            pr.Danhsachvattu("4", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "");
            DataSet ds = siud.ScripSIUD(_connectionStringVatTu, "Web_S_QuanLyVatTu", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // Only the first row is read, and unlike the list method Id is parsed without
                // Trim.
                list.Id = int.Parse(ds.Tables[0].Rows[0]["Id"].ToString());
                list.MaVatTu = ds.Tables[0].Rows[0]["MaVatTu"].ToString().Trim();
                list.TenVatTu = ds.Tables[0].Rows[0]["TenVatTu"].ToString().Trim();
                list.Anh = ds.Tables[0].Rows[0]["Anh"].ToString().Trim();
                list.DonViTinh = ds.Tables[0].Rows[0]["DonViTinh"].ToString().Trim();
                list.TrongLuong = ds.Tables[0].Rows[0]["TrongLuong"].ToString().Trim();
                list.KichThuoc = ds.Tables[0].Rows[0]["KichThuoc"].ToString().Trim();
                list.ThongSoKhac = ds.Tables[0].Rows[0]["ThongSoKhac"].ToString().Trim();
                list.ThuocVatTu = ds.Tables[0].Rows[0]["ThuocVatTu"].ToString().Trim();
                list.SoLuong = ds.Tables[0].Rows[0]["SoLuong"].ToString().Trim();
            }
            return list;
        }
        /// <summary>
        /// Adds one record: Id is sent empty and the fifth position is left empty, so an Anh value
        /// in the request is not passed on.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string insertDanhsachvattu(Danhsachvattu dsVattu)
        {
            // A WebUID value must be in the session; if there is none, ToString throws before
            // anything is written.
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr();
            pr.Danhsachvattu("1", "", dsVattu.MaVatTu, dsVattu.TenVatTu, "", dsVattu.DonViTinh, dsVattu.TrongLuong, dsVattu.KichThuoc, dsVattu.SoLuong, dsVattu.ThongSoKhac, "", "", "", userId);
            // The result of UpdateSIUD is discarded, so the reply is "ok" whenever no exception
            // was thrown.
            siud.UpdateSIUD(_connectionStringVatTu, "Web_S_QuanLyVatTu", "swp", pr.pname, pr.pvalue);
            return "ok";
        }

        /// <summary>
        /// Uses the same layout as insert, but with "2" and the record's Id as text, so the posted
        /// object must carry the Id the load methods returned.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string updateDanhsachvattu(Danhsachvattu dsVattu)
        {
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr();
            pr.Danhsachvattu("2", dsVattu.Id.ToString(), dsVattu.MaVatTu, dsVattu.TenVatTu, "", dsVattu.DonViTinh, dsVattu.TrongLuong, dsVattu.KichThuoc, dsVattu.SoLuong, dsVattu.ThongSoKhac, "", "", "", userId);
            siud.UpdateSIUD(_connectionStringVatTu, "Web_S_QuanLyVatTu", "swp", pr.pname, pr.pvalue);
            return "ok";
        }

        /// <summary>
        /// Removes the record keyed by ajaxGet.get with the user id last; it goes through
        /// ScripSIUD, and the returned DataSet is not read.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string deleteDanhsachvattu(HamDungChung.ajaxGet ajaxGet)
        {
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr();
            pr.Danhsachvattu("3", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", userId);
            siud.ScripSIUD(_connectionStringVatTu, "Web_S_QuanLyVatTu", "swp", pr.pname, pr.pvalue);
            return "ok";
        }

        /// <summary>
        /// Bulk add for rows posted as a list, making one call per item with the same arguments as
        /// insertDanhsachvattu.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string insertvattuExcel(List<Danhsachvattu> danhsachvattus)
        {
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr();
            // The single Pr is refilled on each pass; an empty list makes no call and still
            // answers "ok", and if one call throws, the remaining items are not sent.
            foreach(var item in danhsachvattus)
            {
                pr.Danhsachvattu("1", "", item.MaVatTu, item.TenVatTu, "", item.DonViTinh, item.TrongLuong, item.KichThuoc, item.SoLuong, item.ThongSoKhac, "", "", "", userId);
                siud.UpdateSIUD(_connectionStringVatTu, "Web_S_QuanLyVatTu", "swp", pr.pname, pr.pvalue);
            }
            return "ok";
        }
    }
}

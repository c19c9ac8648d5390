/*
 * Serves the JSON page methods behind the stock movement screen: listing movements, listing
 * materials, reading one movement, reading the stock-on-hand figure for a material, and inserting,
 * updating and deleting movements. Every method creates its own SIUD and Pr, fills pr through
 * NhapXuatTon with a mode string first, and runs Web_S_NhapXuatTon on _connectionStringVatTu. Read
 * methods map table 0 into XuatNhapTon or VatTu. Write methods take the user id from
 * Session["WebUID"], ignore the returned DataSet and answer "ok".
 */
using System;
namespace IXROLIX.DanhSachVatTu
{
    public partial class QuanLyNhapVatTu : System.Web.UI.Page
    {
        static IXROLIX.cs.SIUD siud = new IXROLIX.cs.SIUD();
        static IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
        static System.Data.DataSet ds = new System.Data.DataSet();
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        static string userId = "";
        static string userName = "";
        #region Xuat Nhap Ton
        /// <summary>
        /// Used both as the row sent to the client and as the posted input. Each method reads or
        /// fills only part of it; iu, ChiTietCapPhatId, NguoiXuatNhapTon, HienThi, NgayTaoSua and
        /// NguoiTaoSua are never read or written here.
        /// </summary>
        public class XuatNhapTon
        {
            public string iu { get; set; }
            public string Id { get; set; }
            public string ChiTietCapPhatId { get; set; }
            public string VatTuId { get; set; }
            public string SoLuong { get; set; }
            public string LoaiXuatNhapTon { get; set; }
            public string NgayXuatNhapTon { get; set; }
            public string NguoiXuatNhapTon { get; set; }
            public string HienThi { get; set; }
            public string NgayTaoSua { get; set; }
            public string NguoiTaoSua { get; set; }
            public string TenVatTu { get; set; }
            public string DonViTinh { get; set; }
            public string FullName2 { get; set; }
        }
        public class VatTu
        {
            public string Id { get; set; }
            public string TenVatTu { get; set; }
            public string DonViTinh { get; set; }
            public string MaVatTu { get; set; }
        }
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static System.Collections.Generic.List<XuatNhapTon> ReXuatNhapTon(IXROLIX.cs.HamDungChung.ajaxGet ajaxGet)
        {
            System.Collections.Generic.List<XuatNhapTon> xuatNhapTons = new System.Collections.Generic.List<XuatNhapTon>();
            IXROLIX.cs.SIUD siud = new IXROLIX.cs.SIUD();
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
            // Mode "0" with all other arguments empty, so ajaxGet does not narrow the list.
            pr.NhapXuatTon("0", "", "", "", "", "", "", "", "", "", "");
            System.Data.DataSet ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringVatTu, "Web_S_NhapXuatTon", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Eight columns are mapped per row, each trimmed, with DBNull turned into ""
                    // by ToString().
                    xuatNhapTons.Add(new XuatNhapTon()
                    {
                        Id = ds.Tables[0].Rows[i]["Id"].ToString().Trim(),
                        VatTuId = ds.Tables[0].Rows[i]["VatTuId"].ToString().Trim(),
                        SoLuong = ds.Tables[0].Rows[i]["SoLuong"].ToString().Trim(),
                        LoaiXuatNhapTon = ds.Tables[0].Rows[i]["LoaiXuatNhapTon"].ToString().Trim(),
                        TenVatTu = ds.Tables[0].Rows[i]["TenVatTu"].ToString().Trim(),
                        DonViTinh = ds.Tables[0].Rows[i]["DonViTinh"].ToString().Trim(),
                        NgayXuatNhapTon = ds.Tables[0].Rows[i]["NgayXuatNhapTon"].ToString().Trim(),
                        FullName2 = ds.Tables[0].Rows[i]["FullName2"].ToString().Trim()
                    });
                }
            }
            return xuatNhapTons;
        }
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static System.Collections.Generic.List<VatTu> ReVatTu(IXROLIX.cs.HamDungChung.ajaxGet ajaxGet)
        {
            System.Collections.Generic.List<VatTu> vatTus = new System.Collections.Generic.List<VatTu>();
            IXROLIX.cs.SIUD siud = new IXROLIX.cs.SIUD();
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
            // Mode "3" returns the material list in table 0; each value is trimmed.
            pr.NhapXuatTon("3", "", "", "", "", "", "", "", "", "", "");
            System.Data.DataSet ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringVatTu, "Web_S_NhapXuatTon", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    vatTus.Add(new VatTu()
                    {
                        Id = ds.Tables[0].Rows[i]["Id"].ToString().Trim(),
                        TenVatTu = ds.Tables[0].Rows[i]["TenVatTu"].ToString().Trim(),
                        DonViTinh = ds.Tables[0].Rows[i]["DonViTinh"].ToString().Trim(),
                        MaVatTu = ds.Tables[0].Rows[i]["MaVatTu"].ToString().Trim()
                    });
                }
            }
            return vatTus;
        }
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static XuatNhapTon ReGetbyIdXNT(IXROLIX.cs.HamDungChung.ajaxGet ajaxGet)
        {
            XuatNhapTon xuatNhapTons = new XuatNhapTon();
            IXROLIX.cs.SIUD siud = new IXROLIX.cs.SIUD();
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
            // Mode "5" with the movement id from ajaxGet.get.
            pr.NhapXuatTon("5", ajaxGet.get, "", "", "", "", "", "", "", "", "");
            System.Data.DataSet ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringVatTu, "Web_S_NhapXuatTon", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count > 0)
            {
                // Reads Rows[0] without a row-count check, so an id with no matching row throws
                // IndexOutOfRangeException. Values are not trimmed here, unlike in the list
                // methods, and FullName2 is not mapped.
                xuatNhapTons.Id = ds.Tables[0].Rows[0]["Id"].ToString();
                xuatNhapTons.VatTuId = ds.Tables[0].Rows[0]["VatTuId"].ToString();
                xuatNhapTons.SoLuong = ds.Tables[0].Rows[0]["SoLuong"].ToString();
                xuatNhapTons.LoaiXuatNhapTon = ds.Tables[0].Rows[0]["LoaiXuatNhapTon"].ToString();
                xuatNhapTons.NgayXuatNhapTon = ds.Tables[0].Rows[0]["NgayXuatNhapTon"].ToString();
                xuatNhapTons.TenVatTu = ds.Tables[0].Rows[0]["TenVatTu"].ToString();
                xuatNhapTons.DonViTinh = ds.Tables[0].Rows[0]["DonViTinh"].ToString();
            }
            return xuatNhapTons;
        }
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static XuatNhapTon ReSoLuongTonKho(IXROLIX.cs.HamDungChung.ajaxGet ajaxGet)
        {
            XuatNhapTon xuatNhapTons = new XuatNhapTon();
            IXROLIX.cs.SIUD siud = new IXROLIX.cs.SIUD();
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
            // Mode "6" with the material id from ajaxGet.get.
            pr.NhapXuatTon("6", ajaxGet.get, "", "", "", "", "", "", "", "", "");
            System.Data.DataSet ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringVatTu, "Web_S_NhapXuatTon", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count > 0)
            {
                // The SoLuongTon column is returned in SoLuong and nothing else is set, so the
                // client reads the stock figure from that property; for a stock of 12 the response
                // carries SoLuong "12" and null in every other field.
                xuatNhapTons.SoLuong = ds.Tables[0].Rows[0]["SoLuongTon"].ToString();
            }
            return xuatNhapTons;
        }
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string insertNhapVatTu(System.Collections.Generic.List<XuatNhapTon> xuatNhapTons)
        {
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            IXROLIX.cs.SIUD siud = new IXROLIX.cs.SIUD();
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
            // One insert call per posted movement, in list order, with no transaction. Rows sent
            // before a failing call remain, and an empty list returns "ok" without touching the
            // database.
            foreach (var item in xuatNhapTons)
            {
                // Mode "1" sends only VatTuId, SoLuong, NgayXuatNhapTon and the caller's id.
                // LoaiXuatNhapTon goes as an empty string, whatever the client posted in it.
                pr.NhapXuatTon("1", "", "", item.VatTuId, item.SoLuong, "", item.NgayXuatNhapTon, "", "", "", userId);
                System.Data.DataSet ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringVatTu, "Web_S_NhapXuatTon", "swp", pr.pname, pr.pvalue);
            }
            return "ok";
        }
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string updateNhapVatTu(XuatNhapTon xuatNhapTons)
        {
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            IXROLIX.cs.SIUD siud = new IXROLIX.cs.SIUD();
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
            // Mode "2" identifies the row by Id and sends only the new quantity, date and caller's
            // id; VatTuId and LoaiXuatNhapTon are passed empty.
            pr.NhapXuatTon("2", xuatNhapTons.Id, "", "", xuatNhapTons.SoLuong, "", xuatNhapTons.NgayXuatNhapTon, "", "", "", userId);
            System.Data.DataSet ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringVatTu, "Web_S_NhapXuatTon", "swp", pr.pname, pr.pvalue);
            return "ok";
        }
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string deleteNhapVatTu(IXROLIX.cs.HamDungChung.ajaxGet ajaxGet1)
        {
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            IXROLIX.cs.SIUD siud = new IXROLIX.cs.SIUD();
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
            // Mode "4" with the movement id from ajaxGet1.get and the caller's id; "ok" is
            // returned without checking whether a row was affected.
            pr.NhapXuatTon("4", ajaxGet1.get, "", "", "", "", "", "", "", "", userId);
            System.Data.DataSet ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringVatTu, "Web_S_NhapXuatTon", "swp", pr.pname, pr.pvalue);

            return "ok";
        }
        #endregion
    }
}

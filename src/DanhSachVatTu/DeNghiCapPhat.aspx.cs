/*
 * Serves the JSON page methods that the browser calls to list material allocation requests, read
 * one request with its detail lines, create a request, and add or change detail lines. Each method
 * builds its own Pr and fills it through Denghicapphat or DeNghiCapPhatChiTiet, always with a mode
 * string as the first argument. It then hands pr.pname and pr.pvalue to siud.ScripSIUD against
 * _connectionStringVatTu. Read methods map the returned DataSet tables into the nested DTO
 * classes; write methods ignore the result and return "ok". Every write method reads
 * Session["WebUID"], so it needs a live session holding that key.
 */
using System;
namespace IXROLIX.DanhSachVatTu
{
    public partial class DeNghiCapPhat : System.Web.UI.Page
    {
        /// <summary>
        /// The single SIUD instance that every method in this page uses to run the stored
        /// procedures.
        /// </summary>
        static IXROLIX.cs.SIUD siud = new IXROLIX.cs.SIUD();
        static IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
        /// <summary>
        /// Holds the DataSet from the write methods, which assign ds without declaring a local; the
        /// read methods each declare their own local ds, so they never see this value.
        /// </summary>
        static System.Data.DataSet ds = new System.Data.DataSet();
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        static string userId = "";
        static string userName = "";
        #region Đề Nghị Cấp Phát Chi Tiết Vật Tư
        /// <summary>
        /// Response of ReDeNghiCapPhatChiTiet: the detail lines come from result table 0, the
        /// selectable materials from table 1, and the single request header from table 2.
        /// </summary>
        public class returnDeNghiCapPhatChiTietVatTu
        {
            public System.Collections.Generic.List<DeNghiCapPhatChiTiet> deNghiCapPhatChiTiets { get; set; }
            public System.Collections.Generic.List<VatTu> vatTus { get; set; }
            public DeNghiCapPhat_Class deNghiCapPhat_Classes { get; set; }
        }
        /// <summary>
        /// All values are kept as strings, exactly as ToString() produced them from the row. The
        /// same shape serves as the header in three responses and as the input of
        /// insertDeNghiCapPhat. Each method fills only the columns it maps, so the rest serialize
        /// as null; for example, ReDeNghiCapPhat never sets IdInsert or NguoiCapVatTu_.
        /// </summary>
        public class DeNghiCapPhat_Class
        {
            public string Id { get; set; }
            public string HoTen { get; set; }
            public string DonViBoPhan { get; set; }
            public string LoaiCapPhat { get; set; }
            public string NgayDeNghi { get; set; }
            public string NguoiDeNghi { get; set; }
            public string TruongBoPhan { get; set; }
            public string TruongBoPhanXacNhan { get; set; }
            public string DaCapVatTu { get; set; }
            public string NguoiCapVatTu { get; set; }
            public string HienThi { get; set; }
            public string NgayTaoSua { get; set; }
            public string NguoiTaoSua { get; set; }
            public string IdInsert { get; set; }
            public string TruongBoPhanId { get; set; }
            public string FullName2 { get; set; }
            public string NguoiCapVatTu_ { get; set; }
            public string NguoiTao { get; set; }
        }
        /// <summary>
        /// One selectable material as sent to the client; filled from result table 1 of the detail
        /// and insert calls.
        /// </summary>
        public class VatTu
        {
            public string Id { get; set; }
            public string TenVatTu { get; set; }
            public string DonViTinh { get; set; }
            public string MaVatTu { get; set; }
        }
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static returnDeNghiCapPhatChiTietVatTu ReDeNghiCapPhatChiTiet(IXROLIX.cs.HamDungChung.ajaxGet ajaxGet)
        {
            returnDeNghiCapPhatChiTietVatTu a = new returnDeNghiCapPhatChiTietVatTu();
            System.Collections.Generic.List<DeNghiCapPhatChiTiet> deNghiCapPhatChiTiets = new System.Collections.Generic.List<DeNghiCapPhatChiTiet>();
            System.Collections.Generic.List<VatTu> vatTus = new System.Collections.Generic.List<VatTu>();
            DeNghiCapPhat_Class deNghiCapPhat_Class = new DeNghiCapPhat_Class();
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
            // Mode "4" with the request id from ajaxGet.get in the second slot; the remaining
            // twelve arguments are empty strings.
            pr.Denghicapphat("4", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "");
            System.Data.DataSet ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringVatTu, "Web_S_DeNghiCapPhat", "swp", pr.pname, pr.pvalue);
            // When the procedure returns no tables, the response still has both lists, left empty,
            // and a header object whose fields are all null.
            if (ds.Tables.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Builds one DeNghiCapPhatChiTiet per row of table 0. Each column goes through
                    // ToString().Trim(), so a DBNull becomes "" and padded text loses its
                    // surrounding spaces. Every detail line repeats the request header columns
                    // alongside its own quantities, material data and TonKho.
                    deNghiCapPhatChiTiets.Add(new DeNghiCapPhatChiTiet()
                    {
                        Id = ds.Tables[0].Rows[i]["Id"].ToString().Trim(),
                        HoTen = ds.Tables[0].Rows[i]["HoTen"].ToString().Trim(),
                        DonViBoPhan = ds.Tables[0].Rows[i]["DonViBoPhan"].ToString().Trim(),
                        LoaiCapPhat = ds.Tables[0].Rows[i]["LoaiCapPhat"].ToString().Trim(),
                        NgayDeNghi = ds.Tables[0].Rows[i]["NgayDeNghi"].ToString().Trim(),
                        TruongBoPhan = ds.Tables[0].Rows[i]["TruongBoPhan"].ToString().Trim(),
                        DaCapVatTu = ds.Tables[0].Rows[i]["DaCapVatTu"].ToString().Trim(),
                        SoLuongThucTe = ds.Tables[0].Rows[i]["SoLuongThucTe"].ToString().Trim(),
                        SoLuongYeuCau = ds.Tables[0].Rows[i]["SoLuongYeuCau"].ToString().Trim(),
                        GhiChu = ds.Tables[0].Rows[i]["GhiChu"].ToString().Trim(),
                        TenVatTu = ds.Tables[0].Rows[i]["TenVatTu"].ToString().Trim(),
                        DonViTinh = ds.Tables[0].Rows[i]["DonViTinh"].ToString().Trim(),
                        TrongLuong = ds.Tables[0].Rows[i]["TrongLuong"].ToString().Trim(),
                        KichThuoc = ds.Tables[0].Rows[i]["KichThuoc"].ToString().Trim(),
                        TruongBoPhanXacNhan = ds.Tables[0].Rows[i]["TruongBoPhanXacNhan"].ToString().Trim(),
                        NguoiTao = ds.Tables[0].Rows[i]["NguoiTao"].ToString().Trim(),
                        IdVatTu = ds.Tables[0].Rows[i]["IdVatTu"].ToString().Trim(),
                        IdTruongBoPhan=ds.Tables[0].Rows[i]["IdTruongBoPhan"].ToString().Trim(),
                        TonKho = ds.Tables[0].Rows[i]["TonKho"].ToString().Trim(),
                        IdChiTiet = ds.Tables[0].Rows[i]["IdChiTiet"].ToString().Trim()
                    });
                }
                // Tables[1] and Tables[2] are indexed with only the Tables.Count > 0 check above.
                // A result with one or two tables therefore throws IndexOutOfRangeException here
                // or at the header step.
                if (ds.Tables[1].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                    {
                        vatTus.Add(new VatTu()
                        {
                            Id = ds.Tables[1].Rows[i]["Id"].ToString().Trim(),
                            TenVatTu = ds.Tables[1].Rows[i]["TenVatTu"].ToString().Trim(),
                            DonViTinh = ds.Tables[1].Rows[i]["DonViTinh"].ToString().Trim(),
                            MaVatTu = ds.Tables[1].Rows[i]["MaVatTu"].ToString().Trim()
                        });
                    }
                }
                // Only the first row of table 2 is read as the header. NguoiDeNghi, IdInsert,
                // TruongBoPhanId and the audit fields are not mapped and stay null.
                if (ds.Tables[2].Rows.Count > 0)
                {
                    deNghiCapPhat_Class.Id = ds.Tables[2].Rows[0]["Id"].ToString().Trim();
                    deNghiCapPhat_Class.HoTen = ds.Tables[2].Rows[0]["HoTen"].ToString().Trim();
                    deNghiCapPhat_Class.DonViBoPhan = ds.Tables[2].Rows[0]["DonViBoPhan"].ToString().Trim();
                    deNghiCapPhat_Class.LoaiCapPhat = ds.Tables[2].Rows[0]["LoaiCapPhat"].ToString().Trim();
                    deNghiCapPhat_Class.NgayDeNghi = ds.Tables[2].Rows[0]["NgayDeNghi"].ToString().Trim();
                    deNghiCapPhat_Class.NguoiCapVatTu_ = ds.Tables[2].Rows[0]["NguoiCapVatTu_"].ToString().Trim();
                    deNghiCapPhat_Class.FullName2 = ds.Tables[2].Rows[0]["FullName2"].ToString().Trim();
                    deNghiCapPhat_Class.TruongBoPhan = ds.Tables[2].Rows[0]["TruongBoPhan"].ToString().Trim();
                    deNghiCapPhat_Class.NguoiCapVatTu = ds.Tables[2].Rows[0]["NguoiCapVatTu"].ToString().Trim();
                    deNghiCapPhat_Class.NguoiTao = ds.Tables[2].Rows[0]["NguoiTao"].ToString().Trim();
                    deNghiCapPhat_Class.TruongBoPhanXacNhan = ds.Tables[2].Rows[0]["TruongBoPhanXacNhan"].ToString().Trim();
                    deNghiCapPhat_Class.DaCapVatTu = ds.Tables[2].Rows[0]["DaCapVatTu"].ToString().Trim();
                }
            }
            // The three parts are attached even when empty, so the client always receives all
            // three properties.
            a.deNghiCapPhatChiTiets = deNghiCapPhatChiTiets;
            a.vatTus = vatTus;
            a.deNghiCapPhat_Classes = deNghiCapPhat_Class;
            return a;
        }
        #endregion
        #region Đề Nghị Cấp Phát
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static System.Collections.Generic.List<DeNghiCapPhat_Class> ReDeNghiCapPhat(IXROLIX.cs.HamDungChung.ajaxGet ajaxGet)
        {
            System.Collections.Generic.List<DeNghiCapPhat_Class> deNghiCapPhat_Classes = new System.Collections.Generic.List<DeNghiCapPhat_Class>();
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
            // Mode "0" with every other argument empty, so the list does not depend on anything
            // sent in ajaxGet.
            pr.Denghicapphat("0", "", "", "", "", "", "", "", "", "", "", "", "", "");
            System.Data.DataSet ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringVatTu, "Web_S_DeNghiCapPhat", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Maps eleven columns of each row in table 0. IdInsert, TruongBoPhanId,
                    // NguoiCapVatTu_, NguoiTao, HienThi and the audit fields are left null in
                    // every list entry.
                    deNghiCapPhat_Classes.Add(new DeNghiCapPhat_Class()
                    {
                        Id = ds.Tables[0].Rows[i]["Id"].ToString().Trim(),
                        HoTen = ds.Tables[0].Rows[i]["HoTen"].ToString().Trim(),
                        DonViBoPhan = ds.Tables[0].Rows[i]["DonViBoPhan"].ToString().Trim(),
                        LoaiCapPhat = ds.Tables[0].Rows[i]["LoaiCapPhat"].ToString().Trim(),
                        NgayDeNghi = ds.Tables[0].Rows[i]["NgayDeNghi"].ToString().Trim(),
                        NguoiDeNghi = ds.Tables[0].Rows[i]["NguoiDeNghi"].ToString().Trim(),
                        TruongBoPhan = ds.Tables[0].Rows[i]["TruongBoPhan"].ToString().Trim(),
                        TruongBoPhanXacNhan = ds.Tables[0].Rows[i]["TruongBoPhanXacNhan"].ToString().Trim(),
                        DaCapVatTu = ds.Tables[0].Rows[i]["DaCapVatTu"].ToString().Trim(),
                        NguoiCapVatTu = ds.Tables[0].Rows[i]["NguoiCapVatTu"].ToString().Trim(),
                        FullName2 = ds.Tables[0].Rows[i]["FullName2"].ToString().Trim()
                    });
                }
            }
            return deNghiCapPhat_Classes;
        }
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static returnDeNghiCapPhat insertDeNghiCapPhat(DeNghiCapPhat_Class deNghiCapPhat_Class)
        {
            // Throws NullReferenceException before anything is written if the session has no
            // WebUID or WUFullName entry.
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            string userName = System.Web.HttpContext.Current.Session["WUFullName"].ToString();
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
            returnDeNghiCapPhat returnDeNghiCapPhat = new returnDeNghiCapPhat();
            DeNghiCapPhat_Class deNghiCapPhat_Class1 = new DeNghiCapPhat_Class();
            System.Collections.Generic.List<VatTu> vatTu = new System.Collections.Generic.List<VatTu>();

            // Mode "1". The id slot is sent empty, and the signed-in user's full name from the
            // session takes the third slot, so any HoTen in the posted object is not sent. The
            // posted header fields follow in order, two empty slots come next, and userId goes
            // last.
            pr.Denghicapphat("1", "", userName, deNghiCapPhat_Class.DonViBoPhan, deNghiCapPhat_Class.LoaiCapPhat, deNghiCapPhat_Class.NgayDeNghi, deNghiCapPhat_Class.NguoiDeNghi, deNghiCapPhat_Class.TruongBoPhan, deNghiCapPhat_Class.TruongBoPhanXacNhan, deNghiCapPhat_Class.DaCapVatTu, deNghiCapPhat_Class.NguoiCapVatTu, "", "", userId);
            System.Data.DataSet ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringVatTu, "Web_S_DeNghiCapPhat", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count > 0)
            {
                // The first row of table 0 is taken as the saved header. It is the only place
                // IdInsert and TruongBoPhanId are read, and the client gets the new request's
                // identifiers from them.
                if (ds.Tables[0].Rows.Count > 0)
                {

                    deNghiCapPhat_Class1.Id = ds.Tables[0].Rows[0]["Id"].ToString().Trim();
                    deNghiCapPhat_Class1.HoTen = ds.Tables[0].Rows[0]["HoTen"].ToString().Trim();
                    deNghiCapPhat_Class1.DonViBoPhan = ds.Tables[0].Rows[0]["DonViBoPhan"].ToString().Trim();
                    deNghiCapPhat_Class1.LoaiCapPhat = ds.Tables[0].Rows[0]["LoaiCapPhat"].ToString().Trim();
                    deNghiCapPhat_Class1.NgayDeNghi = ds.Tables[0].Rows[0]["NgayDeNghi"].ToString().Trim();
                    deNghiCapPhat_Class1.NguoiDeNghi = ds.Tables[0].Rows[0]["NguoiDeNghi"].ToString().Trim();
                    deNghiCapPhat_Class1.TruongBoPhan = ds.Tables[0].Rows[0]["TruongBoPhan"].ToString().Trim();
                    deNghiCapPhat_Class1.TruongBoPhanXacNhan = ds.Tables[0].Rows[0]["TruongBoPhanXacNhan"].ToString().Trim();
                    deNghiCapPhat_Class1.DaCapVatTu = ds.Tables[0].Rows[0]["DaCapVatTu"].ToString().Trim();
                    deNghiCapPhat_Class1.NguoiCapVatTu = ds.Tables[0].Rows[0]["NguoiCapVatTu"].ToString().Trim();
                    deNghiCapPhat_Class1.IdInsert = ds.Tables[0].Rows[0]["IdInsert"].ToString().Trim();
                    deNghiCapPhat_Class1.TruongBoPhanId = ds.Tables[0].Rows[0]["TruongBoPhanId"].ToString().Trim();
                    deNghiCapPhat_Class1.TruongBoPhanXacNhan = ds.Tables[0].Rows[0]["TruongBoPhanXacNhan"].ToString().Trim();
                    deNghiCapPhat_Class1.NguoiCapVatTu_ = ds.Tables[0].Rows[0]["NguoiCapVatTu_"].ToString().Trim();
                }

                // Table 1 fills the material list returned with the new header. Unlike the other
                // mappings in this page, these values are not trimmed.
                if (ds.Tables[1].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                    {
                        vatTu.Add(new VatTu
                        {
                            Id = ds.Tables[1].Rows[i]["Id"].ToString(),
                            TenVatTu = ds.Tables[1].Rows[i]["TenVatTu"].ToString(),
                            DonViTinh = ds.Tables[1].Rows[i]["DonViTinh"].ToString(),
                            MaVatTu = ds.Tables[1].Rows[i]["MaVatTu"].ToString()
                        });

                    }
                }
            }
            // If the call returned no tables, the client still gets a header object with null
            // fields and an empty material list.
            returnDeNghiCapPhat.deNghiCapPhat = deNghiCapPhat_Class1;
            returnDeNghiCapPhat.VatTu = vatTu;
            return returnDeNghiCapPhat;
        }
        /// <summary>
        /// Response of insertDeNghiCapPhat: the header row read back after the insert plus the
        /// material list from the second result table.
        /// </summary>
        public class returnDeNghiCapPhat
        {
            public DeNghiCapPhat_Class deNghiCapPhat { get; set; }
            public System.Collections.Generic.List<VatTu> VatTu { get; set; }
        }
        #endregion
        #region Đề Nghị Cấp Phát Chi Tiết
        //Insert Đề nghị cấp phát chi tiết
        public class CapPhatVatTuChiTiet
        {
            /// <summary>
            /// Bound from each element of the JSON array posted to the three detail methods, and
            /// each method sends a different subset. The insert sends no Id, updateCapVatTu is the
            /// only one that passes NgayTaoSua, and HienThi and NguoiTaoSua are not sent by any of
            /// them.
            /// </summary>
            public string Id { get; set; }
            public string DeNghiCapPhatId { get; set; }
            public string VatTuId { get; set; }
            public string SoLuongYeuCau { get; set; }
            public string SoLuongThucTe { get; set; }
            public string GhiChu { get; set; }
            public string HienThi { get; set; }
            public string NgayTaoSua { get; set; }
            public string NguoiTaoSua { get; set; }
        }
        /// <summary>
        /// One detail line as read back from table 0 of mode "4". It carries the parent request's
        /// header columns, the requested and actual quantities, the material's name, unit, weight
        /// and size, its stock figure TonKho, and both Id and IdChiTiet.
        /// </summary>
        public class DeNghiCapPhatChiTiet
        {
            public string Id { get; set; }
            public string HoTen { get; set; }
            public string DonViBoPhan { get; set; }
            public string LoaiCapPhat { get; set; }
            public string NgayDeNghi { get; set; }
            public string TruongBoPhan { get; set; }
            public string DaCapVatTu { get; set; }
            public string SoLuongThucTe { get; set; }
            public string SoLuongYeuCau { get; set; }
            public string GhiChu { get; set; }
            public string TenVatTu { get; set; }
            public string DonViTinh { get; set; }
            public string TrongLuong { get; set; }
            public string KichThuoc { get; set; }
            public string TruongBoPhanXacNhan { get; set; }
            public string NguoiTao { get; set; }
            public string IdVatTu { get; set; }
            public string IdTruongBoPhan { get; set; }
            public string TonKho { get; set; }
            public string IdChiTiet { get; set; }
        }
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string insertDeNghiCapPhatChiTiet(System.Collections.Generic.List<CapPhatVatTuChiTiet> capPhatVatTuChiTiet)
        {
            // Throws NullReferenceException before any line is written if the session has no
            // WebUID.
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
            // Makes one stored-procedure call per posted line, in list order, with no surrounding
            // transaction. If a call throws, the lines before it stay saved and the rest are not
            // sent. An empty list makes no call and still returns "ok".
            foreach (var item in capPhatVatTuChiTiet)
            {
                // Mode "1" with an empty id slot; the parent request id, material id, both
                // quantities and the note come from the item, and userId goes last.
                pr.DeNghiCapPhatChiTiet("1", "", item.DeNghiCapPhatId, item.VatTuId, item.SoLuongYeuCau, item.SoLuongThucTe, item.GhiChu, "", "", userId);
                ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringVatTu, "Web_S_DeNghiCapPhatChiTiet", "swp", pr.pname, pr.pvalue);
            }
            // The result of each call is not inspected, so "ok" only means no exception was
            // thrown.
            return "ok";
        }
        // Sửa đề nghị cấp phát
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string updateDeNghiCapPhat(IXROLIX.cs.HamDungChung.ajaxGet ajaxGet)
        {
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
            // Mode "2" on the request header, sending only the request id from ajaxGet.get and the
            // caller's id; every other field is passed empty.
            pr.Denghicapphat("2", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", userId);
            ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringVatTu, "Web_S_DeNghiCapPhat", "swp", pr.pname, pr.pvalue);
            return "ok";
        }
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string updateCapVatTu(System.Collections.Generic.List<CapPhatVatTuChiTiet> capPhatVatTuChiTiet)
        {
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
            // Updates one line per call in list order. A failure partway leaves the earlier lines
            // changed, and an empty list returns "ok" without any call.
            foreach (var item in capPhatVatTuChiTiet)
            {
                // Mode "2" on the detail procedure, sending the line's own Id and its NgayTaoSua
                // value together with both quantities and the note.
                pr.DeNghiCapPhatChiTiet("2", item.Id, item.DeNghiCapPhatId, item.VatTuId, item.SoLuongYeuCau, item.SoLuongThucTe, item.GhiChu, "", item.NgayTaoSua, userId);
                ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringVatTu, "Web_S_DeNghiCapPhatChiTiet", "swp", pr.pname, pr.pvalue);
            }
            return "ok";
        }
        //Sửa danh sách vật tư
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string updategetById(System.Collections.Generic.List<CapPhatVatTuChiTiet> capPhatVatTuChiTiet)
        {
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
            // Same per-item loop as updateCapVatTu, with the same partial effect if a call throws
            // midway.
            foreach (var item in capPhatVatTuChiTiet)
            {
                // Mode "3" on the detail procedure. It sends the same fields as updateCapVatTu
                // except that NgayTaoSua goes as an empty string.
                pr.DeNghiCapPhatChiTiet("3", item.Id, item.DeNghiCapPhatId, item.VatTuId, item.SoLuongYeuCau, item.SoLuongThucTe, item.GhiChu, "", "", userId);
                ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringVatTu, "Web_S_DeNghiCapPhatChiTiet", "swp", pr.pname, pr.pvalue);
            }
            return "ok";
        }
        #endregion
    }
}

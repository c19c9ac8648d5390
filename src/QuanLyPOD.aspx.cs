/*
 * Serves an ASP.NET page's client-script calls through static page methods that read and write POD
 * and delivery-address rows. Each method packs its inputs into a Pr parameter set led by a numeric
 * condition code, runs a stored procedure on the CARGO connection through the per-thread SIUD
 * helper, and maps the returned rows into all-string DTOs for JSON. Two report paths download an
 * Excel template from the FTP share, fill one numbered row per record with EPPlus and upload the
 * workbook under BAOCAO. SendEmailGTT first regenerates one of these reports, then downloads it
 * again and mails it to recipients read from an email-list procedure. Write methods use the
 * session's WebUID as the acting user. Helpers at the end parse month-first date text into
 * DateTime, TimeSpan or padded display strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using System.Data;
using System.IO;
using System.Data.OleDb;
using System.Net;
using IXROLIX.cs;
using DevExpress.Web;
using System.Web.Services;
using OfficeOpenXml;
using System.Net.Mail;
using System.Web.UI;
using System.Web.Configuration;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.Windows;
using OfficeOpenXml.Style;

namespace IXROLIX
{
    public partial class QuanLyPOD : System.Web.UI.Page
    {
        /// <summary>
        /// ThreadStatic gives each thread its own slot. The field has no initializer because a
        /// static initializer would run only on the first thread, so the siud property creates the
        /// instance lazily on each thread's first use.
        /// </summary>
        [ThreadStatic]
        private static SIUD threadSiud;
        /// <summary>
        /// Every database call in this class goes through this property. A thread reuses its SIUD
        /// object for later calls, and no instance is shared between threads.
        /// </summary>
        private static SIUD siud { get { return threadSiud ?? (threadSiud = new SIUD()); } }
        /// <summary>
        /// The FTP credentials and base URL are read once, when the class's statics initialise, and
        /// are then shared by every upload and by the mail attachment download.
        /// </summary>
        private static string user = System.Configuration.ConfigurationManager.AppSettings["FTPUsername"];
        private static string pass = System.Configuration.ConfigurationManager.AppSettings["FTPPassword"];
        /// <summary>
        /// ftp always ends in a slash, so later code appends folder names such as BAOCAO/ directly.
        /// All report templates and outputs sit below it.
        /// </summary>
        private static string ftp = System.Configuration.ConfigurationManager.AppSettings["FTPServer"] + "ThanhToan/";


        /// <summary>
        /// Nothing runs on load; the page's data moves only through the static web methods below.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        #region POD
        /// <summary>
        /// Looks up one address record by the id in ajaxGet.get, using condition "4". Like every
        /// WebMethod here it is a static page method called from client script, and the key in the
        /// JSON body must match the parameter name, ajaxGet. When no table comes back, the method
        /// returns a ThongTinKho whose properties are all null.
        /// </summary>
        [WebMethod]
        public static ThongTinKho reThongTinKhoById(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            ThongTinKho item = new ThongTinKho();
            // ThongTinKho_POD takes nine positional values. The first is the condition code that
            // selects the procedure's branch, and the second carries the record id, the same slot
            // that the insert and delete methods fill with item.Id or ajaxGet.get.
            pr.ThongTinKho_POD("4", ajaxGet.get, "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_thongtinkho_pod", "swp", pr.pname, pr.pvalue);
            // Only the table count is checked, so a returned table with no rows makes Rows[0]
            // throw; the lookup expects the id to exist. ThoiGianNhanHang is not read in this
            // method.
            if (ds.Tables.Count != 0)
            {
                // ToString on a DBNull column yields an empty string, so a missing value reaches
                // the client as "" rather than null.
                item.Id = ds.Tables[0].Rows[0]["Id"].ToString();
                item.DiaChiGiaoHang = ds.Tables[0].Rows[0]["DiaChiGiaoHang"].ToString();
                item.NguoiNhan = ds.Tables[0].Rows[0]["NguoiNhan"].ToString();
                item.SDT = ds.Tables[0].Rows[0]["SDT"].ToString();
                item.SoBU = ds.Tables[0].Rows[0]["SoBU"].ToString();
            }
            return item;
        }
        /// <summary>
        /// Returns every row of condition "0" as a ThongTinKho list, including ThoiGianNhanHang.
        /// ajaxGet is accepted to match the client call but is not read. With no table the list is
        /// empty, not null.
        /// </summary>
        [WebMethod]
        public static List<ThongTinKho> reThongTinKho(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            List<ThongTinKho> item = new List<ThongTinKho>();
            pr.ThongTinKho_POD("0", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_thongtinkho_pod", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
            {
                foreach (DataRow r in ds.Tables[0].Rows)
                {
                    item.Add(new ThongTinKho
                    {
                        Id = r["Id"].ToString(),
                        DiaChiGiaoHang = r["DiaChiGiaoHang"].ToString(),
                        NguoiNhan = r["NguoiNhan"].ToString(),
                        SDT = r["SDT"].ToString(),
                        SoBU = r["SoBU"].ToString(),
                        ThoiGianNhanHang = r["ThoiGianNhanHang"].ToString()
                    });
                }
            }
            return item;
        }
        /// <summary>
        /// Runs condition "9" of Web_S_QuanLyPOD and returns the soPOD column of the first row as
        /// text, or "" when no table comes back.
        /// </summary>
        [WebMethod]
        public static string showPODLonNhat(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            string so = "";
            // QuanLyPODParameter always takes 28 positional strings, with the condition code
            // first. The other positions follow the order used in InsertUpdateGiaoHang: 2 ID, 3
            // SoKien, 4 Invoice, and so on to 16 SoTMS, 17 SoPOD and 28 SoSeal. Read calls leave
            // every slot empty except the code and, where needed, slot 17.
            pr.QuanLyPODParameter("9", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyPOD", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
            {
                // Rows[0] assumes the returned table has at least one row.
                so = ds.Tables[0].Rows[0]["soPOD"].ToString();
            }
            return so;
        }

        #region Hang Chuyen Xuat - Nhap
        /// <summary>
        /// All-string DTO for one delivery-address row. It is the JSON result of both address
        /// lookups and the input of InsertUpdateThongTinKho, where an empty Id marks a new record.
        /// </summary>
        public class ThongTinKho
        {
            public string iu { get; set; }
            public string Id { get; set; }
            public string DiaChiGiaoHang { get; set; }
            public string NguoiNhan { get; set; }
            public string SDT { get; set; }
            public string SoBU { get; set; }
            public string NguoiTaoSua { get; set; }
            public string NgayTaoSua { get; set; }
            public string ThoiGianNhanHang { get; set; }
        }
        /// <summary>
        /// Shared all-string row shape. reList fills a summary subset, reListByPOD fills the detail
        /// fields, the two invoice lists fill only Invoice, and the insert methods receive it back
        /// from the client. Properties that are not set stay null and serialize as null.
        /// </summary>
        public class HangNhapInvoice
        {
            public string Invoice { get; set; }
            public string ID { get; set; }
            public string SoKien { get; set; }
            public string NgayGioGiao { get; set; }
            public string DiaChiGiaoHang { get; set; }
            public string NguoiNhanHang { get; set; }
            public string SoDienThoaiNguoiNhan { get; set; }
            public string SoBU { get; set; }
            public string SoTMS { get; set; }
            public string SoPOD { get; set; }
            public string REMARK { get; set; }
            public string HienThi { get; set; }
            public string NguoiTao { get; set; }
            public string NgayTao { get; set; }
            public string NguoiSua { get; set; }
            public string NgaySua { get; set; }
            public string DonDieuPhoi { get; set; }
            public string BKS { get; set; }
            public string LaiXe { get; set; }
            public string SoCMTND { get; set; }
            public string SoDienThoaiLaiXe { get; set; }
            public string CBM { get; set; }
            public string GW { get; set; }
            public string NgayGioBKS { get; set; }
            public string TaiTrong { get; set; }
            public string PIC { get; set; }
            public string SoSeal { get; set; }
        }

        /// <summary>
        /// Row shape for the print view of condition "7". It carries shipment, flight and
        /// return-request columns that HangNhapInvoice lacks.
        /// </summary>
        public class HangNhapPOD
        {
            public string Invoice { get; set; }
            public string HAWB { get; set; }
            public string MAWB { get; set; }
            public string TenHang { get; set; }
            public string SoKien { get; set; }
            public string TrongLuong { get; set; }
            public string NCC_update_tu_KH { get; set; }
            public string DiaChiGiaoHang { get; set; }
            public string NguoiNhan_update_tu_KH { get; set; }
            public string SoDTNguoiNhan_update_tu_KH { get; set; }
            public string NgayYeuCauTraHang { get; set; }
            public string GioYeuCauTraHang { get; set; }
            public string DVTraHang { get; set; }
            public string GhiChuHangTra { get; set; }
            public string ChuyenBayTT { get; set; }
            public string NgayBayTT { get; set; }
            public string GioBayTT { get; set; }
            public string FWDS { get; set; }
            public string SoBU { get; set; }
            public string SoKienGiao { get; set; }
            public string TrongLuong1 { get; set; }
            public string REMARK { get; set; }
            public string BKS { get; set; }
            public string LaiXe { get; set; }
            public string SoDienThoaiLaiXe { get; set; }
            public string PIC { get; set; }
            public string SoTMS { get; set; }
            public string SoSeal { get; set; }
            public string TaiTrong { get; set; }
        }
        #endregion
        /// <summary>
        /// Lists POD summary rows with every mapped value trimmed. Only ten of the HangNhapInvoice
        /// properties are filled here.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<HangNhapInvoice> reList(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            // The value in ajaxGet.get picks the condition: "hoanthanh" gives "11", "tatca" gives
            // "13", and any other value, including an empty one, falls back to "0".
            string condition = "0";
            if (ajaxGet.get == "hoanthanh")
            {
                condition = "11";
            }
            else if (ajaxGet.get == "tatca")
            {
                condition = "13";
            }
            List<HangNhapInvoice> item = new List<HangNhapInvoice>();
            pr.QuanLyPODParameter(condition, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyPOD", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
            {
                // Both checks are needed because the procedure may return no table or an empty
                // one, and either case yields an empty list.
                if (ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow r in ds.Tables[0].Rows)
                    {
                        item.Add(new HangNhapInvoice
                        {
                            DonDieuPhoi = r["DonDieuPhoi"].ToString().Trim(),
                            SoPOD = r["SoPOD"].ToString().Trim(),
                            NgayTao = r["NgayTao"].ToString().Trim(),
                            NgaySua = r["NgaySua"].ToString().Trim(),
                            NguoiTao = r["NguoiTao"].ToString().Trim(),
                            NguoiSua = r["NguoiSua"].ToString().Trim(),
                            NgayGioGiao = r["NgayGioGiao"].ToString().Trim(),
                            BKS = r["BKS"].ToString().Trim(),
                            NgayGioBKS = r["NgayGioBKS"].ToString().Trim(),
                            TaiTrong = r["TaiTrong"].ToString().Trim()
                        });
                    }
                }
            }
            return item;
        }
        /// <summary>
        /// Loads the detail rows of one POD with condition "5". The POD number from ajaxGet.get
        /// goes into slot 17, the slot InsertUpdateGiaoHang uses for SoPOD. A row that keeps the ID
        /// returned here is updated by InsertUpdateGiaoHang, while a row with an empty ID is
        /// inserted.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<HangNhapInvoice> reListByPOD(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            List<HangNhapInvoice> item = new List<HangNhapInvoice>();
            pr.QuanLyPODParameter("5", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyPOD", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
            {
                if (ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow r in ds.Tables[0].Rows)
                    {
                        item.Add(new HangNhapInvoice
                        {
                            SoTMS = r["SoTMS"].ToString().Trim(),
                            SoPOD = r["SoPOD"].ToString().Trim(),
                            ID = r["ID"].ToString().Trim(),
                            SoKien = r["SoKien"].ToString().Trim(),
                            Invoice = r["INVOICE"].ToString().Trim(),
                            NgayGioGiao = r["NgayGioGiao"].ToString().Trim(),
                            DiaChiGiaoHang = r["DiaChiGiaoHang"].ToString().Trim(),
                            NguoiNhanHang = r["NguoiNhanHang"].ToString().Trim(),
                            SoDienThoaiNguoiNhan = r["SoDienThoaiNguoiNhan"].ToString().Trim(),
                            SoBU = r["SoBU"].ToString().Trim(),
                            REMARK = r["REMARK"].ToString().Trim(),
                            DonDieuPhoi = r["DonDieuPhoi"].ToString().Trim(),
                            BKS = r["BKS"].ToString().Trim(),
                            LaiXe = r["LaiXe"].ToString().Trim(),
                            SoCMTND = r["SoCMTND"].ToString().Trim(),
                            SoDienThoaiLaiXe = r["SoDienThoaiLaiXe"].ToString().Trim(),
                            GW = r["GW"].ToString().Trim(),
                            CBM = r["CBM"].ToString().Trim(),
                            NgayGioBKS = r["NgayGioBKS"].ToString().Trim(),
                            TaiTrong = r["TaiTrong"].ToString().Trim(),
                            PIC = r["PIC"].ToString().Trim(),
                            SoSeal = r["SoSeal"].ToString().Trim()
                        });
                    }
                }
            }
            return item;
        }
        /// <summary>
        /// Uses the same POD key and slot as reListByPOD but condition "7", and maps the rows into
        /// HangNhapPOD for printing. Only some columns are trimmed; the rest keep any padding the
        /// database returns.
        /// </summary>
        [WebMethod]
        public static List<HangNhapPOD> reListByPODPrint(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            List<HangNhapPOD> item = new List<HangNhapPOD>();
            pr.QuanLyPODParameter("7", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyPOD", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
            {
                if (ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow r in ds.Tables[0].Rows)
                    {
                        item.Add(new HangNhapPOD
                        {
                            Invoice = r["Invoice"].ToString().Trim(),
                            HAWB = r["HAWB"].ToString(),
                            MAWB = r["MAWB"].ToString().Trim(),
                            TenHang = r["TenHang"].ToString().Trim(),
                            SoKien = r["SoKien"].ToString(),
                            TrongLuong = r["TrongLuong"].ToString(),
                            NCC_update_tu_KH = r["NCC_update_tu_KH"].ToString().Trim(),
                            DiaChiGiaoHang = r["DiaChiGiaoHang"].ToString().Trim(),
                            NguoiNhan_update_tu_KH = r["NguoiNhan_update_tu_KH"].ToString().Trim(),
                            SoDTNguoiNhan_update_tu_KH = r["SoDTNguoiNhan_update_tu_KH"].ToString().Trim(),
                            NgayYeuCauTraHang = r["NgayYeuCauTraHang"].ToString().Trim(),
                            DVTraHang = r["DVTraHang"].ToString().Trim(),
                            GhiChuHangTra = r["GhiChuHangTra"].ToString().Trim(),
                            ChuyenBayTT = r["ChuyenBayTT"].ToString(),
                            NgayBayTT = r["NgayBayTT"].ToString(),
                            GioBayTT = r["GioBayTT"].ToString(),
                            FWDS = r["FWDS"].ToString(),
                            SoBU = r["SoBU"].ToString(),
                            SoKienGiao = r["SoKienGiao"].ToString(),
                            TrongLuong1 = r["TrongLuong1"].ToString(),
                            REMARK = r["REMARK"].ToString(),
                            SoDienThoaiLaiXe = r["SoDienThoaiLaiXe"].ToString(),
                            LaiXe = r["LaiXe"].ToString(),
                            BKS = r["BKS"].ToString(),
                            PIC = r["PIC"].ToString(),
                            SoTMS = r["SoTMS"].ToString(),
                            SoSeal = r["SoSeal"].ToString(),
                            TaiTrong = r["TaiTrong"].ToString()
                        });
                    }
                }
            }
            return item;
        }
        /// <summary>
        /// Condition "8" returns a list that carries only the Invoice column; the argument is not
        /// read.
        /// </summary>
        [WebMethod]
        public static List<HangNhapInvoice> reInvoive(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            List<HangNhapInvoice> item = new List<HangNhapInvoice>();
            pr.QuanLyPODParameter("8", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyPOD", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
            {
                if (ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow r in ds.Tables[0].Rows)
                    {
                        item.Add(new HangNhapInvoice
                        {
                            Invoice = r["Invoice"].ToString()
                        });
                    }
                }
            }
            return item;
        }
        /// <summary>
        /// Same as reInvoive except that it sends condition "14".
        /// </summary>
        [WebMethod]
        public static List<HangNhapInvoice> reInvoiveHN(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            List<HangNhapInvoice> item = new List<HangNhapInvoice>();
            pr.QuanLyPODParameter("14", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyPOD", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
            {
                if (ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow r in ds.Tables[0].Rows)
                    {
                        item.Add(new HangNhapInvoice
                        {
                            Invoice = r["Invoice"].ToString()
                        });
                    }
                }
            }
            return item;
        }
        /// <summary>
        /// Deletes the address record whose id is in ajaxGet.get, using condition "3" and recording
        /// the session user in slot 7. It returns "ok", or the fixed error string when the
        /// procedure call throws; the exception detail is not passed on.
        /// </summary>
        [WebMethod]
        public static string deleteThongTinKho(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            string kq = "";
            // This read is outside the try, so a session without WebUID makes ToString throw on
            // null and the call fails instead of returning the error string.
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            try
            {
                pr.ThongTinKho_POD("3", ajaxGet.get, "", "", "", "", userId, "", "");
                siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_s_thongtinkho_pod", "swp", pr.pname, pr.pvalue);
                kq = "ok";
            }
            catch (Exception e)
            {
                kq = "lỗi";
            }
            return kq;
        }
        /// <summary>
        /// Inserts or updates one address record through the same procedure. The user id goes into
        /// slot 7 and ThoiGianNhanHang into slot 9, and the outcome is reported the same way as in
        /// deleteThongTinKho.
        /// </summary>
        [WebMethod]
        public static string InsertUpdateThongTinKho(ThongTinKho item)
        {
            Pr pr = new Pr();
            string kq = "";
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            // An empty Id selects condition "1", an insert. Any other value, null included,
            // selects "2", an update, and passes the Id along. For example, Id "" inserts a record
            // and Id "12" updates record 12.
            string condition = "2";
            if (item.Id == "")
            {
                condition = "1";
            }
            try
            {
                pr.ThongTinKho_POD(condition, item.Id, item.DiaChiGiaoHang, item.NguoiNhan, item.SDT, item.SoBU, userId, "", item.ThoiGianNhanHang);
                siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_s_thongtinkho_pod", "swp", pr.pname, pr.pvalue);
                kq = "ok";
            }
            catch (Exception e)
            {
                kq = "lỗi";
            }
            return kq;
        }

        /// <summary>
        /// Saves a batch of POD detail rows, one procedure call per row in list order, and returns
        /// a ThongBao once every row has been sent. An exception from any call ends the method at
        /// that row: earlier rows have already been sent and later ones are not.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static OPS.ThongBao InsertUpdateGiaoHang(List<HangNhapInvoice> DataInputInsert)
        {
            Pr pr = new Pr();
            // Both session values are required, and a missing key throws before any row is saved.
            string userGroup = HttpContext.Current.Session["WUGroup"].ToString();
            OPS.ThongBao thongBao = new OPS.ThongBao();
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            string kq = "";

            foreach (var s in DataInputInsert)
            {
                // An empty ID means a new row: condition "2" with slot 2 left empty. Otherwise
                // condition "6" passes the ID in slot 2 so that row is updated. In both cases
                // slots 12 and 14 get the session user.
                if (s.ID == "")
                {
                    pr.QuanLyPODParameter("2", "", s.SoKien, s.Invoice, s.NgayGioGiao, s.DiaChiGiaoHang, s.NguoiNhanHang, s.SoDienThoaiNguoiNhan, s.SoBU, s.REMARK, "", userId, "", userId, "", 
                        s.SoTMS, s.SoPOD, s.DonDieuPhoi, s.BKS, s.LaiXe, s.SoCMTND, s.SoDienThoaiLaiXe, s.CBM, s.GW, s.NgayGioBKS, s.TaiTrong, s.PIC, s.SoSeal);
                }
                else
                {
                    pr.QuanLyPODParameter("6",s.ID, s.SoKien, s.Invoice, s.NgayGioGiao, s.DiaChiGiaoHang, s.NguoiNhanHang, s.SoDienThoaiNguoiNhan, s.SoBU, s.REMARK, "", userId, "", userId, "", 
                        s.SoTMS, s.SoPOD, s.DonDieuPhoi, s.BKS, s.LaiXe, s.SoCMTND, s.SoDienThoaiLaiXe, s.CBM, s.GW, s.NgayGioBKS, s.TaiTrong, s.PIC, s.SoSeal);
                }


                // The call runs inside the loop, right after this row's parameters are set, so
                // each row is a separate database call.
                siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyPOD", "swp", pr.pname, pr.pvalue);
            }
            // These texts are set only after the loop has finished without an exception.
            try
            {
                thongBao.TieuDe = @"Thành công!";
                thongBao.NoiDung = @"Thông tin kế hoạch đã được cập nhật";
            }
            catch
            {
                thongBao.TieuDe = @"Thất bại!";
                thongBao.NoiDung = @"Dữ liệu chưa được cập nhật";
            }

            return thongBao;
        }
        /// <summary>
        /// Updates invoice-level fields for a batch with condition "10". Invoice goes in slot 4,
        /// DiaChiGiaoHang in 6, SoBU in 9, REMARK in 10, the session user in 14 and SoTMS in 16,
        /// and all other slots stay empty. One call is made per row, in list order.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static OPS.ThongBao InsertUpdateINVOICE(List<HangNhapInvoice> DataInputInsert)
        {
            Pr pr = new Pr();
            string userGroup = HttpContext.Current.Session["WUGroup"].ToString();
            OPS.ThongBao thongBao = new OPS.ThongBao();
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            string kq = "";

            foreach (var s in DataInputInsert)
            {
                pr.QuanLyPODParameter("10", "", "", s.Invoice, "", s.DiaChiGiaoHang, "", "", s.SoBU, s.REMARK, "", "", "", userId, "", s.SoTMS, "", "", "", "", "", "", "", "", "", "", "", "");


                siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyPOD", "swp", pr.pname, pr.pvalue);
            }
            try
            {
                thongBao.TieuDe = @"Thành công!";
                thongBao.NoiDung = @"Thông tin kế hoạch đã được cập nhật";
            }
            catch
            {
                thongBao.TieuDe = @"Thất bại!";
                thongBao.NoiDung = @"Dữ liệu chưa được cập nhật";
            }

            return thongBao;
        }

        /// <summary>
        /// Identical to InsertUpdateINVOICE except that it sends condition "15", so the procedure
        /// takes a different branch for the same slot layout.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static OPS.ThongBao InsertUpdateINVOICEHN(List<HangNhapInvoice> DataInputInsert)
        {
            Pr pr = new Pr();
            string userGroup = HttpContext.Current.Session["WUGroup"].ToString();
            OPS.ThongBao thongBao = new OPS.ThongBao();
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            string kq = "";

            foreach (var s in DataInputInsert)
            {
                pr.QuanLyPODParameter("15", "", "", s.Invoice, "", s.DiaChiGiaoHang, "", "", s.SoBU, s.REMARK, "", "", "", userId, "", s.SoTMS, "", "", "", "", "", "", "", "", "", "", "", "");


                siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyPOD", "swp", pr.pname, pr.pvalue);
            }
            try
            {
                thongBao.TieuDe = @"Thành công!";
                thongBao.NoiDung = @"Thông tin kế hoạch đã được cập nhật";
            }
            catch
            {
                thongBao.TieuDe = @"Thất bại!";
                thongBao.NoiDung = @"Dữ liệu chưa được cập nhật";
            }

            return thongBao;
        }

        /// <summary>
        /// Deletes by the POD number in ajaxGet.get (slot 17) using condition "4". The ThongBao
        /// texts are returned only if the call did not throw.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static OPS.ThongBao DeletePOD(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            string userGroup = HttpContext.Current.Session["WUGroup"].ToString();
            OPS.ThongBao thongBao = new OPS.ThongBao();
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            string kq = "";
            pr.QuanLyPODParameter("4", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "");
            siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyPOD", "swp", pr.pname, pr.pvalue);
            try
            {
                thongBao.TieuDe = @"Thành công!";
                thongBao.NoiDung = @"Thông tin kế hoạch đã được cập nhật";
            }
            catch
            {
                thongBao.TieuDe = @"Thất bại!";
                thongBao.NoiDung = @"Dữ liệu chưa được cập nhật";
            }
            return thongBao;
        }

        /// <summary>
        /// Builds a POD report. It reads rows from BANG_KE_DICH_VU_GTT_GTV_BAOCAO, passing get2 and
        /// get3 through unchanged, fills the template through Create_PODBaoCaoExcelFile, and
        /// uploads the result under BAOCAO as get1 plus .xlsx. It returns "ok" even when no rows
        /// came back and nothing was uploaded.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string RePODBaoCao(HamDungChung.ajaxGet3 ajaxGet3)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            pr.DGRBaoCaoParameter("0", ajaxGet3.get2,ajaxGet3.get3);
            List<ExcelPOD> excelPODs = new List<ExcelPOD>();
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "BANG_KE_DICH_VU_GTT_GTV_BAOCAO", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
            {
                if (ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow r in ds.Tables[0].Rows)
                    {
                        // NgayGioGiao is taken from the NgayYeuCauTraHang column, and GW copies
                        // TrongLuong, so the sheet's GW column shows the same weight.
                        // returnDateTime with "d" keeps only the date, and an empty or 1/1/1900
                        // value becomes null, which leaves the cell blank.
                        excelPODs.Add(new ExcelPOD
                        {
                            MAWB = r["MAWB"].ToString(),
                            HAWB = r["HAWB"].ToString(),
                            TenHang = r["TenHang"].ToString(),
                            SoKien = r["SoKien"].ToString(),
                            TrongLuong = r["TrongLuong"].ToString(),
                            SoBU = r["SoBU"].ToString(),
                            NgayGioGiao = returnDateTime(r["NgayYeuCauTraHang"].ToString(), "d"),
                            INVOICE = r["Invoice"].ToString(),
                            BKS = r["BKS"].ToString(),
                            SoTMS = r["SoTMS"].ToString(),
                            DonDieuPhoi = r["DonDieuPhoi"].ToString(),
                            GW = r["TrongLuong"].ToString(),
                            TaiTrong = r["TaiTrong"].ToString(),
                            NgayGioBKS = returnDateTime(r["NgayGioBKS"].ToString(), "d"),
                            SoPOD = r["SoPOD"].ToString(),
                            FWDS = r["FWDS"].ToString(),
                            PIC = r["PIC"].ToString(),
                            CBM = r["CBM"].ToString(),
                            Remark = r["REMARK"].ToString()
                            
                        }); 
                    }
                    // The upload happens only when at least one row exists, so an empty result
                    // leaves any earlier file of that name in place.
                    SavePODBaoCaoExcelToFTP(ajaxGet3.get1, excelPODs);
                }
            }
            return "ok";
        }
        /// <summary>
        /// Maps a report name to its FTP URL under BAOCAO. For example, "GTTvsGTVBaoCao" becomes
        /// ftp + "BAOCAO/GTTvsGTVBaoCao.xlsx". A null name passes the check and yields ".xlsx"
        /// alone after the folder.
        /// </summary>
        private static string BaoCaoUploadLocation(string filename)
        {
            // A name containing any invalid file-name character is rejected. On Windows these
            // include / and \, so a name cannot add folders to the path. % is rejected as well
            // because it starts a percent-escape in a URI.
            if (filename != null && (filename.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || filename.IndexOf('%') >= 0))
            {
                throw new ArgumentException("Invalid file name.", "filename");
            }
            return ftp + @"BAOCAO/" + filename + @".xlsx";
        }
        /// <summary>
        /// Renders the report workbook into a stream and sends its bytes in a single FTP upload to
        /// the URL from BaoCaoUploadLocation. An invalid name throws ArgumentException before any
        /// connection is made.
        /// </summary>
        public static void SavePODBaoCaoExcelToFTP(string filename, List<ExcelPOD> excelPODs)
        {
            using (Stream stream = Create_PODBaoCaoExcelFile(excelPODs))
            {
                // The workbook stream is treated as a MemoryStream so that ToArray can hand over
                // the whole buffer in one write.
                MemoryStream s = stream as MemoryStream;
                // Get the object used to communicate with the server.
                try
                {
                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(BaoCaoUploadLocation(filename));
                    request.Method = WebRequestMethods.Ftp.UploadFile;
                    request.Credentials = new NetworkCredential(user, pass);
                    request.ContentLength = stream.Length;
                    // Passive mode has the client open the data connection, and binary mode keeps
                    // the xlsx bytes unchanged in transfer.
                    request.UsePassive = true;
                    request.UseBinary = true;

                    request.ServicePoint.ConnectionLimit = (int)stream.Length;
                    request.EnableSsl = false;

                    using (Stream requestStream = request.GetRequestStream())
                    {
                        byte[] data = s.ToArray();
                        requestStream.Write(data, 0, data.Length);
                        requestStream.Close();
                    }

                    // GetResponse completes the upload and surfaces any server error as a
                    // WebException, handled below. The response is closed at once because only
                    // success matters.
                    FtpWebResponse response = (FtpWebResponse)request.GetResponse();

                    response.Close();

                }
                catch (WebException e)
                {
                    // A failure is rethrown as a plain Exception carrying the FTP server's status
                    // line, which reaches the web method's caller as the error message.
                    throw new Exception(((FtpWebResponse)e.Response).StatusDescription);
                }
            }
        }
        /// <summary>
        /// Downloads the template GTTvsGTVPOD_TEM.xlsx from BAOCAO/TEMP and writes one numbered row
        /// per ExcelPOD, starting at row 7 of the worksheet at index 1. It then formats and borders
        /// that block and returns the saved package stream. A download failure is rethrown
        /// unchanged, so no report is built without the template.
        /// </summary>
        private static Stream Create_PODBaoCaoExcelFile(List<ExcelPOD> excelPODs)
        {
            WebClient webClient = new WebClient();
            string location = "";
            byte[] data = null;
            string folder = "BAOCAO/TEMP";

            // These credentials are read from the same app-setting keys as the user and pass
            // fields.
            webClient.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            location = ftp + folder + @"/GTTvsGTVPOD_TEM.xlsx";

            try
            {
                data = webClient.DownloadData(location);
            }
            catch (WebException)
            {

                throw;
            }
            // The template bytes are opened as a workbook in memory, and nothing is written back
            // to the template file.
            using (var xlPackage = new ExcelPackage(new MemoryStream(data)))
            {
                xlPackage.Workbook.Properties.Author = "REPORT";
                xlPackage.Workbook.Properties.Title = "";
                xlPackage.Workbook.Properties.Comments = "";
                ExcelWorksheet ws = xlPackage.Workbook.Worksheets[1];
                // jx is the sheet row and i is the running number shown in column A. They advance
                // together, so item k (counting from 1) lands on row k + 6, and rows above 7 keep
                // the template's content.
                int jx = 7;
                int i = 1;

                foreach (ExcelPOD item in excelPODs)
                {
                    ws.Cells["A" + jx].Value = i.ToString();
                    ws.Cells["B" + jx].Value = item.FWDS;
                    ws.Cells["C" + jx].Value = item.DonDieuPhoi;
                    ws.Cells["D" + jx].Value = item.SoTMS;
                    ws.Cells["E" + jx].Value = item.INVOICE;
                    ws.Cells["F" + jx].Value = item.HAWB;
                    ws.Cells["G" + jx].Value = item.MAWB;
                    ws.Cells["H" + jx].Value = item.PIC;
                    ws.Cells["I" + jx].Value = item.SoPOD;
                    ws.Cells["J" + jx].Value = item.BKS;
                    ws.Cells["K" + jx].Value = item.NgayGioGiao;
                    ws.Cells["L" + jx].Value = item.NgayGioBKS;
                    ws.Cells["M" + jx].Value = item.SoKien;
                    ws.Cells["N" + jx].Value = item.CBM;
                    // Column O gets the literal text PERCENTAGE in every row rather than a value
                    // from the item. Columns R to W are not written, and Remark goes to column X.
                    ws.Cells["O" + jx].Value = "PERCENTAGE";
                    ws.Cells["P" + jx].Value = item.GW;
                    ws.Cells["Q" + jx].Value = item.TaiTrong;
                    ws.Cells["X" + jx].Value = item.Remark;
                    
                    i++;
                    jx++;
                }

                // After the loop, jx is one past the last data row. With 3 items, rows 7 to 9 are
                // filled and jx is 10, so these date formats and the border range below run from
                // row 7 to row 10.
                ws.Cells["K7:K" + jx.ToString()].Style.Numberformat.Format = "dd/MM/yyyy";
                ws.Cells["L7:L" + jx.ToString()].Style.Numberformat.Format = "dd/MM/yyyy";

                // The dashed top and bottom borders, thin side borders and centring apply to
                // columns A to P of that block.
                using (ExcelRange r = ws.Cells["A7:P" + jx])
                {
                    r.Style.Border.Top.Style = ExcelBorderStyle.Dashed;
                    r.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    r.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    r.Style.Border.Bottom.Style = ExcelBorderStyle.Dashed;
                    r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                }
                
                // Save writes the workbook into the package's stream, which is returned for the
                // upload.
                xlPackage.Save();
                return xlPackage.Stream;
            }
        }

        /// <summary>
        /// Builds the second report from condition "12" of Web_S_QuanLyPOD and uploads it under
        /// BAOCAO as get1 plus .xlsx; get2 and get3 are not read. getDataSendMail uses the same
        /// query and row mapping but a fixed file name.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string RePODBaoCaoThang(HamDungChung.ajaxGet3 ajaxGet3)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            List<ExcelPODThang> excelPODs = new List<ExcelPODThang>();
            pr.QuanLyPODParameter("12", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyPOD", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
            {
                if (ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow r in ds.Tables[0].Rows)
                    {
                        // Here BKS comes from the BKSXe column, and LoaiHinhXe and TaiTrong both
                        // copy TaiTrong. NgayXuat, NgayBayTT and NgayGioGiao go through
                        // returnDateTime with "d", so they are null for empty or 1/1/1900 values.
                        excelPODs.Add(new ExcelPODThang
                        {
                            MAWB = r["MAWB"].ToString(),
                            HAWB = r["HAWB"].ToString(),
                            TenHang = r["TenHang"].ToString(),
                            SoKien = r["SoKien"].ToString(),
                            TrongLuong = r["TrongLuong"].ToString(),
                            SoBU = r["SoBU"].ToString(),
                            NgayGioGiao = returnDateTime(r["NgayYeuCauTraHang"].ToString(), "d"),
                            INVOICE = r["Invoice"].ToString(),
                            BKS = r["BKSXe"].ToString(),
                            SoTMS = r["SoTMS"].ToString(),
                            DonDieuPhoi = r["DonDieuPhoi"].ToString(),
                            GW = r["TrongLuong"].ToString(),
                            DiaChiGiaoHang = r["DiaChiGiaoHang"].ToString(),
                            SoDienThoaiLaiXe = r["SoDienThoaiLaiXe"].ToString(),
                            TaiTrong = r["TaiTrong"].ToString(),
                            NgayXuat = returnDateTime(r["NgayXuat"].ToString(), "d"),
                            GioXuat = r["GioXuat"].ToString(),
                            Thang = r["Thang"].ToString(),
                            LoaiHinhXe = r["TaiTrong"].ToString(),
                            LaiXe = r["LaiXe"].ToString(),
                            CMND = r["SoCMTND"].ToString(),
                            MaKho = r["MaKho"].ToString(),
                            PIC = r["PIC"].ToString(),
                            REMARK = r["REMARK"].ToString(),
                            NgayBayTT = returnDateTime(r["NgayBayTT"].ToString(), "d"),
                            GioBayTT = r["GioBayTT"].ToString()
                        });
                    }
                    // Nothing is uploaded when the query returns no rows, but "ok" is still
                    // returned.
                    SavePODThangBaoCaoExcelToFTP(ajaxGet3.get1, excelPODs);
                }
            }
            return "ok";
        }
        /// <summary>
        /// Performs the same FTP upload as SavePODBaoCaoExcelToFTP, applied to the second report's
        /// workbook.
        /// </summary>
        public static void SavePODThangBaoCaoExcelToFTP(string filename, List<ExcelPODThang> excelPODThangs)
        {
            using (Stream stream = Create_PODThangBaoCaoExcelFile(excelPODThangs))
            {
                MemoryStream s = stream as MemoryStream;
                // Get the object used to communicate with the server.
                try
                {
                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(BaoCaoUploadLocation(filename));
                    request.Method = WebRequestMethods.Ftp.UploadFile;
                    request.Credentials = new NetworkCredential(user, pass);
                    request.ContentLength = stream.Length;
                    request.UsePassive = true;
                    request.UseBinary = true;

                    request.ServicePoint.ConnectionLimit = (int)stream.Length;
                    request.EnableSsl = false;

                    using (Stream requestStream = request.GetRequestStream())
                    {
                        byte[] data = s.ToArray();
                        requestStream.Write(data, 0, data.Length);
                        requestStream.Close();
                    }

                    FtpWebResponse response = (FtpWebResponse)request.GetResponse();

                    response.Close();

                }
                catch (WebException e)
                {
                    throw new Exception(((FtpWebResponse)e.Response).StatusDescription);
                }
            }
        }
        /// <summary>
        /// Fills the second template from BAOCAO/TEMP, writing one numbered row per item across
        /// columns A to V of the worksheet at index 1, and returns the saved stream.
        /// </summary>
        private static Stream Create_PODThangBaoCaoExcelFile(List<ExcelPODThang> excelPODs)
        {
            WebClient webClient = new WebClient();
            string location = "";
            byte[] data = null;
            string folder = "BAOCAO/TEMP";

            webClient.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            location = ftp + folder + @"/ALSE日报表 BÁO CÁO HÀNG NGÀY IXROLIX - NORTHWIND.xlsx";

            try
            {
                data = webClient.DownloadData(location);
            }
            catch (WebException)
            {

                throw;
            }
            using (var xlPackage = new ExcelPackage(new MemoryStream(data)))
            {
                xlPackage.Workbook.Properties.Author = "REPORT";
                xlPackage.Workbook.Properties.Title = "";
                xlPackage.Workbook.Properties.Comments = "";
                ExcelWorksheet ws = xlPackage.Workbook.Worksheets[1];

                // Data begins at row 2 and row 1 keeps the template's content, so item k lands on
                // row k + 1.
                int jx = 2;
                int i = 1;

                foreach (ExcelPODThang item in excelPODs)
                {
                    ws.Cells["A" + jx].Value = i.ToString();
                    ws.Cells["B" + jx].Value = item.Thang;
                    ws.Cells["C" + jx].Value = item.NgayXuat;
                    ws.Cells["D" + jx].Value = item.GioXuat;
                    ws.Cells["E" + jx].Value = item.DonDieuPhoi;
                    ws.Cells["F" + jx].Value = item.SoTMS;
                    ws.Cells["G" + jx].Value = item.INVOICE;
                    ws.Cells["H" + jx].Value = item.HAWB;
                    ws.Cells["I" + jx].Value = item.MAWB;
                    ws.Cells["J" + jx].Value = item.SoKien;
                    ws.Cells["K" + jx].Value = item.TrongLuong;
                    ws.Cells["L" + jx].Value = item.NgayBayTT;
                    ws.Cells["M" + jx].Value = item.GioBayTT;
                    ws.Cells["N" + jx].Value = item.MaKho;
                    ws.Cells["O" + jx].Value = item.DiaChiGiaoHang;
                    ws.Cells["P" + jx].Value = item.LoaiHinhXe;
                    ws.Cells["Q" + jx].Value = item.BKS;
                    ws.Cells["R" + jx].Value = item.LaiXe;
                    ws.Cells["S" + jx].Value = item.SoDienThoaiLaiXe;
                    ws.Cells["T" + jx].Value = item.CMND;
                    ws.Cells["U" + jx].Value = item.REMARK;
                    ws.Cells["V" + jx].Value = item.PIC;

                    i++;
                    jx++;
                }

                // jx ends one past the last row. With 2 items, rows 2 and 3 are filled and jx is
                // 4, so the date formats on C and L and the border block A2:R4 cover rows 2 to 4.
                ws.Cells["C2:C" + jx.ToString()].Style.Numberformat.Format = "dd/MM/yyyy";
                ws.Cells["L2:L" + jx.ToString()].Style.Numberformat.Format = "dd/MM/yyyy";

                using (ExcelRange r = ws.Cells["A2:R" + jx])
                {
                    r.Style.Border.Top.Style = ExcelBorderStyle.Dashed;
                    r.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    r.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    r.Style.Border.Bottom.Style = ExcelBorderStyle.Dashed;
                    r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                }
                xlPackage.Save();
                return xlPackage.Stream;
            }
        }
        /// <summary>
        /// Regenerates the GTTvsGTVBaoCao report, downloads it back from the FTP share and mails it
        /// as an attachment to the addresses from dsEmail, placed by each row's type_ value. It
        /// returns "ok" on success, or the exception message when a step inside the try throws.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string SendEmailGTT(HamDungChung.ajaxGet ajaxGet)
        {
            DataSet ds = new DataSet();
            // This runs before the mail is built, so the file downloaded below is the one just
            // written. If the report query returns no rows, nothing is written and the download
            // picks up whatever file is already there. An exception here is outside the try and
            // fails the call.
            getDataSendMail();
            string kq;
            DateTime today = DateTime.Now;
            // The subject and body show today's day and month name, formatted by the current
            // thread's culture; for example, "05 March" under an English culture.
            string name = today.ToString("dd MMMM");

            try
            {
                using (MailMessage m = new MailMessage())
                {
                    //Create a body text, subject and recipients for the mail message.
                    string body = "";
                    
                    body += "<p> Dear NORTHWIND team,</p>";
                    body += "<p>IXROLIX gửi báo cáo giao hàng đến ngày " + name + " (Chi tiết trong file đính kèm)</br>";
                    body += "<p>Thanks & Best regards!</p>";

                    m.From = new MailAddress("import@logistics.example");
                    m.Subject = @"Details IXROLIX - NORTHWIND / Date " + name;
                    m.Body = body;
                    m.IsBodyHtml = true;

                    string cc = "";
                    string mail = "";
                    string mailName = "";
                    string mailType = "";

                    WebClient webClient = new WebClient();
                    string location = "";
                    byte[] data = null;
                    string folder = "BAOCAO";
                    webClient.Credentials = new NetworkCredential(user, pass);

                    // This is the same path that getDataSendMail's upload writes to, because
                    // BaoCaoUploadLocation turns "GTTvsGTVBaoCao" into BAOCAO/GTTvsGTVBaoCao.xlsx.
                    location = ftp + folder + @"/GTTvsGTVBaoCao.xlsx";
                    
                    try
                    {
                        // A failed download only skips the attachment, and the message is still
                        // sent without it.
                        data = webClient.DownloadData(location);
                        m.Attachments.Add(new Attachment(new System.IO.MemoryStream(data), "GTTvsGTVBaoCao.xlsx"));
                    }
                    catch (WebException)
                    {

                    }


                    // The rows of dsEmail supply the recipients. Tables[0] is read directly, so
                    // the procedure must return at least one table.
                    ds = dsEmail();
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            mail = ds.Tables[0].Rows[i]["email"].ToString().Trim();
                            mailName = ds.Tables[0].Rows[i]["email_name"].ToString().Trim();
                            mailType = ds.Tables[0].Rows[i]["type_"].ToString().Trim();

                            if (cc == "")
                            {
                                cc += mail;
                            }
                            else
                            {
                                cc = cc + ";" + mail;

                            }
                            // Each row goes to To, CC or Bcc according to its type_ value, and
                            // rows with any other type are skipped. MailAddress throws on a
                            // malformed address, which aborts the whole send.
                            if (mailType == "to")
                            {
                                m.To.Add(new MailAddress(mail, mailName));
                            }
                            if (mailType == "cc")
                            {
                                m.CC.Add(new MailAddress(mail, mailName));
                            }
                            if (mailType == "bcc")
                            {
                                m.Bcc.Add(new MailAddress(mail, mailName));
                            }
                        }
                    }

                    //Add the Credentials
                    SmtpClient smtp = new SmtpClient();
                    // Host, port and password come from app settings, and the password key is
                    // "SMTPPassword." followed by the sender name. A missing or non-numeric
                    // SMTPPort makes int.Parse throw into the catch below.
                    smtp.Host = System.Configuration.ConfigurationManager.AppSettings["SMTPServer"];
                    NetworkCredential Credentials = new NetworkCredential();
                    Credentials.UserName = "import@logistics.example";
                    Credentials.Password = System.Configuration.ConfigurationManager.AppSettings["SMTPPassword." + Credentials.UserName];
                    smtp.UseDefaultCredentials = false;
                    smtp.Credentials = Credentials;
                    smtp.Port = int.Parse(System.Configuration.ConfigurationManager.AppSettings["SMTPPort"]);
                    //Send the msg
                    string sendOrNot = "0";
                    // The mail is sent only when at least one recipient row exists; otherwise the
                    // method still returns "ok".
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        sendOrNot = "1";
                        smtp.Send(m);
                    }
                }
                kq = "ok";
            }
            catch (Exception e)
            {
                // The error is written to trace output and also returned, so the client sees the
                // raw message.
                System.Diagnostics.Trace.TraceError(e.Message);
                kq = e.Message;
            }
            return kq;
        }

        /// <summary>
        /// Uses the same query and mapping as RePODBaoCaoThang, but the upload always uses the
        /// fixed name GTTvsGTVBaoCao, the file SendEmailGTT then downloads. When no rows come back,
        /// nothing is written.
        /// </summary>
        public static void getDataSendMail()
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            List<ExcelPODThang> excelPODThangs = new List<ExcelPODThang>();
            pr.QuanLyPODParameter("12", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyPOD", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
            {
                if (ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow r in ds.Tables[0].Rows)
                    {
                        excelPODThangs.Add(new ExcelPODThang
                        {
                            MAWB = r["MAWB"].ToString(),
                            HAWB = r["HAWB"].ToString(),
                            TenHang = r["TenHang"].ToString(),
                            SoKien = r["SoKien"].ToString(),
                            TrongLuong = r["TrongLuong"].ToString(),
                            SoBU = r["SoBU"].ToString(),
                            NgayGioGiao = returnDateTime(r["NgayYeuCauTraHang"].ToString(), "d"),
                            INVOICE = r["Invoice"].ToString(),
                            BKS = r["BKSXe"].ToString(),
                            SoTMS = r["SoTMS"].ToString(),
                            DonDieuPhoi = r["DonDieuPhoi"].ToString(),
                            GW = r["TrongLuong"].ToString(),
                            DiaChiGiaoHang = r["DiaChiGiaoHang"].ToString(),
                            SoDienThoaiLaiXe = r["SoDienThoaiLaiXe"].ToString(),
                            TaiTrong = r["TaiTrong"].ToString(),
                            NgayXuat = returnDateTime(r["NgayXuat"].ToString(), "d"),
                            GioXuat = r["GioXuat"].ToString(),
                            Thang = r["Thang"].ToString(),
                            LoaiHinhXe = r["TaiTrong"].ToString(),
                            LaiXe = r["LaiXe"].ToString(),
                            CMND = r["SoCMTND"].ToString(),
                            MaKho = r["MaKho"].ToString(),
                            PIC = r["PIC"].ToString(),
                            REMARK = r["REMARK"].ToString(),
                            NgayBayTT = returnDateTime(r["NgayBayTT"].ToString(), "d"),
                            GioBayTT = r["GioBayTT"].ToString()
                        });
                    }
                    SavePODThangBaoCaoExcelToFTP("GTTvsGTVBaoCao", excelPODThangs);
                }
            }
        }

        /// <summary>
        /// Returns the raw DataSet of condition "26" from Web_S_EmailList; SendEmailGTT reads its
        /// email, email_name and type_ columns.
        /// </summary>
        public static DataSet dsEmail()
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            pr.EmailListParam("26", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_EmailList", "swp", pr.pname, pr.pvalue);
            return ds;
        }

        /// <summary>
        /// Row model for the first report. The date fields are nullable so that an empty or
        /// 1/1/1900 value leaves the cell blank.
        /// </summary>
        public class ExcelPOD
        {
            public string MAWB { get; set; }
            public string HAWB { get; set; }
            public string SoTMS { get; set; }
            public string DonDieuPhoi { get; set; }
            public string INVOICE { get; set; }
            public string BKS { get; set; }
            public DateTime? NgayGioBKS { get; set; }
            public DateTime? NgayGioGiao { get; set; }
            public string SoKien { get; set; }
            public string VW { get; set; }
            public string PERCENTAGE { get; set; }
            public string GW { get; set; }
            public string TenHang { get; set; }
            public string TrongLuong { get; set; }
            public string SoBU { get; set; }
            public string SoPOD { get; set; }
            public string TaiTrong { get; set; }
            public string FWDS { get; set; }
            public string PIC { get; set; }
            public string CBM { get; set; }
            public string Remark { get; set; }
        }
        /// <summary>
        /// Row model for the second report, filled with the same mapping by RePODBaoCaoThang and
        /// getDataSendMail.
        /// </summary>
        public class ExcelPODThang
        {
            public string MAWB { get; set; }
            public string HAWB { get; set; }
            public string SoTMS { get; set; }
            public string DonDieuPhoi { get; set; }
            public string INVOICE { get; set; }
            public string BKS { get; set; }
            public DateTime? NgayGioBKS { get; set; }
            public DateTime? NgayGioGiao { get; set; }
            public string SoKien { get; set; }
            public string VW { get; set; }
            public string PERCENTAGE { get; set; }
            public string GW { get; set; }
            public string TenHang { get; set; }
            public string TrongLuong { get; set; }
            public string SoBU { get; set; }
            public string LaiXe { get; set; }
            public string LoaiHinhXe { get; set; }
            public string SDT { get; set; }
            public string CMND { get; set; }
            public string Thang { get; set; }
            public string DiaChiGiaoHang { get; set; }
            public string SoDienThoaiLaiXe { get; set; }
            public string TaiTrong { get; set; }
            public DateTime? NgayXuat { get; set; }
            public string GioXuat { get; set; }
            public string MaKho { get; set; }
            public string PIC { get; set; }
            public string REMARK { get; set; }
            public DateTime? NgayBayTT { get; set; }
            public string GioBayTT { get; set; }
        }
        #region Ham dung chu
        /// <summary>
        /// Parses database date text in month/day/year order. Type "d" keeps only the date, and
        /// type "dt" also keeps the time. For "7/23/2014 3:14:25 PM", "dt" gives 2014-07-23
        /// 15:14:25 and "d" gives 2014-07-23. It returns null for "", for "-", for any 1/1/1900
        /// date, and for a type other than these two.
        /// </summary>
        public static DateTime? returnDateTime(string dt, string type)
        {
            DateTime? dateTime = null;
            // 7/23/2014 15:14:25
            if (dt != "" && dt != "-")
            {
                // The text before the first space splits into month, day and year. The second part
                // is always split as the time, so even type "d" needs a space in the input or the
                // indexing throws.
                string[] parts = dt.Split(' ')[0].Split('/');
                string[] times = dt.Split(' ')[1].Split(':');
                int h = 0;
                if (type == "dt")
                {
                    // Without an AM/PM part, the hour is read as written on a 24-hour clock.
                    if (dt.Split(' ').Length < 3)
                    {
                        dateTime = new DateTime(int.Parse(parts[2]), int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(times[0]), int.Parse(times[1]), int.Parse(times[2]));
                    }
                    else
                    {
                        // With an AM/PM part, only PM hours from 1 to 11 move up by 12: 3 PM
                        // becomes 15, 12 PM stays 12, and AM hours are kept as written.
                        h = int.Parse(times[0]);
                        if(dt.Split(' ')[2] == "PM"){
                            if (int.Parse(times[0]) < 12)
                            {
                                h = int.Parse(times[0]) + 12;
                            }
                        }
                        dateTime = new DateTime(int.Parse(parts[2]), int.Parse(parts[0]), int.Parse(parts[1]), h, int.Parse(times[1]), int.Parse(times[2]));
                    }
                }
                if (type == "d")
                {
                    dateTime = new DateTime(int.Parse(parts[2]), int.Parse(parts[0]), int.Parse(parts[1]));
                }

                // This check runs last, so that date becomes null whichever type was requested. It
                // needs the exact text 1/1/1900, not 01/01/1900.
                if (dt.Split(' ')[0] == "1/1/1900")
                {
                    dateTime = null;
                }
            }

            return dateTime;
        }
        /// <summary>
        /// Turns the same month/day/year text into display strings: element 0 is dd/MM/yyyy and
        /// element 1 is HH:mm. The input must include a time and an AM/PM part. "7/23/2014 3:14:25
        /// PM" gives "23/07/2014" and "15:14", an empty string returns two nulls, and a 1/1/1900
        /// date gives "-" for both.
        /// </summary>
        public static string[] returnDateTimeddMMyyyy(string dt)
        {
            string[] date = new string[2];
            
            // 7/23/2014 15:14:25
            if (dt != "")
            {
                string[] parts = dt.Split(' ')[0].Split('/');
                string[] times = dt.Split(' ')[1].Split(':');
                int h = 0;
                
                h = int.Parse(times[0]);
                // This uses the same PM rule as returnDateTime: hours 1 to 11 gain 12, and any
                // other hour is kept.
                if (dt.Split(' ')[2] == "PM")
                {
                    if (int.Parse(times[0]) < 12)
                    {
                        h = int.Parse(times[0]) + 12;
                    }
                }
                // Day and month are swapped into day-first order and each part is padded to two
                // digits; the seconds are dropped.
                date[0] = convert2ChuSo(parts[1]) + "/" + convert2ChuSo(parts[0]) + "/" + convert2ChuSo(parts[2]);
                date[1] = convert2ChuSo(h.ToString())+":"+ convert2ChuSo(times[1]);
                
                if (dt.Split(' ')[0] == "1/1/1900")
                {
                    date[0] = "-";
                    date[1] = "-";
                }
            }

            return date;
        }
        /// <summary>
        /// Left-pads a value with one "0" when its trimmed length is under 2. "7" becomes "07",
        /// "12" and "2014" stay as they are, and "" becomes "0".
        /// </summary>
        public static string convert2ChuSo(string string1chu)
        {
            if(string1chu.Trim().Length<2){
                string1chu = "0"+string1chu;
            }
            return string1chu;
        }
        /// <summary>
        /// Reads the time of a text such as "7/23/2014 3:14:25 PM" as a TimeSpan, here 15:14:25,
        /// using the same PM rule as returnDateTime. The input needs date, time and AM/PM parts.
        /// </summary>
        public static TimeSpan? returnTimeSpan(string dt)
        {
            int h = 0;
            string[] times = dt.Split(' ')[1].Split(':');
            h = int.Parse(times[0]);
            if (dt.Split(' ')[2] == "PM")
            {
                if (int.Parse(times[0]) < 12)
                {
                    h = int.Parse(times[0]) + 12;
                }
            }
            TimeSpan? dateTime = new TimeSpan(h, int.Parse(times[1]), int.Parse(times[2]));
            // The 1/1/1900 check comes after the TimeSpan is built, so the time part must still
            // parse before null is returned.
            if (dt.Split(' ')[0] == "1/1/1900")
            {
                dateTime = null;
            }
            return dateTime;
        }
        #endregion
        #endregion

    }
}

/*
 * Backs a courier-shipment planning page through AJAX page methods that all call one stored
 * procedure on the cargo connection. Pr fills 38 positional slots, and the mode code in slot 1
 * picks the action. Read methods turn result tables into ChuyenPhatNhanh objects: reCPN splits
 * four tables into the lists of ListChuyenPhatNhanh, reCPNById maps one row, and reHAWB and
 * showMatheoDoi return single columns. Write methods loop over posted rows and send one call per
 * row, with the session user in slot 26. Each method creates its own local Pr and SIUD.
 */
using IXROLIX.cs;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;

namespace IXROLIX
{
    public class ChuyenPhatNhanh_V2 : System.Web.UI.Page
    {
        private static SIUD siud = new SIUD();

        /// <summary>
        /// Result of reCPN: the four lists hold result tables 0 to 3 of mode 0 in that order. A
        /// list is empty, never null, when its table has no rows.
        /// </summary>
        public class ListChuyenPhatNhanh
        {
            public List<ChuyenPhatNhanh> chuyenPhatNhanhKeHoach { get; set; }
            public List<ChuyenPhatNhanh> chuyenPhatNhanhChuyenXe { get; set; }
            public List<ChuyenPhatNhanh> chuyenPhatNhanhCargoready { get; set; }
            public List<ChuyenPhatNhanh> chuyenPhatNhanhComplete { get; set; }

        }
        /// <summary>
        /// One shape for every read and write here, all as strings. Reads fill at most the first 24
        /// declared properties. MaTheoDoi, DonViVanTai, SoNiemPhong, DonDieuPhoi and
        /// NgayGioGiaoHangXong come only from the client: UpdateHAWBCPNChuyenXe sends all five, and
        /// UpdateCargoReady sends only the last.
        /// </summary>
        public class ChuyenPhatNhanh
        {
            public string Id { get; set; }
            public string HAWB { get; set; }
            public string PCS { get; set; }
            public string GW { get; set; }
            public string CBM { get; set; }
            public string SoTMS { get; set; }
            public string SoInvoice { get; set; }
            public string NCC { get; set; }
            public string NgayGioYeuCauTraHang { get; set; }
            public string PIC { get; set; }
            public string KhoCPN { get; set; }
            public string CDNo { get; set; }
            public string BU { get; set; }
            public string KhoGiaoHang { get; set; }
            public string BKSXe { get; set; }
            public string TenLaiXe { get; set; }
            public string SDT { get; set; }
            public string CCCD { get; set; }
            public string TaiTrong { get; set; }
            public string SoSeal { get; set; }
            public string NgayGioThucTe { get; set; }
            public string GhiChu { get; set; }
            public string FWD { get; set; }
            public string NgayGioThongBao { get; set; }
            public string MaTheoDoi { get; set; }
            public string DonViVanTai { get; set; }
            public string SoNiemPhong { get; set; }
            public string DonDieuPhoi { get; set; }
            public string Pallet { get; set; }
            public string Carton { get; set; }
            public string DiaChiGiaoHang { get; set; }
            public string NguoiNhanHang { get; set; }
            public string SDTNguoiNhanHang { get; set; }
            public string NgayGioGiaoHangXong { get; set; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Mode 3 with the id from ajaxGet.get in slot 2. Only row 0 of table 0 is mapped, so any
        /// further rows are ignored.
        /// </summary>
        [WebMethod]
        public static ChuyenPhatNhanh reCPNById(HamDungChung.ajaxGet ajaxGet)
        {
            // Created before the query, so an empty result still returns an object whose
            // properties are all null, not a null reference.
            ChuyenPhatNhanh chuyenPhatNhanh = new ChuyenPhatNhanh();
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            DataSet ds;
            pr.ChuyenPhatNhanhParameter("3", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_HN_ChuyenPhatNhanh", "swp", pr.pname, pr.pvalue);
            // The DataRow indexer throws ArgumentException for a column name missing from the
            // result, so mode 3 must return all 24 of these columns.
            if (ds.Tables[0].Rows.Count > 0)
            {
                chuyenPhatNhanh.Id = ds.Tables[0].Rows[0]["Id"].ToString().Trim();
                chuyenPhatNhanh.HAWB = ds.Tables[0].Rows[0]["HAWB"].ToString().Trim();
                chuyenPhatNhanh.PCS = ds.Tables[0].Rows[0]["PCS"].ToString().Trim();
                chuyenPhatNhanh.GW = ds.Tables[0].Rows[0]["GW"].ToString().Trim();
                chuyenPhatNhanh.CBM = ds.Tables[0].Rows[0]["CBM"].ToString().Trim();
                chuyenPhatNhanh.SoTMS = ds.Tables[0].Rows[0]["SoTMS"].ToString().Trim();
                chuyenPhatNhanh.SoInvoice = ds.Tables[0].Rows[0]["SoInvoice"].ToString().Trim();
                chuyenPhatNhanh.NCC = ds.Tables[0].Rows[0]["NCC"].ToString().Trim();
                chuyenPhatNhanh.NgayGioYeuCauTraHang = ds.Tables[0].Rows[0]["NgayGioYeuCauTraHang"].ToString().Trim();
                chuyenPhatNhanh.PIC = ds.Tables[0].Rows[0]["PIC"].ToString().Trim();
                chuyenPhatNhanh.KhoCPN = ds.Tables[0].Rows[0]["KhoCPN"].ToString().Trim();
                chuyenPhatNhanh.CDNo = ds.Tables[0].Rows[0]["CDNo"].ToString().Trim();
                chuyenPhatNhanh.BU = ds.Tables[0].Rows[0]["BU"].ToString().Trim();
                chuyenPhatNhanh.KhoGiaoHang = ds.Tables[0].Rows[0]["KhoGiaoHang"].ToString().Trim();
                chuyenPhatNhanh.FWD = ds.Tables[0].Rows[0]["FWD"].ToString().Trim();
                chuyenPhatNhanh.BKSXe = ds.Tables[0].Rows[0]["BKSXe"].ToString().Trim();
                chuyenPhatNhanh.TenLaiXe = ds.Tables[0].Rows[0]["TenLaiXe"].ToString().Trim();
                chuyenPhatNhanh.SDT = ds.Tables[0].Rows[0]["SDT"].ToString().Trim();
                chuyenPhatNhanh.CCCD = ds.Tables[0].Rows[0]["CCCD"].ToString().Trim();
                chuyenPhatNhanh.TaiTrong = ds.Tables[0].Rows[0]["TaiTrong"].ToString().Trim();
                chuyenPhatNhanh.SoSeal = ds.Tables[0].Rows[0]["SoSeal"].ToString().Trim();
                chuyenPhatNhanh.NgayGioThucTe = ds.Tables[0].Rows[0]["NgayGioThucTe"].ToString().Trim();
                chuyenPhatNhanh.GhiChu = ds.Tables[0].Rows[0]["GhiChu"].ToString().Trim();
                chuyenPhatNhanh.NgayGioThongBao = ds.Tables[0].Rows[0]["NgayGioThongBao"].ToString().Trim();
            }
            return chuyenPhatNhanh;
        }

        /// <summary>
        /// Mode 6 with every other slot empty. Each row yields an object with only HAWB set and the
        /// rest null, and no rows gives an empty list.
        /// </summary>
        [WebMethod]
        public static List<ChuyenPhatNhanh> reHAWB()
        {
            List<ChuyenPhatNhanh> reHAWB = new List<ChuyenPhatNhanh>();
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            DataSet ds;
            pr.ChuyenPhatNhanhParameter("6", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_HN_ChuyenPhatNhanh", "swp", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    reHAWB.Add(new ChuyenPhatNhanh()
                    {
                        HAWB = dr["HAWB"].ToString().Trim()

                    });
                }

            }
            return reHAWB;
        }

        /// <summary>
        /// Mode 0 must return at least four tables. If one is missing, Tables[n] throws before any
        /// list is returned.
        /// </summary>
        [WebMethod]
        public static ListChuyenPhatNhanh reCPN(HamDungChung.ajaxGet ajaxGet)
        {
            ListChuyenPhatNhanh listChuyenPhatNhanh = new ListChuyenPhatNhanh();
            List<ChuyenPhatNhanh> chuyenPhatNhanhKeHoach = new List<ChuyenPhatNhanh>();
            List<ChuyenPhatNhanh> chuyenPhatNhanhChuyenXe = new List<ChuyenPhatNhanh>();
            List<ChuyenPhatNhanh> chuyenPhatNhanhCargoready = new List<ChuyenPhatNhanh>();
            List<ChuyenPhatNhanh> chuyenPhatNhanhComplete = new List<ChuyenPhatNhanh>();
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            DataSet ds;
            // Only the mode is sent, so what the four tables hold depends entirely on the
            // procedure and its data.
            pr.ChuyenPhatNhanhParameter("0", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_HN_ChuyenPhatNhanh", "swp", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    chuyenPhatNhanhKeHoach.Add(new ChuyenPhatNhanh()
                    {
                        Id = dr["Id"].ToString().Trim(),
                        HAWB = dr["HAWB"].ToString().Trim(),
                        PCS = dr["PCS"].ToString().Trim(),
                        GW = dr["GW"].ToString().Trim(),
                        CBM = dr["CBM"].ToString().Trim(),
                        SoTMS = dr["SoTMS"].ToString().Trim(),
                        SoInvoice = dr["SoInvoice"].ToString().Trim(),
                        NCC = dr["NCC"].ToString().Trim(),
                        NgayGioYeuCauTraHang = dr["NgayGioYeuCauTraHang"].ToString().Trim(),
                        PIC = dr["PIC"].ToString().Trim(),
                        KhoCPN = dr["KhoCPN"].ToString().Trim(),
                        CDNo = dr["CDNo"].ToString().Trim(),
                        BU = dr["BU"].ToString().Trim(),
                        KhoGiaoHang = dr["KhoGiaoHang"].ToString().Trim(),
                        FWD = dr["FWD"].ToString().Trim(),
                        BKSXe = dr["BKSXe"].ToString().Trim(),
                        TenLaiXe = dr["TenLaiXe"].ToString().Trim(),
                        SDT = dr["SDT"].ToString().Trim(),
                        CCCD = dr["CCCD"].ToString().Trim(),
                        TaiTrong = dr["TaiTrong"].ToString().Trim(),
                        SoSeal = dr["SoSeal"].ToString().Trim(),
                        NgayGioThucTe = dr["NgayGioThucTe"].ToString().Trim(),
                        GhiChu = dr["GhiChu"].ToString().Trim(),
                        NgayGioThongBao = dr["NgayGioThongBao"].ToString().Trim(),
                    });
                }

            }
            // Same 24-column mapping as table 0, into the second list. A change to the column set
            // has to be made in all four blocks.
            if (ds.Tables[1].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[1].Rows)
                {
                    chuyenPhatNhanhChuyenXe.Add(new ChuyenPhatNhanh()
                    {
                        Id = dr["Id"].ToString().Trim(),
                        HAWB = dr["HAWB"].ToString().Trim(),
                        PCS = dr["PCS"].ToString().Trim(),
                        GW = dr["GW"].ToString().Trim(),
                        CBM = dr["CBM"].ToString().Trim(),
                        SoTMS = dr["SoTMS"].ToString().Trim(),
                        SoInvoice = dr["SoInvoice"].ToString().Trim(),
                        NCC = dr["NCC"].ToString().Trim(),
                        NgayGioYeuCauTraHang = dr["NgayGioYeuCauTraHang"].ToString().Trim(),
                        PIC = dr["PIC"].ToString().Trim(),
                        KhoCPN = dr["KhoCPN"].ToString().Trim(),
                        CDNo = dr["CDNo"].ToString().Trim(),
                        BU = dr["BU"].ToString().Trim(),
                        KhoGiaoHang = dr["KhoGiaoHang"].ToString().Trim(),
                        FWD = dr["FWD"].ToString().Trim(),
                        BKSXe = dr["BKSXe"].ToString().Trim(),
                        TenLaiXe = dr["TenLaiXe"].ToString().Trim(),
                        SDT = dr["SDT"].ToString().Trim(),
                        CCCD = dr["CCCD"].ToString().Trim(),
                        TaiTrong = dr["TaiTrong"].ToString().Trim(),
                        SoSeal = dr["SoSeal"].ToString().Trim(),
                        NgayGioThucTe = dr["NgayGioThucTe"].ToString().Trim(),
                        GhiChu = dr["GhiChu"].ToString().Trim(),
                        NgayGioThongBao = dr["NgayGioThongBao"].ToString().Trim(),
                    });
                }

            }
            // Table 2 fills the third list with the same mapping.
            if (ds.Tables[2].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[2].Rows)
                {
                    chuyenPhatNhanhCargoready.Add(new ChuyenPhatNhanh()
                    {
                        Id = dr["Id"].ToString().Trim(),
                        HAWB = dr["HAWB"].ToString().Trim(),
                        PCS = dr["PCS"].ToString().Trim(),
                        GW = dr["GW"].ToString().Trim(),
                        CBM = dr["CBM"].ToString().Trim(),
                        SoTMS = dr["SoTMS"].ToString().Trim(),
                        SoInvoice = dr["SoInvoice"].ToString().Trim(),
                        NCC = dr["NCC"].ToString().Trim(),
                        NgayGioYeuCauTraHang = dr["NgayGioYeuCauTraHang"].ToString().Trim(),
                        PIC = dr["PIC"].ToString().Trim(),
                        KhoCPN = dr["KhoCPN"].ToString().Trim(),
                        CDNo = dr["CDNo"].ToString().Trim(),
                        BU = dr["BU"].ToString().Trim(),
                        KhoGiaoHang = dr["KhoGiaoHang"].ToString().Trim(),
                        FWD = dr["FWD"].ToString().Trim(),
                        BKSXe = dr["BKSXe"].ToString().Trim(),
                        TenLaiXe = dr["TenLaiXe"].ToString().Trim(),
                        SDT = dr["SDT"].ToString().Trim(),
                        CCCD = dr["CCCD"].ToString().Trim(),
                        TaiTrong = dr["TaiTrong"].ToString().Trim(),
                        SoSeal = dr["SoSeal"].ToString().Trim(),
                        NgayGioThucTe = dr["NgayGioThucTe"].ToString().Trim(),
                        GhiChu = dr["GhiChu"].ToString().Trim(),
                        NgayGioThongBao = dr["NgayGioThongBao"].ToString().Trim(),
                    });
                }

            }
            // Table 3 fills the last list with the same mapping.
            if (ds.Tables[3].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[3].Rows)
                {
                    chuyenPhatNhanhComplete.Add(new ChuyenPhatNhanh()
                    {
                        Id = dr["Id"].ToString().Trim(),
                        HAWB = dr["HAWB"].ToString().Trim(),
                        PCS = dr["PCS"].ToString().Trim(),
                        GW = dr["GW"].ToString().Trim(),
                        CBM = dr["CBM"].ToString().Trim(),
                        SoTMS = dr["SoTMS"].ToString().Trim(),
                        SoInvoice = dr["SoInvoice"].ToString().Trim(),
                        NCC = dr["NCC"].ToString().Trim(),
                        NgayGioYeuCauTraHang = dr["NgayGioYeuCauTraHang"].ToString().Trim(),
                        PIC = dr["PIC"].ToString().Trim(),
                        KhoCPN = dr["KhoCPN"].ToString().Trim(),
                        CDNo = dr["CDNo"].ToString().Trim(),
                        BU = dr["BU"].ToString().Trim(),
                        KhoGiaoHang = dr["KhoGiaoHang"].ToString().Trim(),
                        FWD = dr["FWD"].ToString().Trim(),
                        BKSXe = dr["BKSXe"].ToString().Trim(),
                        TenLaiXe = dr["TenLaiXe"].ToString().Trim(),
                        SDT = dr["SDT"].ToString().Trim(),
                        CCCD = dr["CCCD"].ToString().Trim(),
                        TaiTrong = dr["TaiTrong"].ToString().Trim(),
                        SoSeal = dr["SoSeal"].ToString().Trim(),
                        NgayGioThucTe = dr["NgayGioThucTe"].ToString().Trim(),
                        GhiChu = dr["GhiChu"].ToString().Trim(),
                        NgayGioThongBao = dr["NgayGioThongBao"].ToString().Trim(),
                    });
                }

            }
            // All four lists are assigned even when empty, so the client gets an array for every
            // key.
            listChuyenPhatNhanh.chuyenPhatNhanhKeHoach = chuyenPhatNhanhKeHoach;
            listChuyenPhatNhanh.chuyenPhatNhanhChuyenXe = chuyenPhatNhanhChuyenXe;
            listChuyenPhatNhanh.chuyenPhatNhanhCargoready = chuyenPhatNhanhCargoready;
            listChuyenPhatNhanh.chuyenPhatNhanhComplete = chuyenPhatNhanhComplete;
            return listChuyenPhatNhanh;
        }

        /// <summary>
        /// Mode 8 returns one MaTheoDoi value, read without Trim from the first row of the first
        /// table. When the procedure returns no table at all, the empty string comes back.
        /// </summary>
        [WebMethod]
        public static string showMatheoDoi(HamDungChung.ajaxGet ajaxGet)
        {
            string Ma = "";
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            DataSet ds;
            pr.ChuyenPhatNhanhParameter("8", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_HN_ChuyenPhatNhanh", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count != 0)
            {
                Ma = ds.Tables[0].Rows[0]["MaTheoDoi"].ToString();
            }
            return Ma;
        }

        /// <summary>
        /// Chooses insert or update per row from Id: an empty Id sends mode 1 and anything else
        /// sends mode 2. So Id "" gives 1, Id "57" gives 2, and a null Id also gives 2 because null
        /// != "" is true. The JSON key must be keHoachCPNs.
        /// </summary>
        [WebMethod]
        public static string InsertUpdateCPN(List<ChuyenPhatNhanh> keHoachCPNs)
        {
            // A session with no WebUID throws a NullReferenceException here, before any row is
            // sent.
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr();
            SIUD siud = new SIUD();

            foreach (ChuyenPhatNhanh CPN in keHoachCPNs)
            {
                string type = "1";
                if (CPN.Id != "")
                {
                    type = "2";
                }

                // Slots 2 to 24 carry the row fields in declared-call order, slot 26 carries the
                // user and slot 28 carries NgayGioThongBao. Slots 25, 27 and 29 to 38 stay empty.
                pr.ChuyenPhatNhanhParameter(type, CPN.Id, CPN.HAWB, CPN.PCS, CPN.GW, CPN.CBM, CPN.SoTMS, CPN.SoInvoice, CPN.NCC, CPN.NgayGioYeuCauTraHang, CPN.PIC, CPN.KhoCPN, CPN.CDNo, CPN.BU, CPN.KhoGiaoHang, CPN.FWD, CPN.BKSXe, CPN.TenLaiXe, CPN.SDT, CPN.CCCD, CPN.TaiTrong, CPN.SoSeal, CPN.NgayGioThucTe, CPN.GhiChu, "", userId, "", CPN.NgayGioThongBao, "", "", "", "", "", "", "", "", "", "");
                siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_S_HN_ChuyenPhatNhanh", "swp", pr.pname, pr.pvalue);

            }
            // There is no catch, so "ok" means every row call returned. A failing row stops the
            // loop and the exception reaches the client after the earlier rows were already sent.
            // An empty list sends nothing and still returns "ok".
            return "ok";
        }

        /// <summary>
        /// Mode 4 with the id in slot 2 and the user in slot 26, all other slots empty. It returns
        /// "ok" once the call comes back.
        /// </summary>
        [WebMethod]
        public static string deleteCPN(HamDungChung.ajaxGet ajaxGet)
        {
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            pr.ChuyenPhatNhanhParameter("4", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", userId, "", "", "", "", "", "", "", "", "", "", "", "");
            siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_S_HN_ChuyenPhatNhanh", "swp", pr.pname, pr.pvalue);
            return "ok";
        }

        /// <summary>
        /// Mode 5 sends the same slots as InsertUpdateCPN except slot 28, so the posted
        /// NgayGioThongBao is not passed on.
        /// </summary>
        [WebMethod]
        public static string UpdateHAWBCPN(List<ChuyenPhatNhanh> keHoachCPNs)
        {
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr();
            SIUD siud = new SIUD();

            foreach (ChuyenPhatNhanh CPN in keHoachCPNs)
            {

                // One Pr is reused across iterations and filled again just before UpdateSIUD reads
                // pname and pvalue, so these two calls must stay in this order.
                pr.ChuyenPhatNhanhParameter("5", CPN.Id, CPN.HAWB, CPN.PCS, CPN.GW, CPN.CBM, CPN.SoTMS, CPN.SoInvoice, CPN.NCC, CPN.NgayGioYeuCauTraHang, CPN.PIC, CPN.KhoCPN, CPN.CDNo, CPN.BU, CPN.KhoGiaoHang, CPN.FWD, CPN.BKSXe, CPN.TenLaiXe, CPN.SDT, CPN.CCCD, CPN.TaiTrong, CPN.SoSeal, CPN.NgayGioThucTe, CPN.GhiChu, "", userId, "", "", "", "", "", "", "", "", "", "", "", "");
                siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_S_HN_ChuyenPhatNhanh", "swp", pr.pname, pr.pvalue);

            }
            // Returned once the loop ends. An empty posted list makes no calls and still yields
            // "ok".
            return "ok";
        }

        /// <summary>
        /// Mode 7 sends the InsertUpdateCPN fields without NgayGioThongBao. It adds MaTheoDoi,
        /// DonViVanTai, SoNiemPhong and DonDieuPhoi in slots 29 to 32 and NgayGioGiaoHangXong in
        /// slot 38.
        /// </summary>
        [WebMethod]
        public static string UpdateHAWBCPNChuyenXe(List<ChuyenPhatNhanh> keHoachCPNs)
        {
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr();
            SIUD siud = new SIUD();

            foreach (ChuyenPhatNhanh CPN in keHoachCPNs)
            {

                // Slot 29 here is the slot CPNView.reCPNMaTheoDoi fills with its lookup value, so
                // moving MaTheoDoi would affect both pages.
                pr.ChuyenPhatNhanhParameter("7", CPN.Id, CPN.HAWB, CPN.PCS, CPN.GW, CPN.CBM, CPN.SoTMS, CPN.SoInvoice, CPN.NCC, CPN.NgayGioYeuCauTraHang, CPN.PIC, CPN.KhoCPN, CPN.CDNo, CPN.BU, CPN.KhoGiaoHang, CPN.FWD, CPN.BKSXe, CPN.TenLaiXe, CPN.SDT, CPN.CCCD, CPN.TaiTrong, CPN.SoSeal, CPN.NgayGioThucTe, CPN.GhiChu, "", userId, "", "", CPN.MaTheoDoi, CPN.DonViVanTai, CPN.SoNiemPhong, CPN.DonDieuPhoi, "", "", "", "", "", CPN.NgayGioGiaoHangXong);
                siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_S_HN_ChuyenPhatNhanh", "swp", pr.pname, pr.pvalue);

            }
            return "ok";
        }
        /// <summary>
        /// Mode 14 sends only Id, HAWB, the user in slot 26 and NgayGioGiaoHangXong in slot 38.
        /// Every other posted field is dropped.
        /// </summary>
        [WebMethod]
        public static string UpdateCargoReady(List<ChuyenPhatNhanh> keHoachCPNs)
        {
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr();
            SIUD siud = new SIUD();

            foreach (ChuyenPhatNhanh CPN in keHoachCPNs)
            {

                // Slots 4 to 25 and 27 to 37 are empty strings, whatever the client posted for
                // them.
                pr.ChuyenPhatNhanhParameter("14", CPN.Id, CPN.HAWB, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", userId, "", "", "", "", "", "", "", "", "", "", "", CPN.NgayGioGiaoHangXong);
                siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_S_HN_ChuyenPhatNhanh", "swp", pr.pname, pr.pvalue);

            }
            // As with the other loops, there is no catch, and an empty list returns "ok" without
            // any call.
            return "ok";
        }
    }
}

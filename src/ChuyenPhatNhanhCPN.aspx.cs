/*
 * Serves import-shipment data to the client and saves delivery plans, through two static page
 * methods that each run stored procedures on the cargo connection string. listAllImport calls one
 * procedure that returns ten result sets. Nine of them are mapped into typed lists, one per
 * shipment stage, and the tenth into a forwarder list. All ten lists go back in a single
 * GetAllImport object. InsertKeHoach first fetches two tracking codes from one procedure, then
 * writes each posted plan row through another procedure, stamping every row with those same two
 * codes. Page_Load holds no logic, so all data work happens only when these methods are called.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using Newtonsoft.Json;
using System.Security.AccessControl;
using System.Data;
using IXROLIX.cs;
using static IXROLIX.QuanLyHangNhap;
using System.Web.Configuration;

namespace IXROLIX
{
    public class ChuyenPhatNhanhCPN : System.Web.UI.Page
    {
        /// <summary>
        /// Empty handler, so loading the page itself reads and writes nothing.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Created once when the class is first used. Both web methods declare their own local
        /// siud, which hides this field inside their bodies.
        /// </summary>
        static SIUD siud = new SIUD();


        /// <summary>
        /// A WebMethod on a static Page method makes it a page method that client script can call.
        /// The returned object is serialized, so the property names of GetAllImport and its item
        /// types are the keys the caller reads.
        /// </summary>
        [WebMethod]
        public static GetAllImport listAllImport()
        {
            // Every list below starts empty and is assigned to the result at the end. A stage
            // whose result set has no rows therefore comes back as an empty list, not null.
            GetAllImport list = new GetAllImport();
            List<HangNhapArrivalNotice> arrivalNotices = new List<HangNhapArrivalNotice>();
            List<HangNhapDelyveryPlan> delyveryPlans = new List<HangNhapDelyveryPlan>();
            List<HangNhapLoadingOnTruck> loadingOnTrucks = new List<HangNhapLoadingOnTruck>();
            List<HangNhapCargoReady> cargoReadies = new List<HangNhapCargoReady>();
            List<HangNhapIxrolixWarehouse> ixrolixWarehouse = new List<HangNhapIxrolixWarehouse>();
            List<HangNhapClearCustom> clearCustom = new List<HangNhapClearCustom>();
            List<HangNhapDelyvering> delyvering = new List<HangNhapDelyvering>();
            List<HangNhapComplete> complete = new List<HangNhapComplete>();
            List<HangNhapTruckingIXROLIX> truckingIXROLIX = new List<HangNhapTruckingIXROLIX>();
            List<DanhSachFWD> danhSachFWD = new List<DanhSachFWD>();


            SIUD siud = new SIUD();
            Pr pr = new Pr();
            // The argument "0" is passed to QuanLyHangNhap, and the pname and pvalue it leaves on
            // pr are handed to ScripSIUD below with the procedure name.
            pr.QuanLyHangNhap("0");
            // The result sets are read purely by position, so their order in the procedure is part
            // of this method's contract. Index 7 is the forwarder list, and the cargo-ready and
            // trucking stages come after it at 8 and 9.
            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangNhap_CPN", "swp", pr.pname, pr.pvalue);

            // This guard only separates "no tables" from "some tables". Once any table exists,
            // Tables[1] through Tables[9] are indexed directly, so the procedure must return all
            // ten or the indexer throws and the call fails.
            if (ds.Tables.Count != 0)
            {
                if (ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // This is the only stage where SoKienTB becomes an int. An empty or
                        // non-numeric value, such as a DBNull that ToString turns into "", makes
                        // Convert.ToInt32 throw and fails the whole call. GM and CM are parsed
                        // with the invariant culture, so "12.5" gives 12.5 on any server culture.
                        // With float.Parse's default styles, a comma is read as a thousands
                        // separator, so "12,5" becomes 125.
                        arrivalNotices.Add(new HangNhapArrivalNotice()
                        {
                            MawbArrivalNotice = row["MAWB"].ToString().Trim(),
                            HawbArrivalNotice = row["HAWB"].ToString().Trim(),
                            SoKienTBArrivalNotice =Convert.ToInt32 (row["SoKienTB"].ToString().Trim()),
                            GMArrivalNotice = float.Parse (row["GM"].ToString().Trim(), System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            CMArrivalNotice = float.Parse(row["CM"].ToString().Trim(), System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            ChuyenBayTBArrivalNotice = row["ChuyenBayTB"].ToString(),
                            NgayGioBayTBArrivalNotice = row["NgayGioBayTB"].ToString() ,
                            TenHangArrivalNotice = row["TenHang"].ToString(),
                            NgayGioNhanTBArrivalNotice = row["NgayGioNhanTB"].ToString(),
                            FWDSArrivalNotice = row["FWDS"].ToString(),
                            TinhTrangTBArrivalNotice = row["TinhTrangTB"].ToString(),
                            GhiChuTBArrivalNotice = row["GhiChuTB"].ToString(),
                            NgayGioYeuCauTraHangArrivalNotice = row["NgayGioYeuCauTraHang"].ToString(),
                            LACKArrivalNotice = row["LACK"].ToString(),
                            HTSoKienThucArrivalNotice = row["HTSoKienThuc" ].ToString(),
                            HTSoCanThucArrivalNotice = row["HTSoCanThuc"].ToString(),
                            SoKienThucArrivalNotice = row["SoKienThuc"].ToString(),
                            MaKho = row["MaKho"].ToString().Trim(),
                            TinhTrangTB = row["TinhTrangTB"].ToString().Trim(),
                            DVHQ_NBA = row["DVHQ_NBA"].ToString().Trim(),
                            Invoice = row["Invoice"].ToString().Trim(),
                            CNEEMAWB = row["CNEEMAWB"].ToString().Trim(),
                            DO = row["DO"].ToString().Trim(),
                            PIC = row["PIC"].ToString().Trim(),
                        });
                    }
                }

                // Delivery-plan rows use the same GM/CM float parsing as above, so one bad weight
                // or volume value fails the entire response. SoKienTB stays a trimmed string here.
                if (ds.Tables[1].Rows.Count != 0)
                {
                    foreach (var row in ds.Tables[1].Rows)
                    {
                        // Enumerating Rows with var yields object, so each item is cast back to
                        // DataRow before its columns can be read by name.
                        DataRow d = (DataRow)row;
                        // Each row is copied field by field. A column name missing from the result
                        // set throws on lookup, so these names must stay in step with the
                        // procedure's output.
                        delyveryPlans.Add(new HangNhapDelyveryPlan()
                        {
                            MawbDelyveryPlan = d["MAWB"].ToString().Trim(),
                            HawbDelyveryPlan = d["HAWB"].ToString().Trim(),
                            SoKienTBDelyveryPlan = d["SoKienTB"].ToString().Trim(),
                            GMDelyveryPlan = float.Parse(d["GM"].ToString().Trim(), System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            CMDelyveryPlan = float.Parse(d["CM"].ToString().Trim(), System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            ChuyenBayTBDelyveryPlan = d["ChuyenBayTB"].ToString().Trim(),
                            NgayGioBayTBDelyveryPlan = d["NgayGioBayTB"].ToString().Trim(),
                            TenHangDelyveryPlan = d["TenHang"].ToString().Trim(),
                            NgayGioNhanTBDelyveryPlan = d["NgayGioNhanTB"].ToString().Trim(),
                            FWDSDelyveryPlan = d["FWDS"].ToString().Trim(),
                            TinhTrangTBDelyveryPlan = d["TinhTrangTB"].ToString().Trim(),
                            GhiChuTBDelyveryPlan = d["GhiChuTB"].ToString().Trim(),
                            NgayGioYeuCauTraHangDelyveryPlan = d["NgayGioYeuCauTraHang"].ToString().Trim(),
                            LACKDelyveryPlan = d["LACK"].ToString().Trim(),
                            HTSoKienThucDelyveryPlan = d["HTSoKienThuc"].ToString().Trim(),
                            HTSoCanThucDelyveryPlan = d["HTSoCanThuc"].ToString().Trim(),
                            SoKienThucDelyveryPlan = d["SoKienThuc"].ToString().Trim(),
                            NgayGioGiaoDelyveryPlan = d["NgayGioGiao"].ToString().Trim(),
                            NgayGioBayTTDelyveryPlan = d["NgayGioBayTT"].ToString().Trim(),
                            MaKho = d["MaKho"].ToString().Trim(),
                            TinhTrangTB = d["TinhTrangTB"].ToString().Trim(),
                            DVHQ_NBA = d["DVHQ_NBA"].ToString().Trim(),
                            Invoice = d["Invoice"].ToString().Trim(),
                            CNEEMAWB = d["CNEEMAWB"].ToString().Trim(),
                            DO = d["DO"].ToString().Trim(),
                            PIC = d["PIC"].ToString().Trim(),
                        });
                    }
                }

                // Loading-on-truck rows add the truck, plate and count columns (DVTraHang,
                // SoKienDSVCMD, SoKienBCXD, SoCanDSVCMD, BKSXeVe, NgayGioXeVe) to the plan fields.
                // They still parse GM and CM as floats.
                if (ds.Tables[2].Rows.Count != 0)
                {
                    foreach (var row in ds.Tables[2].Rows)
                    {
                        DataRow d = (DataRow)row;
                        loadingOnTrucks.Add(new HangNhapLoadingOnTruck()
                        {
                            MawbLoadingOnTruck = d["MAWB"].ToString().Trim(),
                            HawbLoadingOnTruck = d["HAWB"].ToString().Trim(),
                            SoKienTBLoadingOnTruck = d["SoKienTB"].ToString().Trim(),
                            GMLoadingOnTruck = float.Parse(d["GM"].ToString().Trim(), System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            CMLoadingOnTruck = float.Parse(d["CM"].ToString().Trim(), System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            ChuyenBayTBLoadingOnTruck = d["ChuyenBayTB"].ToString().Trim(),
                            NgayGioBayTBLoadingOnTruck = d["NgayGioBayTB"].ToString().Trim(),
                            TenHangLoadingOnTruck = d["TenHang"].ToString().Trim(),
                            NgayGioNhanTBLoadingOnTruck = d["NgayGioNhanTB"].ToString().Trim(),
                            FWDSLoadingOnTruck = d["FWDS"].ToString().Trim(),
                            TinhTrangTBLoadingOnTruck = d["TinhTrangTB"].ToString().Trim(),
                            GhiChuTBLoadingOnTruck = d["GhiChuTB"].ToString().Trim(),
                            NgayGioYeuCauTraHangLoadingOnTruck = d["NgayGioYeuCauTraHang"].ToString().Trim(),
                            DvTraHangLoadingOnTruck = d["DVTraHang"].ToString().Trim(),
                            SoKienDSVCMDLoadingOnTruck = d["SoKienDSVCMD"].ToString().Trim(),
                            SoKienBCXDLoadingOnTruck = d["SoKienBCXD"].ToString().Trim(),
                            SoCanDSVCMDLoadingOnTruck = d["SoCanDSVCMD"].ToString().Trim(),
                            BKSXeVeLoadingOnTruck = d["BKSXeVe"].ToString().Trim(),
                            NgayGioXeVeLoadingOnTruck = d["NgayGioXeVe"].ToString().Trim(),
                            NgayGioGiaoLoadingOnTruck = d["NgayGioGiao"].ToString().Trim(),
                            NgayGioBayTTLoadingOnTruck = d["NgayGioBayTT"].ToString().Trim(),
                            MaKho = d["MaKho"].ToString().Trim(),
                            TinhTrangTB = d["TinhTrangTB"].ToString().Trim(),
                            DVHQ_NBA = d["DVHQ_NBA"].ToString().Trim(),
                            Invoice = d["Invoice"].ToString().Trim(),
                            CNEEMAWB = d["CNEEMAWB"].ToString().Trim(),
                            DO = d["DO"].ToString().Trim(),
                            PIC = d["PIC"].ToString().Trim(),
                        });
                    }
                }

                // Warehouse rows carry no GM or CM column, so nothing here is parsed. A row can
                // fail only on a missing column. GhiChu is copied without trimming, so surrounding
                // whitespace in it reaches the caller.
                if (ds.Tables[3].Rows.Count != 0)
                {
                    foreach (var row in ds.Tables[3].Rows)
                    {
                        DataRow d = (DataRow)row;
                        // MaKho is read twice, into MaKhoIxrolixWarehouse and into the shared
                        // MaKho property, so both always hold the same trimmed value.
                        ixrolixWarehouse.Add(new HangNhapIxrolixWarehouse()
                        {
                            MawbIxrolixWarehouse = d["MAWB"].ToString().Trim(),
                            HawbIxrolixWarehouse = d["HAWB"].ToString().Trim(),
                            ChuyenBayTTIxrolixWarehouse = d["ChuyenBayTT"].ToString().Trim(),
                            NgayGioBayTTIxrolixWarehouse = d["NgayGioBayTT"].ToString().Trim(),
                            NgayGioXeVeIxrolixWarehouse = d["NgayGioXeVe"].ToString().Trim(),
                            CodeIxrolixWarehouse = d["Code"].ToString().Trim(),
                            BKSXeVeIxrolixWarehouse = d["BKSXeVe"].ToString().Trim(),
                            FWDSIxrolixWarehouse = d["FWDS"].ToString().Trim(),
                            GhiChuIxrolixWarehouse = d["GhiChu"].ToString(),
                            NgayGioYeuCauTraHangIxrolixWarehouse = d["NgayGioYeuCauTraHang"].ToString().Trim(),
                            NgayGioGiaoIxrolixWarehouse = d["NgayGioGiao"].ToString().Trim(),
                            MaKhoIxrolixWarehouse = d["MaKho"].ToString().Trim(),
                            SoKienThucIxrolixWarehouse = d["SoKienThuc"].ToString().Trim(),
                            SoCanThucIxrolixWarehouse = d["SoCanThuc"].ToString().Trim(),
                            MaDonViNhanIxrolixWarehouse = d["MaDonViNhan"].ToString().Trim(),
                            MaKho = d["MaKho"].ToString().Trim(),
                            TinhTrangTB = d["TinhTrangTB"].ToString().Trim(),
                            DVHQ_NBA = d["DVHQ_NBA"].ToString().Trim(),
                            Invoice = d["Invoice"].ToString().Trim(),
                            CNEEMAWB = d["CNEEMAWB"].ToString().Trim(),
                            DO = d["DO"].ToString().Trim(),
                            PIC = d["PIC"].ToString().Trim(),
                        });
                    }
                }

                // Customs-clearance rows are copied as plain trimmed strings, including counts,
                // weights and dates. Their format is whatever the procedure's ToString produces,
                // and no numeric validation happens here.
                if (ds.Tables[4].Rows.Count != 0)
                {
                    foreach (var row in ds.Tables[4].Rows)
                    {
                        DataRow d = (DataRow)row;
                        clearCustom.Add(new HangNhapClearCustom()
                        {
                            MawbClearCustom = d["MAWB"].ToString().Trim(),
                            HawbClearCustom = d["HAWB"].ToString().Trim(),
                            SoKienThucClearCustom = d["SoKienThuc"].ToString().Trim(),
                            SoCanThucClearCustom = d["SoCanThuc"].ToString().Trim(),
                            ChuyenBayTTClearCustom = d["ChuyenBayTT"].ToString().Trim(),
                            NgayGioBayTTClearCustom = d["NgayGioBayTT"].ToString().Trim(),
                            NgayGioXuatClearCustom = d["NgayGioXuat"].ToString().Trim(),
                            MaDonViNhanClearCustom = d["MaDonViNhan"].ToString().Trim(),
                            GhiChuClearCustom = d["GhiChu"].ToString().Trim(),
                            CodeClearCustom = d["Code"].ToString().Trim(),
                            NgayGioYeuCauTraHangClearCustom = d["NgayGioYeuCauTraHang"].ToString().Trim(),
                            NgayGioGiaoClearCustom = d["NgayGioGiao"].ToString().Trim(),
                            MaKho = d["MaKho"].ToString().Trim(),
                            TinhTrangTB = d["TinhTrangTB"].ToString().Trim(),
                            DVHQ_NBA = d["DVHQ_NBA"].ToString().Trim(),
                            Invoice = d["Invoice"].ToString().Trim(),
                            CNEEMAWB = d["CNEEMAWB"].ToString().Trim(),
                            DO = d["DO"].ToString().Trim(),
                            PIC = d["PIC"].ToString().Trim(),
                        });
                    }
                }

                // Delivering rows mirror the customs-clearance shape but add BKSXeGiao and have no
                // NgayGioXuat column. Every value is again a trimmed string.
                if (ds.Tables[5].Rows.Count != 0)
                {
                    foreach (var row in ds.Tables[5].Rows)
                    {
                        DataRow d = (DataRow)row;
                        delyvering.Add(new HangNhapDelyvering()
                        {
                            MawbDelyvering = d["MAWB"].ToString().Trim(),
                            HawbDelyvering = d["HAWB"].ToString().Trim(),
                            SoKienThucDelyvering = d["SoKienThuc"].ToString().Trim(),
                            SoCanThucDelyvering = d["SoCanThuc"].ToString().Trim(),
                            ChuyenBayTTDelyvering = d["ChuyenBayTT"].ToString().Trim(),
                            NgayGioBayTTDelyvering = d["NgayGioBayTT"].ToString().Trim(),
                            NgayGioGiaoDelyvering = d["NgayGioGiao"].ToString().Trim(),
                            MaDonViNhanDelyvering = d["MaDonViNhan"].ToString().Trim(),
                            GhiChuDelyvering = d["GhiChu"].ToString().Trim(),
                            BKSXeGiaoDelyvering = d["BKSXeGiao"].ToString().Trim(),
                            CodeDelyvering = d["Code"].ToString().Trim(),
                            NgayGioYeuCauTraHangDelyvering = d["NgayGioYeuCauTraHang"].ToString().Trim(),
                            MaKho = d["MaKho"].ToString().Trim(),
                            TinhTrangTB = d["TinhTrangTB"].ToString().Trim(),
                            DVHQ_NBA = d["DVHQ_NBA"].ToString().Trim(),
                            Invoice = d["Invoice"].ToString().Trim(),
                            CNEEMAWB = d["CNEEMAWB"].ToString().Trim(),
                            DO = d["DO"].ToString().Trim(),
                            PIC = d["PIC"].ToString().Trim(),
                        });
                    }
                }


                // Completed rows are the only stage that reads NgayGioGiaoXong and GetOutJalvevia.
                // The procedure's seventh result set must expose both columns, or the lookup
                // throws.
                if (ds.Tables[6].Rows.Count != 0)
                {
                    foreach (var row in ds.Tables[6].Rows)
                    {
                        DataRow d = (DataRow)row;
                        complete.Add(new HangNhapComplete()
                        {
                            MawbComplete = d["MAWB"].ToString().Trim(),
                            HawbComplete = d["HAWB"].ToString().Trim(),
                            SoKienThucComplete = d["SoKienThuc"].ToString().Trim(),
                            SoCanThucComplete = d["SoCanThuc"].ToString().Trim(),
                            ChuyenBayTTComplete = d["ChuyenBayTT"].ToString().Trim(),
                            NgayGioBayTTComplete = d["NgayGioBayTT"].ToString().Trim(),
                            NgayGioGiaoXongComplete = d["NgayGioGiaoXong"].ToString().Trim(),
                            MaDonViNhanComplete = d["MaDonViNhan"].ToString().Trim(),
                            GhiChuComplete = d["GhiChu"].ToString().Trim(),
                            BKSXeGiaoComplete = d["BKSXeGiao"].ToString().Trim(),
                            CodeComplete = d["Code"].ToString().Trim(),
                            NgayGioYeuCauTraHangComplete = d["NgayGioYeuCauTraHang"].ToString().Trim(),
                            NgayGioGiaoComplete = d["NgayGioGiao"].ToString().Trim(),
                            MaKho = d["MaKho"].ToString().Trim(),
                            TinhTrangTB = d["TinhTrangTB"].ToString().Trim(),
                            DVHQ_NBA = d["DVHQ_NBA"].ToString().Trim(),
                            Invoice = d["Invoice"].ToString().Trim(),
                            CNEEMAWB = d["CNEEMAWB"].ToString().Trim(),
                            DO = d["DO"].ToString().Trim(),
                            GetOutJalvevia = d["GetOutJalvevia"].ToString().Trim(),
                            PIC = d["PIC"].ToString().Trim(),
                        });
                    }
                }

                // Position 7 is not a shipment stage but a one-column list of forwarder values.
                // Each row becomes a DanhSachFWD holding only the trimmed fwd value.
                if (ds.Tables[7].Rows.Count != 0)
                {
                    foreach (var row in ds.Tables[7].Rows)
                    {
                        DataRow d = (DataRow)row;
                        danhSachFWD.Add(new DanhSachFWD()
                        {
                            fwd = d["fwd"].ToString().Trim(),
                        });
                    }
                }

                // Cargo-ready rows come from position 8, after the forwarder list. They have the
                // same column set and float parsing as the loading-on-truck stage.
                if (ds.Tables[8].Rows.Count != 0)
                {
                    foreach (var row in ds.Tables[8].Rows)
                    {
                        DataRow d = (DataRow)row;
                        cargoReadies.Add(new HangNhapCargoReady()
                        {
                            MawbCargoReady = d["MAWB"].ToString().Trim(),
                            HawbCargoReady = d["HAWB"].ToString().Trim(),
                            SoKienTBCargoReady = d["SoKienTB"].ToString().Trim(),
                            GMCargoReady = float.Parse(d["GM"].ToString().Trim(), System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            CMCargoReady = float.Parse(d["CM"].ToString().Trim(), System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            ChuyenBayTBCargoReady = d["ChuyenBayTB"].ToString().Trim(),
                            NgayGioBayTBCargoReady = d["NgayGioBayTB"].ToString().Trim(),
                            TenHangCargoReady = d["TenHang"].ToString().Trim(),
                            NgayGioNhanTBCargoReady = d["NgayGioNhanTB"].ToString().Trim(),
                            FWDSCargoReady = d["FWDS"].ToString().Trim(),
                            TinhTrangTBCargoReady = d["TinhTrangTB"].ToString().Trim(),
                            GhiChuTBCargoReady = d["GhiChuTB"].ToString().Trim(),
                            NgayGioYeuCauTraHangCargoReady = d["NgayGioYeuCauTraHang"].ToString().Trim(),
                            DvTraHangCargoReady = d["DVTraHang"].ToString().Trim(),
                            SoKienDSVCMDCargoReady = d["SoKienDSVCMD"].ToString().Trim(),
                            SoKienBCXDCargoReady = d["SoKienBCXD"].ToString().Trim(),
                            SoCanDSVCMDCargoReady = d["SoCanDSVCMD"].ToString().Trim(),
                            BKSXeVeCargoReady = d["BKSXeVe"].ToString().Trim(),
                            NgayGioXeVeCargoReady = d["NgayGioXeVe"].ToString().Trim(),
                            NgayGioGiaoCargoReady = d["NgayGioGiao"].ToString().Trim(),
                            NgayGioBayTTCargoReady = d["NgayGioBayTT"].ToString().Trim(),
                            MaKho = d["MaKho"].ToString().Trim(),
                            TinhTrangTB = d["TinhTrangTB"].ToString().Trim(),
                            DVHQ_NBA = d["DVHQ_NBA"].ToString().Trim(),
                            Invoice = d["Invoice"].ToString().Trim(),
                            CNEEMAWB = d["CNEEMAWB"].ToString().Trim(),
                            DO = d["DO"].ToString().Trim(),
                            PIC = d["PIC"].ToString().Trim(),
                        });
                    }
                }

                // Trucking rows come from position 9, the last result set read. They have the same
                // columns and parsing as the cargo-ready stage.
                if (ds.Tables[9].Rows.Count != 0)
                {
                    foreach (var row in ds.Tables[9].Rows)
                    {
                        DataRow d = (DataRow)row;
                        truckingIXROLIX.Add(new HangNhapTruckingIXROLIX()
                        {
                            MawbTruckingIXROLIX = d["MAWB"].ToString().Trim(),
                            HawbTruckingIXROLIX = d["HAWB"].ToString().Trim(),
                            SoKienTBTruckingIXROLIX = d["SoKienTB"].ToString().Trim(),
                            GMTruckingIXROLIX = float.Parse(d["GM"].ToString().Trim(), System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            CMTruckingIXROLIX = float.Parse(d["CM"].ToString().Trim(), System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            ChuyenBayTBTruckingIXROLIX = d["ChuyenBayTB"].ToString().Trim(),
                            NgayGioBayTBTruckingIXROLIX = d["NgayGioBayTB"].ToString().Trim(),
                            TenHangTruckingIXROLIX = d["TenHang"].ToString().Trim(),
                            NgayGioNhanTBTruckingIXROLIX = d["NgayGioNhanTB"].ToString().Trim(),
                            FWDSTruckingIXROLIX = d["FWDS"].ToString().Trim(),
                            TinhTrangTBTruckingIXROLIX = d["TinhTrangTB"].ToString().Trim(),
                            GhiChuTBTruckingIXROLIX = d["GhiChuTB"].ToString().Trim(),
                            NgayGioYeuCauTraHangTruckingIXROLIX = d["NgayGioYeuCauTraHang"].ToString().Trim(),
                            DvTraHangTruckingIXROLIX = d["DVTraHang"].ToString().Trim(),
                            SoKienDSVCMDTruckingIXROLIX = d["SoKienDSVCMD"].ToString().Trim(),
                            SoKienBCXDTruckingIXROLIX = d["SoKienBCXD"].ToString().Trim(),
                            SoCanDSVCMDTruckingIXROLIX = d["SoCanDSVCMD"].ToString().Trim(),
                            BKSXeVeTruckingIXROLIX = d["BKSXeVe"].ToString().Trim(),
                            NgayGioXeVeTruckingIXROLIX = d["NgayGioXeVe"].ToString().Trim(),
                            NgayGioGiaoTruckingIXROLIX = d["NgayGioGiao"].ToString().Trim(),
                            NgayGioBayTTTruckingIXROLIX = d["NgayGioBayTT"].ToString().Trim(),
                            MaKho = d["MaKho"].ToString().Trim(),
                            TinhTrangTB = d["TinhTrangTB"].ToString().Trim(),
                            DVHQ_NBA = d["DVHQ_NBA"].ToString().Trim(),
                            Invoice = d["Invoice"].ToString().Trim(),
                            CNEEMAWB = d["CNEEMAWB"].ToString().Trim(),
                            DO = d["DO"].ToString().Trim(),
                            PIC = d["PIC"].ToString().Trim(),
                        });
                    }
                }
            }
            // These assignments run even when the procedure returned no tables at all. In that
            // case every property of the result holds an empty list.
            list.ArrivalNotice = arrivalNotices;
            list.DelyveryPlan = delyveryPlans;
            list.CargoReady = cargoReadies;
            list.LoadingOnTruck = loadingOnTrucks;
            list.IxrolixWarehouse = ixrolixWarehouse;
            list.ClearCustom = clearCustom;
            list.Delyvering = delyvering;
            list.Complete = complete;
            list.TruckingIXROLIX = truckingIXROLIX;
            list.danhSachFWDs = danhSachFWD;

            return list;
        }
        /// <summary>
        /// Returns "ok" once every posted row has been written, or the failure string if any
        /// exception is raised inside the try block. The exception's details are not passed back to
        /// the caller.
        /// </summary>
        [WebMethod]
        public static string InsertKeHoach(List<KeHoachCPN> keHoachCPNs)
        {
            string s = "";
            string s2 = "";
            string s1 = "";

            // Read before the try block, so if the session has no WebUID entry, ToString on null
            // throws out of the method instead of producing the failure string.
            string userId = HttpContext.Current.Session["WebUID"].ToString();

            SIUD siud = new SIUD();
            Pr pr = new Pr();
            // The argument "0" is passed to IUParameter before the tracking-code procedure runs.
            // The resulting pname and pvalue are its parameters.
            pr.IUParameter("0");
            // This procedure is expected to return two result sets, each with a single code in its
            // first row. The codes are fetched once per call, before any plan row is written.
            DataSet ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_NhapKeHoach_CPN_MaTheoDoi", "swp", pr.pname, pr.pvalue);
            // Only the first table's row count is checked. Tables[1] is indexed on the assumption
            // that it exists and has a row. If the first table is empty, s2 and s1 stay empty
            // strings, and the rows below are still written with those empty codes.
            if (ds.Tables[0].Rows.Count > 0)
            {
                s2 = ds.Tables[0].Rows[0]["MaTheoDoi"].ToString();
                s1 = ds.Tables[1].Rows[0]["MaTheoDoiKH"].ToString();
            }

            // Rows are written one at a time. If row 3 of 5 throws, rows 1 and 2 have already gone
            // through UpdateSIUD, and this method does not undo them. A null list throws here and
            // is reported as the failure string. An empty list writes nothing but still returns
            // "ok".
            try
            {                
                foreach (var d in keHoachCPNs)
                {
                    // The arguments are positional and must match the parameter order
                    // NhapKeHoach_CPN expects. The first two are fixed as "0" and "". The third is
                    // s2 and the second-to-last is s1, so the client's iu, Id, MaTheoDoi and
                    // MaTheoDoi_KHKH values are not used. Every row in one call gets the same pair
                    // of codes.
                    pr.NhapKeHoach_CPN("0",
                        "",
                        s2,
                        d.MAWB,
                        d.HAWB,
                        d.SoKienTB,
                        d.GM,
                        d.CM,
                        d.ChuyenBayTB,
                        d.NgayBayTB,
                        d.GioBayTB,
                        d.NgayNhanTB,
                        d.GioNhanTB,
                        d.FWDS,
                        d.TinhTrangTB,
                        d.GhiChuTB,
                        d.Status1,
                        d.NgayYeuCauTraHang,
                        d.GioYeuCauTraHang,
                        d.DVTraHang,
                        d.NhaCC,
                        d.TenHang,
                        d.MaKho,
                        d.NVNhapPre,
                        d.NgayNhapPre,
                        d.DVHQ_NBA,
                        d.MaHS,
                        d.Invoice,
                        d.Pic,
                        d.DO,
                        d.DiemDi,
                        d.NguoiNhanTrenMAWB,
                        s1,
                        d.SoTMS,
                        d.CBM);

                    // Runs once per row with the parameters just placed on pr, so a batch of n
                    // rows makes n separate procedure calls.
                    siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_nhapkehoach_cpn", "swp", pr.pname, pr.pvalue);
                }
                s = "ok";
            }
            catch
            {
                s = "lỗi";
            }

            return s;
        }

        /// <summary>
        /// Shape of one plan row as posted by the client and deserialized into the method's
        /// parameter. Property names must match the keys in the posted JSON. Every property is a
        /// string, so dates, times, counts and weights arrive as text, and this code does not
        /// convert or validate them.
        /// </summary>
        public class KeHoachCPN
        {
            /// <summary>
            /// Not read by InsertKeHoach, which always passes "0" in the matching position.
            /// </summary>
            public string iu { get; set; }
            /// <summary>
            /// Not read by InsertKeHoach, which passes an empty string in the matching position.
            /// </summary>
            public string Id { get; set; }
            /// <summary>
            /// Ignored on insert: the code fetched from Web_S_NhapKeHoach_CPN_MaTheoDoi is written
            /// instead of this value.
            /// </summary>
            public string MaTheoDoi { get; set; }
            public string MAWB { get; set; }
            public string HAWB { get; set; }
            public string SoKienTB { get; set; }
            public string GM { get; set; }
            public string CM { get; set; }
            public string ChuyenBayTB { get; set; }
            /// <summary>
            /// Date and time are sent as separate strings, both here and for the notice,
            /// return-request and arrival fields. Each half is forwarded as its own argument.
            /// </summary>
            public string NgayBayTB { get; set; }
            public string GioBayTB { get; set; }
            public string NgayNhanTB { get; set; }
            public string GioNhanTB { get; set; }
            public string FWDS { get; set; }
            public string TinhTrangTB { get; set; }
            public string GhiChuTB { get; set; }
            public string Status1 { get; set; }
            public string NgayYeuCauTraHang { get; set; }
            public string GioYeuCauTraHang { get; set; }
            public string DVTraHang { get; set; }
            public string NhaCC { get; set; }
            public string TenHang { get; set; }
            public string MaKho { get; set; }
            public string NVNhapPre { get; set; }
            public string NgayNhapPre { get; set; }
            public string DVHQ_NBA { get; set; }
            public string MaHS { get; set; }
            public string Invoice { get; set; }
            public string Pic { get; set; }
            public string DO { get; set; }
            public string DiemDi { get; set; }
            public string NguoiNhanTrenMAWB { get; set; }
            /// <summary>
            /// Ignored on insert: the MaTheoDoiKH value from the second result set of the
            /// tracking-code procedure is written instead.
            /// </summary>
            public string MaTheoDoi_KHKH { get; set; }
            public string SoTMS { get; set; }
            public string CBM { get; set; }


        }
    }
}

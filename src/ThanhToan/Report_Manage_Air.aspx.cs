/*
 * Builds one customer's air-cargo report from a single ScripSIUD result and hands the mapped rows
 * to a save routine chosen for that customer. The static web method ReAirBaoCao first calls
 * pr.AirBaoCaoParameter once with get1, get2 and get3. The value of get3 then selects one branch.
 * That branch maps Tables[0], and for some customers Tables[1], row by row into typed record lists
 * and passes them with get4 to its save method. The branches are separate if statements, but their
 * codes all differ, so a request makes at most one ScripSIUD call and one save call. Nothing
 * catches exceptions, so a bad cell or a missing column ends the request with an error; otherwise
 * the method returns "ok", even when no branch matched.
 */
using IXROLIX.cs;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.Services;

namespace IXROLIX.ThanhToan
{
    public partial class BaoCao : System.Web.UI.Page
    {

        #region REPORT_AIR





        /// <summary>
        /// Page methods have to be static because the client calls them without a page instance.
        /// The ScriptMethod attribute asks for a JSON response, so the returned string reaches the
        /// caller as JSON. Of the four request fields, get1 and get2 only go to the parameter call.
        /// get3 goes to the parameter call and also picks the branch. get4 is only forwarded to the
        /// save routine. The method itself does not check any of these fields for null or format.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string ReAirBaoCao(HamDungChung.ajaxGet4 ajaxGet4)
        {
            // The empty DataSet is only a placeholder. Every branch overwrites ds with the
            // ScripSIUD result before reading it, and when get3 matches no branch it is never read
            // at all.
            Pr pr = new Pr(); DataSet ds = new DataSet();
            // Loads the period and customer code into the parameter lists pr.pname and
            // pr.pvalue. Every branch below sends those same lists to the same stored procedure,
            // so this call must run before any query. The shape of the result set depends on get3,
            // the customer code, and is not set by a separate argument.
            pr.AirBaoCaoParameter(ajaxGet4.get1, ajaxGet4.get2, ajaxGet4.get3);

            #region Báo cáo nội bộ Xuất khẩu
            // String == here is an ordinal, case-sensitive comparison. So "jaltalor", or "JALTALOR
            // " with a trailing space, matches none of the branches, runs no query and still
            // yields "ok". JALTALOR is also a different code from JALTALOR.HP further down, and
            // the two select different record types and save routines.
            if (ajaxGet4.get3 == "JALTALOR")
            {
                // One AIR_CARGO is built per row of Tables[0]. Unlike most later branches, these
                // records get no No sequence number, so this method does no numbering for them.
                List<AIR_CARGO> aList = new List<AIR_CARGO>();
                // bList collects AIR_ToKhai records from Tables[1]. It is created before the query
                // so the save call always receives a list, which is empty when the second table is
                // missing or has no rows.
                List<AIR_ToKhai> bList = new List<AIR_ToKhai>();
                // The tables of the returned DataSet are read by position, not by name. The
                // procedure must therefore return the main rows as its first result set and the
                // second list's rows after them. Every branch below repeats this exact call with
                // the same five arguments.
                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "BANG_KE_DICH_VU_HANG_KHONG", "swp", pr.pname, pr.pvalue);

                // In this branch the save call sits inside both row checks. If the procedure
                // returns no tables, or Tables[0] is empty, no file is written for JALTALOR.
                if (ds.Tables.Count != 0)
                {
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        // Records are added in the row order of Tables[0]. Nothing here sorts,
                        // filters or removes duplicates, so a MAWB/HAWB pair that is returned
                        // twice appears twice in aList. int.Parse and decimal.Parse on SoKienThuc,
                        // SoCanThuc, Facility, SplitHAWB and StorageCharge throw FormatException
                        // on a blank cell, because DBNull.ToString gives an empty string.
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // The export-side JALTALOR rows carry combined date-time columns such as
                            // NgayGioBayTT. Each one is split into a date part and a TimeSpan, so
                            // one source column feeds two properties.
                            aList.Add(new AIR_CARGO
                            {
                                MAWB = row["MAWB"].ToString(),
                                HAWB = row["HAWB"].ToString(),
                                ChuyenBayTT = row["ChuyenBayTT"].ToString(),
                                NgayBayTT = returnDateTime(row["NgayGioBayTT"].ToString(), "d"),
                                GioBayTT = returnTimeSpan(row["NgayGioBayTT"].ToString()),
                                NgayYeuCauTraHang = returnDateTime(row["NgayGioYeuCauTraHang"].ToString(), "d"),
                                GioYeuCauTraHang = returnTimeSpan(row["NgayGioYeuCauTraHang"].ToString()),
                                NgayXuat = returnDateTime(row["NgayGioXuat"].ToString(), "d"),
                                GioXuat = returnTimeSpan(row["NgayGioXuat"].ToString()),
                                SoKienThuc = int.Parse(row["SoKienThuc"].ToString()),
                                SoCanThuc = decimal.Parse(row["SoCanThuc"].ToString()),
                                Code = row["Code"].ToString(),
                                TachBill = row["TachBill"].ToString().ToUpper(),
                                MaKho = row["MaKho"].ToString(),
                                Invoice = row["Invoice"].ToString(),
                                TruckCode = row["TruckCode"].ToString(),
                                SoToKhai = row["SoToKhai"].ToString(),
                                LoaiHinhToKhai = row["LoaiHinhToKhai"].ToString(),
                                LuongToKhai = row["LuongToKhai"].ToString(),
                                NgayThongQuan = returnDateTimeddMMyyyy(row["NgayGioThongQuan"].ToString())[0],
                                GioThongQuan = returnDateTimeddMMyyyy(row["NgayGioThongQuan"].ToString())[1],
                                MaGiaoHang = row["MaGiaoHang"].ToString(),
                                TaiTrong = row["TaiTrong"].ToString(),
                                Facility = decimal.Parse(row["Facility"].ToString()),
                                SplitHAWB = decimal.Parse(row["SplitHAWB"].ToString()),
                                StorageCharge = decimal.Parse(row["StorageCharge"].ToString()),
                                MaDVHN = row["MaDVHN"].ToString(),
                                GhiChu = row["GhiChu"].ToString(),
                                NCTS_Fee = row["NCTS_Fee"].ToString(),
                                CM = row["CM"].ToString()
                            });
                        }

                        // The second table is optional for JALTALOR. It is read only when the result
                        // set has more than one table.
                        if (ds.Tables.Count > 1)
                        {
                            // The guard is Rows.Count != 0, so this table is mapped whenever it
                            // has at least one row. An empty table leaves bList empty.
                            if (ds.Tables[1].Rows.Count != 0)
                            {
                                foreach (DataRow row in ds.Tables[1].Rows)
                                {
                                    // NgayGioThongQuan is handled as in the main rows.
                                    // returnDateTimeddMMyyyy is called twice on the same text,
                                    // once for element [0] and once for element [1], so its result
                                    // must hold at least two elements and the helper runs twice
                                    // per row. The other fields are plain ToString copies, so a
                                    // DBNull cell becomes an empty string instead of an error.
                                    bList.Add(new AIR_ToKhai
                                    {
                                        SoContainer = row["SoContainer"].ToString(),
                                        SoHoaDon = row["SoHoaDon"].ToString(),
                                        SoToKhai = row["SoToKhai"].ToString(),
                                        LoaiHinhToKhai = row["LoaiHinhToKhai"].ToString(),
                                        LuongToKhai = row["LuongToKhai"].ToString(),
                                        NgayThongQuan = returnDateTimeddMMyyyy(row["NgayGioThongQuan"].ToString())[0],
                                        GioThongQuan = returnDateTimeddMMyyyy(row["NgayGioThongQuan"].ToString())[1]
                                    });
                                }
                            }
                        }

                        // aList and bList are handed over exactly as built, in table row order.
                        // Only get4 is added here; get1, get2 and get3 are not passed to the save
                        // routine.
                        SaveAirBaoCaoExcelToFTP(ajaxGet4.get4, aList, bList);
                    }
                }
            }
            #endregion

            #region Báo cáo nội bộ AIR DRAREMEX
            // The DRAREMEX branch and the similar branches after it read separate date and time
            // columns, such as NgayBayTT and GioBayTT. They do not read combined ones. The time
            // columns go through TimeSpan.Parse, so they must hold text that TimeSpan accepts, for
            // example "14:30:00". An empty or null cell throws and fails the whole request.
            if (ajaxGet4.get3 == "DRAREMEX")
            {
                // AIR_DRAREMEX_IMP records come from Tables[0] and AIR_DRAREMEX_AIRMOBILE records
                // from Tables[1]. The same two-list shape, each time with its own record types,
                // recurs for SF.MTL, SF.WNC, JALTALOR.HP, LUX, CALVETO.ITM, MAX.ITM, JD.FS and
                // CNC.ITM.
                List<AIR_DRAREMEX_IMP> aList = new List<AIR_DRAREMEX_IMP>();
                List<AIR_DRAREMEX_AIRMOBILE> bList = new List<AIR_DRAREMEX_AIRMOBILE>();

                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "BANG_KE_DICH_VU_HANG_KHONG", "swp", pr.pname, pr.pvalue);
                // count fills the 1-based No column. One variable serves both loops and is reset
                // to 1 before the second. For example, 3 main rows and 2 mobile rows give No
                // values 1, 2, 3 in aList and 1, 2 in bList. It is incremented after each Add, so
                // No equals the row's position in its own table.
                int count = 1;

                // With zero tables, neither list is filled and the save call below receives two
                // empty lists.
                if (ds.Tables.Count != 0)
                {
                    // An empty Tables[0] skips only the first loop. The Tables[1] check below
                    // still runs, so the mobile list can be saved next to an empty main list.
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // SoKienThuc, StorageDayBefore and MaPhieuGiaoHang go through
                            // int.Parse. SoCanThuc, Facility, SplitHAWB and StorageCharge go
                            // through decimal.Parse. Both use the current thread culture. A DBNull
                            // cell throws FormatException, and so does 12.5 in an int column. For
                            // decimals the culture matters: "1,5" reads as 1.5 under vi-VN but as
                            // 15 under en-US, where the comma is a group separator. TachBill is
                            // upper-cased with the current culture, so "y" becomes "Y".
                            aList.Add(new AIR_DRAREMEX_IMP
                            {
                                No = count,
                                MAWB = row["MAWB"].ToString(),
                                HAWB = row["HAWB"].ToString(),
                                ChuyenBayTT = row["ChuyenBayTT"].ToString(),
                                NgayBayTT = returnDateTime(row["NgayBayTT"].ToString(), "d"),
                                GioBayTT = TimeSpan.Parse(row["GioBayTT"].ToString()),
                                NgayXuat = returnDateTime(row["NgayXuat"].ToString(), "d"),
                                GioXuat = TimeSpan.Parse(row["GioXuat"].ToString()),
                                SoKienThuc = int.Parse(row["SoKienThuc"].ToString()),
                                SoCanThuc = decimal.Parse(row["SoCanThuc"].ToString()),
                                Code = row["Code"].ToString(),
                                MaGiaoHang = row["MaGiaoHang"].ToString(),
                                TachBill = row["TachBill"].ToString().ToUpper(),
                                MaKho = row["MaKho"].ToString(),
                                StorageDayBefore = int.Parse(row["StorageDayBefore"].ToString()),
                                MaPhieuGiaoHang = int.Parse(row["MaPhieuGiaoHang"].ToString()),
                                TaiTrong = row["TaiTrong"].ToString(),
                                GhiChu = row["GhiChu"].ToString(),
                                Facility = decimal.Parse(row["Facility"].ToString()),
                                SplitHAWB = decimal.Parse(row["SplitHAWB"].ToString()),
                                StorageCharge = decimal.Parse(row["StorageCharge"].ToString()),
                                Invoice = row["Invoice"].ToString(),
                                NCTS_Fee = row["NCTS_Fee"].ToString(),
                                ReMark = row["ReMark"].ToString(),
                                CM = row["CM"].ToString()
                            });
                            count = count + 1;
                        }
                    }

                    // Tables[1] holds the mobile delivery rows for this customer. The code indexes
                    // it directly once Tables.Count is non-zero, so the procedure is expected to
                    // return both tables for DRAREMEX.
                    if (ds.Tables[1].Rows.Count != 0)
                    {
                        count = 1;
                        // The mobile loop runs only after every main row has been mapped. A bad
                        // mobile row therefore fails the request after all main parsing has
                        // succeeded, and before any save call.
                        foreach (DataRow row in ds.Tables[1].Rows)
                        {
                            // Every two-list branch maps its mobile rows to the same fourteen
                            // fields. PKGS, Air_G_KG and Air_C_KG use decimal.Parse, NgayXuatKho
                            // uses returnDateTime and No comes from count. The nine remaining
                            // fields are ToString copies that turn DBNull into an empty string.
                            // The _Type and _By columns must be returned with their leading
                            // underscore.
                            bList.Add(new AIR_DRAREMEX_AIRMOBILE
                            {
                                No = count,
                                _Type = row["_Type"].ToString(),
                                _By = row["_By"].ToString(),
                                NgayXuatKho = returnDateTime(row["NgayXuatKho"].ToString(), "d"),
                                Shipper = row["Shipper"].ToString(),
                                InvoiceNo = row["InvoiceNo"].ToString(),
                                MAWB = row["MAWB"].ToString(),
                                HAWB = row["HAWB"].ToString(),
                                DeliveryTerm = row["DeliveryTerm"].ToString(),
                                POL = row["POL"].ToString(),
                                POD = row["POD"].ToString(),
                                PKGS = decimal.Parse(row["PKGS"].ToString()),
                                Air_G_KG = decimal.Parse(row["Air_G_KG"].ToString()),
                                Air_C_KG = decimal.Parse(row["Air_C_KG"].ToString())
                            });
                            count = count + 1;
                        }
                    }
                }

                // Runs whether or not rows were found, so the DRAREMEX report is written even for an
                // empty period.
                SaveAirDRAREMEXBaoCaoExcelToFTP(ajaxGet4.get4, aList, bList);
            }
            #endregion

            #region Báo cáo nội bộ AIR SF.MTL
            // SF.MTL uses the same two-table layout as DRAREMEX. Its main rows also carry DVTraHangCode
            // and SoToKhai, and the procedure has to return those columns for this code.
            if (ajaxGet4.get3 == "SF.MTL")
            {
                List<AIR_SFMTL_IMP> aList = new List<AIR_SFMTL_IMP>();
                List<AIR_SFMTL_AIRMOBILE> bList = new List<AIR_SFMTL_AIRMOBILE>();

                // Same call as the other branches. The result is stored in ds,
                // which replaces anything an earlier branch stored there.
                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "BANG_KE_DICH_VU_HANG_KHONG", "swp", pr.pname, pr.pvalue);
                int count = 1;

                if (ds.Tables.Count != 0)
                {
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        // MaPhieuGiaoHang and StorageDayBefore are parsed as int here exactly as
                        // in DRAREMEX. A code that returns these as text such as "PGH01" fails the
                        // whole SF.MTL request at the first such row.
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // The field list matches DRAREMEX apart from DVTraHangCode and SoToKhai in
                            // place of ReMark. A missing column name throws ArgumentException from
                            // the DataRow indexer.
                            aList.Add(new AIR_SFMTL_IMP
                            {
                                No = count,
                                MAWB = row["MAWB"].ToString(),
                                HAWB = row["HAWB"].ToString(),
                                ChuyenBayTT = row["ChuyenBayTT"].ToString(),
                                NgayBayTT = returnDateTime(row["NgayBayTT"].ToString(), "d"),
                                GioBayTT = TimeSpan.Parse(row["GioBayTT"].ToString()),
                                NgayXuat = returnDateTime(row["NgayXuat"].ToString(), "d"),
                                GioXuat = TimeSpan.Parse(row["GioXuat"].ToString()),
                                SoKienThuc = int.Parse(row["SoKienThuc"].ToString()),
                                SoCanThuc = decimal.Parse(row["SoCanThuc"].ToString()),
                                Code = row["Code"].ToString(),
                                MaGiaoHang = row["MaGiaoHang"].ToString(),
                                TachBill = row["TachBill"].ToString().ToUpper(),
                                MaKho = row["MaKho"].ToString(),
                                StorageDayBefore = int.Parse(row["StorageDayBefore"].ToString()),
                                MaPhieuGiaoHang = int.Parse(row["MaPhieuGiaoHang"].ToString()),
                                TaiTrong = row["TaiTrong"].ToString(),
                                GhiChu = row["GhiChu"].ToString(),
                                Facility = decimal.Parse(row["Facility"].ToString()),
                                SplitHAWB = decimal.Parse(row["SplitHAWB"].ToString()),
                                StorageCharge = decimal.Parse(row["StorageCharge"].ToString()),
                                Invoice = row["Invoice"].ToString(),
                                DVTraHangCode = row["DVTraHangCode"].ToString(),
                                SoToKhai = row["SoToKhai"].ToString(),
                                NCTS_Fee = row["NCTS_Fee"].ToString(),
                                CM = row["CM"].ToString()
                            });
                            count = count + 1;
                        }
                    }

                    // A result that holds only Tables[0] throws IndexOutOfRangeException at this
                    // indexer. That happens after the main rows are mapped and before the save, so
                    // no SF.MTL save call is made.
                    if (ds.Tables[1].Rows.Count != 0)
                    {
                        count = 1;
                        foreach (DataRow row in ds.Tables[1].Rows)
                        {
                            bList.Add(new AIR_SFMTL_AIRMOBILE
                            {
                                No = count,
                                _Type = row["_Type"].ToString(),
                                _By = row["_By"].ToString(),
                                NgayXuatKho = returnDateTime(row["NgayXuatKho"].ToString(), "d"),
                                Shipper = row["Shipper"].ToString(),
                                InvoiceNo = row["InvoiceNo"].ToString(),
                                MAWB = row["MAWB"].ToString(),
                                HAWB = row["HAWB"].ToString(),
                                DeliveryTerm = row["DeliveryTerm"].ToString(),
                                POL = row["POL"].ToString(),
                                POD = row["POD"].ToString(),
                                PKGS = decimal.Parse(row["PKGS"].ToString()),
                                Air_G_KG = decimal.Parse(row["Air_G_KG"].ToString()),
                                Air_C_KG = decimal.Parse(row["Air_C_KG"].ToString())
                            });
                            count = count + 1;
                        }
                    }
                }

                // Any value the save routine returns is ignored, and the method's reply does not
                // depend on it.
                SaveAirSFMTLBaoCaoExcelToFTP(ajaxGet4.get4, aList, bList);
            }
            #endregion

            #region Báo cáo nội bộ AIR LANVOTOR.ITM
            // LANVOTOR.ITM has only a main sheet. No second table is read, even if the procedure
            // returns one.
            if (ajaxGet4.get3 == "LANVOTOR.ITM")
            {

                // Only one list is built in this branch, and the save call below takes just that
                // list.
                List<AIR_LANVOTOR_ITM_IMP> aList = new List<AIR_LANVOTOR_ITM_IMP>();

                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "BANG_KE_DICH_VU_HANG_KHONG", "swp", pr.pname, pr.pvalue);
                // Here count numbers only the main rows, since this branch has no second loop.
                int count = 1;

                if (ds.Tables.Count != 0)
                {
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // NgayYeuCauTraHang goes through returnDateTime, but GioYeuCauTraHang
                            // is copied as raw text. A blank request time therefore does not fail
                            // the row, while a blank GioBayTT or GioXuat still throws in
                            // TimeSpan.Parse. This layout also reads NguoiNhanTrenMAWB,
                            // DonViVanTai and BKSXeGiao, which the DRAREMEX layout lacks, and it
                            // has no MaPhieuGiaoHang column.
                            aList.Add(new AIR_LANVOTOR_ITM_IMP
                            {
                                No = count,
                                MAWB = row["MAWB"].ToString(),
                                HAWB = row["HAWB"].ToString(),
                                ChuyenBayTT = row["ChuyenBayTT"].ToString(),
                                NgayBayTT = returnDateTime(row["NgayBayTT"].ToString(), "d"),
                                GioBayTT = TimeSpan.Parse(row["GioBayTT"].ToString()),
                                NgayXuat = returnDateTime(row["NgayXuat"].ToString(), "d"),
                                GioXuat = TimeSpan.Parse(row["GioXuat"].ToString()),
                                SoKienThuc = int.Parse(row["SoKienThuc"].ToString()),
                                SoCanThuc = decimal.Parse(row["SoCanThuc"].ToString()),
                                Code = row["Code"].ToString(),
                                MaGiaoHang = row["MaGiaoHang"].ToString(),
                                TachBill = row["TachBill"].ToString().ToUpper(),
                                MaKho = row["MaKho"].ToString(),
                                StorageDayBefore = int.Parse(row["StorageDayBefore"].ToString()),
                                GhiChu = row["GhiChu"].ToString(),
                                Facility = decimal.Parse(row["Facility"].ToString()),
                                SplitHAWB = decimal.Parse(row["SplitHAWB"].ToString()),
                                StorageCharge = decimal.Parse(row["StorageCharge"].ToString()),
                                Invoice = row["Invoice"].ToString(),
                                NgayYeuCauTraHang = returnDateTime(row["NgayYeuCauTraHang"].ToString(), "d"),
                                GioYeuCauTraHang = row["GioYeuCauTraHang"].ToString(),
                                NCTS_Fee = row["NCTS_Fee"].ToString(),
                                NguoiNhanTrenMAWB = row["NguoiNhanTrenMAWB"].ToString(),
                                DonViVanTai = row["DonViVanTai"].ToString(),
                                BKSXeGiao = row["BKSXeGiao"].ToString(),
                                TaiTrong = row["TaiTrong"].ToString(),
                                CM = row["CM"].ToString()
                            });
                            count = count + 1;
                        }
                    }
                }

                // As in the other branches, this save runs even when ds had no tables or Tables[0]
                // was empty, and then it gets an empty list.
                SaveAirLANVOTOR_ITMBaoCaoExcelToFTP(ajaxGet4.get4, aList);
            }
            #endregion

            #region Báo cáo nội bộ AIR ATT.ITM
            // ATT.ITM builds a single list whose layout stops at Invoice. NCTS_Fee, CM, SoToKhai
            // and DVTraHangCode are not read, so the procedure does not need to return them for
            // this code.
            if (ajaxGet4.get3 == "ATT.ITM")
            {

                List<AIR_ATT_ITM> aList = new List<AIR_ATT_ITM>();


                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "BANG_KE_DICH_VU_HANG_KHONG", "swp", pr.pname, pr.pvalue);
                int count = 1;

                if (ds.Tables.Count != 0)
                {
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // Each record still carries the No sequence from count and the same
                            // int and decimal parses as DRAREMEX. Blanks in StorageDayBefore,
                            // MaPhieuGiaoHang or the three charge columns therefore fail the
                            // request.
                            aList.Add(new AIR_ATT_ITM
                            {
                                No = count,
                                MAWB = row["MAWB"].ToString(),
                                HAWB = row["HAWB"].ToString(),
                                ChuyenBayTT = row["ChuyenBayTT"].ToString(),
                                NgayBayTT = returnDateTime(row["NgayBayTT"].ToString(), "d"),
                                GioBayTT = TimeSpan.Parse(row["GioBayTT"].ToString()),
                                NgayXuat = returnDateTime(row["NgayXuat"].ToString(), "d"),
                                GioXuat = TimeSpan.Parse(row["GioXuat"].ToString()),
                                SoKienThuc = int.Parse(row["SoKienThuc"].ToString()),
                                SoCanThuc = decimal.Parse(row["SoCanThuc"].ToString()),
                                Code = row["Code"].ToString(),
                                MaGiaoHang = row["MaGiaoHang"].ToString(),
                                TachBill = row["TachBill"].ToString().ToUpper(),
                                MaKho = row["MaKho"].ToString(),
                                StorageDayBefore = int.Parse(row["StorageDayBefore"].ToString()),
                                MaPhieuGiaoHang = int.Parse(row["MaPhieuGiaoHang"].ToString()),
                                TaiTrong = row["TaiTrong"].ToString(),
                                GhiChu = row["GhiChu"].ToString(),
                                Facility = decimal.Parse(row["Facility"].ToString()),
                                SplitHAWB = decimal.Parse(row["SplitHAWB"].ToString()),
                                StorageCharge = decimal.Parse(row["StorageCharge"].ToString()),
                                Invoice = row["Invoice"].ToString()
                            });
                            count = count + 1;
                        }
                    }
                }

                SaveAirATT_ITMBaoCaoExcelToFTP(ajaxGet4.get4, aList);
            }
            #endregion

            #region Báo cáo nội bộ AIR SF.WNC
            // SF.WNC has two sheets like DRAREMEX. Its main rows end at SoToKhai, without NCTS_Fee or
            // CM.
            if (ajaxGet4.get3 == "SF.WNC")
            {
                List<AIR_SFWNC_IMP> aList = new List<AIR_SFWNC_IMP>();
                List<AIR_SFWNC_AIRMOBILE> bList = new List<AIR_SFWNC_AIRMOBILE>();

                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "BANG_KE_DICH_VU_HANG_KHONG", "swp", pr.pname, pr.pvalue);
                int count = 1;

                if (ds.Tables.Count != 0)
                {
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            aList.Add(new AIR_SFWNC_IMP
                            {
                                No = count,
                                MAWB = row["MAWB"].ToString(),
                                HAWB = row["HAWB"].ToString(),
                                ChuyenBayTT = row["ChuyenBayTT"].ToString(),
                                NgayBayTT = returnDateTime(row["NgayBayTT"].ToString(), "d"),
                                GioBayTT = TimeSpan.Parse(row["GioBayTT"].ToString()),
                                NgayXuat = returnDateTime(row["NgayXuat"].ToString(), "d"),
                                GioXuat = TimeSpan.Parse(row["GioXuat"].ToString()),
                                SoKienThuc = int.Parse(row["SoKienThuc"].ToString()),
                                SoCanThuc = decimal.Parse(row["SoCanThuc"].ToString()),
                                Code = row["Code"].ToString(),
                                MaGiaoHang = row["MaGiaoHang"].ToString(),
                                TachBill = row["TachBill"].ToString().ToUpper(),
                                MaKho = row["MaKho"].ToString(),
                                StorageDayBefore = int.Parse(row["StorageDayBefore"].ToString()),
                                MaPhieuGiaoHang = int.Parse(row["MaPhieuGiaoHang"].ToString()),
                                TaiTrong = row["TaiTrong"].ToString(),
                                GhiChu = row["GhiChu"].ToString(),
                                Facility = decimal.Parse(row["Facility"].ToString()),
                                SplitHAWB = decimal.Parse(row["SplitHAWB"].ToString()),
                                StorageCharge = decimal.Parse(row["StorageCharge"].ToString()),
                                Invoice = row["Invoice"].ToString(),
                                DVTraHangCode = row["DVTraHangCode"].ToString(),
                                SoToKhai = row["SoToKhai"].ToString()
                            });
                            count = count + 1;
                        }
                    }

                    // As in DRAREMEX, this indexer needs a second table. The save call at the end
                    // of the branch is reached only when both loops finish without throwing.
                    if (ds.Tables[1].Rows.Count != 0)
                    {
                        count = 1;
                        foreach (DataRow row in ds.Tables[1].Rows)
                        {
                            bList.Add(new AIR_SFWNC_AIRMOBILE
                            {
                                No = count,
                                _Type = row["_Type"].ToString(),
                                _By = row["_By"].ToString(),
                                NgayXuatKho = returnDateTime(row["NgayXuatKho"].ToString(), "d"),
                                Shipper = row["Shipper"].ToString(),
                                InvoiceNo = row["InvoiceNo"].ToString(),
                                MAWB = row["MAWB"].ToString(),
                                HAWB = row["HAWB"].ToString(),
                                DeliveryTerm = row["DeliveryTerm"].ToString(),
                                POL = row["POL"].ToString(),
                                POD = row["POD"].ToString(),
                                PKGS = decimal.Parse(row["PKGS"].ToString()),
                                Air_G_KG = decimal.Parse(row["Air_G_KG"].ToString()),
                                Air_C_KG = decimal.Parse(row["Air_C_KG"].ToString())
                            });
                            count = count + 1;
                        }
                    }
                }

                SaveAirSFWNCBaoCaoExcelToFTP(ajaxGet4.get4, aList, bList);
            }
            #endregion

            #region Báo cáo nội bộ AIR JALTALOR.HP
            // JALTALOR.HP reads the NCTS_Fee column but stores it in the property NCTS_FREE. The column
            // name and the property name differ on purpose in this mapping.
            if (ajaxGet4.get3 == "JALTALOR.HP")
            {
                List<AIR_SMKHP_IMP> aList = new List<AIR_SMKHP_IMP>();
                List<AIR_SMKHP_AIRMOBILE> bList = new List<AIR_SMKHP_AIRMOBILE>();

                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "BANG_KE_DICH_VU_HANG_KHONG", "swp", pr.pname, pr.pvalue);
                int count = 1;

                if (ds.Tables.Count != 0)
                {
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // The fields up to SoToKhai are the SF.WNC ones, and the fee column is
                            // added as NCTS_FREE. There is no CM column in this layout.
                            aList.Add(new AIR_SMKHP_IMP
                            {
                                No = count,
                                MAWB = row["MAWB"].ToString(),
                                HAWB = row["HAWB"].ToString(),
                                ChuyenBayTT = row["ChuyenBayTT"].ToString(),
                                NgayBayTT = returnDateTime(row["NgayBayTT"].ToString(), "d"),
                                GioBayTT = TimeSpan.Parse(row["GioBayTT"].ToString()),
                                NgayXuat = returnDateTime(row["NgayXuat"].ToString(), "d"),
                                GioXuat = TimeSpan.Parse(row["GioXuat"].ToString()),
                                SoKienThuc = int.Parse(row["SoKienThuc"].ToString()),
                                SoCanThuc = decimal.Parse(row["SoCanThuc"].ToString()),
                                Code = row["Code"].ToString(),
                                MaGiaoHang = row["MaGiaoHang"].ToString(),
                                TachBill = row["TachBill"].ToString().ToUpper(),
                                MaKho = row["MaKho"].ToString(),
                                StorageDayBefore = int.Parse(row["StorageDayBefore"].ToString()),
                                MaPhieuGiaoHang = int.Parse(row["MaPhieuGiaoHang"].ToString()),
                                TaiTrong = row["TaiTrong"].ToString(),
                                GhiChu = row["GhiChu"].ToString(),
                                Facility = decimal.Parse(row["Facility"].ToString()),
                                SplitHAWB = decimal.Parse(row["SplitHAWB"].ToString()),
                                StorageCharge = decimal.Parse(row["StorageCharge"].ToString()),
                                Invoice = row["Invoice"].ToString(),
                                DVTraHangCode = row["DVTraHangCode"].ToString(),
                                SoToKhai = row["SoToKhai"].ToString(),
                                NCTS_FREE = row["NCTS_Fee"].ToString()
                            });
                            count = count + 1;
                        }
                    }

                    if (ds.Tables[1].Rows.Count != 0)
                    {
                        count = 1;
                        foreach (DataRow row in ds.Tables[1].Rows)
                        {
                            bList.Add(new AIR_SMKHP_AIRMOBILE
                            {
                                No = count,
                                _Type = row["_Type"].ToString(),
                                _By = row["_By"].ToString(),
                                NgayXuatKho = returnDateTime(row["NgayXuatKho"].ToString(), "d"),
                                Shipper = row["Shipper"].ToString(),
                                InvoiceNo = row["InvoiceNo"].ToString(),
                                MAWB = row["MAWB"].ToString(),
                                HAWB = row["HAWB"].ToString(),
                                DeliveryTerm = row["DeliveryTerm"].ToString(),
                                POL = row["POL"].ToString(),
                                POD = row["POD"].ToString(),
                                PKGS = decimal.Parse(row["PKGS"].ToString()),
                                Air_G_KG = decimal.Parse(row["Air_G_KG"].ToString()),
                                Air_C_KG = decimal.Parse(row["Air_C_KG"].ToString())
                            });
                            count = count + 1;
                        }
                    }
                }

                SaveAirSMKHPBaoCaoExcelToFTP(ajaxGet4.get4, aList, bList);
            }
            #endregion

            #region Báo cáo nội bộ AIR UNI
            // The code compared here is ULI. AIR_UNI records get no No value from this method.
            // Pieces, SoKien, TotalWeight and StorageDay_After use int.Parse, so a TotalWeight of
            // 12.5 throws FormatException. KichThuocTinhGW goes through decimal.Parse and accepts
            // fractions under the current culture.
            if (ajaxGet4.get3 == "ULI")
            {
                List<AIR_UNI> aList = new List<AIR_UNI>();
                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "BANG_KE_DICH_VU_HANG_KHONG", "swp", pr.pname, pr.pvalue);
                if (ds.Tables.Count != 0)
                {
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // This layout reads NgayBayBK, GioBayBK, NgayLamSLI and GioLamSLI
                            // instead of NgayBayTT, GioBayTT, NgayXuat and GioXuat. GioBayBK and
                            // GioLamSLI go through TimeSpan.Parse. The six LG_ columns are kept as
                            // text, so blanks in them do not fail the row.
                            aList.Add(new AIR_UNI
                            {
                                SoMAWB = row["SoMAWB"].ToString(),
                                ChuyenBay = row["ChuyenBay"].ToString(),
                                NgayBayBK = returnDateTime(row["NgayBayBK"].ToString(), "d"),
                                GioBayBK = TimeSpan.Parse(row["GioBayBK"].ToString()),
                                Pieces = int.Parse(row["Pieces"].ToString()),
                                SoKien = int.Parse(row["SoKien"].ToString()),
                                TotalWeight = int.Parse(row["TotalWeight"].ToString()),
                                GioLamSLI = TimeSpan.Parse(row["GioLamSLI"].ToString()),
                                NgayLamSLI = returnDateTime(row["NgayLamSLI"].ToString(), "d"),
                                StorageDay_After = int.Parse(row["StorageDay_After"].ToString()),
                                MaPV = row["MaPV"].ToString(),
                                Note = row["Note"].ToString(),
                                FWD = row["FWD"].ToString(),
                                LG_CustomSupervisionNoibai = row["LG_CustomSupervisionNoibai"].ToString(),
                                LG_ProcessingServicesCharge = row["LG_ProcessingServicesCharge"].ToString(),
                                LG_DispatchCargotoACSV = row["LG_DispatchCargotoACSV"].ToString(),
                                LG_IssueDOC = row["LG_IssueDOC"].ToString(),
                                LG_Terminal = row["LG_Terminal"].ToString(),
                                LG_StorageCharge = row["LG_StorageCharge"].ToString(),
                                GhiChuMaWB = row["GhiChuMaWB"].ToString(),
                                NgayNhap = returnDateTime(row["NgayNhap"].ToString(), "d"),
                                KichThuocTinhGW = decimal.Parse(row["KichThuocTinhGW"].ToString())
                            });
                        }
                    }
                }
                // The list is passed even when it is empty, as in the other single-list branches.
                SaveAirUNIBaoCaoExcelToFTP(ajaxGet4.get4, aList);
            }
            #endregion

            #region Báo cáo nội bộ AIR EFL
            // EFL uses the ULI field set but adds SoHAWB, CW and BiPalet and drops
            // KichThuocTinhGW.
            if (ajaxGet4.get3 == "EFL")
            {
                List<AIR_EFL> aList = new List<AIR_EFL>();
                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "BANG_KE_DICH_VU_HANG_KHONG", "swp", pr.pname, pr.pvalue);
                if (ds.Tables.Count != 0)
                {
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // StorageDay_After is fixed at 0 for every EFL row instead of being
                            // read, so the procedure does not need to return that column here. CW
                            // stays text, unlike FDI where it is parsed. BiPalet uses float.Parse,
                            // which follows the current culture just as decimal.Parse does, so a
                            // blank BiPalet throws.
                            aList.Add(new AIR_EFL
                            {
                                SoMAWB = row["SoMAWB"].ToString(),
                                SoHAWB = row["SoHAWB"].ToString(),
                                ChuyenBay = row["ChuyenBay"].ToString(),
                                NgayBayBK = returnDateTime(row["NgayBayBK"].ToString(), "d"),
                                GioBayBK = TimeSpan.Parse(row["GioBayBK"].ToString()),
                                Pieces = int.Parse(row["Pieces"].ToString()),
                                SoKien = int.Parse(row["SoKien"].ToString()),
                                TotalWeight = int.Parse(row["TotalWeight"].ToString()),
                                GioLamSLI = TimeSpan.Parse(row["GioLamSLI"].ToString()),
                                NgayLamSLI = returnDateTime(row["NgayLamSLI"].ToString(), "d"),
                                StorageDay_After = 0,
                                MaPV = row["MaPV"].ToString(),
                                Note = row["Note"].ToString(),
                                FWD = row["FWD"].ToString(),
                                LG_CustomSupervisionNoibai = row["LG_CustomSupervisionNoibai"].ToString(),
                                LG_ProcessingServicesCharge = row["LG_ProcessingServicesCharge"].ToString(),
                                LG_DispatchCargotoACSV = row["LG_DispatchCargotoACSV"].ToString(),
                                LG_IssueDOC = row["LG_IssueDOC"].ToString(),
                                LG_Terminal = row["LG_Terminal"].ToString(),
                                LG_StorageCharge = row["LG_StorageCharge"].ToString(),
                                GhiChuMaWB = row["GhiChuMaWB"].ToString(),
                                NgayNhap = returnDateTime(row["NgayNhap"].ToString(), "d"),
                                CW = row["CW"].ToString(),
                                BiPalet = float.Parse(row["BiPalet"].ToString())
                            });
                        }
                    }
                }
                SaveAirEFLBaoCaoExcelToFTP(ajaxGet4.get4, aList);
            }
            #endregion

            #region Báo cáo nội bộ AIR GTT
            // Most of the numeric-looking GTT columns stay strings: SoKienThuc, SoCanThuc,
            // StorageDayBefore, MaPhieuGiaoHang, Facility, SplitHAWB and StorageCharge. Blanks in
            // those columns do not throw. The only direct parses are the two TimeSpan.Parse calls,
            // on GioBayTT and GioXuat.
            if (ajaxGet4.get3 == "GTT")
            {
                List<AIR_GTT> aList = new List<AIR_GTT>();

                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "BANG_KE_DICH_VU_HANG_KHONG", "swp", pr.pname, pr.pvalue);
                if (ds.Tables.Count != 0)
                {
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // Six date columns go through returnDateTime: NgayToKhai, NgayBayTT,
                            // NgayXuat, NgayXeDenVSip, NgayGiao and NgayGiaoXong. TachBill is
                            // copied without ToUpper in this branch, and the NCTS_Fee column is
                            // stored in the NCTS_Free property.
                            aList.Add(new AIR_GTT
                            {
                                FWDs = row["FWDs"].ToString(),
                                MAWB = row["MAWB"].ToString(),
                                HAWB = row["HAWB"].ToString(),
                                Invoice = row["Invoice"].ToString(),
                                SoToKhai = row["SoToKhai"].ToString(),
                                Pic = row["Pic"].ToString(),
                                ChuyenBayTT = row["ChuyenBayTT"].ToString(),
                                DVHQ_NBA = row["DVHQ_NBA"].ToString(),
                                NgayToKhai = returnDateTime(row["NgayToKhai"].ToString(), "d"),
                                NgayBayTT = returnDateTime(row["NgayBayTT"].ToString(), "d"),
                                GioBayTT = TimeSpan.Parse(row["GioBayTT"].ToString()),
                                NgayXuat = returnDateTime(row["NgayXuat"].ToString(), "d"),
                                GioXuat = TimeSpan.Parse(row["GioXuat"].ToString()),
                                SoKienThuc = row["SoKienThuc"].ToString(),
                                SoCanThuc = row["SoCanThuc"].ToString(),
                                masuly = row["masuly"].ToString(),
                                Code = row["Code"].ToString(),
                                MaGiaoHang = row["MaGiaoHang"].ToString(),
                                TachBill = row["TachBill"].ToString(),
                                MaKho = row["MaKho"].ToString(),
                                StorageDayBefore = row["StorageDayBefore"].ToString(),
                                MaPhieuGiaoHang = row["MaPhieuGiaoHang"].ToString(),
                                BKSXeGiao = row["BKSXeGiao"].ToString(),
                                TaiTrong = row["TaiTrong"].ToString(),
                                GhiChu = row["GhiChu"].ToString(),
                                Facility = row["Facility"].ToString(),
                                SplitHAWB = row["SplitHAWB"].ToString(),
                                StorageCharge = row["StorageCharge"].ToString(),
                                NgayXeDenVSip = returnDateTime(row["NgayXeDenVSip"].ToString(), "d"),
                                NgayGiao = returnDateTime(row["NgayGiao"].ToString(), "d"),
                                NgayGiaoXong = returnDateTime(row["NgayGiaoXong"].ToString(), "d"),
                                ReMark = row["ReMark"].ToString(),
                                NCTS_Free = row["NCTS_Fee"].ToString(),
                                NguoiNhanTrenMAWB = row["NguoiNhanTrenMAWB"].ToString(),
                                CM = row["CM"].ToString()
                            });
                        }
                    }
                }

                SaveAirGTTBaoCaoExcelToFTP(ajaxGet4.get4, aList);
            }
            #endregion

            #region Báo cáo nội bộ AIR FDI
            // FDI uses the ULI field set plus SoHAWB, CW, MaKho and TrongLuong, without
            // KichThuocTinhGW.
            if (ajaxGet4.get3 == "FDI")
            {
                List<AIR_FDI> aList = new List<AIR_FDI>();
                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "BANG_KE_DICH_VU_HANG_KHONG", "swp", pr.pname, pr.pvalue);
                if (ds.Tables.Count != 0)
                {
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // StorageDay_After is read and parsed here, unlike in EFL, so the
                            // column must be present and numeric. CW goes through float.Parse and
                            // throws on a blank cell. TrongLuong is kept as text.
                            aList.Add(new AIR_FDI
                            {
                                SoMAWB = row["SoMAWB"].ToString(),
                                SoHAWB = row["SoHAWB"].ToString(),
                                ChuyenBay = row["ChuyenBay"].ToString(),
                                NgayBayBK = returnDateTime(row["NgayBayBK"].ToString(), "d"),
                                GioBayBK = TimeSpan.Parse(row["GioBayBK"].ToString()),
                                Pieces = int.Parse(row["Pieces"].ToString()),
                                SoKien = int.Parse(row["SoKien"].ToString()),
                                TotalWeight = int.Parse(row["TotalWeight"].ToString()),
                                GioLamSLI = TimeSpan.Parse(row["GioLamSLI"].ToString()),
                                NgayLamSLI = returnDateTime(row["NgayLamSLI"].ToString(), "d"),
                                NgayNhap = returnDateTime(row["NgayNhap"].ToString(), "d"),
                                StorageDay_After =  int.Parse(row["StorageDay_After"].ToString()),
                                MaPV = row["MaPV"].ToString(),
                                Note = row["Note"].ToString(),
                                FWD = row["FWD"].ToString(),
                                LG_CustomSupervisionNoibai = row["LG_CustomSupervisionNoibai"].ToString(),
                                LG_ProcessingServicesCharge = row["LG_ProcessingServicesCharge"].ToString(),
                                LG_DispatchCargotoACSV = row["LG_DispatchCargotoACSV"].ToString(),
                                LG_IssueDOC = row["LG_IssueDOC"].ToString(),
                                LG_Terminal = row["LG_Terminal"].ToString(),
                                LG_StorageCharge = row["LG_StorageCharge"].ToString(),
                                GhiChuMaWB = row["GhiChuMaWB"].ToString(),
                                CW = float.Parse(row["CW"].ToString()),
                                MaKho = row["MaKho"].ToString(),
                                TrongLuong = row["TrongLuong"].ToString()
                            });
                        }
                    }
                }
                SaveAirFDIBaoCaoExcelToFTP(ajaxGet4.get4, aList);
            }
            #endregion

            #region Báo cáo nội bộ AIR LUX
            // LUX has two lists. Its main layout has no Invoice or DVTraHangCode, but it adds
            // SoToKhai, NgayDenNhaMay, GioDenNhaMay, NgayGiaoXong, GioGiaoXong, NguoiNhanTrenMAWB,
            // NCTS_Fee, ReMark, SoDonDieuXe and CM.
            if (ajaxGet4.get3 == "LUX")
            {
                List<AIR_LUX_IMP> aList = new List<AIR_LUX_IMP>();
                List<AIR_LUX_AIRMOBILE> bList = new List<AIR_LUX_AIRMOBILE>();

                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "BANG_KE_DICH_VU_HANG_KHONG", "swp", pr.pname, pr.pvalue);
                int count = 1;

                if (ds.Tables.Count != 0)
                {
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // GioDenNhaMay and GioGiaoXong are copied as text, while GioBayTT and
                            // GioXuat go through TimeSpan.Parse. Only the last two must hold valid
                            // time text, such as "08:15:00".
                            aList.Add(new AIR_LUX_IMP
                            {
                                No = count,
                                MAWB = row["MAWB"].ToString(),
                                HAWB = row["HAWB"].ToString(),
                                ChuyenBayTT = row["ChuyenBayTT"].ToString(),
                                NgayBayTT = returnDateTime(row["NgayBayTT"].ToString(), "d"),
                                GioBayTT = TimeSpan.Parse(row["GioBayTT"].ToString()),
                                NgayXuat = returnDateTime(row["NgayXuat"].ToString(), "d"),
                                GioXuat = TimeSpan.Parse(row["GioXuat"].ToString()),
                                SoKienThuc = int.Parse(row["SoKienThuc"].ToString()),
                                SoCanThuc = decimal.Parse(row["SoCanThuc"].ToString()),
                                Code = row["Code"].ToString(),
                                MaGiaoHang = row["MaGiaoHang"].ToString(),
                                TachBill = row["TachBill"].ToString().ToUpper(),
                                MaKho = row["MaKho"].ToString(),
                                StorageDayBefore = int.Parse(row["StorageDayBefore"].ToString()),
                                MaPhieuGiaoHang = int.Parse(row["MaPhieuGiaoHang"].ToString()),
                                TaiTrong = row["TaiTrong"].ToString(),
                                GhiChu = row["GhiChu"].ToString(),
                                Facility = decimal.Parse(row["Facility"].ToString()),
                                SplitHAWB = decimal.Parse(row["SplitHAWB"].ToString()),
                                StorageCharge = decimal.Parse(row["StorageCharge"].ToString()),
                                SoToKhai = row["SoToKhai"].ToString(),
                                NgayDenNhaMay = returnDateTime(row["NgayDenNhaMay"].ToString(), "d"),
                                GioDenNhaMay = row["GioDenNhaMay"].ToString(),
                                NgayGiaoXong = returnDateTime(row["NgayGiaoXong"].ToString(), "d"),
                                GioGiaoXong = row["GioGiaoXong"].ToString(),
                                NguoiNhanTrenMAWB = row["NguoiNhanTrenMAWB"].ToString(),
                                NCTS_Fee = row["NCTS_Fee"].ToString(),
                                ReMark = row["ReMark"].ToString(),
                                SoDonDieuXe = row["SoDonDieuXe"].ToString(),
                                CM = row["CM"].ToString()
                            });
                            count = count + 1;
                        }
                    }

                    // As in DRAREMEX, Tables[1] is read without a table-count check, so the result
                    // for LUX must contain two tables.
                    if (ds.Tables[1].Rows.Count != 0)
                    {
                        count = 1;
                        foreach (DataRow row in ds.Tables[1].Rows)
                        {
                            bList.Add(new AIR_LUX_AIRMOBILE
                            {
                                No = count,
                                _Type = row["_Type"].ToString(),
                                _By = row["_By"].ToString(),
                                NgayXuatKho = returnDateTime(row["NgayXuatKho"].ToString(), "d"),
                                Shipper = row["Shipper"].ToString(),
                                InvoiceNo = row["InvoiceNo"].ToString(),
                                MAWB = row["MAWB"].ToString(),
                                HAWB = row["HAWB"].ToString(),
                                DeliveryTerm = row["DeliveryTerm"].ToString(),
                                POL = row["POL"].ToString(),
                                POD = row["POD"].ToString(),
                                PKGS = decimal.Parse(row["PKGS"].ToString()),
                                Air_G_KG = decimal.Parse(row["Air_G_KG"].ToString()),
                                Air_C_KG = decimal.Parse(row["Air_C_KG"].ToString())
                            });
                            count = count + 1;
                        }
                    }
                }

                SaveAirLUXBaoCaoExcelToFTP(ajaxGet4.get4, aList, bList);
            }
            #endregion

            #region Báo cáo nội bộ AIR APLITM
            // CALVETO.ITM has two sheets. Its main layout matches MAX.ITM: it includes
            // NguoiNhanTrenMAWB and has no CM.
            if (ajaxGet4.get3 == "CALVETO.ITM")
            {
                List<AIR_APLITM_IMP> aList = new List<AIR_APLITM_IMP>();
                List<AIR_APLITML_AIRMOBILE> bList = new List<AIR_APLITML_AIRMOBILE>();

                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "BANG_KE_DICH_VU_HANG_KHONG", "swp", pr.pname, pr.pvalue);
                int count = 1;

                if (ds.Tables.Count != 0)
                {
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // Compared with SF.MTL, this mapping replaces CM with
                            // NguoiNhanTrenMAWB. All of its numeric and time columns are parsed
                            // with the same rules as DRAREMEX.
                            aList.Add(new AIR_APLITM_IMP
                            {
                                No = count,
                                MAWB = row["MAWB"].ToString(),
                                HAWB = row["HAWB"].ToString(),
                                ChuyenBayTT = row["ChuyenBayTT"].ToString(),
                                NgayBayTT = returnDateTime(row["NgayBayTT"].ToString(), "d"),
                                GioBayTT = TimeSpan.Parse(row["GioBayTT"].ToString()),
                                NgayXuat = returnDateTime(row["NgayXuat"].ToString(), "d"),
                                GioXuat = TimeSpan.Parse(row["GioXuat"].ToString()),
                                SoKienThuc = int.Parse(row["SoKienThuc"].ToString()),
                                SoCanThuc = decimal.Parse(row["SoCanThuc"].ToString()),
                                Code = row["Code"].ToString(),
                                MaGiaoHang = row["MaGiaoHang"].ToString(),
                                TachBill = row["TachBill"].ToString().ToUpper(),
                                MaKho = row["MaKho"].ToString(),
                                StorageDayBefore = int.Parse(row["StorageDayBefore"].ToString()),
                                MaPhieuGiaoHang = int.Parse(row["MaPhieuGiaoHang"].ToString()),
                                TaiTrong = row["TaiTrong"].ToString(),
                                GhiChu = row["GhiChu"].ToString(),
                                Facility = decimal.Parse(row["Facility"].ToString()),
                                SplitHAWB = decimal.Parse(row["SplitHAWB"].ToString()),
                                StorageCharge = decimal.Parse(row["StorageCharge"].ToString()),
                                Invoice = row["Invoice"].ToString(),
                                DVTraHangCode = row["DVTraHangCode"].ToString(),
                                SoToKhai = row["SoToKhai"].ToString(),
                                NCTS_Fee = row["NCTS_Fee"].ToString(),
                                NguoiNhanTrenMAWB = row["NguoiNhanTrenMAWB"].ToString()
                            });
                            count = count + 1;
                        }
                    }

                    // The mobile rows use the shared fourteen-field mapping and are numbered from
                    // 1 again, whatever the number of main rows.
                    if (ds.Tables[1].Rows.Count != 0)
                    {
                        count = 1;
                        foreach (DataRow row in ds.Tables[1].Rows)
                        {
                            bList.Add(new AIR_APLITML_AIRMOBILE
                            {
                                No = count,
                                _Type = row["_Type"].ToString(),
                                _By = row["_By"].ToString(),
                                NgayXuatKho = returnDateTime(row["NgayXuatKho"].ToString(), "d"),
                                Shipper = row["Shipper"].ToString(),
                                InvoiceNo = row["InvoiceNo"].ToString(),
                                MAWB = row["MAWB"].ToString(),
                                HAWB = row["HAWB"].ToString(),
                                DeliveryTerm = row["DeliveryTerm"].ToString(),
                                POL = row["POL"].ToString(),
                                POD = row["POD"].ToString(),
                                PKGS = decimal.Parse(row["PKGS"].ToString()),
                                Air_G_KG = decimal.Parse(row["Air_G_KG"].ToString()),
                                Air_C_KG = decimal.Parse(row["Air_C_KG"].ToString())
                            });
                            count = count + 1;
                        }
                    }
                }

                SaveAirAPLITMBaoCaoExcelToFTP(ajaxGet4.get4, aList, bList);
            }
            #endregion

            #region Báo cáo nội bộ AIR MAXITM
            // MAX.ITM mirrors CALVETO.ITM field for field, with its own record types and save routine.
            if (ajaxGet4.get3 == "MAX.ITM")
            {
                List<AIR_MAXITM_IMP> aList = new List<AIR_MAXITM_IMP>();
                List<AIR_MAXITML_AIRMOBILE> bList = new List<AIR_MAXITML_AIRMOBILE>();

                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "BANG_KE_DICH_VU_HANG_KHONG", "swp", pr.pname, pr.pvalue);
                int count = 1;

                if (ds.Tables.Count != 0)
                {
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // Identical mapping to CALVETO.ITM.
                            aList.Add(new AIR_MAXITM_IMP
                            {
                                No = count,
                                MAWB = row["MAWB"].ToString(),
                                HAWB = row["HAWB"].ToString(),
                                ChuyenBayTT = row["ChuyenBayTT"].ToString(),
                                NgayBayTT = returnDateTime(row["NgayBayTT"].ToString(), "d"),
                                GioBayTT = TimeSpan.Parse(row["GioBayTT"].ToString()),
                                NgayXuat = returnDateTime(row["NgayXuat"].ToString(), "d"),
                                GioXuat = TimeSpan.Parse(row["GioXuat"].ToString()),
                                SoKienThuc = int.Parse(row["SoKienThuc"].ToString()),
                                SoCanThuc = decimal.Parse(row["SoCanThuc"].ToString()),
                                Code = row["Code"].ToString(),
                                MaGiaoHang = row["MaGiaoHang"].ToString(),
                                TachBill = row["TachBill"].ToString().ToUpper(),
                                MaKho = row["MaKho"].ToString(),
                                StorageDayBefore = int.Parse(row["StorageDayBefore"].ToString()),
                                MaPhieuGiaoHang = int.Parse(row["MaPhieuGiaoHang"].ToString()),
                                TaiTrong = row["TaiTrong"].ToString(),
                                GhiChu = row["GhiChu"].ToString(),
                                Facility = decimal.Parse(row["Facility"].ToString()),
                                SplitHAWB = decimal.Parse(row["SplitHAWB"].ToString()),
                                StorageCharge = decimal.Parse(row["StorageCharge"].ToString()),
                                Invoice = row["Invoice"].ToString(),
                                DVTraHangCode = row["DVTraHangCode"].ToString(),
                                SoToKhai = row["SoToKhai"].ToString(),
                                NCTS_Fee = row["NCTS_Fee"].ToString(),
                                NguoiNhanTrenMAWB = row["NguoiNhanTrenMAWB"].ToString()
                            });
                            count = count + 1;
                        }
                    }

                    if (ds.Tables[1].Rows.Count != 0)
                    {
                        count = 1;
                        foreach (DataRow row in ds.Tables[1].Rows)
                        {
                            bList.Add(new AIR_MAXITML_AIRMOBILE
                            {
                                No = count,
                                _Type = row["_Type"].ToString(),
                                _By = row["_By"].ToString(),
                                NgayXuatKho = returnDateTime(row["NgayXuatKho"].ToString(), "d"),
                                Shipper = row["Shipper"].ToString(),
                                InvoiceNo = row["InvoiceNo"].ToString(),
                                MAWB = row["MAWB"].ToString(),
                                HAWB = row["HAWB"].ToString(),
                                DeliveryTerm = row["DeliveryTerm"].ToString(),
                                POL = row["POL"].ToString(),
                                POD = row["POD"].ToString(),
                                PKGS = decimal.Parse(row["PKGS"].ToString()),
                                Air_G_KG = decimal.Parse(row["Air_G_KG"].ToString()),
                                Air_C_KG = decimal.Parse(row["Air_C_KG"].ToString())
                            });
                            count = count + 1;
                        }
                    }
                }

                // The MAX.ITM lists go to their own save method, even though every field matches
                // CALVETO.ITM.
                SaveAirMAXITMBaoCaoExcelToFTP(ajaxGet4.get4, aList, bList);
            }
            #endregion

            #region Báo cáo nội bộ AIR KWE
            // KWE builds a single list without a No column. GCR, HEA, SoKien, PhiThuTuc and
            // PhiXuLy use int.Parse, and TrongLuong uses decimal.Parse. PhiLuuKho is kept as text,
            // so only a blank in the parsed columns fails the row.
            if (ajaxGet4.get3 == "KWE")
            {
                List<AIR_KWE> aList = new List<AIR_KWE>();
                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "BANG_KE_DICH_VU_HANG_KHONG", "swp", pr.pname, pr.pvalue);
                if (ds.Tables.Count != 0)
                {
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // The flight time is read from a lower-case giobaybk column into a
                            // lower-case property. DataRow lookup by column name falls back to a
                            // case-insensitive match, so a column named GioBayBK would also be
                            // found. Note is upper-cased with the current culture.
                            aList.Add(new AIR_KWE
                            {
                                SoMAWB = row["SoMAWB"].ToString(),
                                ChuyenBay = row["ChuyenBay"].ToString(),
                                NgayBayBK = returnDateTime(row["NgayBayBK"].ToString(), "d"),
                                giobaybk = TimeSpan.Parse(row["giobaybk"].ToString()),
                                NgayLamSLI = returnDateTime(row["NgayLamSLI"].ToString(), "d"),
                                GioLamSLI = TimeSpan.Parse(row["GioLamSLI"].ToString()),
                                SoKien = int.Parse(row["SoKien"].ToString()),
                                TrongLuong = decimal.Parse(row["TrongLuong"].ToString()),
                                GCR = int.Parse(row["GCR"].ToString()),
                                HEA = int.Parse(row["HEA"].ToString()),
                                Note = row["Note"].ToString().ToUpper(),
                                FWD = row["FWD"].ToString(),
                                PhiThuTuc = int.Parse(row["PhiThuTuc"].ToString()),
                                PhiXuLy = int.Parse(row["PhiXuLy"].ToString()),
                                PhiLuuKho = row["PhiLuuKho"].ToString(),
                                GhiChuMaWB = row["GhiChuMaWB"].ToString()
                            });
                        }
                    }
                }
                SaveAirKWEMBaoCaoExcelToFTP(ajaxGet4.get4, aList);
            }
            #endregion

            #region Báo cáo nội bộ AIR JDFS
            // JD.FS adds NgayGiao and GioGiao to the main rows, and GioGiao also goes through
            // TimeSpan.Parse. Each main row therefore needs three valid time texts: GioBayTT,
            // GioXuat and GioGiao.
            if (ajaxGet4.get3 == "JD.FS")
            {
                List<AIR_JDFS_IMP> aList = new List<AIR_JDFS_IMP>();
                List<AIR_JDFS_AIRMOBILE> bList = new List<AIR_JDFS_AIRMOBILE>();

                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "BANG_KE_DICH_VU_HANG_KHONG", "swp", pr.pname, pr.pvalue);
                int count = 1;

                if (ds.Tables.Count != 0)
                {
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // The CALVETO.ITM-style layout without NguoiNhanTrenMAWB, plus
                            // NgayGiao/GioGiao and CM.
                            aList.Add(new AIR_JDFS_IMP
                            {
                                No = count,
                                MAWB = row["MAWB"].ToString(),
                                HAWB = row["HAWB"].ToString(),
                                ChuyenBayTT = row["ChuyenBayTT"].ToString(),
                                NgayBayTT = returnDateTime(row["NgayBayTT"].ToString(), "d"),
                                GioBayTT = TimeSpan.Parse(row["GioBayTT"].ToString()),
                                NgayXuat = returnDateTime(row["NgayXuat"].ToString(), "d"),
                                GioXuat = TimeSpan.Parse(row["GioXuat"].ToString()),
                                SoKienThuc = int.Parse(row["SoKienThuc"].ToString()),
                                SoCanThuc = decimal.Parse(row["SoCanThuc"].ToString()),
                                Code = row["Code"].ToString(),
                                MaGiaoHang = row["MaGiaoHang"].ToString(),
                                TachBill = row["TachBill"].ToString().ToUpper(),
                                MaKho = row["MaKho"].ToString(),
                                StorageDayBefore = int.Parse(row["StorageDayBefore"].ToString()),
                                MaPhieuGiaoHang = int.Parse(row["MaPhieuGiaoHang"].ToString()),
                                TaiTrong = row["TaiTrong"].ToString(),
                                GhiChu = row["GhiChu"].ToString(),
                                Facility = decimal.Parse(row["Facility"].ToString()),
                                SplitHAWB = decimal.Parse(row["SplitHAWB"].ToString()),
                                StorageCharge = decimal.Parse(row["StorageCharge"].ToString()),
                                Invoice = row["Invoice"].ToString(),
                                DVTraHangCode = row["DVTraHangCode"].ToString(),
                                SoToKhai = row["SoToKhai"].ToString(),
                                NCTS_Fee = row["NCTS_Fee"].ToString(),
                                NgayGiao = returnDateTime(row["NgayGiao"].ToString(), "d"),
                                GioGiao = TimeSpan.Parse(row["GioGiao"].ToString()),
                                CM = row["CM"].ToString()
                            });
                            count = count + 1;
                        }
                    }

                    if (ds.Tables[1].Rows.Count != 0)
                    {
                        count = 1;
                        foreach (DataRow row in ds.Tables[1].Rows)
                        {
                            bList.Add(new AIR_JDFS_AIRMOBILE
                            {
                                No = count,
                                _Type = row["_Type"].ToString(),
                                _By = row["_By"].ToString(),
                                NgayXuatKho = returnDateTime(row["NgayXuatKho"].ToString(), "d"),
                                Shipper = row["Shipper"].ToString(),
                                InvoiceNo = row["InvoiceNo"].ToString(),
                                MAWB = row["MAWB"].ToString(),
                                HAWB = row["HAWB"].ToString(),
                                DeliveryTerm = row["DeliveryTerm"].ToString(),
                                POL = row["POL"].ToString(),
                                POD = row["POD"].ToString(),
                                PKGS = decimal.Parse(row["PKGS"].ToString()),
                                Air_G_KG = decimal.Parse(row["Air_G_KG"].ToString()),
                                Air_C_KG = decimal.Parse(row["Air_C_KG"].ToString())
                            });
                            count = count + 1;
                        }
                    }
                }
                SaveAirJDFSBaoCaoExcelToFTP(ajaxGet4.get4, aList, bList);
            }
            #endregion

            #region Báo cáo nội bộ AIR KN
            // Two codes share this branch, so KN and KN.LG get the same mapping, record type and
            // save routine. get3 is still passed unchanged to the parameter call above.
            if (ajaxGet4.get3 == "KN" || ajaxGet4.get3 == "KN.LG")
            {
                List<KN> aList = new List<KN>();

                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "BANG_KE_DICH_VU_HANG_KHONG", "swp", pr.pname, pr.pvalue);
                if (ds.Tables.Count != 0)
                {
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // Every time column here goes through returnTimeSpan instead of
                            // TimeSpan.Parse, and SoKien and TrongLuong stay text. The mapping has
                            // no direct int, decimal or TimeSpan parse; only the column lookups
                            // and the helpers can still throw. The NhapKho_ properties read the
                            // unprefixed columns NgayRoiNhaMay, GioRoiNhaMay, NhaMayLayHang and
                            // TuyenDuong.
                            aList.Add(new KN
                            {
                                MAWB = row["MAWB"].ToString(),
                                HBL = row["HBL"].ToString(),
                                ChuyenBay = row["ChuyenBay"].ToString(),
                                NgayBayBK = returnDateTime(row["NgayBayBK"].ToString(), "d"),
                                GioBayBK = returnTimeSpan(row["GioBayBK"].ToString()),
                                SoKien = row["SoKien"].ToString(),
                                TrongLuong = row["TrongLuong"].ToString(),
                                TimeIn = returnDateTime(row["TimeIn"].ToString(), "d"),
                                GioLamSLI = returnTimeSpan(row["GioLamSLI"].ToString()),
                                NgayLamSLI = returnDateTime(row["NgayLamSLI"].ToString(), "d"),
                                GioXuat = returnTimeSpan(row["GioXuat"].ToString()),
                                NgayXuat = returnDateTime(row["NgayXuat"].ToString(), "d"),
                                GioXuat2 = returnTimeSpan(row["GioXuat2"].ToString()),
                                NgayXuat2 = returnDateTime(row["NgayXuat2"].ToString(), "d"),
                                CD = row["CD"].ToString(),
                                MaPV = row["MaPV"].ToString(),
                                MaKho = row["MaKho"].ToString(),
                                FWD = row["FWD"].ToString(),
                                GhiChuMaWB = row["GhiChuMaWB"].ToString(),
                                Factory = row["Factory"].ToString(),
                                NgayDenNoKia = returnDateTime(row["NgayDenNoKia"].ToString(), "d"),
                                GioDenNoKia = returnTimeSpan(row["GioDenNoKia"].ToString()),
                                NhapKho_NgayRoiNhaMay = returnDateTime(row["NgayRoiNhaMay"].ToString(), "d"),
                                NhapKho_GioRoiNhaMay = returnTimeSpan(row["GioRoiNhaMay"].ToString()),
                                NhapKho_NhaMayLayHang = row["NhaMayLayHang"].ToString(),
                                NhapKho_TuyenDuong = row["TuyenDuong"].ToString(),
                            });
                        }
                    }
                }

                SaveAirKNBaoCaoExcelToFTP(ajaxGet4.get4, aList);
            }
            #endregion

            #region Báo cáo nội bộ AIR TORTEDEX
            // TORTEDEX is single-sheet. Its layout has no Invoice, DVTraHangCode or NCTS_Fee.
            if (ajaxGet4.get3 == "TORTEDEX")
            {
                List<AIR_TORTEDEX_IMP> aList = new List<AIR_TORTEDEX_IMP>();

                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "BANG_KE_DICH_VU_HANG_KHONG", "swp", pr.pname, pr.pvalue);
                // count numbers the single TORTEDEX list from 1. There is no second table to reset
                // it for.
                int count = 1;
                if (ds.Tables.Count != 0)
                {
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // The numeric columns follow the same int.Parse and decimal.Parse
                            // rules as DRAREMEX.
                            aList.Add(new AIR_TORTEDEX_IMP
                            {
                                No = count,
                                MAWB = row["MAWB"].ToString(),
                                HAWB = row["HAWB"].ToString(),
                                ChuyenBayTT = row["ChuyenBayTT"].ToString(),
                                NgayBayTT = returnDateTime(row["NgayBayTT"].ToString(), "d"),
                                GioBayTT = TimeSpan.Parse(row["GioBayTT"].ToString()),
                                NgayXuat = returnDateTime(row["NgayXuat"].ToString(), "d"),
                                GioXuat = TimeSpan.Parse(row["GioXuat"].ToString()),
                                SoKienThuc = int.Parse(row["SoKienThuc"].ToString()),
                                SoCanThuc = decimal.Parse(row["SoCanThuc"].ToString()),
                                Code = row["Code"].ToString(),
                                MaGiaoHang = row["MaGiaoHang"].ToString(),
                                TachBill = row["TachBill"].ToString().ToUpper(),
                                MaKho = row["MaKho"].ToString(),
                                StorageDayBefore = int.Parse(row["StorageDayBefore"].ToString()),
                                MaPhieuGiaoHang = int.Parse(row["MaPhieuGiaoHang"].ToString()),
                                TaiTrong = row["TaiTrong"].ToString(),
                                GhiChu = row["GhiChu"].ToString(),
                                Facility = decimal.Parse(row["Facility"].ToString()),
                                SplitHAWB = decimal.Parse(row["SplitHAWB"].ToString()),
                                StorageCharge = decimal.Parse(row["StorageCharge"].ToString()),
                                ReMark = row["ReMark"].ToString(),
                                CM = row["CM"].ToString()
                            });
                            count = count + 1;
                        }
                    }
                }
                SaveAirTORTEDEXBaoCaoExcelToFTP(ajaxGet4.get4, aList);
            }
            #endregion

            #region Báo cáo nội bộ AIR CNCITM
            // CNC.ITM has two lists. Its main layout is the CALVETO.ITM one plus CM, so the
            // procedure must return both NguoiNhanTrenMAWB and CM for this code.
            if (ajaxGet4.get3 == "CNC.ITM")
            {
                List<AIR_CNCITM_IMP> aList = new List<AIR_CNCITM_IMP>();
                List<AIR_CNCITM_AIRMOBILE> bList = new List<AIR_CNCITM_AIRMOBILE>();

                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "BANG_KE_DICH_VU_HANG_KHONG", "swp", pr.pname, pr.pvalue);
                int count = 1;

                if (ds.Tables.Count != 0)
                {
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            aList.Add(new AIR_CNCITM_IMP
                            {
                                No = count,
                                MAWB = row["MAWB"].ToString(),
                                HAWB = row["HAWB"].ToString(),
                                ChuyenBayTT = row["ChuyenBayTT"].ToString(),
                                NgayBayTT = returnDateTime(row["NgayBayTT"].ToString(), "d"),
                                GioBayTT = TimeSpan.Parse(row["GioBayTT"].ToString()),
                                NgayXuat = returnDateTime(row["NgayXuat"].ToString(), "d"),
                                GioXuat = TimeSpan.Parse(row["GioXuat"].ToString()),
                                SoKienThuc = int.Parse(row["SoKienThuc"].ToString()),
                                SoCanThuc = decimal.Parse(row["SoCanThuc"].ToString()),
                                Code = row["Code"].ToString(),
                                MaGiaoHang = row["MaGiaoHang"].ToString(),
                                TachBill = row["TachBill"].ToString().ToUpper(),
                                MaKho = row["MaKho"].ToString(),
                                StorageDayBefore = int.Parse(row["StorageDayBefore"].ToString()),
                                MaPhieuGiaoHang = int.Parse(row["MaPhieuGiaoHang"].ToString()),
                                TaiTrong = row["TaiTrong"].ToString(),
                                GhiChu = row["GhiChu"].ToString(),
                                Facility = decimal.Parse(row["Facility"].ToString()),
                                SplitHAWB = decimal.Parse(row["SplitHAWB"].ToString()),
                                StorageCharge = decimal.Parse(row["StorageCharge"].ToString()),
                                Invoice = row["Invoice"].ToString(),
                                DVTraHangCode = row["DVTraHangCode"].ToString(),
                                SoToKhai = row["SoToKhai"].ToString(),
                                NCTS_Fee = row["NCTS_Fee"].ToString(),
                                NguoiNhanTrenMAWB = row["NguoiNhanTrenMAWB"].ToString(),
                                CM = row["CM"].ToString()
                            });
                            count = count + 1;
                        }
                    }

                    // Tables[1] is indexed directly once a table exists, the same precondition as
                    // the other two-list branches.
                    if (ds.Tables[1].Rows.Count != 0)
                    {
                        count = 1;
                        foreach (DataRow row in ds.Tables[1].Rows)
                        {
                            bList.Add(new AIR_CNCITM_AIRMOBILE
                            {
                                No = count,
                                _Type = row["_Type"].ToString(),
                                _By = row["_By"].ToString(),
                                NgayXuatKho = returnDateTime(row["NgayXuatKho"].ToString(), "d"),
                                Shipper = row["Shipper"].ToString(),
                                InvoiceNo = row["InvoiceNo"].ToString(),
                                MAWB = row["MAWB"].ToString(),
                                HAWB = row["HAWB"].ToString(),
                                DeliveryTerm = row["DeliveryTerm"].ToString(),
                                POL = row["POL"].ToString(),
                                POD = row["POD"].ToString(),
                                PKGS = decimal.Parse(row["PKGS"].ToString()),
                                Air_G_KG = decimal.Parse(row["Air_G_KG"].ToString()),
                                Air_C_KG = decimal.Parse(row["Air_C_KG"].ToString())
                            });
                            count = count + 1;
                        }
                    }
                }

                SaveAirCNCITMBaoCaoExcelToFTP(ajaxGet4.get4, aList, bList);
            }
            #endregion

            // This is reached after whichever branch matched, or directly when none did. The
            // caller cannot tell from this value which report, if any, was saved.
            return "ok";
        }
        #endregion

    }
}

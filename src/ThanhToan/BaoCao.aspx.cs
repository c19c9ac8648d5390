/*
 * Builds per-customer logistics service statements as Excel files and uploads them to an FTP
 * folder, all driven by one AJAX page method. ReLogisticsBaoCao passes the customer key and two
 * filter values to a stored procedure. It maps the first result table into a record list whose
 * layout depends on the customer key. It then hands that list, together with the requested file
 * name, to the matching Save_..._BaoCaoExcelToFTP method. The MAPLE save method builds its
 * workbook through Create_LOGISTICS_MAPLE_BaoCaoExcelFile and writes the bytes under BAOCAO/ using
 * the shared ftp, user and pass settings. Small helpers at the end turn column text into nullable
 * dates and times, and round decimals up.
 */
using System;
using System.Data;

namespace IXROLIX.ThanhToan
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Net;
    using IXROLIX.cs;
    using OfficeOpenXml;

    public partial class BaoCao : System.Web.UI.Page
    {
        #region khai_bao
        /// <summary>
        /// The SIUD and the FTP settings are static and shared by every request to this page;
        /// storeName and excel_temp are [ThreadStatic], so each request thread has its own.
        /// </summary>
        static SIUD siud = new SIUD();
        [ThreadStatic] static string storeName;
        [ThreadStatic] static string excel_temp;
        #endregion               

        #region load_du_lieu

        /// <summary>
        /// Exposed as an ASP.NET page method: clients post a JSON body that binds to ajaxGet4, and
        /// the string result comes back serialized as JSON. get3 is both the first stored-procedure
        /// parameter and the switch key, and get4 becomes the output file name. The method returns
        /// "OK" whenever it finishes, whether or not a file was written. Parse, database and FTP
        /// failures reach the caller as exceptions instead.
        /// </summary>
        [System.Web.Services.WebMethod]        
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string ReLogisticsBaoCao(HamDungChung.ajaxGet4 ajaxGet4)
        {            
            // One list is created up front for each record layout, but only the list belonging to
            // the matched case is filled. The EI list is shared by the EI, EI.SEA, EI.AIR,
            // EI.TRUCK and DRE cases.
            List<LOGISTICS_MAPLE> l_LOGISTICS_MAPLE = new List<LOGISTICS_MAPLE>();
            List<LOGISTICS_LANNOTOR> l_LOGISTICS_LANNOTOR = new List<LOGISTICS_LANNOTOR>();
            List<LOGISTICS_EI> l_LOGISTICS_EI = new List<LOGISTICS_EI>();
            List<LOGISTICS_ALRATRA> l_LOGISTICS_ALRATRA = new List<LOGISTICS_ALRATRA>();
            List<LOGISTICS_JALTALOR> l_LOGISTICS_JALTALOR = new List<LOGISTICS_JALTALOR>();
            List<LOGISTICS_RAM> l_LOGISTICS_RAM = new List<LOGISTICS_RAM>();
            List<LOGISTICS_CALVETO> l_LOGISTICS_CALVETO = new List<LOGISTICS_CALVETO>();
            List<LOGISTICS_ZENLALOR> l_LOGISTICS_ZENLALOR = new List<LOGISTICS_ZENLALOR>();
            List<NgayLe> l_NgayLe = new List<NgayLe>();

            // The THANHTOAN_BAOCAO_CUSTOMER call fills pr.pname and pr.pvalue, which ScripSIUD
            // then receives together, so it must run first. Note the argument order: get3, get1,
            // get2.
            Pr pr = new Pr();
            pr.THANHTOAN_BAOCAO_CUSTOMER(ajaxGet4.get3, ajaxGet4.get1, ajaxGet4.get2);

            // Runs BANG_KE_DICH_VU_LOGISTICS on the CARGO connection through the shared siud
            // instance. Table 0 holds the detail rows for every customer, and table 1 is read only
            // by the MPL case.
            System.Data.DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "BANG_KE_DICH_VU_LOGISTICS", "swp", pr.pname, pr.pvalue);

            // When the procedure returns no tables, nothing is built or uploaded, and the method
            // still returns "OK".
            if (ds.Tables.Count > 0)
            {
                // The key must match a case exactly, since the comparison is ordinal and
                // case-sensitive. An unknown key, "CYVEVO" and "default" all produce no file.
                switch (ajaxGet4.get3)
                {
                    case "MPL":
                        // Rows keep the procedure's order, and No is the 1-based position, so the
                        // third row gets No = 3. Text columns are trimmed, and a DBNull value
                        // becomes an empty string through ToString.
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            // TrongLuong is parsed with decimal.Parse under the current culture.
                            // An empty or non-numeric value throws FormatException and aborts the
                            // whole request. A value such as "12.5" parses as twelve and a half
                            // only where the culture's decimal separator is a dot.
                            l_LOGISTICS_MAPLE.Add(new LOGISTICS_MAPLE
                            {
                                No = i + 1,
                                SoVanDon = ds.Tables[0].Rows[i]["SoVanDon"].ToString().Trim(),
                                SoHoaDon = ds.Tables[0].Rows[i]["SoHoaDon"].ToString().Trim(),
                                SoContainer = ds.Tables[0].Rows[i]["SoContainer"].ToString().Trim(),
                                MethodOfTrans = ds.Tables[0].Rows[i]["MethodOfTrans"].ToString().Trim(),
                                Type = ds.Tables[0].Rows[i]["Type"].ToString().Trim(),
                                Service = ds.Tables[0].Rows[i]["Service"].ToString().Trim(),
                                TruckCode = decimal.Parse(ds.Tables[0].Rows[i]["TrongLuong"].ToString().Trim()),
                                SoToKhai = ds.Tables[0].Rows[i]["SoToKhai"].ToString().Trim(),
                                LoaiHinhToKhai = ds.Tables[0].Rows[i]["LoaiHinhToKhai"].ToString().Trim(),
                                GioThongQuan = returnTimeSpan(ds.Tables[0].Rows[i]["GioThongQuan"].ToString().Trim()),
                                NgayThongQuan = returnDateTime(ds.Tables[0].Rows[i]["NgayThongQuan"].ToString().Trim(), "d"),
                                GioLamGiamSatHaiQuan = returnTimeSpan(ds.Tables[0].Rows[i]["GioLamGiamSatHaiQuan"].ToString().Trim()),
                                NgayLamGiamSatHaiQuan = returnDateTime(ds.Tables[0].Rows[i]["NgayLamGiamSatHaiQuan"].ToString().Trim(), "d"),
                                NgayGioDenNhaMay = returnDateTime(ds.Tables[0].Rows[i]["NgayGioDenNhaMay"].ToString().Trim(), "dt"),
                                NgayGioGiaoHang = returnDateTime(ds.Tables[0].Rows[i]["NgayGioGiaoHang"].ToString().Trim(), "dt"),
                                GhiChu = ds.Tables[0].Rows[i]["GhiChu"].ToString().Trim(),

                                NgayGiaoHang_Text = ds.Tables[0].Rows[i]["NgayGiaoHang_Text"].ToString().Trim(),
                                BienKiemSoat = ds.Tables[0].Rows[i]["BienKiemSoat"].ToString().Trim(),
                                TrongLuong = decimal.Parse(ds.Tables[0].Rows[i]["TrongLuong"].ToString().Trim()),
                                MAWB = ds.Tables[0].Rows[i]["MAWB"].ToString().Trim(),
                                KhachHang = ds.Tables[0].Rows[i]["KhachHang"].ToString().Trim(),
                                DonViVanChuyen = ds.Tables[0].Rows[i]["DonViVanChuyen"].ToString().Trim(),
                                Tuyen = ds.Tables[0].Rows[i]["Tuyen"].ToString().Trim()
                            });
                        }

                        // The holiday table is optional. The Tables.Count check keeps Tables[1]
                        // from throwing when the procedure returns a single table, and in that
                        // case an empty holiday list goes to the save method.
                        if (ds.Tables.Count > 1)
                        {
                            if (ds.Tables[1].Rows.Count > 0)
                            {
                                for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                                {
                                    // Each holiday keeps its ID and description as trimmed text,
                                    // while Ngay goes through returnDateTime in "d" mode like the
                                    // other date-only columns.
                                    l_NgayLe.Add(new NgayLe
                                    {
                                        ID = ds.Tables[1].Rows[i]["ID"].ToString().Trim(),
                                        Ngay = returnDateTime(ds.Tables[1].Rows[i]["Ngay"].ToString().Trim(), "d"),
                                        DienGiai = ds.Tables[1].Rows[i]["DienGiai"].ToString().Trim()
                                    });
                                }
                            }
                        }

                        // MAPLE is the only layout whose save method also receives the holiday
                        // list.
                        Save_LOGISTICS_MAPLE_BaoCaoExcelToFTP(ajaxGet4.get4, l_LOGISTICS_MAPLE, l_NgayLe);

                        break;
                    case "LANNOTOR":
                        // Numbering and trimming follow the MPL case, but no weight is parsed
                        // here, so this layout has no numeric parse that can fail.
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            // TruckCode is the first three characters of the trimmed Service text,
                            // or the whole text when it is shorter. So "ABCDE" gives "ABC", "AB"
                            // stays "AB", and an empty Service gives an empty code. The Length
                            // check is what keeps Substring(0, 3) from throwing
                            // ArgumentOutOfRangeException.
                            l_LOGISTICS_LANNOTOR.Add(new LOGISTICS_LANNOTOR
                            {
                                No = i + 1,
                                SoVanDon = ds.Tables[0].Rows[i]["SoVanDon"].ToString().Trim(),
                                SoHoaDon = ds.Tables[0].Rows[i]["SoHoaDon"].ToString().Trim(),
                                SoContainer = ds.Tables[0].Rows[i]["SoContainer"].ToString().Trim(),
                                MethodOfTrans = ds.Tables[0].Rows[i]["MethodOfTrans"].ToString().Trim(),
                                Type = ds.Tables[0].Rows[i]["Type"].ToString().Trim(),
                                Service = ds.Tables[0].Rows[i]["Service"].ToString().Trim(),
                                TruckCode = ds.Tables[0].Rows[i]["Service"].ToString().Trim().Length >= 3 ? ds.Tables[0].Rows[i]["Service"].ToString().Trim().Substring(0, 3) : ds.Tables[0].Rows[i]["Service"].ToString().Trim(),
                                SoToKhai = ds.Tables[0].Rows[i]["SoToKhai"].ToString().Trim(),
                                LoaiHinhToKhai = ds.Tables[0].Rows[i]["LoaiHinhToKhai"].ToString().Trim(),
                                GioThongQuan = returnTimeSpan(ds.Tables[0].Rows[i]["GioThongQuan"].ToString().Trim()),
                                NgayThongQuan = returnDateTime(ds.Tables[0].Rows[i]["NgayThongQuan"].ToString().Trim(), "d"),
                                GioLamGiamSatHaiQuan = returnTimeSpan(ds.Tables[0].Rows[i]["GioLamGiamSatHaiQuan"].ToString().Trim()),
                                NgayLamGiamSatHaiQuan = returnDateTime(ds.Tables[0].Rows[i]["NgayLamGiamSatHaiQuan"].ToString().Trim(), "d"),
                                GhiChu = ds.Tables[0].Rows[i]["GhiChu"].ToString().Trim()
                            });
                        }

                        // Unlike MPL, this layout reads no holiday table.
                        Save_LOGISTICS_LANNOTOR_BaoCaoExcelToFTP(ajaxGet4.get4, l_LOGISTICS_LANNOTOR);
                        break;
                    case "CYVEVO":
                        break;
                    case "EI":
                        // EI-family values are stored untrimmed, except the two date-time columns,
                        // which are trimmed before parsing in "dt" mode. Pcs and Gw stay as text,
                        // so no numeric parse can fail in this case.
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            // Plain EI records carry KhoTraHang but not DonViVanChuyen.
                            l_LOGISTICS_EI.Add(new LOGISTICS_EI
                            {
                                NO = i + 1,
                                AWB = ds.Tables[0].Rows[i]["AWB"].ToString(),
                                ContainerNo = ds.Tables[0].Rows[i]["ContainerNo"].ToString(),
                                SoToKhai = ds.Tables[0].Rows[i]["SoToKhai"].ToString(),
                                LoaiHinhToKhai = ds.Tables[0].Rows[i]["LoaiHinhToKhai"].ToString(),
                                Tuyen = ds.Tables[0].Rows[i]["Tuyen"].ToString(),
                                Type = ds.Tables[0].Rows[i]["Type"].ToString(),
                                MethodOfTrans = ds.Tables[0].Rows[i]["MethodOfTrans"].ToString(),
                                Service = ds.Tables[0].Rows[i]["Service"].ToString(),
                                Pcs = ds.Tables[0].Rows[i]["Pcs"].ToString(),
                                Gw = ds.Tables[0].Rows[i]["Gw"].ToString(),
                                NgayGioDenNhaMay = returnDateTime(ds.Tables[0].Rows[i]["NgayGioDenNhaMay"].ToString().Trim(), "dt"),
                                NgayGioGiaoHang = returnDateTime(ds.Tables[0].Rows[i]["NgayGioGiaoHang"].ToString().Trim(), "dt"),
                                BienKiemSoat = ds.Tables[0].Rows[i]["BienKiemSoat"].ToString(),
                                GhiChu = ds.Tables[0].Rows[i]["GhiChu"].ToString(),
                                KhoTraHang = ds.Tables[0].Rows[i]["KhoTraHang"].ToString()
                                
                            });
                        }

                        // The EI variants differ only in which columns they copy and which save
                        // method they call. All of them fill the same l_LOGISTICS_EI list.
                        Save_LOGISTICS_EI_BaoCaoExcelToFTP(ajaxGet4.get4, l_LOGISTICS_EI);
                        break;
                    case "EI.SEA":
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            // EI.SEA copies DonViVanChuyen in place of KhoTraHang.
                            l_LOGISTICS_EI.Add(new LOGISTICS_EI
                            {
                                NO = i + 1,
                                AWB = ds.Tables[0].Rows[i]["AWB"].ToString(),
                                ContainerNo = ds.Tables[0].Rows[i]["ContainerNo"].ToString(),
                                SoToKhai = ds.Tables[0].Rows[i]["SoToKhai"].ToString(),
                                LoaiHinhToKhai = ds.Tables[0].Rows[i]["LoaiHinhToKhai"].ToString(),
                                Tuyen = ds.Tables[0].Rows[i]["Tuyen"].ToString(),
                                Type = ds.Tables[0].Rows[i]["Type"].ToString(),
                                MethodOfTrans = ds.Tables[0].Rows[i]["MethodOfTrans"].ToString(),
                                Service = ds.Tables[0].Rows[i]["Service"].ToString(),
                                Pcs = ds.Tables[0].Rows[i]["Pcs"].ToString(),
                                Gw = ds.Tables[0].Rows[i]["Gw"].ToString(),
                                NgayGioDenNhaMay = returnDateTime(ds.Tables[0].Rows[i]["NgayGioDenNhaMay"].ToString().Trim(), "dt"),
                                NgayGioGiaoHang = returnDateTime(ds.Tables[0].Rows[i]["NgayGioGiaoHang"].ToString().Trim(), "dt"),
                                BienKiemSoat = ds.Tables[0].Rows[i]["BienKiemSoat"].ToString(),
                                GhiChu = ds.Tables[0].Rows[i]["GhiChu"].ToString(),
                                DonViVanChuyen = ds.Tables[0].Rows[i]["DonViVanChuyen"].ToString()
                            });
                        }

                        Save_LOGISTICS_EI_SEA_BaoCaoExcelToFTP(ajaxGet4.get4, l_LOGISTICS_EI);
                        break;
                    // EI.AIR maps exactly the same columns as EI.SEA; only the save method
                    // differs.
                    case "EI.AIR":
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            l_LOGISTICS_EI.Add(new LOGISTICS_EI
                            {
                                NO = i + 1,
                                AWB = ds.Tables[0].Rows[i]["AWB"].ToString(),
                                ContainerNo = ds.Tables[0].Rows[i]["ContainerNo"].ToString(),
                                SoToKhai = ds.Tables[0].Rows[i]["SoToKhai"].ToString(),
                                LoaiHinhToKhai = ds.Tables[0].Rows[i]["LoaiHinhToKhai"].ToString(),
                                Tuyen = ds.Tables[0].Rows[i]["Tuyen"].ToString(),
                                Type = ds.Tables[0].Rows[i]["Type"].ToString(),
                                MethodOfTrans = ds.Tables[0].Rows[i]["MethodOfTrans"].ToString(),
                                Service = ds.Tables[0].Rows[i]["Service"].ToString(),
                                Pcs = ds.Tables[0].Rows[i]["Pcs"].ToString(),
                                Gw = ds.Tables[0].Rows[i]["Gw"].ToString(),
                                NgayGioDenNhaMay = returnDateTime(ds.Tables[0].Rows[i]["NgayGioDenNhaMay"].ToString().Trim(), "dt"),
                                NgayGioGiaoHang = returnDateTime(ds.Tables[0].Rows[i]["NgayGioGiaoHang"].ToString().Trim(), "dt"),
                                BienKiemSoat = ds.Tables[0].Rows[i]["BienKiemSoat"].ToString(),
                                GhiChu = ds.Tables[0].Rows[i]["GhiChu"].ToString(),
                                DonViVanChuyen = ds.Tables[0].Rows[i]["DonViVanChuyen"].ToString()
                            });
                        }

                        Save_LOGISTICS_EI_AIR_BaoCaoExcelToFTP(ajaxGet4.get4, l_LOGISTICS_EI);
                        break;
                    // EI.TRUCK is the only EI variant that copies both DonViVanChuyen and
                    // KhoTraHang.
                    case "EI.TRUCK":
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            l_LOGISTICS_EI.Add(new LOGISTICS_EI
                            {
                                NO = i + 1,
                                AWB = ds.Tables[0].Rows[i]["AWB"].ToString(),
                                ContainerNo = ds.Tables[0].Rows[i]["ContainerNo"].ToString(),
                                SoToKhai = ds.Tables[0].Rows[i]["SoToKhai"].ToString(),
                                LoaiHinhToKhai = ds.Tables[0].Rows[i]["LoaiHinhToKhai"].ToString(),
                                Tuyen = ds.Tables[0].Rows[i]["Tuyen"].ToString(),
                                Type = ds.Tables[0].Rows[i]["Type"].ToString(),
                                MethodOfTrans = ds.Tables[0].Rows[i]["MethodOfTrans"].ToString(),
                                Service = ds.Tables[0].Rows[i]["Service"].ToString(),
                                Pcs = ds.Tables[0].Rows[i]["Pcs"].ToString(),
                                Gw = ds.Tables[0].Rows[i]["Gw"].ToString(),
                                NgayGioDenNhaMay = returnDateTime(ds.Tables[0].Rows[i]["NgayGioDenNhaMay"].ToString().Trim(), "dt"),
                                NgayGioGiaoHang = returnDateTime(ds.Tables[0].Rows[i]["NgayGioGiaoHang"].ToString().Trim(), "dt"),
                                BienKiemSoat = ds.Tables[0].Rows[i]["BienKiemSoat"].ToString(),
                                GhiChu = ds.Tables[0].Rows[i]["GhiChu"].ToString(),
                                DonViVanChuyen = ds.Tables[0].Rows[i]["DonViVanChuyen"].ToString(),
                                KhoTraHang = ds.Tables[0].Rows[i]["KhoTraHang"].ToString()
                            });
                        }

                        Save_LOGISTICS_EI_TRUCK_BaoCaoExcelToFTP(ajaxGet4.get4, l_LOGISTICS_EI);
                        break;
                    // JALTALOR rows are merged by HAWB. Consecutive rows with the same HAWB
                    // collapse into one record, and their CD and LuongToKhai values are joined
                    // with underscores.
                    case "JALTALOR":
                        // s_HAWB_CH holds the HAWB of the record currently being extended. s_CD
                        // and s_LuongToKhai are only scratch copies used in the else branch.
                        string s_HAWB_CH = null, s_CD = "", s_LuongToKhai = "";

                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            // Each row is compared only with the previous row, so only adjacent
                            // duplicates merge. The HAWB sequence A, A, B, A yields three records:
                            // A, B, and A again. Rows must arrive ordered by HAWB for each HAWB to
                            // become a single record.
                            if (s_HAWB_CH != ds.Tables[0].Rows[i]["HAWB"].ToString())
                            {
                                // Remembering the HAWB before the record is added is what sends
                                // the following rows with the same HAWB into the else branch.
                                s_HAWB_CH = ds.Tables[0].Rows[i]["HAWB"].ToString();
                                // No is the row index plus one, not a record count, so merged rows
                                // leave gaps: rows A, A, B give No 1 and 3. Each NgayGio* column
                                // is read twice, once as a date and once as a time of day.
                                // SoKienThuc and SoCanThuc go through int.Parse and decimal.Parse,
                                // so an empty value throws. CD1 and LuongToKhai1 keep the first
                                // row's values, while CD2 and LuongToKhai2 start out equal to them
                                // and grow in the else branch.
                                l_LOGISTICS_JALTALOR.Add(new LOGISTICS_JALTALOR
                                {
                                    No = i + 1,
                                    MaTheoDoi = ds.Tables[0].Rows[i]["MaTheoDoi"].ToString(),
                                    Mawb = ds.Tables[0].Rows[i]["MAWB"].ToString(),
                                    Hawb = ds.Tables[0].Rows[i]["HAWB"].ToString(),
                                    ChuyenBay = ds.Tables[0].Rows[i]["ChuyenBayTT"].ToString(),

                                    NgayBay = returnDateTime(ds.Tables[0].Rows[i]["NgayGioBay"].ToString(), "d"),
                                    GioBay = returnTimeSpan(ds.Tables[0].Rows[i]["NgayGioBay"].ToString()),

                                    NgayXuat = returnDateTime(ds.Tables[0].Rows[i]["NgayGioXuat"].ToString(), "d"),
                                    GioXuat = returnTimeSpan(ds.Tables[0].Rows[i]["NgayGioXuat"].ToString()),

                                    SoKien = int.Parse(ds.Tables[0].Rows[i]["SoKienThuc"].ToString()),
                                    SoCan = decimal.Parse(ds.Tables[0].Rows[i]["SoCanThuc"].ToString()),
                                    Code = ds.Tables[0].Rows[i]["Code"].ToString(),
                                    TachBill = ds.Tables[0].Rows[i]["TachBill"].ToString().ToUpper(),

                                    NgayGiao = returnDateTime(ds.Tables[0].Rows[i]["NgayGioGiao"].ToString(), "d"),
                                    GioGiao = returnTimeSpan(ds.Tables[0].Rows[i]["NgayGioGiao"].ToString()),

                                    NgayGiaoXong = returnDateTime(ds.Tables[0].Rows[i]["NgayGioGiaoXong"].ToString(), "d"),
                                    GioGiaoXong = returnTimeSpan(ds.Tables[0].Rows[i]["NgayGioGiaoXong"].ToString()),

                                    MaKho = ds.Tables[0].Rows[i]["MaKho"].ToString(),
                                    Invoice = ds.Tables[0].Rows[i]["Invoice"].ToString(),

                                    CD1 = ds.Tables[0].Rows[i]["CD"].ToString(),
                                    LuongToKhai1 = ds.Tables[0].Rows[i]["LuongToKhai"].ToString(),

                                    CD2 = ds.Tables[0].Rows[i]["CD"].ToString(),
                                    LuongToKhai2 = ds.Tables[0].Rows[i]["LuongToKhai"].ToString(),
                                    NgayThongQuan = returnDateTime(ds.Tables[0].Rows[i]["NgayGioThongQuan"].ToString(), "d"),
                                    GioThongQuan = returnTimeSpan(ds.Tables[0].Rows[i]["NgayGioThongQuan"].ToString())
                                });
                            }
                            else
                            {
                                // At this point the list cannot be empty, because this branch runs
                                // only after a matching HAWB has already created an entry. The
                                // initial null never equals a row's HAWB, so the first row always
                                // creates an entry.
                                s_CD = l_LOGISTICS_JALTALOR[l_LOGISTICS_JALTALOR.Count - 1].CD2;
                                s_LuongToKhai = l_LOGISTICS_JALTALOR[l_LOGISTICS_JALTALOR.Count - 1].LuongToKhai2;

                                // For example, rows for HAWB A with CD values "X", "Y" and "Z"
                                // leave CD1 = "X" and CD2 = "X_Y_Z", and LuongToKhai2 is built the
                                // same way. An empty CD still adds a separator, so "X" followed by
                                // "" gives "X_".
                                l_LOGISTICS_JALTALOR[l_LOGISTICS_JALTALOR.Count - 1].CD2 = s_CD + "_" + ds.Tables[0].Rows[i]["CD"].ToString();
                                l_LOGISTICS_JALTALOR[l_LOGISTICS_JALTALOR.Count - 1].LuongToKhai2 = s_LuongToKhai + "_" + ds.Tables[0].Rows[i]["LuongToKhai"].ToString();
                            }
                        }

                        break;
                    // The KN.WNC key fills the LOGISTICS_ZENLALOR list and saves it through the
                    // KN_WNC method.
                    case "KN.WNC":
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            // LOGISTICS_ZENLALOR is filled from the same columns as the EI family
                            // except KhoTraHang.
                            l_LOGISTICS_ZENLALOR.Add(new LOGISTICS_ZENLALOR
                            {
                                NO = i + 1,
                                AWB = ds.Tables[0].Rows[i]["AWB"].ToString(),
                                ContainerNo = ds.Tables[0].Rows[i]["ContainerNo"].ToString(),
                                SoToKhai = ds.Tables[0].Rows[i]["SoToKhai"].ToString(),
                                LoaiHinhToKhai = ds.Tables[0].Rows[i]["LoaiHinhToKhai"].ToString(),
                                Tuyen = ds.Tables[0].Rows[i]["Tuyen"].ToString(),
                                Type = ds.Tables[0].Rows[i]["Type"].ToString(),
                                MethodOfTrans = ds.Tables[0].Rows[i]["MethodOfTrans"].ToString(),
                                Service = ds.Tables[0].Rows[i]["Service"].ToString(),
                                Pcs = ds.Tables[0].Rows[i]["Pcs"].ToString(),
                                Gw = ds.Tables[0].Rows[i]["Gw"].ToString(),
                                NgayGioDenNhaMay = returnDateTime(ds.Tables[0].Rows[i]["NgayGioDenNhaMay"].ToString().Trim(), "dt"),
                                NgayGioGiaoHang = returnDateTime(ds.Tables[0].Rows[i]["NgayGioGiaoHang"].ToString().Trim(), "dt"),
                                BienKiemSoat = ds.Tables[0].Rows[i]["BienKiemSoat"].ToString(),
                                GhiChu = ds.Tables[0].Rows[i]["GhiChu"].ToString(),
                                DonViVanChuyen = ds.Tables[0].Rows[i]["DonViVanChuyen"].ToString()
                            });
                        }

                        Save_LOGISTICS_KN_WNC_BaoCaoExcelToFTP(ajaxGet4.get4, l_LOGISTICS_ZENLALOR);
                        break;
                    // ALRATRA records copy neither DonViVanChuyen nor KhoTraHang.
                    case "ALRATRA":
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            l_LOGISTICS_ALRATRA.Add(new LOGISTICS_ALRATRA
                            {
                                NO = i + 1,
                                AWB = ds.Tables[0].Rows[i]["AWB"].ToString(),
                                ContainerNo = ds.Tables[0].Rows[i]["ContainerNo"].ToString(),
                                SoToKhai = ds.Tables[0].Rows[i]["SoToKhai"].ToString(),
                                LoaiHinhToKhai = ds.Tables[0].Rows[i]["LoaiHinhToKhai"].ToString(),
                                Tuyen = ds.Tables[0].Rows[i]["Tuyen"].ToString(),
                                Type = ds.Tables[0].Rows[i]["Type"].ToString(),
                                MethodOfTrans = ds.Tables[0].Rows[i]["MethodOfTrans"].ToString(),
                                Service = ds.Tables[0].Rows[i]["Service"].ToString(),
                                Pcs = ds.Tables[0].Rows[i]["Pcs"].ToString(),
                                Gw = ds.Tables[0].Rows[i]["Gw"].ToString(),
                                NgayGioDenNhaMay = returnDateTime(ds.Tables[0].Rows[i]["NgayGioDenNhaMay"].ToString().Trim(), "dt"),
                                NgayGioGiaoHang = returnDateTime(ds.Tables[0].Rows[i]["NgayGioGiaoHang"].ToString().Trim(), "dt"),
                                BienKiemSoat = ds.Tables[0].Rows[i]["BienKiemSoat"].ToString(),
                                GhiChu = ds.Tables[0].Rows[i]["GhiChu"].ToString()
                            });
                        }

                        Save_LOGISTICS_ALRATRA_BaoCaoExcelToFTP(ajaxGet4.get4, l_LOGISTICS_ALRATRA);
                        break;
                    // DRE reuses the LOGISTICS_EI layout with the same columns as EI.SEA and
                    // EI.AIR, but writes through its own save method.
                    case "DRE":
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            l_LOGISTICS_EI.Add(new LOGISTICS_EI
                            {
                                NO = i + 1,
                                AWB = ds.Tables[0].Rows[i]["AWB"].ToString(),
                                ContainerNo = ds.Tables[0].Rows[i]["ContainerNo"].ToString(),
                                SoToKhai = ds.Tables[0].Rows[i]["SoToKhai"].ToString(),
                                LoaiHinhToKhai = ds.Tables[0].Rows[i]["LoaiHinhToKhai"].ToString(),
                                Tuyen = ds.Tables[0].Rows[i]["Tuyen"].ToString(),
                                Type = ds.Tables[0].Rows[i]["Type"].ToString(),
                                MethodOfTrans = ds.Tables[0].Rows[i]["MethodOfTrans"].ToString(),
                                Service = ds.Tables[0].Rows[i]["Service"].ToString(),
                                Pcs = ds.Tables[0].Rows[i]["Pcs"].ToString(),
                                Gw = ds.Tables[0].Rows[i]["Gw"].ToString(),
                                NgayGioDenNhaMay = returnDateTime(ds.Tables[0].Rows[i]["NgayGioDenNhaMay"].ToString().Trim(), "dt"),
                                NgayGioGiaoHang = returnDateTime(ds.Tables[0].Rows[i]["NgayGioGiaoHang"].ToString().Trim(), "dt"),
                                BienKiemSoat = ds.Tables[0].Rows[i]["BienKiemSoat"].ToString(),
                                GhiChu = ds.Tables[0].Rows[i]["GhiChu"].ToString(),
                                DonViVanChuyen = ds.Tables[0].Rows[i]["DonViVanChuyen"].ToString()
                            });
                        }

                        Save_LOGISTICS_DRE_BaoCaoExcelToFTP(ajaxGet4.get4, l_LOGISTICS_EI);
                        break;
                    // RAM copies the EI.SEA column set into its own LOGISTICS_RAM type and saves
                    // through Save_LOGISTICS_RAM_AIR_BaoCaoExcelToFTP.
                    case "RAM":
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            l_LOGISTICS_RAM.Add(new LOGISTICS_RAM
                            {
                                NO = i + 1,
                                AWB = ds.Tables[0].Rows[i]["AWB"].ToString(),
                                ContainerNo = ds.Tables[0].Rows[i]["ContainerNo"].ToString(),
                                SoToKhai = ds.Tables[0].Rows[i]["SoToKhai"].ToString(),
                                LoaiHinhToKhai = ds.Tables[0].Rows[i]["LoaiHinhToKhai"].ToString(),
                                Tuyen = ds.Tables[0].Rows[i]["Tuyen"].ToString(),
                                Type = ds.Tables[0].Rows[i]["Type"].ToString(),
                                MethodOfTrans = ds.Tables[0].Rows[i]["MethodOfTrans"].ToString(),
                                Service = ds.Tables[0].Rows[i]["Service"].ToString(),
                                Pcs = ds.Tables[0].Rows[i]["Pcs"].ToString(),
                                Gw = ds.Tables[0].Rows[i]["Gw"].ToString(),
                                NgayGioDenNhaMay = returnDateTime(ds.Tables[0].Rows[i]["NgayGioDenNhaMay"].ToString().Trim(), "dt"),
                                NgayGioGiaoHang = returnDateTime(ds.Tables[0].Rows[i]["NgayGioGiaoHang"].ToString().Trim(), "dt"),
                                BienKiemSoat = ds.Tables[0].Rows[i]["BienKiemSoat"].ToString(),
                                GhiChu = ds.Tables[0].Rows[i]["GhiChu"].ToString(),
                                DonViVanChuyen = ds.Tables[0].Rows[i]["DonViVanChuyen"].ToString()
                            });
                        }

                        Save_LOGISTICS_RAM_AIR_BaoCaoExcelToFTP(ajaxGet4.get4, l_LOGISTICS_RAM);
                        break;
                    // CALVETO adds NgayGioDongHangXong, parsed in "dt" mode like the other two
                    // date-time columns.
                    case "CALVETO":
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            l_LOGISTICS_CALVETO.Add(new LOGISTICS_CALVETO
                            {
                                NO = i + 1,
                                AWB = ds.Tables[0].Rows[i]["AWB"].ToString(),
                                ContainerNo = ds.Tables[0].Rows[i]["ContainerNo"].ToString(),
                                SoToKhai = ds.Tables[0].Rows[i]["SoToKhai"].ToString(),
                                LoaiHinhToKhai = ds.Tables[0].Rows[i]["LoaiHinhToKhai"].ToString(),
                                Tuyen = ds.Tables[0].Rows[i]["Tuyen"].ToString(),
                                Type = ds.Tables[0].Rows[i]["Type"].ToString(),
                                MethodOfTrans = ds.Tables[0].Rows[i]["MethodOfTrans"].ToString(),
                                Service = ds.Tables[0].Rows[i]["Service"].ToString(),
                                Pcs = ds.Tables[0].Rows[i]["Pcs"].ToString(),
                                Gw = ds.Tables[0].Rows[i]["Gw"].ToString(),
                                NgayGioDenNhaMay = returnDateTime(ds.Tables[0].Rows[i]["NgayGioDenNhaMay"].ToString().Trim(), "dt"),
                                NgayGioGiaoHang = returnDateTime(ds.Tables[0].Rows[i]["NgayGioGiaoHang"].ToString().Trim(), "dt"),
                                NgayGioDongHangXong = returnDateTime(ds.Tables[0].Rows[i]["NgayGioDongHangXong"].ToString().Trim(), "dt"),
                                BienKiemSoat = ds.Tables[0].Rows[i]["BienKiemSoat"].ToString(),
                                GhiChu = ds.Tables[0].Rows[i]["GhiChu"].ToString(),
                                DonViVanChuyen = ds.Tables[0].Rows[i]["DonViVanChuyen"].ToString()

                            });
                        }

                        Save_LOGISTICS_CALVETO_AIR_BaoCaoExcelToFTP(ajaxGet4.get4, l_LOGISTICS_CALVETO);
                        break;
                    default:
                        break;
                }
            }

            return "OK";
        }

        /// <summary>
        /// Builds the MAPLE workbook in memory and uploads it as &lt;filename&gt;.xlsx into the
        /// BAOCAO folder under the ftp base address, signing in with the user and pass credentials.
        /// A file-name or FTP failure is thrown to ReLogisticsBaoCao and from there to the AJAX
        /// caller.
        /// </summary>
        public static void Save_LOGISTICS_MAPLE_BaoCaoExcelToFTP(string filename, List<LOGISTICS_MAPLE> l_LOGISTICS_MAPLE, List<NgayLe> ngayLes)
        {
            // Rejects names containing any character from Path.GetInvalidFileNameChars. That set
            // includes '/', so the name cannot add a directory level under BAOCAO/. A null name
            // passes the check and concatenates as empty text, giving "BAOCAO/.xlsx".
            if (filename != null && filename.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                // The check runs before the workbook is built, so an invalid name costs no Excel
                // work.
                throw new ArgumentException("Invalid file name.", "filename");
            }

            // The using block disposes the workbook stream after the upload, whether the upload
            // succeeds or throws.
            using (Stream stream = Create_LOGISTICS_MAPLE_BaoCaoExcelFile(l_LOGISTICS_MAPLE, ngayLes))
            {
                // The upload reads through memoryStream, so the builder must return a
                // MemoryStream. Any other stream type makes the cast yield null, and ToArray then
                // throws NullReferenceException.
                MemoryStream memoryStream = stream as MemoryStream;

                try
                {
                    // The URI is the ftp base plus "BAOCAO/" plus the name, so the base must end
                    // with a slash. A name of "BK_01" gives ftp + "BAOCAO/BK_01.xlsx".
                    FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    ftpRequest.Method = System.Net.WebRequestMethods.Ftp.UploadFile;
                    ftpRequest.Credentials = new NetworkCredential(user, pass);
                    // ContentLength is the full byte count of the workbook, which matches the
                    // buffer written below.
                    ftpRequest.ContentLength = stream.Length;
                    ftpRequest.UsePassive = true;
                    // Binary mode sends the xlsx bytes unchanged; ASCII mode could rewrite
                    // line-ending bytes inside the zip package.
                    ftpRequest.UseBinary = true;
                    ftpRequest.ServicePoint.ConnectionLimit = (int)stream.Length;
                    ftpRequest.EnableSsl = false;

                    using (System.IO.Stream s = ftpRequest.GetRequestStream())
                    {
                        // ToArray copies the whole buffer regardless of the stream's current
                        // Position, so no rewind is needed after the workbook was written.
                        byte[] buffer = memoryStream.ToArray();
                        s.Write(buffer, 0, buffer.Length);
                        s.Close();
                    }

                    // Getting the response completes the transfer and surfaces a server rejection
                    // as a WebException. Closing the response releases the FTP connection.
                    FtpWebResponse ftpWebResponse = (FtpWebResponse)ftpRequest.GetResponse();
                    ftpWebResponse.Close();

                }
                catch (WebException ex)
                {
                    // Re-thrown as a plain Exception whose message is the FTP server's status
                    // description when a response exists, and the WebException message otherwise.
                    // The original exception stays as InnerException, and exceptions of other
                    // types pass through unchanged.
                    throw new Exception((ex.Response as FtpWebResponse) != null ? (ex.Response as FtpWebResponse).StatusDescription : ex.Message, ex);
                }
            }
        }
        #endregion

        #region Ham dung chung
        // The date helpers are QuanLyPOD's.
        public static DateTime? returnDateTime(string dt, string type) => QuanLyPOD.returnDateTime(dt, type);
        public static string[] returnDateTimeddMMyyyy(string dt) => QuanLyPOD.returnDateTimeddMMyyyy(dt);
        public static string convert2ChuSo(string string1chu) => QuanLyPOD.convert2ChuSo(string1chu);
        /// <summary>
        /// The JALTALOR case hands the same full date-time text to both returnDateTime and this
        /// helper to split one column into date and time fields.
        /// </summary>
        public static TimeSpan? returnTimeSpan(string dt) => QuanLyPOD.returnTimeSpan(dt);
        /// <summary>
        /// Rounds toward positive infinity to a whole number: 2.1 gives 3 and 5 stays 5. A negative
        /// value such as -2.1 gives -2, because Ceiling moves negatives toward zero.
        /// </summary>
        public static decimal AlwayRoundUp(decimal value)
        {
            return Math.Ceiling(value);
        }
        #endregion
    }
}

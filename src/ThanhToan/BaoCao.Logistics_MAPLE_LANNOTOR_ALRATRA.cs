/*
 * Builds logistics billing reports as Excel workbooks with EPPlus and uploads them over FTP. Each
 * Create_ method downloads an .xlsx template from the BAOCAO/TEMP folder under the class's ftp
 * address, fills the template's first worksheet, saves the package and returns its stream. Each
 * Save_ method gets that stream from its matching Create_ method and uploads the bytes to
 * BAOCAO/filename.xlsx. The MAPLE report works record by record: it groups adjacent records that
 * share a SoVanDon and prices each row from fixed unit rates. The LANNOTOR and ALRATRA reports
 * copy their lists straight into the sheet with LoadFromCollection.
 */
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
using Newtonsoft.Json;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace IXROLIX.ThanhToan
{
    public partial class BaoCao : System.Web.UI.Page
    {
        /// <summary>
        /// Writes one sheet row per record, from row 14 down, in list order. Records of the same
        /// SoVanDon must be adjacent, because a group ends as soon as a record's SoVanDon differs
        /// from the one before it. Column A gets the running group number and column B the
        /// SoVanDon, on each group's first row only. Columns Q, S and X are priced per row, while
        /// column P is filled only when a group is closed.
        /// </summary>
        static Stream Create_LOGISTICS_MAPLE_BaoCaoExcelFile(List<LOGISTICS_MAPLE> l_LOGISTICS_MAPLE, List<NgayLe> ngayLes)
        {
            System.Net.WebClient request = new System.Net.WebClient();
            string url = "";
            byte[] fileData = null;
            string path = "BAOCAO/TEMP";
            // Template downloads authenticate with the FTPUsername and FTPPassword app settings,
            // not with the user and pass values that the upload methods use.
            request.Credentials = new System.Net.NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            url = ftp + path + "/" + "LOGISTICS_MAPLE.xlsx";
            try
            {
                fileData = request.DownloadData(url);
            }
            catch (System.Net.WebException e)
            {
             
            }

            // The package is opened on the downloaded template bytes, so the template's existing
            // content is kept and the report is written on top of it.
            using (ExcelPackage p = new ExcelPackage(new MemoryStream(fileData)))
            {
                p.Workbook.Properties.Author = "TARO";
                p.Workbook.Properties.Title = "";
                p.Workbook.Properties.Comments = "";
                // Worksheets[1] is the first sheet, since EPPlus indexes worksheets from 1.
                ExcelWorksheet ws = p.Workbook.Worksheets[1];

                // s_SoVanDon holds the previous record's SoVanDon. index is the current sheet row.
                // It starts at 13 because it is incremented before the first write, so data begins
                // at row 14.
                string s_SoVanDon = "";
                int index = 13;

                // i_No counts groups and quantity_Bill counts the rows of the current group.
                // container and ToKhai collect the group's distinct SoContainer and SoToKhai
                // values. NgayThongQuans holds one clearance date per row in row order, so entry
                // j-1 belongs to the group's j-th row.
                int i_No = 0;
                int quantity_Bill = 0;
                List<string> container = new List<string>();
                List<string> ToKhai = new List<string>();
                List<DateTime?> NgayThongQuans = new List<DateTime?>();

                // Cell_P, Cell_Q, Cell_S and Cell_X hold the amounts written to columns P, Q, S
                // and X.
                decimal Cell_P = 0;
                decimal Cell_Q = 0;
                decimal Cell_S = 0;
                decimal Cell_W = 0;
                decimal Cell_X = 0;
                decimal Cell_AB = 0;
                decimal Cell_AC = 0;
                decimal Cell_AD = 0;
                decimal Cell_AE = 0;
                decimal Cell_AI = 0;
                decimal Cell_AJ = 0;

                // Cell_T_1 holds the delivery-minus-arrival span, and Cell_U holds its total hours
                // passed through AlwayRoundUp.
                TimeSpan Cell_T = TimeSpan.Zero;
                TimeSpan? Cell_T_1 = TimeSpan.Zero;
                decimal Cell_U = 0;

                // Combine-up rates for column P. Which rate a row gets depends on the group's
                // counts of distinct containers and distinct declarations.
                decimal DonGia_CombineUp_HC = 600000;
                decimal DonGia_CombineUp = 400000;
                decimal DonGia_CombineUp_GP = 550000;

                // Per-weight rates for column Q. AIR EXP rows pay per 500 kg unit with a 120000
                // floor, and AIR IMP rows pay the same way with an 80000 floor.
                decimal DonGia_CombineRoute_KgPerUnit = 500;
                decimal DonGia_CombineRoute_PerUnit = 50000;
                decimal DonGia_CombineRoute_Minimum = 120000;

                decimal DonGia_CostRelease_KgPerUnit = 500;
                decimal DonGia_CostRelease_PerUnit = 50000;
                decimal DonGia_CostRelease_Minimum = 80000;

                decimal DonGia_LCTests = 250000;

                // Tally rates. Column S takes the AIR or the FCL rate, and AIR rows add TrongLuong
                // × 750 to column X, with the GCR amount as the floor.
                decimal DonGia_TallyIn_AIR_EXP = 50000;
                decimal DonGia_TallyIn_FCL = 200000;
                decimal DonGia_TallyInOut_LCL = 750;
                decimal DonGia_TallyInOut_GCR = 250000;

                // Per-kg rates for AIR rows in column X. The higher rate, 140 + 42 = 182, applies
                // when the rounded hours are under 2.
                decimal DonGia_OTLCLPerHour = 140;
                decimal DonGia_OTLCLPerHour_LANNOTOR = DonGia_OTLCLPerHour + 42;

                // Flat shuttle rates for column X, chosen by exact Service in the SEA/TRUCK switch
                // below. A Service that is not listed leaves column X at 0 for those rows.
                decimal DonGia_Shuttle_LCL_1_25 = 1220000;
                decimal DonGia_Shuttle_LCL_2_5 = 1910000;
                decimal DonGia_Shuttle_LCL_3_5 = 2110000;
                decimal DonGia_Shuttle_LCL_5 = 2750000;
                decimal DonGia_Shuttle_LCL_7 = 0;
                decimal DonGia_Shuttle_LCL_8 = 3250000;
                decimal DonGia_Shuttle_LCL_10 = 3640000;
                decimal DonGia_Shuttle_FCL_20 = 3890000;
                decimal DonGia_Shuttle_FCL_40 = 4210000;
                decimal DonGia_Shuttle_FCL_45 = 4810000;
                decimal DonGia_Shuttle_FCL_20x2 = 6060000;

                decimal DonGia_Pallet_LCL_1_25 = 50000;
                decimal DonGia_Pallet_LCL_2_5 = 50000;
                decimal DonGia_Pallet_LCL_3_5 = 50000;
                decimal DonGia_Pallet_LCL_5 = 60000;
                decimal DonGia_Pallet_LCL_7 = 0;
                decimal DonGia_Pallet_LCL_8 = 80000;
                decimal DonGia_Pallet_LCL_10 = 100000;

                decimal Donggia_Miscellaneous_LCL_1_25 = 500000;
                decimal Donggia_Miscellaneous_LCL_2_5 = 600000;
                decimal Donggia_Miscellaneous_LCL_3_5 = 600000;
                decimal Donggia_Miscellaneous_LCL_5 = 800000;
                decimal Donggia_Miscellaneous_LCL_7 = 0;
                decimal Donggia_Miscellaneous_LCL_8 = 1000000;
                decimal Donggia_Miscellaneous_LCL_10 = 1100000;

                decimal DonGia_Pallet_FCL_20 = 1200000;
                decimal DonGia_Pallet_FCL_40 = 1200000;
                decimal DonGia_Pallet_FCL_45 = 1200000;
                decimal DonGia_Pallet_FCL_20x2 = 1200000;

                decimal Donggia_Miscellaneous_FCL_20 = 1000000;
                decimal Donggia_Miscellaneous_FCL_40 = 1000000;
                decimal Donggia_Miscellaneous_FCL_45 = 1000000;
                decimal Donggia_Miscellaneous_FCL_20x2 = 1000000;

                decimal DonGia_PalletGCR_Minimum = 200000;
                decimal DonGia_PalletGCR_PerUnit = 200;

                int OTLimit_LCL = 4;

                // Service prefixes that qualify a row for the tally charge in column S.
                var containerTypes = new List<string>() { "GCR", "FCL", "LCL" };

                foreach (var item in l_LOGISTICS_MAPLE)
                {
                    // Charges restart at zero for each record, so a row never carries the previous
                    // row's amounts.
                    Cell_P = 0;
                    Cell_Q = 0;
                    Cell_W = 0;

                    Cell_AC = 0;
                    Cell_AE = 0;
                    Cell_S = 0;
                    Cell_X = 0;
                    Cell_AB = 0;
                    Cell_AD = 0;
                    Cell_AI = 0;
                    Cell_AJ = 0;

                    // A new group starts when SoVanDon changes, or when the Service is CD.
                    if (s_SoVanDon != item.SoVanDon || item.Service == "CD")
                    {
                        // The previous group is closed by filling column P for its rows before the
                        // new group starts. Nothing is pending before the first group.
                        if (i_No != 0)
                        {
                            // index still points at the previous group's last row, so index -
                            // quantity_Bill + j walks that group's rows from first to last.
                            // Example: for a group of 2 rows ending at row 15, j = 1 and j = 2
                            // give rows 14 and 15.
                            for (int j = 1; j <= quantity_Bill; j++)
                            {
                                // The first row always gets 600000. Every row gets 600000 when the
                                // distinct container and declaration counts are equal. Otherwise,
                                // more containers than declarations gives 400000 and fewer gives
                                // 550000. Example: 3 containers under 1 declaration give 600000,
                                // 400000, 400000.
                                if (container.Count == ToKhai.Count || j == 1)
                                {
                                    Cell_P = DonGia_CombineUp_HC;
                                }
                                else
                                {
                                    if (container.Count > ToKhai.Count)
                                    {
                                        Cell_P = DonGia_CombineUp;
                                    }
                                    else
                                    {
                                        Cell_P = DonGia_CombineUp_GP;
                                    }
                                }
                                // Rows with no clearance date are left without a column P value.
                                if (NgayThongQuans[j - 1] != null)
                                {
                                    ws.Cells["P" + (index - quantity_Bill + j).ToString()].Value = Cell_P;
                                }
                            }

                            // The lists are cleared so the next group counts only its own
                            // containers, declarations and dates.
                            container.Clear();
                            ToKhai.Clear();
                            NgayThongQuans.Clear();
                        }
                        // Moves to a fresh row for the new group's first record and labels it with
                        // the group number and SoVanDon.
                        i_No++;
                        quantity_Bill = 0;
                        index++;

                        ws.Cells["A" + index.ToString()].Value = i_No;
                        ws.Cells["B" + index.ToString()].Value = item.SoVanDon;

                    }

                    quantity_Bill++;

                    // Later records of the same bill take the next row. A group's first record
                    // already got its row above, because s_SoVanDon still holds the previous bill
                    // at that point.
                    if (s_SoVanDon == item.SoVanDon)
                    {
                        index++;
                    }

                    // A clearance date of 1900-01-01 is treated like a missing one, so such rows
                    // get 0 in column Q.
                    if (item.NgayThongQuan != null && item.NgayThongQuan != new DateTime(1900, 1, 1))
                    {
                        if (item.MethodOfTrans == "SEA")
                        {
                            Cell_Q = DonGia_LCTests;
                        }
                        // For AIR rows, TrongLuong / 500 goes through AlwayRoundUp and is
                        // multiplied by 50000, with a floor of 120000 for EXP and 80000 for IMP.
                        // Example: 1,000 kg gives a quotient of 2. If AlwayRoundUp returns 2, the
                        // amount is 100000, so EXP bills its 120000 floor and IMP bills 100000.
                        // Other types keep 0.
                        if (item.MethodOfTrans == "AIR")
                        {
                            if (item.Type == "EXP")
                            {
                                //PHÍ ĐÓNG HÀNG HÀNG RỜI AIR EXP (50k/1 đơn vị hàng / 1đơn vị hàng = 500kg, phí tối thiểu 120k)
                                Cell_Q = Math.Max(AlwayRoundUp(item.TrongLuong / DonGia_CombineRoute_KgPerUnit) * DonGia_CombineRoute_PerUnit, DonGia_CombineRoute_Minimum);
                            }
                            if (item.Type == "IMP")
                            {
                                //PHÍ DADA NHẬN HÀNG AIR IMP (50k/1 đơn vị hàng / 1đơn vị hàng = 500kg, phí tối thiểu 80k)
                                Cell_Q = Math.Max(AlwayRoundUp(item.TrongLuong / DonGia_CostRelease_KgPerUnit) * DonGia_CostRelease_PerUnit, DonGia_CostRelease_Minimum);
                            }
                        }
                    }
                    // Column Q is written for every row, with 0 when no rule applied.
                    ws.Cells["Q" + index.ToString()].Value = Cell_Q;

                    // The Length > 2 check keeps Substring(0, 3) from failing on short Service
                    // values.
                    if (item.Service.Length > 2 && containerTypes.Any(x => x == item.Service.Substring(0, 3)))
                    {
                        if (item.MethodOfTrans == "SEA")
                        {
                            Cell_S = DonGia_TallyIn_FCL;
                        }
                        if (item.MethodOfTrans == "AIR")
                        {
                            Cell_S = DonGia_TallyIn_AIR_EXP;
                        }
                    }
                    ws.Cells["S" + index.ToString()].Value = Cell_S;


                    // Delivery time minus arrival time. If the difference is null, Cell_U stays 0,
                    // which the AIR branch below treats as under 2 hours.
                    Cell_T_1 = item.NgayGioGiaoHang - item.NgayGioDenNhaMay;
                    Cell_U = 0;
                    if (Cell_T_1 != null)
                    {
                        Cell_T = (TimeSpan)Cell_T_1;
                        Cell_U = AlwayRoundUp((decimal)Cell_T.TotalHours);
                    }

                    if (item.MethodOfTrans == "AIR")
                    {
                        // The per-kg part applies to AIR imports, and to AIR exports whose MAWB
                        // equals SoContainer. Other AIR rows get only the tally part added next.
                        if (item.Type == "IMP" || (item.Type == "EXP" && item.MAWB == item.SoContainer))
                        {
                            // At 2 or more rounded hours the 140 per kg rate applies, and below
                            // that 182. Example: a 400 kg IMP row with 3 hours gets 400 × 140 =
                            // 56000.
                            if (Cell_U >= 2)
                            {
                                Cell_X = item.TrongLuong * DonGia_OTLCLPerHour;
                            }
                            else
                            {
                                Cell_X = item.TrongLuong * DonGia_OTLCLPerHour_LANNOTOR;
                            }
                        }

                        // Every AIR row then adds TrongLuong × 750 with a 250000 floor. Continuing
                        // the example, max(300000, 250000) brings column X to 356000.
                        Cell_X += Math.Max(item.TrongLuong * DonGia_TallyInOut_LCL, DonGia_TallyInOut_GCR);
                    }

                    // SEA and TRUCK rows take a flat shuttle rate matched on the exact Service
                    // string. This rate replaces the amount in Cell_X; it is not added to it.
                    if (item.MethodOfTrans == "SEA" || item.MethodOfTrans == "TRUCK")
                    {
                        switch (item.Service)
                        {
                            case "LCL_1.25":
                                Cell_X = DonGia_Shuttle_LCL_1_25;
                                break;
                            case "LCL_2.5":
                                Cell_X = DonGia_Shuttle_LCL_2_5;
                                break;
                            case "LCL_3.5":
                                Cell_X = DonGia_Shuttle_LCL_3_5;
                                break;
                            case "LCL_5":
                                Cell_X = DonGia_Shuttle_LCL_5;
                                break;
                            case "LCL_7":
                                Cell_X = DonGia_Shuttle_LCL_7;
                                break;
                            case "LCL_8":
                                Cell_X = DonGia_Shuttle_LCL_8;
                                break;
                            case "LCL_10":
                                Cell_X = DonGia_Shuttle_LCL_10;
                                break;
                            case "FCL_20":
                                Cell_X = DonGia_Shuttle_FCL_20;
                                break;
                            case "FCL_40":
                                Cell_X = DonGia_Shuttle_FCL_40;
                                break;
                            case "FCL_45":
                                Cell_X = DonGia_Shuttle_FCL_45;
                                break;
                            case "FCL_20x2":
                                Cell_X = DonGia_Shuttle_FCL_20x2;
                                break;
                        }
                    }
                    ws.Cells["X" + index.ToString()].Value = Cell_X;

                    switch (item.Service)
                    {
                        case "LCL_1.25":
                            Cell_AC = DonGia_Pallet_LCL_1_25;
                            Cell_AI = Donggia_Miscellaneous_LCL_1_25;
                            break;
                        case "LCL_2.5":
                            Cell_AC = DonGia_Pallet_LCL_2_5;
                            Cell_AI = Donggia_Miscellaneous_LCL_2_5;
                            break;
                        case "LCL_3.5":
                            Cell_AC = DonGia_Pallet_LCL_3_5;
                            Cell_AI = Donggia_Miscellaneous_LCL_3_5;
                            break;
                        case "LCL_5":
                            Cell_AC = DonGia_Pallet_LCL_5;
                            Cell_AI = Donggia_Miscellaneous_LCL_5;
                            break;
                        case "LCL_7":
                            Cell_AC = DonGia_Pallet_LCL_7;
                            Cell_AI = Donggia_Miscellaneous_LCL_7;
                            break;
                        case "LCL_8":
                            Cell_AC = DonGia_Pallet_LCL_8;
                            Cell_AI = Donggia_Miscellaneous_LCL_8;
                            break;
                        case "LCL_10":
                            Cell_AC = DonGia_Pallet_LCL_10;
                            Cell_AI = Donggia_Miscellaneous_LCL_10;
                            break;
                        case "FCL_20":
                            Cell_AC = DonGia_Pallet_FCL_20;
                            Cell_AJ = Donggia_Miscellaneous_FCL_20;
                            break;
                        case "FCL_40":
                            Cell_AC = DonGia_Pallet_FCL_40;
                            Cell_AJ = Donggia_Miscellaneous_FCL_40;
                            break;
                        case "FCL_45":
                            Cell_AC = DonGia_Pallet_FCL_45;
                            Cell_AJ = Donggia_Miscellaneous_FCL_45;
                            break;
                        case "FCL_20x2":
                            Cell_AC = DonGia_Pallet_FCL_20x2;
                            Cell_AJ = Donggia_Miscellaneous_FCL_20x2;
                            break;
                    }

                    // For LCL services the Length check also guards Substring.
                    if (item.Service.Length >= 3 && item.Service.Substring(0, 3) == "LCL")
                    {
                        // LCL rows replace SoContainer with BienKiemSoat, a carriage return and
                        // NgayGiaoHang_Text. The change is made on the caller's object. The new
                        // value is what column D shows and what the distinct-container count for
                        // column P uses.
                        item.SoContainer = item.BienKiemSoat + "\r" + item.NgayGiaoHang_Text;
                        if (Cell_U > OTLimit_LCL)
                        {
                            Cell_AC = Cell_AC * (Cell_U - OTLimit_LCL);
                        }
                    }

                    if (item.MethodOfTrans == "AIR" && item.Service.Length >= 3 && item.Service.Substring(0, 3) == "GCR")
                    {
                        if (item.Type == "EXP")
                        {
                            //NO CHARGE
                        }
                        else if (item.Type != "IMP")
                        {
                            Cell_AE = Math.Max(DonGia_PalletGCR_PerUnit * item.TrongLuong, DonGia_PalletGCR_Minimum);
                        }
                    }

                    // Descriptive columns are copied from the record to the same row as its
                    // charges.
                    ws.Cells["C" + index.ToString()].Value = item.SoHoaDon;
                    ws.Cells["D" + index.ToString()].Value = item.SoContainer;
                    ws.Cells["E" + index.ToString()].Value = item.MethodOfTrans;
                    ws.Cells["F" + index.ToString()].Value = item.Type;
                    // Column G shows the Service without any HC or GP marker, so a value such as
                    // FCL_40HC appears as FCL_40.
                    ws.Cells["G" + index.ToString()].Value = item.Service.Replace("HC", "").Replace("GP", "");
                    ws.Cells["H" + index.ToString()].Value = item.TrongLuong;
                    ws.Cells["I" + index.ToString()].Value = (item.KhachHang == "MPL" ? "PEO" : "MPL");
                    ws.Cells["J" + index.ToString()].Value = item.SoToKhai;
                    ws.Cells["K" + index.ToString()].Value = item.LoaiHinhToKhai;
                    ws.Cells["L" + index.ToString()].Value = item.GioThongQuan;
                    ws.Cells["M" + index.ToString()].Value = item.NgayThongQuan;
                    ws.Cells["N" + index.ToString()].Value = item.GioLamGiamSatHaiQuan;
                    ws.Cells["O" + index.ToString()].Value = item.NgayLamGiamSatHaiQuan;
                    ws.Cells["AF" + index.ToString()].Value = item.GhiChu;                    
                    ws.Cells["AG" + index.ToString()].Value = item.NgayGioDenNhaMay;
                    ws.Cells["AH" + index.ToString()].Value = item.NgayGioGiaoHang;
                    // Column AI gets a formula for the arrival-to-delivery span. It is evaluated
                    // below and shown as days plus hh:mm.
                    ws.Cells["AI" + index.ToString()].Formula = "AH" + index.ToString() + "-AG" + index.ToString();

                    // Only distinct values are kept, because their counts decide the column P rate
                    // when the group closes.
                    if (!container.Any(x => x == item.SoContainer))
                    {
                        container.Add(item.SoContainer);
                    }

                    if (!ToKhai.Any(x => x == item.SoToKhai))
                    {
                        ToKhai.Add(item.SoToKhai);
                    }

                    // One date is added per row, duplicates included, so its positions line up
                    // with the group's row order.
                    NgayThongQuans.Add(item.NgayThongQuan);
                    // Remembered so the next record can tell whether it continues this bill or
                    // starts a new group.
                    s_SoVanDon = item.SoVanDon;
                    ws.Cells["AK" + index.ToString()].Value = item.DonViVanChuyen;
                    ws.Cells["AL" + index.ToString()].Value = item.Tuyen;
                }

                // Closes the last group, since the loop only closes a group when it meets the next
                // one. The rate choice and row arithmetic match the flush inside the loop.
                if (i_No != 0)
                {
                    for (int j = 1; j <= quantity_Bill; j++)
                    {
                        if (container.Count == ToKhai.Count || j == 1)
                        {
                            Cell_P = DonGia_CombineUp_HC;
                        }
                        else
                        {
                            if (container.Count > ToKhai.Count)
                            {
                                Cell_P = DonGia_CombineUp;
                            }
                            else
                            {
                                Cell_P = DonGia_CombineUp_GP;
                            }
                        }
                        if (NgayThongQuans[j - 1] != null)
                        {
                            ws.Cells["P" + (index - quantity_Bill + j).ToString()].Value = Cell_P;
                        }
                    }
                }
                // With an empty list index stays at 13. Raising it to 14 keeps every range below
                // running from row 14 downward.
                index = Math.Max(index, 14);

                // EPPlus Calculate evaluates the formulas in these columns, so their results are
                // stored in the saved file.
                ws.Cells["T14:T" + index.ToString()].Calculate();
                ws.Cells["W14:W" + index.ToString()].Calculate();
                ws.Cells["X14:X" + index.ToString()].Calculate();
                ws.Cells["AC14:AC" + index.ToString()].Calculate();
                ws.Cells["AE14:AE" + index.ToString()].Calculate();
                ws.Cells["AI14:AI" + index.ToString()].Calculate();


                ws.Cells["A14:A" + index.ToString()].Style.Numberformat.Format = "0";
                // Clearance and supervision dates show as day/month/year, and their times as hours
                // and minutes.
                ws.Cells["M14:M" + index.ToString()].Style.Numberformat.Format = "dd/MM/yyyy";
                ws.Cells["O14:O" + index.ToString()].Style.Numberformat.Format = "dd/MM/yyyy";
                ws.Cells["L14:L" + index.ToString()].Style.Numberformat.Format = "hh:mm";
                ws.Cells["N14:N" + index.ToString()].Style.Numberformat.Format = "hh:mm";
                ws.Cells["H14:H" + index.ToString()].Style.Numberformat.Format = "#,##0.0";
                // One thousands-separated whole-number format covers every charge column from P
                // through AE.
                ws.Cells["P14:AE" + index.ToString()].Style.Numberformat.Format = "#,##0";
                ws.Cells["AG14:AH" + index.ToString()].Style.Numberformat.Format = "dd/MM/yyyy hh:mm";
                // The span in AI shows as whole days followed by the word ngày, then hh:mm.
                ws.Cells["AI14:AI" + index.ToString()].Style.Numberformat.Format = "d\" ngày\" hh:mm";

                // Borders and centering cover columns A to AK of the data rows, or only row 14
                // when the list is empty.
                using (var Range = ws.Cells["A14:AK" + (l_LOGISTICS_MAPLE.Count != 0 ? index.ToString() : "14")])
                {
                    Range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    Range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    Range.Style.Border.Bottom.Style = ExcelBorderStyle.Dashed;
                    Range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    Range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                }

                // Save writes the workbook into the package's stream, and that stream is what the
                // caller receives.
                p.Save();

                return p.Stream;
            }
        }
        /// <summary>
        /// Builds the LANNOTOR workbook and uploads it as BAOCAO/filename.xlsx under the class's
        /// ftp address. The filename is given without its extension.
        /// </summary>
        public static void Save_LOGISTICS_LANNOTOR_BaoCaoExcelToFTP(string filename, List<LOGISTICS_LANNOTOR> l_LOGISTICS_LANNOTOR)
        {
            using (Stream stream = Create_LOGISTICS_LANNOTOR_BaoCaoExcelFile(l_LOGISTICS_LANNOTOR))
            {
                // The stream is read as a MemoryStream so that its whole content can be taken with
                // ToArray below.
                MemoryStream sourceStream = stream as MemoryStream;
                // Get the object used to communicate with the server.  
                try
                {
                    var request = (System.Net.FtpWebRequest)System.Net.WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    request.Method = System.Net.WebRequestMethods.Ftp.UploadFile;
                    // Uploads authenticate with the class's user and pass values rather than the
                    // app settings used for template downloads.
                    request.Credentials = new System.Net.NetworkCredential(user, pass);
                    request.ContentLength = stream.Length;
                    // Binary mode sends the xlsx bytes without line-ending translation. Passive
                    // mode has the client open the data connection.
                    request.UsePassive = true;
                    request.UseBinary = true;
                    request.ServicePoint.ConnectionLimit = (int)stream.Length;
                    request.EnableSsl = false;

                    // Copy the contents of the file to the request stream.  
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        // ToArray copies the full buffer whatever the stream's position is, so the
                        // position left by Save does not matter.
                        byte[] buffer = sourceStream.ToArray();

                        requestStream.Write(buffer, 0, buffer.Length);

                        requestStream.Close();
                    }

                    // Waits for the server's reply, which completes the upload.
                    var response = (System.Net.FtpWebResponse)request.GetResponse();

                    // Close the response. 
                    response.Close();
                }
                catch (System.Net.WebException e)
                {
                    // FTP failures are rethrown as a plain Exception carrying the server's status
                    // text, so callers see the FTP message rather than the WebException.
                    throw new Exception((e.Response as System.Net.FtpWebResponse).StatusDescription);
                }
            }
        }

        /// <summary>
        /// Fetches the LANNOTOR template the same way as the MAPLE report, then writes the whole
        /// list in one call.
        /// </summary>
        static Stream Create_LOGISTICS_LANNOTOR_BaoCaoExcelFile(List<LOGISTICS_LANNOTOR> l_LOGISTICS_LANNOTOR)
        {
            System.Net.WebClient request = new System.Net.WebClient();
            string url = "";
            byte[] fileData = null;
            string path = "BAOCAO/TEMP";
            request.Credentials = new System.Net.NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            url = ftp + path + "/" + "LOGISTICS_LANNOTOR.xlsx";
            try
            {
                fileData = request.DownloadData(url);
            }
            catch (System.Net.WebException e)
            {

            }

            using (ExcelPackage p = new ExcelPackage(new MemoryStream(fileData)))
            {
                p.Workbook.Properties.Author = "TARO";
                p.Workbook.Properties.Title = "";
                p.Workbook.Properties.Comments = "";
                ExcelWorksheet ws = p.Workbook.Worksheets[1];

                // LoadFromCollection with no header row writes one row per item from row 11,
                // column A onward, with one column per public property of LOGISTICS_LANNOTOR.
                ws.Cells[11, 1].LoadFromCollection(l_LOGISTICS_LANNOTOR, false);

                // Date formats on L and N, and time formats on K and M, run to row Count + 12.
                // With 3 items the data fills rows 11 to 13 and the formats reach row 15.
                ws.Cells["L11:L" + (l_LOGISTICS_LANNOTOR.Count + 12).ToString()].Style.Numberformat.Format = "dd/MM/yyyy";
                ws.Cells["N11:N" + (l_LOGISTICS_LANNOTOR.Count + 12).ToString()].Style.Numberformat.Format = "dd/MM/yyyy";
                ws.Cells["K11:K" + (l_LOGISTICS_LANNOTOR.Count + 12).ToString()].Style.Numberformat.Format = "HH:mm";
                ws.Cells["M11:M" + (l_LOGISTICS_LANNOTOR.Count + 12).ToString()].Style.Numberformat.Format = "HH:mm";


                // Borders start at row 5, above the data, and end at row Count + 11, or row 12 for
                // an empty list. With 3 items that is row 14.
                using (var Range = ws.Cells["A5:Y" + (l_LOGISTICS_LANNOTOR.Count != 0 ? (l_LOGISTICS_LANNOTOR.Count + 11).ToString() : "12")])
                {
                    Range.Style.Border.Top.Style = ExcelBorderStyle.Dashed;
                    Range.Style.Border.Left.Style = ExcelBorderStyle.Dashed;
                    Range.Style.Border.Right.Style = ExcelBorderStyle.Dashed;
                    Range.Style.Border.Bottom.Style = ExcelBorderStyle.Dashed;
                    Range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    Range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                }

                p.Save();

                return p.Stream;
            }
        }

        /// <summary>
        /// Same upload steps as the LANNOTOR method, applied to the ALRATRA workbook.
        /// </summary>
        public static void Save_LOGISTICS_ALRATRA_BaoCaoExcelToFTP(string filename, List<LOGISTICS_ALRATRA> lOGISTICS_AICs)
        {
            using (Stream stream = Create_LOGISTICS_ALRATRA_BaoCaoExcelFile(lOGISTICS_AICs))
            {
                MemoryStream sourceStream = stream as MemoryStream;
                // Get the object used to communicate with the server.  
                try
                {
                    // The target path is BAOCAO/ plus filename plus .xlsx under the class's ftp
                    // address.
                    var request = (System.Net.FtpWebRequest)System.Net.WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    request.Method = System.Net.WebRequestMethods.Ftp.UploadFile;
                    request.Credentials = new System.Net.NetworkCredential(user, pass);
                    request.ContentLength = stream.Length;
                    request.UsePassive = true;
                    request.UseBinary = true;
                    request.ServicePoint.ConnectionLimit = (int)stream.Length;
                    request.EnableSsl = false;

                    // Copy the contents of the file to the request stream.  
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        byte[] buffer = sourceStream.ToArray();

                        requestStream.Write(buffer, 0, buffer.Length);

                        requestStream.Close();
                    }

                    var response = (System.Net.FtpWebResponse)request.GetResponse();

                    // Close the response. 
                    response.Close();
                }
                catch (System.Net.WebException e)
                {
                    // FTP errors reach the caller as a plain Exception holding the server's status
                    // description.
                    throw new Exception((e.Response as System.Net.FtpWebResponse).StatusDescription);
                }
            }
        }

        /// <summary>
        /// Fetches the ALRATRA template and writes its list from row 14.
        /// </summary>
        static Stream Create_LOGISTICS_ALRATRA_BaoCaoExcelFile(List<LOGISTICS_ALRATRA> lOGISTICS_AICs)
        {
            System.Net.WebClient request = new System.Net.WebClient();
            string url = "";
            byte[] fileData = null;
            string path = "BAOCAO/TEMP";
            request.Credentials = new System.Net.NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            url = ftp + path + "/" + "LOGISTICS_ALRATRA.xlsx";
            try
            {
                fileData = request.DownloadData(url);
            }
            catch (System.Net.WebException e)
            {

            }

            using (ExcelPackage p = new ExcelPackage(new MemoryStream(fileData)))
            {
                p.Workbook.Properties.Author = "TARO";
                p.Workbook.Properties.Title = "";
                p.Workbook.Properties.Comments = "";
                ExcelWorksheet ws = p.Workbook.Worksheets[1];

                // No header row is written. Each item takes one row from row 14, with one column
                // per public property of LOGISTICS_ALRATRA.
                ws.Cells[14, 1].LoadFromCollection(lOGISTICS_AICs, false);

                // Math.Max(count, 1) keeps the range at row 14 or below for an empty list. With 5
                // items, the date-time formats on L and M cover rows 14 to 18.
                ws.Cells["L14:L" + (Math.Max(lOGISTICS_AICs.Count, 1) + 13).ToString()].Style.Numberformat.Format = "dd/MM/yyyy HH:mm";
                ws.Cells["M14:M" + (Math.Max(lOGISTICS_AICs.Count, 1) + 13).ToString()].Style.Numberformat.Format = "dd/MM/yyyy HH:mm";

                // The bordered block A14:O covers the data rows exactly, or row 14 alone when the
                // list is empty.
                using (var Range = ws.Cells["A14:O" + (lOGISTICS_AICs.Count != 0 ? (lOGISTICS_AICs.Count + 13).ToString() : "14")])
                {
                    Range.Style.Border.Top.Style = ExcelBorderStyle.Dashed;
                    Range.Style.Border.Left.Style = ExcelBorderStyle.Dashed;
                    Range.Style.Border.Right.Style = ExcelBorderStyle.Dashed;
                    Range.Style.Border.Bottom.Style = ExcelBorderStyle.Dashed;
                    Range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    Range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                }

                p.Save();

                return p.Stream;
            }
        }


        /// <summary>
        /// Same upload steps as the other Save_ methods, applied to the EI workbook built from
        /// lOGISTICS_EIs.
        /// </summary>
        public static void Save_LOGISTICS_EI_BaoCaoExcelToFTP(string filename, List<LOGISTICS_EI> lOGISTICS_EIs)
        {
            using (Stream stream = Create_LOGISTICS_EI_BaoCaoExcelFile(lOGISTICS_EIs))
            {
                MemoryStream sourceStream = stream as MemoryStream;
                // Get the object used to communicate with the server.  
                try
                {
                    // The upload goes to BAOCAO/ plus filename plus .xlsx under the class's ftp
                    // address, in passive binary mode.
                    var request = (System.Net.FtpWebRequest)System.Net.WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    request.Method = System.Net.WebRequestMethods.Ftp.UploadFile;
                    request.Credentials = new System.Net.NetworkCredential(user, pass);
                    request.ContentLength = stream.Length;
                    request.UsePassive = true;
                    request.UseBinary = true;
                    request.ServicePoint.ConnectionLimit = (int)stream.Length;
                    request.EnableSsl = false;

                    // Copy the contents of the file to the request stream.  
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        byte[] buffer = sourceStream.ToArray();

                        requestStream.Write(buffer, 0, buffer.Length);

                        requestStream.Close();
                    }

                    var response = (System.Net.FtpWebResponse)request.GetResponse();

                    // Close the response. 
                    response.Close();
                }
                catch (System.Net.WebException e)
                {
                    // Rethrows an FTP failure as a plain Exception with the server's status
                    // description.
                    throw new Exception((e.Response as System.Net.FtpWebResponse).StatusDescription);
                }
            }
        }       
    }
}

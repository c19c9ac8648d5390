/*
 * Calls the billing-report page methods as the administrator after seeding CARGO rows tagged with
 * a random id, then opens the workbook each call stored under FtpDir/BAOCAO and checks its cells.
 * Sheet reads an .xlsx without an Excel library: it opens the file as a zip, pulls the shared
 * strings and one worksheet's XML with regular expressions, and maps cell references to text. Each
 * test checks which rows the date, customer or service filters let through and where values land.
 * For periods with no rows, it checks that each customer's template still yields a file under 1
 * MB.
 */
using System.IO.Compression;
using System.Text.RegularExpressions;

namespace IXROLIX.Tests;

/// <summary>Billing reports (ThanhToan/BaoCao.aspx): each page method reads its procedure's rows, fills
/// its template from BAOCAO/TEMP on the file server (blank ones, from ftp/) and stores the workbook in BAOCAO.</summary>
public class BaoCaoTests
{
    /// <summary>
    /// The folder the site's file server writes to. The IXROLIX_FTP_DIR environment variable
    /// overrides it, and otherwise it is the relative run/ftp.
    /// </summary>
    static readonly string FtpDir = Environment.GetEnvironmentVariable("IXROLIX_FTP_DIR") ?? "run/ftp";
    const string Page = "ThanhToan/BaoCao.aspx/";

    /// <summary>
    /// Ten uppercase hex characters, used to tag seeded rows and to name the stored reports so each
    /// test finds only its own.
    /// </summary>
    static string Id() => Guid.NewGuid().ToString("N")[..10].ToUpper();

    /// <summary>The cells of one sheet of a report on the file server, as "A6" → text (shared strings resolved).</summary>
    static Dictionary<string, string> Sheet(string report, int sheet = 1)
    {
        // report is the file name without .xlsx, the same text passed to the page method in get4
        // or get5.
        using var zip = ZipFile.OpenRead(Path.Combine(FtpDir, "BAOCAO", report + ".xlsx"));
        // A missing entry reads as "", so a workbook without sharedStrings.xml gives an empty
        // string list.
        string Read(string entry) { var e = zip.GetEntry(entry); return e == null ? "" : new StreamReader(e.Open()).ReadToEnd(); }
        // Collects every <si> in order, with inner tags such as rich-text runs removed, so index n
        // in the list is shared string n.
        var strings = Regex.Matches(Read("xl/sharedStrings.xml"), "<si>(.*?)</si>").Select(m => Regex.Replace(m.Groups[1].Value, "<[^>]+>", "")).ToList();
        var cells = new Dictionary<string, string>();
        // The pattern matches both self-closing cells, where group 3 is empty, and cells with
        // content; group 2 holds the attributes, including any t type.
        foreach (Match c in Regex.Matches(Read($"xl/worksheets/sheet{sheet}.xml"), "<c r=\"([A-Z]+\\d+)\"([^>]*?)(?:/>|>(.*?)</c>)"))
        {
            var v = Regex.Match(c.Groups[3].Value, "<v>(.*?)</v>").Groups[1].Value;
            // t="s" marks v as an index into the shared strings; otherwise v is kept as stored,
            // for example a number or the cached result of a formula. A cell with no <v> maps to
            // "".
            cells[c.Groups[1].Value] = c.Groups[2].Value.Contains("t=\"s\"") ? strings[int.Parse(v)] : v;
        }
        return cells;
    }

    [Fact]
    public async Task TransportReportListsCarriersAndStoresTheTripsOfOneCarrier()
    {
        var id = Id();
        // Four trips for one carrier: two AIR trips in November, one SEA trip in November and one
        // AIR trip in December. Only the first two pass the AIR and November filters below.
        Site.Sql("CARGO", $@"INSERT INTO ChiTietVanTai (Ngay, DichVu, DonViVanTai, KhachHang, MAWB, HAWB, SoKien, TrongLuong, NgayGioXeVe)
            VALUES ('2026-11-05 14:30:00', 'AIR', 'VT{id}', 'KH{id}', 'M1{id}', 'H1', '3', '12.5', '2026-11-05 18:00:00'),
                   ('2026-11-06 08:00:00', 'AIR', 'VT{id}', 'KH{id}', 'M2{id}', 'H2', '1', '2', NULL),
                   ('2026-11-06 09:00:00', 'SEA', 'VT{id}', 'KH{id}', 'M3{id}', 'H3', '1', '2', NULL),
                   ('2026-12-06 09:00:00', 'AIR', 'VT{id}', 'KH{id}', 'M4{id}', 'H4', '1', '2', NULL)");
        var site = await Site.LoggedInAdmin();
        Assert.Contains("href=\"/ThanhToan/BaoCao.aspx\"", await site.Get("ThanhToan/BaoCao.aspx"));
        Assert.Equal("/ThanhToan/BaoCao.aspx", site.Location); // not sent back to the login page
        // With get "0" the carrier list is expected to include the new carrier as a DonViVanChuyen
        // entry.
        Assert.Contains($"{{\"DonViVanChuyen\":\"VT{id}\"}}", await site.Call(Page + "ReVanTaiBaoCao_DonViVanChuyen", "{\"ajaxGet\":{\"get\":\"0\"}}"));

        // get1 and get2 give the date range, get3 the service, get4 the carrier and get5 the
        // report file name.
        var answer = await site.Call(Page + "ReChiTietVanTaiBaoCao",
            $"{{\"ajaxGet5\":{{\"get1\":\"2026-11-01\",\"get2\":\"2026-11-30\",\"get3\":\"AIR\",\"get4\":\"VT{id}\",\"get5\":\"vt{id}\"}}}}");
        Assert.Equal("{\"d\":\"ok\"}", answer);
        var ws = Sheet("vt" + id);
        Assert.Equal(new[] { "M1" + id, "M2" + id }, new[] { ws["R6"], ws["R7"] });
        // MAWB goes in column R from row 6, and an empty R8 shows the SEA and December trips were
        // left out.
        Assert.False(ws.ContainsKey("R8"));
        Assert.Equal("KH" + id, ws["C6"]);
        // 46331 is the Excel serial day for 5 Nov 2026, and 14:30 is 14.5 / 24 ≈ 0.6042 of a day.
        Assert.StartsWith("46331.604", ws["A6"]); // 5/11/2026 14:30 as an Excel date
    }

    [Fact]
    public async Task LogisticsReportStoresTheCustomersShipmentsOfThePeriod()
    {
        var id = Id();
        const string cols = "KhachHang, Ngay, SoVanDon, SoHoaDon, MethodOfTrans, Type, Service, TrongLuong, GioThongQuan, NgayThongQuan, GioLamGiamSatHaiQuan, NgayLamGiamSatHaiQuan, NgayGioDenNhaMay, NgayGioGiaoHang";
        // The same six clearance and delivery times are appended to every row, filling the last
        // six columns of cols.
        const string times = "'2026-11-03 15:20', '2026-11-03', '2026-11-03 16:00', '2026-11-03', '2026-11-03 08:00', '2026-11-03 17:00'";
        // MPL has two October bills, A (1200 kg) and B (300 kg), plus one in November; EI has one
        // in October. Only A and B belong in this report.
        Site.Sql("CARGO", $@"INSERT INTO BangKeDichVuLogistics ({cols}) VALUES
            ('MPL', '2026-10-03 10:00', 'A{id}', 'HD', 'AIR', 'EXP', 'HCS-TRUCK', 1200, {times}),
            ('MPL', '2026-10-04 10:00', 'B{id}', 'HD', 'AIR', 'IMP', 'HCS-TRUCK', 300, {times}),
            ('MPL', '2026-11-04 10:00', 'C{id}', 'HD', 'AIR', 'IMP', 'HCS-TRUCK', 300, {times}),
            ('EI',  '2026-10-04 10:00', 'D{id}', 'HD', 'AIR', 'IMP', 'HCS-TRUCK', 300, {times})");
        var site = await Site.LoggedInAdmin();
        var answer = await site.Call(Page + "ReLogisticsBaoCao",
            $"{{\"ajaxGet4\":{{\"get1\":\"2026-10-01\",\"get2\":\"2026-10-31\",\"get3\":\"MPL\",\"get4\":\"lg{id}\"}}}}");
        Assert.Equal("{\"d\":\"OK\"}", answer);
        var ws = Sheet("lg" + id);
        // Rows start at 14, with the running number in A and the bill in B; an empty B16 shows
        // nothing else came through.
        Assert.Equal(new[] { "1", "A" + id, "2", "B" + id }, new[] { ws["A14"], ws["B14"], ws["A15"], ws["B15"] });
        Assert.False(ws.ContainsKey("B16"));
        Assert.Equal("1200", ws["H14"]);
        // Each bill gets the combine-up charge in P, the last one too, and its release charge in Q.
        Assert.Equal(new[] { "600000", "600000", "150000", "80000" }, new[] { ws["P14"], ws["P15"], ws["Q14"], ws["Q15"] });

        // A period with no rows still gives each customer's statement, a small one.
        foreach (var code in new[] { "MPL", "EI", "ALRATRA", "EI.AIR", "EI.SEA", "EI.TRUCK", "KN.WNC", "DRE", "RAM", "CALVETO" })
        {
            // 1990 holds no seeded rows, so each of the ten customer codes produces its blank
            // statement.
            Assert.Equal("{\"d\":\"OK\"}", await site.Call(Page + "ReLogisticsBaoCao",
                $"{{\"ajaxGet4\":{{\"get1\":\"1990-01-01\",\"get2\":\"1990-01-02\",\"get3\":\"{code}\",\"get4\":\"none{code}{id}\"}}}}"));
            // The size check uses the code as its message, so a failure names the customer whose
            // blank statement grew too large.
            Assert.True(new FileInfo(Path.Combine(FtpDir, "BAOCAO", $"none{code}{id}.xlsx")).Length < 1_000_000, code);
        }
    }

    [Fact]
    public async Task LogisticsReportOfOneShipmentFormatsItsOwnRow()
    {
        var id = Id();
        Site.Sql("CARGO", $"INSERT INTO BangKeDichVuLogistics (KhachHang, Ngay, AWB, NgayGioDenNhaMay) VALUES ('EI', '2026-06-03 10:00', 'A{id}', '2026-06-03 08:00')");
        var site = await Site.LoggedInAdmin();
        var answer = await site.Call(Page + "ReLogisticsBaoCao",
            $"{{\"ajaxGet4\":{{\"get1\":\"2026-06-01\",\"get2\":\"2026-06-30\",\"get3\":\"EI\",\"get4\":\"ei{id}\"}}}}");
        Assert.Equal("{\"d\":\"OK\"}", answer);
        var ws = Sheet("ei" + id);
        Assert.Equal(new[] { "1", "A" + id }, new[] { ws["A14"], ws["B14"] });
        // 46176 is the serial day for 3 Jun 2026, and 08:00 is 8 / 24 ≈ 0.333.
        Assert.StartsWith("46176.333", ws["L14"]); // 3/6/2026 08:00
    }

    [Fact]
    public async Task AirReportStoresTheShipmentsAndCourierRowsOfThePeriod()
    {
        var id = Id();
        // SF.MTL has two September lines with Facility 100 and 50, plus an October line with
        // Facility 7 that must stay out. The Mobile row feeds the second sheet.
        Site.Sql("CARGO", $@"INSERT INTO BangKeDichVuHangKhong (KhachHang, Ngay, MAWB, HAWB, ChuyenBayTT, NgayBayTT, GioBayTT, NgayXuat, GioXuat, SoKienThuc, SoCanThuc, Code, TachBill, Facility)
            VALUES ('SF.MTL', '2026-09-03', 'A{id}', 'H1', 'VN1', '2026-09-02', '22:00', '2026-09-03', '09:00', 4, 55.5, 'GEN', 'yes', 100),
                   ('SF.MTL', '2026-09-04', 'B{id}', 'H2', 'VN1', '2026-09-03', '22:00', '2026-09-04', '09:00', 1, 2, 'EXP1', 'no', 50),
                   ('SF.MTL', '2026-10-04', 'C{id}', 'H3', 'VN1', '2026-10-03', '22:00', '2026-10-04', '09:00', 1, 2, 'GEN', 'no', 7);
            INSERT INTO BangKeDichVuHangKhong_Mobile (KhachHang, Ngay, _Type, NgayXuatKho, InvoiceNo, MAWB, PKGS, Air_G_KG, Air_C_KG)
            VALUES ('SF.MTL', '2026-09-03', 'AIR', '2026-09-03', 'I{id}', 'M{id}', 2, 10, 12)");
        var site = await Site.LoggedInAdmin();
        var answer = await site.Call(Page + "ReAirBaoCao",
            $"{{\"ajaxGet4\":{{\"get1\":\"2026-09-01\",\"get2\":\"2026-09-30\",\"get3\":\"SF.MTL\",\"get4\":\"air{id}\"}}}}");
        Assert.Equal("{\"d\":\"ok\"}", answer);
        var imp = Sheet("air" + id);
        // TachBill 'yes' comes out as "YES" in column O, and SoCanThuc 55.5 lands in L.
        Assert.Equal(new[] { "1", "A" + id, "55.5", "YES", "2", "B" + id }, new[] { imp["A16"], imp["B16"], imp["L16"], imp["O16"], imp["A17"], imp["B17"] });
        Assert.Equal("Cộng/ Total:", imp["B18"]);
        Assert.Equal("150", imp["W18"]); // the Total row adds up the Facility column above it
        var mobile = Sheet("air" + id, 2);
        // The Mobile row starts at row 4 of sheet 2, with its type in B, invoice in F and MAWB in
        // G.
        Assert.Equal(new[] { "1", "AIR", "I" + id, "M" + id }, new[] { mobile["A4"], mobile["B4"], mobile["F4"], mobile["G4"] });

        Site.Sql("CARGO", $@"UPDATE BangKeDichVuHangKhong SET KhachHang = 'JD.FS' WHERE MAWB IN ('A{id}', 'B{id}');
            UPDATE BangKeDichVuHangKhong_Mobile SET KhachHang = 'JD.FS' WHERE MAWB = 'M{id}'"); // JD.FS: the same layout
        Assert.Equal("{\"d\":\"ok\"}", await site.Call(Page + "ReAirBaoCao",
            $"{{\"ajaxGet4\":{{\"get1\":\"2026-09-01\",\"get2\":\"2026-09-30\",\"get3\":\"JD.FS\",\"get4\":\"jd{id}\"}}}}"));
        Assert.Equal("150", Sheet("jd" + id)["W18"]);

        // JALTALOR: table 1 holds the customs declarations; a single one still gets its own row.
        Site.Sql("CARGO", $@"UPDATE BangKeDichVuHangKhong SET KhachHang = 'JALTALOR', NgayGioBayTT = '2026-09-02 22:00',
            NgayGioYeuCauTraHang = '2026-09-03 08:00', NgayGioXuat = '2026-09-03 09:00', NgayGioThongQuan = '2026-09-03 08:00' WHERE MAWB = 'A{id}';
            INSERT INTO BangKeDichVuHangKhong_Mobile (KhachHang, Ngay, SoContainer, SoHoaDon, SoToKhai, LoaiHinhToKhai, LuongToKhai, NgayGioThongQuan)
            VALUES ('JALTALOR', '2026-09-03', 'C{id}', 'D{id}', '101', 'A11', 'X', '2026-09-03 10:00')");
        Assert.Equal("{\"d\":\"ok\"}", await site.Call(Page + "ReAirBaoCao",
            $"{{\"ajaxGet4\":{{\"get1\":\"2026-09-01\",\"get2\":\"2026-09-30\",\"get3\":\"JALTALOR\",\"get4\":\"jal{id}\"}}}}"));
        var jal = Sheet("jal" + id);
        // The MAWB lands in C17, the container in B18, and the declaration number and type are
        // joined as "101/A11" in T18.
        Assert.Equal(new[] { "A" + id, "C" + id, "101/A11" }, new[] { jal["C17"], jal["B18"], jal["T18"] });

        // DRAREMEX and JALTALOR.HP: the bill sheet's row reads each charge column of IMP once.
        foreach (var code in new[] { "DRAREMEX", "JALTALOR.HP" })
        {
            Site.Sql("CARGO", $"UPDATE BangKeDichVuHangKhong SET KhachHang = '{code}' WHERE MAWB = 'A{id}'; UPDATE BangKeDichVuHangKhong_Mobile SET KhachHang = '{code}' WHERE MAWB = 'M{id}'");
            Assert.Equal("{\"d\":\"ok\"}", await site.Call(Page + "ReAirBaoCao",
                $"{{\"ajaxGet4\":{{\"get1\":\"2026-09-01\",\"get2\":\"2026-09-30\",\"get3\":\"{code}\",\"get4\":\"bk{id}\"}}}}"));
            using var zip = ZipFile.OpenRead(Path.Combine(FtpDir, "BAOCAO", $"bk{id}.xlsx"));
            var bill = new StreamReader(zip.GetEntry("xl/worksheets/sheet3.xml").Open()).ReadToEnd();
            // Reads the formula text of I16 to L16 on the third sheet; four distinct formulas
            // means no two of these columns share a formula. A cell with no formula reads as "",
            // so two such cells would lower the count.
            Assert.Equal(4, new[] { "I", "J", "K", "L" }.Select(c => Regex.Match(bill, $"<c r=\"{c}16\"[^>]*><f>(.*?)</f>").Groups[1].Value).Distinct().Count());
        }

        // A period with no rows still gives each customer's report, a small one.
        foreach (var code in new[] { "DRAREMEX", "SF.MTL", "LANVOTOR.ITM", "SF.WNC", "JALTALOR.HP", "CALVETO.ITM", "MAX.ITM", "JD.FS", "CNC.ITM" })
        {
            Assert.Equal("{\"d\":\"ok\"}", await site.Call(Page + "ReAirBaoCao",
                $"{{\"ajaxGet4\":{{\"get1\":\"1990-01-01\",\"get2\":\"1990-01-02\",\"get3\":\"{code}\",\"get4\":\"none{code}{id}\"}}}}"));
            Assert.True(new FileInfo(Path.Combine(FtpDir, "BAOCAO", $"none{code}{id}.xlsx")).Length < 1_000_000, code);
        }
    }

    [Fact]
    public async Task AirReportOfKnReadsTheTimesOfDayAsDateTimes()
    {
        var id = Id();
        // The KN.LG row stores dates and times of day in separate columns, plus full date-times
        // for the later stages.
        Site.Sql("CARGO", $@"INSERT INTO BangKeDichVuHangKhong (KhachHang, Ngay, MAWB, NgayBayBK, GioBayBK, NgayLamSLI, GioLamSLI, NgayXuat, GioXuat, GioXuat2, GioDenNoKia, GioRoiNhaMay)
            VALUES ('KN.LG', '2026-08-03', 'K{id}', '2026-08-02', '21:00', '2026-08-01', '10:00', '2026-08-03', '06:00', '2026-08-04 10:00', '2026-08-04 12:00', '2026-08-01 07:00')");
        var site = await Site.LoggedInAdmin();
        var answer = await site.Call(Page + "ReAirBaoCao",
            $"{{\"ajaxGet4\":{{\"get1\":\"2026-08-01\",\"get2\":\"2026-08-31\",\"get3\":\"KN.LG\",\"get4\":\"kn{id}\"}}}}");
        Assert.Equal("{\"d\":\"ok\"}", answer);
        var ws = Sheet("kn" + id);
        // Times of day come out as fractions of a day: 21:00 is 21 / 24 = 0.875, and 06:00 is 6 /
        // 24 = 0.25. A2 is the first data row.
        Assert.Equal(new[] { "K" + id, "0.875", "0.25" }, new[] { ws["A2"], ws["E2"], ws["K2"] }); // 21:00 and 06:00
    }

    [Fact]
    public async Task GeneralCargoStatementsHoldTheCustomersLotsOfThePeriod()
    {
        var id = Id();
        var customers = new[] { "LANVAFEN", "FENVEBEX", "ALRATRA", "AICHT", "IXDAVO", "K" + id }; // the last one gets the OTHER statement
        foreach (var k in customers) // a lot in and out in October, with the trip of its truck, and one in in November
            Site.Sql("CARGO", $@"INSERT INTO HangThuong_Code (codehang, customer, duan, diengiai, dai, rong, cao) VALUES ('C{k}{id}', '{k}', 'DA', 'Hàng {k}', '120', '80', '100');
                INSERT INTO HangThuong_Lot (lotno, palletid, codehang, customer, makh, pcs, datein, timein, dateout, timeout_, truckin, truckout, vitri) VALUES
                    ('L1', 'P1', 'C{k}{id}', '{k}', 'KH', 4, '2026-10-05', '08:30', '2026-10-20', '14:00', 'I{k}{id}', 'O{k}{id}', 'A-1'),
                    ('L2', 'P2', 'C{k}{id}', '{k}', 'KH', 2, '2026-11-05', '08:30', NULL, NULL, 'N{k}{id}', NULL, 'A-2');
                INSERT INTO ChiTietVanTai (Ngay, DonViVanTai, BienKiemSoat_ThucTe) VALUES ('2026-10-20 13:00', 'VT{k}{id}', 'O{k}{id}')");
        var site = await Site.LoggedInAdmin();
        foreach (var k in customers)
        {
            // Each customer's statement for October must answer "ok" and is stored as "ht" +
            // customer + id.
            Assert.Equal("ok", Site.D(await site.Call(Page + "ReHangThuongBaoCao",
                $"{{\"ajaxGet4\":{{\"get1\":\"2026-10-01\",\"get2\":\"2026-10-31\",\"get3\":\"{k}\",\"get4\":\"ht{k}{id}\"}}}}")).GetString());
            // The checks below search the whole workbook text, as Xlsx.Text returns it, not single
            // cells.
            var text = Xlsx.Text($"BAOCAO/ht{k}{id}.xlsx");
            Assert.Contains($"I{k}{id}", text);
            Assert.Contains($"O{k}{id}", text);
            // The LANVAFEN statement is the one statement not required to show the carrier of the
            // dispatching truck.
            Assert.True(k == "LANVAFEN" || text.Contains($"VT{k}{id}"), k);
            // Lot L2 arrived in November, so its truck must not appear in the October statement.
            Assert.DoesNotContain($"N{k}{id}", text);
            Assert.All(customers.Where(o => o != k), o => Assert.DoesNotContain($"I{o}{id}", text));
            // On sheets 2 and 3, row 5 has volume in K and charge in L: 1.2 × 0.8 × 1 × 4 = 3.84
            // m³, and 3.84 × 27000 = 103680.
            if (k == "AICHT") // the received and the dispatched lot: 1.2 × 0.8 × 1 m × 4 pieces, at 27000 a m³
                Assert.Equal(new[] { "3.84", "103680", "3.84", "103680" }, new[] { Sheet($"ht{k}{id}", 2)["K5"], Sheet($"ht{k}{id}", 2)["L5"], Sheet($"ht{k}{id}", 3)["K5"], Sheet($"ht{k}{id}", 3)["L5"] });
        }
    }
}

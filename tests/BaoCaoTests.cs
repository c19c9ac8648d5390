using System.IO.Compression;
using System.Text.RegularExpressions;

namespace IXROLIX.Tests;

/// <summary>Billing reports (ThanhToan/BaoCao.aspx): each page method reads its procedure's rows, fills
/// a template from BAOCAO/TEMP on the file server and stores the workbook in BAOCAO.</summary>
public class BaoCaoTests
{
    static readonly string FtpDir = Environment.GetEnvironmentVariable("IXROLIX_FTP_DIR") ?? "run/ftp";
    const string Page = "ThanhToan/BaoCao.aspx/";

    static string Id() => Guid.NewGuid().ToString("N")[..10].ToUpper();

    /// <summary>Puts a blank workbook with the given number of sheets on the file server as a template.</summary>
    static void Template(string name, int sheets)
    {
        var path = Path.Combine(FtpDir, "BAOCAO", "TEMP", name);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using var zip = ZipFile.Open(path, ZipArchiveMode.Create);
        void Add(string entry, string xml)
        {
            using var w = new StreamWriter(zip.CreateEntry(entry).Open());
            w.Write("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + xml);
        }
        var range = Enumerable.Range(1, sheets);
        Add("[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>"
            + string.Concat(range.Select(i => $"<Override PartName=\"/xl/worksheets/sheet{i}.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/>")) + "</Types>");
        Add("_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
        Add("xl/workbook.xml", "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets>"
            + string.Concat(range.Select(i => $"<sheet name=\"Sheet{i}\" sheetId=\"{i}\" r:id=\"rId{i}\"/>")) + "</sheets></workbook>");
        Add("xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
            + string.Concat(range.Select(i => $"<Relationship Id=\"rId{i}\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet{i}.xml\"/>")) + "</Relationships>");
        foreach (var i in range)
            Add($"xl/worksheets/sheet{i}.xml", "<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData/></worksheet>");
    }

    /// <summary>The cells of one sheet of a report on the file server, as "A6" → text (shared strings resolved).</summary>
    static Dictionary<string, string> Sheet(string report, int sheet = 1)
    {
        using var zip = ZipFile.OpenRead(Path.Combine(FtpDir, "BAOCAO", report + ".xlsx"));
        string Read(string entry) { var e = zip.GetEntry(entry); return e == null ? "" : new StreamReader(e.Open()).ReadToEnd(); }
        var strings = Regex.Matches(Read("xl/sharedStrings.xml"), "<si>(.*?)</si>").Select(m => Regex.Replace(m.Groups[1].Value, "<[^>]+>", "")).ToList();
        var cells = new Dictionary<string, string>();
        foreach (Match c in Regex.Matches(Read($"xl/worksheets/sheet{sheet}.xml"), "<c r=\"([A-Z]+\\d+)\"([^>]*?)(?:/>|>(.*?)</c>)"))
        {
            var v = Regex.Match(c.Groups[3].Value, "<v>(.*?)</v>").Groups[1].Value;
            cells[c.Groups[1].Value] = c.Groups[2].Value.Contains("t=\"s\"") ? strings[int.Parse(v)] : v;
        }
        return cells;
    }

    [Fact]
    public async Task TransportReportListsCarriersAndStoresTheTripsOfOneCarrier()
    {
        var id = Id();
        Site.Sql("CARGO", $@"INSERT INTO ChiTietVanTai (Ngay, DichVu, DonViVanTai, KhachHang, MAWB, HAWB, SoKien, TrongLuong, NgayGioXeVe)
            VALUES ('2026-11-05 14:30:00', 'AIR', 'VT{id}', 'KH{id}', 'M1{id}', 'H1', '3', '12.5', '2026-11-05 18:00:00'),
                   ('2026-11-06 08:00:00', 'AIR', 'VT{id}', 'KH{id}', 'M2{id}', 'H2', '1', '2', NULL),
                   ('2026-11-06 09:00:00', 'SEA', 'VT{id}', 'KH{id}', 'M3{id}', 'H3', '1', '2', NULL),
                   ('2026-12-06 09:00:00', 'AIR', 'VT{id}', 'KH{id}', 'M4{id}', 'H4', '1', '2', NULL)");
        Template("KIEM_SOAT_VAN_TAI_TEMP.xlsx", 1);
        var site = new Site();
        await site.LogIn();
        Assert.Contains($"{{\"DonViVanChuyen\":\"VT{id}\"}}", await site.Call(Page + "ReVanTaiBaoCao_DonViVanChuyen", "{\"ajaxGet\":{\"get\":\"0\"}}"));

        var answer = await site.Call(Page + "ReChiTietVanTaiBaoCao",
            $"{{\"ajaxGet5\":{{\"get1\":\"2026-11-01\",\"get2\":\"2026-11-30\",\"get3\":\"AIR\",\"get4\":\"VT{id}\",\"get5\":\"vt{id}\"}}}}");
        Assert.Equal("{\"d\":\"ok\"}", answer);
        var ws = Sheet("vt" + id);
        Assert.Equal(new[] { "M1" + id, "M2" + id }, new[] { ws["R6"], ws["R7"] });
        Assert.False(ws.ContainsKey("R8"));
        Assert.Equal("KH" + id, ws["C6"]);
        Assert.StartsWith("46331.604", ws["A6"]); // 5/11/2026 14:30 as an Excel date
    }

    [Fact]
    public async Task LogisticsReportStoresTheCustomersShipmentsOfThePeriod()
    {
        var id = Id();
        const string cols = "KhachHang, Ngay, SoVanDon, SoHoaDon, MethodOfTrans, Type, Service, TrongLuong, GioThongQuan, NgayThongQuan, GioLamGiamSatHaiQuan, NgayLamGiamSatHaiQuan, NgayGioDenNhaMay, NgayGioGiaoHang";
        const string times = "'2026-11-03 15:20', '2026-11-03', '2026-11-03 16:00', '2026-11-03', '2026-11-03 08:00', '2026-11-03 17:00'";
        Site.Sql("CARGO", $@"INSERT INTO BangKeDichVuLogistics ({cols}) VALUES
            ('MPL', '2026-10-03 10:00', 'A{id}', 'HD', 'AIR', 'EXP', 'HCS-TRUCK', 1200, {times}),
            ('MPL', '2026-10-04 10:00', 'B{id}', 'HD', 'AIR', 'IMP', 'HCS-TRUCK', 300, {times}),
            ('MPL', '2026-11-04 10:00', 'C{id}', 'HD', 'AIR', 'IMP', 'HCS-TRUCK', 300, {times}),
            ('EI',  '2026-10-04 10:00', 'D{id}', 'HD', 'AIR', 'IMP', 'HCS-TRUCK', 300, {times})");
        Template("LOGISTICS_MAPLE.xlsx", 1);
        var site = new Site();
        await site.LogIn();
        var answer = await site.Call(Page + "ReLogisticsBaoCao",
            $"{{\"ajaxGet4\":{{\"get1\":\"2026-10-01\",\"get2\":\"2026-10-31\",\"get3\":\"MPL\",\"get4\":\"lg{id}\"}}}}");
        Assert.Equal("{\"d\":\"OK\"}", answer);
        var ws = Sheet("lg" + id);
        Assert.Equal(new[] { "1", "A" + id, "2", "B" + id }, new[] { ws["A14"], ws["B14"], ws["A15"], ws["B15"] });
        Assert.False(ws.ContainsKey("B16"));
        Assert.Equal("1200", ws["H14"]);
    }
}

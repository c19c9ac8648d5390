/*
 * Exercises the import cargo page's JSON web methods end to end. Each test seeds HangNhap and
 * related tables through Site.Sql and signs in, usually as the admin from LoggedInAdmin, otherwise
 * as a new account whose group code is the forwarder code. It then posts a JSON body to Page plus
 * a method name and checks the returned JSON, the database, or files the server leaves in the FTP
 * and mail directories. Tests pick out their own rows by values from NewCode, so rows left by
 * other runs do not disturb the checks.
 */
using static IXROLIX.Tests.Site;
using System.Text.Json;

namespace IXROLIX.Tests;

/// <summary>Import cargo management (QuanLyHangNhap.aspx): the board, delivery plans, customs and warehouse look-ups.</summary>
public class ImportBoardTests
{
    /// <summary>
    /// Gives T followed by the first eight hex digits of a new GUID in upper case, for example
    /// T3F9A0B1C, so test rows do not clash in a shared database.
    /// </summary>
    static string NewCode() => "T" + Guid.NewGuid().ToString("N")[..8].ToUpper();
    /// <summary>
    /// Web methods are reached by appending their name, so Page + "listAllImport" becomes
    /// QuanLyHangNhap.aspx/listAllImport.
    /// </summary>
    const string Page = "QuanLyHangNhap.aspx/";
    static readonly string FtpDir = Environment.GetEnvironmentVariable("IXROLIX_FTP_DIR") ?? "run/ftp";
    /// <summary>
    /// TodaysDeliveriesAreMailed reads the "new" subfolder of this directory, so the server's
    /// outgoing mail must be written there.
    /// </summary>
    static readonly string MailDir = Environment.GetEnvironmentVariable("IXROLIX_MAIL_DIR") ?? "run/mail";

    /// <summary>
    /// Inserts one HangNhap row with a random eleven-character MAWB (888 plus eight digits),
    /// SoKienTB 3, GM 45.5 and forwarder F + hawb. more and values each start with a comma so they
    /// extend the column list and the value list. For example, ", NgayGioXeVe" with ", NOW()" also
    /// sets NgayGioXeVe to now.
    /// </summary>
    static void AddImport(string hawb, int trangThai, string more = "", string values = "")
        => Site.Sql("CARGO", $"INSERT INTO HangNhap (MAWB, HAWB, SoKienTB, GM, FWDS, TrangThai, NgayGioNhanTB{more}) VALUES ('888{Random.Shared.Next(10000000, 99999999)}', '{hawb}', 3, 45.5, 'F{hawb}', {trangThai}, NOW(){values})");

    [Fact]
    public async Task BoardListsEachHawbUnderItsStageWithItsForwarder()
    {
        var site = await LoggedInAdmin();
        string notice = NewCode(), stock = NewCode();
        AddImport(notice, 0);
        // TrangThai 5 with NgayGioXeVe set is expected under IxrolixWarehouse, while the TrangThai
        // 0 row is expected only under ArrivalNotice.
        AddImport(stock, 5, ", NgayGioXeVe", ", NOW()");
        // The board holds one array per stage, with property names suffixed by the stage name,
        // plus danhSachFWDs with the forwarders in use.
        var board = D(await site.Call(Page + "listAllImport", "{}"));
        var n = board.GetProperty("ArrivalNotice").EnumerateArray().Single(x => x.GetProperty("HawbArrivalNotice").GetString() == notice);
        Assert.Equal(3, n.GetProperty("SoKienTBArrivalNotice").GetInt32());
        Assert.Equal(45.5, n.GetProperty("GMArrivalNotice").GetDouble());
        Assert.Contains(board.GetProperty("IxrolixWarehouse").EnumerateArray(), x => x.GetProperty("HawbIxrolixWarehouse").GetString() == stock);
        Assert.DoesNotContain(board.GetProperty("IxrolixWarehouse").EnumerateArray(), x => x.GetProperty("HawbIxrolixWarehouse").GetString() == notice);
        Assert.Contains(board.GetProperty("danhSachFWDs").EnumerateArray(), x => x.GetProperty("fwd").GetString() == "F" + stock);
        // reLuuKho is called with an empty get; the test relies on an empty filter not excluding
        // the in-warehouse row.
        Assert.Contains(D(await site.Call(Page + "reLuuKho", "{\"ajaxGet\":{\"get\":\"\"}}")).EnumerateArray(), x => x.GetProperty("HAWB").GetString() == stock);
    }

    [Fact]
    public async Task StageCountsOfAForwarderSeeOnlyItsHawbs()
    {
        string fwd = NewCode(), name = NewCode();
        // Creates a group whose MaNhom equals the new forwarder code. Both HangNhap rows below
        // carry that code in FWDS, so the counts are expected to be filtered by the user's group
        // code.
        Site.Sql("CARGO", $"INSERT INTO TaiKhoan_Nhom (Id, MaNhom, TenNhom) VALUES ({Random.Shared.Next(100000, 999999)}, '{fwd}', '{fwd}')");
        Site.Sql("CARGO", $"INSERT INTO TaiKhoan (TaiKhoan, MatKhau, TenHienThi, NhomId) SELECT '{name}', MD5('pw'), '{name}', n.Id FROM TaiKhoan_Nhom n WHERE n.MaNhom = '{fwd}'");
        // Two in-warehouse rows of 4 and 6 pieces give an expected 2 shipments and 4 + 6 = 10
        // pieces. Both have NgayGioXeVe set to now, so today's arrivals are also 2.
        Site.Sql("CARGO", $"INSERT INTO HangNhap (MAWB, HAWB, SoKienTB, GM, FWDS, TrangThai, NgayGioXeVe) VALUES ('1', '{NewCode()}', 4, 40, '{fwd}', 5, NOW()), ('2', '{NewCode()}', 6, 60, '{fwd}', 5, NOW())");
        var site = new Site();
        await site.LogIn(name, "pw");
        var counts = D(await site.Call(Page + "listThongKeHangNhap", "{}"));
        // Counts come back as strings in the first element of each array. A row of any other
        // forwarder would push the totals above 2 and 10.
        var stock = counts.GetProperty("Ixrolix")[0];
        Assert.Equal("2", stock.GetProperty("ShptIxrolix").GetString());
        Assert.Equal("10", stock.GetProperty("PcsIxrolix").GetString());
        Assert.Equal("2", counts.GetProperty("IxrolixToDayIn")[0].GetProperty("ShptIxrolixToDayIn").GetString());
    }

    [Fact]
    public async Task DeliveryPlanIsMadeChangedAndDelivered()
    {
        var site = await LoggedInAdmin();
        string hawb = NewCode(), inv = "INV" + hawb;
        // TrangThai 1 with an Invoice and NgayGioYeuCauTraHang makes the invoice appear in
        // reInvoive, the list of invoices that have no delivery plan yet.
        AddImport(hawb, 1, ", Invoice, NgayGioYeuCauTraHang", $", '{inv}', NOW()");
        // True when the returned array holds a row for this test's invoice.
        bool Listed(string json) => D(json).EnumerateArray().Any(x => x.GetProperty("Invoice").GetString() == inv);
        Assert.True(Listed(await site.Call(Page + "reInvoive", "{\"ajaxGet\":{\"get\":\"\"}}")));

        // Creating the plan through DataInputInsert must take the invoice off reInvoive.
        await site.Call(Page + "InsertUpdateGiaoHang", $"{{\"DataInputInsert\":[{{\"Invoice\":\"{inv}\",\"SoKien\":\"2\",\"NgayGioGiao\":\"2026/12/20 09:00\",\"DiaChiGiaoHang\":\"KCN A\",\"NguoiNhanHang\":\"B\",\"SoDienThoaiNguoiNhan\":\"0900\",\"SoBU\":\"BU1\",\"REMARK\":\"r\"}}]}}");
        Assert.False(Listed(await site.Call(Page + "reInvoive", "{\"ajaxGet\":{\"get\":\"\"}}")));
        // get1 picks the plan by invoice. The assertions tie get3 to NguoiNhan_update_tu_KH and
        // get4 to DiaChiGiaoHang.
        await site.Call(Page + "CapNhatNgaygGioKeHoach", $"{{\"ajaxGet6\":{{\"get1\":\"{inv}\",\"get2\":\"2026/12/21 10:00\",\"get3\":\"C\",\"get4\":\"KCN D\",\"get5\":\"0911\",\"get6\":\"BU2\"}}}}");
        var plan = D(await site.Call(Page + "rehangNhapGTKGTVs", "{\"ajaxGet2\":{\"get1\":\"\",\"get2\":\"\"}}")).EnumerateArray().Single(x => x.GetProperty("Invoice").GetString() == inv);
        Assert.Equal("KCN D", plan.GetProperty("DiaChiGiaoHang").GetString());
        Assert.Equal("C", plan.GetProperty("NguoiNhan_update_tu_KH").GetString());

        // After the change the invoice is expected on reInvoiveKH. InsertUpdateGiaoHang1 then
        // records the delivery and removes the invoice from both reInvoiveKH and
        // rehangNhapGTKGTVs.
        Assert.True(Listed(await site.Call(Page + "reInvoiveKH", "{\"ajaxGet\":{\"get\":\"\"}}")));
        await site.Call(Page + "InsertUpdateGiaoHang1", $"{{\"DataInputUpdate\":[{{\"Invoice\":\"{inv}\",\"SoKien\":\"3\",\"NgayGioGiao\":\"2026/12/21 11:00\",\"DiaChiGiaoHang\":\"KCN E\",\"NguoiNhanHang\":\"C\",\"SoDienThoaiNguoiNhan\":\"0911\",\"SoBU\":\"BU3\",\"REMARK\":\"done\"}}]}}");
        // The delivered row carries the DataInputUpdate values, 3 pieces and BU3, not the planned
        // 2 and BU1.
        var pod = D(await site.Call(Page + "rehangNhapPOD", "{\"ajaxGet\":{\"get\":\"\"}}")).EnumerateArray().Single(x => x.GetProperty("Invoice").GetString() == inv);
        Assert.Equal("3", pod.GetProperty("SoKienGiao").GetString());
        Assert.Equal("BU3", pod.GetProperty("SoBU").GetString());
        Assert.False(Listed(await site.Call(Page + "reInvoiveKH", "{\"ajaxGet\":{\"get\":\"\"}}")));
        Assert.DoesNotContain(D(await site.Call(Page + "rehangNhapGTKGTVs", "{\"ajaxGet2\":{\"get1\":\"\",\"get2\":\"\"}}")).EnumerateArray(), x => x.GetProperty("Invoice").GetString() == inv);
    }

    [Fact]
    public async Task CustomsLookUpsListClearedHawbsAndSentMessages()
    {
        var site = await LoggedInAdmin();
        string cleared = NewCode(), waiting = NewCode();
        // TrangThai 6 with NgayGioXuat set is the cleared case. The TrangThai 5 row without
        // NgayGioXuat must not appear in reHQGS.
        AddImport(cleared, 6, ", NgayGioXuat", ", NOW()");
        AddImport(waiting, 5);
        Site.Sql("CARGO", $"INSERT INTO HangNhap_DienXML (MAWB, HAWB, TieuDe, NgayCapNhat, Loai, DaGui) VALUES ('1', '{cleared}', 'IDA', NOW(), 'IDA', 1)");
        // reHQGS takes a from/to range in yyyy/MM/dd; both bounds are today here.
        string today = DateTime.Now.ToString("yyyy/MM/dd");
        var hqgs = D(await site.Call(Page + "reHQGS", $"{{\"ajaxGet2\":{{\"get1\":\"{today}\",\"get2\":\"{today}\"}}}}")).EnumerateArray().ToList();
        // FWDs echoes the forwarder that AddImport set, F + hawb.
        Assert.Equal("F" + cleared, hqgs.Single(x => x.GetProperty("HAWB").GetString() == cleared).GetProperty("FWDs").GetString());
        Assert.DoesNotContain(hqgs, x => x.GetProperty("HAWB").GetString() == waiting);
        var xml = D(await site.Call(Page + "reDienXML", "{\"ajaxGet\":{\"get\":\"\"}}")).EnumerateArray().Single(x => x.GetProperty("HAWB").GetString() == cleared);
        // DaGui comes back as a string, "1" for the message inserted as sent.
        Assert.Equal("1", xml.GetProperty("DaGui").GetString());
    }

    [Fact]
    public async Task IrregularityReportIsSavedReadAndChanged()
    {
        var site = await LoggedInAdmin();
        string hawb = NewCode();
        string get = $"{{\"ajaxGet3\":{{\"get1\":\"999\",\"get2\":\"{hawb}\",\"get3\":\"1\"}}}}";
        // Before any save, reBatThuong still answers with an object whose Wet is an empty string.
        Assert.Equal("", D(await site.Call(Page + "reBatThuong", get)).GetProperty("Wet").GetString());
        // Builds the save body with every flag fixed except Wet. A second save with Wet 0
        // therefore shows that the stored row is changed.
        string Save(string wet) => $"{{\"batThuong\":{{\"Mawb\":\"999\",\"Hawb\":\"{hawb}\",\"SoKien\":\"1\",\"MSCA\":\"0\",\"Crushed\":\"1\",\"Wet\":\"{wet}\",\"FDCA\":\"0\",\"Torn\":\"0\",\"Broken\":\"0\",\"OVCD\":\"0\",\"Others\":\"\",\"Witchoutlabel\":\"1\",\"GhiChu\":\"x\",\"TrangThai\":\"1\"}}}}";
        Assert.Equal("ok", D(await site.Call(Page + "UpdateBatThuong", Save("1"))).GetString());
        await site.Call(Page + "UpdateBatThuong", Save("0"));
        var report = D(await site.Call(Page + "reBatThuong", get));
        Assert.Equal("0", report.GetProperty("Wet").GetString());
        Assert.Equal("1", report.GetProperty("Witchoutlabel").GetString());
        // Single() also requires that the second save did not add a second row for the HAWB.
        // NguoiTaoSua is expected to be 1 when saving as the admin.
        Assert.Equal("1", Site.Sql("CARGO", $"SELECT NguoiTaoSua FROM HangNhap_BatThuong WHERE Hawb = '{hawb}'").Single());
    }

    [Fact]
    public async Task LastStockCountShowsWhoCounted()
    {
        var site = await LoggedInAdmin();
        string checker = NewCode();
        // NgayKiem is set one day ahead so this count is newer than the others, and loadKiemTon is
        // expected to return only the latest checker.
        Site.Sql("CARGO", $"INSERT INTO HangNhap_KiemTon (MAWB, HAWB, SoKien, Checker, NgayKiem) VALUES ('1', 'H', 1, '{checker}', NOW() + INTERVAL 1 DAY)");
        Assert.Equal(checker, D(await site.Call(Page + "loadKiemTon", "{\"ajaxGet\":{\"get\":\"\"}}")).GetString());
    }

    [Fact]
    public async Task TodaysDeliveriesAreMailed()
    {
        var site = await LoggedInAdmin();
        string hawb = NewCode();
        // An invoice whose delivery is requested today, which SendEmailGTTvsGTV is expected to put
        // in the mailed table.
        AddImport(hawb, 1, ", Invoice, NgayGioYeuCauTraHang", $", 'INV{hawb}', NOW()");
        Assert.Equal("ok", D(await site.Call(Page + "SendEmailGTTvsGTV", "{\"ajaxGet\":{\"get\":\"\"}}")).GetString());
        // The body is base64 after the headers' blank line.
        var bodies = Directory.GetFiles(Path.Combine(MailDir, "new")).Select(File.ReadAllText).Where(m => m.Contains("Subject: Information ETA HAN"))
            .Select(m => System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(m[(m.IndexOf("\n\n") + 2)..].Replace("\n", ""))));
        Assert.Contains(bodies, b => b.Contains($">INV{hawb}</td>"));
    }

    [Fact]
    public async Task CustomsReportIsWrittenFromTheTemplateToTheFileServer()
    {
        var site = await LoggedInAdmin();
        string hawb = NewCode(), name = "BC" + hawb;
        // Fills in SoToKhai, arrival time, and counted pieces and weight so the HAWB qualifies for
        // today's customs report.
        AddImport(hawb, 5, ", SoToKhai, NgayGioXeVe, SoKienThuc, SoCanThuc", $", 'TK{hawb}', NOW(), 3, 44");
        string today = DateTime.Now.ToString("yyyy/MM/dd");
        // get3 is the file name written under Other/BAOCAO. The other four values are date bounds,
        // all set to today.
        await site.Call(Page + "HaiQuan_Report", $"{{\"ajaxGet5\":{{\"get1\":\"{today}\",\"get2\":\"{today}\",\"get3\":\"{name}\",\"get4\":\"{today}\",\"get5\":\"{today}\"}}}}");
        // An .xlsx file is a zip archive whose text cells are kept in xl/sharedStrings.xml, so the
        // declaration number and HAWB are searched for there.
        using var xlsx = new System.IO.Compression.ZipArchive(File.OpenRead(Path.Combine(FtpDir, "Other", "BAOCAO", name + ".xlsx")));
        string strings = new StreamReader(xlsx.GetEntry("xl/sharedStrings.xml").Open()).ReadToEnd();
        Assert.Contains("TK" + hawb, strings);
        Assert.Contains(hawb, strings);
    }

    [Fact]
    public async Task InvoiceAttachmentsAreListedFromTheFileServer()
    {
        var site = await LoggedInAdmin();
        string folder = NewCode();
        // The file is written straight into HoaDonNhap/<folder> on disk, so reFileDinhKemDGR must
        // read the same directory the server uses as its FTP store.
        Directory.CreateDirectory(Path.Combine(FtpDir, "HoaDonNhap", folder));
        File.WriteAllBytes(Path.Combine(FtpDir, "HoaDonNhap", folder, "hd.pdf"), new byte[1234]);
        var file = D(await site.Call(Page + "reFileDinhKemDGR", $"{{\"ajaxGet\":{{\"get\":\"{folder}\"}}}}")).EnumerateArray().Single();
        Assert.Equal("hd.pdf", file.GetProperty("filename").GetString());
        // filesize is the byte count as a string, 1234 for the zero-filled file.
        Assert.Equal("1234", file.GetProperty("filesize").GetString());
    }

    [Fact]
    public async Task CustomerSeesOnlyItsImportsAndMovesItsDeliveryTime()
    {
        string fwd = NewCode(), name = NewCode(), mine = NewCode(), other = NewCode(), inv = "INV" + mine;
        Site.Sql("CARGO", $"INSERT INTO TaiKhoan_Nhom (Id, MaNhom, TenNhom) VALUES ({Random.Shared.Next(100000, 999999)}, '{fwd}', '{fwd}')");
        Site.Sql("CARGO", $"INSERT INTO TaiKhoan (TaiKhoan, MatKhau, TenHienThi, NhomId) SELECT '{name}', MD5('pw'), '{name}', n.Id FROM TaiKhoan_Nhom n WHERE n.MaNhom = '{fwd}'");
        // Only the first row carries the user's group code in FWDS. The second uses X + code,
        // which must not match even though it contains the code.
        Site.Sql("CARGO", $"INSERT INTO HangNhap (MAWB, HAWB, SoKienTB, GM, FWDS, TrangThai, Invoice) VALUES ('1', '{mine}', 2, 20, '{fwd}', 3, '{inv}'), ('2', '{other}', 2, 20, 'X{fwd}', 3, NULL)");
        // A delivery plan for the user's invoice, so the customer page has a time to move.
        Site.Sql("CARGO", $"INSERT INTO HangNhap_GiaoHang (INVOICE, SoKien, NgayGioGiao, DiaChiGiaoHang) VALUES ('{inv}', 2, '2026/12/20 09:00', 'KCN A')");
        var site = new Site();
        await site.LogIn(name, "pw");
        // The customer page has its own web methods, reached in the same page/method form.
        const string KH = "QuanLyHangNhapKhachHang.aspx/";
        var board = D(await site.Call(KH + "listAllImport", "{}"));
        // TrangThai 3 is shown under LoadingOnTruck. Single fails if the other forwarder's row
        // leaks into the list.
        Assert.Equal(mine, board.GetProperty("LoadingOnTruck").EnumerateArray().Single().GetProperty("HawbLoadingOnTruck").GetString());
        Assert.Equal(fwd, board.GetProperty("danhSachFWDs")[0].GetProperty("fwd").GetString());

        // The customer body uses ajaxGet2 with only the invoice and the new time.
        Assert.Equal("ok", D(await site.Call(KH + "CapNhatNgaygGioKeHoach", $"{{\"ajaxGet2\":{{\"get1\":\"{inv}\",\"get2\":\"2026/12/22 14:00\"}}}}")).GetString());
        // The time changes while the address stays KCN A. The concatenation expects NgayGioGiao to
        // read back in yyyy/MM/dd HH:mm form.
        Assert.Equal("2026/12/22 14:00|KCN A", Site.Sql("CARGO", $"SELECT CONCAT(NgayGioGiao, '|', DiaChiGiaoHang) FROM HangNhap_GiaoHang WHERE INVOICE = '{inv}'").Single());
    }
}

/*
 * Runs end-to-end tests against the running site through the statically imported Site members,
 * which log in, get and post pages, call page methods, read redirects and run SQL on the cargo
 * database. Tests seed rows either through the pages' own methods or straight into tables. They
 * then call the page or method under test and check the JSON, HTML, table rows or files it leaves
 * behind. Files are read and written under FtpDir, the same folder the site works in. Fresh short
 * ids and rare years keep each test's rows apart from rows left by other runs.
 */
using static IXROLIX.Tests.Site;
using System.IO.Compression;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace IXROLIX.Tests;

public class BillingTests
{
    /// <summary>
    /// Root of the file folder the site reads and writes. The IXROLIX_FTP_DIR variable overrides
    /// the relative default, which resolves against the test process's working directory. The
    /// attachment, invoice, report and ERP tests create or read files under it, so it must name the
    /// same folder the site uses.
    /// </summary>
    static readonly string FtpDir = Environment.GetEnvironmentVariable("IXROLIX_FTP_DIR") ?? "run/ftp";

    /// <summary>
    /// Gives eight hex characters: the "N" format yields 32 hex digits without hyphens, and the
    /// range keeps the first eight. Tests prefix it to names, bills and codes so rows left from
    /// earlier runs don't match their queries.
    /// </summary>
    static string Id() => Guid.NewGuid().ToString("N")[..8];

    /// <summary>
    /// Reads one property as text whether the JSON holds a string or a number, so a number such as
    /// 1500.00 compares as "1500.00". A missing property throws rather than returning empty.
    /// </summary>
    static string S(JsonElement e, string name) => e.GetProperty(name).ToString();

    /// <summary>
    /// Builds one billing record as the JSON object UpdateDatabase takes, with every value quoted
    /// as a string. The period runs from day 01 to day 28 of the month padded to two digits, so
    /// month 3 gives -03-01 to -03-28, and giatri is copied into giatrisauthue. Leaving paid empty
    /// keeps ngay_thanhtoan blank, which the debt test relies on to count the record as unpaid.
    /// </summary>
    static string Record(string id, string makh, string loaihinh, int thang, int nam, string giatri, string paid = "") =>
        $$$"""{"id":"{{{id}}}","makh":"{{{makh}}}","loaihinh":"{{{loaihinh}}}","thang":"{{{thang}}}","nam":"{{{nam}}}","ky":"1","ngay_bd_ky":"{{{nam}}}-{{{thang:00}}}-01","ngay_kt_ky":"{{{nam}}}-{{{thang:00}}}-28","sanluong":"10","giatri":"{{{giatri}}}","giatrisauthue":"{{{giatri}}}","ngaygio_gui_bangke":"","nguoi_gui_bangke":"","ngaygio_xacnhan_bangke":"","nguoi_xacnhan_bangke":"","ngay_chuyen_sl_ketoan":"","nguoi_chuyen_sl_ketoan":"","sohoadon":"HD","ngay_phathanh":"","nguoi_phathanh":"","ngay_chuyenphat":"","nguoi_chuyenphat":"","ngay_thanhtoan":"{{{paid}}}","nguoi_thanhtoan":"","ghichu":"","loai_thanhtoan":"KH","danhanhdgoc_ngaygio":"","danhanhdgoc_sohd":"","danhanhdgoc_loaithanhtoan":"","danhanhdgoc_nguoinhan":"","danhanhdgoc_nguoichitra":"","dachuyenhdketoan_ngaygio":"","dachuyenhdketoan_nguoichuyen":"","soso":"SO","chiho":"0"}""";

    /// <summary>
    /// Wraps one record in the updatedb envelope with the action code in update_type. The tests
    /// send i, u, ht and d, and x to reach the error reply. Finish and delete pass an object
    /// holding only id.
    /// </summary>
    static Task<string> Update(Site site, string type, string record) =>
        site.Call("ThanhToan/ThanhToan.aspx/UpdateDatabase", $$$"""{"updatedb":{"update_type":"{{{type}}}","listThanhToan":[{{{record}}}]}}""");

    /// <summary>
    /// Creates a customer (loai KH) or partner (DT) through the partners page and returns its Id
    /// read straight from the table. An empty get1 asks for a new row. The name carries a fresh
    /// Id(), so Single finds exactly that row and throws if the save failed.
    /// </summary>
    static async Task<string> Customer(Site site, string loai = "KH")
    {
        var ten = "KH" + Id();
        await site.Call("ThanhToan/KhachHangDoiTac.aspx/SaveKHDT", $$$"""{"ajaxGet6":{"get1":"","get2":"{{{ten}}}","get3":"{{{loai}}}","get4":"Cty","get5":"09","get6":"HN"}}""");
        return Site.Sql("cargo", $"SELECT Id FROM ThanhToan_KHDT WHERE Ten = '{ten}'").Single();
    }

    [Fact]
    public async Task AUserOutsideThePagesListsIsSentToTheDefaultPage()
    {
        // Each page must answer this session with a redirect to /Default.aspx, compared without
        // regard to case.
        var site = await User();
        foreach (var page in new[] { "ThanhToan/ThanhToan.aspx", "ThanhToan/KhachHangDoiTac.aspx", "ThanhToan/Default.aspx", "BaoCao/TongHop.aspx", "ERP.aspx" })
        {
            await site.Get(page);
            Assert.Equal("/Default.aspx", site.Location, ignoreCase: true);
        }
        // The partners page's methods refuse that user too: nothing is listed or deleted.
        var id = await Customer(await LoggedInAdmin());
        Assert.Empty(D(await site.Call("ThanhToan/KhachHangDoiTac.aspx/ReKHDT", """{"ajaxGet":{"get":""}}""")).EnumerateArray());
        await site.Call("ThanhToan/KhachHangDoiTac.aspx/DelKHDTById", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}""");
        // Single rather than Empty: the row must survive the delete call.
        Assert.Single(Site.Sql("cargo", $"SELECT Id FROM ThanhToan_KHDT WHERE Id = {id}"));
    }

    [Fact]
    public async Task CustomersAndPartnersAreAddedChangedAndDeleted()
    {
        var site = await LoggedInAdmin();
        var id = await Customer(site, "DT");
        var ten = "DT" + Id();
        // Saving again with get1 set to the new Id edits that row instead of adding one, changing
        // its name, full name and address.
        await site.Call("ThanhToan/KhachHangDoiTac.aspx/SaveKHDT", $$$"""{"ajaxGet6":{"get1":"{{{id}}}","get2":"{{{ten}}}","get3":"DT","get4":"Cty moi","get5":"08","get6":"HP"}}""");
        var one = D(await site.Call("ThanhToan/KhachHangDoiTac.aspx/ReKHDTById", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}"""));
        Assert.Equal(("Cty moi", "HP"), (S(one, "TenDayDu"), S(one, "DiaChi")));
        Assert.Contains(ten, await site.Call("ThanhToan/KhachHangDoiTac.aspx/ReKHDT", """{"ajaxGet":{"get":""}}"""));
        // LoadKHDT filters by type, so the DT row appears for DT and not for KH.
        Assert.Contains(ten, await site.Call("ThanhToan/ThanhToan.aspx/LoadKHDT", """{"ajaxGet":{"get":"DT"}}"""));
        Assert.DoesNotContain(ten, await site.Call("ThanhToan/ThanhToan.aspx/LoadKHDT", """{"ajaxGet":{"get":"KH"}}"""));
        await site.Call("ThanhToan/KhachHangDoiTac.aspx/DelKHDTById", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}""");
        Assert.Empty(Site.Sql("cargo", $"SELECT Id FROM ThanhToan_KHDT WHERE Id = {id}"));
    }

    [Fact]
    public async Task BillingRecordsAreAddedChangedFinishedAndDeleted()
    {
        var site = await LoggedInAdmin();
        var kh = await Customer(site);
        // Next excludes its upper bound, so the year falls in 3000 to 8999. LoadData and the debt
        // queries filter by year, so such a year leaves essentially only this test's rows in their
        // lists.
        var nam = Random.Shared.Next(3000, 9000);
        // An empty id inserts, and the reply must match the success text exactly.
        Assert.Equal("Đã thêm mới thành công!", D(await Update(site, "i", Record("", kh, "EXP", 3, nam, "1000"))).GetString());
        // The new id is found by makh, which belongs only to this test's fresh customer.
        var id = Site.Sql("cargo", $"SELECT id FROM ThanhToan WHERE makh = {kh}").Single();
        await Update(site, "u", Record(id, kh, "EXP", 3, nam, "1500"));
        // LoadData takes a type (KH or DT), a month and a year. The edited row comes back with
        // giatri at two decimals, 1500.00.
        var row = D(await site.Call("ThanhToan/ThanhToan.aspx/LoadData", $$$"""{"ajaxGet4":{"get1":"0","get2":"KH","get3":"3","get4":"{{{nam}}}"}}"""))[0];
        Assert.Equal(("1500.00", "SO", "1"), (S(row, "giatri"), S(row, "soso"), S(row, "nguoisua")));
        // The same month and year under DT is empty because the customer was saved as KH.
        Assert.Empty(D(await site.Call("ThanhToan/ThanhToan.aspx/LoadData", $$$"""{"ajaxGet4":{"get1":"0","get2":"DT","get3":"3","get4":"{{{nam}}}"}}""")).EnumerateArray());
        // ht marks the record finished, which LoadDatawId reports as hoanthanh 1.
        await Update(site, "ht", $$$"""{"id":"{{{id}}}"}""");
        Assert.Equal("1", S(D(await site.Call("ThanhToan/ThanhToan.aspx/LoadDatawId", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}"""))[0], "hoanthanh"));
        // A user outside the page's list deletes nothing by calling its method directly.
        await Update(await User(), "d", $$$"""{"id":"{{{id}}}"}""");
        Assert.Single(Site.Sql("cargo", $"SELECT id FROM ThanhToan WHERE id = {id}"));
        // An unknown action code gets the error text and leaves the row in place, so the final
        // delete still has a row to remove.
        Assert.Equal("Có lỗi xảy ra!", D(await Update(site, "x", $$$"""{"id":"{{{id}}}"}""")).GetString());
        await Update(site, "d", $$$"""{"id":"{{{id}}}"}""");
        Assert.Empty(Site.Sql("cargo", $"SELECT id FROM ThanhToan WHERE id = {id}"));
    }

    [Fact]
    public async Task DebtsCountUnpaidRecordsAndStatisticsCompareWithTheYearBefore()
    {
        var site = await LoggedInAdmin();
        var kh = await Customer(site);
        var ten = Site.Sql("cargo", $"SELECT Ten FROM ThanhToan_KHDT WHERE Id = {kh}").Single();
        var nam = Random.Shared.Next(3000, 9000);
        // Four records: two unpaid in month 2 of the year, one paid in month 5, and one unpaid in
        // month 5 of the year before.
        await Update(site, "i", Record("", kh, "EXP", 2, nam, "100"));
        await Update(site, "i", Record("", kh, "IMP", 2, nam, "50"));
        await Update(site, "i", Record("", kh, "EXP", 5, nam, "70", $"{nam}-06-01"));
        await Update(site, "i", Record("", kh, "EXP", 5, nam - 1, "30"));

        var congNo = D(await site.Call("ThanhToan/ThanhToan.aspx/ReCongNo", $$$"""{"ajaxGet":{"get":"{{{nam}}}"}}"""));
        // ReCongNo lists every customer, so rows are filtered down to this customer's name.
        var mine = congNo.GetProperty("CongNo").EnumerateArray().Where(r => S(r, "khachhang") == ten).ToList();
        // Unpaid records are summed per month: 100 EXP + 50 IMP gives 150.00 for month 2. Month 5
        // drops out because its only record has a payment date, which leaves a single row.
        Assert.Equal(("2", "150.00"), (S(Assert.Single(mine), "thang"), S(mine[0], "giatri")));
        // The year before is reported separately; its only unpaid record gives 30.00.
        Assert.Equal("30.00", S(congNo.GetProperty("CongNoNamTruoc").EnumerateArray().Single(r => S(r, "khachhang") == ten), "giatri"));

        // get2 picks the year, get4 the customer name and get6 the type EXP.
        var thongKe = D(await site.Call("ThanhToan/ThanhToan.aspx/ReThongKe", $$$"""{"ajaxGet6":{"get1":"0","get2":"{{{nam}}}","get3":"","get4":"{{{ten}}}","get5":"","get6":"EXP"}}"""));
        // Statistics ignore payment. Month 2 keeps only the 100 EXP record, with the IMP 50
        // filtered out, and month 5 shows the paid 70. Rows come in month order.
        Assert.Equal(new[] { ("2", "100.00"), ("5", "70.00") }, thongKe.GetProperty("thongKeNamHienTais").EnumerateArray().Select(r => (S(r, "thang"), S(r, "giatri"))));
        Assert.Equal("30.00", S(thongKe.GetProperty("thongKeNamTruocs")[0], "giatri"));

        var other = await User();
        // The same query from an outside session, even without a type filter, returns no
        // current-year rows.
        Assert.Empty(D(await other.Call("ThanhToan/ThanhToan.aspx/ReThongKe", $$$"""{"ajaxGet6":{"get1":"0","get2":"{{{nam}}}","get3":"","get4":"{{{ten}}}","get5":"","get6":""}}""")).GetProperty("thongKeNamHienTais").EnumerateArray());
    }

    [Fact]
    public async Task ExcelRowsAreSavedForTheCustomerNamed()
    {
        var site = await LoggedInAdmin();
        var kh = await Customer(site);
        var ten = Site.Sql("cargo", $"SELECT Ten FROM ThanhToan_KHDT WHERE Id = {kh}").Single();
        // DataInput matches rows to customers by the name in khachhang rather than by Id, and maps
        // its own field names onto the table's columns.
        await site.Call("ThanhToan/ThanhToan.aspx/DataInput", $$$"""{"dataInput":{"items":[{"khachhang":"{{{ten}}}","loaihinh":"IMP","thang":"4","nam":"2026","ky":"1","ngaybdky":"2026-04-01","ngayktky":"2026-04-30","sanluong":"5","giatri":"500","ngaygioguibangke":"","nguoiguibangke":"","ngaygioxnbangke":"","nguoixnbangke":"","ngaychuyenketoan":"","nguoichuyenketoan":"","sohd":"HD9","ngayxuathd":"","nguoixuathd":"","ngaychuyenhd":"","nguoichuyenhd":"","ngaythanhtoan":"","nguoithanhtoan":"","ghichu":"","loaithanhtoan":"DT","soSO":"SO9"}]}}""");
        // CONCAT_WS joins the four columns with spaces, so one comparison checks the type, the
        // value stored with two decimals, and the invoice and SO numbers.
        Assert.Equal("IMP 500.00 HD9 SO9", Site.Sql("cargo", $"SELECT CONCAT_WS(' ', loaihinh, giatri, sohoadon, soso) FROM ThanhToan WHERE makh = {kh}").Single());
    }

    [Fact]
    public async Task AttachmentsOfARecordAreListedAndTheMarkGoesWithTheLastOne()
    {
        var site = await LoggedInAdmin();
        var kh = await Customer(site);
        await Update(site, "i", Record("", kh, "EXP", 1, 2026, "1"));
        var id = Site.Sql("cargo", $"SELECT id FROM ThanhToan WHERE makh = {kh}").Single();
        // dinhkem is set by SQL because the record was inserted without attachments. The files are
        // then placed in a folder named after the record id under ThanhToan.
        Site.Sql("cargo", $"UPDATE ThanhToan SET dinhkem = 1 WHERE id = {id}");
        var dir = Directory.CreateDirectory(Path.Combine(FtpDir, "ThanhToan", id)).FullName;
        File.WriteAllText(Path.Combine(dir, "a.pdf"), "12345");
        File.WriteAllText(Path.Combine(dir, "b.pdf"), "1");

        var files = D(await site.Call("ThanhToan/ThanhToan.aspx/reFileDinhKemDGR", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}"""));
        // filesize is the byte count, so "12345" gives 5. The reply's order is not fixed, so both
        // sides are compared sorted.
        Assert.Equal(new[] { ("a.pdf", "5"), ("b.pdf", "1") }, files.EnumerateArray().Select(f => (S(f, "filename"), S(f, "filesize"))).OrderBy(f => f));
        await site.Call("ThanhToan/ThanhToan.aspx/DeleteFile", $$$"""{"ajaxGet2":{"get1":"{{{id}}}","get2":"a.pdf"}}""");
        // Removing one of two files leaves the mark at 1. Only removing the last one clears it to
        // 0 and leaves the folder empty.
        Assert.Equal("1", Site.Sql("cargo", $"SELECT dinhkem FROM ThanhToan WHERE id = {id}").Single());
        await site.Call("ThanhToan/ThanhToan.aspx/DeleteFile", $$$"""{"ajaxGet2":{"get1":"{{{id}}}","get2":"b.pdf"}}""");
        Assert.Equal("0", Site.Sql("cargo", $"SELECT dinhkem FROM ThanhToan WHERE id = {id}").Single());
        Assert.Empty(Directory.GetFiles(dir));
        // A record id of .. gets the invalid path reply instead of reaching the parent folder.
        Assert.Contains("Invalid file path", await site.Call("ThanhToan/ThanhToan.aspx/DeleteFile", """{"ajaxGet2":{"get1":"..","get2":"x"}}"""));
    }

    /// <summary>
    /// Builds one advance-payment record as the JSON that InsertUpdateChiHo and InsertChiHoExcel
    /// take, with type NHAP and ThanhTien 110. ncu and hoaDonKhach let the supplier test tie a
    /// supplier code and a customer invoice number to the record.
    /// </summary>
    static string ChiHo(string id, string awb, string khachHang, string ncu = "N1", string hoaDonKhach = "") =>
        $$$"""{"Id":"{{{id}}}","NCU":"{{{ncu}}}","LoaiHinh":"NHAP","NgayCK":"2026-05-01","KhachHang":"{{{khachHang}}}","AWBBILL":"{{{awb}}}","KiHieuHD":"K1","SoHD":"H1","NgayHD":"2026-05-02","TenNguoiBan":"Seller","PhiChungTuNhap":"10","SoTruocThue":"100","ThanhTien":"110","HoaDonKhach":"{{{hoaDonKhach}}}","Check_ChiHo":"1","GhiChu":"","TrangThaiDNTT":"","IdNhap":"","SoDeNghiThanhToan":"DN1","ThanhToanNCC":"0"}""";

    [Fact]
    public async Task AdvancePaymentsAreAddedChangedApprovedAndDeleted()
    {
        var site = await LoggedInAdmin();
        var (kh, awb) = ("C" + Id(), "A" + Id());
        // An empty Id inserts, and the reply is the new Id as a string.
        var id = D(await site.Call("QuanLyChiHo.aspx/InsertUpdateChiHo", $$$"""{"chiHo":{{{ChiHo("", awb, kh)}}}}""")).GetString();
        // Sending the same Id updates in place and returns that Id. A text replace swaps only
        // ThanhTien, from 110 to 120.
        Assert.Equal(id, D(await site.Call("QuanLyChiHo.aspx/InsertUpdateChiHo", $$$"""{"chiHo":{{{ChiHo(id, awb, kh).Replace("\"ThanhTien\":\"110\"", "\"ThanhTien\":\"120\"")}}}}""")).GetString());
        // The bulk import adds a second record whose bill is awb plus x, and it replies ok.
        Assert.Equal("ok", D(await site.Call("QuanLyChiHo.aspx/InsertChiHoExcel", $$$"""{"DataInput":[{{{ChiHo("", awb + "x", kh)}}}]}""")).GetString());
        // Approval and the attachment flag are set by separate methods and checked below as
        // DuyetThanhToan and FileDinhKem.
        await site.Call("QuanLyChiHo.aspx/UpdateDuyetThanhToan", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}""");
        await site.Call("QuanLyChiHo.aspx/UpdateFileDinhKem", $$$"""{"ajaxGet2":{"get1":"{{{id}}}","get2":"1"}}""");

        var one = D(await site.Call("QuanLyChiHo.aspx/reChiHoById", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}"""));
        Assert.Equal(("120.00", "1", awb), (S(one, "ThanhTien"), S(one, "DuyetThanhToan"), S(one, "AWBBILL")));
        Assert.Equal("1", S(D(await site.Call("QuanLyChiHo.aspx/ReChiHo", """{"ajaxGet":{"get":""}}""")).EnumerateArray().Single(r => S(r, "Id") == id), "FileDinhKem"));
        // Bills are listed for the type and customer in insertion order: the edited record first,
        // then the imported one.
        Assert.Equal(new[] { awb, awb + "x" }, D(await site.Call("QuanLyChiHo.aspx/getBillAWB", $$$"""{"ajaxGet2":{"get1":"NHAP","get2":"{{{kh}}}"}}""")).EnumerateArray().Select(e => e.GetString()));

        // The customer list reads its own table, seeded here by SQL. reKhachHang echoes the row
        // with its two fields in that order.
        Site.Sql("cargo", $"INSERT INTO ThanhToan_ChiHo_KhachHang (KhachHang, LoaiHinh) VALUES ('{kh}', 'NHAP')");
        Assert.Contains($$$"""{"KhachHang":"{{{kh}}}","LoaiHinh":"NHAP"}""", await site.Call("QuanLyChiHo.aspx/reKhachHang", """{"ajaxGet":{"get":""}}"""));

        await site.Call("QuanLyChiHo.aspx/DeleteChiHo", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}""");
        Assert.Empty(Site.Sql("cargo", $"SELECT Id FROM ThanhToan_ChiHo WHERE Id = {id}"));
    }

    [Fact]
    public async Task InvoicesOfAdvancePaymentsAreListedDeletedAndDownloadedAsOneZip()
    {
        var site = await LoggedInAdmin();
        var (awb1, awb2) = ("A" + Id(), "A" + Id());
        // Both records share customer K, and their attachments live in folders named after each Id
        // under ChiHo.
        var id1 = D(await site.Call("QuanLyChiHo.aspx/InsertUpdateChiHo", $$$"""{"chiHo":{{{ChiHo("", awb1, "K")}}}}""")).GetString();
        var id2 = D(await site.Call("QuanLyChiHo.aspx/InsertUpdateChiHo", $$$"""{"chiHo":{{{ChiHo("", awb2, "K")}}}}""")).GetString();
        var dir1 = Directory.CreateDirectory(Path.Combine(FtpDir, "ChiHo", id1)).FullName;
        var dir2 = Directory.CreateDirectory(Path.Combine(FtpDir, "ChiHo", id2)).FullName;
        File.WriteAllText(Path.Combine(dir1, "hd.pdf"), "pdf1");
        File.WriteAllText(Path.Combine(dir1, "run.exe"), "x");
        File.WriteAllText(Path.Combine(dir1, "old.txt"), "x");
        File.WriteAllText(Path.Combine(dir2, "hd.pdf"), "pdf2");

        // Deleting an existing file returns the success text, while a record id of .. returns the
        // error text.
        Assert.Equal("Đã xóa thành công!", D(await site.Call("QuanLyChiHo.aspx/DeleteFile", $$$"""{"ajaxGet2":{"get1":"{{{id1}}}","get2":"old.txt"}}""")).GetString());
        Assert.Equal("lỗi", D(await site.Call("QuanLyChiHo.aspx/DeleteFile", $$$"""{"ajaxGet2":{"get1":"..","get2":"x"}}""")).GetString());
        var files = D(await site.Call("QuanLyChiHo.aspx/reFileDinhKem", $$$"""{"ajaxGet":{"get":"{{{id1}}}"}}"""));
        // old.txt is gone, so the list holds the other two files with byte sizes 4 and 1, sorted
        // so that order doesn't matter.
        Assert.Equal(new[] { ("hd.pdf", "4"), ("run.exe", "1") }, files.EnumerateArray().Select(f => (S(f, "filename"), S(f, "filesize"))).OrderBy(f => f));

        // TaiHoaDon takes a list of bills and replies with the name of a zip held in the cache.
        var name = D(await site.Call("QuanLyChiHo.aspx/TaiHoaDon", $$$"""{"listAwbBill":[{"param1":"{{{awb1}}}"},{"param1":"{{{awb2}}}"}]}""")).GetString();
        var visitor = new Site();
        // A visitor without a login is redirected to the login page instead of getting the file.
        await visitor.Get("DownloadCacheFile.aspx?FileName=" + name);
        Assert.StartsWith("/DangNhap.aspx", visitor.Location);
        var res = await site.Http.GetAsync("DownloadCacheFile.aspx?FileName=" + name);
        // The response names the file in its Content-Disposition header.
        Assert.Equal(name, res.Content.Headers.ContentDisposition.FileName);
        using var zip = new ZipArchive(await res.Content.ReadAsStreamAsync());
        // Entries are bill/file paths. run.exe in the first folder does not appear, so only each
        // folder's hd.pdf is packed. Both sides are sorted because entry order is not fixed.
        Assert.Equal(new[] { awb1 + "/hd.pdf", awb2 + "/hd.pdf" }.OrderBy(e => e), zip.Entries.Select(e => e.FullName).OrderBy(e => e));
        // An empty bill list gets error instead of a name.
        Assert.Equal("error", D(await site.Call("QuanLyChiHo.aspx/TaiHoaDon", """{"listAwbBill":[]}""")).GetString());
        var awb3 = "A" + Id();   // its record has no folder on the FTP server
        await site.Call("QuanLyChiHo.aspx/InsertUpdateChiHo", $$$"""{"chiHo":{{{ChiHo("", awb3, "K")}}}}""");
        // A bill whose record has no folder does not stop the zip; the other bill still yields a
        // files_ name.
        Assert.StartsWith("files_", D(await site.Call("QuanLyChiHo.aspx/TaiHoaDon", $$$"""{"listAwbBill":[{"param1":"{{{awb3}}}"},{"param1":"{{{awb2}}}"}]}""")).GetString());
        // An unknown cache name returns the plain message as the body.
        Assert.Equal("File not found in cache.", await site.Get("DownloadCacheFile.aspx?FileName=none.zip"));
    }

    [Fact]
    public async Task SuppliersAreAddedChangedFoundByInvoiceAndDeleted()
    {
        var site = await LoggedInAdmin();
        var (ncc, hd) = ("N" + Id(), "HD" + Id());
        // checkNCC replies 1 when the code exists and 0 when it doesn't; the test checks it before
        // insert, after insert and after delete.
        Assert.Equal("0", D(await site.Call("QuanLyChiHoNCC.aspx/checkNCC", $$$"""{"ajaxGet":{"get":"{{{ncc}}}"}}""")).GetString());
        var body = $$$"""{"Id":"","NCC":"{{{ncc}}}","TenCty":"Cty","SoTK":"123","NganHang":"VCB","NguoiHuongThu":"A","KiHieuHoaDon1":"K1","KiHieuHoaDon2":"K2"}""";
        await site.Call("QuanLyChiHoNCC.aspx/InsertUpdateNCC", $$$"""{"chiHo_NCC":{{{body}}}}""");
        Assert.Equal("1", D(await site.Call("QuanLyChiHoNCC.aspx/checkNCC", $$$"""{"ajaxGet":{"get":"{{{ncc}}}"}}""")).GetString());
        var id = Site.Sql("cargo", $"SELECT Id FROM ThanhToan_ChiHo_NCC WHERE NCC = '{ncc}'").Single();
        // The edit resends the body with the stored Id and with SoTK changed to 999.
        var changed = body.Replace("\"Id\":\"\"", $"\"Id\":\"{id}\"").Replace("123", "999");
        await site.Call("QuanLyChiHoNCC.aspx/InsertUpdateNCC", $$$"""{"chiHo_NCC":{{{changed}}}}""");
        Assert.Equal("999", S(D(await site.Call("QuanLyChiHoNCC.aspx/reNCCById", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}""")), "SoTK"));
        Assert.Equal("Cty", S(D(await site.Call("QuanLyChiHoNCC.aspx/reNCCByNCC", $$$"""{"ajaxGet":{"get":"{{{ncc}}}"}}""")), "TenCty"));
        Assert.Contains(ncc, await site.Call("QuanLyChiHoNCC.aspx/reNCC", """{"ajaxGet":{"get":""}}"""));

        // An advance payment carrying this supplier code and customer invoice lets
        // reChiHoByHoaDonKH find the supplier's bank details from the invoice number alone. Its
        // content text includes that number.
        await site.Call("QuanLyChiHo.aspx/InsertUpdateChiHo", $$$"""{"chiHo":{{{ChiHo("", "A" + Id(), "K", ncc, hd)}}}}""");
        var pay = D(await site.Call("QuanLyChiHoNCC.aspx/reChiHoByHoaDonKH", $$$"""{"ajaxGet":{"get":"{{{hd}}}"}}"""));
        Assert.Equal(("999", "VCB", "A"), (S(pay, "SoTK"), S(pay, "NganHang"), S(pay, "NguoiHuongThu")));
        Assert.Contains(hd, S(pay, "content"));

        await site.Call("QuanLyChiHoNCC.aspx/DeleteNCC", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}""");
        Assert.Equal("0", D(await site.Call("QuanLyChiHoNCC.aspx/checkNCC", $$$"""{"ajaxGet":{"get":"{{{ncc}}}"}}""")).GetString());
    }

    [Fact]
    public async Task POsShowTheirHAWBs()
    {
        var site = await LoggedInAdmin();
        var (p1, p2, p3) = ("P" + Id(), "P" + Id(), "P" + Id());
        Site.Sql("cargo", $"INSERT INTO PO_HAWB (PO, HAWB, TaiTrong, MaGiaoHang) VALUES ('{p1}', 'H1', '5T', 'G1'), ('{p2}', 'H2', '2T', 'G2'), ('{p3}', 'H3', '1T', 'G3')");
        // get2 holds several POs joined by <**>. p2 is left out, so the reply must hold only H1
        // and H3.
        var rows = D(await site.Call("TruyVanPO.aspx/LoadTruyVan", $$$"""{"ajaxGet2":{"get1":"0","get2":"{{{p1}}}<**>{{{p3}}}"}}"""));
        Assert.Equal(new[] { ("H1", "5T", "G1"), ("H3", "1T", "G3") }, rows.EnumerateArray().Select(r => (S(r, "HAWB"), S(r, "TaiTrong"), S(r, "MaGiaoHang"))).OrderBy(r => r));
    }

    [Fact]
    public async Task InvoicesShowTheirPalletsWithVolumeAndTotals()
    {
        var site = await LoggedInAdmin();
        var (i1, i2) = ("A" + Id(), "B" + Id());
        // Two pallets go on the first invoice and one on the second. dim is written both with and
        // without spaces, and the second pallet has no weighing time.
        Site.Sql("cargo", $"""
            INSERT INTO DNN_Pallet (invoice_no, model, pallet_id, gw, dim, NgayTao, fwd, NgayGioCanXong) VALUES
            ('{i1}', 'M1', 'P1', 100, '100x120x50', '2026-03-01 08:15', 'AGI', '2026-03-01 09:05'),
            ('{i1}', 'M1', 'P2', 50, '100 x 100 x 100', '2026-03-01 08:20', 'AGI', NULL), ('{i2}', 'M2', 'P3', 10, '10x10x10', '2026-03-02 08:00', 'SF', NULL)
            """);
        await site.Get("TruyVanInvoice.aspx");
        // The query is posted back after a GET of the page, with the invoice numbers one per line
        // in the list box and the button's name and caption.
        var page = await site.Post(new() { ["ctl00$MainContent$txtListDanhSachDNN"] = i1 + "\r\n" + i2, ["ctl00$MainContent$btnTruyVan"] = "Truy vấn" });
        // Volume is the product of the three dimensions divided by 1,000,000: 100x120x50 is
        // 600,000, giving 0.60. The creation stamp is split into a date cell and a time cell.
        Assert.Contains($"<td>1</td><td>{i1}</td><td>M1</td><td>P1</td><td>100</td><td>100x120x50</td><td>0.60</td><td>01/03/2026</td><td>08:15</td><td>AGI</td><td>01/03/2026</td><td>09:05</td>", page);
        // The total row shows 3 pallets, a weight of 100 + 50 + 10 = 160, and a volume of 0.60 +
        // 1.00 + 0.001, shown as 1.60.
        Assert.Contains("<td colspan=\"3\">TOTAL</td><td>3</td><td>160</td><td></td><td>1.60</td>", page);
    }

    [Fact]
    public async Task ExportsAreListedByStage()
    {
        var site = await LoggedInAdmin();
        var (m1, m2, m3) = ("E" + Id(), "E" + Id(), "E" + Id());
        // Three exports with TrangThai 0, 2 and 6, which the test expects in reExport's booking,
        // accepted and complete lists respectively.
        Site.Sql("cargo", $"""
            INSERT INTO HangXuat (mawb, pcs, gw, flightNo, flightDateTime, fwd, warehouse, dest, TrangThai, DuyetCoDOC) VALUES
            ('{m1}', 3, 12.5, 'VN1', '2026-03-05 10:30', 'DRAVARIO', 'ASC', 'HKG', 0, ''), ('{m2}', 4, 20, 'VN2', '2026-03-06 11:00', 'DRAVARIO', 'MFS', 'NRT', 2, 'Y'),
            ('{m3}', 1, 5, 'VN3', '2026-04-06 11:00', 'AGI', 'ASC', 'HKG', 6, '')
            """);
        var export = D(await site.Call("Export.aspx/reExport", """{"ajaxGet":{"get":""}}"""))[0];
        var booking = export.GetProperty("exportBooking").EnumerateArray().Single(r => S(r, "mawb") == m1);
        // flightDateTime is split into a day/month/year date and a time, and gw is shown with two
        // decimals.
        Assert.Equal(("05/03/2026", "12.50"), (S(booking, "flightDate"), S(booking, "gw")));
        var accepted = export.GetProperty("exportAccepted").EnumerateArray().Single(r => S(r, "mawb") == m2);
        Assert.Equal(("06/03/2026", "11:00", "NRT"), (S(accepted, "flightDate"), S(accepted, "flightTime"), S(accepted, "dest")));
        Assert.Contains(export.GetProperty("exportComplete").EnumerateArray(), r => S(r, "mawb") == m3);

        // This list is expected to hold m1 and m2, which share a fwd value, and not m3, which has
        // another. pcs comes back as a JSON number.
        var billing = D(await site.Call("BillingvsUpdate.aspx/listAllExportDRAVARIO", "{}"));
        Assert.Equal(3, billing.GetProperty("Booking").EnumerateArray().Single(r => S(r, "mawbBooking") == m1).GetProperty("pcsBooking").GetInt32());
        Assert.Equal("Y", S(billing.GetProperty("Accepted").EnumerateArray().Single(r => S(r, "mawbAccepted") == m2), "DuyetCoDOC"));
        Assert.DoesNotContain(billing.GetProperty("Complete").EnumerateArray(), r => S(r, "mawbComplete") == m3);
    }

    [Fact]
    public async Task TheSummaryShowsTheYear()
    {
        var site = await LoggedInAdmin();
        var nam = Random.Shared.Next(3000, 9000);
        var kh = await Customer(site);
        // The customer is renamed by SQL to the name the summary reports under. Billing and export
        // rows are then inserted straight into the tables for a year no other rows are likely to
        // use.
        Site.Sql("cargo", $"""
            UPDATE ThanhToan_KHDT SET Ten = 'DRAVARIO' WHERE Id = {kh};
            INSERT INTO ThanhToan (makh, loaihinh, thang, nam, giatri) VALUES ({kh}, 'EXP', 3, {nam}, 100), ({kh}, 'IMP', 3, {nam}, 40), ({kh}, 'EXP', 4, {nam}, 7);
            INSERT INTO HangXuat (mawb, pcs, gw, flightDateTime, dest, warehouse) VALUES ('S{Id()}', 1, 20, '{nam}-03-05', 'HKG', 'MFS'), ('S{Id()}', 1, 5, '{nam}-04-05', 'HKG', 'ASC');
            """);
        var page = await site.Get($"BaoCao/TongHop.aspx?Nam={nam}");
        // Month 3 shows the 100 EXP and 40 IMP totals side by side.
        Assert.Contains("<td class=\"thang\">3</td><td class=\"xuat\">100.00</td><td class=\"nhap\">40.00</td>", page);
        // The per-customer export table puts month 4's 7 in this customer's column, with zero in
        // the other columns.
        Assert.Contains("<td class=\"thang\">4</td><td class=\"agi\">0.00</td><td class=\"dam\">0.00</td><td class=\"dravario\">7.00</td>", page);
        // The per-customer import table puts month 3's 40 in the same customer's column.
        Assert.Contains("<td class=\"thang\">3</td><td class=\"agi\">0.00</td><td class=\"dam\">0.00</td><td class=\"dravario\">40.00</td><td class=\"ei\">0.00</td></tr>", page);
        // The warehouse cell shows the 20 weight of the export row stored there.
        Assert.Contains("<td class=\"mfs\" ten=\"mfs\">20.00</td>", page);
        // Month 4's export amount appears on its own as 7.00.
        Assert.Contains("<td class=\"thang\" >4</td><td class=\"amount\" >7.00</td>", page);
        // Weight per destination adds both HKG rows: 20 + 5 = 25.00.
        Assert.Contains("<td class=\"des\" >HKG</td><td class=\"trongluong\" >25.00</td></tr>", page);
    }

    /// <summary>
    /// Reads one sheet of an .xlsx file as a list of cell=value strings. Shared strings are
    /// collected in order from each &lt;t&gt; element. A cell marked t="s" holds an index into that
    /// list, any other cell holds its value as written, and a cell with no &lt;v&gt; gets an empty
    /// value. For example, &lt;c r="B18" t="s"&gt;&lt;v&gt;3&lt;/v&gt;&lt;/c&gt; becomes B18=
    /// followed by the fourth shared string.
    /// </summary>
    static List<string> Cells(string file, int sheet)
    {
        using var zip = ZipFile.OpenRead(file);
        var shared = Regex.Matches(new StreamReader(zip.GetEntry("xl/sharedStrings.xml").Open()).ReadToEnd(), "<t[^>]*>([^<]*)</t>").Select(m => m.Groups[1].Value).ToList();
        var xml = new StreamReader(zip.GetEntry($"xl/worksheets/sheet{sheet}.xml").Open()).ReadToEnd();
        return Regex.Matches(xml, "<c r=\"([A-Z]+\\d+)\"([^>]*)>(?:<v>([^<]*)</v>)?").Select(m =>
            m.Groups[1].Value + "=" + (m.Groups[2].Value.Contains("t=\"s\"") ? shared[int.Parse(m.Groups[3].Value)] : m.Groups[3].Value)).ToList();
    }

    [Fact]
    public async Task CustomerStatementsAreWrittenToTheFileServer()
    {
        var site = await LoggedInAdmin();
        // The bill and file name are fresh on each run; the name becomes the file written under
        // OTHER/BAOCAO.
        var (mawb, name) = ("738-" + Id(), "DR" + Id());
        // Rows for the report's fwd and date range are deleted first so only these rows fall in
        // the range. The HE row's date lies outside it.
        Site.Sql("cargo", $"""
            DELETE FROM HangXuat_HAWB WHERE FWD = 'DRAVARIO' AND NgayLamSLI BETWEEN '1990-05-01' AND '1990-05-31';
            INSERT INTO HangXuat_HAWB (SoMaWB, SoHAWB, ChuyenBay, NgayBayBK, GioBayBK, SoKien, TrongLuong, NgayLamSLI, GioLamSLI, SoDNN, Warehouse_EXP, FWD, Factory, GhiChu) VALUES
            ('{mawb}', 'HC', 'VN5', '1990-05-02', '10:00', 4, 40, '1990-05-01', '09:00', 'D3', 'ASC', 'DRAVARIO', 'F2', 'g'),
            ('{mawb}', 'HD', 'VN5', '1990-05-02', '10:00', 1, 10, '1990-05-01', '09:30', 'D4', 'ASC', 'DRAVARIO', 'F2', ''),
            ('{mawb}', 'HE', 'VN5', '1990-05-02', '10:00', 1, 10, '1990-06-01', '09:30', 'D5', 'ASC', 'DRAVARIO', 'F2', '');
            DELETE FROM VanChuyen_Container WHERE NgayGioContDenNhaMay < '1991-01-01';
            INSERT INTO VanChuyen_Container (KhachHang, MAWB, HAWB, SoToKhai, SoKien, DichVu, NgayGioContDenNhaMay, BienKiemSoat, NhaCungCapVanTai, Tuyen) VALUES
            ('RALRIDEX', '{mawb}', 'H1', 'TK1', 2, 'Truck', '1990-05-31 14:05:09', '29C', 'VT', 'HN-HP'), ('OTHER', '{mawb}', 'H2', 'TK2', 1, 'Truck', '1990-05-03 14:05:09', '29C', 'VT', 'HN-HP');
            """);
        // The report writes an .xlsx file into the file folder, and the test reads it back from
        // disk.
        await site.Call("BaoCaoOther.aspx/DRAVARIO_REPORT", $$$"""{"ajaxGet3":{"get1":"1990-05-01","get2":"1990-05-31","get3":"{{{name}}}"}}""");
        var file = Path.Combine(FtpDir, "OTHER", "BAOCAO", name + ".xlsx");
        var fees = Cells(file, 1);
        // The first sheet lists the bill at B18 and the in-range HD row at C19. HE, dated after
        // the range, must not follow at C20.
        Assert.Contains("B18=" + mawb, fees);
        Assert.Contains("C19=HD", fees);
        Assert.DoesNotContain("C20=HE", fees);
        // Sheet 2's 50.00 matches the in-range weights 40 + 10, and sheet 3's 5 matches their
        // pieces 4 + 1.
        Assert.Contains("I19=50.00", Cells(file, 2));
        Assert.Contains("J18=5", Cells(file, 3));

        // The second report takes container rows by customer and date. Only H1 matches, so no H2
        // row follows at B3.
        await site.Call("BaoCaoOther.aspx/RALRIDEX_REPORT", $$$"""{"ajaxGet3":{"get1":"1990-05-01","get2":"1990-05-31","get3":"{{{name}}}R"}}""");
        var ral = Cells(Path.Combine(FtpDir, "OTHER", "BAOCAO", name + "R.xlsx"), 1);
        Assert.Contains("B2=H1", ral);
        // The arrival time is stored as a numeric date serial, so the expected text is ToOADate
        // printed with 15 significant digits in the invariant culture.
        Assert.Contains("G2=" + new DateTime(1990, 5, 31, 14, 5, 9).ToOADate().ToString("G15", System.Globalization.CultureInfo.InvariantCulture), ral);
        Assert.DoesNotContain("B3=H2", ral);
        // A name that leads out of the report folder gets an error reply with a Message property
        // instead of a file.
        Assert.Contains("\"Message\"", await site.Call("BaoCaoOther.aspx/RALRIDEX_REPORT", """{"ajaxGet3":{"get1":"1990-05-01","get2":"1990-05-31","get3":"../x"}}"""));
    }

    [Fact]
    public async Task TheERPExportWritesOneFilePerHAWB()
    {
        var site = await LoggedInAdmin();
        // Record 806 and two HAWBs for its month are rewritten with fixed values, so the ERP page
        // sees the same input on every run.
        Site.Sql("cargo", """
            DELETE FROM ThanhToan WHERE id = 806;
            INSERT INTO ThanhToan (id, makh, loaihinh, thang, nam, giatri, giatrisauthue, sohoadon, ngay_phathanh) VALUES (806, NULL, 'EXP', 2, 2018, 1000, 1100, 'HD806', '2018-02-20');
            DELETE FROM HangXuat_HAWB WHERE FWD = 'AGI' AND NgayLamSLI = '2018-02-01';
            INSERT INTO HangXuat_HAWB (SoMaWB, SoHAWB, SoKien, TrongLuong, NgayLamSLI, FWD) VALUES ('806-1', 'HA', 2, 10, '2018-02-01', 'AGI'), ('806-1', 'HB', 3, 15, '2018-02-01', 'AGI');
            """);
        // Old output files for this record are deleted, so the reads below see only what this page
        // load writes.
        foreach (var f in Directory.GetFiles(Path.Combine(FtpDir, "ERP"), "E806*.xml")) File.Delete(f);
        // Loading ERP.aspx writes the files, and the session stays on the page instead of being
        // sent away.
        await site.Get("ERP.aspx");
        Assert.Equal("/ERP.aspx", site.Location);
        // Files are named E, then the record id, then the HAWB's position: E8060 holds HA and
        // E8061 holds HB.
        var xml = File.ReadAllText(Path.Combine(FtpDir, "ERP", "E8061.xml"));
        // TAX_VALUE is giatrisauthue minus giatri, 1100 - 1000 = 100.00. ZO_TARGET_QTY is the
        // HAWB's weight, 15 for HB. BILL_DATE is the issue date written as yyyyMMdd.
        foreach (var part in new[] { "<BILL_DATE>20180220</BILL_DATE>", "<ZVAT_NO>HD806</ZVAT_NO>", "<ZO_TRANS_TYPE>ZO15</ZO_TRANS_TYPE>", "<PURCH_NO_C>HB</PURCH_NO_C>",
                     "<NAME>806-1</NAME>", "<ZO_TARGET_QTY>15.00</ZO_TARGET_QTY>", "<COND_VALUE>1000.00</COND_VALUE>", "<TAX_VALUE>100.00</TAX_VALUE>" })
            Assert.Contains(part, xml);
        Assert.Contains("<PURCH_NO_C>HA</PURCH_NO_C>", File.ReadAllText(Path.Combine(FtpDir, "ERP", "E8060.xml")));
    }

    [Fact]
    public async Task AForwarderSeesItsOwnExportsByStage()
    {
        var k = Id();
        var fwd = "F" + k;
        // The forwarder code and both bills share one fresh id, so they belong to this run alone,
        // and the session is opened for that code.
        var site = await User(fwd);
        var (m1, m2) = ("M" + k, "N" + k);
        // m1 belongs to this forwarder and has no flight time. m2 carries another code. The O row
        // has TrangThai 6 and a flight time, and is expected under the delivered heading.
        Site.Sql("cargo", $"""
            INSERT INTO HangXuat (mawb, pcs, gw, fwd, TrangThai, flightDateTime) VALUES ('{m1}', 3, 12.5, '{fwd}', 0, NULL), ('{m2}', 1, 5, 'X{fwd}', 0, NULL), ('O{k}', 1, 5, '{fwd}', 6, NOW());
            INSERT INTO HangXuat_HAWB (SoMaWB, SoHAWB, SoKien, TrongLuong) VALUES ('{m1}', 'HX1', 2, 6), ('{m1}', 'HX2', 1, 6.5);
            """);
        var page = await site.Get("TracuuCongno_B.aspx");
        // The page text between the two headings is cut out, so m1 and m2 are checked within that
        // section alone.
        var notWeighed = page[page.IndexOf("Hàng chưa tạo phiếu cân")..page.IndexOf("Hàng đã tạo phiếu cân")];
        Assert.Contains($"<td>{m1}</td>", notWeighed);
        Assert.DoesNotContain($"<td>{m2}</td>", notWeighed);
        Assert.Contains($"<td>O{k}</td>", page[page.IndexOf("Hàng đã giao xong")..]);
        // m1's HAWB rows are numbered, and the second row shows its 6.5 weight as 6.50.
        Assert.Contains("<td>2</td><td>HX2</td><td>1</td><td>6.50</td>", page);
        Assert.Contains("id=\"ctl00_MainContent_ASPxLabelPcs\">3</span>", page);
        // Posting the grid's print button for row 0 redirects to the manifest of m1, the first
        // row.
        await site.Post(new() { ["__EVENTTARGET"] = "ctl00$MainContent$grid1", ["__EVENTARGUMENT"] = "BTN|BtnPrint|0" });
        Assert.Equal("/ConsolManifest.aspx?MAWB=" + m1, site.Location);
    }

    [Fact]
    public async Task PantosMawbsAreListedForTheirGroupsAndClosed()
    {
        var site = await LoggedInAdmin();
        var mawb = "P" + Id();
        // Two input rows share the bill, both with VISIBLE 1. The first pallet id is the bill plus
        // 1, which is also the warehouse shipment inserted below.
        Site.Sql("cargo", $"INSERT INTO Draberex_Input (MODELNO, CIPL, PALLET, MAWB, HAWB, FLIGHTNO, VISIBLE) VALUES ('MD', 'C1', '{mawb}1', '{mawb}', 'H1', 'VN9', 1), ('MD', 'C2', 'PL2', '{mawb}', 'H2', 'VN9', 1)");
        Site.Sql("cargo", $"INSERT INTO HangXuat (mawb, gw, cutot, fwd, warehouse) VALUES ('{mawb}', 42.5, '2026-12-20 09:30', 'AGI', 'ALS'); INSERT INTO KhoHang (SoSHIPMENT, TrongLuong, KichThuoc, NgayNhap, GioNhap) VALUES ('{mawb}1', 20, '120x100x80', '2026-12-19', '07:45')");
        var list = D(await site.Call("TracuuCongno_B.aspx/reDraberex", """{"ajaxGet":{"get":""}}"""))[0];
        var se = list.GetProperty("se").EnumerateArray().Single(r => S(r, "mawb") == mawb);
        // pcs counts the two input rows. gw has two decimals, and cutot comes back in the server's
        // general date format.
        Assert.Equal(("2", "42.50", "12/20/2026 9:30:00 AM", "AGI", "ALS"), (S(se, "pcs"), S(se, "gw"), S(se, "cutot"), S(se, "fwd"), S(se, "warehouse")));
        var line = list.GetProperty("dese").EnumerateArray().First(r => S(r, "mawb") == mawb);
        // Pallet lines are joined to the warehouse row by pallet id, which supplies its weight,
        // size, and entry date and time.
        Assert.Equal((mawb + "1", "20.00", "120x100x80", "19/12/2026", "07:45"), (S(line, "palletid"), S(line, "gw"), S(line, "kichthuoc"), S(line, "ngaynhap"), S(line, "gionhap")));
        Assert.Equal(new[] { "H1", "H2" }, list.GetProperty("dese").EnumerateArray().Where(r => S(r, "mawb") == mawb).Select(r => S(r, "hawb")));
        // An outside session gets an empty list.
        Assert.Empty(D(await (await User()).Call("TracuuCongno_B.aspx/reDraberex", """{"ajaxGet":{"get":""}}""")).EnumerateArray());
        // A user of group 24, whom the page sends away, closes nothing by calling its method directly.
        var refused = "u" + Id();
        // The account is inserted straight into the table with an MD5 hash of its password, which
        // lets LogIn with pw succeed.
        Site.Sql("cargo", $"INSERT INTO TaiKhoan (TaiKhoan, MatKhau, TenHienThi, NhomId) VALUES ('{refused}', MD5('pw'), 'User', 24)");
        var other = new Site();
        await other.LogIn(refused, "pw");
        await other.Call("TracuuCongno_B.aspx/updatePantoswMawb", $$$"""{"ajaxGet":{"get":"{{{mawb}}}"}}""");
        // Both rows stay at VISIBLE 1 after the refused call.
        Assert.Equal(new[] { "1", "1" }, Site.Sql("cargo", $"SELECT VISIBLE FROM Draberex_Input WHERE MAWB = '{mawb}'"));
        // The admin's call hides the bill, so it no longer appears in the list.
        await site.Call("TracuuCongno_B.aspx/updatePantoswMawb", $$$"""{"ajaxGet":{"get":"{{{mawb}}}"}}""");
        Assert.DoesNotContain(mawb, await site.Call("TracuuCongno_B.aspx/reDraberex", """{"ajaxGet":{"get":""}}"""));
    }
}

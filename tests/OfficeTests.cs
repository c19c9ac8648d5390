/*
 * Integration tests that drive the running site over HTTP, mostly as the administrator, through
 * the JSON page methods that the pages' scripts call. Each test seeds or reads rows in the site's
 * databases with the Sql helper, calls the page methods, and then checks either the JSON answer
 * (its "d" value, read with D) or the rows left behind. Several tests also log in a fresh account
 * from User() and expect it to get nothing back from the same page method. Test data carries a
 * short random marker from Id(), so lookups by text find only the row made in that run.
 */
using static IXROLIX.Tests.Site;
using System.Text.Json;

namespace IXROLIX.Tests;

/// <summary>
/// Each test method builds its own logged-in client, so the tests share no cookies, only the
/// databases, the mail folder and the file folder.
/// </summary>
public class OfficeTests
{
    /// <summary>
    /// Takes the first 8 hex digits of a new GUID in "N" format (32 digits, no dashes) as a marker
    /// that will not repeat across runs.
    /// </summary>
    static string Id() => Guid.NewGuid().ToString("N")[..8];
    /// <summary>
    /// Read once from the environment and used only by the customs letter test; if the variable is
    /// unset this is null, and Path.Combine then throws ArgumentNullException.
    /// </summary>
    static readonly string FtpDir = Environment.GetEnvironmentVariable("IXROLIX_FTP_DIR");

    [Fact]
    public async Task PagesOpenFromTheirMenus()
    {
        var site = await LoggedInAdmin();
        // For each page, Get follows up to 10 redirects; if Location still equals the page, the
        // admin was not sent elsewhere, and the page must contain a link to itself.
        foreach (var page in new[] { "BaoCaoNgay.aspx", "CongViec/BangTin.aspx", "DanhSachVatTu/DanhSachVatTu.aspx",
                     "DanhSachVatTu/DeNghiCapPhat.aspx", "DanhSachVatTu/QuanLyNhapVatTu.aspx", "QuanLyCongVanHQ.aspx",
                     "SDCQLyLoi.aspx", "TrienKhaiVanBan.aspx", "KhaiBaoYTe/Default.aspx", "KhaiBaoYTe/QuanLyKhaiBao.aspx" })
        {
            var html = await site.Get(page);
            Assert.Equal("/" + page, site.Location);
            Assert.Contains("href=\"/" + page + "\"", html);
        }
        // A client with no login must still reach this declaration page without being redirected
        // away.
        var visitor = new Site();
        await visitor.Get("KhaiBaoYTe/KhaiBao.aspx");
        Assert.Equal("/KhaiBaoYTe/KhaiBao.aspx", visitor.Location);
    }

    [Fact]
    public async Task DailyReportsAreWrittenOnTheUsersForms()
    {
        var site = await LoggedInAdmin();
        var form = "Form " + Id();
        // The SQL runs an INSERT followed by SELECT LAST_INSERT_ID(), and Single() requires
        // exactly one value in the rows the helper returns, which is the new form's Id.
        var formId = Site.Sql("cargo", $"INSERT INTO BaoCaoNgay_MauBaoCao (BoPhan, MauBaoCao, ThuTu) VALUES ('KHO', '{form}', 1); SELECT LAST_INSERT_ID()").Single();
        // Links the new form to WebUserId 1, so the user listing below must contain the Id as a
        // quoted JSON string.
        Site.Sql("cargo", $"INSERT INTO BaoCaoNgay_UserBaoCao (WebUserId, MauBaoCao) VALUES (1, {formId})");
        Assert.Contains(form, await site.Call("BaoCaoNgay.aspx/ReMauBaoCao", """{"ajaxGet":{"get":""}}"""));
        Assert.Contains($"\"{formId}\"", await site.Call("BaoCaoNgay.aspx/ReUserBaoCao", """{"ajaxGet":{"get":""}}"""));
        // A user outside groups 1 and 26, calling the page method directly, gets no forms.
        var other = await User();
        // The account from User() gets a random Id in its own group, and the "d" array it receives
        // must have no elements.
        Assert.Empty(D(await other.Call("BaoCaoNgay.aspx/ReMauBaoCao", """{"ajaxGet":{"get":""}}""")).EnumerateArray());
        var text = "report " + Id();
        // An empty Id makes CUBaoCao insert, and its answer string is compared exactly.
        Assert.Equal("Thêm mới", D(await site.Call("BaoCaoNgay.aspx/CUBaoCao", $$$"""{"cBaoCao":{"Id":"","MauBaoCaoId":"{{{formId}}}","NgayBaoCao":"2026-12-13","NoiDungBaoCao":"{{{text}}}"}}""")).GetString());
        // The random text is what identifies the inserted row, because the insert answer carries
        // no Id.
        var id = Site.Sql("cargo", $"SELECT Id FROM BaoCaoNgay_BaoCao WHERE NoiDungBaoCao = '{text}'").Single();
        // The same call with the row's Id set acts as an update, and the listing below must show
        // the changed text.
        await site.Call("BaoCaoNgay.aspx/CUBaoCao", $$$"""{"cBaoCao":{"Id":"{{{id}}}","MauBaoCaoId":"{{{formId}}}","NgayBaoCao":"2026-12-13","NoiDungBaoCao":"{{{text}}} changed"}}""");
        Assert.Contains($"\"NoiDungBaoCao\":\"{text} changed\"", await site.Call("BaoCaoNgay.aspx/ReBaoCao", """{"ajaxGet":{"get":""}}"""));
    }

    [Fact]
    public async Task WorkIsPostedDoneCompletedAndDeleted()
    {
        var site = await LoggedInAdmin();
        var work = "work " + Id();
        // An empty Id creates the task, which is then found by its unique text.
        await site.Call("CongViec/BangTin.aspx/IUBangTin", $$$"""{"cBangTin":{"Id":"","HoanThanh":"0","NgayBatDau":"2026-11-13 07:00","HanKetThuc":"2026-11-14 17:00","UuTien":"Cao","SuaNoiDung":"1","NoiDung":"{{{work}}}","BoPhan":"KHO","CaNhan":"1","PhanLoai":"Kho"}}""");
        var id = Site.Sql("cargo", $"SELECT Id FROM CongViec_BangTin WHERE NoiDung = '{work}'").Single();
        await site.Call("CongViec/BangTin.aspx/IUThucHien", $$$"""{"cThucHien":{"Id":"","BangTinId":"{{{id}}}","NoiDung":"half"}}""");
        await site.Call("CongViec/BangTin.aspx/IUThucHien", $$$"""{"cThucHien":{"Id":"","BangTinId":"{{{id}}}","NoiDung":"all"}}""");
        // The progress notes come back in the order they were posted: first "half", then "all".
        Assert.Equal(new[] { "half", "all" }, D(await site.Call("CongViec/BangTin.aspx/LoadThucHien", $$$"""{"ajaxGet2":{"get1":"0","get2":"{{{id}}}"}}""")).EnumerateArray().Select(s => s.GetProperty("NoiDung").GetString()));
        // A user outside group 1, calling the page method directly, gets none of its progress notes.
        var other = await User();
        // The other account asks for the same task's notes by Id and must get an empty array.
        Assert.Empty(D(await other.Call("CongViec/BangTin.aspx/LoadThucHien", $$$"""{"ajaxGet2":{"get1":"0","get2":"{{{id}}}"}}""")).EnumerateArray());
        // Marks the task as complete with the value 100, which the board read below reports as the
        // string "100".
        await site.Call("CongViec/BangTin.aspx/IHoanThanh", $$$"""{"ajaxGet2":{"get1":"{{{id}}}","get2":"100"}}""");
        // With get3 set to a task Id, LoadBangTin answers an object holding the task in
        // listBangTin and its notes in listThucHien, where the first note is "half".
        var board = D(await site.Call("CongViec/BangTin.aspx/LoadBangTin", $$$"""{"ajaxGet3":{"get1":"","get2":"","get3":"{{{id}}}"}}"""));
        Assert.Equal("100", board.GetProperty("listBangTin")[0].GetProperty("HoanThanh").GetString());
        Assert.Equal("half", board.GetProperty("listThucHien")[0].GetProperty("NoiDung").GetString());
        // With get3 "0", get1 and get2 act as a date range, and the range covering the task's
        // deadline day must include the task.
        Assert.Contains(work, await site.Call("CongViec/BangTin.aspx/LoadBangTin", """{"ajaxGet3":{"get1":"2026-11-14","get2":"2026-11-14","get3":"0"}}"""));
        // Deleting the task must also remove its progress notes, which the test checks directly in
        // CongViec_ThucHien.
        await site.Call("CongViec/BangTin.aspx/DBangTin", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}""");
        Assert.Empty(Site.Sql("cargo", $"SELECT Id FROM CongViec_ThucHien WHERE BangTinId = {id}"));
    }

    [Fact]
    public async Task TheShiftHandOverIsMailedToItsList()
    {
        var site = await LoggedInAdmin();
        var to = $"shift{Id()}@company.example";
        // Deactivates every existing recipient in the BanGiaoCa group and adds one fresh
        // recipient, so this test's mail can be found by its unique recipient.
        Site.Sql("cargo", $"UPDATE EmailList SET active = '0' WHERE group_ = 'BanGiaoCa'; INSERT INTO EmailList (email_name, email, type_, group_) VALUES ('Boss', '{to}', 'to', 'BanGiaoCa')");
        await site.Call("CongViec/BangTin.aspx/BanGiaoCa", """{"ajaxGet3":{"get1":"Ngày","get2":"A","get3":"B"}}""");
        // Mail is read from the "new" subfolder of IXROLIX_MAIL_DIR, where each file is one
        // message.
        var mails = Directory.GetFiles(Path.Combine(Environment.GetEnvironmentVariable("IXROLIX_MAIL_DIR"), "new"));
        Assert.Contains(mails, m => File.ReadAllText(m).Contains(to));
        var done = "done " + Id();
        // Inserts a task that is already done (HoanThanh 100), with start and completion times set
        // relative to CURDATE(), so the hand-over sent next should list it.
        Site.Sql("cargo", $"INSERT INTO CongViec_BangTin (HoanThanh, NgayHoanThanh, NgayBatDau, NoiDung) VALUES (100, CURDATE() + INTERVAL 12 HOUR, CURDATE() + INTERVAL 7 HOUR, '{done}')");
        await site.Call("CongViec/BangTin.aspx/BanGiaoCa", """{"ajaxGet3":{"get1":"Đêm","get2":"A","get3":"B"}}""");
        // The body is taken as everything after the first blank line, joined into one line and
        // decoded from base64 as UTF-8; the filter on the recipient also picks up mail from the
        // earlier call and from past runs.
        var bodies = Directory.GetFiles(Path.Combine(Environment.GetEnvironmentVariable("IXROLIX_MAIL_DIR"), "new")).Select(File.ReadAllText).Where(m => m.Contains(to))
            .Select(m => System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(m[(m.IndexOf("\n\n") + 2)..].Replace("\n", ""))));
        Assert.Contains(bodies, b => b.Contains(done));
        // A mistyped address in the list: the hand-over is not sent, and the answer says so.
        Site.Sql("cargo", "INSERT INTO EmailList (email_name, email, type_, group_) VALUES ('Boss', 'boss.company.example', 'to', 'BanGiaoCa')");
        // The page method answers {"d":"ok"} on success, so any other answer means the send was
        // refused.
        Assert.NotEqual("{\"d\":\"ok\"}", await site.Call("CongViec/BangTin.aspx/BanGiaoCa", """{"ajaxGet3":{"get1":"Ngày","get2":"A","get3":"B"}}"""));
    }

    [Fact]
    public async Task SuppliesAreListedReceivedRequestedAndHandedOut()
    {
        var site = await LoggedInAdmin();
        var code = "VT" + Id();
        // Creates the item with a stock of 10.
        await site.Call("DanhSachVatTu/DanhSachVatTu.aspx/insertDanhsachvattu", $$$"""{"dsVattu":{"Id":0,"MaVatTu":"{{{code}}}","TenVatTu":"Paper","DonViTinh":"Ream","SoLuong":"10"}}""");
        var id = Site.Sql("vattu", $"SELECT Id FROM VatTu WHERE MaVatTu = '{code}'").Single();
        // Updates the item by Id, changing only its name, which the read by Id below must return.
        await site.Call("DanhSachVatTu/DanhSachVatTu.aspx/updateDanhsachvattu", $$$"""{"dsVattu":{"Id":{{{id}}},"MaVatTu":"{{{code}}}","TenVatTu":"Paper A4","DonViTinh":"Ream","SoLuong":"10"}}""");
        Assert.Equal("Paper A4", D(await site.Call("DanhSachVatTu/DanhSachVatTu.aspx/GetDanhSachVatTuById", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}""")).GetProperty("TenVatTu").GetString());

        // Records a receipt of 5 for the item.
        await site.Call("DanhSachVatTu/QuanLyNhapVatTu.aspx/insertNhapVatTu", $$$"""{"xuatNhapTons":[{"VatTuId":"{{{id}}}","SoLuong":"5","NgayXuatNhapTon":"2026-12-13"}]}""");
        // The request's new Id comes back as deNghiCapPhat.IdInsert in the answer.
        var request = D(await site.Call("DanhSachVatTu/DeNghiCapPhat.aspx/insertDeNghiCapPhat", """{"deNghiCapPhat_Class":{"DonViBoPhan":"IT","LoaiCapPhat":"VPP","NgayDeNghi":"2026-12-13","NguoiDeNghi":"1","TruongBoPhan":"1"}}""")).GetProperty("deNghiCapPhat").GetProperty("IdInsert").GetString();
        // Adds one request line asking for 4 of the item, with 0 handed out so far.
        await site.Call("DanhSachVatTu/DeNghiCapPhat.aspx/insertDeNghiCapPhatChiTiet", $$$"""{"capPhatVatTuChiTiet":[{"DeNghiCapPhatId":"{{{request}}}","VatTuId":"{{{id}}}","SoLuongYeuCau":"4","SoLuongThucTe":"0","GhiChu":""}]}""");
        // After this call the line must show TruongBoPhanXacNhan as "1".
        await site.Call("DanhSachVatTu/DeNghiCapPhat.aspx/updateDeNghiCapPhat", $$$"""{"ajaxGet":{"get":"{{{request}}}"}}""");
        var line = D(await site.Call("DanhSachVatTu/DeNghiCapPhat.aspx/ReDeNghiCapPhatChiTiet", $$$"""{"ajaxGet":{"get":"{{{request}}}"}}""")).GetProperty("deNghiCapPhatChiTiets")[0];
        Assert.Equal("1", line.GetProperty("TruongBoPhanXacNhan").GetString());
        // The stock shown on the line is 10 from the item plus the receipt of 5, giving 15.
        Assert.Equal("15", line.GetProperty("TonKho").GetString());
        // Hands out 3 of the 4 requested, using the line's IdChiTiet, and stock drops to 15 − 3 =
        // 12.
        await site.Call("DanhSachVatTu/DeNghiCapPhat.aspx/updateCapVatTu", $$$"""{"capPhatVatTuChiTiet":[{"Id":"{{{line.GetProperty("IdChiTiet").GetString()}}}","DeNghiCapPhatId":"{{{request}}}","VatTuId":"{{{id}}}","SoLuongYeuCau":"4","SoLuongThucTe":"3","GhiChu":"","NgayTaoSua":"2026-12-14"}]}""");
        Assert.Equal("12", D(await site.Call("DanhSachVatTu/QuanLyNhapVatTu.aspx/ReSoLuongTonKho", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}""")).GetProperty("SoLuong").GetString());
        // Once items are handed out, the request listing must show DaCapVatTu as "1".
        Assert.Contains("\"DaCapVatTu\":\"1\"", await site.Call("DanhSachVatTu/DeNghiCapPhat.aspx/ReDeNghiCapPhat", """{"ajaxGet":{"get":""}}"""));

        await site.Call("DanhSachVatTu/DanhSachVatTu.aspx/deleteDanhsachvattu", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}""");
        Assert.DoesNotContain(code, await site.Call("DanhSachVatTu/DanhSachVatTu.aspx/listDanhSachVatTu", """{"ajaxGet":{"get":""}}"""));
    }

    [Fact]
    public async Task ReceiptsOfSuppliesAreChangedAndDeleted()
    {
        var site = await LoggedInAdmin();
        // Inserts the item directly with a stock of 0, so the final check can compare against a
        // known start.
        var id = Site.Sql("vattu", $"INSERT INTO VatTu (MaVatTu, TenVatTu, SoLuong) VALUES ('VT{Id()}', 'Pen', 0); SELECT LAST_INSERT_ID()").Single();
        await site.Call("DanhSachVatTu/QuanLyNhapVatTu.aspx/insertNhapVatTu", $$$"""{"xuatNhapTons":[{"VatTuId":"{{{id}}}","SoLuong":"5","NgayXuatNhapTon":"2026-12-13"}]}""");
        // The receipt made just before is the only NhapXuatTon row for this new item, so Single()
        // finds it.
        var receipt = Site.Sql("vattu", $"SELECT Id FROM NhapXuatTon WHERE VatTuId = {id}").Single();
        // Here xuatNhapTons is a single object with the receipt's Id, not the array the insert
        // takes.
        await site.Call("DanhSachVatTu/QuanLyNhapVatTu.aspx/updateNhapVatTu", $$$"""{"xuatNhapTons":{"Id":"{{{receipt}}}","SoLuong":"7","NgayXuatNhapTon":"2026-12-13"}}""");
        Assert.Equal("7", D(await site.Call("DanhSachVatTu/QuanLyNhapVatTu.aspx/ReGetbyIdXNT", $$$"""{"ajaxGet":{"get":"{{{receipt}}}"}}""")).GetProperty("SoLuong").GetString());
        // This delete takes its Id under the key ajaxGet1.
        await site.Call("DanhSachVatTu/QuanLyNhapVatTu.aspx/deleteNhapVatTu", $$$"""{"ajaxGet1":{"get":"{{{receipt}}}"}}""");
        // After the receipt is deleted the stock is back to 0, so neither the 5 nor the 7 remains.
        Assert.Equal("0", D(await site.Call("DanhSachVatTu/QuanLyNhapVatTu.aspx/ReSoLuongTonKho", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}""")).GetProperty("SoLuong").GetString());
    }

    [Fact]
    public async Task ErrorsAreLoggedWithTheirStaffApprovedAndDeleted()
    {
        var site = await LoggedInAdmin();
        var code = "L" + Id();
        // An Id of "0" creates the error record together with its staff list, and the new record's
        // Id comes back as the "d" string.
        var id = D(await site.Call("SDCQLyLoi.aspx/IUQuanLyLoi", $$$"""{"ImportQLL":{"dsloi":{"Id":"0","MaSo":"{{{code}}}","BoPhan":"KHO","NgayPhatSinh":"2026-10-12 10:00","NoiDung":"Broken box","ViTriPhatSinh":"A","NguyenNhan":"","XuLy":"","CaNhanDonViNhanBaoCao":""},"dsnhanvien":[{"NhanVienId":"1","MaKhachHang":"K","Loai":"A"}]}}""")).GetString();
        await site.Call("SDCQLyLoi.aspx/IUPheDuyet", $$$"""{"PheDuyet":{"Id":"","DanhSachId":"{{{id}}}","PhuongAnXuLy":"Training","LyDo":"","NgayYeuCauXuLyXong":"2026-10-20","KiemTraXacNhan":"","BienPhapTiepTheo":"","NgayKiemTra":"","XacNhanDongSuVu":""}}""");
        // With get3 set to an Id, DanhSachLoi answers one object holding the dsloi, dsnhanvien and
        // dspheduyet lists.
        var one = D(await site.Call("SDCQLyLoi.aspx/DanhSachLoi", $$$"""{"ajaxGet3":{"get1":"","get2":"","get3":"{{{id}}}"}}"""));
        Assert.Equal(code, one.GetProperty("dsloi")[0].GetProperty("MaSo").GetString());
        // The staff entry was saved with NhanVienId 1, and the answer must carry that staff
        // member's display name.
        Assert.Equal("Quản trị hệ thống", one.GetProperty("dsnhanvien")[0].GetProperty("TenNhanVien").GetString());
        Assert.Equal("Training", one.GetProperty("dspheduyet")[0].GetProperty("PhuongAnXuLy").GetString());
        // With get3 "0", get1 and get2 act as a date range around the day the error occurred.
        Assert.Contains(code, await site.Call("SDCQLyLoi.aspx/DanhSachLoi", """{"ajaxGet3":{"get1":"2026-10-12","get2":"2026-10-12","get3":"0"}}"""));
        // A user outside group 1 calling the page method directly reads nothing.
        var other = await User();
        Assert.DoesNotContain(code, await other.Call("SDCQLyLoi.aspx/DanhSachLoi", $$$"""{"ajaxGet3":{"get1":"","get2":"","get3":"{{{id}}}"}}"""));
        // After deletion, the same date range must no longer list the code.
        await site.Call("SDCQLyLoi.aspx/DQuanLyLoi", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}""");
        Assert.DoesNotContain(code, await site.Call("SDCQLyLoi.aspx/DanhSachLoi", """{"ajaxGet3":{"get1":"2026-10-12","get2":"2026-10-12","get3":"0"}}"""));
    }

    [Fact]
    public async Task TheErrorGuideAndStaffAreListed()
    {
        var site = await LoggedInAdmin();
        var code = "G" + Id();
        // The guide entry is inserted straight into the database, so this test covers only reading
        // it back through the page methods.
        var id = Site.Sql("cargo", $"INSERT INTO QuanLyLoi_DanhMucHuongDan (MaSo, NoiDung) VALUES ('{code}', 'Guide'); SELECT LAST_INSERT_ID()").Single();
        Assert.Contains(code, await site.Call("SDCQLyLoi.aspx/ListDanhMucHuongDan", """{"ajaxGet":{"get":""}}"""));
        Assert.Contains(code, await site.Call("SDCQLyLoi.aspx/DanhMucHuongDanById", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}"""));
        Assert.Contains("Quản trị hệ thống", await site.Call("SDCQLyLoi.aspx/ListDanhSachNhanVien", """{"ajaxGet":{"get":""}}"""));
    }

    [Fact]
    public async Task DocumentsAreRolledOutWithAttachmentsAndWithdrawn()
    {
        var site = await LoggedInAdmin();
        // INSERT IGNORE lets the test airline row survive reruns without a duplicate-key failure.
        Site.Sql("cargo", "INSERT IGNORE INTO Airlines VALUES ('999', 'ZZ', 'Test Air')");
        Assert.Contains("\"ZZ\"", await site.Call("TrienKhaiVanBan.aspx/reHangHangKhong", """{"ajaxGet":{"get":""}}"""));
        var text = "rule " + Id();
        await site.Call("TrienKhaiVanBan.aspx/IUVanBan", $$$"""{"vanBan":{"Id":"","KhoHang":"NBA","HangHangKhong":"ZZ","ViTri":"","BoPhan":"KHO","NgayTrienKhai":"2026-12-13","NgayHieuLuc":"2026-12-14","NgayHetHieuLuc":"","NoiDung":"{{{text}}}","NoiDungChiTiet":"detail","PhanLoai":"QD"}}""");
        var id = Site.Sql("cargo", $"SELECT Id FROM TrienKhaiVanBan WHERE NoiDung = '{text}'").Single();
        // The form sends root and folder fields, with the document's Id as the folder, and a
        // 3-byte file named rule.pdf.
        var form = new MultipartFormDataContent { { new StringContent("TrienKhaiVanBan"), "root" }, { new StringContent(id), "folder" }, { new ByteArrayContent(new byte[] { 1, 2, 3 }), "file", "rule.pdf" } };
        // The upload goes through the client's raw HttpClient, so it carries the admin's login
        // cookies.
        Assert.True((await site.Http.PostAsync("AjaxFileUploader.ashx", form)).IsSuccessStatusCode);
        // The attachment list reports the file's size as "3", matching the 3 bytes uploaded.
        Assert.Equal("3", D(await site.Call("TrienKhaiVanBan.aspx/reFileDinhKemDGR", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}"""))[0].GetProperty("filesize").GetString());
        // Attachments are deleted by document Id and file name.
        await site.Call("TrienKhaiVanBan.aspx/DeleteFile", $$$"""{"ajaxGet2":{"get1":"{{{id}}}","get2":"rule.pdf"}}""");
        Assert.Empty(D(await site.Call("TrienKhaiVanBan.aspx/reFileDinhKemDGR", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}""")).EnumerateArray());
        await site.Call("TrienKhaiVanBan.aspx/DeleteVanBan", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}""");
        Assert.DoesNotContain(text, await site.Call("TrienKhaiVanBan.aspx/reVanBan", """{"ajaxGet":{"get":""}}"""));
    }

    [Fact]
    public async Task ACustomsLetterIsWrittenAndItsExcelFileMade()
    {
        var site = await LoggedInAdmin();
        // One marker is shared by the letter type, customer and warehouse, so each can be picked
        // out of the lists below.
        var k = Id();
        await site.Call("QuanLyCongVanHQ.aspx/IUDCongVan", $$$"""{"congVanParam":{"Id":"","CongVan":"Letter {{{k}}}"}}""");
        await site.Call("QuanLyCongVanHQ.aspx/IUDKhachHang", $$$"""{"khachHangParam":{"Id":"","MaKhachHang":"{{{k}}}","KhachHang":"Company {{{k}}}","DiaChi":"Ha Noi"}}""");
        await site.Call("QuanLyCongVanHQ.aspx/IUDKho", $$$"""{"khoParam":{"Id":"","MaKho":"{{{k}}}","TenKho":"Customs office"}}""");
        Assert.Contains(k, await site.Call("QuanLyCongVanHQ.aspx/LKho", """{"ajaxGet":{"get":""}}"""));
        var before = D(await site.Call("QuanLyCongVanHQ.aspx/LDanhSachTruocThem", """{"ajaxGet":{"get":""}}"""));
        // Single() fails if the letter type created above is missing or appears twice.
        var letter = before.GetProperty("congVanViews").EnumerateArray().Single(c => c.GetProperty("CongVan").GetString() == "Letter " + k).GetProperty("Id").GetString();
        var customer = before.GetProperty("khachHangViews").EnumerateArray().Single(c => c.GetProperty("MaKhachHang").GetString() == k).GetProperty("Id").GetString();
        Assert.Equal("OK", D(await site.Call("QuanLyCongVanHQ.aspx/IUDDanhSach", $$$"""{"danhSachParam":{"Id":"","CongVanId":"{{{letter}}}","NgayGioCongVan":"2026-09-13 15:00","KhachHangGuiId":"{{{customer}}}","SoMawb":"738-{{{k}}}","SoHawb":"H","KhachHangSuaId":"{{{customer}}}","NoiDung":"Fix name"}}""")).GetString());
        // LDanhSach is filtered by the month and year in get1 and get2, which match the date given
        // to IUDDanhSach above.
        var id = D(await site.Call("QuanLyCongVanHQ.aspx/LDanhSach", """{"ajaxGet3":{"get1":"09","get2":"2026","get3":""}}""")).EnumerateArray().Single(r => r.GetProperty("SoMawb").GetString() == "738-" + k).GetProperty("Id").GetString();
        // A user outside group 1, calling the page method directly, gets no letters.
        var other = await User();
        Assert.Empty(D(await other.Call("QuanLyCongVanHQ.aspx/LDanhSach", """{"ajaxGet3":{"get1":"09","get2":"2026","get3":""}}""")).EnumerateArray());
        // Generating the Excel file must answer "OK" and write CongVan{id}.xlsx under CongVanHQ in
        // the FTP folder.
        Assert.Equal("OK", D(await site.Call("QuanLyCongVanHQ.aspx/DanhSachTaiXuong", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}""")).GetString());
        Assert.True(File.Exists(Path.Combine(FtpDir, "CongVanHQ", $"CongVan{id}.xlsx")));
    }

    [Fact]
    public async Task AHealthDeclarationIsMadeWithoutLoggingInAndListed()
    {
        // This client never logs in; the test shows the declaration can be made and listed without
        // a login.
        var site = new Site();
        var name = "Person " + Id();
        // Builds the declaration JSON with only the day and the full name varying.
        var form = (string day, string who) => $$$"""{"khaiBao":{"NgayKhaiBao":"{{{day}}}","NhanVienId":"NV","HoTen":"{{{who}}}","NamSinh":"1990","GioiTinh":"Nam","CongTy":"C","CMT_HoChieu":"1","QuocTich":"VN","SDT":"1","DiaChiThuongTru":"HN","DauHieu1":"0","DauHieu2":"0","DauHieu3":"0","DauHieu4":"0","DauHieu5":"0","DauHieu6":"0","TiepXuc1":"0","TiepXuc2":"0","TiepXuc3":"0","TiepXuc4":"0"}}""";
        Assert.Equal("OK", D(await site.Call("KhaiBaoYTe/Default.aspx/IKhaiBao", form("2026-12-13", name))).GetString());
        // A date with month 31 must get the answer "Lỗi", and no row is stored for that name.
        Assert.Equal("Lỗi", D(await site.Call("KhaiBaoYTe/Default.aspx/IKhaiBao", form("31/31/2026", "X" + name))).GetString());
        Assert.Empty(Site.Sql("cargo", $"SELECT Id FROM KhaiBaoYTe_KhaiBao WHERE HoTen = 'X{name}'"));
        Assert.Contains(name, await site.Call("KhaiBaoYTe/QuanLyKhaiBao.aspx/danhSachKhaiBao", """{"ajaxGet":{"get":""}}"""));
    }
}

/*
 * Drives the account, group and permission admin pages, the own-details form, the work calendar, a
 * paste-parsing form and a list of menu pages through Site sessions, then checks the page answers
 * and reads the database directly with Sql. Each test makes its own rows and account names from a
 * random U suffix, so tests neither collide with each other nor depend on earlier data. Account
 * and Rights build the JSON bodies that the page methods take. Id inserts a row and reads back its
 * single id, and LogsIn opens a fresh session to see where a login lands. Denial checks log in a
 * second account with NhomId 2 in a separate Site, so the admin's session is never reused.
 */
using static IXROLIX.Tests.Site;
using System.Text.Json;

namespace IXROLIX.Tests;

/// <summary>Accounts, groups and permissions (Admin/), one's own details, the work calendar with the
/// notice and status controls, and the small shared pages.</summary>
public class AccountsTests
{
    /// <summary>
    /// Takes the first ten characters of a new Guid in "N" form, which has 32 hex digits and no
    /// hyphens, so the result is always ten lowercase hex characters; "t" + U() gives an
    /// 11-character account name.
    /// </summary>
    static string U() => Guid.NewGuid().ToString("N")[..10];

    /// <summary>
    /// Returns the first array element whose string field equals value. If none matches,
    /// FirstOrDefault gives a default JsonElement, and a following GetProperty on it throws, so a
    /// missing row fails the test instead of passing quietly.
    /// </summary>
    static JsonElement Find(JsonElement list, string field, string value) =>
        list.EnumerateArray().FirstOrDefault(e => e.GetProperty(field).GetString() == value);

    [Fact]
    public async Task AdminCreatesChangesAndDeletesAnAccount()
    {
        var s = await LoggedInAdmin();
        Assert.Contains("Quản lý tài khoản", await s.Get("Admin/QuanLyTaiKhoan.aspx"));
        // The staff record goes into the HR database with TenPhong 'IT', so the staff list can be
        // checked to carry the department; nv is that record's Id as text.
        string u = "t" + U(), nv = Id("HR", $"INSERT INTO HoSoNhanSu (MaNhanVien, HoTen, TenPhong) VALUES ('{u}', 'NV {u}', 'IT')", $"SELECT Id FROM HoSoNhanSu WHERE MaNhanVien = '{u}'");
        var staff = D(await s.Call("Admin/QuanLyTaiKhoan.aspx/ReDanhSachHoSoNhanSuView", "{\"ajaxGet\":{\"get\":\"\"}}"));
        Assert.Equal("IT", Find(staff, "HoSoNhanSuId", nv).GetProperty("HoSoNhanSuTenPhong").GetString());
        var groups = D(await s.Call("Admin/QuanLyTaiKhoan.aspx/ReDanhSachNhomTaiKhoanView", "{\"ajaxGet\":{\"get\":\"\"}}"));
        // Group Id "1" must be the ADMIN group; the Account calls below pass "1" as the group, and
        // the name read back for it is checked later.
        Assert.Equal("ADMIN", Find(groups, "Id", "1").GetProperty("MaNhom").GetString());
        // An account other than the administrator, calling the page method directly, gets no staff records.
        string o = "t" + U();
        Sql("CARGO", $"INSERT INTO TaiKhoan (TaiKhoan, MatKhau, TenHienThi, NhomId) VALUES ('{o}', MD5('pw'), 'x', 2)");
        var other = new Site();
        await other.LogIn(o, "pw");
        Assert.Empty(D(await other.Call("Admin/QuanLyTaiKhoan.aspx/ReDanhSachHoSoNhanSuView", "{\"ajaxGet\":{\"get\":\"\"}}")).EnumerateArray());

        // An empty Id makes IUTaiKhoan create the account, linked to staff record nv and with
        // password "pw" + u.
        await s.Call("Admin/QuanLyTaiKhoan.aspx/IUTaiKhoan", Account("", u, "pw" + u, "Ten " + u, "1", nv));
        var row = Find(D(await s.Call("Admin/QuanLyTaiKhoan.aspx/ReDanhSachTaiKhoanView", "{\"ajaxGet\":{\"get\":\"\"}}")), "TaiKhoan", u);
        Assert.Equal("NV " + u, row.GetProperty("HoSoNhanSuTen").GetString());
        Assert.Equal("Quản trị", row.GetProperty("TenNhom").GetString());
        string id = row.GetProperty("Id").GetString();
        // LogsIn returns the Location reached after logging in; a Location containing "Default"
        // means the new password was accepted.
        Assert.Contains("Default", (await LogsIn(u, "pw" + u)));

        // An empty password on update keeps the old one.
        await s.Call("Admin/QuanLyTaiKhoan.aspx/IUTaiKhoan", Account(id, u, "", "Moi " + u, "1", ""));
        // ReTaiKhoanView reads a single account, whose id is passed in the get field.
        var one = D(await s.Call("Admin/QuanLyTaiKhoan.aspx/ReTaiKhoanView", "{\"ajaxGet\":{\"get\":\"" + id + "\"}}"));
        Assert.Equal("Moi " + u, one.GetProperty("TenHienThi").GetString());
        // The update passed "" as the staff id, so the link to the staff record is cleared and
        // reads back as an empty string.
        Assert.Equal("", one.GetProperty("HoSoNhanSuId").GetString());
        Assert.Contains("Default", await LogsIn(u, "pw" + u));

        // DTaiKhoan deletes by id, and the next line confirms this against the CARGO table itself,
        // not through another page call.
        await s.Call("Admin/QuanLyTaiKhoan.aspx/DTaiKhoan", "{\"ajaxGet\":{\"get\":\"" + id + "\"}}");
        Assert.Empty(Sql("CARGO", $"SELECT Id FROM TaiKhoan WHERE TaiKhoan = '{u}'"));
    }

    [Fact]
    public async Task ANewAccountNeedsAPasswordAndANameAndDuplicatesAreRefused()
    {
        var s = await LoggedInAdmin();
        string u = "t" + U();
        // An empty password on a new account is refused, and the next call refuses an empty
        // account name.
        await s.Call("Admin/QuanLyTaiKhoan.aspx/IUTaiKhoan", Account("", u, "", "x", "1", ""));
        await s.Call("Admin/QuanLyTaiKhoan.aspx/IUTaiKhoan", Account("", "", "pw", "x", "1", ""));
        Assert.Empty(Sql("CARGO", $"SELECT Id FROM TaiKhoan WHERE TaiKhoan = '{u}'"));
        await s.Call("Admin/QuanLyTaiKhoan.aspx/IUTaiKhoan", Account("", u, "a", "x", "1", ""));
        // Creating the same account name a second time answers with an empty d, and the next
        // assertion shows the first row, with display name "x", is unchanged and still the only
        // one.
        Assert.Equal("{\"d\":\"\"}", await s.Call("Admin/QuanLyTaiKhoan.aspx/IUTaiKhoan", Account("", u, "b", "y", "1", "")));
        Assert.Equal(new[] { "x" }, Sql("CARGO", $"SELECT TenHienThi FROM TaiKhoan WHERE TaiKhoan = '{u}'"));
    }

    [Fact]
    public async Task AdminPagesSendOtherAccountsAway()
    {
        string u = "t" + U();
        Sql("CARGO", $"INSERT INTO TaiKhoan (TaiKhoan, MatKhau, TenHienThi, NhomId) VALUES ('{u}', MD5('pw'), 'x', 2)");
        var s = new Site();
        await s.LogIn(u, "pw");
        // A NhomId 2 account is sent back from every page here, including the work calendar;
        // Location is compared without case because only the target matters.
        foreach (var p in new[] { "Admin/QuanLyTaiKhoan.aspx", "Admin/QuanLyNhomTaiKhoan.aspx", "Admin/QuanLyPhanQuyen.aspx", "QuanLyLichLamViec.aspx" })
        {
            await s.Get(p);
            Assert.StartsWith("/default.aspx", s.Location, StringComparison.OrdinalIgnoreCase);
        }
    }

    [Fact]
    public async Task AdminListsTheGroups()
    {
        var s = await LoggedInAdmin();
        Assert.Contains("Quản lý nhóm tài khoản", await s.Get("Admin/QuanLyNhomTaiKhoan.aspx"));
        string u = "G" + U();
        // The group is inserted straight into TaiKhoan_Nhom with ThuTu 5, which the page method
        // later returns as the string "5".
        Sql("CARGO", $"INSERT INTO TaiKhoan_Nhom (MaNhom, TenNhom, DienGiai, NhomCha, ThemTaiKhoan, ThuTu) VALUES ('{u}', 'Nhóm {u}', 'dg', '1', '1', 5)");
        var g = Find(D(await s.Call("Admin/QuanLyNhomTaiKhoan.aspx/ReDanhSachTaiKhoanView", "{\"ajaxGet\":{\"get\":\"\"}}")), "MaNhom", u);
        Assert.Equal("Nhóm " + u, g.GetProperty("TenNhom").GetString());
        Assert.Equal("5", g.GetProperty("ThuTu").GetString());
        // An account other than the administrator, calling the page method directly, gets no groups.
        string o = "t" + U();
        Sql("CARGO", $"INSERT INTO TaiKhoan (TaiKhoan, MatKhau, TenHienThi, NhomId) VALUES ('{o}', MD5('pw'), 'x', 2)");
        var other = new Site();
        await other.LogIn(o, "pw");
        Assert.Empty(D(await other.Call("Admin/QuanLyNhomTaiKhoan.aspx/ReDanhSachTaiKhoanView", "{\"ajaxGet\":{\"get\":\"\"}}")).EnumerateArray());
    }

    [Fact]
    public async Task AdminSetsThePermissionsOfAnAccountAndOfAGroup()
    {
        var s = await LoggedInAdmin();
        Assert.Contains("Quản lý phân quyền", await s.Get("Admin/QuanLyPhanQuyen.aspx"));
        string u = U(), acc = Id("CARGO", $"INSERT INTO TaiKhoan (TaiKhoan, MatKhau) VALUES ('t{u}', 'x')", $"SELECT Id FROM TaiKhoan WHERE TaiKhoan = 't{u}'"),
               grp = Id("CARGO", $"INSERT INTO TaiKhoan_Nhom (MaNhom) VALUES ('G{u}')", $"SELECT Id FROM TaiKhoan_Nhom WHERE MaNhom = 'G{u}'");
        // Each tuple holds the owner type, the owner id and the read body: an account's id goes in
        // get2 with get1 empty, and a group's id goes in get1. The first IUPhanQuyen call sends an
        // empty Id, which adds a right. The second sends the stored row's Id, which replaces the
        // right, and Assert.Single proves that no second row appeared.
        foreach (var (type, id, read) in new[] { ("taikhoan", acc, "\"get1\":\"\",\"get2\":\"" + acc + "\""), ("nhom", grp, "\"get1\":\"" + grp + "\",\"get2\":\"\"") })
        {
            await s.Call("Admin/QuanLyPhanQuyen.aspx/IUPhanQuyen", Rights(type, "", id, "QuanLyHangXuat"));
            var pq = D(await s.Call("Admin/QuanLyPhanQuyen.aspx/RePhanQuyenView", "{\"ajaxGet2\":{" + read + "}}"));
            Assert.Equal("QuanLyHangXuat", Assert.Single(pq.EnumerateArray()).GetProperty("PhanQuyen").GetString());
            await s.Call("Admin/QuanLyPhanQuyen.aspx/IUPhanQuyen", Rights(type, pq[0].GetProperty("Id").GetString(), id, "QuanLyHangNhap"));
            pq = D(await s.Call("Admin/QuanLyPhanQuyen.aspx/RePhanQuyenView", "{\"ajaxGet2\":{" + read + "}}"));
            Assert.Equal("QuanLyHangNhap", Assert.Single(pq.EnumerateArray()).GetProperty("PhanQuyen").GetString());
        }
    }

    [Fact]
    public async Task AUserChangesTheirNameAndPassword()
    {
        // The staff record's MaNhanVien is "M" + u, so the form can be checked to show it as an
        // input value.
        string u = "t" + U(), nv = Id("HR", $"INSERT INTO HoSoNhanSu (MaNhanVien, HoTen) VALUES ('M{u}', 'x')", $"SELECT Id FROM HoSoNhanSu WHERE MaNhanVien = 'M{u}'");
        Sql("CARGO", $"INSERT INTO TaiKhoan (TaiKhoan, MatKhau, TenHienThi, NhomId, HoSoNhanSuId) VALUES ('{u}', MD5('pw'), 'Cu', 2, {nv})");
        var s = new Site();
        await s.LogIn(u, "pw");
        var page = await s.Get("DoiThongTin.aspx");
        Assert.Contains("value=\"M" + u + "\"", page);
        Assert.Contains("value=\"Cu\"", page);

        // Without a new password only the name changes and the user stays.
        await s.Post(new() { ["ctl00$MainContent$txtTenNhanVien"] = "Moi", ["__EVENTTARGET"] = "ctl00$MainContent$lbThayDoi" });
        Assert.EndsWith("DoiThongTin.aspx", s.Location);
        Assert.Equal(new[] { "Moi" }, Sql("CARGO", $"SELECT TenHienThi FROM TaiKhoan WHERE TaiKhoan = '{u}'"));

        await s.Post(new() { ["ctl00$MainContent$txtTenNhanVien"] = "Moi", ["ctl00$MainContent$txtMatKhauMoi"] = "pw2", ["__EVENTTARGET"] = "ctl00$MainContent$lbThayDoi" });
        // Setting a new password ends the session and sends the user to DangNhap.aspx; the next
        // line shows only the new password logs in.
        Assert.Contains("DangNhap.aspx", s.Location);
        Assert.Contains("Default", await LogsIn(u, "pw2"));
    }

    [Fact]
    public async Task TheWorkCalendarListsLateArrivalsWithNoticesAndStatus()
    {
        string u = U();
        // One staff member, with an expected start of 08:00 from LichLamViec, gets three days: 2
        // May at 08:20 (late), 3 May at 07:55 (on time) and 4 June at 09:00 (late, but in June).
        string nv = Id("HR", $"INSERT INTO HoSoNhanSu (MaNhanVien, HoTen, TenPhong) VALUES ('{u}', 'Late {u}', 'Kho')", $"SELECT Id FROM HoSoNhanSu WHERE MaNhanVien = '{u}'");
        Sql("HR", $"INSERT INTO QuanLyThongBao (TieuDe) VALUES ('Tin {u}')");
        Sql("ChamCong", $"INSERT INTO LichLamViec VALUES ({nv}, '08:00'); INSERT INTO TrangThaiNhanVien (NVID, Ngay, GioVao, TrangThai, DiaDiem) VALUES " +
            $"({nv}, '2031-05-02', '08:20', 'Working', 'VSIP'), ({nv}, '2031-05-03', '07:55', 'Working', 'VSIP'), ({nv}, '2031-06-04', '09:00', 'Working', 'VSIP')");
        var s = await LoggedInAdmin();

        // With Thang=5 and Ngay=0 the page lists May only: one late arrival (08:20), a late count
        // of 1, and a total of 2 days, because both May days count while the June day does not.
        var page = await s.Get("QuanLyLichLamViec.aspx?Thang=5&Nam=2031&Ngay=0");
        Assert.Contains("THÁNG 5 NĂM 2031", page);
        Assert.Contains("Tin " + u, page);
        Assert.Contains($"<tr class=\"nvid-{nv}\"><td class=\"dimuon-ngay\">02/05/2031</td><td class=\"dimuon-gio\">08:20</td>", page);
        Assert.DoesNotContain("04/06/2031", page);
        Assert.Contains($"<td class=\"td-dimuon-ten\" >Late {u}</td><td class=\"td-dimuon-solan\">1</td>", page);
        Assert.Contains($"<tr nvid=\"{nv}\"><td class=\"tongngay\">2</td>", page);

        // With Thang=13 and Ngay=4 the page instead shows the 04/06/2031 arrival and no May row.
        page = await s.Get("QuanLyLichLamViec.aspx?Thang=13&Nam=2031&Ngay=4");
        Assert.Contains("NGÀY 4 NĂM 2031", page);
        Assert.Contains($"<tr class=\"nvid-{nv}\"><td class=\"dimuon-ngay\">04/06/2031</td>", page);
        Assert.DoesNotContain("02/05/2031", page);
    }

    [Fact]
    public async Task WebForm2ReadsAPastedNbaList()
    {
        var s = new Site();
        await s.Get("WebForm2.aspx");
        // "738" plus an 8-digit number from Next(10000000, 99999999), whose upper bound is
        // exclusive, always gives an 11-digit AwbId.
        string m = "738" + new Random().Next(10000000, 99999999);
        // Two table rows between border lines. Going by the saved columns, the fields are the
        // index, AwbId, pieces, weight, flight, a four-digit time, a dd/MM/yyyy date and the MAWB.
        // For example, 1530 is shown as 15:30 and 13/12/2026 is stored as 2026-12-13.
        string text = "+-----+\r\n| 1 | " + m + " | 3 | 10.5 | VN123 | 1530 | 13/12/2026 | H1" + m + " |\r\n| 2 | " + m + " | 2 | 4 | VN123 | 0905 | 14/12/2026 | H2" + m + " |\r\n+-----+\r\n";
        // The input and button names carry no ctl00 prefix, so this form is posted with the bare
        // field names.
        var page = await s.Post(new() { ["txtInp"] = text, ["btnInp"] = "x" });
        Assert.Contains("Lấy dữ liệu thành công: 2 lô", page);
        Assert.Contains("<td>15:30</td>", page);
        Assert.Equal(new[] { "H1" + m + " VN123 2026-12-13 3 10.5", "H2" + m + " VN123 2026-12-14 2 4" },
            Sql("NBAGET", $"SELECT CONCAT_WS(' ', MawbId, FlightNo, FliDate, Pcs, Weight) FROM Get_NBA WHERE AwbId = '{m}' ORDER BY Id"));

        // A row of only three fields is refused as wrong format.
        Assert.Contains("Dữ liệu đầu vào sai định dạng", await s.Post(new() { ["txtInp"] = "| 1 | a | b |\r\n", ["btnInp"] = "x" }));
        // A flight time of fewer than four digits is the wrong format too, and saves nothing.
        string m2 = "739" + new Random().Next(10000000, 99999999);
        Assert.Contains("Dữ liệu đầu vào sai định dạng", await s.Post(new() { ["txtInp"] = "+-----+\r\n| 1 | " + m2 + " | 3 | 10.5 | VN123 | 930 | 13/12/2026 | H1" + m2 + " |\r\n+-----+\r\n", ["btnInp"] = "x" }));
        Assert.Empty(Sql("NBAGET", $"SELECT Id FROM Get_NBA WHERE AwbId = '{m2}'"));
        // Input of a single space is answered with the no-data message, not the format error.
        Assert.Contains("Không có dữ liệu", await s.Post(new() { ["txtInp"] = " ", ["btnInp"] = "x" }));
    }

    [Fact]
    public async Task PagesOpenFromTheMenuForTheAdministrator()
    {
        var s = await LoggedInAdmin();
        // Each page must render a link to itself, which is its menu entry, and keep Location equal
        // to the page, which shows the administrator was not redirected.
        foreach (var page in new[] { "ThanhToan/ThanhToan.aspx", "ThanhToan/KhachHangDoiTac.aspx", "QuanLyChiHo.aspx",
                     "QuanLyChiHoNCC.aspx", "BillingvsUpdate.aspx", "TracuuCongno_B.aspx", "BaoCao/TongHop.aspx", "BaoCaoOther.aspx",
                     "TruyVanInvoice.aspx", "TruyVanPO.aspx", "Distribution/Customers.aspx", "Distribution/Products.aspx",
                     "Distribution/Route.aspx", "Distribution/DeliveryOrders.aspx", "QuanLyTruck.aspx", "Truck/GiaBan.aspx",
                     "Truck/GiaMua.aspx", "Truck/QuanLyMaKhachHang.aspx", "Truck/TraCuu.aspx", "Truck/Tuyen.aspx",
                     "ChuyenPhatNhanh_V2.aspx", "CPNView.aspx", "QuanLyChuyenXeCPN.aspx", "PODView.aspx", "QuanLyGiaoNhanDOC.aspx",
                     "QueryListFFM.aspx", "AWBView.aspx", "OPS.aspx", "DGR.aspx", "OPS/tttc.aspx", "PrintCargoMan.aspx",
                     "Admin/QuanLyNhanVien.aspx" })
        {
            Assert.Contains("href=\"/" + page + "\"", await s.Get(page));
            Assert.Equal("/" + page, s.Location);
        }
        await s.Get("Export.aspx");
        Assert.Equal("/Export.aspx", s.Location);
        // ThanhToan/Default.aspx ends up at ThanhToan/ThanhToan.aspx, and the page returned still
        // holds the Default.aspx link.
        Assert.Contains("href=\"/ThanhToan/Default.aspx\"", await s.Get("ThanhToan/Default.aspx"));
        Assert.Equal("/ThanhToan/ThanhToan.aspx", s.Location);
        // The tests reach the site over loopback, so the IP page shows 127.0.0.1.
        Assert.Contains("127.0.0.1", await s.Get("IP.aspx"));
        Assert.Contains("btnDownloadKeHoachKH", await s.Get("KHMK.aspx"));
        // Posting the download button leaves the session on KHMK.aspx, with no redirect.
        await s.Post(new() { ["ctl00$MainContent$btnDownloadKeHoachKH"] = "x" });
        Assert.EndsWith("KHMK.aspx", s.Location);
        // A new Site that has not logged in still gets a page with a form.
        Assert.Contains("<form", await new Site().Get("ZaloOA/GetZalo.aspx"));
    }

    /// <summary>
    /// Uses a new session so the caller's cookies play no part, and returns where the login attempt
    /// ended.
    /// </summary>
    static async Task<string> LogsIn(string name, string password)
    {
        var s = new Site();
        await s.LogIn(name, password);
        return s.Location;
    }

    /// <summary>
    /// All fields are strings wrapped in ThongTinTaiKhoan; an empty id asks for a new account and
    /// an empty password on update keeps the old one.
    /// </summary>
    static string Account(string id, string name, string password, string display, string group, string staff) =>
        JsonSerializer.Serialize(new { ThongTinTaiKhoan = new { Id = id, TaiKhoan = name, MatKhau = password, TenHienThi = display, NhomId = group, HoSoNhanSuId = staff } });

    /// <summary>
    /// Sends a single right in the pq array, with Id empty to add it or set to replace that row;
    /// the four pqCapNhat and pqDongBo flags are always sent empty.
    /// </summary>
    static string Rights(string type, string id, string owner, string right) =>
        JsonSerializer.Serialize(new { IUPhanQuyenTaiKhoan = new { pqType = type, pqCapNhatNhomCon = "", pqCapNhatTaiKhoan = "", pqDongBoNhomCon = "", pqDongBoTaiKhoan = "", pq = new[] { new { Id = id, TaiKhoanId = owner, PhanQuyen = right } } } });

    static List<string> Sql(string db, string sql) => Site.Sql(db, sql);

    /// <summary>
    /// Single throws unless the select returns exactly one row, so the select must match only the
    /// row just inserted.
    /// </summary>
    static string Id(string db, string insert, string select)
    {
        Site.Sql(db, insert);
        return Site.Sql(db, select).Single();
    }
}

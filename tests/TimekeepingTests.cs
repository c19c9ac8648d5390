/*
 * Drives the timekeeping, payroll and meal pages end to end. Each test seeds its own rows straight
 * into the HR, ChamCong or CARGO databases through Site.Sql and signs in, mostly as the
 * administrator from LoggedInAdmin. It then calls page methods with JSON bodies, or fetches and
 * posts pages, and checks both the returned text and the rows left behind. Employee and Clock
 * build the seed data with random ids and names, so tests do not see each other's rows. Cells
 * reads back the workbooks that export methods leave under FtpDir.
 */
using static IXROLIX.Tests.Site;
namespace IXROLIX.Tests;

/// <summary>Timekeeping, payroll and meals: BCC, BangChamCong, NhanVien (BCCwU), ChamCong/*, DVAIPS, QuanLySuatAn, TraCuuLuong.</summary>
public class TimekeepingTests
{
    /// <summary>An employee of its own (HR's NhanVien) at a workplace of its own.</summary>
    static (int id, string name, string place) Employee(string congTy = "ASG", string boPhan = "Kho")
    {
        // Random.Shared.Next excludes its upper bound, so ids run from 100000 to int.MaxValue - 1.
        // A fresh id per call is what lets later queries use Single() on this employee's rows.
        int id = Random.Shared.Next(100000, int.MaxValue);
        // The name and the workplace take 10 and 8 hex characters of a new Guid, so text searches
        // for them in page output match only this employee.
        string name = "NV" + Guid.NewGuid().ToString("N")[..10], place = "DD" + Guid.NewGuid().ToString("N")[..8];
        // CMT is stored as C followed by the id, and NgaySinh as 1990-05-01; the payslip lookup
        // test sends exactly those two values back as credentials. Company and department come
        // from the parameters, which the meal tests vary.
        Site.Sql("HR", $"INSERT INTO NhanVien (NhanVienID, TenNhanVien, GioiTinh, NgaySinh, BoPhan, TenChucDanh, CMT, SDT, CongTy, TenViTri, TenDiaDiem, BoPhan2) " +
                       $"VALUES ({id}, '{name}', 'Nam', '1990-05-01', '{boPhan}', 'Nhân viên', 'C{id}', '0900', '{congTy}', 'Kho 1', '{place}', 'KT')");
        return (id, name, place);
    }

    /// <summary>
    /// Inserts one ChamCong row per tuple, in the order given, with io as LoaiChamCong. On the
    /// timesheet pages, 0 rows land in the vao column and 1 rows in the ra column. Times are SQL
    /// literal text in yyyy-MM-dd HH:mm form.
    /// </summary>
    static void Clock(int id, params (string at, int io)[] clockings)
    {
        foreach (var c in clockings)
            Site.Sql("ChamCong", $"INSERT INTO ChamCong (NhanVienId, NgayGioChamCong, LoaiChamCong) VALUES ({id}, '{c.at}', {c.io})");
    }

    /// <summary>
    /// Root of the file server's folder as the tests see it: the IXROLIX_FTP_DIR variable if it is
    /// set, otherwise run/ftp relative to the working directory.
    /// </summary>
    static readonly string FtpDir = Environment.GetEnvironmentVariable("IXROLIX_FTP_DIR") ?? "run/ftp";

    /// <summary>The cells that have a value in an exported workbook's first sheet, as "A4=1 B4=..." text.</summary>
    static string Cells(string path)
    {
        // An .xlsx file is a zip archive; its entries are read here as raw XML text, not through
        // an XML parser.
        using var zip = System.IO.Compression.ZipFile.OpenRead(path);
        // A missing entry reads as empty text, so a workbook without shared strings yields an
        // empty lookup list instead of failing.
        string Read(string n) { var e = zip.GetEntry(n); return e == null ? "" : new StreamReader(e.Open()).ReadToEnd(); }
        // Builds the shared-string table by position. Only the first <t> run of each <si> is kept,
        // so a string split into several formatted runs loses its later parts.
        var shared = System.Text.RegularExpressions.Regex.Matches(Read("xl/sharedStrings.xml"), "<si>(.*?)</si>")
            .Select(m => System.Text.RegularExpressions.Regex.Match(m.Groups[1].Value, "<t[^>]*>([^<]*)</t>").Groups[1].Value).ToList();
        // Matches only cells that carry a <v> value, with an optional formula before it. Empty
        // styled cells and inline strings drop out of the result.
        var cells = System.Text.RegularExpressions.Regex.Matches(Read("xl/worksheets/sheet1.xml"), "<c r=\"([A-Z]+[0-9]+)\"([^>]*)>(?:<f>[^<]*</f>)?<v>([^<]*)</v>");
        // A cell marked t="s" holds an index into the shared strings, so <v>3</v> becomes the
        // fourth string; other cells keep their raw value. Cells are joined with single spaces, so
        // callers end an expected value with a space to stop B4=12 from matching B4=123.
        return string.Join(" ", cells.Select(m => m.Groups[1].Value + "=" + (m.Groups[2].Value.Contains("t=\"s\"") ? shared[int.Parse(m.Groups[3].Value)] : m.Groups[3].Value)));
    }

    [Fact]
    public async Task PagesOpenFromTheChamCongMenu()
    {
        var site = await LoggedInAdmin();
        // Every page in the list below must be linked from this menu by a root-relative href.
        var menu = await site.Get("BangChamCong.aspx");
        foreach (var page in new[] { "BCC.aspx", "ChamCong/BangTin.aspx", "ChamCong/BangChamCongLoi.aspx", "ChamCong/DiMuon.aspx",
                     "ChamCong/XuatBangChamCong.aspx", "BKPayrollCalculation.aspx", "TraCuuLuong/Default.aspx", "QuanLySuatAn.aspx", "BCDHTDUAN.aspx" })
        {
            Assert.Contains("href=\"/" + page + "\"", menu);
            var html = await site.Get(page);
            // Location must still be the page's own path after the fetch, so a redirect elsewhere
            // fails the test. Each page must also render an <h2> heading.
            Assert.Equal("/" + page, site.Location);
            Assert.Contains("<h2>", html);
        }
    }

    [Fact]
    public async Task BccAddsChangesAndDeletesClockingsWithTheirLog()
    {
        var (id, _, _) = Employee();
        var site = await LoggedInAdmin();
        await site.Get("BCC.aspx");
        // get1 picks the action: the calls here with 1, 2 and 3 leave log entries Thêm, Sửa and
        // Xóa in that order. This add passes no clocking id in get3, type 0 in get4, the time in
        // get5 and the reason in get6, and the method answers ok.
        Assert.Equal("{\"d\":\"ok\"}", await site.Call("BCC.aspx/CapNhatChamCong",
            $"{{\"ajaxGet6\":{{\"get1\":\"1\",\"get2\":\"{id}\",\"get3\":\"\",\"get4\":\"0\",\"get5\":\"2026-11-03 08:00\",\"get6\":\"Quên chấm\"}}}}"));
        // Single() holds because the employee is new, so this row is the one just added.
        var ccid = Site.Sql("ChamCong", $"SELECT ChamCongId FROM ChamCong WHERE NhanVienId = {id}").Single();

        // Changes the same clocking's type from 0 to 1, with the reason Sai loại.
        await site.Call("BCC.aspx/CapNhatChamCong",
            $"{{\"ajaxGet6\":{{\"get1\":\"2\",\"get2\":\"{id}\",\"get3\":\"{ccid}\",\"get4\":\"1\",\"get5\":\"2026-11-03 17:00\",\"get6\":\"Sai loại\"}}}}");
        // With a clocking id in get4, the method returns just that clocking for November 2026,
        // with an empty log list.
        var one = await site.Call("BCC.aspx/LoadChiTietCong", $"{{\"ajaxGet4\":{{\"get1\":\"11\",\"get2\":\"2026\",\"get3\":\"{id}\",\"get4\":\"{ccid}\"}}}}");
        Assert.Contains("\"LoaiChamCong\":\"1\"", one);
        Assert.Contains("\"chiTietCongLogs\":[]", one);

        // With no id, it returns the whole month. That includes the clocking plus its log: the add
        // keeps its reason, the change keeps old type 0 and new type 1, and an entry carries the
        // signed-in user's display name.
        var month = await site.Call("BCC.aspx/LoadChiTietCong", $"{{\"ajaxGet4\":{{\"get1\":\"11\",\"get2\":\"2026\",\"get3\":\"{id}\",\"get4\":\"\"}}}}");
        Assert.Contains($"\"ChamCongId\":\"{ccid}\"", month);
        Assert.Contains("\"NoiDung\":\"Thêm\",\"LyDo\":\"Quên chấm\"", month);
        Assert.Contains("\"LoaiChamCongCu\":\"0\",\"LoaiChamCong\":\"1\"", month);
        Assert.Contains("\"TenNguoiTaoSua\":\"Quản trị hệ thống\"", month);

        // Deleting needs only the employee and clocking ids, here with the reason Trùng.
        await site.Call("BCC.aspx/CapNhatChamCong",
            $"{{\"ajaxGet6\":{{\"get1\":\"3\",\"get2\":\"{id}\",\"get3\":\"{ccid}\",\"get4\":\"\",\"get5\":\"\",\"get6\":\"Trùng\"}}}}");
        Assert.Empty(Site.Sql("ChamCong", $"SELECT 1 FROM ChamCong WHERE NhanVienId = {id}"));
        // The row is gone from ChamCong, but its three log rows stay, read in Id order.
        Assert.Equal(new[] { "Thêm", "Sửa", "Xóa" }, Site.Sql("ChamCong", $"SELECT NoiDung FROM ChamCong_Log WHERE ChamCongId = {ccid} ORDER BY Id"));
    }

    [Fact]
    public async Task BccStatusShowsEachEmployeesLastClocking()
    {
        var (id, name, _) = Employee();
        // Two clockings on one day, the last being a departure of type 1.
        Clock(id, ("2026-11-03 08:00", 0), ("2026-11-03 17:00", 1));
        var site = await LoggedInAdmin();
        var list = await site.Call("BCC.aspx/LoadTrangThaiChamCong", "{\"ajaxGet\":{\"get\":\"\"}}");
        // [^}] keeps the match inside one JSON object ({{ and }} in the interpolated string stand
        // for single braces). So the type 1 value must belong to this employee's own entry.
        Assert.Matches($"\"NhanVienID\":\"{id}\",\"TenNhanVien\":\"{name}\"[^}}]*\"LoaiChamCongCuoi\":\"1\"", list);
    }

    [Fact]
    public async Task BccKpiSumsTheMonthOfEachUser()
    {
        var user = "u" + Guid.NewGuid().ToString("N")[..10];
        // KPI rows for a fresh user name: two in November 2026, and one on 1 December that must
        // stay out of the November sum.
        Site.Sql("CARGO", $"INSERT INTO KPI_NoiBai (UserName, Ngay, HX_MAWB_TaiLieu, MAWB_HangDG) VALUES ('{user}', '2026-11-02', 3, 1), ('{user}', '2026-11-30', 4, 0), ('{user}', '2026-12-01', 50, 0)");
        var site = await LoggedInAdmin();
        var kpi = await site.Call("BCC.aspx/kPINoiBais", "{\"ajaxGet3\":{\"get1\":\"\",\"get2\":\"11\",\"get3\":\"2026\"}}");
        // The November sums are 3 + 4 = 7 and 1 + 0 = 1; counting the December 50 would give 57.
        // HoTen is expected to be empty for this user, who is inserted nowhere else.
        Assert.Matches($"\"UserName\":\"{user}\",\"HoTen\":\"\",\"HX_MAWB_TaiLieu\":\"7\"[^}}]*\"MAWB_HangDG\":\"1\"", kpi);
    }

    [Fact]
    public async Task BangChamCongShowsHoursByDayAndNightAndTheDaysClockedWrong()
    {
        var (id, name, _) = Employee();
        // Three kinds of day: 05/10 in at 08:00 and out at 23:00, 06/10 in with no out, and an
        // overnight shift in at 21:00 on 07/10 and out at 06:00 on 08/10.
        Clock(id, ("2026-10-05 08:00", 0), ("2026-10-05 23:00", 1), ("2026-10-06 08:00", 0), ("2026-10-07 21:00", 0), ("2026-10-08 06:00", 1));
        var site = await LoggedInAdmin();
        var page = await site.Get("BangChamCong.aspx?Nam=2026&Thang=10");
        // The overnight pair stays one row, dated by its arrival: 9 hours, split 1.00 day and 8.00
        // night. Together with 05/10's 15 hours split 14.00 and 1.00, both fit the rule that hours
        // from 22:00 to 06:00 count as night.
        Assert.Contains($"<td class=\"tennv\">{name}</td><td class=\"ngay\">07/10/2026</td><td class=\"vao\">21:00</td><td class=\"ra\">06:00</td><td class=\"cangay\">1.00</td><td class=\"cadem\">8.00</td>", page);
        // The error table's name cells use class "tennv" with a trailing space, unlike the hours
        // table. Exactly one such row means only 06/10 is flagged, not the overnight shift.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(page, $"<td class=\"tennv\" >{name}</td>"));
        Assert.Contains($"<td class=\"tennv\">{name}</td><td class=\"ngay\">05/10/2026</td><td class=\"vao\">08:00</td><td class=\"ra\">23:00</td><td class=\"cangay\">14.00</td><td class=\"cadem\">1.00</td>", page);
        // The day with no departure shows an empty ra cell and the note Không giờ về.
        Assert.Contains($"<td class=\"tennv\" >{name}</td><td>06/10/2026</td><td>08:00</td><td></td><td>Không giờ về</td>", page);
        // Each employee links to the NhanVien.aspx detail page for the same month, with the
        // employee id as both NVID and UID.
        Assert.Contains($"NhanVien.aspx?NVID={id}&UID={id}&Nam=2026&Thang=10&View=1", page);
    }

    [Fact]
    public async Task ChamCongLoiListsARepeatedInOrOut()
    {
        var (id, name, _) = Employee();
        // 2 September has two arrivals in a row (type 0 at 08:00 and at 09:00). 1 September is a
        // proper pair and must not be listed.
        Clock(id, ("2026-09-01 08:00", 0), ("2026-09-01 17:00", 1), ("2026-09-02 08:00", 0), ("2026-09-02 09:00", 0));
        var site = await LoggedInAdmin();
        var list = await site.Call("ChamCong/BangChamCongLoi.aspx/reChamCongLoi", "{\"ajaxGet2\":{\"get1\":\"9\",\"get2\":\"2026\"}}");
        // The employee appears once, and the repeated arrival is shown with the month first and a
        // 12-hour clock.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(list, name));
        Assert.Contains("9/2/2026 9:00:00 AM", list);
    }

    [Fact]
    public async Task BangTinListsTheClockingsOfADay()
    {
        var (id, name, place) = Employee();
        // Clockings on two days; the list for 4 August must name the employee once, from the 07:55
        // row only.
        Clock(id, ("2026-08-04 07:55", 0), ("2026-08-05 07:50", 0));
        var site = await LoggedInAdmin();
        var list = await site.Call("ChamCong/BangTin.aspx/ReDanhSachChamCong", "{\"ajaxGet\":{\"get\":\"2026-08-04\"}}");
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(list, name));
        Assert.Contains($"\"TenNhanVien\":\"{name}\",\"TenChucDanh\":\"Nhân viên\",\"PhongBan\":\"Kho\",\"TenDiaDiem\":\"{place}\"", list);
        // ReChamCongWithId returns a single clocking by its id, here the one on the other day.
        var ccid = Site.Sql("ChamCong", $"SELECT ChamCongId FROM ChamCong WHERE NhanVienId = {id} AND NgayGioChamCong = '2026-08-05 07:50'").Single();
        Assert.Contains($"\"NgayGioChamCong\":\"8/5/2026 7:50:00 AM\",\"LoaiChamCong\":\"0\",\"TenNhanVien\":\"{name}\"",
            await site.Call("ChamCong/BangTin.aspx/ReChamCongWithId", $"{{\"ajaxGet\":{{\"get\":\"{ccid}\"}}}}"));
        // A user outside group 1, calling the page method directly, gets no clockings.
        var user = "u" + Guid.NewGuid().ToString("N")[..10];
        // An account with an explicit random Id and NhomId 2; its password is stored as MySQL's
        // MD5 of pw1.
        Site.Sql("CARGO", $"INSERT INTO TaiKhoan (Id, TaiKhoan, MatKhau, TenHienThi, NhomId) VALUES ({Random.Shared.Next(100000, int.MaxValue)}, '{user}', MD5('pw1'), '{user}', 2)");
        // A second Site, so this login keeps a session apart from the administrator's.
        var other = new Site();
        await other.LogIn(user, "pw1");
        Assert.Equal("{\"d\":[]}", await other.Call("ChamCong/BangTin.aspx/ReDanhSachChamCong", "{\"ajaxGet\":{\"get\":\"2026-08-04\"}}"));
    }

    [Fact]
    public async Task DiMuonListsLateArrivalsByWorkplaceAndKeepsTheirApproval()
    {
        var (id, name, place) = Employee();
        // One arrival at 08:40, marked late by setting DiMuon directly in the table rather than
        // through a page.
        Clock(id, ("2026-07-06 08:40", 0));
        var ccid = Site.Sql("ChamCong", $"SELECT ChamCongId FROM ChamCong WHERE NhanVienId = {id}").Single();
        Site.Sql("ChamCong", $"UPDATE ChamCong SET DiMuon = '1' WHERE ChamCongId = {ccid}");
        var site = await LoggedInAdmin();
        // ListNoiLamViec for July 2026 offers the employee's workplace as a filter value.
        Assert.Contains($"\"NoiLamViec\":\"{place}\"", await site.Call("ChamCong/DiMuon.aspx/ListNoiLamViec", "{\"ajaxGet2\":{\"get1\":\"7\",\"get2\":\"2026\"}}"));
        // With another workplace in get3, the late list leaves this employee out.
        var other = await site.Call("ChamCong/DiMuon.aspx/LoadDiMuon", "{\"ajaxGet4\":{\"get1\":\"2026\",\"get2\":\"7\",\"get3\":\"elsewhere\",\"get4\":\"\"}}");
        Assert.DoesNotContain(name, other);

        // Records the reason Tắc đường and the detail Kẹt xe for the clocking given in get4, and
        // the method answers ok.
        Assert.Equal("{\"d\":\"ok\"}", await site.Call("ChamCong/DiMuon.aspx/UpdateDiMuon",
            $"{{\"ajaxGet4\":{{\"get1\":\"2\",\"get2\":\"Tắc đường\",\"get3\":\"Kẹt xe\",\"get4\":\"{ccid}\"}}}}"));
        var list = await site.Call("ChamCong/DiMuon.aspx/LoadDiMuon", $"{{\"ajaxGet4\":{{\"get1\":\"2026\",\"get2\":\"7\",\"get3\":\"{place}\",\"get4\":\"\"}}}}");
        Assert.Contains($"\"ChamCongId\":\"{ccid}\"", list);
        // The approval keeps the reason, the detail and the approving user's display name.
        Assert.Contains("\"LyDoDiMuon\":\"Tắc đường\",\"ChiTiet\":\"Kẹt xe\",\"CanBoChoPhep\":\"Quản trị hệ thống\"", list);
    }

    [Fact]
    public async Task SuatAnOrdersAreTakenCheckedChangedAndDeleted()
    {
        var (id, name, _) = Employee();
        // A random day from 2030 onward, up to 19,999 days later (into 2084), so other runs almost
        // never have orders on the same date.
        var day = new DateTime(2030, 1, 1).AddDays(Random.Shared.Next(0, 20000)).ToString("yyyy-MM-dd");
        var site = await LoggedInAdmin();
        var item = $"{{\"nhanvienItem\":[{{\"MaNV\":\"{id}\",\"Congty\":\"ASG\",\"BoPhan\":\"Kho\",\"Soluongsuat\":\"1\",\"NgayAn\":\"{day}\",\"Buaan\":\"Sáng\"}}]}}";
        // CheckSuatAn reports clashing orders: none before the insert, and the employee once the
        // same order exists.
        Assert.Equal("{\"d\":[]}", await site.Call("QuanLySuatAn.aspx/CheckSuatAn", item));
        Assert.Equal("{\"d\":\"ok\"}", await site.Call("QuanLySuatAn.aspx/InsertSuatAn", item));
        Assert.Contains(name, await site.Call("QuanLySuatAn.aspx/CheckSuatAn", item));
        // The day's statistics count one order for the Sáng meal.
        Assert.Contains("\"sangDK\":\"1\"", await site.Call("QuanLySuatAn.aspx/reThongKeSuatAn", $"{{\"ajaxGet\":{{\"get\":\"{day}\"}}}}"));
        Assert.Contains($"\"TenNhanVien\":\"{name}\"", await site.Call("QuanLySuatAn.aspx/reSuatan", $"{{\"ajaxGet2\":{{\"get1\":\"{day}\",\"get2\":\"Sáng\"}}}}"));

        // QL_SuatAn_DangKi in HR holds the order; its ID drives the update, the read-back and the
        // delete.
        var sid = Site.Sql("HR", $"SELECT ID FROM QL_SuatAn_DangKi WHERE MaNV = {id}").Single();
        // Update fields: quantity 2 in get1, meal in get2, day in get3, note in get4 and the order
        // ID in get5.
        await site.Call("QuanLySuatAn.aspx/updateSuatAn", $"{{\"ajaxGet5\":{{\"get1\":\"2\",\"get2\":\"Trưa\",\"get3\":\"{day}\",\"get4\":\"Thêm cơm\",\"get5\":\"{sid}\"}}}}");
        Assert.Contains("\"Soluongsuat\":\"2\",\"NgayAn\":\"" + day + "\",\"Buaan\":\"Trưa\",\"Ghichu\":\"Thêm cơm\"",
            await site.Call("QuanLySuatAn.aspx/reSuatAnByID", $"{{\"ajaxGet\":{{\"get\":\"{sid}\"}}}}"));

        // Deleting only hides the order: the row stays with HienThi 0, and the day's list, asked
        // with no meal filter, no longer names the employee.
        await site.Call("QuanLySuatAn.aspx/deleteSuatAn", $"{{\"ajaxGet\":{{\"get\":\"{sid}\"}}}}");
        Assert.DoesNotContain(name, await site.Call("QuanLySuatAn.aspx/reSuatan", $"{{\"ajaxGet2\":{{\"get1\":\"{day}\",\"get2\":\"\"}}}}"));
        Assert.Equal("0", Site.Sql("HR", $"SELECT HienThi FROM QL_SuatAn_DangKi WHERE ID = {sid}").Single());
    }

    [Fact]
    public async Task SuatAnListsEmployeesByCompanyAndDepartment()
    {
        var company = "CT" + Guid.NewGuid().ToString("N")[..8];
        // Two employees of one fresh company, in different departments, so the filters below have
        // a known answer.
        var (_, inKho, _) = Employee(company, "Kho");
        var (_, inVp, _) = Employee(company, "VP");
        var site = await LoggedInAdmin();
        // Employees by company and department: only the Kho one comes back.
        var kho = await site.Call("QuanLySuatAn.aspx/reNhanVienTheoCongTy", $"{{\"ajaxGet2\":{{\"get1\":\"{company}\",\"get2\":\"Kho\"}}}}");
        Assert.Contains(inKho, kho);
        Assert.DoesNotContain(inVp, kho);
        // Departments of the company: both appear.
        var boPhan = await site.Call("QuanLySuatAn.aspx/reBoPhan", $"{{\"ajaxGet\":{{\"get\":\"{company}\"}}}}");
        Assert.Contains("\"BoPhan\":\"Kho\"", boPhan);
        Assert.Contains("\"BoPhan\":\"VP\"", boPhan);
        // reNhanVien with no filter lists the VP employee too.
        Assert.Contains(inVp, await site.Call("QuanLySuatAn.aspx/reNhanVien", "{\"ajaxGet\":{\"get\":\"\"}}"));
    }

    [Fact]
    public async Task TraCuuLuongGivesTheLatestPayslipOnlyToTheRightCredentials()
    {
        var (id, name, _) = Employee();
        var user = "u" + Guid.NewGuid().ToString("N")[..10];
        // The account links to the employee through HoSoNhanSuId and carries the same name.
        Site.Sql("CARGO", $"INSERT INTO TaiKhoan (TaiKhoan, MatKhau, TenHienThi, NhomId, HoSoNhanSuId) VALUES ('{user}', MD5('pw1'), '{name}', 2, {id})");
        // Two payslips with security code K1: October (1000) and November (2000) 2026.
        Site.Sql("CARGO", $"INSERT INTO NhanVien_Luong (Thang, Nam, NhanVienId, HoTen, MaBaoMat, TongThuNhap) VALUES (10, 2026, {id}, '{name}', 'K1', 1000), (11, 2026, {id}, '{name}', 'K1', 2000)");
        // This Site never logs in, so the lookup stands on the credentials in the request alone.
        var site = new Site();
        // Builds the request from the account name, a password, the C-prefixed CMT and the birth
        // date that Employee stored, and a payslip code.
        string Ask(string pw, string code) => $"{{\"ajaxGet5\":{{\"get1\":\"{user}\",\"get2\":\"{pw}\",\"get3\":\"C{id}\",\"get4\":\"1990-05-01\",\"get5\":\"{code}\"}}}}";
        var slip = await site.Call("TraCuuLuong/Default.aspx/TraCuu", Ask("pw1", "K1"));
        // The later month, November, comes back with its total of 2000 and the employee's name.
        Assert.Contains("\"Thang\":\"11\",\"Nam\":\"2026\"", slip);
        Assert.Contains($"\"TenNhanVien\":\"{name}\"", slip);
        Assert.Contains("\"TongThuNhap\":\"2000\"", slip);
        // A wrong password, or a wrong code on the next call, gives a result whose Id is null
        // rather than an error.
        Assert.Contains("\"Id\":null", await site.Call("TraCuuLuong/Default.aspx/TraCuu", Ask("wrong", "K1")));
        Assert.Contains("\"Id\":null", await site.Call("TraCuuLuong/Default.aspx/TraCuu", Ask("pw1", "K2")));
    }

    [Fact]
    public async Task NhanVienPageShowsTheMonthsHoursAndAddsChangesAndDeletesClockings()
    {
        var (id, name, _) = Employee();
        // One day's pair, from 08:00 to 23:00.
        Clock(id, ("2026-06-02 08:00", 0), ("2026-06-02 23:00", 1));
        var site = await LoggedInAdmin();
        var page = await site.Get($"NhanVien.aspx?NVID={id}&UID={id}&Nam=2026&Thang=6");
        Assert.Contains(name, page);
        // The 15 hours split as 14.00 day and 1.00 night, followed by the total. The month's Tổng
        // row repeats them because this is the only pair.
        Assert.Contains("<td>02/06/2026</td><td>08:00</td><td>23:00</td><td>14.00</td><td>1.00</td><td>15.00</td>", page);
        Assert.Contains("Tổng</td><td></td><td></td><td></td><td>14.00</td><td>1.00</td><td>15.00</td>", page);

        // Opens the editable view (View=1), whose form controls the posts below fill in.
        await site.Get($"NhanVien.aspx?NVID={id}&UID={id}&Nam=2026&Thang=6&View=1");
        // Adds a type 1 clocking. The date is typed as dd/MM/yyyy and stored as 2026-06-03 17:30.
        await site.Post(new() { ["ctl00$MainContent$ddlThemCC"] = "1", ["ctl00$MainContent$txtNgay"] = "03/06/2026",
            ["ctl00$MainContent$txtGio"] = "17:30", ["ctl00$MainContent$btnThem"] = "Thêm" });
        var added = Site.Sql("ChamCong", $"SELECT ChamCongId FROM ChamCong WHERE NhanVienId = {id} AND NgayGioChamCong = '2026-06-03 17:30' AND LoaiChamCong = 1").Single();
        // The reloaded page marks the new clocking with its id in a getioid attribute.
        Assert.Contains($"getioid=\"{added}\"", site.Page);

        // The change and delete buttons take the clocking id from txtdelGetIOID; Sửa sets the type
        // from ddlIO, here back to 0.
        await site.Post(new() { ["ctl00$MainContent$txtdelGetIOID"] = added, ["ctl00$MainContent$ddlIO"] = "0", ["ctl00$MainContent$btnSua"] = "Sửa" });
        Assert.Equal("0", Site.Sql("ChamCong", $"SELECT LoaiChamCong FROM ChamCong WHERE ChamCongId = {added}").Single());
        await site.Post(new() { ["ctl00$MainContent$txtdelGetIOID"] = added, ["ctl00$MainContent$btnXoa"] = "Xóa" });
        Assert.Empty(Site.Sql("ChamCong", $"SELECT 1 FROM ChamCong WHERE ChamCongId = {added}"));

        // A date typed without its slashes is refused, not a crash.
        await site.Post(new() { ["ctl00$MainContent$ddlThemCC"] = "1", ["ctl00$MainContent$txtNgay"] = "03-06-2026",
            ["ctl00$MainContent$txtGio"] = "17:30", ["ctl00$MainContent$btnThem"] = "Thêm" });
        Assert.Contains("alert('Ngày không hợp lệ!')", site.Page);
    }

    [Fact]
    public async Task DvaipsAddsChangesAndDeletesCarRequests()
    {
        // A fresh plate keeps the DVAIPS row found by BKS unique.
        var plate = "29C-" + Guid.NewGuid().ToString("N")[..8];
        var site = await LoggedInAdmin();
        await site.Get("DVAIPS.aspx");
        // A request at 08:30 and an arrival at 09:15 on 13/12/2026, with reason 2 and officer 3.
        // Dates are dd/MM/yyyy, with the time in its own field.
        await site.Post(new() { ["ctl00$MainContent$txtBienKiemSoat"] = plate, ["ctl00$MainContent$txtThoiGianYeuCau"] = "13/12/2026",
            ["ctl00$MainContent$txtThoiGianYeuCauTime"] = "08:30", ["ctl00$MainContent$txtThoiGianXeDen"] = "13/12/2026",
            ["ctl00$MainContent$txtThoiGianXeDenTime"] = "09:15", ["ctl00$MainContent$ddlLyDo"] = "2", ["ctl00$MainContent$ddlCanBo"] = "3",
            ["ctl00$MainContent$txtGhiChu"] = "", ["ctl00$MainContent$btnThem"] = "Thêm" });
        // After adding, the page redirects to itself, filtered by the chosen officer.
        Assert.Equal("/DVAIPS.aspx?CanBo=3", site.Location);
        var id = Site.Sql("CARGO", $"SELECT DVAIPSID FROM DVAIPS WHERE BKS = '{plate}'").Single();
        // The waiting time is 09:15 − 08:30 = 00:45, shown with the tm-red class. The reason and
        // officer cells carry their ids as attributes.
        Assert.Matches($"dvaipsid =\"{id}\">{plate}</td><td class=\"gtgyc\" >13/12/2026 08:30</td><td class=\"gtgxd\" >13/12/2026 09:15</td><td class=\"gld\" ldid =\"2\">[^<]*</td><td class=\"gcb\" cbid =\"3\">[^<]*</td><td class=\"gtgc tm-red\" >00:45</td>", site.Page);

        // The update posts no arrival fields; it sets reason 1 and the plate with an X appended.
        await site.Post(new() { ["ctl00$MainContent$txtDVAIPSID"] = id, ["ctl00$MainContent$txtBienKiemSoat"] = plate + "X",
            ["ctl00$MainContent$txtThoiGianYeuCau"] = "13/12/2026", ["ctl00$MainContent$txtThoiGianYeuCauTime"] = "08:30",
            ["ctl00$MainContent$ddlLyDo"] = "1", ["ctl00$MainContent$ddlCanBo"] = "3", ["ctl00$MainContent$btnCapNhat"] = "Cập nhật" });
        // Leaving out the arrival fields leaves ThoiGianXeDen NULL.
        Assert.Equal(new[] { plate + "X" }, Site.Sql("CARGO", $"SELECT BKS FROM DVAIPS WHERE DVAIPSID = {id} AND ThoiGianXeDen IS NULL AND LyDo = 1"));

        // Deleting needs only the DVAIPSID.
        await site.Post(new() { ["ctl00$MainContent$txtDVAIPSID"] = id, ["ctl00$MainContent$btnXoaBKS"] = "Xóa" });
        Assert.Empty(Site.Sql("CARGO", $"SELECT 1 FROM DVAIPS WHERE DVAIPSID = {id}"));
    }

    [Fact]
    public async Task XuatBangChamCongPutsTheMonthsDayAndNightHoursOnTheFileServer()
    {
        var (id, name, _) = Employee();
        // A random year keeps this month's clockings and the exported file name apart from other
        // runs.
        int year = Random.Shared.Next(2040, 2999);
        // A 9-hour day shift on the 2nd, and a 10.5-hour night shift from 20:00 on the 3rd to
        // 06:30 on the 4th.
        Clock(id, ($"{year}-03-02 08:00", 0), ($"{year}-03-02 17:00", 1), ($"{year}-03-03 20:00", 0), ($"{year}-03-04 06:30", 1));
        var site = await LoggedInAdmin();
        // Exports March of that year; ALL in get3 also appears in the file name the export writes
        // under ChamCong/BaoCao.
        Assert.Equal("{\"d\":\"OK\"}", await site.Call("ChamCong/XuatBangChamCong.aspx/XuatBangCong", $"{{\"ajaxGet3\":{{\"get1\":\"3\",\"get2\":\"{year}\",\"get3\":\"ALL\"}}}}"));
        var cells = Cells(Path.Combine(FtpDir, "ChamCong", "BaoCao", $"BangChamCong_ALL_Thang_3_Nam_{year}.xlsx"));
        // The trailing space stops a prefix match, so B4 must hold exactly the employee id.
        Assert.Contains($"A4=1 B4={id} ", cells);
        Assert.Contains($"D4={name} E4=Khai thác F4=Ngày", cells);
        Assert.Contains("H4=8 I4=1 J4=0.5 ", cells);
        Assert.Contains("I5=2 J5=6 ", cells);
        // The row sums hold: AL4 = 8 + 1 + 0.5 = 9.5, AL5 = 2 + 6 = 8, and AN4 = 9.5 + 8 = 17.5.
        Assert.Contains("AL4=9.5 AM4=1.19 AN4=17.5 AO4=2.19", cells);
        Assert.Contains("AL5=8 AM5=1", cells);
    }

    [Fact]
    public async Task SuatAnExportsCountTheMealsOrderedAndServedByDay()
    {
        var (id, name, _) = Employee();
        int year = Random.Shared.Next(2040, 2999);
        // Three registrations, with the one on the 4th stored as HienThi 0.
        Site.Sql("HR", $"INSERT INTO QL_SuatAn_DangKi (MaNV, CongTy, BoPhan, SoLuongSuat, NgayAn, BuaAn, HienThi) VALUES ({id}, 'ASG', 'Kho', 1, '{year}-05-02', 'Trưa', 1), ({id}, 'ASG', 'Kho', 1, '{year}-05-03', 'Tối', 1), ({id}, 'ASG', 'Kho', 1, '{year}-05-04', 'Tối', 0)");
        // Two meals actually served, both on the 2nd.
        Site.Sql("HR", $"INSERT INTO QL_SuatAn (MaNV, NgayGioAn, BuaAn, HienThi) VALUES ({id}, '{year}-05-02 11:30', 'Trưa', 1), ({id}, '{year}-05-02 18:30', 'Tối', 1)");
        var site = await LoggedInAdmin();
        var month = $"{{\"ajaxGet3\":{{\"get1\":\"5\",\"get2\":\"{year}\",\"get3\":\"\"}}}}";
        // Both exports answer ok and write workbooks for May of the random year under
        // SuatAn/BaoCao.
        Assert.Equal("{\"d\":\"ok\"}", await site.Call("QuanLySuatAn.aspx/XuatSuatAnDangKi", month));
        Assert.Equal("{\"d\":\"ok\"}", await site.Call("QuanLySuatAn.aspx/XuatSuatAn", month));
        var ordered = Cells(Path.Combine(FtpDir, "SuatAn", "BaoCao", $"SuatAn_DangKi_Thang_5_Nam_{year}.xlsx"));
        Assert.Contains($"A4=1 C4={id} D4={name} E4=Kho 1", ordered);
        Assert.Contains("H4=1 ", ordered);
        Assert.Contains("I5=1 ", ordered);
        // The registration total is 2, so the hidden registration on the 4th is not counted.
        Assert.Contains("AL4=2", ordered);
        var served = Cells(Path.Combine(FtpDir, "SuatAn", "BaoCao", $"SuatAn_Thang_5_Nam_{year}.xlsx"));
        Assert.Contains("H4=1 ", served);
        Assert.Contains("H5=1 ", served);
        // The served workbook counts the two meals of the 2nd, in rows 4 and 5.
        Assert.Contains("AL4=2", served);
        // A year 1000 later has no registrations from these tests, and the export answers lỗi.
        Assert.Equal("{\"d\":\"lỗi\"}", await site.Call("QuanLySuatAn.aspx/XuatSuatAnDangKi", $"{{\"ajaxGet3\":{{\"get1\":\"5\",\"get2\":\"{year + 1000}\",\"get3\":\"\"}}}}"));
    }

    [Fact]
    public async Task ClockingsAreChangedOnlyByTheUsersAllowedTo()
    {
        var (id, _, _) = Employee();
        Clock(id, ("2026-05-04 08:40", 0));
        var ccid = Site.Sql("ChamCong", $"SELECT ChamCongId FROM ChamCong WHERE NhanVienId = {id}").Single();
        int uid = Random.Shared.Next(100000, int.MaxValue);
        var user = "u" + Guid.NewGuid().ToString("N")[..10];
        // A non-administrator account in group 1 (NhomId 1), with a random Id.
        Site.Sql("CARGO", $"INSERT INTO TaiKhoan (Id, TaiKhoan, MatKhau, TenHienThi, NhomId) VALUES ({uid}, '{user}', MD5('pw1'), '{user}', 1)");
        var site = new Site();
        await site.LogIn(user, "pw1");
        // Deleting the clocking is refused with the answer error.
        Assert.Equal("{\"d\":\"error\"}", await site.Call("BCC.aspx/CapNhatChamCong",
            $"{{\"ajaxGet6\":{{\"get1\":\"3\",\"get2\":\"{id}\",\"get3\":\"{ccid}\",\"get4\":\"\",\"get5\":\"\",\"get6\":\"\"}}}}"));
        await site.Call("ChamCong/DiMuon.aspx/UpdateDiMuon", $"{{\"ajaxGet4\":{{\"get1\":\"2\",\"get2\":\"Tắc đường\",\"get3\":\"\",\"get4\":\"{ccid}\"}}}}");
        // The late-arrival reason stays NULL, which Sql returns as a null string.
        Assert.Equal(new string[] { null }, Site.Sql("ChamCong", $"SELECT LyDoDiMuon FROM ChamCong WHERE ChamCongId = {ccid}"));
        // Nor does one on UpdateDiMuon's own list of ids who is outside group 1, the page's rule.
        var listed = new[] { 12, 26, 94, 106, 29, 78, 21, 117, 74 }.First(i => Site.Sql("CARGO", $"SELECT Id FROM TaiKhoan WHERE Id = {i}").Count == 0);
        // That id gets an account in group 2, named with an l prefix.
        Site.Sql("CARGO", $"INSERT INTO TaiKhoan (Id, TaiKhoan, MatKhau, TenHienThi, NhomId) VALUES ({listed}, 'l{user}', MD5('pw1'), 'l{user}', 2)");
        var listedSite = new Site();
        await listedSite.LogIn("l" + user, "pw1");
        await listedSite.Call("ChamCong/DiMuon.aspx/UpdateDiMuon", $"{{\"ajaxGet4\":{{\"get1\":\"2\",\"get2\":\"Tắc đường\",\"get3\":\"\",\"get4\":\"{ccid}\"}}}}");
        // The reason is still NULL after this user's call.
        Assert.Equal(new string[] { null }, Site.Sql("ChamCong", $"SELECT LyDoDiMuon FROM ChamCong WHERE ChamCongId = {ccid}"));
    }
}

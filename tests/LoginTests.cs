/*
 * Drives the login flow end to end through Site, checking the returned HTML and the Location where
 * each request ended. A Site is created per test, sometimes several, and its Location is read
 * after each Get, Post or LogIn. Some tests prepare accounts directly in the CARGO database, and
 * the logout test reads the chat service named by the IXROLIX_CHAT environment variable.
 */
namespace IXROLIX.Tests;

public class LoginTests
{
    [Fact]
    public async Task LoginPageShowsItsForm()
    {
        var page = await new Site().Get("DangNhap.aspx");
        Assert.Contains("name=\"taikhoan\"", page);
        Assert.Contains("name=\"matkhau\"", page);
        Assert.Contains("name=\"btnDangNhap\"", page);
    }

    [Fact]
    public async Task AdministratorLandsOnDefaultWithNameAndGroup()
    {
        var site = new Site();
        var page = await site.LogIn();
        Assert.Equal("/Default.aspx", site.Location);
        Assert.Contains("Quản trị hệ thống", page);
        Assert.Contains("wugroup=1 wugroupname=ADMIN", page);
        Assert.Contains("id=\"ctl00_MainContent_ASPxDockZone1\"", page);
    }

    [Fact]
    public async Task FourLoginsAtOnceAnswerAtOnce()
    {
        var sites = new[] { new Site(), new Site(), new Site(), new Site() };
        var clock = System.Diagnostics.Stopwatch.StartNew();
        await Task.WhenAll(sites.Select(s => s.LogIn()));
        Assert.All(sites, s => Assert.Equal("/Default.aspx", s.Location));
        // Only the total wall time of all four concurrent logins is bounded, at 30 seconds, and
        // the failure message reports the measured time.
        Assert.True(clock.Elapsed < TimeSpan.FromSeconds(30), $"four logins took {clock.Elapsed}");
    }

    [Fact]
    public async Task WrongPasswordAndUnknownUserAreRefused()
    {
        var site = new Site();
        Assert.Contains("Lỗi: Sai mật khẩu", await site.LogIn(Site.Admin, "wrong"));
        // A refused password leaves the client on the login page instead of redirecting to
        // Default.aspx.
        Assert.Equal("/DangNhap.aspx", site.Location);
        // The GUID suffix makes the user name new on every run, so the unknown-user branch is
        // reached.
        Assert.Contains("Lỗi: Tên đăng nhập không tồn tại", await site.LogIn("nobody-" + Guid.NewGuid(), "x"));
    }

    [Fact]
    public async Task AnotherAccountLogsInWhereARememberedOneFails()
    {
        // Each name is "u" plus eight hex characters from a fresh GUID, so reruns never meet
        // accounts from earlier runs.
        string a = "u" + Guid.NewGuid().ToString("N")[..8], b = "u" + Guid.NewGuid().ToString("N")[..8];
        Site.Sql("CARGO", $"INSERT INTO TaiKhoan (TaiKhoan, MatKhau, TenHienThi, NhomId) VALUES ('{a}', MD5('pw'), '{a}', 1), ('{b}', MD5('pw'), '{b}', 1)");
        var site = new Site();
        await site.Get("DangNhap.aspx");
        // Logs in as a with remember-me ticked, logs out, then changes a's stored password, so any
        // remembered credential for a no longer matches before b tries to log in on the same Site.
        await site.Post(new() { ["taikhoan"] = a, ["matkhau"] = "pw", ["cbRememberMe"] = "on", ["btnDangNhap"] = "Đăng nhập" });
        await site.Get("Thoat.aspx");
        Site.Sql("CARGO", $"UPDATE TaiKhoan SET MatKhau = MD5('new') WHERE TaiKhoan = '{a}'");
        Assert.Contains(b, await site.LogIn(b, "pw"));
        Assert.Equal("/Default.aspx", site.Location);
    }

    [Fact]
    public async Task LoggingOutTellsTheAdminChatAndEndsTheSession()
    {
        var site = new Site();
        await site.LogIn();
        await site.Get("Thoat.aspx");
        Assert.StartsWith("/DangNhap.aspx", site.Location);
        // The variable's value is joined directly to "messages", so it has to end with a slash.
        var chat = await new HttpClient().GetStringAsync(Environment.GetEnvironmentVariable("IXROLIX_CHAT") + "messages");
        Assert.Contains("Quản trị hệ thống: Đã đăng xuất khỏi hệ thống", chat);
        await site.Get("Default.aspx");
        // After logout the protected page redirects to the login page, and UrlBack carries the
        // requested path without its extension.
        Assert.Equal("/DangNhap.aspx?UrlBack=/Default", site.Location);
    }
}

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
}

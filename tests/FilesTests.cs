/*
 * Checks that an uploaded attachment reaches the FTP directory byte for byte, sets the row's
 * dinhkem to 1, and can be downloaded through DownloadFile1.aspx. The same download URL is then
 * requested by a new user in group 2, who must be redirected to the default page.
 */
namespace IXROLIX.Tests;

public class FilesTests
{
    /// <summary>
    /// Falls back to the relative run/ftp path when IXROLIX_FTP_DIR is unset. It must be the
    /// directory the server writes uploads to, because the test reads the stored file from it.
    /// </summary>
    static readonly string FtpDir = Environment.GetEnvironmentVariable("IXROLIX_FTP_DIR") ?? "run/ftp";

    [Fact]
    public async Task UploadedFileLandsOnFtpAndDownloadsForAllowedGroupsOnly()
    {
        var id = Random.Shared.Next(100000000, 999999999).ToString();
        var name = "hd" + Guid.NewGuid().ToString("N")[..8] + ".pdf";
        // Appending 0, 255, CR and LF to a GUID means both byte comparisons fail if the upload or
        // download changes line endings or handles the body as text.
        var bytes = Guid.NewGuid().ToByteArray().Concat(new byte[] { 0, 255, 13, 10 }).ToArray();
        Site.Sql("CARGO", $"INSERT INTO ThanhToan (id, dinhkem) VALUES ({id}, 0)");

        var admin = await Site.LoggedInAdmin();
        var form = new MultipartFormDataContent
        {
            { new StringContent("ThanhToan"), "root" },
            { new StringContent(id), "folder" },
            { new ByteArrayContent(bytes), "file", name }
        };
        var up = await admin.Http.PostAsync("AjaxFileUploader.ashx", form);
        Assert.True(up.IsSuccessStatusCode, await up.Content.ReadAsStringAsync());
        Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(FtpDir, "ThanhToan", id, name)));
        Assert.Equal("1", Site.Sql("CARGO", $"SELECT dinhkem FROM ThanhToan WHERE id = {id}").Single());

        var url = $"DownloadFile1.aspx?Root=ThanhToan&Folder={id}&FileName={name}";
        Assert.Equal(bytes, await admin.Http.GetByteArrayAsync(url));

        // A user of a group that is not allowed is sent to the default page.
        var user = "u" + Guid.NewGuid().ToString("N")[..10];
        Site.Sql("CARGO", $"INSERT INTO TaiKhoan (TaiKhoan, MatKhau, TenHienThi, NhomId) VALUES ('{user}', MD5('pw{user}'), '{user}', 2)");
        var other = new Site();
        await other.LogIn(user, "pw" + user);
        var res = await other.Http.GetAsync(url);
        Assert.Equal("/default.aspx", res.Headers.Location?.OriginalString);
    }
}

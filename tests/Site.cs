using System.Net;
using System.Text.RegularExpressions;
using System.Text.Json;
using MySqlConnector;

namespace IXROLIX.Tests;

/// <summary>A browser's view of the running site: cookies, forms with their hidden fields, page methods.</summary>
public class Site
{
    public static readonly string Url = Environment.GetEnvironmentVariable("IXROLIX_URL") ?? "http://127.0.0.1:8080/";
    public const string Admin = "admin", AdminPassword = "admin123";

    public readonly HttpClient Http;
    public string Page = "", Location = "";

    public Site()
    {
        Http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false })
        { BaseAddress = new Uri(Url), Timeout = TimeSpan.FromMinutes(3) };
    }

    /// <summary>Opens a page, following redirects; Location is the last address reached.</summary>
    public async Task<string> Get(string path)
    {
        var res = await Http.GetAsync(path);
        return await Follow(res, path);
    }

    async Task<string> Follow(HttpResponseMessage res, string path)
    {
        for (int i = 0; i < 10 && (int)res.StatusCode / 100 == 3; i++)
        {
            path = new Uri(new Uri(Url + path.TrimStart('/')), res.Headers.Location).PathAndQuery;
            res = await Http.GetAsync(path);
        }
        Location = new Uri(new Uri(Url), path).PathAndQuery;
        Page = await res.Content.ReadAsStringAsync();
        return Page;
    }

    /// <summary>Posts the last page's form back with its hidden fields and the given values.</summary>
    public Task<string> Post(Dictionary<string, string> values) => Post(values, null, null);

    /// <summary>Posts the form back as multipart, with a file under the field's name, as a submit button with formenctype does.</summary>
    public async Task<string> Post(Dictionary<string, string> values, string fileField, byte[] file)
    {
        var fields = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(Page, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            fields[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
        foreach (var v in values) fields[v.Key] = v.Value;
        var action = Regex.Match(Page, "<form [^>]*action=\"([^\"]*)\"").Groups[1].Value;
        var path = new Uri(new Uri(Url + Location.TrimStart('/')), WebUtility.HtmlDecode(action)).PathAndQuery;
        HttpContent content = new FormUrlEncodedContent(fields);
        if (fileField != null)
        {
            var form = new MultipartFormDataContent();
            foreach (var f in fields) form.Add(new StringContent(f.Value), f.Key);
            var part = new ByteArrayContent(file);   // no file chosen: an empty part with an empty file name, as a browser sends
            part.Headers.ContentDisposition = new("form-data") { Name = $"\"{fileField}\"", FileName = file.Length > 0 ? $"\"{fileField}.pdf\"" : "\"\"" };
            form.Add(part);
            content = form;
        }
        var res = await Http.PostAsync(path, content);
        return await Follow(res, path);
    }

    /// <summary>A browser logged in as the administrator.</summary>
    public static async Task<Site> LoggedInAdmin()
    {
        var site = new Site();
        await site.LogIn();
        return site;
    }

    /// <summary>A browser logged in as a new account with an Id of no list in the pages' code, in a group of its own named code.</summary>
    public static async Task<Site> User(string group = "G")
    {
        var k = Guid.NewGuid().ToString("N")[..8];
        var id = Random.Shared.Next(500000, 900000);
        Sql("cargo", $"""
            INSERT INTO TaiKhoan_Nhom (Id, MaNhom, TenNhom) VALUES ({id}, '{group}', 'g{k}');
            INSERT INTO TaiKhoan (Id, TaiKhoan, MatKhau, TenHienThi, NhomId) VALUES ({id}, 'u{k}', MD5('pw'), 'User', {id});
            """);
        var site = new Site();
        await site.LogIn("u" + k, "pw");
        return site;
    }

    /// <summary>The value that a page method answers (its "d").</summary>
    public static JsonElement D(string json) => JsonDocument.Parse(json).RootElement.GetProperty("d");

    public async Task<string> LogIn(string name = Admin, string password = AdminPassword)
    {
        await Get("DangNhap.aspx");
        return await Post(new() { ["taikhoan"] = name, ["matkhau"] = password, ["btnDangNhap"] = "Đăng nhập" });
    }

    /// <summary>Calls a page method as the page's script does: a JSON POST to Page.aspx/Method.</summary>
    public async Task<string> Call(string pageMethod, string json)
    {
        var res = await Http.PostAsync(pageMethod, new StringContent(json, System.Text.Encoding.UTF8, "application/json"));
        return await res.Content.ReadAsStringAsync();
    }

    /// <summary>Runs SQL on one of the site's databases in MariaDB and returns the first column of each row.</summary>
    public static List<string> Sql(string database, string sql)
    {
        using var cn = new MySqlConnection((Environment.GetEnvironmentVariable("IXROLIX_DB") ?? "Server=127.0.0.1;Port=33306;User ID=ixrolix;Password=ixrolix;") + "Database=" + database);
        cn.Open();
        using var rd = new MySqlCommand(sql, cn).ExecuteReader();
        var rows = new List<string>();
        while (rd.Read()) rows.Add(rd.IsDBNull(0) ? null : rd.GetValue(0).ToString());
        return rows;
    }
}

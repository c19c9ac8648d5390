/*
 * Tests drive the dangerous-goods page's methods over an HTTP session: each call turns an
 * anonymous object into JSON, posts it to "DGR.aspx/<method>" and reads the returned JSON element.
 * Each test makes its own MAWB numbers, "618" plus eight random hex characters, so its rows do not
 * meet rows left by other runs. Some tests seed tables directly with SQL, such as accounts,
 * checklist templates and mail addresses, then call page methods that read them. Results are
 * checked through later page calls, direct database queries, files under Xlsx.FtpDir and the mail
 * drop directory.
 */
using System.Text.Json;

namespace IXROLIX.Tests;

/// <summary>Dangerous goods: DGR.aspx (DG shipments, activities, checklist, battery codes, mail list, output).</summary>
public class DgrTests
{
    /// <summary>
    /// Takes the first eight hex digits of a new GUID and upper-cases them, for example "3F9A01BC",
    /// giving a short suffix that is unique enough for keys in one test run.
    /// </summary>
    static string U() => Guid.NewGuid().ToString("N")[..8].ToUpper();

    /// <summary>
    /// System.Text.Json writes the anonymous type's property names exactly as declared, so
    /// spellings such as netweight_ctns, d_o and checked_ reach the page unchanged.
    /// </summary>
    static async Task<JsonElement> Dgr(Site s, string method, object body) =>
        Site.D(await s.Call("DGR.aspx/" + method, JsonSerializer.Serialize(body)));

    /// <summary>
    /// An empty id sends a new line; an existing id changes that line. All flight fields are fixed.
    /// fltdate is month/day/year, and material_code is derived from the MAWB, for example
    /// "MAT-618AB12CD34".
    /// </summary>
    static object Item(string id, string mawb, string model, string ctns, string nwc, string fltdate = "12/20/2026") => new
    {
        id, mawb, fltno = "SQ185", fltdate, flttime = "10:00", dest = "SIN", fwd = "FWD", d_o = "DO1", model,
        overpack = "OP1", pallet = "P1", ctns, netweight_ctns = nwc, netweight_plts = "", remark = "", material_code = "MAT-" + mawb
    };

    /// <summary>
    /// Calls LoadHDGR with the "load" flag and keeps the last element of the returned array. When
    /// nothing is stored for the MAWB, LastOrDefault returns a default JsonElement whose ValueKind
    /// is Undefined, and the delete test checks for exactly that.
    /// </summary>
    static async Task<JsonElement> Lines(Site s, string mawb) =>
        (await Dgr(s, "LoadHDGR", new { ajaxGet2 = new { get1 = mawb, get2 = "load" } })).EnumerateArray().LastOrDefault();

    [Fact]
    public async Task PageIsForAdministratorsOnly()
    {
        var u = "dg" + U();
        // The password is stored as the database's MD5 of 'pw', the same plain text that LogIn
        // sends. NhomId 2 puts the account outside the administrators' group.
        Site.Sql("CARGO", $"INSERT INTO TaiKhoan (TaiKhoan, MatKhau, TenHienThi, NhomId) VALUES ('{u}', MD5('pw'), 'x', 2)");
        var s = new Site();
        await s.LogIn(u, "pw");
        await s.Get("DGR.aspx");
        Assert.Equal("/Default.aspx", s.Location);
    }

    [Fact]
    public async Task DgShipmentIsEnteredRefusedTwiceChangedAndDeleted()
    {
        var s = await Site.LoggedInAdmin();
        var mawb = "618" + U();
        // Both lines share one MAWB and differ in model and carton weights; an empty string is the
        // success result.
        Assert.Equal("", (await Dgr(s, "DataInput", new { dataInput = new { items = new[] { Item("", mawb, "A", "10", "1.5"), Item("", mawb, "B", "4", "2") } } })).GetString());
        Assert.Equal("", (await Dgr(s, "DataInputNew", new { dataInput = new { items = new[] { Item("", mawb, "A", "1", "1") } } })).GetString());
        // Sending DataInput again for a MAWB that already exists is refused, and the test expects
        // the returned text to contain the quoted phrase.
        Assert.Contains("đã tồn tại", (await Dgr(s, "DataInput", new { dataInput = new { items = new[] { Item("", mawb, "A", "1", "1") } } })).GetString());

        var items = (await Lines(s, mawb)).GetProperty("items");
        // netweight_plts is cartons times net weight per carton: 10 × 1.5 = 15 and 4 × 2 = 8. Only
        // the two DataInput lines are listed, so the DataInputNew line does not appear here.
        Assert.Equal(new[] { "15", "8" }, items.EnumerateArray().Select(i => i.GetProperty("netweight_plts").GetString()));
        var id = items[0].GetProperty("id").GetString();

        // Resending with the first line's id and model C keeps only one line for the MAWB, so the
        // B line is gone after the change.
        Assert.Equal("", (await Dgr(s, "DataInput", new { dataInput = new { items = new[] { Item(id, mawb, "C", "3", "1") } } })).GetString());
        items = (await Lines(s, mawb)).GetProperty("items");
        Assert.Equal("C", items.EnumerateArray().Single().GetProperty("model").GetString());

        await Dgr(s, "DeleteHDGR", new { ajaxGet = new { get = items[0].GetProperty("id").GetString() } });
        // Once the last line is deleted, Lines finds no element and returns the Undefined default.
        Assert.Equal(JsonValueKind.Undefined, (await Lines(s, mawb)).ValueKind);

        var other = "618" + U();
        await Dgr(s, "DataInput", new { dataInput = new { items = new[] { Item("", other, "A", "10", "1.5"), Item("", other, "B", "", "") } } });
        // Empty cartons and weight give an empty netweight_plts instead of a number, while the
        // other line still gives 10 × 1.5 = 15.
        Assert.Equal(new[] { "15", "" }, (await Lines(s, other)).GetProperty("items").EnumerateArray().Select(i => i.GetProperty("netweight_plts").GetString()));
    }

    [Fact]
    public async Task ActivitiesAndChecklistAreKeptPerMawb()
    {
        var s = await Site.LoggedInAdmin();
        var mawb = "618" + U();
        // The second activity has an empty text, and Single below proves that it is not stored.
        await Dgr(s, "inputActivityDGR", new { adgr = new { items = new[] { new { mawb, activity = "received", activitytype = "RCV" }, new { mawb, activity = "", activitytype = "RCV" } } } });
        var act = (await Dgr(s, "reActivityDGR", new { ajaxGet = new { get = mawb } })).GetProperty("items");
        // activitycreator is filled with the logged-in administrator's display name, not with
        // anything taken from the request.
        Assert.Equal(("received", "Quản trị hệ thống"), (act.EnumerateArray().Single().GetProperty("activity").GetString(), act[0].GetProperty("activitycreator").GetString()));

        var content = "Check " + U();
        // RETURNING id makes the insert yield the new template's id as its first result value, and
        // that id is later sent as checklist_template_id.
        var tid = Site.Sql("CARGO", $"INSERT INTO HandlingDGR_Checklist_Template (content) VALUES ('{content}') RETURNING id")[0];
        // Picks the checklist row for this test's template by its unique content and returns its
        // checked_ flag as text.
        string Ticked(JsonElement l) => l.GetProperty("items").EnumerateArray().Single(i => i.GetProperty("content").GetString() == content).GetProperty("checked_").GetString();
        Assert.Equal("0", Ticked(await Dgr(s, "reChecklistDGR", new { ajaxGet = new { get = mawb } })));
        Assert.Equal("Success!", (await Dgr(s, "inputCheckListDGR", new { cldgr = new { items = new[] { new { mawb, checklist_template_id = tid, checked_ = "1" } } } })).GetString());
        Assert.Equal("1", Ticked(await Dgr(s, "reChecklistDGR", new { ajaxGet = new { get = mawb } })));
        // A different, unused MAWB still shows the template as "0", so ticks are kept per MAWB.
        Assert.Equal("0", Ticked(await Dgr(s, "reChecklistDGR", new { ajaxGet = new { get = "618" + U() } })));
        // An empty checked_ value is rejected with the error text rather than stored.
        Assert.Equal("Error! Please reload!", (await Dgr(s, "inputCheckListDGR", new { cldgr = new { items = new[] { new { mawb, checklist_template_id = tid, checked_ = "" } } } })).GetString());
    }

    [Fact]
    public async Task BatteryCodesAreAddedChangedAndDeleted()
    {
        var s = await Site.LoggedInAdmin();
        var code = "MAT" + U();
        object Pin(string id, string wh, string remark) => new { list_dgrpin = new { items = new[] { new { id, material_code = code, model_name = "Phone", watt_hour = wh,
            description = "Li-ion", capacity_mah = "3000", weight_gram = "45", remark } } } };
        // SingleOrDefault returns the Undefined default when the code is absent, which the last
        // assertion uses to detect deletion.
        JsonElement Mine(JsonElement l) => l.GetProperty("items").EnumerateArray().SingleOrDefault(i => i.GetProperty("material_code").GetString() == code);

        Assert.Equal("1", (await Dgr(s, "InputDGRPIN", Pin("", "11Wh", ""))).GetString());
        var id = Mine(await Dgr(s, "reDGRPIN", new { ajaxGet2 = new { get1 = "0", get2 = "" } })).GetProperty("id").GetString();
        Assert.Equal("2", (await Dgr(s, "InputDGRPIN", Pin(id, "12Wh", ""))).GetString());
        Assert.Equal("12Wh", Mine(await Dgr(s, "reDGRPIN", new { ajaxGet2 = new { get1 = "4", get2 = id } })).GetProperty("watt_hour").GetString());
        // An account outside group 1, calling the page method directly, leaves the code as it was.
        var u = "dg" + U();
        Site.Sql("CARGO", $"INSERT INTO TaiKhoan (TaiKhoan, MatKhau, TenHienThi, NhomId) VALUES ('{u}', MD5('pw'), 'x', 2)");
        var other = new Site();
        await other.LogIn(u, "pw");
        await Dgr(other, "InputDGRPIN", Pin(id, "99Wh", ""));
        // The database is read directly because the other session's page result is not checked;
        // watt_hour staying "12Wh" shows that the 99Wh change was not applied.
        Assert.Equal(new[] { "12Wh" }, Site.Sql("CARGO", $"SELECT watt_hour FROM HandlingDGR_Code_PIN WHERE id = {id}"));
        Assert.Equal("0", (await Dgr(s, "InputDGRPIN", new { list_dgrpin = new { items = new[] { new { id = "", material_code = "", model_name = "", watt_hour = "", remark = "" } } } })).GetString());
        Assert.Equal("3", (await Dgr(s, "InputDGRPIN", Pin(id, "12Wh", "xoa!@#$%"))).GetString());
        Assert.Equal(JsonValueKind.Undefined, Mine(await Dgr(s, "reDGRPIN", new { ajaxGet2 = new { get1 = "0", get2 = "" } })).ValueKind);
    }

    [Fact]
    public async Task AttachmentsAreListedAndDeleted()
    {
        var s = await Site.LoggedInAdmin();
        var mawb = "618" + U();
        Directory.CreateDirectory(Path.Combine(Xlsx.FtpDir, "DGR", mawb));
        // The file is written straight into the page's attachment folder, FtpDir/DGR/<mawb>. Its
        // three bytes make filesize "3".
        File.WriteAllBytes(Path.Combine(Xlsx.FtpDir, "DGR", mawb, "msds.pdf"), new byte[] { 1, 2, 3 });
        var files = await Dgr(s, "reFileDinhKemDGR", new { ajaxGet = new { get = mawb } });
        Assert.Equal(("msds.pdf", "3"), (files[0].GetProperty("filename").GetString(), files[0].GetProperty("filesize").GetString()));
        Assert.Equal("Đã xóa thành công!", (await Dgr(s, "DeleteFile", new { ajaxGet2 = new { get1 = mawb, get2 = "msds.pdf" } })).GetString());
        Assert.False(File.Exists(Path.Combine(Xlsx.FtpDir, "DGR", mawb, "msds.pdf")));
    }

    [Fact]
    public async Task ManifestIsMailedOnlyOnceTheChecksPass()
    {
        var s = await Site.LoggedInAdmin();
        var mawb = "618" + U();
        await Dgr(s, "DataInput", new { dataInput = new { items = new[] { Item("", mawb, "A", "10", "1.5"), Item("", mawb, "B", "4", "2") } } });
        // The 'to' address in group 'DG' gets an id that the send request names in list_emailid,
        // and the mail is later searched for that address.
        var to = Site.Sql("CARGO", $"INSERT INTO HandlingDGR_EmailList (email, type, group_) VALUES ('dg{mawb.ToLower()}@cargo.example', 'to', 'DG') RETURNING id")[0];
        // An extra template that nobody has ticked keeps the checklist incomplete, so the first
        // send is refused with the checklist message.
        Site.Sql("CARGO", $"INSERT INTO HandlingDGR_Checklist_Template (content) VALUES ('MSDS {mawb}')");
        var bse = new { bse = new { mawb, list_emailid = new[] { new { id = to } }, check_done = "1" } };
        Assert.StartsWith("Chưa hoàn thành Checklist", (await Dgr(s, "SendMNFDGR", bse)).GetString());

        // Ticks every template returned for this MAWB, including templates left by other tests,
        // because any unticked one would block sending again.
        var ticks = (await Dgr(s, "reChecklistDGR", new { ajaxGet = new { get = mawb } })).GetProperty("items").EnumerateArray()
            .Select(i => new { mawb, checklist_template_id = i.GetProperty("id").GetString(), checked_ = "1" }).ToArray();
        await Dgr(s, "inputCheckListDGR", new { cldgr = new { items = ticks } });
        var check = await Dgr(s, "reCheckSendEmailDGR", new { ajaxGet = new { get = mawb } });
        Assert.Equal(("1", "1", "0"), (check.GetProperty("checklist").GetString(), check.GetProperty("checkmodel").GetString(), check.GetProperty("checkdinhkem").GetString()));

        Assert.Equal("Đã gửi email!\nĐã check done!", (await Dgr(s, "SendMNFDGR", bse)).GetString());
        Assert.True(File.Exists(Path.Combine(Xlsx.FtpDir, "DGR", mawb, mawb + ".xlsx")));
        // Mail is read from the "new" folder of IXROLIX_MAIL_DIR, falling back to "run/mail". The
        // subject text with this MAWB picks out exactly one message.
        var mail = Directory.GetFiles(Path.Combine(Environment.GetEnvironmentVariable("IXROLIX_MAIL_DIR") ?? "run/mail", "new"))
            .Select(File.ReadAllText).Single(m => m.Contains("DG-CUS MNF MAWB: " + mawb));
        Assert.Contains($"dg{mawb.ToLower()}@cargo.example", mail);
        // check_done "1" in the request is recorded in the send log for the MAWB.
        Assert.Equal("1", Site.Sql("CARGO", $"SELECT check_done FROM HandlingDGR_SendEmail_Log WHERE mawb = '{mawb}'")[0]);
    }

    [Fact]
    public async Task ReportListsTheMawbsFlownBetweenTwoDays()
    {
        var s = await Site.LoggedInAdmin();
        var (inside, outside) = ("618" + U(), "618" + U());
        // The flight on 3/15/2031 falls inside the 3/1 to 3/31 range and the flight on 4/15/2031
        // falls outside it.
        await Dgr(s, "DataInput", new { dataInput = new { items = new[] { Item("", inside, "A", "1", "1", "3/15/2031") } } });
        await Dgr(s, "DataInput", new { dataInput = new { items = new[] { Item("", outside, "A", "1", "1", "4/15/2031") } } });
        var name = "dgr-" + U();
        Assert.Equal("Success!", (await Dgr(s, "ReDGRBaoCao", new { ajaxGet3 = new { get1 = "3/1/2031", get2 = "3/31/2031", get3 = name } })).GetString());
        // The report is written under DGR/REPORT using the given name, and its cell text is
        // searched for both MAWBs.
        var text = Xlsx.Text($"DGR/REPORT/{name}.xlsx");
        Assert.Contains(inside, text);
        Assert.DoesNotContain(outside, text);
    }

    [Fact]
    public async Task MailListShowsActiveAddressesOnly()
    {
        var k = U().ToLower();
        // The two addresses differ only in the active flag, '1' or '0'. The lower-cased random
        // suffix keeps them apart from other rows.
        Site.Sql("CARGO", $"INSERT INTO HandlingDGR_EmailList (email, type, group_, active) VALUES ('on{k}@cargo.example', 'TO', 'DG', '1'), ('off{k}@cargo.example', 'CC', 'DG', '0')");
        var s = await Site.LoggedInAdmin();
        var mails = (await Dgr(s, "reDanhSachEmail", new { ajaxGet = new { get = "" } })).EnumerateArray().Select(e => e.GetProperty("email").GetString()).ToList();
        Assert.Contains($"on{k}@cargo.example", mails);
        Assert.DoesNotContain($"off{k}@cargo.example", mails);
    }

    [Fact]
    public async Task OutputIsCountedPerPersonAndMonth()
    {
        var s = await Site.LoggedInAdmin();
        var mawb = "618" + U();
        await Dgr(s, "DataInput", new { dataInput = new { items = new[] { Item("", mawb, "A", "1", "1") } } });
        // Month is written without padding, for example "7", to match the Thang value in the
        // result.
        var month = DateTime.Now.Month.ToString();
        var t = await Dgr(s, "thongkesanluongDG", new { ajaxGet3 = new { get1 = "2000-01-01", get2 = "2100-01-01", get3 = DateTime.Now.Year.ToString() } });
        var row = t.GetProperty("dGThongKeSanLuongs").EnumerateArray().Single(r => r.GetProperty("Thang").GetString() == month && r.GetProperty("FullName").GetString() == "Quản trị hệ thống");
        // The check is "at least one" because other tests add shipments under the same
        // administrator in the same month.
        Assert.True(int.Parse(row.GetProperty("Tong").GetString()) >= 1);
        Assert.Contains("Quản trị hệ thống", t.GetProperty("dGThongKeSanLuongNames").EnumerateArray().Select(r => r.GetProperty("FullNameTKSL").GetString()));
    }
}

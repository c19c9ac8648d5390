/*
 * Drives the export-cargo pages of the running site end to end. Each test seeds rows directly into
 * the CARGO database, and once into ChamCong, through Site.Sql. It then logs in through Site,
 * calls page methods with Call or fetches and posts forms with Get and Post. It checks the JSON,
 * HTML, redirect Location, database rows or files that come back. Random MAWB numbers and codes
 * from the helpers below keep tests from colliding in one shared database, which is also why many
 * checks use Contains or at-least counts. Name reads control names from site.Page, so every form
 * post here follows a Get of its page.
 */
using static IXROLIX.Tests.Site;
using System.Net.Sockets;
using System.Text.Json;

namespace IXROLIX.Tests;

/// <summary>Export cargo: the export boards, look-ups, dimensions, images and reports.</summary>
public class ExportCargoTests
{
    /// <summary>
    /// One generator serves every helper and test, so repeated calls in a run give different
    /// numbers.
    /// </summary>
    static readonly Random Rnd = new();
    /// <summary>
    /// Random.Next excludes its upper bound, so the number is always "999" plus eight digits,
    /// eleven characters in all, for example "99912345678". The printer test relies on this length
    /// when it splits the number as mawb[..3] and mawb[3..].
    /// </summary>
    static string NewMawb() => "999" + Rnd.Next(10000000, 99999999);
    /// <summary>
    /// Takes the first eight hex digits of a fresh GUID in upper case after a "T", for example
    /// "T3F9A0C1B". Tests use it wherever a forwarder, HAWB, airline name, warehouse or file name
    /// has to be unique.
    /// </summary>
    static string NewCode() => "T" + Guid.NewGuid().ToString("N")[..8].ToUpper();

    /// <summary>
    /// Inserts one HangXuat row with a fixed flight, destination HKG, export time NOW() and plate
    /// 29C12345, which the report test reads back. gw is spliced in unquoted, so it must be numeric
    /// text such as "70". KhachHang is always "KH" plus the forwarder. TrangThai 0 is the status
    /// the board lists under Booking.
    /// </summary>
    static void AddMawb(string mawb, string fwd, int trangThai = 0, string warehouse = "BN", int pcs = 10, string gw = "120.5")
        => Site.Sql("CARGO", $"INSERT INTO HangXuat (mawb, pcs, gw, flightNo, flightDateTime, fwd, KhachHang, warehouse, dest, exportDateTime, numberPlate, TrangThai) VALUES ('{mawb}', {pcs}, {gw}, 'CX767', NOW(), '{fwd}', 'KH{fwd}', '{warehouse}', 'HKG', NOW(), '29C12345', {trangThai})");

    /// <summary>
    /// Inserts one CanDim piece row dated today, with forwarder AGI and warehouse BN. The dimension
    /// text such as "100x50x40" is stored as given, and dnn may be empty when no DNN is involved.
    /// </summary>
    static void AddPiece(string mawb, string hawb, string dnn, string dim, int pcs, int kg, string vitri)
        => Site.Sql("CARGO", $"INSERT INTO CanDim (SoMaWB, SoHAWB, SoDNN, KichThuoc, SoKien, TrongLuong, ViTri, FWD, NgayNhap, GioNhap, MaKho) VALUES ('{mawb}', '{hawb}', '{dnn}', '{dim}', {pcs}, {kg}, '{vitri}', 'AGI', CURDATE(), '08:00', 'BN')");

    /// <summary>
    /// Projects a JSON array of objects onto one property. GetProperty throws when the property is
    /// missing and GetString throws when the value is not a JSON string. Every Field assertion
    /// therefore also checks that the server returns that field as a string, even counts such as
    /// "7".
    /// </summary>
    static IEnumerable<string> Field(JsonElement list, string field) => list.EnumerateArray().Select(x => x.GetProperty(field).GetString());

    [Fact]
    public async Task ExportBoardListsMawbsByStatusAndMovesThem()
    {
        // A new MAWB with status 0 shows in Booking and not in Accepted. ChangeStatus with "2"
        // moves it across, and the updater column then holds 1 for this admin session.
        var site = await LoggedInAdmin();
        string mawb = NewMawb();
        AddMawb(mawb, "AGI");
        // The board page is opened once before its methods are called, as a browser would do.
        await site.Get("QuanLyHangXuat.aspx");
        var all = D(await site.Call("QuanLyHangXuat.aspx/listAllExport", "{}"));
        Assert.Contains(mawb, Field(all.GetProperty("Booking"), "mawbBooking"));
        Assert.DoesNotContain(mawb, Field(all.GetProperty("Accepted"), "mawbAccepted"));

        // Doubled braces in the interpolated string become literal ones, so the body sent is
        // {"comde":{"mawb":"…","status":"2"}}.
        await site.Call("QuanLyHangXuat.aspx/ChangeStatus", $"{{\"comde\":{{\"mawb\":\"{mawb}\",\"status\":\"2\"}}}}");
        all = D(await site.Call("QuanLyHangXuat.aspx/listAllExport", "{}"));
        Assert.DoesNotContain(mawb, Field(all.GetProperty("Booking"), "mawbBooking"));
        Assert.Contains(mawb, Field(all.GetProperty("Accepted"), "mawbAccepted"));
        Assert.Equal("1", Site.Sql("CARGO", $"SELECT NguoiCapNhat FROM HangXuat WHERE mawb = '{mawb}'")[0]);
    }

    [Fact]
    public async Task DocumentChecksAreSetAndClearedWithWhoDidThem()
    {
        // The test seeds the MAWB with status 2. Checking "tokhai" sets toKhaiCheck to "1" and
        // leaves inLabelCheck at "0". FullName4 carries the display name of the account that made
        // the check.
        var site = await LoggedInAdmin();
        string mawb = NewMawb();
        AddMawb(mawb, "AGI", 2);
        await site.Call("QuanLyHangXuat.aspx/updateMAWBCheck", $"{{\"ajaxGet3\":{{\"get1\":\"{mawb}\",\"get2\":\"tokhai\",\"get3\":\"check\"}}}}");
        var check = D(await site.Call("QuanLyHangXuat.aspx/ReDocMAWB", $"{{\"ajaxGet\":{{\"get\":\"{mawb}\"}}}}"))[0];
        Assert.Equal("1", check.GetProperty("toKhaiCheck").GetString());
        Assert.Equal("0", check.GetProperty("inLabelCheck").GetString());
        Assert.Equal("Quản trị hệ thống", check.GetProperty("FullName4").GetString());
        // A user outside groups 1 and 26 calling the page method directly reads nothing.
        var other = await User();
        Assert.Empty(D(await other.Call("QuanLyHangXuat.aspx/ReDocMAWB", $"{{\"ajaxGet\":{{\"get\":\"{mawb}\"}}}}")).EnumerateArray());

        // "uncheck" clears the same flag back to "0" on the same record.
        await site.Call("QuanLyHangXuat.aspx/updateMAWBCheck", $"{{\"ajaxGet3\":{{\"get1\":\"{mawb}\",\"get2\":\"tokhai\",\"get3\":\"uncheck\"}}}}");
        check = D(await site.Call("QuanLyHangXuat.aspx/ReDocMAWB", $"{{\"ajaxGet\":{{\"get\":\"{mawb}\"}}}}"))[0];
        Assert.Equal("0", check.GetProperty("toKhaiCheck").GetString());
    }

    [Fact]
    public async Task AirlinePrefixesAreAddedListedAndDeleted()
    {
        // Adds one airline prefix through the items array and finds it again by its unique name.
        // An empty get lists every row.
        var site = await LoggedInAdmin();
        string name = NewCode();
        await site.Call("QuanLyHangXuat.aspx/InputChuyenBay", $"{{\"airlineAWWB\":{{\"items\":[{{\"DauAWB\":\"998\",\"AirlinesName\":\"{name}\",\"IATADesignator\":\"ZZ\",\"ICAODesignator\":\"ZZZ\",\"_CountryTerritory\":\"VN\"}}]}}}}");
        // Single fails if the name matched no row or more than one, so the insert must have added
        // exactly one.
        var row = D(await site.Call("QuanLyHangXuat.aspx/reAirlineAwb", "{\"ajaxGet\":{\"get\":\"\"}}")).EnumerateArray().Single(x => x.GetProperty("AirlinesName").GetString() == name);
        Assert.Equal("998", row.GetProperty("DauAWB").GetString());

        // The row's ID from the listing is the key deleteChuyenBay takes, and afterwards no row
        // with the name remains.
        await site.Call("QuanLyHangXuat.aspx/deleteChuyenBay", $"{{\"ajaxGet\":{{\"get\":\"{row.GetProperty("ID").GetString()}\"}}}}");
        Assert.Empty(Site.Sql("CARGO", $"SELECT ID FROM Airline_AWB WHERE AirlinesName = '{name}'"));
    }

    [Fact]
    public async Task HawbsAreBookedOnAMawbAndShownOnItsLabels()
    {
        var site = await LoggedInAdmin();
        // Enumerable.Range(100, 800) yields 100 to 899. The first of these not already used as a
        // prefix guarantees the label look-up joins only to the airline inserted next. First
        // throws if all are taken.
        string prefix = Enumerable.Range(100, 800).Select(x => x.ToString()).Except(Site.Sql("CARGO", "SELECT DauAWB FROM Airline_AWB")).First();
        string mawb = prefix + Rnd.Next(10000000, 99999999), hawb = NewCode(), airline = NewCode();
        Site.Sql("CARGO", $"INSERT INTO Airline_AWB (DauAWB, AirlinesName, IATADesignator) VALUES ('{prefix}', '{airline}', 'Z7')");
        // The plan row has a HAWB and three estimated pieces but no MAWB yet.
        Site.Sql("CARGO", $"INSERT INTO HangXuat_KeHoach (HAWB, EST_PCS, DestHAWB, FWD) VALUES ('{hawb}', 3, 'LAX', 'AGI')");
        // Books two HAWBs on the MAWB: the planned one and hawb+"N", which has no plan row.
        await site.Call("QuanLyHangXuat.aspx/updateHAWBBooking", $"{{\"DataInput\":[{{\"SoMAWB\":\"{mawb}\",\"SoHAWB\":\"{hawb}\",\"ChuyenBay\":\"CX767\",\"NgayBay\":\"2026-12-20\",\"GioBay\":\"10:00\",\"Intem\":\"1\"}},{{\"SoMAWB\":\"{mawb}\",\"SoHAWB\":\"{hawb}N\",\"ChuyenBay\":\"CX767\",\"NgayBay\":\"2026-12-20\",\"GioBay\":\"10:00\",\"Intem\":\"0\"}}]}}");

        var hawbs = D(await site.Call("QuanLyHangXuat.aspx/ReMAWBViews", $"{{\"ajaxGet\":{{\"get\":\"{mawb}\"}}}}"));
        Assert.Equal(new[] { hawb, hawb + "N" }, Field(hawbs, "HAWB").OrderBy(x => x));
        // The plan still holds one row for the HAWB, so booking updates the existing plan row
        // instead of adding another.
        Assert.Equal("1", Site.Sql("CARGO", $"SELECT COUNT(*) FROM HangXuat_KeHoach WHERE HAWB = '{hawb}'")[0]);

        // The label row takes the airline name from the prefix chosen above and its piece total
        // from the plan's EST_PCS of 3.
        var label = D(await site.Call("QuanLyHangXuat.aspx/ReLabelMAWBViews", $"{{\"ajaxGet\":{{\"get\":\"{mawb}\"}}}}")).EnumerateArray().Single(x => x.GetProperty("HAWB").GetString() == hawb);
        Assert.Equal(airline, label.GetProperty("AirlinesName").GetString());
        Assert.Equal("3", label.GetProperty("EST_PCSTotal").GetString());
    }

    [Fact]
    public async Task DhlLabelsGoToThePrinterOnePerPiece()
    {
        // Two plan rows on one MAWB with 2 and 1 pieces give three labels in all. The listener
        // below waits for exactly that many connections.
        var site = await LoggedInAdmin();
        string mawb = NewMawb(), hawb = NewCode();
        Site.Sql("CARGO", $"INSERT INTO HangXuat_KeHoach (MAWB, HAWB, EST_PCS, DestHAWB, DestMAWB, FWD) VALUES ('{mawb}', '{hawb}', 2, 'LAX', 'LAX', 'AGI'), ('{mawb}', 'B{hawb}', 1, 'LAX', 'LAX', 'AGI')");
        // Stands in for a network printer on loopback port 9100. Start throws if another process
        // holds the port.
        var printer = new TcpListener(System.Net.IPAddress.Loopback, 9100);
        printer.Start();
        // Accepting starts before the page method is called. Each label connection is read to its
        // end, so the server has to close every connection for the read to finish.
        var received = Task.Run(async () =>
        {
            var text = "";
            // The count of 3 must equal the pieces in the plan. With fewer connections, awaiting
            // received never completes.
            for (int i = 0; i < 3; i++)
            {
                using var client = await printer.AcceptTcpClientAsync();
                text += await new StreamReader(client.GetStream()).ReadToEndAsync();
            }
            return text;
        });
        // get2 is the printer address the server connects to.
        var answer = await site.Call("QuanLyHangXuat.aspx/ReLabelMAWBDHL", $"{{\"ajaxGet4\":{{\"get1\":\"{mawb}\",\"get2\":\"127.0.0.1\",\"get3\":\"\",\"get4\":\"1\"}}}}");
        var text = await received;
        // The listener is stopped before the assertions, so a failing assertion does not leave the
        // port open for later runs.
        printer.Stop();
        Assert.Equal("ok", D(answer).GetString());
        // Label fields sit between ^FD and ^FS. The MAWB prints with a dash after its three-digit
        // prefix, for example "999-12345678".
        Assert.Contains("^FD" + mawb[..3] + "-" + mawb[3..] + "^FS", text);
        Assert.Contains("^FDH" + hawb + "+Y0002+^FS", text);
        Assert.Contains("^FD" + mawb + "00003^FS", text); // the master's pieces are counted on over its house waybills
    }

    [Fact]
    public async Task DimensionsAreLookedUpByMawbAndHawb()
    {
        // Two HAWBs on one MAWB, with 2 and 1 pieces at locations A1 and A2.
        var site = await LoggedInAdmin();
        string mawb = NewMawb(), h1 = NewCode(), h2 = NewCode();
        AddPiece(mawb, h1, "", "100x50x40", 2, 30, "A1");
        AddPiece(mawb, h2, "", "60x40x30", 1, 12, "A2");

        // Looked up by MAWB alone, both piece rows come back together with the distinct HAWBs.
        var byMawb = D(await site.Call("XemCanDim.aspx/reDim", $"{{\"ajaxGet2\":{{\"get1\":\"{mawb}\",\"get2\":\"\"}}}}"));
        Assert.Equal(2, byMawb.GetProperty("dims").GetArrayLength());
        // Both sides are sorted, because the order of listHawb is not checked.
        Assert.Equal(new[] { h1, h2 }.OrderBy(x => x), Field(byMawb.GetProperty("listHawb"), "Hawb").OrderBy(x => x));

        // Looked up by HAWB alone, the response also names the MAWB the HAWB belongs to.
        var byHawb = D(await site.Call("XemCanDim.aspx/reDimtheohawb", $"{{\"ajaxGet2\":{{\"get1\":\"\",\"get2\":\"{h2}\"}}}}"));
        Assert.Equal(mawb, byHawb.GetProperty("mawb").GetString());
        Assert.Equal("60x40x30", byHawb.GetProperty("dims")[0].GetProperty("KichThuoc").GetString());

        // With both numbers given, kienSo is "2", the piece count stored for h1.
        var both = D(await site.Call("XemCanDim.aspx/reDimHAWB", $"{{\"ajaxGet2\":{{\"get1\":\"{mawb}\",\"get2\":\"{h1}\"}}}}"));
        Assert.Equal("2", both.GetProperty("kienSo").GetString());
        var pieces = D(await site.Call("QuanLyHangXuat.aspx/reListMAWB", $"{{\"ajaxGet\":{{\"get\":\"{mawb}\"}}}}"));
        Assert.Equal(new[] { "A1", "A2" }, Field(pieces, "ViTri").OrderBy(x => x));
    }

    [Fact]
    public async Task CustomerSeesOnlyItsOwnForwardersMawbs()
    {
        // Makes a customer whose group code, account name and display name are all the new
        // forwarder code. It also makes two completed MAWBs, one for that forwarder and one for
        // AGI.
        string fwd = NewCode(), mine = NewMawb(), other = NewMawb();
        // The group id is random so it stays clear of groups that already exist.
        int group = Rnd.Next(100000, 999999);
        Site.Sql("CARGO", $"INSERT INTO TaiKhoan_Nhom (Id, MaNhom, TenNhom) VALUES ({group}, '{fwd}', '{fwd}')");
        // The password is stored as MD5('pw'), and LogIn below sends the plain "pw".
        Site.Sql("CARGO", $"INSERT INTO TaiKhoan (TaiKhoan, MatKhau, TenHienThi, NhomId) VALUES ('{fwd}', MD5('pw'), '{fwd}', {group})");
        AddMawb(mine, fwd, 6);
        AddMawb(other, "AGI", 6);
        var site = new Site();
        await site.LogIn(fwd, "pw");

        var all = D(await site.Call("QuanLyHangXuatKhachHang.aspx/listAllExport", "{}"));
        // Status 6 puts both MAWBs in Complete for an admin, but the customer page lists only the
        // forwarder's own.
        var complete = Field(all.GetProperty("Complete"), "mawbComplete").ToList();
        Assert.Contains(mine, complete);
        Assert.DoesNotContain(other, complete);
        // The customer's forwarder list holds exactly its own code and nothing else.
        Assert.Equal(new[] { fwd }, Field(D(await site.Call("QuanLyHangXuatKhachHang.aspx/getHangXuatFWD", "{\"ajaxGet\":{\"get\":\"\"}}")), "FWD"));

        await site.Call("QuanLyHangXuatKhachHang.aspx/ChangeStatus", $"{{\"comde\":{{\"mawb\":\"{mine}\",\"status\":\"5\"}}}}");
        // Both sides are compared as "status|account id", so one assertion proves the status
        // became 5 and the updater is the customer's TaiKhoan Id.
        Assert.Equal(Site.Sql("CARGO", $"SELECT CONCAT('5|', Id) FROM TaiKhoan WHERE TaiKhoan = '{fwd}'").Single(), Site.Sql("CARGO", $"SELECT CONCAT(TrangThai, '|', NguoiCapNhat) FROM HangXuat WHERE mawb = '{mine}'").Single());
    }

    [Fact]
    public async Task ExportReportListsWhatLeftForOneForwarder()
    {
        // The report takes its dates as yyyy-MM-dd and a forwarder code. A fresh code makes the
        // seeded MAWB the only row expected.
        var site = await LoggedInAdmin();
        string fwd = NewCode(), mawb = NewMawb();
        AddMawb(mawb, fwd, 6);
        string today = DateTime.Today.ToString("yyyy-MM-dd");
        var rows = D(await site.Call("QuanLyHangXuat.aspx/getBaoCaoHangXuat", $"{{\"ajaxGet3\":{{\"get1\":\"{today}\",\"get2\":\"{today}\",\"get3\":\"{fwd}\"}}}}"));
        Assert.Equal(new[] { mawb }, Field(rows, "SoMaWB"));
        // BKSXeXuat is the numberPlate AddMawb always stores.
        Assert.Equal("29C12345", rows[0].GetProperty("BKSXeXuat").GetString());
        Assert.Contains(fwd, Field(D(await site.Call("QuanLyHangXuat.aspx/getHangXuatFWD", "{\"ajaxGet\":{\"get\":\"\"}}")), "FWD"));
    }

    [Fact]
    public async Task ExportStatisticsCountTodaysExports()
    {
        var site = await LoggedInAdmin();
        string fwd = NewCode(), mawb = NewMawb();
        // Seven pieces and gross weight 70 at warehouse BN, exported today with status 6.
        AddMawb(mawb, fwd, 6, "BN", 7, "70");
        string today = DateTime.Today.ToString("yyyy-MM-dd");
        // The daily statistics hold one row per forwarder, and Single fails if this forwarder
        // appears twice.
        var day = D(await site.Call("QuanLyHangXuat.aspx/LoadThongKeHangXuatNgay", $"{{\"ajaxGet\":{{\"get\":\"{today}\"}}}}")).EnumerateArray().Single(x => x.GetProperty("FWD").GetString() == fwd);
        Assert.Equal("7", day.GetProperty("Pcs").GetString());
        var all = D(await site.Call("QuanLyHangXuat.aspx/LoadThongKeHangXuat", $"{{\"ajaxGet\":{{\"get\":\"{today}\"}}}}"));
        Assert.Contains(fwd, Field(all.GetProperty("exp_FWDs"), "FWDS"));
        // Monthly rows carry the month without a leading zero, matching DateTime.Month.ToString(),
        // for example "3" for March.
        Assert.Contains(all.GetProperty("expyear").EnumerateArray(), x => x.GetProperty("FWD").GetString() == fwd && x.GetProperty("month").GetString() == DateTime.Today.Month.ToString());

        // Other BN exports today also count toward the board, so only a lower bound of the seeded
        // 7 pieces is checked.
        var board = D(await site.Call("QuanLyHangXuat.aspx/getExportStatus", "{\"ajaxGet\":{\"get\":\"\"}}"))[0];
        Assert.True(int.Parse(board.GetProperty("bn_ExpToday_pcs").GetString()) >= 7);
        var sanLuong = D(await site.Call("QuanLyHangXuat.aspx/getSanLuong", "{}"));
        Assert.Contains(sanLuong.GetProperty("slt").EnumerateArray(), x => x.GetProperty("Kho").GetString() == "BN");
    }

    [Fact]
    public async Task WarehouseChecksCountPiecesWithoutOrWithSeveralLocations()
    {
        var site = await LoggedInAdmin();
        string mawb = NewMawb(), dnn = NewCode();
        // Both counters are read first, so the checks only need growth by one while other data
        // stays in the tables.
        int before = int.Parse(D(await site.Call("QuanLyHangXuat.aspx/getSaiViTri", "{}")).GetProperty("saiVT").GetString());
        int khacBefore = int.Parse(D(await site.Call("QuanLyHangXuat.aspx/getSaiSoKien", "{}")).GetProperty("dnnkhacvitri").GetString());
        // A stock row for the DNN with an empty location.
        Site.Sql("CARGO", $"INSERT INTO KhoHang (SoDNN, SoKien, ViTri, NgayNhap) VALUES ('{dnn}', 1, '', CURDATE())");
        // The same DNN is then weighed twice at two different locations, B1 and B2.
        AddPiece(mawb, "H1", dnn, "10x10x10", 1, 1, "B1");
        AddPiece(mawb, "H1", dnn, "10x10x10", 1, 1, "B2");
        Assert.True(int.Parse(D(await site.Call("QuanLyHangXuat.aspx/getSaiViTri", "{}")).GetProperty("saiVT").GetString()) >= before + 1);
        Assert.True(int.Parse(D(await site.Call("QuanLyHangXuat.aspx/getSaiSoKien", "{}")).GetProperty("dnnkhacvitri").GetString()) >= khacBefore + 1);
        // getKiemTon returns one record, and the test expects it to be this one. The time a day
        // ahead keeps it later than checks saved with the current time.
        Site.Sql("CARGO", "INSERT INTO KiemTon (GioKiem, GhiChu) VALUES (NOW() + INTERVAL 1 DAY, 'Đã kiểm xong')");
        Assert.Equal("Đã kiểm xong", D(await site.Call("QuanLyHangXuat.aspx/getKiemTon", "{}")).GetProperty("GhiChu").GetString());
    }

    [Fact]
    public async Task WarehousePlanListsPiecesOfOneForwarder()
    {
        var site = await LoggedInAdmin();
        string mawb = NewMawb(), dnn = NewCode();
        // AddPiece always stores forwarder AGI, so the next line renames the forwarder to the DNN
        // code, making it unique to this piece.
        AddPiece(mawb, "H1", dnn, "10x10x10", 1, 1, "C1");
        Site.Sql("CARGO", $"UPDATE CanDim SET FWD = '{dnn}' WHERE SoDNN = '{dnn}'");
        // Filtering by that code returns exactly this one row, and "ALL" still includes it.
        var rows = D(await site.Call("QuanLyHangXuat.aspx/reListKeHoach", $"{{\"ajaxGet\":{{\"get\":\"{dnn}\"}}}}"));
        Assert.Equal(new[] { dnn }, Field(rows, "SoDNN"));
        Assert.Contains(dnn, Field(D(await site.Call("QuanLyHangXuat.aspx/reListKeHoach", "{\"ajaxGet\":{\"get\":\"ALL\"}}")), "SoDNN"));
    }

    [Fact]
    public async Task InvoiceImagesListTheirMawbs()
    {
        var site = await LoggedInAdmin();
        string mawb = NewMawb();
        AddMawb(mawb, "AGI", 6);
        // An image row of type HOADON for the MAWB. reData fills the flight number from the MAWB's
        // HangXuat row.
        Site.Sql("CARGO", $"INSERT INTO HangXuat_IMG (MAWB, Loai) VALUES ('{mawb}', 'HOADON')");
        var row = D(await site.Call("XemAnhHoaDonXuat.aspx/reData", "{\"ajaxGet\":{\"get\":\"\"}}")).EnumerateArray().Single(x => x.GetProperty("MAWB").GetString() == mawb);
        Assert.Equal("HOADON", row.GetProperty("Type").GetString());
        Assert.Equal("CX767", row.GetProperty("FlightNo").GetString());
    }

    [Fact]
    public async Task SupervisionReportShowsTheRangeChosenOnThePage()
    {
        var site = await LoggedInAdmin();
        string fwd = NewCode(), mawb = NewMawb();
        AddMawb(mawb, fwd, 6);
        // The form is fetched first, and its posted fields use the ctl00$MainContent$ control
        // names.
        await site.Get("XuatBaoCao.aspx");
        string today = DateTime.Today.ToString("dd/MM/yyyy");
        // Report 1 for today, with dates as dd/MM/yyyy and no forwarder chosen.
        var page = await site.Post(new() { ["ctl00$MainContent$ddlTenBC"] = "1", ["ctl00$MainContent$txtTuNgay"] = today, ["ctl00$MainContent$txtDenNgay"] = today, ["ctl00$MainContent$btnShow"] = "Xem" });
        // Showing the report redirects to a GET URL that carries the report number and range.
        Assert.StartsWith("/XuatBaoCao.aspx?BaoCao=1&Tu=", site.Location);
        Assert.Contains("THỐNG KÊ GIÁM SÁT", page);
        Assert.Contains(mawb, page);
        Assert.Contains(fwd, Field(D(await site.Call("XuatBaoCao.aspx/listItem", "{}")), "Value"));
        // A user outside group 1 calling the page method directly gets no forwarders.
        var outsiderSite = await User();
        Assert.DoesNotContain(fwd, Field(D(await outsiderSite.Call("XuatBaoCao.aspx/listItem", "{}")), "Value"));

        string other = NewMawb();
        AddMawb(other, "AGI", 6);
        // The form is fetched again before the second post, so that post starts from a fresh page.
        await site.Get("XuatBaoCao.aspx");
        // Choosing the forwarder adds &FWD= to the URL and leaves out the AGI MAWB seeded just
        // above.
        page = await site.Post(new() { ["ctl00$MainContent$ddlTenBC"] = "1", ["ctl00$MainContent$ddlFWD1"] = fwd, ["ctl00$MainContent$txtTuNgay"] = today, ["ctl00$MainContent$txtDenNgay"] = today, ["ctl00$MainContent$btnShow"] = "Xem" });
        Assert.EndsWith("&FWD=" + fwd, site.Location);
        Assert.Contains(mawb, page);
        Assert.DoesNotContain(other, page);
    }

    /// <summary>The posted name of the control whose id ends with id on the last page.</summary>
    static string Name(Site site, string id) => System.Text.RegularExpressions.Regex.Match(site.Page, "name=\"([^\"]*\\$" + id + ")\"").Groups[1].Value;

    [Fact]
    public async Task StatusBoardShowsMawbsByStatusAndOpensTheVolumeReport()
    {
        // Status 5 with the default 10 pieces at BN. The page lists it, and its BN total is at
        // least those pieces.
        var site = await LoggedInAdmin();
        string fwd = NewCode(), mawb = NewMawb();
        AddMawb(mawb, fwd, 5);
        // Reads the number shown after the "VSIP:" label. If the markup changes, the match is
        // empty and int.Parse throws, which fails the test.
        int Working(string page) => int.Parse(System.Text.RegularExpressions.Regex.Match(page, "VSIP:&nbsp; </span><span[^>]*>(\\d+)</span>").Groups[1].Value);
        int before = Working(await site.Get("TrangThaiHangXuat.aspx"));
        // One attendance row for today with a random employee id, marked Working at VSIP in the
        // ChamCong database, raises that number by one.
        Site.Sql("ChamCong", $"INSERT INTO TrangThaiNhanVien (NVID, Ngay, GioVao, TrangThai, DiaDiem) VALUES ({Rnd.Next(1000000, 9999999)}, CURDATE(), '08:00', 'Working', 'VSIP')");
        var page = await site.Get("TrangThaiHangXuat.aspx");
        Assert.True(Working(page) >= before + 1);
        Assert.Contains(mawb, page);
        var board = D(await site.Call("TrangThaiHangXuat.aspx/getExportStatus", "{\"comdex\":{\"mawb\":\"\",\"status\":\"\"}}"))[0];
        Assert.True(int.Parse(board.GetProperty("bn_Total_pcs").GetString()) >= 10);
        // A user of group 24, whom the page sends away, changes no status by calling its method directly.
        string refused = NewCode();
        Site.Sql("CARGO", $"INSERT INTO TaiKhoan (TaiKhoan, MatKhau, TenHienThi, NhomId) VALUES ('{refused}', MD5('pw'), 'User', 24)");
        var other = new Site();
        await other.LogIn(refused, "pw");
        // The call's result is ignored, and only the unchanged status 5 in the table is checked.
        await other.Call("TrangThaiHangXuat.aspx/ChangeStatus", $"{{\"comde\":{{\"mawb\":\"{mawb}\",\"status\":\"6\"}}}}");
        Assert.Equal("5", Site.Sql("CARGO", $"SELECT TrangThai FROM HangXuat WHERE mawb = '{mawb}'").Single());

        // The invariant "d" format gives MM/dd/yyyy, the date form the date controls take here.
        string today = DateTime.Today.ToString("d", System.Globalization.CultureInfo.InvariantCulture);
        // Posting the range redirects to the warehouse-export report, which lists the MAWB.
        page = await site.Post(new() { [Name(site, "ASPxDateNgayDau")] = today, [Name(site, "ASPxDateNgayCuoi")] = today, [Name(site, "ASPxButton1")] = "Xem" });
        Assert.StartsWith("/BaoCaoXuatKho.aspx?ngaydau=", site.Location);
        Assert.Contains(mawb, page);
    }

    [Fact]
    public async Task TransportPlanButtonsOpenTheMawbsEntryAndManifest()
    {
        var site = await LoggedInAdmin();
        // The "000" prefix sorts below the "999" numbers other tests create, which keeps the row
        // index small.
        string mawb = "000" + Rnd.Next(10000000, 99999999), hawb = NewCode();
        Site.Sql("CARGO", $"INSERT INTO WebKHVC (MAWB, HAWB, DNN, DEST, FLTNO, FLTDATE, FLTTIME, ESTPLT, FWD) VALUES ('{mawb}', '{hawb}', 'D{hawb}', 'SIN', 'SQ185', '25/12/2026', '10:30', '3', 'AGI')");
        // Counting the distinct MAWBs below this one gives its zero-based position, assuming the
        // grid is sorted by MAWB ascending. That index goes into the grid callback argument.
        string row = Site.Sql("CARGO", $"SELECT COUNT(DISTINCT MAWB) FROM WebKHVC WHERE MAWB < '{mawb}'").Single();
        const string grid = "ctl00$MainContent$ASPxGridViewKHVC";
        var page = await site.Get("TrangThaiHangXuat.aspx");
        // The MAWB row shows its forwarder, and the nested row below numbers the HAWB 1 with its
        // DNN.
        Assert.Matches($"<td>{mawb}</td><td>AGI</td>\\s*</tr><tr>\\s*<td colspan=\"3\">[\\s\\S]*?<td>1</td><td>{hawb}</td><td>D{hawb}</td>", page);
        // Posting the grid's callback as BTN|BtnEdit|index presses that row's edit button, which
        // redirects to the entry page for the MAWB.
        page = await site.Post(new() { ["__EVENTTARGET"] = grid, ["__EVENTARGUMENT"] = "BTN|BtnEdit|" + row });
        Assert.Equal("/NhapDaiLy.aspx?MAWB=" + mawb, site.Location);
        // The entry page embeds the HAWB and DNN pair HTML-encoded in a script array.
        Assert.Contains($"[[&quot;{hawb}&quot;, &quot;D{hawb}&quot;] ]", page);
        // The board is fetched again before the print button, so that post targets the board and
        // not the entry page.
        await site.Get("TrangThaiHangXuat.aspx");
        await site.Post(new() { ["__EVENTTARGET"] = grid, ["__EVENTARGUMENT"] = "BTN|BtnPrint|" + row });
        Assert.Equal("/ConsolManifest.aspx?MAWB=" + mawb, site.Location);
    }

    [Fact]
    public async Task StatusBoardNoticesAndMistakesAreListed()
    {
        var site = await LoggedInAdmin();
        string note = NewCode(), loi = NewCode();
        // One notice of each kind. Loai 'loi' comes back as noti_type "mistake", while 'noti'
        // keeps its name.
        Site.Sql("CARGO", $"INSERT INTO HangXuat_ThongBao (NoiDung, Loai) VALUES ('{note}', 'noti'), ('{loi}', 'loi')");
        var list = D(await site.Call("TrangThaiHangXuat.aspx/getNoti", "{\"comdex\":{\"mawb\":\"\",\"status\":\"\"}}")).EnumerateArray().ToList();
        Assert.Equal("noti", list.Single(x => x.GetProperty("noti_content").GetString() == note).GetProperty("noti_type").GetString());
        Assert.Equal("mistake", list.Single(x => x.GetProperty("noti_content").GetString() == loi).GetProperty("noti_type").GetString());
    }

    [Fact]
    public async Task HandoverOfGoodsAndDocumentsIsSavedThenChanged()
    {
        var site = await LoggedInAdmin();
        string mawb = NewMawb();
        await site.Get("TrangThaiHangXuat.aspx");
        // Checked boxes post "on". Goods and documents are both marked handed over, each with its
        // own date and time.
        await site.Post(new() { [Name(site, "txtMAWB")] = mawb, [Name(site, "ckbDaGiaoHang")] = "on", [Name(site, "txtNgayGiaoHang")] = "13/12/2026", [Name(site, "txtGioGiaoHang")] = "09:30", [Name(site, "ckbDaGiaoDOC")] = "on", [Name(site, "txtNgayGiaoDOC")] = "14/12/2026", [Name(site, "txtGioGiaoDOC")] = "11:00", [Name(site, "btncapnhat")] = "Cập nhật" });
        Assert.Equal("1|1|09:30|11:00", Site.Sql("CARGO", $"SELECT CONCAT(DaGiaoHang, '|', DaGiaoDOC, '|', GioGiaoHang, '|', GioGiaoDOC) FROM WebStatusTTHX WHERE MAWB = '{mawb}'").Single());

        await site.Get("TrangThaiHangXuat.aspx");
        // ckbDaGiaoDOC is left out, the way a browser omits an unchecked box. The same row then
        // shows documents 0 and the new goods time, and Single confirms no second row was added.
        await site.Post(new() { [Name(site, "txtMAWB")] = mawb, [Name(site, "ckbDaGiaoHang")] = "on", [Name(site, "txtNgayGiaoHang")] = "13/12/2026", [Name(site, "txtGioGiaoHang")] = "10:15", [Name(site, "btncapnhat")] = "Cập nhật" });
        Assert.Equal("1|0|10:15", Site.Sql("CARGO", $"SELECT CONCAT(DaGiaoHang, '|', DaGiaoDOC, '|', GioGiaoHang) FROM WebStatusTTHX WHERE MAWB = '{mawb}'").Single());
    }

    [Fact]
    public async Task MawbLookUpFillsItsDetailsAndPieces()
    {
        var site = await LoggedInAdmin();
        string mawb = NewMawb(), hawb = NewCode();
        AddMawb(mawb, "AGI", 3);
        AddPiece(mawb, hawb, "", "80x60x50", 2, 40, "D4");
        await site.Get("TruyVanHangXuat.aspx");
        // The reply is HTML-decoded first, because the Vietnamese status text may arrive as
        // character entities.
        var page = System.Net.WebUtility.HtmlDecode(await site.Post(new() { [Name(site, "ASPxtxtSoMaWB")] = mawb, [Name(site, "btnLoc")] = "Lọc" }));
        Assert.Contains($"value=\"{mawb}\"", page);
        Assert.Contains("value=\"29C12345\"", page);
        Assert.Contains("Sẵn sàng", page);
        Assert.Contains("Đã xuất", page);
        Assert.Contains(hawb, page);
        Assert.Contains("D4", page);
    }

    [Fact]
    public async Task ExportChartShowsTheChosenDays()
    {
        var site = await LoggedInAdmin();
        // Three more pieces exported today, so today's total is not zero.
        AddMawb(NewMawb(), "AGI", 6, "BN", 3, "33");
        var page = await site.Get("DoThiXuatHang.aspx");
        Assert.Contains("Số kiện", page);
        // The expected figure is today's sum over the whole table, because other rows exported
        // today also count.
        string total = Site.Sql("CARGO", "SELECT SUM(pcs) FROM HangXuat WHERE DATE(exportDateTime) = CURDATE()").Single();
        Assert.Contains(">" + total + "<", page);
        string old = DateTime.Today.AddDays(-30).ToString("d", System.Globalization.CultureInfo.InvariantCulture);
        // Both date pickers are set to a day thirty days back, so today's total should no longer
        // appear.
        page = await site.Post(new() { [Name(site, "ASPxDateEdit1")] = old, [Name(site, "ASPxDateEdit2")] = old, [Name(site, "ASPxButton1")] = "Xem" });
        Assert.DoesNotContain(">" + total + "<", page);
    }

    [Fact]
    public async Task AsgExportReportListsWarehouses()
    {
        var site = await LoggedInAdmin();
        string fwd = NewCode(), mawb = NewMawb();
        // Warehouse HP, which the ASG report returns in its Warehouse column.
        AddMawb(mawb, fwd, 6, "HP");
        string today = DateTime.Today.ToString("yyyy-MM-dd");
        var row = D(await site.Call("TrangThaiHangXuatASG.aspx/getBaoCaoHangXuat", $"{{\"ajaxGet3\":{{\"get1\":\"{today}\",\"get2\":\"{today}\",\"get3\":\"{fwd}\"}}}}"))[0];
        Assert.Equal(mawb, row.GetProperty("SoMaWB").GetString());
        Assert.Equal("HP", row.GetProperty("Warehouse").GetString());
    }

    /// <summary>
    /// Root of the file server as the test machine sees it. If the variable is unset this is null,
    /// and Path.Combine then throws.
    /// </summary>
    static string FtpDir => Environment.GetEnvironmentVariable("IXROLIX_FTP_DIR");

    /// <summary>
    /// An .xlsx file is a zip archive. Joining every entry under xl/ puts sheet cells and shared
    /// strings into one text, so one search can find values wherever the workbook stores them.
    /// </summary>
    static string SheetText(string file)
    {
        using var zip = System.IO.Compression.ZipFile.OpenRead(file);
        return string.Concat(zip.Entries.Where(e => e.FullName.StartsWith("xl/")).Select(e => new StreamReader(e.Open()).ReadToEnd()));
    }

    [Fact]
    public async Task BookingFilesAreWrittenToTheFileServerFromTheTemplate()
    {
        var site = await LoggedInAdmin();
        string mawb = NewMawb(), hawb = NewCode();
        // Two piece rows for one HAWB with 2 and 1 pieces, so cell M4 is expected to hold 3.
        AddMawb(mawb, "AGI", 2);
        AddPiece(mawb, hawb, "", "80x60x50", 2, 40, "E1");
        AddPiece(mawb, hawb, "", "80x60x50", 1, 20, "E1");
        await site.Get("QuanLyHangXuat.aspx");
        // The method answers "ok" and writes the workbook under EI/BAOCAO, named after the MAWB.
        Assert.Equal("ok", D(await site.Call("QuanLyHangXuat.aspx/reFileExcel", $"{{\"ajaxGet\":{{\"get\":\"{mawb}\"}}}}")).GetString());
        var text = SheetText(Path.Combine(FtpDir, "EI", "BAOCAO", mawb + ".xlsx"));
        Assert.Contains(hawb, text);
        Assert.Contains(">Total<", text);
        Assert.Matches("<c r=\"M4\"[^>]*><v>3</v>", text);

        await site.Get("TruyVanHangXuat.aspx");
        // The look-up page writes the same layout, but always to EI.xlsx.
        Assert.Equal("ok", D(await site.Call("TruyVanHangXuat.aspx/reFileExcel", $"{{\"ajaxGet\":{{\"get\":\"{mawb}\"}}}}")).GetString());
        Assert.Matches("<c r=\"M4\"[^>]*><v>3</v>", SheetText(Path.Combine(FtpDir, "EI", "BAOCAO", "EI.xlsx")));
    }

    [Fact]
    public async Task DimensionSheetGetsTheChargeableWeight()
    {
        var site = await LoggedInAdmin();
        // The file name comes from get2, so a unique code keeps this run's sheet separate.
        string mawb = NewMawb(), hawb = NewCode(), file = NewCode();
        AddPiece(mawb, hawb, "", "80x60x50", 2, 40, "E2");
        await site.Get("XemCanDim.aspx");
        Assert.Equal("ok", D(await site.Call("XemCanDim.aspx/reDimExcel", $"{{\"ajaxGet2\":{{\"get1\":\"{mawb}\",\"get2\":\"{file}\"}}}}")).GetString());
        var text = SheetText(Path.Combine(FtpDir, "CanDim", "BAOCAO", file + ".xlsx"));
        // Cell D2 holds the first dimension, 80, of the "80x60x50" piece.
        Assert.Contains("<c r=\"D2\" s=\"1\"><v>80</v>", text);
        Assert.Contains("<v>0.48</v>", text);
    }

    [Fact]
    public async Task InvoiceImagesOfAMawbAreListedFromTheFileServer()
    {
        var site = await LoggedInAdmin();
        string mawb = NewMawb();
        // A five-byte file placed in the MAWB's folder under HoaDon.
        Directory.CreateDirectory(Path.Combine(FtpDir, "HoaDon", mawb));
        File.WriteAllText(Path.Combine(FtpDir, "HoaDon", mawb, "hoadon1.jpg"), "12345");
        await site.Get("XemAnhHoaDonXuat.aspx");
        var file = D(await site.Call("XemAnhHoaDonXuat.aspx/reFileDinhKemHangXuat", $"{{\"ajaxGet\":{{\"get\":\"{mawb}\"}}}}"))[0];
        Assert.Equal("hoadon1.jpg", file.GetProperty("filename").GetString());
        // filesize is the byte count as text.
        Assert.Equal("5", file.GetProperty("filesize").GetString());
    }

    [Fact]
    public async Task ReportsSumByWarehouseAndMeasureTimesAgainstCutOffs()
    {
        var site = await LoggedInAdmin();
        string mawb = NewMawb(), kho = NewCode(), fwd = NewCode();
        // Times are set from midnight today: SLI 08:00, cute 09:00, export 10:00 and cutot at 930
        // minutes, which is 15:30.
        Site.Sql("CARGO", $"INSERT INTO HangXuat (mawb, pcs, gw, fwd, warehouse, dest, sliDateTime, cute, exportDateTime, cutot, TrangThai) VALUES ('{mawb}', 4, 44.5, '{fwd}', '{kho}', 'NRT', CURDATE() + INTERVAL 8 HOUR, CURDATE() + INTERVAL 9 HOUR, CURDATE() + INTERVAL 10 HOUR, CURDATE() + INTERVAL 930 MINUTE, 6)");
        string day = DateTime.Today.ToString("yyyy/MM/dd");
        var page = await site.Get($"XuatBaoCao.aspx?BaoCao=15&Tu={day}&Den={day}&FWD=ALL");
        // Picks this MAWB's numbered row. The regex dot does not cross line breaks, so the row
        // must sit on one line.
        var row = System.Text.RegularExpressions.Regex.Match(page, "<tr><td>\\d+</td><td>" + mawb + "</td>.*?</tr>").Value;
        // Durations print as hours "h" and minutes "p" without padding. 15:30 minus 10:00 gives
        // "5h30p", and an hour gives "1h0p".
        Assert.Contains("<td>5h30p</td>", row);
        Assert.Contains("<td>1h0p</td>", row);

        page = await site.Get($"XuatBaoCao.aspx?BaoCao=2&Tu={day}&Den={day}&FWD=ALL");
        // Weights print with two decimals, so 44.5 shows as 44.50.
        Assert.Contains($"<td>{fwd}</td><td>NRT</td><td>44.50</td><td>{DateTime.Today:dd/MM/yyyy}</td>", page);

        page = await site.Get($"XuatBaoCao.aspx?BaoCao=6&Tu={day}&Den={day}&FWD=ALL");
        Assert.Contains($">{fwd}</td><td>NRT</td>", page);
        Assert.Contains($"{fwd} Total", page);

        page = await site.Get($"XuatBaoCao.aspx?BaoCao=10&Tu={day}&Den={day}&FWD=ALL");
        // The warehouse code is fresh, so its row holds only this MAWB's 44.50.
        Assert.Contains($"<td>{kho}</td><td>44.50</td>", page);
        Assert.Contains("GRAND TOTAL", page);
    }

    /// <summary>The row of a report table (up to the next row) that holds text.</summary>
    static string Row(string page, string text) => System.Text.RegularExpressions.Regex.Match(page, "<tr>((?!<tr>).)*" + System.Text.RegularExpressions.Regex.Escape(text) + "((?!<tr>).)*").Value;

    /// <summary>
    /// Captures the inner text of each tag in order. Non-greedy matching stops at the first closing
    /// tag, so nested tags of the same kind are not handled.
    /// </summary>
    static List<string> Cells(string html, string tag) => System.Text.RegularExpressions.Regex.Matches(html, $"<{tag}[^>]*>(.*?)</{tag}>").Select(m => m.Groups[1].Value).ToList();

    [Fact]
    public async Task ImportReportsShowDeliveryTimesAndWeightPerForwarder()
    {
        var site = await LoggedInAdmin();
        // The forwarder code is reused as a HAWB for a second row that has only a flight and
        // weight 40. It appears in report 7 but not in the delivery reports.
        string hawb = NewCode(), fwd = NewCode();
        // Flown yesterday 06:00, in the warehouse 09:00, out today 01:00, delivering 02:00, asked for 04:00, delivered 04:30.
        Site.Sql("CARGO", "INSERT INTO HangNhap (MAWB, HAWB, GM, SoCanThuc, SoKienThuc, ChuyenBayTT, NgayGioBayTT, NgayGioNhanTB, FWDS, NgayGioXeVe, NgayGioXuat, NgayGioGiao, NgayGioGiaoXong, NgayGioYeuCauTraHang, GetOutJalvevia, Invoice) " +
            $"VALUES ('{NewMawb()}', '{hawb}', 50, 52.5, 5, 'VN1', CURDATE() - INTERVAL 18 HOUR, CURDATE() - INTERVAL 17 HOUR, 'JALVEVIA', CURDATE() - INTERVAL 15 HOUR, CURDATE() + INTERVAL 1 HOUR, CURDATE() + INTERVAL 2 HOUR, CURDATE() + INTERVAL 270 MINUTE, CURDATE() + INTERVAL 4 HOUR, CURDATE() + INTERVAL 3 HOUR, '{hawb}')," +
            $"('{NewMawb()}', '{fwd}', 40, NULL, NULL, 'VN1', CURDATE() + INTERVAL 1 HOUR, NULL, '{fwd}', NULL, NULL, NULL, NULL, NULL, NULL, NULL)");
        // The driver is linked through INVOICE, which the first row sets to the HAWB.
        Site.Sql("CARGO", $"INSERT INTO HangNhap_GiaoHang (INVOICE, LaiXe) VALUES ('{hawb}', 'Driver {hawb}')");
        string from = DateTime.Today.AddDays(-1).ToString("yyyy/MM/dd"), to = DateTime.Today.ToString("yyyy/MM/dd"), today = DateTime.Today.ToString("dd/MM/yyyy");

        var row = Row(await site.Get($"XuatBaoCao.aspx?BaoCao=3&Tu={from}&Den={to}&FWD=ALL"), hawb);
        // Report 3 shows delivery today at 04:30 and the 01:00 release. The expected 22 is the
        // whole hours from the 06:00 flight yesterday to that delivery.
        Assert.Contains($"<td>{today}</td><td>04:30</td><td class=\"td-bg-red\">22</td><td>01:00</td><td>Driver {hawb}</td>", row);

        row = Row(await site.Get($"XuatBaoCao.aspx?BaoCao=4&Tu={from}&Den={to}&FWD=ALL"), hawb);
        Assert.Contains($"<td>{hawb}</td><td>VN1</td><td>{DateTime.Today.AddDays(-1):dd/MM/yyyy}</td><td>06:00</td>", row);
        // Delivery runs from 02:00 to 04:30, which is 02:30. It was asked for at 04:00, so it
        // finished 00:30 later. Five pieces weigh 52.50.
        Assert.Contains($"<td>02:00</td><td>02:30</td><td>{today}</td><td>04:00</td><td>00:30</td><td>{today}</td><td>04:30</td><td>5</td><td>52.50</td><td>JALVEVIA</td>", row);
        var page = await site.Get($"XuatBaoCao.aspx?BaoCao=17&Tu={from}&Den={to}&FWD=ALL");
        // Report 17 adds the 03:00 GetOutJalvevia time. The second row has no delivery times and
        // is left out entirely.
        Assert.Contains($"<td>02:00</td><td>{today}</td><td>03:00</td><td>02:30</td>", Row(page, hawb));
        Assert.DoesNotContain(fwd, page);

        page = await site.Get($"XuatBaoCao.aspx?BaoCao=7&Tu={from}&Den={to}&FWD=ALL");
        // Month columns start at January, so Month−1 empty cells come before this month's 40.00
        // and the bold row total. The double space in the style attribute matches the page
        // exactly.
        Assert.EndsWith($"<td>{fwd}</td>" + string.Concat(Enumerable.Repeat("<td></td>", DateTime.Today.Month - 1)) + "<td>40.00</td><td  style=\"font-weight:bold;color:red;\">40</td></tr>", Row(page, fwd));
    }

    [Fact]
    public async Task FlightStorageDestinationAndJalveviaReports()
    {
        var site = await LoggedInAdmin();
        // The destination keeps only the first eight characters of a fresh code.
        string flt = NewCode(), mawb = NewMawb(), dest = NewCode()[..8], dnn = NewCode();
        Site.Sql("CARGO", "INSERT INTO HangXuat (mawb, pcs, gw, flightNo, flightDateTime, fwd, dest, sliDateTime, exportDateTime, cutot, cute, GetOutJalvevia, TrangThai) " +
            $"VALUES ('{mawb}', 3, 30, '{flt}', NOW(), 'JALVEVIA', '{dest}', CURDATE() + INTERVAL 8 HOUR, CURDATE() + INTERVAL 10 HOUR, CURDATE() + INTERVAL 14 HOUR, CURDATE() + INTERVAL 9 HOUR, CURDATE() + INTERVAL 11 HOUR, 6)");
        // An import on the same flight code gives the flight report both an EX row and an IM row.
        Site.Sql("CARGO", $"INSERT INTO HangNhap (MAWB, HAWB, GM, ChuyenBayTT, NgayGioBayTT, FWDS) VALUES ('{NewMawb()}', '{NewCode()}', 12.5, '{flt}', NOW(), 'AGI')");
        // Two weighings of one DNN, three and two days ago, weighing 10 and 5.
        Site.Sql("CARGO", $"INSERT INTO CanDim (SoMaWB, SoDNN, SoKien, TrongLuong, NgayNhap) VALUES ('{mawb}', '{dnn}', 1, 10, CURDATE() - INTERVAL 3 DAY), ('{mawb}', '{dnn}', 1, 5, CURDATE() - INTERVAL 2 DAY)");
        string day = DateTime.Today.ToString("yyyy/MM/dd"), today = DateTime.Today.ToString("dd/MM/yyyy");
        // Empty cells for the months before this one, as in the monthly layout of report 7.
        string pad = string.Concat(Enumerable.Repeat("<td></td>", DateTime.Today.Month - 1));

        var page = await site.Get($"XuatBaoCao.aspx?BaoCao=5&Tu={day}&Den={day}&FWD=ALL");
        // The flight spans three rows: EX, IM and its total. The whole-number column shows 12.50
        // as 13.
        Assert.Matches($"<td rowspan=\"3\">{flt}</td><td>EX</td>{pad}<td[^>]*>30.00</td><td>30</td></tr><tr><td>IM</td>{pad}<td[^>]*>12.50</td><td>13</td></tr>", page);
        Assert.Contains($"<td class=\"td-dam\">{flt} Total</td>{pad}<td class=\"td-dam\">43</td>", page);

        page = await site.Get($"XuatBaoCao.aspx?BaoCao=9&Tu={day}&Den={day}&FWD=ALL");
        // The DNN's two weighings sum to 15.00, and its first date is three days back.
        Assert.Contains($"<td>{dnn}</td><td>{DateTime.Today.AddDays(-3):dd/MM/yyyy}</td><td>{today}</td><td>3</td><td>15.00</td><td>60</td><td>2700.00</td>", page);

        page = await site.Get($"XuatBaoCao.aspx?BaoCao=11&Tu={day}&Den={day}&FWD=ALL");
        Assert.Contains($"<td>{dest}</td><td>30.00</td>", page);
        Assert.Contains("TỔNG", page);

        var row = Row(await site.Get($"XuatBaoCao.aspx?BaoCao=16&Tu={day}&Den={day}&FWD=ALL"), mawb);
        // Report 16 shows the 11:00 GetOutJalvevia time and the 14:00 cutot. "4h0p" matches 14:00
        // minus the 10:00 export, the same pairing that gave "5h30p" earlier.
        Assert.Contains($"<td>{today}</td><td>11:00</td><td>JALVEVIA</td><td>{today} 14:00</td><td>4h0p</td><td>2h30p</td>", row);
    }

    [Fact]
    public async Task TruckingReportTotalsEachDayAndExpiryReportTotalsEachDate()
    {
        var site = await LoggedInAdmin();
        // A random year makes the expiry date's column unique to this run.
        string truck = NewCode(), item = NewCode(), hsd = $"2{Rnd.Next(100, 999)}-01-01";
        // Counts and weights are inserted as text here. The stop lasts from 08:00 until 555
        // minutes, which is 09:15.
        Site.Sql("CARGO", "INSERT INTO ChiTietVanTai (Ngay, BienKiemSoat_ThucTe, SoKien, TrongLuong, KhachHang, NgayGioDenDiemDong, NgayGioRoiDiemDong, NhanVien) " +
            $"VALUES (CURDATE(), '{truck}', '3', '30.5', 'AGI', CURDATE() + INTERVAL 8 HOUR, CURDATE() + INTERVAL 555 MINUTE, 'NV{truck}')");
        string day = DateTime.Today.ToString("yyyy/MM/dd"), today = DateTime.Today.ToString("dd/MM/yyyy");
        var page = await site.Get($"XuatBaoCao.aspx?BaoCao=8&Tu={day}&Den={day}&FWD=ALL");
        // Weights print with two decimals and the stay prints as 01:15.
        Assert.Contains($"<td>{truck}</td><td>3</td><td>30.50</td><td>{today}</td><td>08:00</td><td>{today}</td><td>09:15</td><td>01:15</td><td>NV{truck}</td><td>AGI</td>", page);
        Assert.Contains("TOTAL ALL", page);

        Site.Sql("CARGO", $"INSERT INTO HangThuong_Code (codehang, customer, diengiai) VALUES ('{item}A', 'LANVAFEN', 'A'), ('{item}B', 'LANVAFEN', 'B')");
        // Product A has 5 pieces with the expiry date. Product B has 4 with it and 2 with no
        // expiry date.
        Site.Sql("CARGO", $"INSERT INTO HangThuong_Lot (codehang, customer, pcs, datein, hansudung) VALUES ('{item}A', 'LANVAFEN', 5, CURDATE(), '{hsd}'), ('{item}B', 'LANVAFEN', 4, CURDATE(), '{hsd}'), ('{item}B', 'LANVAFEN', 2, CURDATE(), NULL)");
        page = await site.Get($"XuatBaoCao.aspx?BaoCao=HT-LANVAFEN-HSD&Tu={day}&Den={day}&FWD=ALL");
        // The header slice starts at the TÊN HÀNG cell itself, so dates[1] is the first date
        // column, N/A for lots without expiry.
        var dates = Cells(System.Text.RegularExpressions.Regex.Match(page, "<th>TÊN HÀNG</th>.*?</tr>").Value, "th");
        int col = dates.IndexOf(hsd);
        Assert.Equal("N/A", dates[1]);
        // Item rows carry two more leading cells than the header slice, so the N/A column is td
        // index 3. It holds B's 2 undated pieces, and the last cell holds B's total of 6.
        Assert.Equal("2", Cells(Row(page, item + "B"), "td")[3]);
        Assert.Equal("6", Cells(Row(page, item + "B"), "td").Last());
        // The total row carries one more leading cell than the header slice, so 1+col reaches the
        // expiry column. Its 9 is A's 5 plus B's 4.
        Assert.Equal("9", Cells(Row(page, "<td>10000</td>"), "td")[1 + col]);
    }
}

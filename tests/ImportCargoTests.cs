/*
 * Drives the import, customs and agent pages in two ways: WebForms pages through site.Get and
 * site.Post, with control names built by Field, and JSON web methods through site.Call. Rows are
 * seeded with AddPiece (CanDim pieces of a DNN), AddImport (HangNhap shipments with in and out
 * times) or direct SQL. User creates a new account in a named group when a test needs a non-admin
 * view. Assertions match exact HTML fragments or query the database afterwards, so changes to the
 * markup or columns break them.
 */
using static IXROLIX.Tests.Site;
using System.Text.Json;

namespace IXROLIX.Tests;

/// <summary>Import cargo and customs: DNN look-ups and checks, X-ray checks, agents' plans, customs reports.</summary>
public class ImportCargoTests
{
    /// <summary>
    /// T plus eight upper-case hex digits from a new GUID, unique enough to pick test rows out of
    /// shared tables.
    /// </summary>
    static string NewCode() => "T" + Guid.NewGuid().ToString("N")[..8].ToUpper();
    /// <summary>
    /// 888 followed by eight random digits, eleven characters in all.
    /// AgentPlanIsSavedAndOpenedForEditing relies on that length when it splits the MAWB 3-4-4.
    /// </summary>
    static string NewMawb() => "888" + Random.Shared.Next(10000000, 99999999);
    /// <summary>
    /// WebForms controls inside the content area post under this prefix, so Field("btnLuu") gives
    /// ctl00$MainContent$btnLuu.
    /// </summary>
    static string Field(string name) => "ctl00$MainContent$" + name;

    /// <summary>
    /// Inserts one piece of a DNN with SoShipment S + dnn and Model M + dnn. The piece has count 1,
    /// weight 55.5 and size 120x100x80, and is entered today at 08:00. Calling it twice with
    /// different kienso gives a two-piece DNN.
    /// </summary>
    static void AddPiece(string dnn, string kienso, string hawb = "", string vitri = "A1", string fwd = "AGI")
        => Site.Sql("CARGO", $"INSERT INTO CanDim (SoMaWB, SoHAWB, SoDNN, SoShipment, KienSo, KichThuoc, SoKien, TrongLuong, ViTri, FWD, NgayNhap, GioNhap, Model) VALUES ('{NewMawb()}', '{hawb}', '{dnn}', 'S{dnn}', '{kienso}', '120x100x80', 1, 55.5, '{vitri}', '{fwd}', CURDATE(), '08:00', 'M{dnn}')");

    /// <summary>
    /// inWarehouse and outOfWarehouse are raw SQL expressions for NgayGioXeVe and NgayXuat. For
    /// example, "NOW() - INTERVAL 1 DAY" and "NOW()" describe goods that arrived yesterday and left
    /// today; the defaults describe goods still in stock.
    /// </summary>
    static void AddImport(string hawb, string inWarehouse = "NOW()", string outOfWarehouse = "NULL")
        => Site.Sql("CARGO", $"INSERT INTO HangNhap (MAWB, HAWB, SoKienTB, GM, ChuyenBayTB, NgayGioBayTB, NgayGioNhanTB, FWDS, NgayGioXeVe, NgayXuat) VALUES ('{NewMawb()}', '{hawb}', 4, 80.5, 'VN123', NOW(), NOW(), 'SCK', {inWarehouse}, {outOfWarehouse})");

    [Fact]
    public async Task ImportStockNotCountedIsListed()
    {
        var site = await LoggedInAdmin();
        string hawb = NewCode(), counted = NewCode();
        AddImport(hawb);
        AddImport(counted);
        // Setting NgayKiemTon marks this HAWB as counted, so it must not appear on the not-counted
        // tab while the other HAWB shows as a plain cell.
        Site.Sql("CARGO", $"UPDATE HangNhap SET NgayKiemTon = NOW() WHERE HAWB = '{counted}'");
        var page = await site.Get("DNNCHECK.aspx?Tab=KiemTonHangNhap");
        Assert.Contains("Chưa kiểm tồn", page);
        Assert.Contains($"<td>{hawb}</td>", page);
        Assert.DoesNotContain(counted, page);
    }

    [Fact]
    public async Task XRayCheckIsSavedAndListedForItsDay()
    {
        var site = await LoggedInAdmin();
        string dnn = NewCode();
        AddPiece(dnn, "007", vitri: "B7");
        await site.Get("KiemSoatHSC.aspx");
        // The scanned code is the DNN and the piece number run together. The saved row splits off
        // 007 as KienSo.
        await site.Post(new() { [Field("txtNhapDNN")] = dnn + "007", [Field("btnNhapDNN")] = "Nhập" });
        Assert.Equal("007", Site.Sql("CARGO", $"SELECT KienSo FROM WebKSHSC WHERE DNN = '{dnn}'").Single());
        Assert.Contains($"<td class=\"todam-dnn\">{dnn}</td><td>007</td>", site.Page);
        // View=1 with TuNgay in yyyy/MM/dd lists that day's checks under a title with the date in
        // dd/MM/yyyy, and must show the piece's location B7.
        var day = await site.Get("KiemSoatHSC.aspx?View=1&TuNgay=" + DateTime.Now.ToString("yyyy/MM/dd"));
        Assert.Contains("DANH SÁCH HÀNG SOI CHIẾU NGÀY " + DateTime.Now.ToString("dd/MM/yyyy"), day);
        Assert.Contains("B7", day);
    }

    [Fact]
    public async Task AgentPlanIsSavedAndOpenedForEditing()
    {
        var site = await LoggedInAdmin();
        string mawb = NewMawb(), hawb = NewCode();
        Assert.Contains("ReloadHandOnTable();", await site.Get("NhapDaiLy.aspx"));
        // TextBoxDT carries the grid as tuples of MAWB, HAWB, DNN, destination, flight, date,
        // time, estimate and forwarder. Button1 saves and stays on the page.
        await site.Post(new() { [Field("TextBoxDT")] = $"('{mawb}', '{hawb}', 'DNN{hawb}', 'SIN', 'SQ185', '25/12/2026', '10:30', '3', 'AGI')", [Field("Button1")] = "Lưu" });
        Assert.Equal("SQ185", Site.Sql("CARGO", $"SELECT FLTNO FROM WebKHVC WHERE MAWB = '{mawb}' AND HAWB = '{hawb}'").Single());
        Assert.Contains("alert('Đã Lưu Thành Công');", site.Page);
        await site.Get("NhapDaiLy.aspx");
        // The grid's edit button takes a row index. The test computes it as the MAWB's position
        // among the distinct MAWBs in sorted order, which assumes the grid groups and sorts the
        // same way.
        var mawbs = Site.Sql("CARGO", "SELECT k.MAWB FROM WebKHVC k GROUP BY k.MAWB ORDER BY k.MAWB");
        var page = await site.Post(new() { ["__EVENTTARGET"] = "ctl00$MainContent$KHVC1$ASPxGridView1", ["__EVENTARGUMENT"] = "BTN|BtnEdit|" + mawbs.IndexOf(mawb) });
        Assert.Equal("/NhapDaiLy.aspx?MAWB=" + mawb, site.Location);
        // The MAWB comes back masked 3-4-4, for example 88812345678 as 888-1234 5678. The flight
        // date comes back month first with spaced slashes.
        Assert.Contains($"value=\"{mawb[..3]}-{mawb.Substring(3, 4)} {mawb.Substring(7, 4)}\"", page);
        Assert.Contains("value=\"12 / 25 / 2026\"", page);
        Assert.Contains($"[[&quot;{hawb}&quot;, &quot;DNN{hawb}&quot;] ]", page);

        // Button3 replaces the plan's rows: the single HAWB becomes the two sent, in that order,
        // and the page moves to QuanLyKHVC.aspx.
        await site.Post(new() { [Field("TextBoxDT")] = $"('{mawb}', '{hawb}B', 'D1', 'SIN', 'SQ185', '25/12/2026', '10:30', '1', 'AGI'), ('{mawb}', '{hawb}C', 'D2', 'SIN', 'SQ185', '25/12/2026', '10:30', '2', 'AGI')", [Field("Button3")] = "Cập nhật" });
        Assert.Equal("/QuanLyKHVC.aspx", site.Location);
        Assert.Equal([hawb + "B", hawb + "C"], Site.Sql("CARGO", $"SELECT HAWB FROM WebKHVC WHERE MAWB = '{mawb}' ORDER BY ID"));
        string other = NewMawb();
        await site.Get("NhapDaiLy.aspx");
        // Button2 saves under a new MAWB and closes; the same HAWB under a different MAWB is
        // accepted.
        await site.Post(new() { [Field("TextBoxDT")] = $"('{other}', '{hawb}', 'DNN{hawb}', 'SIN', 'SQ185', '25/12/2026', '10:30', '3', 'AGI')", [Field("Button2")] = "Lưu và đóng" });
        Assert.Equal("/QuanLyKHVC.aspx", site.Location);
        Assert.Equal(hawb, Site.Sql("CARGO", $"SELECT HAWB FROM WebKHVC WHERE MAWB = '{other}'").Single());
    }

    [Fact]
    public async Task CustomsReportsListGoodsInOutAndInStock()
    {
        var site = await LoggedInAdmin();
        string stays = NewCode(), left = NewCode();
        AddImport(stays);
        // Arrived yesterday and left today, so for today it belongs only in the out report.
        AddImport(left, "NOW() - INTERVAL 1 DAY", "NOW()");
        string today = DateTime.Now.ToString("dd/MM/yyyy");
        await site.Get("ReportHaiQuan.aspx");
        // Each button runs a different report over the same date range: btnNhap for goods in,
        // btnXuat for goods out and btnTonKho for stock.
        var inReport = await site.Post(new() { [Field("txtTuNgay")] = today, [Field("txtDenNgay")] = today, [Field("btnNhap")] = "Nhập" });
        Assert.Contains("Báo cáo hàng nhập kho", inReport);
        Assert.Contains($"<td>{stays}</td>", inReport);
        Assert.DoesNotContain(left, inReport);
        var outReport = await site.Post(new() { [Field("txtTuNgay")] = today, [Field("txtDenNgay")] = today, [Field("btnXuat")] = "Xuất" });
        Assert.Contains($"<td>{left}</td>", outReport);
        Assert.DoesNotContain(stays, outReport);
        var stock = await site.Post(new() { [Field("txtTuNgay")] = today, [Field("txtDenNgay")] = today, [Field("btnTonKho")] = "Tồn kho" });
        Assert.Contains($"<td>{stays}</td>", stock);
        Assert.DoesNotContain(left, stock);
    }

    [Fact]
    public async Task DnnLookUpGivesEachDnnAndEachPiece()
    {
        var site = await LoggedInAdmin();
        string dnn = NewCode(), other = NewCode();
        AddPiece(dnn, "001", vitri: "C1");
        AddPiece(dnn, "002", vitri: "C2");
        AddPiece(other, "001");
        // get1 0 gives one summary row per DNN: piece count 2 and locations joined with a comma
        // and a space.
        var sum = D(await site.Call("Tool/TruyVanDNN.aspx/LoadTruyVan", $"{{\"ajaxGet2\":{{\"get1\":\"0\",\"get2\":\"{dnn}\"}}}}")).EnumerateArray().Single();
        Assert.Equal("2", sum.GetProperty("SoKien").GetString());
        Assert.Equal("C1, C2", sum.GetProperty("ViTri").GetString());
        // get1 1 gives piece rows, and get2 may list several DNNs separated by commas: 2 + 1 = 3
        // rows.
        var pieces = D(await site.Call("Tool/TruyVanDNN.aspx/LoadTruyVanChiTiet", $"{{\"ajaxGet2\":{{\"get1\":\"1\",\"get2\":\"{dnn},{other}\"}}}}")).EnumerateArray().ToList();
        Assert.Equal(3, pieces.Count);
        Assert.Equal(new[] { "001", "002" }, pieces.Where(p => p.GetProperty("SoDNN").GetString() == dnn).Select(p => p.GetProperty("Kien").GetString()));
    }

    [Fact]
    public async Task HawbLeadsToItsDnn()
    {
        var site = await LoggedInAdmin();
        string dnn = NewCode(), hawb = NewCode();
        AddPiece(dnn, "001", hawb);
        AddPiece(dnn, "002", hawb);
        // Two pieces share the HAWB, but the look-up returns one row per DNN.
        var found = D(await site.Call("TraCuuDNN.aspx/reDNNs", $"{{\"ajaxGet\":{{\"get\":\"{hawb}\"}}}}")).EnumerateArray().Single();
        Assert.Equal(dnn, found.GetProperty("SoDNN").GetString());
        Assert.Equal("S" + dnn, found.GetProperty("SoSHIPMENT").GetString());
    }

    [Fact]
    public async Task ForwarderOfAnImportHawbIsChanged()
    {
        var site = await LoggedInAdmin();
        string hawb = NewCode();
        AddImport(hawb);
        // get1 selects the HAWB and get2 is the new forwarder written to FWDS.
        Assert.Equal("ok", D(await site.Call("UpdateFWD.aspx/UpdateFWDByHawb", $"{{\"ajaxGet2\":{{\"get1\":\"{hawb}\",\"get2\":\"AGI\"}}}}")).GetString());
        Assert.Equal("AGI", Site.Sql("CARGO", $"SELECT FWDS FROM HangNhap WHERE HAWB = '{hawb}'").Single());
    }

    /// <summary>
    /// Creates an account with password pw in the given group, signs in and returns the session.
    /// INSERT IGNORE lets tests reuse a fixed groupId across runs without failing on the group row.
    /// </summary>
    static async Task<Site> User(string groupName, string groupId = null)
    {
        string name = NewCode();
        // Kept as text because it is spliced into the SQL unquoted.
        groupId ??= Random.Shared.Next(100000, 999999).ToString();
        Site.Sql("CARGO", $"INSERT IGNORE INTO TaiKhoan_Nhom (Id, MaNhom, TenNhom) VALUES ({groupId}, '{groupName}', '{groupName}')");
        Site.Sql("CARGO", $"INSERT INTO TaiKhoan (TaiKhoan, MatKhau, TenHienThi, NhomId) VALUES ('{name}', MD5('pw'), '{name}', {groupId})");
        var site = new Site();
        await site.LogIn(name, "pw");
        return site;
    }

    [Fact]
    public async Task ForwarderSeesItsImportsByStage()
    {
        string fwd = NewCode(), hawb = NewCode(), other = NewCode();
        // Both rows are in the warehouse (TrangThai 5 with NgayGioXeVe). Only the first has the
        // user's group code in FWDS and MaDonViNhan, so the In warehouse line should read 1
        // shipment and 6 pieces.
        Site.Sql("CARGO", $"INSERT INTO HangNhap (MAWB, HAWB, SoKienTB, GM, FWDS, MaDonViNhan, TrangThai, NgayGioXeVe) VALUES ('{NewMawb()}', '{hawb}', 6, 70, '{fwd}', '{fwd}', 5, NOW()), ('{NewMawb()}', '{other}', 2, 10, 'ZZ{fwd}', 'ZZ{fwd}', 5, NOW())");
        var site = await User(fwd);
        var page = await site.Get("HangDaVeKho.aspx");
        Assert.Contains($"<td>{hawb}</td>", page);
        Assert.DoesNotContain(other, page);
        Assert.Contains("<tr><td>In warehouse</td><td><span id=\"ctl00_MainContent_ASPxLabelx10\">1</span></td><td><span id=\"ctl00_MainContent_ASPxLabelx11\">6</span>", page);
    }

    [Fact]
    public async Task ImportChartShowsTheWeekByDay()
    {
        var site = await LoggedInAdmin();
        string hawb = NewCode();
        AddImport(hawb);
        var page = await site.Get("DoThiNhapHang.aspx");
        // The site's culture writes the dates (en-US M/d/yyyy, or MM/dd/yyyy without one).
        var today = new[] { "en-US", "" }.Select(c => DateTime.Today.ToString("d", System.Globalization.CultureInfo.GetCultureInfo(c))).ToArray();
        // Passes if either rendering of today's date appears.
        Assert.Contains(today, page.Contains);
        // For an old range, today's date must not appear. The search starts at ASPxButton1, so the
        // earlier parts of the page, including the date pickers, are skipped.
        var old = await site.Post(new() { [Field("ASPxDateEdit1")] = "01/01/2020", [Field("ASPxDateEdit2")] = "01/07/2020", [Field("ASPxButton1")] = "Xem" });
        Assert.DoesNotContain(today, old.Substring(old.IndexOf("ASPxButton1")).Contains);
    }

    [Fact]
    public async Task AsgBoardShowsImportsByStage()
    {
        var site = await LoggedInAdmin();
        string hawb = NewCode();
        Site.Sql("CARGO", $"INSERT INTO HangNhap (MAWB, HAWB, SoKienTB, GM, FWDS, TrangThai) VALUES ('{NewMawb()}', '{hawb}', 6, 70, 'AGI', 6)");
        var page = await site.Get("TrangThaiHangNhapASG.aspx");
        // TrangThai 6 must place the HAWB after the Đã thông quan heading and before Đang giao, so
        // the check depends on the order of the headings in the page.
        int at = page.IndexOf(hawb);
        Assert.True(at > page.IndexOf("Đã thông quan") && at < page.IndexOf("Đang giao"));
    }

    [Fact]
    public async Task DeclarationTimesAreEnteredListedChangedAndDeleted()
    {
        var site = await LoggedInAdmin();
        string dnn = NewCode();
        AddPiece(dnn, "001");
        var page = await site.Get("NhapGTK.aspx");
        // A DNN with pieces but no declaration time is offered on the entry page.
        Assert.Contains($"\">{dnn}</td>", page);
        string today = DateTime.Now.ToString("yyyy/MM/dd");
        // txt2 holds a tuple of DNN, date, time, count and full timestamp. Once the tuple is
        // saved, the DNN leaves the entry list.
        await site.Post(new() { [Field("txt2")] = $"('{dnn}', '{today}', '10:30', '1', '{today} 10:40:00')", [Field("btnLuu")] = "Lưu" });
        string tkid = Site.Sql("CARGO", $"SELECT TKID FROM WebNgayGioToKhai WHERE DNN = '{dnn}'").Single();
        Assert.DoesNotContain($"\">{dnn}</td>", await site.Get("NhapGTK.aspx"));

        await site.Get("NhapGTK.aspx?View=1");
        // Equal from and to dates are refused with an alert, so the log needs a range of at least
        // one day.
        Assert.Contains("alert('Lỗi: Ngày bắt đầu nhỏ hơn ngày kết thúc');", await site.Post(new() { [Field("txtTuNgay")] = DateTime.Now.ToString("dd/MM/yyyy"), [Field("txtDenNgay")] = DateTime.Now.ToString("dd/MM/yyyy"), [Field("btnXem")] = "Xem" }));
        var log = await site.Post(new() { [Field("txtTuNgay")] = DateTime.Now.AddDays(-1).ToString("dd/MM/yyyy"), [Field("txtDenNgay")] = DateTime.Now.ToString("dd/MM/yyyy"), [Field("btnXem")] = "Xem" });
        Assert.Contains($"<td tkid=\"{tkid}\" class=\"dnn dnn", log);
        // After a search of an empty range, a plain View=1 request still shows the entry.
        await site.Post(new() { [Field("txtTuNgay")] = DateTime.Now.AddDays(-10).ToString("dd/MM/yyyy"), [Field("txtDenNgay")] = DateTime.Now.AddDays(-9).ToString("dd/MM/yyyy"), [Field("btnXem")] = "Xem" });
        Assert.Contains($"<td tkid=\"{tkid}\" class=\"dnn dnn", await site.Get("NhapGTK.aspx?View=1"));

        // txtCDID selects the row by TKID; the update changes GioTK to 11:15.
        await site.Post(new() { [Field("txtCDID")] = tkid, [Field("txtNgayTK")] = DateTime.Now.ToString("dd/MM/yyyy"), [Field("txtGioTK")] = "11:15", [Field("btnCapNhat")] = "Cập nhật" });
        Assert.Equal("11:15", Site.Sql("CARGO", $"SELECT GioTK FROM WebNgayGioToKhai WHERE TKID = {tkid}").Single());
        await site.Get("NhapGTK.aspx?View=1");
        // Deleting needs only the TKID.
        await site.Post(new() { [Field("txtCDID")] = tkid, [Field("btnDel")] = "Xóa" });
        Assert.Empty(Site.Sql("CARGO", $"SELECT TKID FROM WebNgayGioToKhai WHERE TKID = {tkid}"));
    }

    [Fact]
    public async Task DnnListShowsTheForwardersPiecesWithTotals()
    {
        string dnn = NewCode();
        AddPiece(dnn, "001", fwd: "SCK");
        AddPiece(dnn, "002", fwd: "SCK");
        // Fixed group ids 5 and 6, together with INSERT IGNORE in User, keep these two groups
        // stable across runs.
        var site = await User("SCK", "5");
        var page = await site.Get("DanhSachDNN.aspx");
        // Piece row: DNN, piece number, count, weight to two decimals, size and location.
        Assert.Contains($"<td>{dnn}</td><td>001</td><td>1</td><td>55.50</td><td>120x100x80</td><td>A1</td>", page);
        var report = await site.Get("DanhSachDNN.aspx?View=1");
        // Only the report viewer's part of the page is searched. The DNN must appear there for its
        // forwarder and not for a user of another group.
        Assert.Contains(dnn, report.Substring(report.IndexOf("ASPxDocumentViewer1")));
        var ei = await User("EI", "6");
        report = await ei.Get("DanhSachDNN.aspx?View=1");
        Assert.DoesNotContain(dnn, report.Substring(report.IndexOf("ASPxDocumentViewer1")));
    }

    [Fact]
    public async Task AgentSeesItsExportsAndOpensItsPlanForEditing()
    {
        string mawb = NewMawb(), other = NewMawb();
        Site.Sql("CARGO", $"INSERT INTO HangXuat (mawb, pcs, gw, fwd, TrangThai) VALUES ('{mawb}', 7, 90, 'PT', 0), ('{other}', 3, 30, 'ZZPT', 0)");
        Site.Sql("CARGO", $"INSERT INTO WebKHVC (MAWB, HAWB, DNN, DEST, FLTNO, FLTDATE, FLTTIME, ESTPLT, FWD) VALUES ('{mawb}', 'H{mawb}', 'D{mawb}', 'SIN', 'SQ185', '25/12/2026', '10:30', '3', 'PT')");
        // Signing in as this group lands on QuanLyKHVC.aspx, which must list the export with fwd
        // PT and not the one with ZZPT.
        var site = await User("PT");
        Assert.Equal("/QuanLyKHVC.aspx", site.Location);
        Assert.Contains($"<td>{mawb}</td>", site.Page);
        Assert.DoesNotContain($"<td>{other}</td>", site.Page);
        var rows = Site.Sql("CARGO", "SELECT k.MAWB FROM WebKHVC k GROUP BY k.MAWB ORDER BY k.MAWB");
        // Same index rule as the admin grid, but here the grid sits directly in MainContent.
        var edit = await site.Post(new() { ["__EVENTTARGET"] = "ctl00$MainContent$ASPxGridView1", ["__EVENTARGUMENT"] = "BTN|BtnEdit|" + rows.IndexOf(mawb) });
        Assert.Equal("/NhapDaiLy.aspx?MAWB=" + mawb, site.Location);
        Assert.Contains("value=\"SQ185\"", edit);
    }

    [Fact]
    public async Task CustomsReportsAreForAdministratorsAndCustomsOnly()
    {
        // A user in group 8 with an HQ-prefixed code stays on the report page. A user of a random
        // group is redirected.
        var customs = await User("HQ" + NewCode()[..4], "8");
        await customs.Get("ReportHaiQuan.aspx");
        Assert.Equal("/ReportHaiQuan.aspx", customs.Location);
        var agent = await User(NewCode());
        await agent.Get("ReportHaiQuan.aspx");
        // Compared in lower case, so a differently cased Default.aspx also passes.
        Assert.Equal("/default.aspx", agent.Location.ToLower());
    }

    [Fact]
    public async Task DnnChecksShowWrongCountsMissingAndSplitLocations()
    {
        var site = await LoggedInAdmin();
        string split = NewCode(), noPlace = NewCode(), shortDnn = NewCode();
        // Two pieces of one DNN at A1 and B2 make the split-location case.
        AddPiece(split, "001", vitri: "A1");
        AddPiece(split, "002", vitri: "B2");
        // A KhoHang row with an empty ViTri is the missing-location case and must not show as
        // split.
        Site.Sql("CARGO", $"INSERT INTO KhoHang (SoSHIPMENT, SoDNN, SoKien, TrongLuong, KichThuoc, ViTri, NgayNhap, GioNhap, FWD) VALUES ('S', '{noPlace}', 2, 30, '100x100x100', '', CURDATE(), '07:45', 'AGI')");
        AddPiece(shortDnn, "001");
        // The plan expects 5 pieces but CanDim holds 1, which the SaiSoKien tab shows as the
        // counted 1.
        Site.Sql("CARGO", $"INSERT INTO HangXuat_KeHoach (HAWB, DO_DNN, EST_PCS) VALUES ('H{shortDnn}', '{shortDnn}', 5)");
        var page = await site.Get("DNNCHECK.aspx");
        Assert.Contains("DNN Khác Vị Trí", page);
        Assert.Contains($"<td>{split}</td><td>A1, B2</td>", page);
        Assert.DoesNotContain(noPlace, page);
        page = await site.Get("DNNCHECK.aspx?Tab=ChuaCoViTri");
        // Tab row: DNN, forwarder, empty location, count, today in dd/MM/yyyy and time of entry.
        Assert.Contains($"<td>{noPlace}</td><td>AGI</td><td></td><td>2</td><td>{DateTime.Today:dd/MM/yyyy}</td><td>07:45</td>", page);
        Assert.DoesNotContain(split, page);
        page = await site.Get("DNNCHECK.aspx?Tab=SaiSoKien");
        Assert.Contains($"<td>{shortDnn}</td><td>1</td>", page);
        Assert.DoesNotContain(split, page);
    }
}

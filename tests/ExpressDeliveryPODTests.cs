/*
 * Drives the site's express-delivery, trip, truck, POD and document pages end to end: each test
 * starts from LoggedInAdmin, posts JSON bodies to page methods through Site.Call and checks the
 * replies, while Site.Sql reads the cargo database to confirm changes and seeds rows that the
 * pages only read. HAWBs, plates, invoices and MAWBs get random suffixes from Id, so lookups by
 * them pick out the current run's rows. Within a test the order of calls matters, because later
 * calls address rows by an Id, trip code or POD number read back from earlier ones.
 */
using static IXROLIX.Tests.Site;
using System.Text.Json;

namespace IXROLIX.Tests;

public class ExpressDeliveryPODTests
{
    /// <summary>
    /// The GUID's "N" form is 32 hex digits without hyphens, so this gives 8 hex characters, e.g.
    /// "3f2a9c1b"; prefixed values such as "H3f2a9c1b" are therefore 9 characters long, which
    /// Import and the seeding in later tests rely on when they cut prefixes.
    /// </summary>
    static string Id() => Guid.NewGuid().ToString("N")[..8];

    /// <summary>
    /// An empty id makes InsertUpdateCPN add a plan, while a database Id makes it change that row.
    /// The extra text is pasted just before the closing brace, so it must begin with a comma, as
    /// OnTrip's does. With $$$ raw strings, only triple braces interpolate, and the JSON's single
    /// braces stay literal.
    /// </summary>
    static string Cpn(string id, string hawb, string extra = "") =>
        $$$"""{"Id":"{{{id}}}","HAWB":"{{{hawb}}}","PCS":"2","GW":"10","CBM":"0.1","SoTMS":"T1","SoInvoice":"I1","NCC":"N","NgayGioYeuCauTraHang":"2026-12-13 10:00","PIC":"p","KhoCPN":"k","CDNo":"cd","BU":"bu","KhoGiaoHang":"kg","FWD":"f","BKSXe":"29C","TenLaiXe":"A","SDT":"09","CCCD":"c","TaiTrong":"2T","SoSeal":"S","NgayGioThucTe":"","GhiChu":"g","NgayGioThongBao":"2026-12-13 09:00"{{{extra}}}}""";

    // The stage lists of reCPN that hold the HAWB.
    static async Task<string[]> Stages(Site site, string hawb)
    {
        // Each property of the reply names a stage and holds an array of rows; a row without a
        // HAWB property makes GetProperty throw rather than being skipped.
        var d = D(await site.Call("ChuyenPhatNhanh_V2.aspx/reCPN", """{"ajaxGet":{"get":""}}"""));
        return d.EnumerateObject().Where(p => p.Value.EnumerateArray().Any(r => r.GetProperty("HAWB").GetString() == hawb)).Select(p => p.Name).ToArray();
    }

    /// <summary>
    /// The space before the closing quotes keeps the JSON value's own closing quote apart from the
    /// raw string's delimiter; it is only whitespace inside the JSON.
    /// </summary>
    static string OnTrip(string trip) => $$$""","MaTheoDoi":"{{{trip}}}","DonViVanTai":"VT","SoNiemPhong":"NP","DonDieuPhoi":"DD","NgayGioGiaoHangXong":"" """;

    static async Task<(string id, string hawb, string trip)> PlanOnATrip(Site site)
    {
        // The trip code is the one the site offers next, not a random one, so two calls of this
        // method give two consecutive live trips.
        var (hawb, trip) = ("H" + Id(), D(await site.Call("ChuyenPhatNhanh_V2.aspx/showMatheoDoi", """{"ajaxGet":{"get":""}}""")).GetString());
        await site.Call("ChuyenPhatNhanh_V2.aspx/InsertUpdateCPN", $$$"""{"keHoachCPNs":[{{{Cpn("", hawb)}}}]}""");
        // The plan's database Id exists only after the insert, and the trip update must carry it
        // to change this row rather than add a new one.
        var id = Site.Sql("cargo", $"SELECT Id FROM HN_ChuyenPhatNhanh WHERE HAWB = '{hawb}'").Single();
        await site.Call("ChuyenPhatNhanh_V2.aspx/UpdateHAWBCPNChuyenXe", $$$"""{"keHoachCPNs":[{{{Cpn(id, hawb, OnTrip(trip))}}}]}""");
        return (id, hawb, trip);
    }

    [Fact]
    public async Task AnExpressPlanIsAddedChangedPutOnATripMadeReadyAndApproved()
    {
        var site = await LoggedInAdmin();
        // The offered code must begin with "CPN" and the test machine's local date as yyMMdd.
        Assert.StartsWith("CPN" + DateTime.Now.ToString("yyMMdd"), D(await site.Call("ChuyenPhatNhanh_V2.aspx/showMatheoDoi", """{"ajaxGet":{"get":""}}""")).GetString());
        var hawb = "H" + Id();
        await site.Call("ChuyenPhatNhanh_V2.aspx/InsertUpdateCPN", $$$"""{"keHoachCPNs":[{{{Cpn("", hawb)}}}]}""");
        var id = Site.Sql("cargo", $"SELECT Id FROM HN_ChuyenPhatNhanh WHERE HAWB = '{hawb}'").Single();
        Assert.Equal(new[] { "chuyenPhatNhanhKeHoach" }, await Stages(site, hawb));
        Assert.Contains($"\"HAWB\":\"{hawb}\"", await site.Call("ChuyenPhatNhanh_V2.aspx/reHAWB", "{}"));

        // Replace only works while Cpn still contains exactly "PCS":"2"; if that literal changes,
        // the edit is silently lost and the PCS assertion fails.
        await site.Call("ChuyenPhatNhanh_V2.aspx/InsertUpdateCPN", $$$"""{"keHoachCPNs":[{{{Cpn(id, hawb).Replace("\"PCS\":\"2\"", "\"PCS\":\"5\"")}}}]}""");
        Assert.Equal("5", D(await site.Call("ChuyenPhatNhanh_V2.aspx/reCPNById", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}""")).GetProperty("PCS").GetString());
        // The changed GW is 12 while PCS goes back to 2 in this body; only GW is checked
        // afterwards.
        await site.Call("ChuyenPhatNhanh_V2.aspx/UpdateHAWBCPN", $$$"""{"keHoachCPNs":[{{{Cpn(id, hawb).Replace("\"GW\":\"10\"", "\"GW\":\"12\"")}}}]}""");
        Assert.Equal("12", D(await site.Call("ChuyenPhatNhanh_V2.aspx/reCPNById", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}""")).GetProperty("GW").GetString());

        var trip = "CPN" + Id();
        // Each step moves the plan into exactly one stage list: planned, then on a trip, then
        // cargo ready, then complete once the trip is approved.
        await site.Call("ChuyenPhatNhanh_V2.aspx/UpdateHAWBCPNChuyenXe", $$$"""{"keHoachCPNs":[{{{Cpn(id, hawb, OnTrip(trip))}}}]}""");
        Assert.Equal(new[] { "chuyenPhatNhanhChuyenXe" }, await Stages(site, hawb));
        await site.Call("ChuyenPhatNhanh_V2.aspx/UpdateCargoReady", $$$"""{"keHoachCPNs":[{"Id":"{{{id}}}","HAWB":"{{{hawb}}}","NgayGioGiaoHangXong":"2026-12-13 12:00"}]}""");
        Assert.Equal(new[] { "chuyenPhatNhanhCargoready" }, await Stages(site, hawb));
        // get1 names the trip, and the assertion below shows that get2 becomes NgayGioThucTe, get4
        // NguoiNhanHang and get3 NgayGioGiaoHangXong.
        await site.Call("QuanLyChuyenXeCPN.aspx/UpdateDuyetChuyenXe", $$$"""{"ajaxGet4":{"get1":"{{{trip}}}","get2":"2026-12-13 13:00","get3":"2026-12-13 14:00","get4":"Receiver"}}""");
        Assert.Equal(new[] { "chuyenPhatNhanhComplete" }, await Stages(site, hawb));
        // CONCAT joins the three stored values in the order get2, get4, get3, giving "2026-12-13
        // 13:00 Receiver 2026-12-13 14:00".
        Assert.Equal(new[] { "2026-12-13 13:00 Receiver 2026-12-13 14:00" }, Site.Sql("cargo",
            $"SELECT CONCAT(NgayGioThucTe, ' ', NguoiNhanHang, ' ', NgayGioGiaoHangXong) FROM HN_ChuyenPhatNhanh WHERE Id = {id}"));

        await site.Call("ChuyenPhatNhanh_V2.aspx/deleteCPN", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}""");
        Assert.Empty(Site.Sql("cargo", $"SELECT Id FROM HN_ChuyenPhatNhanh WHERE Id = {id}"));
    }

    [Fact]
    public async Task ATripIsListedItsRowsChangedAndUndone()
    {
        var site = await LoggedInAdmin();
        var (id, hawb, trip) = await PlanOnATrip(site);
        // The second plan's trip stays live through the test and serves as the lower bound for the
        // code offered after the first trip is deleted.
        var live = (await PlanOnATrip(site)).trip;
        var t = D(await site.Call("QuanLyChuyenXeCPN.aspx/reChuyenXe", """{"ajaxGet":{"get":""}}""")).EnumerateArray().Single(r => r.GetProperty("MaTheoDoi").GetString() == trip);
        Assert.Equal("29C DD Quản trị hệ thống", $"{t.GetProperty("BKSXe")} {t.GetProperty("DonDieuPhoi")} {t.GetProperty("FullName2")}");

        await site.Call("CPNView.aspx/UpdateCPNMaTheoDoi", $$$"""{"list":[{"Id":"{{{id}}}","HAWB":"{{{hawb}}}","PCS":"3","GW":"11","SoTMS":"T1","SoInvoice":"I1","NCC":"N","BU":"bu","GhiChu":"g2","Pallet":"1","Carton":"4","DiaChiGiaoHang":"HN","NguoiNhanHang":"B","SDTNguoiNhanHang":"08"}]}""");
        // The asserted row below shows that both updates are merged: PCS 3, GW 11, Pallet 1,
        // Carton 4 and receiver B come from the first call, and SoTMS T9, PIC q, GhiChu g3 and
        // address HP come from the second; GW, Pallet, Carton and receiver, which the second call
        // does not send, keep the first call's values.
        await site.Call("QuanLyChuyenXeCPN.aspx/UpdateChuyenXe", $$$"""{"DataInput":[{"Id":"{{{id}}}","HAWB":"{{{hawb}}}","PCS":"3","SoTMS":"T9","SoInvoice":"I1","PIC":"q","BU":"bu","GhiChu":"g3","DiaChiGiaoHang":"HP"}]}""");
        var row = Assert.Single(D(await site.Call("CPNView.aspx/reCPNMaTheoDoi", $$$"""{"ajaxGet":{"get":"{{{trip}}}"}}""")).EnumerateArray());
        Assert.Equal("3 11 1 4 T9 q g3 HP B", string.Join(" ", new[] { "PCS", "GW", "Pallet", "Carton", "SoTMS", "PIC", "GhiChu", "DiaChiGiaoHang", "NguoiNhanHang" }
            .Select(k => row.GetProperty(k).GetString())));

        // Deleting the trip sends its plan back to the planned stage and leaves the trip with no
        // rows.
        await site.Call("QuanLyChuyenXeCPN.aspx/DeleteMaTheoDoi", $$$"""{"ajaxGet":{"get":"{{{trip}}}"}}""");
        Assert.Equal(new[] { "chuyenPhatNhanhKeHoach" }, await Stages(site, hawb));
        Assert.Empty(D(await site.Call("CPNView.aspx/reCPNMaTheoDoi", $$$"""{"ajaxGet":{"get":"{{{trip}}}"}}""")).EnumerateArray());
        // The code offered next must sort ordinally after the still-live second trip's code, so
        // deleting a trip does not free a code for reuse.
        Assert.True(string.CompareOrdinal(D(await site.Call("ChuyenPhatNhanh_V2.aspx/showMatheoDoi", """{"ajaxGet":{"get":""}}""")).GetString(), live) > 0);
    }

    [Fact]
    public async Task PODTrucksAreAddedChangedFoundByPlateAndDeleted()
    {
        var site = await LoggedInAdmin();
        var plate = "P" + Id();
        // get4 carries the truck's ID, so an empty value adds a truck while an ID changes that
        // truck; get2 becomes LaiXe and get6 TaiTrong.
        await site.Call("PODView.aspx/insertTruckPOD", $$$"""{"ajaxGet6":{"get1":"{{{plate}}}","get2":"Driver","get3":"09","get4":"","get5":"ID1","get6":"5T"}}""");
        var id = D(await site.Call("PODView.aspx/reTruckPOD", """{"ajaxGet":{"get":""}}""")).EnumerateArray().Single(r => r.GetProperty("BienSoXe").GetString() == plate).GetProperty("ID").GetString();
        await site.Call("PODView.aspx/insertTruckPOD", $$$"""{"ajaxGet6":{"get1":"{{{plate}}}","get2":"Driver 2","get3":"09","get4":"{{{id}}}","get5":"ID1","get6":"8T"}}""");
        Assert.Equal("Driver 2", D(await site.Call("PODView.aspx/reTruckPODByID", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}""")).GetProperty("LaiXe").GetString());
        // LoadOrigin looks the truck up by plate, so it must see the 8T set by the second call,
        // not the first call's 5T.
        Assert.Equal("8T", D(await site.Call("PODView.aspx/LoadOrigin", $$$"""{"ajaxGet":{"get":"{{{plate}}}"}}""")).GetProperty("TaiTrong").GetString());
        await site.Call("PODView.aspx/deleteTruckPOD", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}""");
        Assert.Empty(Site.Sql("cargo", $"SELECT ID FROM Truck_POD WHERE ID = {id}"));
    }

    [Fact]
    public async Task DocumentsOfAMawbAreHandedFromVsipToATruckToNbaAndToTheAirline()
    {
        var site = await LoggedInAdmin();
        var (m1, m2, plate) = ("M" + Id(), "M" + Id(), "X" + Id());
        // Both MAWBs are handed to the same plate at the same time, so the plate and that time
        // pick out both of them in reMawbByBKS.
        await site.Call("QuanLyGiaoNhanDOC.aspx/IUGiaoDocVsip", $$$"""{"iUGiaoDOCs":[{"Mawb":"{{{m1}}}","ThoiGianNhanDocVsip":"2026-12-13 08:00"},{"Mawb":"{{{m2}}}","ThoiGianNhanDocVsip":"2026-12-13 08:05"}]}""");
        await site.Call("QuanLyGiaoNhanDOC.aspx/IUVSIPGiaoXe", $$$"""{"iUGiaoDOCs":[{"Mawb":"{{{m1}}}","BKSXeGiaoDOC":"{{{plate}}}","ThoiGianXeGiaoDOC":"2026-12-13 09:00","ThongTinTheoXe":"trip 1"},{"Mawb":"{{{m2}}}","BKSXeGiaoDOC":"{{{plate}}}","ThoiGianXeGiaoDOC":"2026-12-13 09:00","ThongTinTheoXe":"trip 1"}]}""");
        Assert.Contains($"\"BKSXeGiaoDOC\":\"{plate}\"", await site.Call("QuanLyGiaoNhanDOC.aspx/listBKSXe", """{"ajaxGet":{"get":""}}"""));
        var onTruck = D(await site.Call("QuanLyGiaoNhanDOC.aspx/reMawbByBKS", $$$"""{"ajaxGet2":{"get1":"{{{plate}}}","get2":"2026-12-13 09:00"}}"""));
        // Both sides are sorted before comparing, so the order in which the site lists the MAWBs
        // does not matter.
        Assert.Equal(new[] { m1, m2 }.Order(), onTruck.EnumerateArray().Select(r => r.GetProperty("Mawb").GetString()).Order().ToArray());

        // The NBA receipt takes the whole truckload, so the plate disappears from the list of
        // trucks still holding documents.
        await site.Call("QuanLyGiaoNhanDOC.aspx/UNBANhanDOC", $$$"""{"ajaxGet2":{"get1":"{{{plate}}}","get2":"2026-12-13 09:00"}}""");
        Assert.DoesNotContain($"\"BKSXeGiaoDOC\":\"{plate}\"", await site.Call("QuanLyGiaoNhanDOC.aspx/listBKSXe", """{"ajaxGet":{"get":""}}"""));
        await site.Call("QuanLyGiaoNhanDOC.aspx/IUGiaoDOCAirLine", $$$"""{"ajaxGet":{"get":"{{{m1}}}"}}""");
        var doc = D(await site.Call("QuanLyGiaoNhanDOC.aspx/reTraCuuDoc", $$$"""{"ajaxGet":{"get":"{{{m1}}}"}}"""));
        // Only m1 is handed to the airline, so its four hand-over flags, joined, must read "1111".
        Assert.Equal("1111", $"{doc.GetProperty("VsipNhanDOC")}{doc.GetProperty("XeGiaoDOC")}{doc.GetProperty("NBANhanDOC")}{doc.GetProperty("AirlineNhanDOC")}");
        var list = D(await site.Call("QuanLyGiaoNhanDOC.aspx/reGiaoDoc", """{"ajaxGet":{"get":""}}""")).EnumerateArray().ToList();
        // reGiaoDoc names its key "mawb" in lower case; GetProperty is case-sensitive, so "Mawb"
        // would throw here.
        Assert.Equal("", list.Single(r => r.GetProperty("mawb").GetString() == m2).GetProperty("AirlineNhanDOC").GetString());
        Assert.Equal("Quản trị hệ thống", list.Single(r => r.GetProperty("mawb").GetString() == m1).GetProperty("NBAGiaoAirlineDOC").GetString());
    }

    [Fact]
    public async Task FilesOfTheDocumentsAreListedAndDeletedOnlyUnderTheDocFolder()
    {
        var site = await LoggedInAdmin();
        var mawb = "M" + Id();
        // IXROLIX_FTP_DIR must be set; a null value makes Path.Combine throw.
        var dir = Path.Combine(Environment.GetEnvironmentVariable("IXROLIX_FTP_DIR"), "DOC", mawb);
        Directory.CreateDirectory(dir);
        // "hello" is written as UTF-8 without a BOM, so the listed filesize is 5.
        File.WriteAllText(Path.Combine(dir, "scan.txt"), "hello");
        var file = Assert.Single(D(await site.Call("QuanLyGiaoNhanDOC.aspx/reFileDinhKemDOC", $$$"""{"ajaxGet":{"get":"{{{mawb}}}"}}""")).EnumerateArray());
        Assert.Equal("scan.txt 5", $"{file.GetProperty("filename")} {file.GetProperty("filesize")}");
        // A folder of ".." is refused with the site's invalid-path message before any file is
        // touched.
        Assert.Equal("Đường dẫn không hợp lệ!", D(await site.Call("QuanLyGiaoNhanDOC.aspx/DeleteFile", $$$"""{"ajaxGet2":{"get1":"..","get2":"x.txt"}}""")).GetString());
        Assert.Equal("Đã xóa thành công!", D(await site.Call("QuanLyGiaoNhanDOC.aspx/DeleteFile", $$$"""{"ajaxGet2":{"get1":"{{{mawb}}}","get2":"scan.txt"}}""")).GetString());
        Assert.False(File.Exists(Path.Combine(dir, "scan.txt")));
    }
    // QuanLyPOD's import lines join the import block's HangNhap.

    static string PodLine(string id, string invoice, string pod, string address) =>
        $$$"""{"ID":"{{{id}}}","SoKien":"3","Invoice":"{{{invoice}}}","NgayGioGiao":"2026-12-14 09:00","DiaChiGiaoHang":"{{{address}}}","NguoiNhanHang":"B","SoDienThoaiNguoiNhan":"09","SoBU":"BU1","REMARK":"r","SoTMS":"TMS1","SoPOD":"{{{pod}}}","DonDieuPhoi":"DD1","BKS":"29C","LaiXe":"Driver","SoCMTND":"cm","SoDienThoaiLaiXe":"08","CBM":"1","GW":"12.5","NgayGioBKS":"2026-12-14 07:00","TaiTrong":"5T","PIC":"pic","SoSeal":"S1"}""";

    /// <summary>
    /// The invoice must have at least six characters for the MAWB prefix; "I" plus Id gives nine.
    /// The supplier NCC1 and the requested time 2026-12-14 09:00 are the values that
    /// rehangNhapPODTimKiem later filters on, and the returned HAWB is "HW" plus the invoice.
    /// </summary>
    static string Import(string invoice)
    {
        Site.Sql("cargo", $"""
            INSERT INTO HangNhap (MAWB, HAWB, GM, TenHang, Invoice, DVTraHang, NgayGioYeuCauTraHang, NgayGioBayTT, FWDS, NgayGioXuat, MaKho, ChuyenBayTT)
            VALUES ('111-{invoice[..6]}', 'HW{invoice}', 12.5, 'Laptop', '{invoice}', 'NCC1', '2026-12-14 09:00', '2026-12-12 22:00', 'FWD1', NOW(), 'K1', 'VN1')
            """);
        return "HW" + invoice;
    }

    [Fact]
    public async Task WarehousesOfThePODAreAddedChangedAndDeleted()
    {
        var site = await LoggedInAdmin();
        var address = "KCN " + Id();
        // An empty Id adds a warehouse, and the Id read back by its address changes that same
        // warehouse.
        await site.Call("QuanLyPOD.aspx/InsertUpdateThongTinKho", $$$"""{"item":{"Id":"","DiaChiGiaoHang":"{{{address}}}","NguoiNhan":"B","SDT":"09","SoBU":"BU1","ThoiGianNhanHang":"8-17h"}}""");
        var id = D(await site.Call("QuanLyPOD.aspx/reThongTinKho", """{"ajaxGet":{"get":""}}""")).EnumerateArray().Single(k => k.GetProperty("DiaChiGiaoHang").GetString() == address).GetProperty("Id").GetString();
        await site.Call("QuanLyPOD.aspx/InsertUpdateThongTinKho", $$$"""{"item":{"Id":"{{{id}}}","DiaChiGiaoHang":"{{{address}}}","NguoiNhan":"C","SDT":"09","SoBU":"BU2","ThoiGianNhanHang":"8-17h"}}""");
        Assert.Equal("BU2", D(await site.Call("QuanLyPOD.aspx/reThongTinKhoById", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}""")).GetProperty("SoBU").GetString());
        Assert.Equal("ok", D(await site.Call("QuanLyPOD.aspx/deleteThongTinKho", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}""")).GetString());
        Assert.Empty(Site.Sql("cargo", $"SELECT Id FROM ThongTinKho_POD WHERE Id = {id}"));
    }

    [Fact]
    public async Task ImportInvoicesArePutOnAPODChangedPrintedReportedAndTheirPODDeleted()
    {
        var site = await LoggedInAdmin();
        var (inv1, inv2) = ("I" + Id(), "I" + Id());
        var hawb = Import(inv1);
        Import(inv2);
        Assert.Contains($"\"Invoice\":\"{inv1}\"", await site.Call("QuanLyPOD.aspx/reInvoive", """{"ajaxGet":{"get":""}}"""));
        // The POD number is parsed as an integer below, so it must be numeric; e.g. "41" must be
        // followed by "42" once this POD is used.
        var pod = D(await site.Call("QuanLyPOD.aspx/showPODLonNhat", """{"ajaxGet":{"get":""}}""")).GetString();
        // Lines with an empty ID are added; both invoices go onto the same POD, and inv1 then
        // leaves the list of invoices still to deliver.
        await site.Call("QuanLyPOD.aspx/InsertUpdateGiaoHang", $$$"""{"DataInputInsert":[{{{PodLine("", inv1, pod, "A")}}},{{{PodLine("", inv2, pod, "A")}}}]}""");
        Assert.DoesNotContain($"\"Invoice\":\"{inv1}\"", await site.Call("QuanLyPOD.aspx/reInvoive", """{"ajaxGet":{"get":""}}"""));
        Assert.Equal((int.Parse(pod) + 1).ToString(), D(await site.Call("QuanLyPOD.aspx/showPODLonNhat", """{"ajaxGet":{"get":""}}""")).GetString());
        Assert.Contains($"\"SoPOD\":\"{pod}\"", await site.Call("QuanLyPOD.aspx/reList", """{"ajaxGet":{"get":"tatca"}}"""));

        var lines = D(await site.Call("QuanLyPOD.aspx/reListByPOD", $$$"""{"ajaxGet":{"get":"{{{pod}}}"}}""")).EnumerateArray().ToList();
        Assert.Equal(2, lines.Count);
        // Sending a line's ID changes that line instead of adding one, so the POD must still hold
        // two lines, the first now with address B.
        await site.Call("QuanLyPOD.aspx/InsertUpdateGiaoHang", $$$"""{"DataInputInsert":[{{{PodLine(lines[0].GetProperty("ID").GetString(), inv1, pod, "B")}}}]}""");
        var print = D(await site.Call("QuanLyPOD.aspx/reListByPODPrint", $$$"""{"ajaxGet":{"get":"{{{pod}}}"}}""")).EnumerateArray().First();
        Assert.Equal($"{hawb} B Driver", $"{print.GetProperty("HAWB")} {print.GetProperty("DiaChiGiaoHang")} {print.GetProperty("LaiXe")}");

        var file = "pod" + Id();
        Assert.Equal("ok", D(await site.Call("QuanLyPOD.aspx/RePODBaoCaoThang", $$$"""{"ajaxGet3":{"get1":"{{{file}}}","get2":"","get3":""}}""")).GetString());
        // FileInfo.Length throws if the report file was not written, so this checks both that the
        // file exists and that it is not empty.
        Assert.True(new FileInfo(Path.Combine(Environment.GetEnvironmentVariable("IXROLIX_FTP_DIR"), "ThanhToan", "BAOCAO", file + ".xlsx")).Length > 0);
        var day = DateTime.Now.ToString("yyyy-MM-dd");
        // The "d" suffix keeps the dated report's file apart from the monthly one written above.
        Assert.Equal("ok", D(await site.Call("QuanLyPOD.aspx/RePODBaoCao", $$$"""{"ajaxGet3":{"get1":"{{{file}}}d","get2":"{{{day}}}","get3":"{{{day}}}"}}""")).GetString());
        Assert.True(File.Exists(Path.Combine(Environment.GetEnvironmentVariable("IXROLIX_FTP_DIR"), "ThanhToan", "BAOCAO", file + "d.xlsx")));

        // Deleting the POD removes every delivery line that carries its number.
        await site.Call("QuanLyPOD.aspx/DeletePOD", $$$"""{"ajaxGet":{"get":"{{{pod}}}"}}""");
        Assert.Empty(Site.Sql("cargo", $"SELECT ID FROM HangNhap_GiaoHang WHERE SoPOD = '{pod}'"));
    }

    [Fact]
    public async Task AnInvoicesDeliveryLineIsAddedThenChangedAndExpressInvoicesAreListed()
    {
        var site = await LoggedInAdmin();
        var (inv, cpn) = ("I" + Id(), "C" + Id());
        // An express row whose SoInvoice is cpn must show up under the key "Invoice" in
        // reInvoiveHN.
        Site.Sql("cargo", $"INSERT INTO HN_ChuyenPhatNhanh (HAWB, SoInvoice) VALUES ('H{cpn}', '{cpn}')");
        Assert.Contains($"\"Invoice\":\"{cpn}\"", await site.Call("QuanLyPOD.aspx/reInvoiveHN", """{"ajaxGet":{"get":""}}"""));
        await site.Call("QuanLyPOD.aspx/InsertUpdateINVOICE", $$$"""{"DataInputInsert":[{"Invoice":"{{{inv}}}","DiaChiGiaoHang":"A","SoBU":"B1","REMARK":"","SoTMS":"T1"}]}""");
        // The second call, for the same invoice, must change the row the first call added, leaving
        // one row with address B, BU B2 and TMS T2.
        await site.Call("QuanLyPOD.aspx/InsertUpdateINVOICEHN", $$$"""{"DataInputInsert":[{"Invoice":"{{{inv}}}","DiaChiGiaoHang":"B","SoBU":"B2","REMARK":"","SoTMS":"T2"}]}""");
        Assert.Equal(new[] { "B B2 T2" }, Site.Sql("cargo", $"SELECT CONCAT(DiaChiGiaoHang, ' ', SoBU, ' ', SoTMS) FROM HangNhap_GiaoHang WHERE INVOICE = '{inv}'"));
    }
    [Fact]
    public async Task AHawbOfTheImportBoardIsPutOnAnExpressPlanWithItsPic()
    {
        var site = await LoggedInAdmin();
        var hawb = "HC" + Id();
        // hawb[..4] is "HC" plus two hex characters, giving a MAWB such as "222-HC3f"; TrangThai 0
        // and today's NgayGioNhanTB put the row on the import board.
        Site.Sql("cargo", $"INSERT INTO HangNhap (MAWB, HAWB, SoKienTB, GM, CM, TenHang, FWDS, TrangThai, NgayGioNhanTB) VALUES ('222-{hawb[..4]}', '{hawb}', 2, 5.5, 0.1, 'Docs', 'FWDX', 0, NOW())");
        var day = DateTime.Now.ToString("yyMMdd");   // a plan made earlier today with a higher code than the count of today's
        // The seeded plan's HAWB is prefixed with X so that it never matches the HAWB looked up
        // below.
        Site.Sql("cargo", $"INSERT INTO KeHoach_CPN (MaTheoDoi, MaTheoDoi_KHKH, HAWB) VALUES ('KH{day}800', 'KHKH{day}800', 'X{hawb}')");
        await site.Call("ChuyenPhatNhanhCPN.aspx/InsertKeHoach", $$$"""{"keHoachCPNs":[{"MAWB":"222-{{{hawb[..4]}}}","HAWB":"{{{hawb}}}","SoKienTB":"2","GM":"5.5","CM":"0.1","FWDS":"FWDX","TenHang":"Docs","Invoice":"I","Pic":"Ms P","DO":"D1","SoTMS":"T","CBM":"0.1"}]}""");
        var arrival = D(await site.Call("ChuyenPhatNhanhCPN.aspx/listAllImport", "{}")).GetProperty("ArrivalNotice").EnumerateArray();
        Assert.Equal("Ms P", arrival.Single(a => a.GetProperty("HawbArrivalNotice").GetString() == hawb).GetProperty("PIC").GetString());
        // The new plan must take the seeded code plus one, so if the code for today is KH{day}800,
        // the new one is KH{day}801 with KHKH{day}801.
        Assert.Equal($"KH{day}801 KHKH{day}801", Site.Sql("cargo", $"SELECT CONCAT(MaTheoDoi, ' ', MaTheoDoi_KHKH) FROM KeHoach_CPN WHERE HAWB = '{hawb}'").Single());
    }
    [Fact]
    public async Task ImportInvoicesToDeliverAreFoundByReceiverSupplierAddressDayAndHour()
    {
        var site = await LoggedInAdmin();
        var (inv, who) = ("I" + Id(), "Receiver " + Id());
        Import(inv);
        Site.Sql("cargo", $"INSERT INTO HangNhap_GiaoHang (INVOICE, SoKien, DiaChiGiaoHang, NguoiNhanHang, SoBU, REMARK) VALUES ('{inv}', 3, 'KCN A', '{who}', 'BU1', 'r')");
        // get1 is the hour, get2 the receiver, get3 the supplier, get4 part of the address ("KCN"
        // matches "KCN A") and get5 the day, all matching what Import and the seeded line set.
        var found = Assert.Single(D(await site.Call("PODView.aspx/rehangNhapPODTimKiem", $$$"""{"ajaxGet5":{"get1":"09:00","get2":"{{{who}}}","get3":"NCC1","get4":"KCN","get5":"2026-12-14"}}""")).EnumerateArray());
        Assert.Equal($"{inv} 3 r", $"{found.GetProperty("Invoice")} {found.GetProperty("SoKienGiao")} {found.GetProperty("REMARK")}");
        // With the hour 10:00 instead of the requested 09:00, the same receiver finds nothing.
        Assert.Empty(D(await site.Call("PODView.aspx/rehangNhapPODTimKiem", $$$"""{"ajaxGet5":{"get1":"10:00","get2":"{{{who}}}","get3":"","get4":"","get5":""}}""")).EnumerateArray());
    }

    [Fact]
    public async Task DeliveredInvoicesAreListedWithTheirDeliveredWeight()
    {
        var site = await LoggedInAdmin();
        var inv = "I" + Id();
        Import(inv);
        Site.Sql("cargo", $"INSERT INTO HangNhap_GiaoHang (INVOICE, SoKien, GW, REMARK, DaGiao) VALUES ('{inv}', 3, '11.5', 'ok', 1)");
        var row = D(await site.Call("PODView.aspx/rehangNhapPOD", """{"ajaxGet":{"get":""}}""")).EnumerateArray().Single(r => r.GetProperty("Invoice").GetString() == inv);
        // The reported weight 11.5 is the delivery line's GW, not the 12.5 GM stored by Import.
        Assert.Equal("11.5 ok", $"{row.GetProperty("TrongLuong1")} {row.GetProperty("REMARK")}");
    }
}

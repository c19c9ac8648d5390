/*
 * Exercises the warehouse pages end to end. Tests seed CARGO rows through Site.Sql, with names
 * made unique by U() and Mawb(), and call page methods with JSON bodies written as raw strings
 * with triple-brace interpolation. They check the answers through All, or read back the rows, and
 * the workbooks left on the file server through Sheet. Booking and import tests first GET a page
 * with ?MAWB=, open a second administrator on another MAWB, and then call methods that name no
 * MAWB, which shows which MAWB each session holds. Two tests start TCP listeners on port 9100 as
 * printers and inspect the bytes sent.
 */
using static IXROLIX.Tests.Site;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;

namespace IXROLIX.Tests;

/// <summary>Warehouse: receipts and stock, FM and VSIP warehouses, booking imports, locations, labels, Apple plans and issues, return plans, weighing slips.</summary>
public class WarehouseTests
{
    /// <summary>
    /// Eight hex characters of a new Guid, appended to names so searches find only this test's
    /// rows.
    /// </summary>
    static string U() => Guid.NewGuid().ToString("N")[..8];
    /// <summary>
    /// Eleven digits: 618 followed by a random number from 10000000 to 99999998. The DHL test
    /// relies on the 618 prefix matching its Airlines row and on splitting the number after three
    /// digits.
    /// </summary>
    static string Mawb() => "618" + Random.Shared.Next(10000000, 99999999);
    /// <summary>
    /// Returns the string value of one field from every element of a JSON array, in order.
    /// GetProperty throws if an element lacks the field, and GetString throws if the value is
    /// neither a string nor null.
    /// </summary>
    static string[] All(JsonElement list, string field) => list.EnumerateArray().Select(e => e.GetProperty(field).GetString()).ToArray();

    /// <summary>
    /// The same file-server root as the timekeeping tests: IXROLIX_FTP_DIR, or run/ftp.
    /// </summary>
    static readonly string FtpDir = Environment.GetEnvironmentVariable("IXROLIX_FTP_DIR") ?? "run/ftp";

    /// <summary>The text cells of a sheet of a workbook on the file server, row by row under the heading row.</summary>
    static string[] Sheet(string path, int sheet)
    {
        // path is taken relative to FtpDir.
        using var zip = System.IO.Compression.ZipFile.OpenRead(Path.Combine(FtpDir, path));
        // Entries are parsed as XML. GetEntry gives null for a missing entry, so a workbook
        // without sharedStrings.xml throws here.
        System.Xml.Linq.XDocument Read(string name) { using var r = zip.GetEntry(name).Open(); return System.Xml.Linq.XDocument.Load(r); }
        // Shared strings by position; XElement.Value joins all the text in an <si>, so formatted
        // runs come back whole.
        var strings = Read("xl/sharedStrings.xml").Descendants().Where(e => e.Name.LocalName == "si").Select(e => e.Value).ToList();
        // Every cell of every row other than r="1", flattened across rows in document order. A
        // shared-string cell is replaced by its text; any other cell gives its element text, which
        // is empty for a cell with no value.
        return Read($"xl/worksheets/sheet{sheet}.xml").Descendants().Where(e => e.Name.LocalName == "c" && (string)e.Parent.Attribute("r") != "1")
            .Select(c => (string)c.Attribute("t") == "s" ? strings[int.Parse(c.Value)] : c.Value).ToArray();
    }

    [Fact]
    public async Task BookingsAreImportedListedChangedAndHidden()
    {
        var site = await LoggedInAdmin();
        var mawb = Mawb();
        // The GET with ?MAWB= sets the MAWB that later calls with an empty get work on.
        await site.Get("InputExcelBook.aspx?MAWB=" + mawb);
        await (await LoggedInAdmin()).Get("InputExcelBook.aspx?MAWB=" + Mawb());   // another user opens another MAWB
        // Two HAWBs on the MAWB, the second without flight, forwarder or intemdhl; the method
        // answers ok.
        Assert.Equal("ok", D(await site.Call("InputExcelBook.aspx/inputBookings",
            $$$"""{"dataInputBooks":{"items":[{"mawb":"{{{mawb}}}","hawb":"H1","fltNo":"VN1","estPcs":"3","fwd":"DHL","intemdhl":"1"},{"mawb":"{{{mawb}}}","hawb":"H2","estPcs":"2"}]}}""")).GetString());
        // Changes H2's estPcs from 2 to 5 and adds a remark; the row is matched by MAWB and HAWB.
        await site.Call("InputExcelBook.aspx/updateBookings", $$$"""{"dataInputBooks":{"items":[{"mawb":"{{{mawb}}}","hawb":"H2","estPcs":"5","remark":"sửa"}]}}""");

        // Only this session's MAWB comes back, in HAWB order, even though the second session
        // opened another MAWB.
        var rows = D(await site.Call("InputExcelBook.aspx/reInputBookingsByID", """{"ajaxGet":{"get":""}}"""));
        Assert.Equal(new[] { "H1", "H2" }, All(rows, "hawb"));
        Assert.Equal(new[] { "3", "5" }, All(rows, "estPcs"));
        Assert.Equal("sửa", rows[1].GetProperty("remark").GetString());
        // intemdhl sent as 1 reads back as True.
        Assert.Equal("True", rows[0].GetProperty("intemdhl").GetString());

        // Deleting by MAWB only hides the rows: both stay with HienThi 0.
        await site.Call("InputExcelBook.aspx/deleteBookings", $$$"""{"ajaxGet":{"get":"{{{mawb}}}"}}""");
        Assert.Empty(D(await site.Call("InputExcelBook.aspx/reInputBookingsByID", """{"ajaxGet":{"get":""}}""")).EnumerateArray());
        Assert.Equal("2", Site.Sql("CARGO", $"SELECT COUNT(*) FROM QuanLyHangXuat_Booking WHERE MAWB = '{mawb}' AND HienThi = 0").Single());
        // deleteMaTheoDoi then removes the session's rows from the table entirely.
        await site.Call("InputExcelBook.aspx/deleteMaTheoDoi", """{"ajaxGet":{"get":""}}""");
        Assert.Equal("0", Site.Sql("CARGO", $"SELECT COUNT(*) FROM QuanLyHangXuat_Booking WHERE MAWB = '{mawb}'").Single());
    }

    [Fact]
    public async Task VsipBookingsReplaceTheirHawbAndFindDuplicates()
    {
        var site = await LoggedInAdmin();
        var mawb = Mawb();
        var hawb = "V" + U();
        await site.Get("InputExcelBookVsip.aspx?MAWB=" + mawb);
        await (await LoggedInAdmin()).Get("InputExcelBookVsip.aspx?MAWB=" + Mawb());   // another user opens another MAWB
        // The same HAWB is imported twice; the second import replaces the first instead of adding
        // a row.
        await site.Call("InputExcelBookVsip.aspx/inputBookings", $$$"""{"dataInputBooks":{"items":[{"mawb":"{{{mawb}}}","hawb":"{{{hawb}}}","estpcs":"3","nhamay":"NM1","intemdhl":"1"}]}}""");
        await site.Call("InputExcelBookVsip.aspx/inputBookings", $$$"""{"dataInputBooks":{"items":[{"mawb":"{{{mawb}}}","hawb":"{{{hawb}}}","estpcs":"4","nhamay":"NM2","intemdhl":"0"}]}}""");

        var rows = D(await site.Call("InputExcelBookVsip.aspx/reInputBookingsByID", """{"ajaxGet":{"get":""}}"""));
        // One row remains, holding the second import's 4 pieces, NM2 and intemdhl 0.
        Assert.Single(rows.EnumerateArray());
        Assert.Equal("4", rows[0].GetProperty("estpcs").GetString());
        Assert.Equal("NM2", rows[0].GetProperty("nhamay").GetString());
        Assert.Equal("0", rows[0].GetProperty("intemdhl").GetString());
        // checkTrungHawb echoes a HAWB that is already booked, and returns empty text for one that
        // is not.
        Assert.Equal(hawb, D(await site.Call("InputExcelBookVsip.aspx/checkTrungHawb", $$$"""{"ajaxGet":{"get":"{{{hawb}}}"}}""")).GetString());
        Assert.Equal("", D(await site.Call("InputExcelBookVsip.aspx/checkTrungHawb", $$$"""{"ajaxGet":{"get":"none{{{hawb}}}"}}""")).GetString());

        await site.Call("InputExcelBookVsip.aspx/deleteMaTheoDoi", """{"ajaxGet":{"get":""}}""");
        Assert.Empty(D(await site.Call("InputExcelBookVsip.aspx/reInputBookingsByID", """{"ajaxGet":{"get":""}}""")).EnumerateArray());
    }

    [Fact]
    public async Task ExcelImportsOfAMawbAreReadBackAndCleared()
    {
        var site = await LoggedInAdmin();
        var mawb = Mawb();
        await site.Get("InputExcel.aspx?MAWB=" + mawb);
        await (await LoggedInAdmin()).Get("InputExcel.aspx?MAWB=" + Mawb());   // another user opens another MAWB
        // inputDraberex answers Complete once it has stored the rows.
        Assert.Equal("Complete", D(await site.Call("InputExcel.aspx/inputDraberex",
            $$$"""{"dataInputDraberex":{"items":[{"model_no":"M1","cipl":"C1","pallet":"P1","mawb":"{{{mawb}}}","hawb":"H1","flight_no":"VN1"}]}}""")).GetString());
        // The answer is an array whose first element carries the items of the session's MAWB.
        var items = D(await site.Call("InputExcel.aspx/returnPantoswMawb", """{"ajaxGet":{"get":""}}"""))[0].GetProperty("items");
        Assert.Equal(new[] { "M1" }, All(items, "model_no"));
        Assert.Equal("VN1", items[0].GetProperty("flight_no").GetString());
        // updatePantoswMawb empties that list.
        await site.Call("InputExcel.aspx/updatePantoswMawb", """{"ajaxGet":{"get":""}}""");
        Assert.Empty(D(await site.Call("InputExcel.aspx/returnPantoswMawb", """{"ajaxGet":{"get":""}}"""))[0].GetProperty("items").EnumerateArray());

        // The same pattern on InputExcel2, with the Kwes fields.
        await site.Get("InputExcel2.aspx?MAWB=" + mawb);
        await (await LoggedInAdmin()).Get("InputExcel2.aspx?MAWB=" + Mawb());
        await site.Call("InputExcel2.aspx/inputKwes", $$$"""{"dataInputKwes":{"items":[{"shipper":"S1","cnee":"C1","pallet":"P1","ctn":"7","mawb":"{{{mawb}}}","hawb":"H1"}]}}""");
        items = D(await site.Call("InputExcel2.aspx/returnKweswMawb", """{"ajaxGet":{"get":""}}"""))[0].GetProperty("items");
        // Shipper, consignee and carton count read back as stored.
        Assert.Equal(("S1", "C1", "7"), (items[0].GetProperty("shipper").GetString(), items[0].GetProperty("cnee").GetString(), items[0].GetProperty("ctn").GetString()));
        await site.Call("InputExcel2.aspx/updateKweswMawb", """{"ajaxGet":{"get":""}}""");
        Assert.Empty(D(await site.Call("InputExcel2.aspx/returnKweswMawb", """{"ajaxGet":{"get":""}}"""))[0].GetProperty("items").EnumerateArray());
    }

    [Fact]
    public async Task ApplePlansAndIssuesByTruck()
    {
        var site = await LoggedInAdmin();
        // A unique HAWB and plate, and an issue time made unique by its random suffix. The time
        // only serves as a key string matched in later calls.
        string hawb = "AH" + U(), truck = "29C-" + U(), time = "2026-12-13 " + U();
        // An empty Id inserts a plan; the Id then found by HAWB turns the second call into an
        // update.
        await site.Call("QuanLyAPPLEKeHoach.aspx/insertKeHoachApple", $$$"""{"aPPLEKeHoach":[{"Id":"","HAWB":"{{{hawb}}}","CONSIGNEE_NAME":"Apple VN","DN":"DN1","CTN":"10"}]}""");
        var plan = D(await site.Call("QuanLyAPPLEKeHoach.aspx/aPPLEKeHoachesbyhawb", $$$"""{"ajaxGet":{"get":"{{{hawb}}}"}}"""));
        var id = plan.EnumerateArray().Single().GetProperty("Id").GetString();
        // The update sets consignee Apple VN 2, 12 cartons and GW 120.
        await site.Call("QuanLyAPPLEKeHoach.aspx/insertKeHoachApple", $$$"""{"aPPLEKeHoach":[{"Id":"{{{id}}}","HAWB":"{{{hawb}}}","CONSIGNEE_NAME":"Apple VN 2","DN":"DN1","CTN":"12","GW":"120"}]}""");

        // Builds one issued carton on the truck at the shared time; only the pallet and SSCC vary.
        var piece = (string pallet, string sscc) => $$$"""{"BKSXuat":"{{{truck}}}","NgayGioXuat":"{{{time}}}","LaiXe":"An","PLT_ID":"{{{pallet}}}","KienSo":"1","DN":"DN1","SSCC":"{{{sscc}}}","HAWB":"{{{hawb}}}","SoDienThoai":"090","CMND":"C1"}""";
        // Three cartons: two on pallet P1 (S1, S2) and one on P2 (S3).
        Assert.Equal("ok", D(await site.Call("QuanLyAPPLEXuatKho.aspx/UpdateXuatApple",
            "{\"xuatKhoApples\":[" + piece("P1" + hawb, "S1") + "," + piece("P1" + hawb, "S2") + "," + piece("P2" + hawb, "S3") + "]}")).GetString());

        var all = D(await site.Call("QuanLyAPPLEKeHoach.aspx/aPPLEKeHoaches", """{"ajaxGet":{"get":""}}""")).EnumerateArray().Single(e => e.GetProperty("Id").GetString() == id);
        // The plan shows the update and its issued totals: 3 cartons and weight 30. That matches
        // GW 120 over 12 cartons, which is 10 per carton, times 3.
        Assert.Equal(("Apple VN 2", "12", "3", "30"), (all.GetProperty("CONSIGNEE_NAME").GetString(), all.GetProperty("CTN").GetString(), all.GetProperty("CTNTT").GetString(), all.GetProperty("GWTT").GetString()));
        var pallets = D(await site.Call("QuanLyAPPLEXuatKho.aspx/reXuatKhoGhepXe", $$$"""{"ajaxGet":{"get":"{{{truck}}}"}}"""));
        // Per pallet: 2 cartons on P1 and 1 on P2.
        Assert.Equal(new[] { "2", "1" }, All(pallets, "SoKien"));
        Assert.Equal(new[] { "S1", "S2" }, All(D(await site.Call("QuanLyAPPLEXuatKho.aspx/reXuatKhoSub", $$$"""{"ajaxGet":{"get":"P1{{{hawb}}}"}}""")), "SSCC"));
        // The print slip lists each pallet once.
        var slip = D(await site.Call("QuanLyAPPLEXuatKho.aspx/reXuatKhoPrint", $$$"""{"ajaxGet2":{"get1":"{{{truck}}}","get2":"{{{time}}}"}}"""));
        Assert.Equal(new[] { "P1" + hawb, "P2" + hawb }, All(slip, "PLT_ID"));

        // Keeps only this truck's rows from the full issue list.
        var Truck = async () => D(await site.Call("QuanLyAPPLEXuatKho.aspx/reXuatKho", """{"ajaxGet":{"get":""}}""")).EnumerateArray().Where(e => e.GetProperty("BKSXuat").GetString() == truck).ToList();
        Assert.Equal("0", (await Truck()).Single().GetProperty("TrangThaiCheck").GetString());
        // Approving the truck's issue at that time turns TrangThaiCheck from 0 to 1.
        await site.Call("QuanLyAPPLEXuatKho.aspx/UpdateDuyetXuatApple", $$$"""{"ajaxGet2":{"get1":"{{{truck}}}","get2":"{{{time}}}"}}""");
        Assert.Equal("1", (await Truck()).Single().GetProperty("TrangThaiCheck").GetString());
        // Deleting by truck and time removes every row of that issue.
        await site.Call("QuanLyAPPLEXuatKho.aspx/DeleteXuatApple", $$$"""{"ajaxGet2":{"get1":"{{{truck}}}","get2":"{{{time}}}"}}""");
        Assert.Empty(await Truck());

        await site.Call("QuanLyAPPLEKeHoach.aspx/deleteKeHoachApple", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}""");
        Assert.Empty(D(await site.Call("QuanLyAPPLEKeHoach.aspx/aPPLEKeHoachesbyhawb", $$$"""{"ajaxGet":{"get":"{{{hawb}}}"}}""")).EnumerateArray());
    }

    [Fact]
    public async Task FmAndVsipWarehousesListTheirGoodsByWarehouse()
    {
        var u = U();
        // Two FM goods, in warehouses 11 and 13.
        Site.Sql("CARGO", $"INSERT INTO FM_Storage (Kho, TenHang, ChiTiet, MaHang, SoKien, TrongLuong, ViTri) VALUES ('11', 'Ghế {u}', 'sắt', 'G{u}', 2, 4, 'B-{u}'), ('13', 'Tủ {u}', 'gỗ', 'T{u}', 1, 20, 'C-{u}')");
        // One VSIP2 location, in warehouse 12.
        Site.Sql("CARGO", $"INSERT INTO Warehouse_Vsip2 (Warehouse, Rack, SoTang, Vitri, SoKien) VALUES ('12', 'R{u}', '2', '12-{u}', 5)");
        var site = await LoggedInAdmin();

        // reRows groups the FM goods per warehouse and returns per-warehouse counts.
        var fm = D(await site.Call("QuanLyKhoFM.aspx/reRows", """{"ajaxGet":{"get":""}}"""));
        Assert.Contains("Ghế " + u, All(fm.GetProperty("reKho11s"), "TenHang"));
        Assert.Contains("Tủ " + u, All(fm.GetProperty("reKho13s"), "TenHang"));
        Assert.DoesNotContain("Tủ " + u, All(fm.GetProperty("reKho11s"), "TenHang"));
        // RowKho11 equals the length of the reKho11s list, as text.
        Assert.Equal(fm.GetProperty("reKho11s").GetArrayLength().ToString(), fm.GetProperty("ReRows").GetProperty("RowKho11").GetString());
        // A search in warehouse 13 for the suffix finds only the Tủ row's location.
        var found = D(await site.Call("QuanLyKhoFM.aspx/reTimKiem", $$$"""{"ajaxGet2":{"get1":"13","get2":"{{{u}}}"}}"""));
        Assert.Equal(new[] { "C-" + u }, All(found, "Vitri"));

        var vsip = D(await site.Call("KhoVsip2.aspx/reList", """{"ajaxGet":{"get":""}}"""));
        Assert.Contains("12-" + u, All(vsip.GetProperty("location12"), "Vitri"));
        Assert.Contains("12-" + u, All(vsip.GetProperty("locationTotal"), "Vitri"));
        // Warehouse 12's Rack text includes the new rack among others, so the test checks
        // containment.
        Assert.Contains("R" + u, vsip.GetProperty("warehouse").EnumerateArray().Single(w => w.GetProperty("warehouse").GetString() == "12").GetProperty("Rack").GetString());
    }

    [Fact]
    public async Task ReceiptsInStockAndIssuedWithTheirProductCodes()
    {
        var u = U();
        Site.Sql("CARGO", $"INSERT INTO QuanLyHangThuong_KhachHang (tenkh, makh) VALUES ('Công ty {u}', 'K{u}')");
        // Shipment A is still in stock (NgayXuat NULL); B was received on 2 December and issued on
        // 5 December.
        Site.Sql("CARGO", $"INSERT INTO KhoHang (SoSHIPMENT, SoDNN, SoKien, TrongLuong, ViTri, NgayNhap, FWD, NgayXuat) VALUES ('A{u}', 'D1', 3, 30, 'V1', '2026-12-01', 'F{u}', NULL), ('B{u}', 'D2', 2, 20, 'V2', '2026-12-02', 'F{u}', '2026-12-05')");
        var site = await LoggedInAdmin();
        await site.Get("QuanLyKhoNhap.aspx");
        Assert.Contains("K" + u, All(D(await site.Call("QuanLyKhoNhap.aspx/LoadCustomers", """{"ajaxGet":{"get":""}}""")), "makh"));

        // Two product codes on pallet A, with quantities 10 and 5.
        await site.Call("QuanLyKhoNhap.aspx/insertProductCode", $$$"""{"DataInput":[{"PaletID":"A{{{u}}}","ProductCode":"PC1","Quantity":"10","DateProduct":"2026-11-01","PO":"PO1"},{"PaletID":"A{{{u}}}","ProductCode":"PC2","Quantity":"5","DateProduct":"2026-11-02","PO":"PO2"}]}""");
        // Sets PO2's quantity to 7.
        await site.Call("QuanLyKhoNhap.aspx/updateQuatity", $$$"""{"DataInput":[{"PaletID":"A{{{u}}}","Quantity":"7","PO":"PO2"}]}""");

        // The TON view with forwarder F{u} lists only the unissued shipment.
        var stock = D(await site.Call("QuanLyKhoNhap.aspx/LoadData", $$$"""{"ajaxGet4":{"get1":"TON","get2":"","get3":"","get4":"F{{{u}}}"}}"""));
        Assert.Equal(new[] { "A" + u }, All(stock, "SoSHIPMENT"));
        // Quantity is summed as 10 + 7 = 17, the codes are joined as PC1,PC2, and Qty is 2, one
        // per product-code row.
        Assert.Equal((17, "PC1,PC2", "2"), (stock[0].GetProperty("Quantity").GetInt32(), stock[0].GetProperty("ProductCode").GetString(), stock[0].GetProperty("Qty").GetString()));
        // The XUAT view over December lists the shipment issued within that range.
        var issued = D(await site.Call("QuanLyKhoNhap.aspx/LoadData", $$$"""{"ajaxGet4":{"get1":"XUAT","get2":"2026-12-01","get3":"2026-12-31","get4":"F{{{u}}}"}}"""));
        Assert.Equal(new[] { "B" + u }, All(issued, "SoSHIPMENT"));
    }

    [Fact]
    public async Task GeneralCargoReportGivesLotsAndStockOfACustomer()
    {
        var u = U();
        Site.Sql("CARGO", $"INSERT INTO HangThuong_Code (codehang, customer, duan, diengiai) VALUES ('C{u}', 'S{u}', 'DA1', 'Sữa')");
        // Lot L1 came in on 20 November and is still in; L2 came in on 2 December and went out on
        // 5 December.
        Site.Sql("CARGO", $"INSERT INTO HangThuong_Lot (lotno, palletid, codehang, customer, makh, pcs, datein, dateout, hansudung) VALUES ('L1', 'P1', 'C{u}', 'S{u}', 'KH1', 10, '2026-11-20', NULL, '2027-01-01'), ('L2', 'P2', 'C{u}', 'S{u}', 'KH2', 5, '2026-12-02', '2026-12-05', '2027-02-01')");
        var site = await LoggedInAdmin();
        Assert.Contains("ReportQuanLyKhoThuong", await site.Get("ReportQuanLyKhoThuong.aspx"));

        // Lots of the customer moving in December: only L2.
        var lots = D(await site.Call("ReportQuanLyKhoThuong.aspx/LoadData", $$$"""{"ajaxGet4":{"get1":"","get2":"2026-12-01","get3":"2026-12-31","get4":"S{{{u}}}"}}"""));
        Assert.Equal(new[] { "L2" }, All(lots, "lotno"));
        Assert.Equal("DA1", lots[0].GetProperty("duan").GetString());
        // A user of that customer's group, not on the page's list, gets no lots by calling the page method directly.
        var outsider = await User("S" + u);
        Assert.Empty(D(await outsider.Call("ReportQuanLyKhoThuong.aspx/LoadData", $$$"""{"ajaxGet4":{"get1":"","get2":"2026-12-01","get3":"2026-12-31","get4":""}}""")).EnumerateArray());

        // The TONKHO view for December gives the opening stock, goods received, goods issued and
        // the closing stock.
        var stock = D(await site.Call("ReportQuanLyKhoThuong.aspx/LoadDataStorageProjectEXP", $$$"""{"ajaxGet4":{"get1":"TONKHO","get2":"2026-12-01","get3":"2026-12-31","get4":"S{{{u}}}"}}"""))[0];
        var row = stock.GetProperty("htk")[0];
        // 10 from L1 at the start, 5 in and 5 out from L2, closing at 10 + 5 − 5 = 10.
        Assert.Equal(("10", "5", "5", "10"), (row.GetProperty("ton").GetString(), row.GetProperty("nhap").GetString(), row.GetProperty("xuat").GetString(), row.GetProperty("ton_cuoi").GetString()));
        // Only lots still in stock list their expiry date, so only L1's 2027-01-01 appears.
        Assert.Equal(new[] { "2027-01-01" }, All(stock.GetProperty("hsd"), "hsd"));
        // The customer's makh values, one per lot, in order.
        Assert.Equal(new[] { "KH1", "KH2" }, All(D(await site.Call("ReportQuanLyKhoThuong.aspx/LoadKhachHangCustomers", $$$"""{"ajaxGet":{"get":"S{{{u}}}"}}""")), "Customer"));
    }

    [Fact]
    public async Task LocationPageCountsAndListsSharedLocations()
    {
        var u = U();
        // Two shipments share location L-{u}; the third has an empty location.
        Site.Sql("CARGO", $"INSERT INTO KhoHang (SoSHIPMENT, SoDNN, SoKien, ViTri, NgayNhap) VALUES ('X{u}', 'D{u}', 1, 'L-{u}', CURDATE()), ('Y{u}', 'E{u}', 1, 'L-{u}', CURDATE()), ('Z{u}', 'F{u}', 1, '', CURDATE())");
        var site = await LoggedInAdmin();
        var page = await site.Get("ViTri.aspx?View=1");
        // The View=1 listing shows the shared location once per shipment, in insertion order.
        Assert.Contains($"<tr><td>L-{u}</td><td>X{u}</td><td>D{u}</td></tr><tr><td>L-{u}</td><td>Y{u}</td><td>E{u}</td></tr>", page);
        page = await site.Get("ViTri.aspx");
        Assert.Contains("<table id=\"khoA\"", page);
        // Accented letters arrive HTML-encoded; the check needs only a digit after the label.
        Assert.Matches("Số kiện chưa c&#243; vị tr&#237; mới: [0-9]", page);
    }

    [Fact]
    public async Task ReturnPlansOfADayAndTheirForwarders()
    {
        var u = U();
        // The request day is stored as the text d{u}, so a lookup by that day matches only this
        // plan.
        Site.Sql("CARGO", $"INSERT INTO KeHoachTraHang (MAWB, HAWB, FWDS, NgayYeuCauTraHang, GioYeuCauTraHang) VALUES ('M{u}', 'H{u}', 'F{u}', 'd{u}', '10:00')");
        var site = await LoggedInAdmin();
        await site.Get("KeHoachTraHang.aspx");
        // The page is served at its own path.
        Assert.Equal("KeHoachTraHang.aspx", site.Location.TrimStart('/'));
        var plans = D(await site.Call("KeHoachTraHang.aspx/LoadKeHoachLayHang", $$$"""{"ajaxGet":{"get":"d{{{u}}}"}}"""));
        Assert.Equal(new[] { "H" + u }, All(plans, "HAWB"));
        // A user outside groups 1 and 26, calling the page method directly, gets no plans.
        var outsider = await User();
        Assert.Empty(D(await outsider.Call("KeHoachTraHang.aspx/LoadKeHoachLayHang", $$$"""{"ajaxGet":{"get":"d{{{u}}}"}}""")).EnumerateArray());
        // The forwarder list includes this plan's forwarder.
        Assert.Contains("F" + u, All(D(await site.Call("KeHoachTraHang.aspx/LoadDanhSachFWD", """{"ajaxGet":{"get":""}}""")), "fwd"));
    }

    [Fact]
    public async Task CustomerLabelsAreAddedChangedAndDeleted()
    {
        var site = await LoggedInAdmin();
        var mawb = Mawb();
        // Builds a label row on the shared MAWB; an empty Id inserts it and an existing Id updates
        // it.
        var item = (string id, string hawb, string sscc) => $$$"""{"Id":"{{{id}}}","BarcodeMawb":"B","MawbNumber":"{{{mawb}}}","DesMawb":"FRA","MawbQt":"3","SSCC":"{{{sscc}}}","HawbNumber":"{{{hawb}}}","DesHawb":"FRA","HawbCount":"1","HawbQt":"2"}""";
        // IUIntem inserts HW1 and HW2 and answers ok.
        Assert.Equal("ok", D(await site.Call("QuanLyInTem.aspx/IUIntem", "{\"keHoachIntems\":[" + item("", "HW1", "S1") + "," + item("", "HW2", "S2") + "]}")).GetString());
        Assert.Contains(mawb, All(D(await site.Call("QuanLyInTem.aspx/reKuNaGels", """{"ajaxGet":{"get":""}}""")), "MawbNumber"));
        var labels = D(await site.Call("QuanLyInTem.aspx/reKuenagelByMawb", $$$"""{"ajaxGet":{"get":"{{{mawb}}}"}}"""));
        Assert.Equal(new[] { "HW1", "HW2" }, All(labels, "HawbNumber"));

        // One call both updates HW1 to SSCC S9 through its Id and adds HW3.
        await site.Call("QuanLyInTem.aspx/IUIntem", "{\"keHoachIntems\":[" + item(labels[0].GetProperty("Id").GetString(), "HW1", "S9") + "," + item("", "HW3", "S3") + "]}");
        // HW1 has a single row, the updated one.
        Assert.Equal(new[] { "S9" }, All(D(await site.Call("QuanLyInTem.aspx/reKuNaGelsByMawbHawb", $$$"""{"ajaxGet2":{"get1":"{{{mawb}}}","get2":"HW1"}}""")), "SSCC"));
        // Deleting by MAWB and HAWB leaves HW2 and HW3.
        await site.Call("QuanLyInTem.aspx/DeleteInTem", $$$"""{"ajaxGet2":{"get1":"{{{mawb}}}","get2":"HW1"}}""");
        Assert.Equal(new[] { "HW2", "HW3" }, All(D(await site.Call("QuanLyInTem.aspx/reKuenagelByMawb", $$$"""{"ajaxGet":{"get":"{{{mawb}}}"}}""")), "HawbNumber"));
    }

    [Fact]
    public async Task PdfTextIsReadFromTheChosenFile()
    {
        var site = await LoggedInAdmin();
        // A two-page label PDF, copied next to the test assembly under data.
        var pdf = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "data", "NhanHang.pdf"));
        // Each post follows a GET of the page, and the file goes in the pdfFile field.
        await site.Get("QuanLyInTem.aspx");
        Assert.Matches("<pre id=\"pdfText\">CARGO LABEL\\s+Origin\\s+SGN[^<]*618-90817263[^<]*CARGO LABEL", await site.Post(new(), "pdfFile", pdf));   // both pages' text
        await site.Get("QuanLyInTem.aspx");
        // An empty file gives an error message in the same element.
        Assert.Contains("<pre id=\"pdfText\">Error: No file uploaded.</pre>", await site.Post(new(), "pdfFile", new byte[0]));

        await site.Get("inlabel.aspx");
        // inlabel.aspx answers ok for the same file.
        Assert.Contains("<pre id=\"pdfText\">ok</pre>", await site.Post(new(), "pdfFile", pdf));
        // Its ProcessPdf page method, called with no file, reports an invalid PDF.
        Assert.Contains("Invalid PDF file", await site.Call("inlabel.aspx/ProcessPdf", "{}"));
    }

    [Fact]
    public async Task WeighingSlipsOfTodayAndTheDetailOfTheOneChosen()
    {
        var u = U();
        // Slip PC{u} is dated today; slip PO{u} is dated 2020 and must stay off today's list.
        Site.Sql("CARGO", $"INSERT INTO PhieuCan (SoMaWB, NgayLamSLI, SoKien, TrongLuong) VALUES ('PC{u}', CURDATE(), 3, 30), ('PO{u}', '2020-01-01', 1, 1)");
        // Two detail rows for the PC slip, told apart by their KichThuoc text.
        Site.Sql("CARGO", $"INSERT INTO CTPhieuCan (SoMaWB, STT, SoKien, TrongLuong, KichThuoc) VALUES ('PC{u}', 1, 2, 20, 'k1{u}'), ('PC{u}', 2, 1, 10, 'k2{u}')");
        var site = await LoggedInAdmin();
        var page = await site.Get("QuanLyPhieuCan.aspx");
        Assert.Contains("PC" + u, page);
        Assert.DoesNotContain("PO" + u, page);
        // Keeps only the part of the page before the detail grid, so the cells found belong to the
        // slip list.
        var grid = page[..page.IndexOf("ASPxGridViewCTPC")];
        // Takes the first cell of each row, so this slip's index in the list is its row position
        // in the grid.
        var rows = System.Text.RegularExpressions.Regex.Matches(grid, @"<tr>\s*<td>([^<]*)</td>").Select(m => m.Groups[1].Value).ToList();
        // Posts the detail grid's callback with argument CB| and that row index, which brings up
        // the chosen slip's details.
        page = await site.Post(new() { ["__EVENTTARGET"] = "ctl00$MainContent$ASPxGridViewCTPC", ["__EVENTARGUMENT"] = "CB|" + rows.IndexOf("PC" + u) });
        Assert.Contains("k1" + u, page);
        Assert.Contains("k2" + u, page);
    }

    [Fact]
    public async Task DhlLabelIsPrintedWithTheNewLocation()
    {
        var mawb = Mawb();
        var hawb = "D" + U();
        // INSERT IGNORE leaves any existing 618 row as it is, so the airline name is read back
        // from the table below rather than assumed.
        Site.Sql("CARGO", "INSERT IGNORE INTO Airlines (Prefix, IATADesignator, AirlinesName) VALUES ('618', 'SQ', 'SINGAPORE AIRLINES')");
        var site = await LoggedInAdmin();
        await site.Get("InputExcelBook.aspx?MAWB=" + mawb);
        // The DHL booking has 3 pieces, destinations SIN and LHR, and intemdhl 1; a second HAWB
        // adds 2 pieces to the same MAWB.
        await site.Call("InputExcelBook.aspx/inputBookings", $$$"""{"dataInputBooks":{"items":[{"mawb":"{{{mawb}}}","hawb":"{{{hawb}}}","destMawb":"SIN","destHawb":"LHR","estPcs":"3","intemdhl":"1"},{"mawb":"{{{mawb}}}","hawb":"O{{{hawb}}}","estPcs":"2"}]}}""");

        // The printer: a listener on a loopback address of its own, port 9100.
        var ip = $"127.{Random.Shared.Next(1, 255)}.{Random.Shared.Next(1, 255)}.{Random.Shared.Next(2, 255)}";
        var printer = new TcpListener(IPAddress.Parse(ip), 9100);
        printer.Start();
        // Accepts one connection and reads until the sender closes it, then returns the bytes as
        // UTF-8 text.
        var received = Task.Run(async () =>
        {
            using var client = await printer.AcceptTcpClientAsync();
            using var ms = new MemoryStream();
            await client.GetStream().CopyToAsync(ms);
            return System.Text.Encoding.UTF8.GetString(ms.ToArray());
        });
        // get1 is the HAWB, get2 the new location, get3 the printer address and get4 the label
        // count 2; the method answers ok.
        Assert.Equal("ok", D(await site.Call("KeHoachDetails.aspx/ReLabelMAWBDHL", $$$"""{"ajaxGet5":{"get1":"{{{hawb}}}","get2":"A-09","get3":"{{{ip}}}","get4":"2","get5":""}}""")).GetString());
        var zpl = await received;
        printer.Stop();
        // Each ZPL label ends with ^XZ, so two ends mean two labels.
        Assert.Equal(2, zpl.Split("^XZ").Length - 1);
        Assert.Contains($"^FD{Site.Sql("CARGO", "SELECT AirlinesName FROM Airlines WHERE Prefix = '618'").Single()}^FS", zpl);
        // The MAWB is printed with a dash after its three-digit prefix.
        Assert.Contains($"^FD{mawb[..3]}-{mawb[3..]}^FS", zpl);
        // SIN is the MAWB destination; the MAWB piece count checked next is 3 + 2 = 5, from both
        // bookings.
        Assert.Contains("^FDSIN^FS", zpl);
        Assert.Contains("^FD5^FS", zpl); // pieces of the MAWB
        // The HAWB label carries that booking's 3 pieces, zero-padded to 0003.
        Assert.Contains($"^FDH{hawb}+Y0003+^FS", zpl);
        // Printing also stores the new location on the booking.
        Assert.Equal("A-09", Site.Sql("CARGO", $"SELECT ViTri FROM QuanLyHangXuat_Booking WHERE HAWB = '{hawb}'").Single());

        // With the listener stopped, a request for 1 label answers lỗi.
        Assert.Equal("lỗi", D(await site.Call("KeHoachDetails.aspx/ReLabelMAWBDHL", $$$"""{"ajaxGet5":{"get1":"{{{hawb}}}","get2":"A-09","get3":"{{{ip}}}","get4":"1","get5":""}}""")).GetString());
    }

    [Fact]
    public async Task WarehouseReportsAreWrittenToTheFileServer()
    {
        var u = U();
        // N was received on 2 January 2031 and is still in; X was received on the 1st and issued
        // on the 3rd.
        Site.Sql("CARGO", $"INSERT INTO KhoHang (SoSHIPMENT, SoDNN, SoKien, NgayNhap, FWD, NgayXuat) VALUES ('N{u}', 'D1', 3, '2031-01-02', 'F', NULL), ('X{u}', 'D2', 2, '2031-01-01', 'F', '2031-01-03')");
        var site = await LoggedInAdmin();
        // Runs the report for 1 to 2 January; get4 names the file, which is written as kho{u}.xlsx
        // under ThanhToan/BAOCAO.
        Assert.Equal("ok", D(await site.Call("QuanLyKhoNhap.aspx/LoadDataExcel", $$$"""{"ajaxGet4":{"get1":"2031-01-01","get2":"2031-01-02","get3":"","get4":"kho{{{u}}}"}}""")).GetString());
        var file = $"ThanhToan/BAOCAO/kho{u}.xlsx";
        // Cells ending with the suffix are this test's shipment numbers.
        Assert.Equal(new[] { "N" + u, "X" + u }, Sheet(file, 1).Where(v => v.EndsWith(u))); // received
        Assert.DoesNotContain(Sheet(file, 2), v => v.EndsWith(u));                          // issued by the 2nd: none
        Assert.Equal(new[] { "N" + u, "X" + u }, Sheet(file, 3).Where(v => v.EndsWith(u))); // in stock on the 2nd

        // Writes the given lot row to lo{u}.xlsx.
        Assert.Equal("ok", D(await site.Call("QuanLyKhoNhap.aspx/excelToTableLoHang", $$$"""{"lohang":[{"DNN":"D{{{u}}}","PALETID":"P1","PCS":"3","FWD":"F1","QUANTITY":"4"}],"filename":"lo{{{u}}}"}""")).GetString());
        // The non-empty cells of the data row, in column order.
        Assert.Equal(new[] { "D" + u, "P1", "3", "F1", "4" }, Sheet($"ThanhToan/BAOCAO/lo{u}.xlsx", 1).Where(v => v != ""));
    }

    [Fact]
    public async Task PlanReportIsWrittenToTheFileServer()
    {
        var u = U();
        var site = await LoggedInAdmin();
        // Two rows, each missing one field. The file name is fixed, so each run overwrites the
        // same workbook.
        await site.Call("KeHoachDetails.aspx/KeHoach_Report", $$$"""{"datas":[{"SoMawb":"M{{{u}}}","SoHawb":"H1","SoKien":"3"},{"SoMawb":"M{{{u}}}","SoHawb":"H2","ViTri":"A-1"}]}""");
        // Exactly six values come back, so a missing field adds no cell to the sheet.
        Assert.Equal(new[] { "M" + u, "H1", "3", "M" + u, "H2", "A-1" }, Sheet("OTHER/BAOCAO/Report_Kehoach.xlsx", 1));
    }

    [Fact]
    public async Task LabelPageSendsItsReceiptToThePrinter()
    {
        // The printer of the PrinterIP setting (127.0.0.91), port 9100.
        var printer = new TcpListener(IPAddress.Parse("127.0.0.91"), 9100);
        // The listener starts before the page posts, and its reader works like the DHL printer's.
        printer.Start();
        var received = Task.Run(async () =>
        {
            using var client = await printer.AcceptTcpClientAsync();
            using var ms = new MemoryStream();
            await client.GetStream().CopyToAsync(ms);
            return ms.ToArray();
        });
        var site = await LoggedInAdmin();
        await site.Get("inlabel.aspx");
        // Pressing In sends the receipt to the configured printer.
        var page = await site.Post(new() { ["ctl00$MainContent$btnPrint"] = "In" });
        var data = await received;
        printer.Stop();
        Assert.DoesNotContain("Error printing", page);
        Assert.Equal(new byte[] { 0x1D, 0x76, 0x30, 0x00 }, data[..4]);       // an ESC/POS raster image
        Assert.Equal(new byte[] { 0x1B, 0x69 }, data[^2..]);                   // then the paper cut
        Assert.Contains(data[4..^2], b => b != 0);                             // with text drawn on it

        // With the listener stopped, a second press reports the TCP error on the page.
        Assert.Contains("Error printing to TCP printer", await site.Post(new() { ["ctl00$MainContent$btnPrint"] = "In" }));
    }

    [Fact]
    public async Task PagesWithoutJobsOpenFromTheMenu()
    {
        var site = await LoggedInAdmin();
        var menu = await site.Get("Default.aspx");
        foreach (var p in new[] { "QuanLyPhieuCan", "BCONTO", "QuanLyAPPLEXuatKho", "InputExcel2", "InputExcelBookVsip", "inlabel" }) // the items an administrator sees
            Assert.Contains($"href=\"/{p}.aspx\"", menu);
        // Each page must be served at its own path, query string included.
        foreach (var p in new[] { "DSKHOND.aspx", "DSKHPELROTRA.aspx", "KhoVsip1.aspx", "QRCode.aspx", "ScanCode.aspx", "QuanLyViTriKhoMoi.aspx", "BCONTO.aspx?Date=2026-12-13" })
        {
            await site.Get(p);
            Assert.Equal(p, site.Location.TrimStart('/'));
        }
        await site.Get("BCONTO.aspx");   // from the menu, with no day: the login page, which sends a logged-in user home
        Assert.Equal("/Default.aspx", site.Location);
    }

    [Fact]
    public async Task LabelPdfStoresARowPerPage()
    {
        var site = await LoggedInAdmin();
        // Clears rows that an earlier run left, so the two rows counted below are exact.
        Site.Sql("CARGO", "DELETE FROM QuanLyInTem_KhachHang WHERE MawbNumber = '61890817263'");   // the AWB of the label in tests/data
        // A multipart body with the PDF in a field named file.
        var form = new MultipartFormDataContent { { new ByteArrayContent(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "data", "NhanHang.pdf"))), "file", "NhanHang.pdf" } };
        // Posted straight to the handler through site.Http.
        Assert.Equal(HttpStatusCode.OK, (await site.Http.PostAsync("AjaxReadFilePDF.ashx", form)).StatusCode);
        // One row per PDF page, in Id order, differing only in the eighth value. CONCAT_WS skips
        // NULL columns, so a NULL would shift every later value.
        Assert.Equal(new[] { "SGN|2|45.5|ACME TRADING HANOI|SAIGON ELECTRONICS CO|ELECTRONICS|2|1|1", "SGN|2|45.5|ACME TRADING HANOI|SAIGON ELECTRONICS CO|ELECTRONICS|2|2|1" },
            Site.Sql("CARGO", "SELECT CONCAT_WS('|', BarcodeMawb, DesMawb, MawbQt, SSCC, HawbNumber, DesHawb, HawbCount, HawbQt, NguoiTaoSua) FROM QuanLyInTem_KhachHang WHERE MawbNumber = '61890817263' ORDER BY Id"));
    }
}

/*
 * Tests call the Truck and Distribution pages' methods, plus the file upload handler, as a
 * logged-in administrator and as other users, and check results through responses and direct SQL
 * on the cargo database. Request bodies are C# raw strings with $$$ interpolation, so {{{x}}}
 * inserts a value while single braces stay literal JSON. Access is tested two ways: pages redirect
 * to /Default.aspx, and page methods called directly change nothing or return empty arrays.
 * MakePlan seeds a customer, two products and two order lines directly, and several Distribution
 * tests work on that shared shape.
 */
using static IXROLIX.Tests.Site;
using System.Text.Json;

namespace IXROLIX.Tests;

public class DistributionTruckTests
{
    /// <summary>
    /// The first eight hex digits of a new GUID, lower case, serve as the suffix for unique names,
    /// codes and folders.
    /// </summary>
    static string Id() => Guid.NewGuid().ToString("N")[..8];

    [Fact]
    public async Task AUserOutsideTheTruckListIsSentToTheDefaultPage()
    {
        var name = "truck" + Id();
        // The account is in group 1 and still gets redirected, so group membership alone does not
        // open the truck pages. Its Id is chosen at random from 100000 to 999998.
        Site.Sql("cargo", $"INSERT INTO TaiKhoan (Id, TaiKhoan, MatKhau, TenHienThi, NhomId) VALUES ({Random.Shared.Next(100000, 999999)}, '{name}', MD5('pw'), 'Truck user', 1)");
        var site = new Site();
        await site.LogIn(name, "pw");
        await site.Get("Truck/GiaMua.aspx");
        Assert.Equal("/Default.aspx", site.Location);
        // Its page methods refuse that user as well: no buying price is added.
        await site.Call("Truck/GiaMua.aspx/ThemGiaMua", $$$"""{"dataInput":[{"Tuyen":"{{{name}}}","EquipmentType":"Van","TaiTrong":"2T","MaNhaCungCap":"N1","TruckingCost":"100"}]}""");
        Assert.Empty(Site.Sql("cargo", $"SELECT Id FROM Truck_GiaMua WHERE Tuyen = '{name}'"));
    }

    [Fact]
    public async Task RoutesAreAddedChangedAndDeleted()
    {
        var site = await LoggedInAdmin();
        var tuyen = "T" + Id();
        // An empty Id makes ThemSuaTuyen insert the route; the unique route name then finds its
        // Id, and sending that Id changes the same row.
        await site.Call("Truck/Tuyen.aspx/ThemSuaTuyen", $$$"""{"cTuyen":{"Id":"","Tuyen":"{{{tuyen}}}","Origin":"A","OriginCity":"HN","Destination":"B","DestinationCity":"HP","GhiChu":"first"}}""");
        var id = Site.Sql("cargo", $"SELECT Id FROM Truck_Tuyen WHERE Tuyen = '{tuyen}'").Single();
        await site.Call("Truck/Tuyen.aspx/ThemSuaTuyen", $$$"""{"cTuyen":{"Id":"{{{id}}}","Tuyen":"{{{tuyen}}}","Origin":"A","OriginCity":"HN","Destination":"C","DestinationCity":"HP","GhiChu":"second"}}""");
        var row = D(await site.Call("Truck/Tuyen.aspx/LoadTuyen", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}"""))[0];
        Assert.Equal("C", row.GetProperty("Destination").GetString());
        Assert.Equal("second", row.GetProperty("GhiChu").GetString());
        // NgaySua must hold something other than the note text, so the note and the change time
        // are kept in separate fields.
        Assert.NotEqual("second", row.GetProperty("NgaySua").GetString());
        // A user outside group 1 calling the page method directly deletes nothing.
        var other = await User();
        await other.Call("Truck/Tuyen.aspx/XoaTuyen", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}""");
        // The route still exists after the other user's delete; the administrator's identical call
        // right after removes it.
        Assert.Single(Site.Sql("cargo", $"SELECT Id FROM Truck_Tuyen WHERE Id = {id}"));
        await site.Call("Truck/Tuyen.aspx/XoaTuyen", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}""");
        Assert.Empty(Site.Sql("cargo", $"SELECT Id FROM Truck_Tuyen WHERE Id = {id}"));
    }

    [Fact]
    public async Task CustomerCodesAreAddedChangedAndDeleted()
    {
        var site = await LoggedInAdmin();
        var code = "K" + Id();
        await site.Call("Truck/QuanLyMaKhachHang.aspx/ThemSuaKhachHang", $$$"""{"cKhachHang":{"Id":"","MaKH":"{{{code}}}","TenCongTy":"Cty","DiaChi":"HN","MaSoThue":"1","GhiChu":""}}""");
        var id = Site.Sql("cargo", $"SELECT Id FROM Truck_KhachHang WHERE MaKH = '{code}'").Single();
        await site.Call("Truck/QuanLyMaKhachHang.aspx/ThemSuaKhachHang", $$$"""{"cKhachHang":{"Id":"{{{id}}}","MaKH":"{{{code}}}","TenCongTy":"Cty moi","DiaChi":"HN","MaSoThue":"1","GhiChu":""}}""");
        Assert.Equal("Cty moi", D(await site.Call("Truck/QuanLyMaKhachHang.aspx/LoadKhachHang", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}"""))[0].GetProperty("TenCongTy").GetString());
        // A user outside group 1 calling the page method directly reads nothing.
        var other = await User();
        // The same load call that returns the row for the administrator returns an empty array for
        // the other user.
        Assert.Empty(D(await other.Call("Truck/QuanLyMaKhachHang.aspx/LoadKhachHang", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}""")).EnumerateArray());
        await site.Call("Truck/QuanLyMaKhachHang.aspx/XoaKhachHang", $$$"""{"ajaxGet":{"get":"{{{id}}}"}}""");
        Assert.Empty(Site.Sql("cargo", $"SELECT Id FROM Truck_KhachHang WHERE Id = {id}"));
    }

    [Fact]
    public async Task BuyingPricesAreAddedChangedDeletedAndLookedUpByRoute()
    {
        var site = await LoggedInAdmin();
        var tuyen = "T" + Id();
        var city = "City" + Id();
        // The route supplies the origin city, origin and destination used by the lookup calls
        // below; the prices refer to it only by route name.
        await site.Call("Truck/Tuyen.aspx/ThemSuaTuyen", $$$"""{"cTuyen":{"Id":"","Tuyen":"{{{tuyen}}}","Origin":"Port","OriginCity":"{{{city}}}","Destination":"Park","DestinationCity":"HP","GhiChu":""}}""");
        await site.Call("Truck/GiaMua.aspx/ThemGiaMua", $$$"""{"dataInput":[{"Tuyen":"{{{tuyen}}}","EquipmentType":"Van","TaiTrong":"2T","MaNhaCungCap":"N1","TruckingCost":"100"},{"Tuyen":"{{{tuyen}}}","EquipmentType":"Cont","TaiTrong":"20T","MaNhaCungCap":"N2","TruckingCost":"500"}]}""");
        // ORDER BY Id puts the first inserted price first: ids[0] is the Van at 100 and ids[1] is
        // the Cont at 500.
        var ids = Site.Sql("cargo", $"SELECT Id FROM Truck_GiaMua WHERE Tuyen = '{tuyen}' ORDER BY Id");
        await site.Call("Truck/GiaMua.aspx/SuaGiaMua", $$$"""{"dataInput":[{"Id":"{{{ids[1]}}}","Tuyen":"{{{tuyen}}}","EquipmentType":"Cont","TaiTrong":"20T","MaNhaCungCap":"N2","TruckingCost":"450"}]}""");
        Assert.Equal("450", D(await site.Call("Truck/GiaMua.aspx/LoadGiaMua", $$$"""{"ajaxGet":{"get":"{{{ids[1]}}}"}}"""))[0].GetProperty("TruckingCost").GetString());

        // The raw response is searched, so the city only has to appear somewhere in it.
        Assert.Contains(city, await site.Call("Truck/TraCuu.aspx/LoadOriginCity", """{"ajaxGet":{"get":""}}"""));
        Assert.Equal("Port", D(await site.Call("Truck/TraCuu.aspx/LoadOrigin", $$$"""{"ajaxGet":{"get":"{{{city}}}"}}"""))[0].GetString());
        // A user outside the truck list calling the page method directly reads nothing.
        var other = await User();
        Assert.Empty(D(await other.Call("Truck/TraCuu.aspx/LoadOrigin", $$$"""{"ajaxGet":{"get":"{{{city}}}"}}""")).EnumerateArray());
        // Each lookup narrows by the earlier choices: origin city and origin give destination city
        // "HP", and adding "HP" gives destination "Park".
        Assert.Equal("HP", D(await site.Call("Truck/TraCuu.aspx/LoadDestinationCity", $$$"""{"ajaxGet2":{"get1":"{{{city}}}","get2":"Port"}}"""))[0].GetString());
        Assert.Equal("Park", D(await site.Call("Truck/TraCuu.aspx/LoadDestination", $$$"""{"ajaxGet3":{"get1":"{{{city}}}","get2":"Port","get3":"HP"}}"""))[0].GetString());
        Assert.Contains("\"N2\"", await site.Call("Truck/TraCuu.aspx/LoadThongTinKhac", """{"ajaxGet":{"get":""}}"""));
        // EquipmentType "Cont" filters out the Van price, so exactly one row with the changed cost
        // 450 is found.
        var found = D(await site.Call("Truck/TraCuu.aspx/LoadTraCuu", $$$"""{"TraCuuParamter":{"OriginCity":"{{{city}}}","Origin":"Port","DestinationCity":"HP","Destination":"Park","EquipmentType":"Cont"}}"""));
        Assert.Equal("450", Assert.Single(found.EnumerateArray()).GetProperty("TruckingCost").GetString());

        await site.Call("Truck/GiaMua.aspx/XoaGiaMua", $$$"""{"ajaxGet":{"get":"{{{ids[0]}}}"}}""");
        // Deleting ids[0] leaves only the Cont price on the route.
        Assert.Equal(new[] { ids[1] }, Site.Sql("cargo", $"SELECT Id FROM Truck_GiaMua WHERE Tuyen = '{tuyen}'"));
    }

    // Two order lines of one customer on one plan: 4 x P1 (0.5 CBM) and 5 x P2 (0.2 CBM).
    static (string plan, string order, string p1, string p2, string customer) MakePlan()
    {
        var k = Id();
        // Random.Next excludes its upper bound, so the plan time falls in months 1–11, days 1–27,
        // hours 0–22 and minutes 0–58, for example "2026-07-14 09:05". The key k makes the order,
        // product and customer codes unique.
        var (plan, order, p1, p2, customer) = ($"2026-{Random.Shared.Next(1, 12):00}-{Random.Shared.Next(1, 28):00} {Random.Shared.Next(0, 23):00}:{Random.Shared.Next(0, 59):00}", "O" + k, "P1" + k, "P2" + k, "C" + k);
        // Both order lines share the plan, order number, customer and folder. Ordered and stock
        // quantities are equal: 4 for P1 and 5 for P2.
        Site.Sql("cargo", $"""
            INSERT INTO Distribution_Customers (CustomerCode, CustomerName, GroupCustomer, Route, City) VALUES ('{customer}', 'Dealer {k}', 'G', 'R', 'HN');
            INSERT INTO Distribution_Products (ProductId, ProductName, Cbm) VALUES ('{p1}', 'Fridge', 0.5), ('{p2}', 'TV', 0.2);
            INSERT INTO Distribution_DeliveryOrders (PlanDateTime, OrderNo, PoNo, CustomerCode, CustomerName, ProductId, QuailityOrder, QuailityStock, Folder)
            VALUES ('{plan}', '{order}', 'PO', '{customer}', 'Dealer', '{p1}', 4, 4, 'f{k}'), ('{plan}', '{order}', 'PO', '{customer}', 'Dealer', '{p2}', 5, 5, 'f{k}');
            """);
        return (plan, order, p1, p2, customer);
    }

    [Fact]
    public async Task CustomersShowTheirOrdersAndVolume()
    {
        var site = await LoggedInAdmin();
        var (_, _, _, _, customer) = MakePlan();
        var row = D(await site.Call("Distribution/Customers.aspx/LoadCustomers", $$$"""{"ajaxGet":{"get":"{{{customer}}}"}}"""))[0];
        // 4 + 5 = 9 units over the customer's two lines.
        Assert.Equal("9", row.GetProperty("QuailityOrder").GetString());
        // TotalCbm is quantity times product volume: 4 × 0.5 + 5 × 0.2 = 2 + 1 = 3. Invariant
        // culture parses the decimal point whatever the machine's culture.
        Assert.Equal(3m, decimal.Parse(row.GetProperty("TotalCbm").GetString(), System.Globalization.CultureInfo.InvariantCulture));
    }

    [Fact]
    public async Task StockOfAnOrderLineIsSetAndAProductsStockIsEmptied()
    {
        var site = await LoggedInAdmin();
        var (_, _, p1, _, _) = MakePlan();
        var line = D(await site.Call("Distribution/Products.aspx/LoadDOByProductId", $$$"""{"ajaxGet":{"get":"{{{p1}}}"}}"""))[0];
        // A user not on the page's list of ids, calling the page method directly, gets no order lines.
        var name = "o" + Id();
        Site.Sql("cargo", $"INSERT INTO TaiKhoan (Id, TaiKhoan, MatKhau, TenHienThi, NhomId) VALUES ({Random.Shared.Next(100000, 999999)}, '{name}', MD5('pw'), 'User', 1)");
        var other = new Site(); await other.LogIn(name, "pw");
        // This user is in group 1 yet gets an empty array, so group membership alone does not
        // grant the page's data.
        Assert.Empty(D(await other.Call("Distribution/Products.aspx/LoadDOByProductId", $$$"""{"ajaxGet":{"get":"{{{p1}}}"}}""")).EnumerateArray());
        var id = line.GetProperty("Id").GetString();
        await site.Call("Distribution/Products.aspx/UpdateStock", $$$"""{"listAjaxGet3":[{"get1":"{{{id}}}","get2":"3","get3":"1"}]}""");
        Assert.Contains($"\"ProductId\":\"{p1}\"", await site.Call("Distribution/Products.aspx/LoadProducts", """{"ajaxGet":{"get":""}}"""));
        Assert.Equal(new[] { "3/1" }, Site.Sql("cargo", $"SELECT CONCAT(QuailityStock, '/', QuailityPromotionStock) FROM Distribution_DeliveryOrders WHERE Id = {id}"));
        // Zeroing by product clears both stock fields of the P1 line, so their sum is 0.
        await site.Call("Distribution/Products.aspx/UpdateStockZeroByProductId", $$$"""{"ajaxGet":{"get":"{{{p1}}}"}}""");
        Assert.Equal(new[] { "0" }, Site.Sql("cargo", $"SELECT QuailityStock + QuailityPromotionStock FROM Distribution_DeliveryOrders WHERE Id = {id}"));
    }

    [Fact]
    public async Task DeliveryPlansAreListedShownAndDeleted()
    {
        var site = await LoggedInAdmin();
        var (plan, order, _, _, _) = MakePlan();
        // The first ten characters are the date part, for example "2026-07-14", used as both ends
        // of the range.
        var day = plan[..10];
        Assert.Contains($"\"PlanDateTime\":\"{plan}\"", await site.Call("Distribution/DeliveryOrders.aspx/LoadKeHoachGiaoHang", $$$"""{"ajaxGet2":{"get1":"{{{day}}}","get2":"{{{day}}}"}}"""));
        var lines = D(await site.Call("Distribution/DeliveryOrders.aspx/LoadKeHoachGiaoHangChiTiet", $$$"""{"ajaxGet":{"get":"{{{plan}}}"}}"""));
        // Lines are counted by order number because a random plan time may be shared with rows
        // from other runs.
        Assert.Equal(2, lines.EnumerateArray().Count(l => l.GetProperty("OrderNo").GetString() == order));
        // A user not on the page's list of ids, calling the page method directly, gets no lines of the plan.
        var name = "o" + Id();
        Site.Sql("cargo", $"INSERT INTO TaiKhoan (Id, TaiKhoan, MatKhau, TenHienThi, NhomId) VALUES ({Random.Shared.Next(100000, 999999)}, '{name}', MD5('pw'), 'User', 1)");
        var other = new Site(); await other.LogIn(name, "pw");
        Assert.Empty(D(await other.Call("Distribution/DeliveryOrders.aspx/LoadKeHoachGiaoHangChiTiet", $$$"""{"ajaxGet":{"get":"{{{plan}}}"}}""")).EnumerateArray());
        await site.Call("Distribution/DeliveryOrders.aspx/DeleteByPlanDateTime", $$$"""{"ajaxGet":{"get":"{{{plan}}}"}}""");
        // Deleting by plan time removes both of the order's lines.
        Assert.Empty(Site.Sql("cargo", $"SELECT Id FROM Distribution_DeliveryOrders WHERE OrderNo = '{order}'"));
    }

    [Fact]
    public async Task OrdersAreRoutedGivenATruckReceivedAndDelivered()
    {
        var site = await LoggedInAdmin();
        var (_, order, _, _, _) = MakePlan();
        var (big, small) = ("B" + Id(), "S" + Id());
        // The big and small route pair ties the order to a route; the truck below is attached to
        // the same pair, and the loads find both through it.
        await site.Call("Distribution/Route.aspx/SaveUpdateRoute", $$$"""{"listUpdateRoute":[{"OrderNo":"{{{order}}}","PoNo":"PO","BigRoute":"{{{big}}}","SmallRoute":"{{{small}}}"}]}""");
        await site.Call("Distribution/Route.aspx/SaveUpdateTruckWithRoute", $$$"""{"updateTruck":{"BigRoute":"{{{big}}}","SmallRoute":"{{{small}}}","TruckID":"29C","TruckInfo":"Hino","TypeTruck":"2T","RemarkTruck":"","TruckVendor":"V","SmallRouteNgayGioKeHoachXeDen":"07:00","SmallRouteNgayGioThucXuatTuVSIP":""}}""");
        Assert.Equal("29C", D(await site.Call("Distribution/Route.aspx/LoadTruckWithRoute", $$$"""{"ajaxGet2":{"get1":"{{{small}}}","get2":"{{{big}}}"}}""")).GetProperty("TruckID").GetString());
        Assert.Equal(order, D(await site.Call("Distribution/Route.aspx/LoadDOWithRoute", $$$"""{"ajaxGet2":{"get1":"{{{small}}}","get2":"{{{big}}}"}}"""))[0].GetProperty("OrderNo").GetString());

        var line = D(await site.Call("Distribution/Route.aspx/LoadUpdateReceiveDetail", $$$"""{"ajaxGet2":{"get1":"{{{order}}}","get2":"PO"}}"""))[0];
        // The received count 2 shows up as BoxReceive "2" on the route.
        await site.Call("Distribution/Route.aspx/SaveUpdateReceiveDetail", $$$"""{"listAjaxGet3":[{"get1":"{{{line.GetProperty("DOId").GetString()}}}","get2":"2","get3":"1"}]}""");
        await site.Call("Distribution/Route.aspx/SaveUpdateReceiveConfirmALL", $$$"""{"ajaxGet3":{"get1":"{{{big}}}","get2":"{{{small}}}","get3":"1"}}""");
        await site.Call("Distribution/Route.aspx/SaveUpdateReceive", $$$"""{"updateReceive":{"UpdateType":"15","BigRoute":"{{{big}}}","SmallRoute":"{{{small}}}","GiaoHangNgayGio":"2026-12-11 09:00","GiaoHangNguoiGiao":"Driver","GiaoHangNguoiNhan":"Dealer","GiaoHangGhiNhanBatThuong":"","GiaoHangGhiChu":""}}""");

        // The route row brings together the earlier steps: truck number, received boxes, factory
        // confirmation and the delivering person.
        var route = D(await site.Call("Distribution/Route.aspx/LoadRoute", $$$"""{"ajaxGet4":{"get1":"0","get2":"{{{small}}}","get3":"{{{big}}}","get4":"0"}}"""))[0];
        Assert.Equal("29C", route.GetProperty("TruckNo").GetString());
        Assert.Equal("2", route.GetProperty("BoxReceive").GetString());
        Assert.Equal("1", route.GetProperty("CheckReceiveFromFactory").GetString());
        Assert.Equal("Driver", route.GetProperty("GiaoHangNguoiGiao").GetString());
    }

    [Fact]
    public async Task APlanUploadedAsExcelBecomesDeliveryOrdersAndUnroutedOrdersGoToAnAutoRouteFile()
    {
        var site = await LoggedInAdmin();
        var (sub, plan) = ("s" + Id(), $"2025-{Random.Shared.Next(1, 12):00}-{Random.Shared.Next(1, 28):00} 08:00");
        // The form names the target folder, the plan time and the subfolder that becomes each
        // order's Folder value, then attaches the sample workbook from the test output's data
        // directory.
        var form = new MultipartFormDataContent
        {
            { new StringContent("Distribution"), "root" }, { new StringContent("DeliveryOrders/" + sub), "folder" },
            { new StringContent(plan), "ngaykehoach" }, { new StringContent(sub), "subfolder" },
            { new ByteArrayContent(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "data", "KeHoachGiaoHang.xlsx"))), "file", "KeHoachGiaoHang.xlsx" }
        };
        Assert.True((await site.Http.PostAsync("AjaxFileUploader.ashx", form)).IsSuccessStatusCode);
        // Rows come back in insert order: PRD-1 with 4 ordered and 1 promotion unit, then PRD-2
        // with 5 and 0.
        Assert.Equal(new[] { "PRD-1 4 1", "PRD-2 5 0" }, Site.Sql("cargo",
            $"SELECT CONCAT(ProductId, ' ', QuailityOrder, ' ', QuailityPromotion) FROM Distribution_DeliveryOrders WHERE Folder = '{sub}' AND PlanDateTime = '{plan}' ORDER BY Id"));

        var file = "auto" + Id();
        Assert.Equal("ok", D(await site.Call("Distribution/Route.aspx/SaveAutoRouteExcel", $$$"""{"ajaxGet":{"get":"{{{file}}}"}}""")).GetString());
        // IXROLIX_FTP_DIR must be set here; unlike the mail directory in the other tests, it has
        // no fallback value.
        var path = Path.Combine(Environment.GetEnvironmentVariable("IXROLIX_FTP_DIR"), "Distribution", "AutoRoute", file + ".xlsx");
        Assert.True(new FileInfo(path).Length > 0);
        // Removes the orders this upload created, found by their unique folder.
        Site.Sql("cargo", $"DELETE FROM Distribution_DeliveryOrders WHERE Folder = '{sub}'");
    }
}

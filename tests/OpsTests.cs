/*
 * Exercises the export-operations page methods by posting JSON bodies through a logged-in Site and
 * reading the parsed replies. Booked creates shipment lines through UpdateOPSMAWB and returns its
 * logged-in Site, which the rest of the test reuses. Stage inspects reListOPS to tell which stage
 * list a MAWB currently sits in. Random suffixes from U and Random.Shared keep MAWBs, forwarders
 * and configuration keys unique across runs. Some setup writes rows straight into the CARGO and
 * ERP databases through Site.Sql, and report tests read generated workbooks back with Xlsx.Text.
 */
using System.Text.Json;

namespace IXROLIX.Tests;

/// <summary>Export operations: OPS.aspx (bookings, checks, labels, manifests, weighing slips, configuration), OPS/tttc.aspx.</summary>
public class OpsTests
{
    /// <summary>
    /// Takes the first eight hex characters of a new GUID and upper-cases them, e.g. "3F9A0C1B",
    /// for use as a unique suffix.
    /// </summary>
    static string U() => Guid.NewGuid().ToString("N")[..8].ToUpper();

    /// <summary>
    /// Serialises body to JSON, posts it to the named OPS.aspx page method, and hands the raw reply
    /// to Site.D, whose JsonElement is returned.
    /// </summary>
    static async Task<JsonElement> Ops(Site s, string method, object body) =>
        Site.D(await s.Call("OPS.aspx/" + method, JsonSerializer.Serialize(body)));

    /// <summary>
    /// Keeps the rows of a JSON array whose field equals value. GetProperty throws when a row lacks
    /// the field, and GetString throws when the value is neither a string nor null.
    /// </summary>
    static IEnumerable<JsonElement> Rows(JsonElement list, string field, string value) =>
        list.EnumerateArray().Where(r => r.GetProperty(field).GetString() == value);

    /// <summary>
    /// Property names become the JSON field names of one shipment line. DO and MODEL derive from
    /// hawb and fwd, so hawb H1 and fwd FA give DO-H1 and M-FA. Defaults are 10 cartons, 2 pallets,
    /// 50 pieces and a gross weight of 100.
    /// </summary>
    static object Line(string mawb, string hawb, string fwd, string fltno = "CX100", string ctn = "10", string plt = "2", string gw = "100") => new
    {
        Id = "", MAWB = mawb, FLTNO = fltno, FLTDatetime = "12/20/2026 10:00:00 AM", DEST_MAWB = "HKG", FWD = fwd, HAWB = hawb,
        DEST_HAWB = "LAX", DO = "DO-" + hawb, PO = "PO1", SR = "SR1", PLT = plt, CTN = ctn, QTY = "50", GW = gw,
        DIM = "120x80x100", MODEL = "M-" + fwd, REMARK_MAWB = "", REMARK_DO = "", SLIDateTime = "", SLI = "", LABEL = "",
        DOC = "", TRUCK_ID = "", TRUCKDatetime = "", SITE = "S1", SOP = "SOP", ICT = "ICT", PICKUP_DATETIME = "",
        HienThi = "1", NgayTao = "", NguoiSua = "", NgaySua = "", PaletNo = "", PLANDATETIME = "2026-12-20 08:00", REMARK_MIX = ""
    };

    static async Task<Site> Booked(string mawb, string fwd, params object[] lines)
    {
        var s = await Site.LoggedInAdmin();
        // With no lines given, books H1 (10 ctn, 2 plt, 100 gw) and H2 (5 ctn, 1 plt, 50.5 gw),
        // totalling 15 cartons, 3 pallets and 150.5, which later tests assert. When lines are
        // passed, mawb and fwd are not used.
        var tb = await Ops(s, "UpdateOPSMAWB", new { DataInput = lines.Length > 0 ? lines : new[] { Line(mawb, "H1", fwd), Line(mawb, "H2", fwd, ctn: "5", plt: "1", gw: "50.5") } });
        Assert.Equal("Thành công!", tb.GetProperty("TieuDe").GetString());
        return s;
    }

    static async Task<string> Stage(Site s, string mawb)
    {
        var l = await Ops(s, "reListOPS", new { ajaxGet3 = new { get1 = mawb, get2 = "", get3 = "" } });
        // Arrays are checked in booking, pre-accept, completed order, and the first holding a row
        // for the MAWB wins. An empty result means no stage lists it, as after DOPS_Handling.
        foreach (var st in new[] { "oPSReViewsBOOKINGs", "oPSReViewsPREACCEPTs", "oPSReViewsCOMPLETEDs" })
            if (Rows(l.GetProperty(st), "MAWB", mawb).Any()) return st;
        return "";
    }

    /// <summary>
    /// Each row names, for one configuration list, the save method, the JSON argument name, the
    /// field holding the unique key, a field to change, and the list, by-id and delete methods.
    /// </summary>
    [Theory]
    [InlineData("insertUpdateDOC", "listDOC", "FWD", "REMARK", "loadDOC", "loadDOCBYID", "deleteDOC")]
    [InlineData("insertUpdateAIRLINE", "aIRLINE_INFO", "Airline_Name", "REMARK", "loadAIRLINE", "loadAIRLINEBYID", "deleteAIRLINE")]
    [InlineData("insertUpdateFLIGHTNO", "fLIGHTNO", "FLTNO", "REMARK", "loadFLIGHTNO", "loadFLIGHTNOBYID", "deleteFLIGHTNO")]
    [InlineData("insertUpdateCommodity", "listcommodity", "COMMODITY", "REMARK", "loadCOMMODITY", "loadCOMMODITYBYID", "deleteCOMMODITY")]
    [InlineData("insertUpdateModel", "modelpi", "MODEL", "REMARK", "loadMODELPI", "loadMODELBYID", "deleteMODEL")]
    [InlineData("insertUpdateDest", "desttination", "PORT", "REMARK", "loadDESTIATION", "loadDESTBYID", "deleteDEST")]
    [InlineData("insertUpdateCnee", "list_cnee_shipper", "SHIPPER", "CNEE", "loadCNEESHIPPER", "loadCNEESHIPPERBYID", "deleteCNEE")]
    public async Task ConfigListAddsChangesAndDeletes(string save, string arg, string key, string field, string load, string byId, string delete)
    {
        var s = await Site.LoggedInAdmin();
        var k = U();
        object Item(string id, string v) => new Dictionary<string, string> { ["Id"] = id, [key] = k, [field] = v };
        // Only the consignee/shipper list wraps its item in an items array; the other lists take
        // the bare object under arg.
        object Body(string id, string v) => new Dictionary<string, object> { [arg] = arg == "list_cnee_shipper" ? new { items = new[] { Item(id, v) } } : Item(id, v) };

        // Saving with an empty Id answers "1", and saving again with the stored Id answers "2".
        Assert.Equal("1", (await Ops(s, save, Body("", "first"))).GetString());
        // Single requires the random key to match exactly one row. That row's Id then drives the
        // update, lookup and delete.
        var id = Rows(await Ops(s, load, new { ajaxGet = new { get = "" } }), key, k).Single().GetProperty("Id").GetString();
        Assert.Equal("2", (await Ops(s, save, Body(id, "second"))).GetString());
        var one = await Ops(s, byId, new { ajaxGet = new { get = id } });
        Assert.Equal("second", one.GetProperty(field).GetString());
        Assert.Equal("ok", (await Ops(s, delete, new { ajaxGet = new { get = id } })).GetString());
        // After the delete, the key must be gone from the full list.
        Assert.Empty(Rows(await Ops(s, load, new { ajaxGet = new { get = "" } }), key, k));
    }

    [Fact]
    public async Task ShipmentMovesThroughTheStagesAsItsChecksAreTicked()
    {
        var mawb = "160-" + U();
        var s = await Booked(mawb, "F" + U());
        // Cut-off times are inserted directly into HangXuat so the booking rows can show them.
        Site.Sql("CARGO", $"INSERT INTO HangXuat (mawb, cutot, cute) VALUES ('{mawb}', '2026-12-20 06:00', '2026-12-20 07:30')");
        var booking = (await Ops(s, "reListOPS", new { ajaxGet3 = new { get1 = mawb, get2 = "", get3 = "" } })).GetProperty("oPSReViewsBOOKINGs");
        Assert.Equal(2, Rows(booking, "MAWB", mawb).Count());
        // Times come back in month/day/year form with AM/PM, so 06:00 reads as 6:00:00 AM.
        Assert.Equal(("12/20/2026 6:00:00 AM", "12/20/2026 7:30:00 AM"), (booking[0].GetProperty("cutot").GetString(), booking[0].GetProperty("cute").GetString()));
        Assert.Equal("Quản trị hệ thống", Rows(booking, "MAWB", mawb).First().GetProperty("FullName2").GetString());
        // reListOPSbyNgay is queried with the local date as yyyy-MM-dd, so the lines booked
        // moments earlier appear under today.
        var today = DateTime.Now.ToString("yyyy-MM-dd");
        Assert.Equal(2, Rows((await Ops(s, "reListOPSbyNgay", new { ajaxGet = new { get = today } })).GetProperty("oPSReViewsBOOKINGs"), "MAWB", mawb).Count());

        // Ticking dtt alone moves the MAWB to pre-accept. Ticking doc, label and phieucan as well
        // completes it, and unticking label drops it back to pre-accept.
        await Ops(s, "updateMAWBCheck", new { ajaxGet3 = new { get1 = mawb, get2 = "dtt", get3 = "check" } });
        Assert.Equal("oPSReViewsPREACCEPTs", await Stage(s, mawb));
        foreach (var doc in new[] { "doc", "label", "phieucan" })
            await Ops(s, "updateMAWBCheck", new { ajaxGet3 = new { get1 = mawb, get2 = doc, get3 = "check" } });
        Assert.Equal("oPSReViewsCOMPLETEDs", await Stage(s, mawb));
        await Ops(s, "updateMAWBCheck", new { ajaxGet3 = new { get1 = mawb, get2 = "label", get3 = "uncheck" } });
        Assert.Equal("oPSReViewsPREACCEPTs", await Stage(s, mawb));

        // The check columns carry other names than the tick keys. After the steps above, SLI and
        // NVCheckPhieucan read 1, and LABEL, unticked last, reads 0.
        var check = await Ops(s, "reOPSCheck", new { ajaxGet = new { get = mawb } });
        Assert.Equal("1", check.GetProperty("SLI").GetString());
        Assert.Equal("0", check.GetProperty("LABEL").GetString());
        Assert.Equal("1", check.GetProperty("NVCheckPhieucan").GetString());
    }

    [Fact]
    public async Task ShipmentLinesAreChangedAndTheMawbTakenOff()
    {
        var mawb = "160-" + U();
        var fwd = "F" + U();
        var s = await Booked(mawb, fwd);
        var lines = await Ops(s, "ReOPSViewsBYID", new { ajaxGet = new { get = mawb } });
        var h1 = Rows(lines, "HAWB", "H1").Single();
        var id = h1.GetProperty("Id").GetString();

        // Anonymous-type properties are read-only, so the line is round-tripped through JSON into
        // a dictionary to set Id. Sending it with H1's Id turns H1 into H1X instead of adding a
        // line, which the count of 2 below confirms.
        var changed = JsonSerializer.Deserialize<Dictionary<string, object>>(JsonSerializer.Serialize(Line(mawb, "H1X", fwd)));
        changed["Id"] = id;
        await Ops(s, "UpdateOPSMAWB", new { DataInput = new[] { changed } });
        // Each call changes other columns of the same line: first SR, then the actual pallet,
        // carton, quantity, weight, dimension and pallet-number figures, then a remark set for the
        // whole MAWB.
        await Ops(s, "UpdateOPSSR", new { DataInput = new[] { new { Id = id, SR = "SR-NEW" } } });
        await Ops(s, "UpdateOPSCapNhatHangThucTe", new { DataInput = new[] { new { Id = id, PLT = "3", CTN = "12", QTY = "60", GW = "123.4", DIM = "1x1x1", PaletNo = "P9" } } });
        await Ops(s, "UpdateGhiChuMAWB", new { ajaxGet2 = new { get1 = mawb, get2 = "fragile" } });

        var v = await Ops(s, "ReOPSByMAWBViews", new { ajaxGet2 = new { get1 = mawb, get2 = fwd } });
        var line = Rows(v.GetProperty("reOPSViewByMAWB"), "HAWB", "H1X").Single();
        Assert.Equal(("SR-NEW", "123.4", "P9", "fragile"), (line.GetProperty("SR").GetString(), line.GetProperty("GW").GetString(),
            line.GetProperty("PaletNo").GetString(), line.GetProperty("REMARK_MAWB").GetString()));
        Assert.Equal(2, v.GetProperty("reOPSViewByMAWB").GetArrayLength());

        // DOPS_Handling takes the MAWB off, so it leaves every stage list and ReOPSViewsBYID
        // returns an empty array for it.
        Assert.Equal("Thành công!", (await Ops(s, "DOPS_Handling", new { ajaxGet = new { get = mawb } })).GetProperty("TieuDe").GetString());
        Assert.Equal("", await Stage(s, mawb));
        Assert.Equal(0, (await Ops(s, "ReOPSViewsBYID", new { ajaxGet = new { get = mawb } })).GetArrayLength());
    }

    [Fact]
    public async Task LabelsManifestAndWeighingSlipCarryTheMawbTotals()
    {
        var mawb = "160-" + U();
        var flt = "Q" + U()[..5];
        // Both lines use forwarder FA and the fresh flight number, so the forwarder passed to
        // Booked goes unused.
        var s = await Booked(mawb, "F" + U(), Line(mawb, "H1", "FA", flt), Line(mawb, "H2", "FA", flt, ctn: "5", plt: "1"));
        // Registers the flight with destination DXB and remark WH-flt, which the manifest and
        // weighing slip are then checked for.
        await Ops(s, "insertUpdateFLIGHTNO", new { fLIGHTNO = new { Id = "", FLTNO = flt, DEST = "DXB", REMARK = "WH-" + flt } });

        var labels = await Ops(s, "ReOPSViewsTemLabel", new { ajaxGet = new { get = mawb } });
        // Each label carries its own HAWB carton count (10 and 5), while TongKienMAWB repeats the
        // MAWB total, 10 + 5 = 15.
        Assert.Equal(new[] { "10", "5" }, labels.EnumerateArray().Select(l => l.GetProperty("KienHAWB").GetString()));
        Assert.All(labels.EnumerateArray(), l => Assert.Equal("15", l.GetProperty("TongKienMAWB").GetString()));

        var mnf = await Ops(s, "ReMNFView", new { ajaxGet = new { get = mawb } });
        Assert.Equal(2, mnf.GetArrayLength());
        Assert.All(mnf.EnumerateArray(), l => Assert.Equal("WH-" + flt, l.GetProperty("Warehouse").GetString()));
        Assert.Equal("WH-" + flt, (await Ops(s, "reWarehouseInSLI", new { ajaxGet = new { get = flt } })).GetString());

        var slip = await Ops(s, "RePhieuCan", new { ajaxGet = new { get = mawb } });
        // The slip totals pallets 2 + 1 = 3 and shows the DEST registered for the flight.
        Assert.Equal(("3", "DXB", flt), (slip.GetProperty("PLT").GetString(), slip.GetProperty("DEST").GetString(), slip.GetProperty("FLTNO").GetString()));
        // An unbooked MAWB still yields a slip object, with a JSON null MAWB.
        Assert.Equal(JsonValueKind.Null, (await Ops(s, "RePhieuCan", new { ajaxGet = new { get = "160-" + U() } })).GetProperty("MAWB").ValueKind);
    }

    [Fact]
    public async Task ConsigneeDataIsSavedApprovedAndTaxNumberSet()
    {
        var (mawb, mawb2) = ("160-" + U(), "160-" + U());
        // One batch books an H1 line under each of two MAWBs, so the consignee updates below can
        // be told apart per MAWB.
        var s = await Booked(mawb, "FA", Line(mawb, "H1", "FA"), Line(mawb2, "H1", "FA"));
        // reDuyetCNEE answers "0" before DuyetCNEE and "1" after it.
        Assert.Equal("0", (await Ops(s, "reDuyetCNEE", new { ajaxGet = new { get = mawb } })).GetString());
        object Sli(string m, string shipper) => new { MAWB = m, SHIPPER = shipper, SHIPPER_Add = "Hanoi", CNEE = "BUYER", CNEE_Add = "LA",
            NOTIFY = "N", NOTIFY_Add = "NA", COMMODITY = "PHONES", HANDLING_INFO = "HI", PACKAGE = "CTN", BATTERRY = "PI967", REMARK_SLI = "RS",
            MaSoThue = "", BOOK = "B1", HSCODE = "8517", REMARK_MAWB = "" };
        await Ops(s, "UpdateCNEE", new { DataInput = new[] { Sli(mawb, "ACME"), Sli(mawb2, "OTHER") } });
        // The second MAWB keeps its own shipper, not the one sent for the first.
        Assert.Equal("OTHER", (await Ops(s, "ReOPSByMAWBViews", new { ajaxGet2 = new { get1 = mawb2, get2 = "" } })).GetProperty("reOPSViewAss")[0].GetProperty("SHIPPER").GetString());
        await Ops(s, "DuyetCNEE", new { ajaxGet = new { get = mawb } });
        Assert.Equal("1", (await Ops(s, "reDuyetCNEE", new { ajaxGet = new { get = mawb } })).GetString());
        // get2 and get3 reappear on the weighing slip as MST and ChungNhan.
        Assert.Equal("ok", (await Ops(s, "updateMST", new { ajaxGet3 = new { get1 = mawb, get2 = "0101", get3 = "C/O" } })).GetString());

        var ass = (await Ops(s, "ReOPSByMAWBViews", new { ajaxGet2 = new { get1 = mawb, get2 = "" } })).GetProperty("reOPSViewAss")[0];
        Assert.Equal(("ACME", "BUYER", "8517"), (ass.GetProperty("SHIPPER").GetString(), ass.GetProperty("CNEE").GetString(), ass.GetProperty("HSCODE").GetString()));
        var slip = await Ops(s, "RePhieuCan", new { ajaxGet = new { get = mawb } });
        Assert.Equal(("0101", "C/O", "PHONES"), (slip.GetProperty("MST").GetString(), slip.GetProperty("ChungNhan").GetString(), slip.GetProperty("COMMODITY").GetString()));
        // The battery and package values just saved through UpdateCNEE appear in these choice
        // lists.
        Assert.Contains("PI967", (await Ops(s, "selectPin", new { ajaxGet = new { get = "" } })).EnumerateArray().Select(r => r.GetProperty("BATTERRY").GetString()));
        Assert.Contains("CTN", (await Ops(s, "selectPACKAGE", new { ajaxGet = new { get = "" } })).EnumerateArray().Select(r => r.GetProperty("PACKAGE").GetString()));
    }

    [Fact]
    public async Task ChoiceListsComeFromShipmentsAndConfiguration()
    {
        var mawb = "160-" + U();
        var fwd = "F" + U();
        var s = await Booked(mawb, fwd);
        // Seeds configuration keyed to the fresh forwarder: a model with packing instruction
        // PI966, a commodity, two consignee/shipper rows for HKG and SIN, and a material row
        // inserted directly.
        await Ops(s, "insertUpdateModel", new { modelpi = new { Id = "", FWD = fwd, MODEL = "M-" + fwd, PACKING_INSTRUCTION = "PI966", SECTION = "II", REMARK = "" } });
        await Ops(s, "insertUpdateCommodity", new { listcommodity = new { Id = "", FWD = fwd, MODEL = "M-" + fwd, COMMODITY = "TABLETS", REMARK = "" } });
        await Ops(s, "insertUpdateCnee", new { list_cnee_shipper = new { items = new[] { new { Id = "", FWD = fwd, DESTMAWB = "HKG", SHIPPER = "SH-" + fwd, CNEE = "CN-" + fwd },
            new { Id = "", FWD = fwd, DESTMAWB = "SIN", SHIPPER = "SH2-" + fwd, CNEE = "CN2-" + fwd } } } });
        Site.Sql("CARGO", $"INSERT INTO OPS_CONFIG_MATERIAL (Material, HSCode) VALUES ('MAT-{fwd}', '8507')");

        var none = new { ajaxGet = new { get = "" } };
        Assert.Contains(fwd, (await Ops(s, "selectFWD", none)).EnumerateArray().Select(r => r.GetProperty("FWD").GetString()));
        Assert.Contains(mawb, (await Ops(s, "loadMAWB", none)).EnumerateArray().Select(r => r.GetProperty("MAWB").GetString()));
        Assert.Equal(mawb, (await Ops(s, "loadMultipleMAWB", new { ajaxGet = new { get = fwd } }))[0].GetProperty("MAWB").GetString());
        Assert.Single(Rows(await Ops(s, "rePIN", none), "FWD", fwd));
        Assert.Single(Rows(await Ops(s, "reCommomdity", none), "FWD", fwd));
        // The two shippers come back in the order they were saved, HKG first and then SIN.
        Assert.Equal(new[] { "SH-" + fwd, "SH2-" + fwd }, (await Ops(s, "ReCNEEShow", new { ajaxGet = new { get = fwd } })).EnumerateArray().Select(r => r.GetProperty("SHIPPER").GetString()));
        Assert.Single(Rows(await Ops(s, "loadMATERIAL", none), "Material", "MAT-" + fwd));

        var booking = (await Ops(s, "reListOPS", new { ajaxGet3 = new { get1 = mawb, get2 = "", get3 = "" } })).GetProperty("oPSReViewsBOOKINGs")[0];
        // The booking row shows PI966 from the model configured for this forwarder and model. It
        // also shows the consignee of the HKG row, the same destination as the lines' DEST_MAWB.
        Assert.Equal(("PI966", "CN-" + fwd), (booking.GetProperty("PACKING_INSTRUCTION").GetString(), booking.GetProperty("CNEEPhu").GetString()));
    }

    [Fact]
    public async Task ConsolManifestShowsTheLinesOfOneMawb()
    {
        // n always has eight digits, so for n = 12345678 the MAWBs are 16012345678 and
        // 16112345678, differing only in prefix.
        var n = Random.Shared.NextInt64(10_000_000, 99_999_999);
        var (mawb, other) = ("160" + n, "161" + n);
        var s = await Booked(mawb, "FA", Line(mawb, "HA" + n, "FA"), Line(mawb, "HB" + n, "FA"), Line(other, "HZ" + n, "FA"));
        var page = await s.Get("ConsolManifest.aspx?MAWB=" + mawb);
        Assert.Contains("CONSOL MANIFEST", page);
        // Each manifest line has the MAWB and HAWB separated by a tab.
        Assert.Contains(mawb + "\tHA" + n, page);
        Assert.Contains(mawb + "\tHB" + n, page);
        Assert.DoesNotContain("HZ" + n, page);
        // The dashed form 160-n does not find the undashed booking, and a request without MAWB
        // shows none of its lines.
        Assert.DoesNotContain("HA" + n, await s.Get("ConsolManifest.aspx?MAWB=160-" + n));
        Assert.DoesNotContain("HA" + n, await s.Get("ConsolManifest.aspx"));
        var dashed = "162-" + n;
        // Booked logs in a separate Site for this booking, while s stays in use for the page
        // requests.
        await Booked(dashed, "FA", Line(dashed, "HD" + n, "FA"));
        Assert.Contains(dashed + "\tHD" + n, await s.Get("ConsolManifest.aspx?MAWB=" + dashed));
    }

    [Fact]
    public async Task LinesAddedInOneBatchAreListed()
    {
        var mawb = "160-" + U();
        var s = await Site.LoggedInAdmin();
        var tb = await Ops(s, "InsertUpdateOPSMAWB", new { DataInput = new[] { Line(mawb, "H1", "FA"), Line(mawb, "H2", "FA") } });
        Assert.Equal("Thành công!", tb.GetProperty("TieuDe").GetString());
        var lines = await Ops(s, "ReOPSViewsBYID", new { ajaxGet = new { get = mawb } });
        // Lines from one InsertUpdateOPSMAWB batch come back in the order sent, H1 then H2.
        Assert.Equal(new[] { "H1", "H2" }, lines.EnumerateArray().Select(l => l.GetProperty("HAWB").GetString()));
    }

    /// <summary>
    /// Each row gives the method, the template name, the expected text with {0} standing for n, and
    /// whether an unknown template is also tried.
    /// </summary>
    [Theory]
    [InlineData("ReOPSBaoCao", "CSD_Form_EY", "160{0}", true)]
    [InlineData("ReOPSBaoCao", "CSD_Form_KE", "160-{0}", false)]
    [InlineData("ReOPSBaoCao", "CSD_Form_EK", "160-{0}", false)]
    [InlineData("ReOPSBaoCao", "CSD_Form_MH", "160-{0}", false)]
    [InlineData("ReOPSBaoCao", "CSD_Form_SQ", "160-{0}", false)]
    [InlineData("ReOPSBaoCaoPIN", "Bateries_Declaration_Form_QR", "160{0}", true)]
    public async Task AirlineFormIsFilledFromItsTemplate(string method, string form, string shown, bool unknownForm)
    {
        var n = Random.Shared.NextInt64(10_000_000, 99_999_999);
        var mawb = "160" + n;
        var s = await Booked(mawb, "FA");
        // get2 names the output file, which is read back from OPS/BAOCAO as get2 plus .xlsx.
        Assert.Equal("ok", (await Ops(s, method, new { ajaxGet4 = new { get1 = mawb, get2 = "form-" + n, get3 = form, get4 = "" } })).GetString());
        // The EY and QR forms show the MAWB undashed, and the other forms show it as 160-n.
        Assert.Contains(string.Format(shown, n), Xlsx.Text($"OPS/BAOCAO/form-{n}.xlsx"));
        if (unknownForm)
            Assert.Equal("lỗi", (await Ops(s, method, new { ajaxGet4 = new { get1 = mawb, get2 = "x" + n, get3 = "CSD_Form_XX", get4 = "" } })).GetString());
    }

    [Fact]
    public async Task MawbFormCarriesTheLinesAndTheirTotals()
    {
        var n = Random.Shared.NextInt64(10_000_000, 99_999_999);
        var mawb = "160" + n;
        var s = await Booked(mawb, "FA");
        await Ops(s, "OPS_Form_ISSMAWB", new { ajaxGet2 = new { get1 = mawb, get2 = "mawb-" + n } });
        var text = Xlsx.Text($"OPS/BAOCAO/mawb-{n}.xlsx");
        Assert.Contains("160-" + n, text);
        Assert.Contains("DO-H1", text);
        // Totals come from the two default lines: 100 + 50.5 = 150.5 kg, 50 + 50 = 100 pieces, 2 +
        // 1 = 3 pallets and 10 + 5 = 15 cartons.
        Assert.Contains("TOTAL:    150.5 Kgs / 100 Pcs /  3  Plts /  15 Ctns", text);
        Assert.Contains("150.5    480 ", text);
    }

    [Fact]
    public async Task FreightNoticesShowTheLatestDelayAndCancellation()
    {
        var k = U();
        // Three notices are seeded in ERP: a delay dated yesterday, plus a delay and a
        // cancellation dated a year ahead, so the future ones are the latest of their kind.
        Site.Sql("ERP", $"INSERT INTO TTTC_ThongBao (LoaiThongBao, DESCRIPT, NGAYTHONGBAO) VALUES ('TRE', 'old {k}', NOW() - INTERVAL 1 DAY), ('TRE', 'late {k}', NOW() + INTERVAL 1 YEAR), ('HUY', 'off {k}', NOW() + INTERVAL 1 YEAR)");
        var s = await Site.LoggedInAdmin();
        // tttc.aspx is called with a raw JSON string for the same ajaxGet shape used elsewhere.
        var res = Site.D(await s.Call("OPS/tttc.aspx/loadDataFreightNew", "{\"ajaxGet\":{\"get\":\"\"}}"));
        Assert.Equal(("late " + k, "off " + k), (res.GetProperty("ttsbd").GetString(), res.GetProperty("hc").GetString()));
        res = Site.D(await s.Call("OPS/tttc.aspx/loadDataFreight", "{\"ajaxGet\":{\"get\":\"\"}}"));
        // loadDataFreight returns the same latest notices, each prefixed with a label.
        Assert.StartsWith("Thông báo trễ chuyến: late " + k, res.GetProperty("ttsbd").GetString());
        Assert.StartsWith("Thông báo hủy chuyến: off " + k, res.GetProperty("hc").GetString());
    }
}

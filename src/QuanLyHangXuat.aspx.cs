/*
 * Serves an export-cargo management page. Page_Load and most of the static web methods first check
 * the session group (1 or 26, and only 1 for the statistics methods). A typical method then fills
 * a Pr parameter set, runs a named stored procedure through the per-thread SIUD helper against the
 * cargo connection string, and copies result rows into the nested classes returned as JSON. The
 * write methods cover check flags, statuses, airline prefixes and HAWB bookings. ReLabelMAWBDHL
 * turns booking rows into ZPL label text per piece and writes it to a printer over TCP.
 * reFileExcel fills an Excel template fetched from FTP and uploads the result back to FTP.
 */
using IXROLIX.cs;
using DevExpress.XtraCharts;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace IXROLIX
{
    public partial class QuanLyHangXuat : System.Web.UI.Page
    {

        /// <summary>
        /// Holds one SIUD per thread. [ThreadStatic] gives each thread its own slot, and a field
        /// initializer on such a field would run only for the first thread that touches the type.
        /// So the slot starts null everywhere and is filled lazily by the siud getter below.
        /// </summary>
        [ThreadStatic] static SIUD _siud;
        /// <summary>
        /// Returns the calling thread's SIUD and creates it on first use on that thread. Every
        /// static method here reaches the database through this property except
        /// LoadThongKeHangXuatNgay, which builds its own local instance.
        /// </summary>
        static SIUD siud { get { return _siud ?? (_siud = new SIUD()); } }

        /// <summary>
        /// Lets the page render only for session groups "1" and "26"; any other value, including a
        /// missing WUGroup that casts to null, redirects to Default.aspx. WebUID is read first, so
        /// a session without it throws NullReferenceException before the group test runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            string userid = Session["WebUID"].ToString();
            string group = (string)Session["WUGroup"];
            // The empty block is the allowed path; only the else branch acts.
            if (group == "1" || group == "26")
            {            }
            else
                Response.Redirect("Default.aspx");
        }

        /// <summary>
        /// Returns piece-level planning rows from Web_s_kehoach_list. The literal "ALL" in
        /// ajaxGet.get sends status "0"; any other value sends status "1" with that same value. For
        /// example, get = "ALL" passes ("0","ALL"), and get = "12345678901" passes
        /// ("1","12345678901"). Each row of table 0 becomes one ChiTietKeHoachBooking with every
        /// column trimmed. A caller outside groups 1 and 26, a DataSet with no tables, or an empty
        /// table all give an empty list.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]

        public static List<ChiTietKeHoachBooking> reListKeHoach(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            List<ChiTietKeHoachBooking> ds = new List<ChiTietKeHoachBooking>();
            // Page methods are called directly by script and do not run Page_Load, so each method
            // repeats the group gate. A missing WUGroup casts to null, fails both comparisons and
            // returns the empty list.
            if ((string)HttpContext.Current.Session["WUGroup"] != "1" && (string)HttpContext.Current.Session["WUGroup"] != "26") return ds;
            string status = "0";
            if (ajaxGet.get != "ALL")
            {
                status = "1";
            }

            // Pr.QuanLyHangXuat fills pr.pname and pr.pvalue, the parallel name/value arrays that
            // ScripSIUD sends as procedure parameters. It must run before the procedure call.
            pr.QuanLyHangXuat(status, ajaxGet.get);

            // Runs the procedure in "swp" mode, the mode every parameterised read here uses. The
            // "s" calls below pass a fresh Pr without filling it.
            DataSet dataSet = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_kehoach_list", "swp", pr.pname, pr.pvalue);

            // Both the table count and the row count are checked, so an empty result returns an
            // empty list instead of throwing.
            if (dataSet.Tables.Count != 0)
            {
                if (dataSet.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow item in dataSet.Tables[0].Rows)
                    {
                        ChiTietKeHoachBooking chiTietMAWB = new ChiTietKeHoachBooking
                        {
                            SoMawb = item["SoMawb"].ToString().Trim(),
                            SoHawb = item["SoHawb"].ToString().Trim(),
                            SoShipment = item["SoShipment"].ToString().Trim(),
                            KichThuoc = item["KichThuoc"].ToString().Trim(),
                            SoKien = item["SoKien"].ToString().Trim(),
                            TrongLuong = item["TrongLuong"].ToString().Trim(),
                            ViTri = item["ViTri"].ToString().Trim(),
                            FWD = item["FWD"].ToString().Trim(),
                            GhiChuDNN = item["GhiChuDNN"].ToString().Trim(),
                            SoDNN = item["SoDNN"].ToString().Trim(),
                            NgayNhap = item["NgayNhap"].ToString().Trim(),
                            GioNhap = item["GioNhap"].ToString().Trim(),
                            NgayGioCanXong = item["NgayGioCanXong"].ToString().Trim(),
                            barcode_id = item["barcode_id"].ToString().Trim(),
                            InTemDRAVARIO = item["InTemDRAVARIO"].ToString().Trim(),
                            Kien = item["Kien"].ToString().Trim()
                        };

                        ds.Add(chiTietMAWB);
                    }
                }
            }
            return ds;
        }


        /// <summary>
        /// Returns the dimension rows for the value in ajaxGet.get from Web_s_candim, built by
        /// Pr.CanDIM with mode "11", that value and an empty third argument. Each row of table 0
        /// becomes a ChiTietMAWB with every column trimmed. Unauthorised callers, a result with no
        /// tables and a table with no rows all give an empty list.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]

        public static List<ChiTietMAWB> reListMAWB(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            List<ChiTietMAWB> ds = new List<ChiTietMAWB>();
            if ((string)HttpContext.Current.Session["WUGroup"] != "1" && (string)HttpContext.Current.Session["WUGroup"] != "26") return ds;
            pr.CanDIM("11", ajaxGet.get, "");

            // Every column named in the initializer below must exist in table 0. A missing column
            // name makes the DataRow indexer throw ArgumentException and fails the whole call.
            DataSet dataSet = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_candim", "swp", pr.pname, pr.pvalue);

            if (dataSet.Tables.Count != 0)
            {
                if (dataSet.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow item in dataSet.Tables[0].Rows)
                    {
                        ChiTietMAWB chiTietMAWB = new ChiTietMAWB
                        {
                            SoHAWB = item["SoHAWB"].ToString().Trim(),
                            NgayGioNhap = item["NgayGioNhap"].ToString().Trim(),
                            NgayCanThucTe = item["NgayCanThucTe"].ToString().Trim(),
                            SoDNN = item["SoDNN"].ToString().Trim(),
                            KienSo = item["KienSo"].ToString().Trim(),
                            SoShipment = item["SoShipment"].ToString().Trim(),
                            KichThuoc = item["KichThuoc"].ToString().Trim(),
                            SoKien = item["SoKien"].ToString().Trim(),
                            TrongLuong = item["TrongLuong"].ToString().Trim(),
                            ViTri = item["ViTri"].ToString().Trim(),
                            FWD = item["FWD"].ToString().Trim(),
                            GhiChuDNN = item["GhiChuDNN"].ToString().Trim()
                        };
                        ds.Add(chiTietMAWB);
                    }
                }

            }
            return ds;
        }

        /// <summary>
        /// Builds the stage board from one WEB_S_QuanLyHangXuat call that returns eight result sets
        /// in a fixed order. Table 0 holds booking rows, then pre-accept, accepted, loading on
        /// truck, trucking to NBA, airport and complete, and table 7 holds plan rows. Each table
        /// fills its own list, and all eight lists are attached to a GetAllExport at the end. Stage
        /// rows parse pcs to int and gw to float, while plan rows keep every column as a trimmed
        /// string.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static GetAllExport listAllExport()
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            GetAllExport getAllExport = new GetAllExport();
            List<HangXuatBooking> hangXuatBookings = new List<HangXuatBooking>();
            List<HangXuatPreAccept> hangXuatPreAccepts = new List<HangXuatPreAccept>();
            List<HangXuatAccepted> hangXuatAccepteds = new List<HangXuatAccepted>();
            List<HangXuatLoadingOnTruck> hangXuatLoadingOnTrucks = new List<HangXuatLoadingOnTruck>();
            List<HangXuatTruckingToNBA> hangXuatTruckingToNBAs = new List<HangXuatTruckingToNBA>();
            List<HangXuatAirPort> hangXuatAirPorts = new List<HangXuatAirPort>();
            List<HangXuatComplete> hangXuatCompletes = new List<HangXuatComplete>();
            List<HangXuatPlan> hangXuatPlans = new List<HangXuatPlan>();
            // On this early return GetAllExport's eight list properties stay null, not empty,
            // because they are assigned only at the end of the method.
            if ((string)HttpContext.Current.Session["WUGroup"] != "1" && (string)HttpContext.Current.Session["WUGroup"] != "26") return getAllExport;
            string status = "";
            string group = HttpContext.Current.Session["WUGroup"].ToString();
            // Only groups 1 and 26 get past the gate above, and both map to "ALL", so the
            // procedure receives ("0","ALL") here.
            if (group == "1" || group == "26")
                status = "ALL";
            else
                status = group;



            pr.QuanLyHangXuat("0", status);

            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "WEB_S_QuanLyHangXuat", "swp", pr.pname, pr.pvalue);

            // Only the table count is checked. Once any table exists, tables 0 to 7 are indexed
            // without further checks, so the procedure must return all eight result sets or
            // Tables[n] throws IndexOutOfRangeException.
            if (ds.Tables.Count != 0)
            {
                if (ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow item in ds.Tables[0].Rows)
                    {
                        // pcs and gw are parsed rather than copied. A null, empty or non-numeric
                        // value throws FormatException and fails the whole board, not just the
                        // row. float.Parse uses the server's current culture, so "12.5" is read as
                        // 12.5 only where the decimal separator is a dot. The date and cut-off
                        // columns keep their raw ToString text and are not trimmed.
                        HangXuatBooking hangXuatBooking = new HangXuatBooking
                        {
                            mawbBooking = item["mawb"].ToString().Trim(),
                            pcsBooking = int.Parse(item["pcs"].ToString().Trim()),
                            gwBooking = float.Parse(item["gw"].ToString().Trim()),
                            flightNoBooking = item["flightNo"].ToString().Trim(),
                            flightDateTimeBooking = item["flightDateTime"].ToString(),
                            cutotBooking = item["cutot"].ToString(),
                            cuteBooking = item["cute"].ToString(),
                            fwdBooking = item["fwd"].ToString().Trim(),
                            warehouseBooking = item["warehouse"].ToString().Trim(),
                        };
                        hangXuatBookings.Add(hangXuatBooking);
                    }

                }
                // Table 1 rows carry the booking columns plus destination, SLI time, number plate,
                // export time, remark, MaTheoDoi and DuyetGiaoHangNBA.
                if (ds.Tables[1].Rows.Count != 0)
                {
                    foreach (DataRow item in ds.Tables[1].Rows)
                    {
                        HangXuatPreAccept hangXuatPreAccept = new HangXuatPreAccept
                        {
                            mawbPreAccept = item["mawb"].ToString().Trim(),
                            pcsPreAccept = int.Parse(item["pcs"].ToString().Trim()),
                            gwPreAccept = float.Parse(item["gw"].ToString().Trim()),
                            flightNoPreAccept = item["flightNo"].ToString().Trim(),
                            flightDateTimePreAccept = item["flightDateTime"].ToString(),
                            destPreAccept = item["dest"].ToString().Trim(),
                            sliDateTimePreAccept = item["sliDateTime"].ToString(),
                            numberPlatePreAccept = item["numberPlate"].ToString().Trim(),
                            exportDateTimePreAccept = item["exportDateTime"].ToString(),
                            fwdPreAccept = item["fwd"].ToString().Trim(),
                            remarkPreAccept = item["remark"].ToString().Trim(),
                            cutotPreAccept = item["cutot"].ToString(),
                            cutePreAccept = item["cute"].ToString(),
                            warehousePreAccept = item["warehouse"].ToString().Trim(),
                            MaTheoDoi = item["MaTheoDoi"].ToString().Trim(),
                            DuyetGiaoHangNBA = item["DuyetGiaoHangNBA"].ToString().Trim(),
                        };
                        hangXuatPreAccepts.Add(hangXuatPreAccept);
                    }
                }
                if (ds.Tables[2].Rows.Count != 0)
                {
                    foreach (DataRow item in ds.Tables[2].Rows)
                    {
                        // Table 2 adds the DuyetCoDOC/DuyetGiaoDoc approvals and the five check
                        // columns that updateMAWBCheck sets and ReDocMAWB reads back. The dest
                        // column is stored in destPreAccepted.
                        HangXuatAccepted hangXuatAccepted = new HangXuatAccepted
                        {
                            mawbAccepted = item["mawb"].ToString().Trim(),
                            pcsAccepted = int.Parse(item["pcs"].ToString().Trim()),
                            gwAccepted = float.Parse(item["gw"].ToString().Trim()),
                            flightNoAccepted = item["flightNo"].ToString().Trim(),
                            flightDateTimeAccepted = item["flightDateTime"].ToString(),
                            destPreAccepted = item["dest"].ToString().Trim(),
                            sliDateTimeAccepted = item["sliDateTime"].ToString(),
                            numberPlateAccepted = item["numberPlate"].ToString().Trim(),
                            exportDateTimeAccepted = item["exportDateTime"].ToString(),
                            fwdAccepted = item["fwd"].ToString().Trim(),
                            remarkAccepted = item["remark"].ToString().Trim(),
                            cutotAccepted = item["cutot"].ToString(),
                            cuteAccepted = item["cute"].ToString(),
                            warehouseAccepted = item["warehouse"].ToString().Trim(),
                            DuyetCoDOC = item["DuyetCoDOC"].ToString().Trim(),
                            DuyetGiaoDoc = item["DuyetGiaoDoc"].ToString().Trim(),
                            inLabelCheck = item["inLabelCheck"].ToString().Trim(),
                            danTemCheck = item["danTemCheck"].ToString().Trim(),
                            scanPOCheck = item["scanPOCheck"].ToString().Trim(),
                            toKhaiCheck = item["toKhaiCheck"].ToString().Trim(),
                            issueDocCheck = item["issueDocCheck"].ToString().Trim(),
                            DuyetGiaoHangNBA = item["DuyetGiaoHangNBA"].ToString().Trim(),

                        };
                        hangXuatAccepteds.Add(hangXuatAccepted);
                    }
                }
                if (ds.Tables[3].Rows.Count != 0)
                {
                    foreach (DataRow item in ds.Tables[3].Rows)
                    {
                        // Table 3 reads the same columns as table 2 into loading-on-truck property
                        // names.
                        HangXuatLoadingOnTruck hangXuatLoadingOnTruck = new HangXuatLoadingOnTruck
                        {
                            mawbLoadingOnTruck = item["mawb"].ToString().Trim(),
                            pcsLoadingOnTruck = int.Parse(item["pcs"].ToString().Trim()),
                            gwLoadingOnTruck = float.Parse(item["gw"].ToString().Trim()),
                            flightNoLoadingOnTruck = item["flightNo"].ToString().Trim(),
                            flightDateTimeLoadingOnTruck = item["flightDateTime"].ToString(),
                            destLoadingOnTruck = item["dest"].ToString().Trim(),
                            sliDateTimeLoadingOnTruck = item["sliDateTime"].ToString(),
                            numberPlateLoadingOnTruck = item["numberPlate"].ToString().Trim(),
                            exportDateTimeLoadingOnTruck = item["exportDateTime"].ToString(),
                            fwdLoadingOnTruck = item["fwd"].ToString().Trim(),
                            remarkLoadingOnTruck = item["remark"].ToString().Trim(),
                            cutotLoadingOnTruck = item["cutot"].ToString(),
                            cuteLoadingOnTruck = item["cute"].ToString(),
                            warehouseLoadingOnTruck = item["warehouse"].ToString().Trim(),
                            DuyetCoDOC = item["DuyetCoDOC"].ToString().Trim(),
                            DuyetGiaoDoc = item["DuyetGiaoDoc"].ToString().Trim(),
                            inLabelCheck = item["inLabelCheck"].ToString().Trim(),
                            danTemCheck = item["danTemCheck"].ToString().Trim(),
                            scanPOCheck = item["scanPOCheck"].ToString().Trim(),
                            toKhaiCheck = item["toKhaiCheck"].ToString().Trim(),
                            issueDocCheck = item["issueDocCheck"].ToString().Trim(),
                            DuyetGiaoHangNBA = item["DuyetGiaoHangNBA"].ToString().Trim(),
                        };
                        hangXuatLoadingOnTrucks.Add(hangXuatLoadingOnTruck);
                    }
                }
                if (ds.Tables[4].Rows.Count != 0)
                {
                    foreach (DataRow item in ds.Tables[4].Rows)
                    {
                        // Table 4 reads the same columns again into trucking-to-NBA property
                        // names.
                        HangXuatTruckingToNBA hangXuatTruckingToNBA = new HangXuatTruckingToNBA
                        {
                            mawbTruckingToNBA = item["mawb"].ToString().Trim(),
                            pcsTruckingToNBA = int.Parse(item["pcs"].ToString().Trim()),
                            gwTruckingToNBA = float.Parse(item["gw"].ToString().Trim()),
                            flightNoTruckingToNBA = item["flightNo"].ToString().Trim(),
                            flightDateTimeTruckingToNBA = item["flightDateTime"].ToString(),
                            destTruckingToNBA = item["dest"].ToString().Trim(),
                            sliDateTimeTruckingToNBA = item["sliDateTime"].ToString(),
                            numberPlateTruckingToNBA = item["numberPlate"].ToString().Trim(),
                            exportDateTimeTruckingToNBA = item["exportDateTime"].ToString(),
                            fwdTruckingToNBA = item["fwd"].ToString().Trim(),
                            remarkTruckingToNBA = item["remark"].ToString().Trim(),
                            cutotTruckingToNBA = item["cutot"].ToString(),
                            cuteTruckingToNBA = item["cute"].ToString(),
                            warehouseTruckingToNBA = item["warehouse"].ToString().Trim(),
                            DuyetCoDOC = item["DuyetCoDOC"].ToString().Trim(),
                            DuyetGiaoDoc = item["DuyetGiaoDoc"].ToString().Trim(),
                            inLabelCheck = item["inLabelCheck"].ToString().Trim(),
                            danTemCheck = item["danTemCheck"].ToString().Trim(),
                            scanPOCheck = item["scanPOCheck"].ToString().Trim(),
                            toKhaiCheck = item["toKhaiCheck"].ToString().Trim(),
                            issueDocCheck = item["issueDocCheck"].ToString().Trim(),
                            DuyetGiaoHangNBA = item["DuyetGiaoHangNBA"].ToString().Trim(),
                        };
                        hangXuatTruckingToNBAs.Add(hangXuatTruckingToNBA);
                    }
                }
                if (ds.Tables[5].Rows.Count != 0)
                {
                    foreach (DataRow item in ds.Tables[5].Rows)
                    {
                        // Table 5 has the same columns. Here mawb is copied without Trim, so any
                        // padding in that column reaches the client unchanged.
                        HangXuatAirPort hangXuatAirPort = new HangXuatAirPort
                        {
                            mawbAirPort = item["mawb"].ToString(),
                            pcsAirPort = int.Parse(item["pcs"].ToString().Trim()),
                            gwAirPort = float.Parse(item["gw"].ToString().Trim()),
                            flightNoAirPort = item["flightNo"].ToString().Trim(),
                            flightDateTimeAirPort = item["flightDateTime"].ToString(),
                            destAirPort = item["dest"].ToString().Trim(),
                            sliDateTimeAirPort = item["sliDateTime"].ToString(),
                            numberPlateAirPort = item["numberPlate"].ToString().Trim(),
                            exportDateTimeAirPort = item["exportDateTime"].ToString(),
                            fwdAirPort = item["fwd"].ToString().Trim(),
                            remarkAirPort = item["remark"].ToString().Trim(),
                            cutotAirPort = item["cutot"].ToString(),
                            cuteAirPort = item["cute"].ToString(),
                            warehouseAirPort = item["warehouse"].ToString().Trim(),
                            DuyetCoDOC = item["DuyetCoDOC"].ToString().Trim(),
                            DuyetGiaoDoc = item["DuyetGiaoDoc"].ToString().Trim(),
                            inLabelCheck = item["inLabelCheck"].ToString().Trim(),
                            danTemCheck = item["danTemCheck"].ToString().Trim(),
                            scanPOCheck = item["scanPOCheck"].ToString().Trim(),
                            toKhaiCheck = item["toKhaiCheck"].ToString().Trim(),
                            issueDocCheck = item["issueDocCheck"].ToString().Trim(),
                            DuyetGiaoHangNBA = item["DuyetGiaoHangNBA"].ToString().Trim(),
                        };
                        hangXuatAirPorts.Add(hangXuatAirPort);
                    }
                }
                if (ds.Tables[6].Rows.Count != 0)
                {
                    foreach (DataRow item in ds.Tables[6].Rows)
                    {

                        // Table 6 has the stage columns plus GetInJalvevia and GetOutJalvevia.
                        HangXuatComplete hangXuatComplete = new HangXuatComplete
                        {
                            mawbComplete = item["mawb"].ToString().Trim(),
                            pcsComplete = int.Parse(item["pcs"].ToString().Trim()),
                            gwComplete = float.Parse(item["gw"].ToString().Trim()),
                            flightNoComplete = item["flightNo"].ToString().Trim(),
                            flightDateTimeComplete = item["flightDateTime"].ToString(),
                            destComplete = item["dest"].ToString().Trim(),
                            sliDateTimeComplete = item["sliDateTime"].ToString(),
                            numberPlateComplete = item["numberPlate"].ToString().Trim(),
                            exportDateTimeComplete = item["exportDateTime"].ToString(),
                            fwdComplete = item["fwd"].ToString().Trim(),
                            remarkComplete = item["remark"].ToString().Trim(),
                            cutotComplete = item["cutot"].ToString(),
                            cuteComplete = item["cute"].ToString(),
                            warehouseComplete = item["warehouse"].ToString().Trim(),
                            DuyetCoDOC = item["DuyetCoDOC"].ToString().Trim(),
                            DuyetGiaoDoc = item["DuyetGiaoDoc"].ToString().Trim(),
                            inLabelCheck = item["inLabelCheck"].ToString().Trim(),
                            danTemCheck = item["danTemCheck"].ToString().Trim(),
                            scanPOCheck = item["scanPOCheck"].ToString().Trim(),
                            toKhaiCheck = item["toKhaiCheck"].ToString().Trim(),
                            issueDocCheck = item["issueDocCheck"].ToString().Trim(),
                            GetInJalvevia = item["GetInJalvevia"].ToString().Trim(),
                            GetOutJalvevia = item["GetOutJalvevia"].ToString().Trim(),
                            DuyetGiaoHangNBA = item["DuyetGiaoHangNBA"].ToString().Trim(),
                        };
                        hangXuatCompletes.Add(hangXuatComplete);
                    }
                }
                if (ds.Tables[7].Rows.Count != 0)
                {
                    foreach (DataRow item in ds.Tables[7].Rows)
                    {

                        // Table 7 plan rows are copied as trimmed strings with no parsing. A bad
                        // value cannot throw here, but a missing column name still throws
                        // ArgumentException.
                        HangXuatPlan hangXuatPlan = new HangXuatPlan
                        {
                            MAWB = item["MAWB"].ToString().Trim(),
                            SoKien = item["SoKien"].ToString().Trim(),
                            FLT_No = item["FLT_No"].ToString().Trim(),
                            FLT_Date = item["FLT_Date"].ToString().Trim(),
                            FLT_Time = item["FLT_Time"].ToString().Trim(),
                            DestMAWB = item["DestMAWB"].ToString().Trim(),
                            DestHAWB = item["DestHAWB"].ToString().Trim(),
                            DestTRANSIT = item["DestTRANSIT"].ToString().Trim(),
                            EST_PCS = item["EST_PCS"].ToString().Trim(),
                            EST_GW = item["EST_GW"].ToString().Trim(),
                            EST_VOL = item["EST_VOL"].ToString().Trim(),
                            DO_DNN = item["DO_DNN"].ToString().Trim(),
                            SHIPPER = item["SHIPPER"].ToString().Trim(),
                            COMMODITY = item["COMMODITY"].ToString().Trim(),
                            ATA_DATETIME = item["ATA_DATETIME"].ToString().Trim(),
                            FWD = item["FWD"].ToString().Trim(),
                            REMARK = item["REMARK"].ToString().Trim(),
                            CNEE = item["CNEE"].ToString().Trim(),
                            PO = item["PO"].ToString().Trim(),
                            HAWB = item["HAWB"].ToString().Trim(),
                            ModelNo = item["ModelNo"].ToString().Trim(),
                            CIPL = item["CIPL"].ToString().Trim(),
                            TrongLuong = item["TrongLuong"].ToString().Trim(),
                            MaTheoDoi = item["MaTheoDoi"].ToString().Trim(),
                            warehouse = item["warehouse"].ToString().Trim(),
                            inLabelCheck = item["inLabelCheck"].ToString().Trim(),
                            danTemCheck = item["danTemCheck"].ToString().Trim(),
                            scanPOCheck = item["scanPOCheck"].ToString().Trim(),
                            toKhaiCheck = item["toKhaiCheck"].ToString().Trim(),
                            issueDocCheck = item["issueDocCheck"].ToString().Trim(),
                            OneHand = item["OneHand"].ToString().Trim(),
                            INVDNN = item["INVDNN"].ToString().Trim(),
                            PartNumber = item["PartNumber"].ToString().Trim(),
                            NhaMay = item["NhaMay"].ToString().Trim(),
                            BienSoXe = item["BienSoXe"].ToString().Trim(),
                            NgayKeHoach = item["NgayKeHoach"].ToString().Trim(),
                            cutot = item["cutot"].ToString().Trim(),
                            cute = item["cute"].ToString().Trim(),
                            intemdhl = item["intemdhl"].ToString().Trim()
                        };
                        hangXuatPlans.Add(hangXuatPlan);
                    }

                }
            }

            // Lists are attached even when empty, so an authorised caller gets [] for a stage with
            // no rows instead of null.
            getAllExport.Booking = hangXuatBookings;
            getAllExport.PreAccept = hangXuatPreAccepts;
            getAllExport.Accepted = hangXuatAccepteds;
            getAllExport.LoadingOnTruck = hangXuatLoadingOnTrucks;
            getAllExport.TruckingToNBA = hangXuatTruckingToNBAs;
            getAllExport.AirPort = hangXuatAirPorts;
            getAllExport.Complete = hangXuatCompletes;
            getAllExport.Plan = hangXuatPlans;


            return getAllExport;
        }

        /// <summary>
        /// Reads dashboard totals from Web_S_TrangThaiHangXuatExport in "s" mode with a fresh Pr.
        /// The hp_ figures come from row 0 of table 1, and every other figure, including pt, efl
        /// and apx, comes from row 0 of table 0. All values are raw ToString text. The procedure
        /// must return at least two tables, each with at least one row; otherwise Tables[n] or
        /// Rows[0] throws. Callers outside groups 1 and 26 get an empty list.
        /// </summary>
        [WebMethod]
        public static List<exportStatus> getExportStatus(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            List<exportStatus> ls = new List<exportStatus>();
            if ((string)HttpContext.Current.Session["WUGroup"] != "1" && (string)HttpContext.Current.Session["WUGroup"] != "26") return ls;

            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_TrangThaiHangXuatExport", "s", pr.pname, pr.pvalue);

            // The single object is wrapped in a list so the client receives a one-element array.
            ls.Add(new exportStatus
            {
                bn_Total_pcs = ds.Tables[0].Rows[0]["bn_total_pcs"].ToString(),
                bn_Total_kgs = ds.Tables[0].Rows[0]["bn_total_kgs"].ToString(),
                bn_Include_skid = ds.Tables[0].Rows[0]["bn_include_skid"].ToString(),
                bn_Include_carton = ds.Tables[0].Rows[0]["bn_include_carton"].ToString(),
                bn_Mawb_pcs = ds.Tables[0].Rows[0]["bn_mawb_pcs"].ToString(),
                bn_Mawb_kgs = ds.Tables[0].Rows[0]["bn_mawb_kgs"].ToString(),
                bn_Volume_cbm = ds.Tables[0].Rows[0]["bn_volume_cbm"].ToString(),
                bn_ExpYesterday_pcs = ds.Tables[0].Rows[0]["bn_expyesterday_pcs"].ToString(),
                bn_ExpYesterday_kgs = ds.Tables[0].Rows[0]["bn_expyesterday_kgs"].ToString(),
                bn_ExpToday_pcs = ds.Tables[0].Rows[0]["bn_exptoday_pcs"].ToString(),
                bn_ExpToday_kgs = ds.Tables[0].Rows[0]["bn_exptoday_kgs"].ToString(),
                dravario_pcs = ds.Tables[0].Rows[0]["dravario_pcs"].ToString(),
                dravario_kgs = ds.Tables[0].Rows[0]["dravario_kgs"].ToString(),
                agi_pcs = ds.Tables[0].Rows[0]["agi_pcs"].ToString(),
                agi_kgs = ds.Tables[0].Rows[0]["agi_kgs"].ToString(),
                sck_pcs = ds.Tables[0].Rows[0]["sck_pcs"].ToString(),
                sck_kgs = ds.Tables[0].Rows[0]["sck_kgs"].ToString(),
                ei_pcs = ds.Tables[0].Rows[0]["ei_pcs"].ToString(),
                ei_kgs = ds.Tables[0].Rows[0]["ei_kgs"].ToString(),
                bn_InYesterday_pcs = ds.Tables[0].Rows[0]["bn_inyesterday_pcs"].ToString(),
                bn_InYesterday_kgs = ds.Tables[0].Rows[0]["bn_inyesterday_kgs"].ToString(),
                bn_InToday_pcs = ds.Tables[0].Rows[0]["bn_intoday_pcs"].ToString(),
                bn_InToday_kgs = ds.Tables[0].Rows[0]["bn_intoday_kgs"].ToString(),
                google_pcs = ds.Tables[0].Rows[0]["google_pcs"].ToString(),
                google_kgs = ds.Tables[0].Rows[0]["google_kgs"].ToString(),

                hp_Total_pcs = ds.Tables[1].Rows[0]["hp_total_pcs"].ToString(),
                hp_Total_kgs = ds.Tables[1].Rows[0]["hp_total_kgs"].ToString(),
                hp_ExpYesterday_pcs = ds.Tables[1].Rows[0]["hp_expyesterday_pcs"].ToString(),
                hp_ExpYesterday_kgs = ds.Tables[1].Rows[0]["hp_expyesterday_kgs"].ToString(),
                hp_ExpToday_pcs = ds.Tables[1].Rows[0]["hp_exptoday_pcs"].ToString(),
                hp_ExpToday_kgs = ds.Tables[1].Rows[0]["hp_exptoday_kgs"].ToString(),
                pt_pcs = ds.Tables[0].Rows[0]["pt_pcs"].ToString(),
                pt_kgs = ds.Tables[0].Rows[0]["pt_kgs"].ToString(),
                efl_pcs = ds.Tables[0].Rows[0]["efl_pcs"].ToString(),
                efl_kgs = ds.Tables[0].Rows[0]["efl_kgs"].ToString(),
                hp_InToday_pcs = ds.Tables[1].Rows[0]["hp_intoday_pcs"].ToString(),
                hp_InToday_kgs = ds.Tables[1].Rows[0]["hp_intoday_kgs"].ToString(),
                hp_InYesterday_pcs = ds.Tables[1].Rows[0]["hp_inyesterday_pcs"].ToString(),
                hp_InYesterday_kgs = ds.Tables[1].Rows[0]["hp_inyesterday_kgs"].ToString(),
                apx_pcs = ds.Tables[0].Rows[0]["apx_pcs"].ToString(),
                apx_kgs = ds.Tables[0].Rows[0]["apx_kgs"].ToString(),
            });
            return ls;
        }



        /// <summary>
        /// Returns yesterday's figures and monthly rows from Web_trangthaihangxuat_thongkesl, for
        /// group 1 only. Any other group, including 26, gets a SanLuong holding its initialised
        /// empty yesterday object and empty month list. Row 0 of table 0 gives the bn and hp export
        /// and import figures for yesterday, and each row of table 1 becomes one sanLuongThang.
        /// </summary>
        [WebMethod]
        public static SanLuong getSanLuong()
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            SanLuong sanLuong = new SanLuong();
            IXROLIX.QuanLyHangXuat.sanLuongNgayHomQua sanLuongNgayHomQua = new IXROLIX.QuanLyHangXuat.sanLuongNgayHomQua();
            List<IXROLIX.QuanLyHangXuat.sanLuongThang> sanLuongThangs = new List<IXROLIX.QuanLyHangXuat.sanLuongThang>();
            // ToString on the session value throws NullReferenceException when WUGroup is missing.
            // The cast-and-compare gates elsewhere return an empty result in that case instead.
            if (HttpContext.Current.Session["WUGroup"].ToString() == "1")
            {
                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_trangthaihangxuat_thongkesl", "s", pr.pname, pr.pvalue);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    sanLuongNgayHomQua.bn_expyesterday_pcs = ds.Tables[0].Rows[0]["bn_expyesterday_pcs"].ToString();
                    sanLuongNgayHomQua.bn_expyesterday_kgs = ds.Tables[0].Rows[0]["bn_expyesterday_kgs"].ToString();
                    sanLuongNgayHomQua.hp_expyesterday_pcs = ds.Tables[0].Rows[0]["hp_expyesterday_pcs"].ToString();
                    sanLuongNgayHomQua.hp_expyesterday_kgs = ds.Tables[0].Rows[0]["hp_expyesterday_kgs"].ToString();
                    sanLuongNgayHomQua.bn_inyesterday_pcs = ds.Tables[0].Rows[0]["bn_inyesterday_pcs"].ToString();
                    sanLuongNgayHomQua.bn_inyesterday_kgs = ds.Tables[0].Rows[0]["bn_inyesterday_kgs"].ToString();
                    sanLuongNgayHomQua.hp_inyesterday_pcs = ds.Tables[0].Rows[0]["hp_inyesterday_pcs"].ToString();
                    sanLuongNgayHomQua.hp_inyesterday_kgs = ds.Tables[0].Rows[0]["hp_inyesterday_kgs"].ToString();
                }
                // Table 1 is read even when table 0 has no rows, so the procedure must return two
                // tables or this line throws.
                if (ds.Tables[1].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                    {
                        sanLuongThangs.Add(
                            new sanLuongThang()
                            {
                                Thang = ds.Tables[1].Rows[i]["thang"].ToString(),
                                SoKien = ds.Tables[1].Rows[i]["sokien"].ToString(),
                                TrongLuong = ds.Tables[1].Rows[i]["trongluong"].ToString(),
                                Kho = ds.Tables[1].Rows[i]["kho"].ToString().Trim()
                            }
                            );
                    }
                }
                // Both parts are attached only inside the group-1 branch; otherwise the
                // initialised defaults are returned.
                sanLuong.slnhq = sanLuongNgayHomQua;
                sanLuong.slt = sanLuongThangs;
            }
            return sanLuong;
        }

        /// <summary>
        /// Returns the check-flag history for one MAWB from mode "0" of
        /// Web_S_QuanLyHangXuat_CheckMAWB. The MAWB in ajaxGet.get fills the second slot and the
        /// remaining fifteen slots are empty. Each row becomes a CheckMAWB with the five flags, the
        /// staff ids and timestamps for each, and five full names, all untrimmed. A DataSet with no
        /// tables throws on Tables[0]; an empty table gives an empty list.
        /// </summary>
        [WebMethod]
        public static List<CheckMAWB> ReDocMAWB(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            List<CheckMAWB> ercMAWBCHECk = new List<CheckMAWB>();
            if ((string)HttpContext.Current.Session["WUGroup"] != "1" && (string)HttpContext.Current.Session["WUGroup"] != "26") return ercMAWBCHECk;
            // Uses the same parameter layout as the write in updateMAWBCheck. Mode "0" reads and
            // leaves the user slots empty.
            pr.CheckMAWBParameter("0", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangXuat_CheckMAWB", "swp", pr.pname, pr.pvalue);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                ercMAWBCHECk.Add(new CheckMAWB()
                {
                    inLabelCheck = ds.Tables[0].Rows[i]["inLabelCheck"].ToString(),
                    danTemCheck = ds.Tables[0].Rows[i]["danTemCheck"].ToString(),
                    scanPOCheck = ds.Tables[0].Rows[i]["scanPOCheck"].ToString(),
                    toKhaiCheck = ds.Tables[0].Rows[i]["toKhaiCheck"].ToString(),
                    issueDocCheck = ds.Tables[0].Rows[i]["issueDocCheck"].ToString(),
                    NVCapNhatLabel = ds.Tables[0].Rows[i]["NVCapNhatLabel"].ToString(),
                    NVCapNhatTem = ds.Tables[0].Rows[i]["NVCapNhatTem"].ToString(),
                    NVScanPO = ds.Tables[0].Rows[i]["NVScanPO"].ToString(),
                    NVToKhai = ds.Tables[0].Rows[i]["NVToKhai"].ToString(),
                    NVIssuaDoc = ds.Tables[0].Rows[i]["NVIssuaDoc"].ToString(),
                    NgayGioInLabel = ds.Tables[0].Rows[i]["NgayGioInLabel"].ToString(),
                    NgayGioDanTem = ds.Tables[0].Rows[i]["NgayGioDanTem"].ToString(),
                    NgayGioScanPO = ds.Tables[0].Rows[i]["NgayGioScanPO"].ToString(),
                    NgayGioToKhai = ds.Tables[0].Rows[i]["NgayGioToKhai"].ToString(),
                    NgayGioIssueDoc = ds.Tables[0].Rows[i]["NgayGioIssueDoc"].ToString(),
                    FullName1 = ds.Tables[0].Rows[i]["FullName1"].ToString(),
                    FullName2 = ds.Tables[0].Rows[i]["FullName2"].ToString(),
                    FullName3 = ds.Tables[0].Rows[i]["FullName3"].ToString(),
                    FullName4 = ds.Tables[0].Rows[i]["FullName4"].ToString(),
                    FullName5 = ds.Tables[0].Rows[i]["FullName5"].ToString(),
                });
            }
            return ercMAWBCHECk;
        }

        /// <summary>
        /// Returns HAWB-level booking rows for the MAWB in ajaxGet.get from mode "0" of
        /// Web_s_quanlyhangxuat_booking, one reMAWB per row with every column trimmed.
        /// </summary>
        [WebMethod]
        public static List<reMAWB> ReMAWBViews(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            List<reMAWB> ercMAWB = new List<reMAWB>();
            if ((string)HttpContext.Current.Session["WUGroup"] != "1" && (string)HttpContext.Current.Session["WUGroup"] != "26") return ercMAWB;

            pr.MAWBParameter("0", ajaxGet.get);

            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlyhangxuat_booking", "swp", pr.pname, pr.pvalue);
            // This guard turns a null DataSet or one with no tables into an empty list instead of
            // an exception.
            if (ds != null && ds.Tables.Count >= 1)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ercMAWB.Add(new reMAWB()
                    {
                        HAWB = ds.Tables[0].Rows[i]["HAWB"].ToString().Trim(),
                        DestHAWB = ds.Tables[0].Rows[i]["DestHAWB"].ToString().Trim(),
                        DO_DNN = ds.Tables[0].Rows[i]["DO_DNN"].ToString().Trim(),
                        ModelNo = ds.Tables[0].Rows[i]["ModelNo"].ToString().Trim(),
                        EST_GW = ds.Tables[0].Rows[i]["EST_GW"].ToString().Trim(),
                        EST_PCS = ds.Tables[0].Rows[i]["EST_PCS"].ToString().Trim(),
                        EST_VOL = ds.Tables[0].Rows[i]["EST_VOL"].ToString().Trim(),
                        CNEE = ds.Tables[0].Rows[i]["CNEE"].ToString().Trim(),
                        SHIPPER = ds.Tables[0].Rows[i]["SHIPPER"].ToString().Trim(),
                        COMMODITY = ds.Tables[0].Rows[i]["COMMODITY"].ToString().Trim(),
                        SoKien = ds.Tables[0].Rows[i]["SoKien"].ToString().Trim(),
                        TrongLuong = ds.Tables[0].Rows[i]["TrongLuong"].ToString().Trim(),
                        PO = ds.Tables[0].Rows[i]["PO"].ToString().Trim(),
                        DestTRANSIT = ds.Tables[0].Rows[i]["DestTRANSIT"].ToString().Trim(),
                        CIPL = ds.Tables[0].Rows[i]["CIPL"].ToString().Trim(),

                    });
                }
            }
            return ercMAWB;
        }


        /// <summary>
        /// Returns label preview rows from mode "1" of the same booking procedure. ReLabelMAWBDHL
        /// prints from that same mode, so the preview and the printed labels use the same rows and
        /// columns.
        /// </summary>
        [WebMethod]
        public static List<IntemLabel> ReLabelMAWBViews(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            List<IntemLabel> ercMAWB = new List<IntemLabel>();
            if ((string)HttpContext.Current.Session["WUGroup"] != "1" && (string)HttpContext.Current.Session["WUGroup"] != "26") return ercMAWB;

            pr.MAWBParameter("1", ajaxGet.get);

            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlyhangxuat_booking", "swp", pr.pname, pr.pvalue);
            if (ds != null && ds.Tables.Count >= 1)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ercMAWB.Add(new IntemLabel()
                    {
                        AirlinesName = ds.Tables[0].Rows[i]["AirlinesName"].ToString().Trim(),
                        MAWB = ds.Tables[0].Rows[i]["MAWB"].ToString().Trim(),
                        HAWB = ds.Tables[0].Rows[i]["HAWB"].ToString().Trim(),
                        DestHAWB = ds.Tables[0].Rows[i]["DestHAWB"].ToString().Trim(),
                        DestMAWB = ds.Tables[0].Rows[i]["DestMAWB"].ToString().Trim(),
                        DestTRANSIT = ds.Tables[0].Rows[i]["DestTRANSIT"].ToString().Trim(),
                        EST_PCS = ds.Tables[0].Rows[i]["EST_PCS"].ToString().Trim(),
                        EST_PCSTotal = ds.Tables[0].Rows[i]["EST_PCSTotal"].ToString().Trim(),
                        FWD = ds.Tables[0].Rows[i]["FWD"].ToString().Trim(),
                        PO = ds.Tables[0].Rows[i]["PO"].ToString().Trim(),
                        IATADesignator = ds.Tables[0].Rows[i]["IATADesignator"].ToString().Trim(),
                        EST_PCS_HAWB = ds.Tables[0].Rows[i]["EST_PCS_HAWB"].ToString().Trim(),

                    });
                }
            }
            return ercMAWB;
        }

        /// <summary>
        /// Prints booking labels for one MAWB. get1 selects the MAWB, get2 is the printer host
        /// passed to TcpClient, and get4 is the number of copies per label. For each HAWB row it
        /// makes EST_PCS_HAWB labels, one per piece, and sends each over its own connection.
        /// Callers outside groups 1 and 26 get "" and nothing is printed.
        /// </summary>
        [WebMethod]
        public static string ReLabelMAWBDHL(HamDungChung.ajaxGet4 ajaxGet4)
        {
            if ((string)HttpContext.Current.Session["WUGroup"] != "1" && (string)HttpContext.Current.Session["WUGroup"] != "26") return "";
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            string ip = ajaxGet4.get2;
            // Fixed TCP port that every label is written to on the host in get2.
            int port = 9100;


            // Mode "1" returns the same IntemLabel columns that ReLabelMAWBViews shows, including
            // EST_PCS_HAWB, which drives how many labels each HAWB gets.
            pr.MAWBParameter("1", ajaxGet4.get1);

            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlyhangxuat_booking", "swp", pr.pname, pr.pvalue);

            string AirlinesName = "";
            string MAWB = "";
            string HAWB = "";
            string DestHAWB = "";
            string DestMAWB = "";
            string DestTRANSIT = "";
            string EST_PCS = "";
            string EST_PCSTotal = "";
            string FWD = "";
            string PO = "";
            string IATADesignator = "";
            string EST_PCS_HAWB = "";
            // count runs across every piece of every HAWB in this call and is never reset between
            // HAWBs, so each MAWB barcode in one run ends in a different sequence number. The
            // per-HAWB piece number j restarts at 1 for each HAWB.
            int count = 1;
            string countMAWB = "";
            string countHAWB = "";


            string data = "";
            if (ds != null && ds.Tables.Count >= 1)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    AirlinesName = ds.Tables[0].Rows[i]["AirlinesName"].ToString().Trim();
                    MAWB = ds.Tables[0].Rows[i]["MAWB"].ToString().Trim();
                    HAWB = ds.Tables[0].Rows[i]["HAWB"].ToString().Trim();
                    DestHAWB = ds.Tables[0].Rows[i]["DestHAWB"].ToString().Trim();
                    DestMAWB = ds.Tables[0].Rows[i]["DestMAWB"].ToString().Trim();
                    DestTRANSIT = ds.Tables[0].Rows[i]["DestTRANSIT"].ToString().Trim();
                    EST_PCS = ds.Tables[0].Rows[i]["EST_PCS"].ToString().Trim();
                    EST_PCSTotal = ds.Tables[0].Rows[i]["EST_PCSTotal"].ToString().Trim();
                    FWD = ds.Tables[0].Rows[i]["FWD"].ToString().Trim();
                    PO = ds.Tables[0].Rows[i]["PO"].ToString().Trim();
                    IATADesignator = ds.Tables[0].Rows[i]["IATADesignator"].ToString().Trim();
                    EST_PCS_HAWB = ds.Tables[0].Rows[i]["EST_PCS_HAWB"].ToString().Trim();
                    // One label per HAWB piece: EST_PCS_HAWB "3" gives j = 1, 2, 3, and "0" prints
                    // nothing for that HAWB. The parse sits outside the try, so an empty or
                    // non-numeric value throws FormatException out of the method instead of
                    // returning "lỗi".
                    for (int j = 1; j <= int.Parse(EST_PCS_HAWB); j++)
                    {
                        // Zero-padded sequence numbers: count 7 gives "00007" and j 12 gives
                        // "0012". With two HAWBs of 2 and 3 pieces, the MAWB suffixes run 00001 to
                        // 00005, while the HAWB suffixes run 0001 to 0002 and then 0001 to 0003.
                        countMAWB = count.ToString("D5");
                        countHAWB = j.ToString("D4");


                        // Builds one ZPL label from ^XA to ^XZ: a fixed graphic at the top, ^PW800
                        // and ^LL1200 for the label size, and ^CI28 for UTF-8 to match the
                        // encoding used when sending. Text fields and boxes follow, with two Code
                        // 128 barcodes (^BC). The MAWB barcode holds MAWB plus the 5-digit
                        // sequence, e.g. "12345678901" + "00001". The HAWB barcode holds "H" +
                        // HAWB + "+Y" + the 4-digit piece number + "+", e.g. "HABC123+Y0002+". The
                        // origin field is fixed text.
                        data = @"^XA^FO500,1100^GFA,6327,6327,37,,::::::::::::::::::::::::::::::::::::::::::::::::::::::V07QFEL0KFE007KF80LF8,V0SFCJ01KFE007KF01LF,U01TFJ01KFC00KFE01KFE,U03TF8I03KF801KFC03KFC,U03TFCI07KF001KFC07KFC,U07TFEI0LF003KF80LF8,U0UFEI0KFE007KF00LF,T01VF001KFC00KFE01KFE,T01VF003KF800KFE03KFE,T03VF007KF801KFC07KFC,T07VF007KF003KF807KF8,gK03KF00KFE007KF80LF8,gK03KF01TF01LF,gK03JFE01SFE01KFE,W07KF007JFC03SFC03KFC,W0KFE00KFC07SFC07KFC,W0KFE01KF80TF80LF8,V01KFC01KF00TF00LF,V03KF803JFE01SFE01KFE,V07KF007JFE03SFE03KFE,V07KF007JFC07SFC07KFC,V0KFE,U01KFC,U03KFE,K07NFC3RFE03KFC00KFE03RFE1MF,K07NF87RFC03KF801KFC03RFC3MF,U0SF807KF003KFC07RF8,U0SF00KFE003KF80SF8,K07MFC1RFE01KFE007KF00SF0NF,K07MFC3RFC01KFC00KFE01RFE1NF,K07MF87RF803KF801KFE01RFE1NF,T07QFE007KF001KFC00RFC,T0RFC00LF003KF800RF8,K07LFE1QFEI0KFE007KFI07QF0OF,K07LFC3QF8001KFC00LFI01QF0OF,K07LF83PFJ01KF800KFEJ01OFE1OF,,:::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::^FS" +
                        "^PW800" +
                        "^LL1200" +
                        "^CI28" +
                        "^FO50,5^A0N,20,20^FDAirline^FS" +
                        "^FO50,20^GB800,150,100^FS" +
                        "^FO200,70^FR^A0N,80,80^FD" + AirlinesName + "^FS" +
                        "^FO150,190^BY3^BCN,180,Y,N,N^FD" + MAWB + @countMAWB + "^FS" +
                        "^FO50,405^GB800,5,5^FS" +
                        "^FO50,420^A0N,20,20^FDMaster Air Waybill Number^FS" +
                        "^FO180,455^A0N,90,90^FD" + CutMAWB(MAWB) + "^FS" +
                        "^FO50,535^GB800,5,5^FS" +
                        "^FO50,545^A0N,20,20^FDDestination^FS" +
                        "^FO200,575^A0N,75,75^FD" + DestMAWB + "^FS" +
                        "^FO400,535^GB5,110,5^FS" +
                        "^FO405,545^A0N,20,20^FDTotal No. of Pieces^FS" +
                        "^FO500,575^A0N,75,75^FD" + EST_PCSTotal + "^FS" +
                        "^FO50,640^GB800,5,5^FS" +
                        "^FO150,670^BY3^BCN,180,Y,N,N^FDH" + HAWB + @"+Y" + countHAWB + "+^FS" +
                        "^FO50,920^GB800,5,5^FS" +
                        "^FO50,935^A0N,20,20^FDHouse Air Waybill Number^FS" +
                        "^FO250,960^A0N,90,90^FD" + HAWB + "^FS" +
                        "^FO50,1035^GB800,5,5^FS" +
                        "^FO50,1050^A0N,20,20^FDOrigin^FS" +
                        "^FO100,1070^A0N,65,65^FDHAN^FS" +
                        "^FO300,1040^GB5,85,5^FS" +
                        "^FO320,1050^A0N,20,20^FDDestination^FS" +
                        "^FO350,1070^A0N,65,65^FD" + DestHAWB + "^FS" +
                        "^FO550,1040^GB5,85,5^FS" +
                        "^FO570,1050^A0N,20,20^FDTotal No. of HAWB pieces^FS" +
                        "^FO600,1070^A0N,65,65^FD" + EST_PCS_HAWB + "^FS" +
                        "^FO50,1120^GB800,5,5^FS" +
                        "^FO50,1140^A0N,20,20^FDService Type^FS^" +
                        "^FO400,1120^GB5,50,5^FS^XZ";

                        // Each piece opens a new connection, writes the label get4 times and
                        // closes. Any exception, whether a refused connection, an unknown host or
                        // a non-numeric get4, returns "lỗi" at once. Labels already sent stay
                        // printed and the remaining pieces are skipped.
                        try
                        {
                            using (TcpClient client = new TcpClient(ip, port))
                            {
                                using (NetworkStream stream = client.GetStream())
                                {
                                    // get4 is parsed again on every loop test. "2" sends the same
                                    // label twice on one connection, and "0" opens the connection
                                    // but writes nothing.
                                    for (int k = 0; k < int.Parse(ajaxGet4.get4) ; k++)
                                    {
                                        // The label is encoded as UTF-8, which ^CI28 in the text
                                        // tells the printer to expect.
                                        byte[] msg = Encoding.UTF8.GetBytes(data);
                                        stream.Write(msg, 0, msg.Length);
                                    }
                                    stream.Close();
                                }
                                client.Close();
                            }
                        }
                        catch (Exception)
                        {
                            return "lỗi";
                        }
                        // Reached only after a piece was sent without an exception, so the next
                        // MAWB sequence number follows the labels actually written.
                        count += 1;
                    }

                }
            }
            // Also returned when the query yields no rows, so "ok" alone does not show that any
            // label was sent.
            return "ok";
        }

        /// <summary>
        /// Formats an MAWB for display by putting a dash after the first three characters and
        /// keeping the next eight: "12345678901" gives "123-45678901". Characters past the eleventh
        /// are dropped, input shorter than 11 characters throws ArgumentOutOfRangeException, and
        /// null throws NullReferenceException.
        /// </summary>
        public static string CutMAWB(string input)
        {
            string result = input.Substring(0, 3) + "-" + input.Substring(3, 8);
            return result;
        }

        /// <summary>
        /// Sets or clears one of five check flags on an MAWB. get1 is the MAWB, get2 names the
        /// flag, and get3 "check" sets it while any other get3 clears it. The switch turns this
        /// into an action code for Web_S_QuanLyHangXuat_CheckMAWB: inlabel 1/2, dantem 3/4, scanpo
        /// 5/6, tokhai 7/8, issuedoc 9/10. For example, ("scanpo","check") sends "5" and
        /// ("scanpo","x") sends "6". The success text is returned whatever the procedure did.
        /// </summary>
        [WebMethod]
        public static string updateMAWBCheck(HamDungChung.ajaxGet3 ajaxGet3)
        {
            Pr pr = new Pr();
            string group = (string)HttpContext.Current.Session["WUGroup"];
            if (group != "1" && group != "26")
                return "lỗi";
            // Read only after the group gate; a session without WebUID throws
            // NullReferenceException here.
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            string check = "";
            string stt = "";
            // Odd codes set a flag and even codes clear it. Every case records the same user id,
            // so only the code says which flag and direction.
            switch (ajaxGet3.get2)

            {
                case "inlabel":
                    if (ajaxGet3.get3 == "check")
                    {
                        check = "1";
                        stt = userId;
                    }
                    else
                    {
                        check = "2";
                        stt = userId;
                    }
                    break;
                case "dantem":
                    if (ajaxGet3.get3 == "check")
                    {
                        check = "3";
                        stt = userId;
                    }
                    else
                    {
                        check = "4";
                        stt = userId;
                    }
                    break;
                case "scanpo":
                    if (ajaxGet3.get3 == "check")
                    {
                        check = "5";
                        stt = userId;
                    }
                    else
                    {
                        check = "6";
                        stt = userId;
                    }
                    break;
                case "tokhai":
                    if (ajaxGet3.get3 == "check")
                    {
                        check = "7";
                        stt = userId;
                    }
                    else
                    {
                        check = "8";
                        stt = userId;
                    }
                    break;
                case "issuedoc":
                    if (ajaxGet3.get3 == "check")
                    {
                        check = "9";
                        stt = userId;
                    }
                    else
                    {
                        check = "10";
                        stt = userId;
                    }
                    break;
                // An unknown get2 leaves both the code and the user empty, and the update below
                // still runs with those empty values.
                default:
                    break;
            }

            // Slot order: action code, MAWB, five empty slots, the user id in five slots, then
            // five empty slots. ReDocMAWB passes the same layout with mode "0" and empty user
            // slots.
            pr.CheckMAWBParameter(check, ajaxGet3.get1, "", "", "", "", "", stt, stt, stt, stt, stt, "", "", "", "", "");

            // UpdateSIUD is used for the write; its result is not examined before the success text
            // is returned.
            siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangXuat_CheckMAWB", "swp", pr.pname, pr.pvalue);
            return "Đã cập nhật thành công!";
        }

        /// <summary>
        /// Writes a new status for one MAWB through the WebStatus procedure. The arguments are "1",
        /// an empty value, the MAWB, "1", the requested status and the current WebUID, in that
        /// order. Groups other than 1 and 26 get "lỗi"; otherwise the success text is returned once
        /// UpdateSIUD comes back.
        /// </summary>
        [WebMethod]
        public static string ChangeStatus(completeDetails comde)
        {
            Pr pr = new Pr();
            string group = (string)HttpContext.Current.Session["WUGroup"];
            if (group != "1" && group != "26")
                return "lỗi";
            pr.WebStatus("1", "", comde.mawb, "1", comde.status, HttpContext.Current.Session["WebUID"].ToString());
            siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "WebStatus", "swp", pr.pname, pr.pvalue);
            return "Đã cập nhật thành công!";
        }

        [WebMethod]
        public static TrangThaiKhac trangThaiKhac()
        {

            IXROLIX.QuanLyHangXuat.TrangThaiKhac trangThaiKhac = new IXROLIX.QuanLyHangXuat.TrangThaiKhac();

            return trangThaiKhac;
        }
        /// <summary>
        /// Returns the Vitri column of the first row of WebDemViTriSai, called in "s" mode with no
        /// parameters. When the table is empty, saiVT stays null. A result with no tables throws on
        /// Tables[0].
        /// </summary>
        [WebMethod]
        public static SaiVitri getSaiViTri()
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            IXROLIX.QuanLyHangXuat.SaiVitri saiVT = new IXROLIX.QuanLyHangXuat.SaiVitri();
            if ((string)HttpContext.Current.Session["WUGroup"] != "1" && (string)HttpContext.Current.Session["WUGroup"] != "26") return saiVT;
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "WebDemViTriSai", "s", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count > 0)
            {
                System.Data.DataRow dr = ds.Tables[0].Rows[0];

                saiVT.saiVT = dr["Vitri"].ToString().Trim();

            }
            return saiVT;
        }
        /// <summary>
        /// Returns GioKiem and GhiChu from the first row of Web_GetKiemTon. When the table is
        /// empty, both are set to the literal "Sai" rather than left null. Callers outside groups 1
        /// and 26 get both fields null.
        /// </summary>
        [WebMethod]
        public static KiemTon getKiemTon()
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            IXROLIX.QuanLyHangXuat.KiemTon ht = new IXROLIX.QuanLyHangXuat.KiemTon();
            if ((string)HttpContext.Current.Session["WUGroup"] != "1" && (string)HttpContext.Current.Session["WUGroup"] != "26") return ht;

            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_GetKiemTon", "s", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ht.GioKiem = ds.Tables[0].Rows[0]["GioKiem"].ToString().Trim();
                ht.GhiChu = ds.Tables[0].Rows[0]["GhiChu"].ToString().Trim();
            }
            else
            {
                ht.GioKiem = "Sai";
                ht.GhiChu = "Sai";
            }


            return ht;
        }

        /// <summary>
        /// dnnsai is the number of rows WebDNNDS returns, or 0 when there are none; the row values
        /// themselves are not read. dnnkhacvitri comes from a separate DnnCheck call and is filled
        /// for every authorised caller.
        /// </summary>
        [WebMethod]
        public static SaiSoKien getSaiSoKien()
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            IXROLIX.QuanLyHangXuat.SaiSoKien saiSK = new IXROLIX.QuanLyHangXuat.SaiSoKien();
            if ((string)HttpContext.Current.Session["WUGroup"] != "1" && (string)HttpContext.Current.Session["WUGroup"] != "26") return saiSK;
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "WebDNNDS", "s", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count > 0)
            {
                saiSK.dnnsai = ds.Tables[0].Rows.Count;
            }
            else
            {
                saiSK.dnnsai = 0;
            }
            IXROLIX.cs.DnnCheck dnnc = new IXROLIX.cs.DnnCheck();
            // Takes element 1 of the array dsdnnc returns, so that array must have at least two
            // elements or this throws IndexOutOfRangeException.
            saiSK.dnnkhacvitri = dnnc.dsdnnc()[1];

            return saiSK;
        }
        /// <summary>
        /// Daily figures from mode "0" of WEB_S_QuanLyHangXuat_ThongKeSanLuong with ajaxGet.get as
        /// the second value, for group 1 only; anyone else gets an empty list. Each row of table 0
        /// gives pieces, weight, warehouse code, customer and FWD as trimmed strings.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<exptoday_export> LoadThongKeHangXuatNgay(HamDungChung.ajaxGet ajaxGet)
        {
            List<exptoday_export> list_exptoday = new List<exptoday_export>();
            if (HttpContext.Current.Session["WUGroup"].ToString() == "1")
            {
                DataSet ds = new DataSet();
                // This local SIUD hides the static per-thread property for the rest of the block,
                // so this method makes a new instance on every call.
                IXROLIX.cs.SIUD siud = new IXROLIX.cs.SIUD();
                IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
                pr.ThongKeSanLuongParameter("0", ajaxGet.get);
                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "WEB_S_QuanLyHangXuat_ThongKeSanLuong", "swp", pr.pname, pr.pvalue);
                // Checks the DataSet, the table and the rows, so any empty result gives an empty
                // list.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        list_exptoday.Add(
                            new exptoday_export()
                            {
                                Pcs = ds.Tables[0].Rows[i]["Pcs"].ToString().Trim(),
                                Gw = ds.Tables[0].Rows[i]["Gw"].ToString().Trim(),
                                Makho = ds.Tables[0].Rows[i]["MaKho"].ToString().Trim(),
                                KhachHang = ds.Tables[0].Rows[i]["KhachHang"].ToString().Trim(),
                                FWD = ds.Tables[0].Rows[i]["FWD"].ToString().Trim(),
                            });
                    }
                }
            }
            return list_exptoday;
        }
        /// <summary>
        /// Yearly figures from mode "1" of the same procedure with an empty second value, for group
        /// 1 only. Table 0 gives one exp_export_year per row, with the thang column in month, and
        /// table 1 gives customer and FWD pairs. exptoday is never filled here and comes back as
        /// its initialised empty list.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]

        public static allExptoday_export LoadThongKeHangXuatNam(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            allExptoday_export all_list_exp = new allExptoday_export();
            List<exp_export_year> list_expyear = new List<exp_export_year>();
            List<exp_FWDS> list_fwd = new List<exp_FWDS>();
            if (HttpContext.Current.Session["WUGroup"].ToString() == "1")
            {
                pr.ThongKeSanLuongParameter("1", "");
                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "WEB_S_QuanLyHangXuat_ThongKeSanLuong", "swp", pr.pname, pr.pvalue);
                // Requires at least two tables before either is read; with fewer, both lists stay
                // empty.
                if (ds != null && ds.Tables.Count > 1)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            list_expyear.Add(
                                new exp_export_year()
                                {
                                    month = ds.Tables[0].Rows[i]["thang"].ToString().Trim(),
                                    SoKien = ds.Tables[0].Rows[i]["SoKien"].ToString().Trim(),
                                    TrongLuong = ds.Tables[0].Rows[i]["TrongLuong"].ToString().Trim(),
                                    Makho = ds.Tables[0].Rows[i]["MaKho"].ToString().Trim(),
                                    KhachHang = ds.Tables[0].Rows[i]["KhachHang"].ToString().Trim(),
                                    FWD = ds.Tables[0].Rows[i]["FWD"].ToString().Trim(),
                                });
                        }
                    }
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                        {
                            list_fwd.Add(new exp_FWDS()
                            {
                                KhachHang = ds.Tables[1].Rows[i]["KhachHang"].ToString().Trim(),
                                FWDS = ds.Tables[1].Rows[i]["FWD"].ToString().Trim(),
                            });
                        }
                    }
                }
            }
            all_list_exp.expyear = list_expyear;
            all_list_exp.exp_FWDs = list_fwd;
            return all_list_exp;
        }
        /// <summary>
        /// Uses the same procedure and mode "1" as LoadThongKeHangXuatNam but passes ajaxGet.get
        /// and reads three tables: monthly rows, customer and FWD pairs, and daily rows in table 2.
        /// Group 1 only; other callers get three empty lists.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static allExptoday_export LoadThongKeHangXuat(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            allExptoday_export all_list_exp = new allExptoday_export();
            List<exptoday_export> list_exptoday = new List<exptoday_export>();
            List<exp_export_year> list_expyear = new List<exp_export_year>();
            List<exp_FWDS> list_fwd = new List<exp_FWDS>();
            if (HttpContext.Current.Session["WUGroup"].ToString() == "1")
            {
                pr.ThongKeSanLuongParameter("1", ajaxGet.get);
                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "WEB_S_QuanLyHangXuat_ThongKeSanLuong", "swp", pr.pname, pr.pvalue);
                // Count > 2 ensures tables 0, 1 and 2 all exist before any is read. With only two
                // tables, all three lists come back empty rather than partly filled.
                if (ds != null && ds.Tables.Count > 2)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            list_expyear.Add(
                                new exp_export_year()
                                {
                                    month = ds.Tables[0].Rows[i]["thang"].ToString().Trim(),
                                    SoKien = ds.Tables[0].Rows[i]["SoKien"].ToString().Trim(),
                                    TrongLuong = ds.Tables[0].Rows[i]["TrongLuong"].ToString().Trim(),
                                    Makho = ds.Tables[0].Rows[i]["MaKho"].ToString().Trim(),
                                    KhachHang = ds.Tables[0].Rows[i]["KhachHang"].ToString().Trim(),
                                    FWD = ds.Tables[0].Rows[i]["FWD"].ToString().Trim(),
                                });
                        }
                    }
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                        {
                            list_fwd.Add(new exp_FWDS()
                            {
                                KhachHang = ds.Tables[1].Rows[i]["KhachHang"].ToString().Trim(),
                                FWDS = ds.Tables[1].Rows[i]["FWD"].ToString().Trim(),
                            });
                        }
                    }
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[2].Rows.Count; i++)
                        {
                            list_exptoday.Add(
                                new exptoday_export()
                                {
                                    Pcs = ds.Tables[2].Rows[i]["Pcs"].ToString().Trim(),
                                    Gw = ds.Tables[2].Rows[i]["Gw"].ToString().Trim(),
                                    Makho = ds.Tables[2].Rows[i]["MaKho"].ToString().Trim(),
                                    KhachHang = ds.Tables[2].Rows[i]["KhachHang"].ToString().Trim(),
                                    FWD = ds.Tables[2].Rows[i]["FWD"].ToString().Trim(),
                                });
                        }
                    }
                }
            }
            all_list_exp.exptoday = list_exptoday;
            all_list_exp.expyear = list_expyear;
            all_list_exp.exp_FWDs = list_fwd;
            return all_list_exp;
        }
        /// <summary>
        /// Lists FWD values from mode "0" of Web_S_QuanLyHangXuat_FWD, one HangXuatFWD per row,
        /// trimmed and in the order returned. Duplicates are not removed. A result with no tables
        /// throws on Tables[0].
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<HangXuatFWD> getHangXuatFWD(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            List<HangXuatFWD> ercMAWB = new List<HangXuatFWD>();
            if ((string)HttpContext.Current.Session["WUGroup"] != "1" && (string)HttpContext.Current.Session["WUGroup"] != "26") return ercMAWB;
            pr.IUParameter("0");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangXuat_FWD", "swp", pr.pname, pr.pvalue);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (ds.Tables[0].Rows.Count > 0)
                    ercMAWB.Add(new HangXuatFWD()
                    {
                        FWD = ds.Tables[0].Rows[i]["FWD"].ToString().Trim(),
                    });
            }

            return ercMAWB;

        }

        /// <summary>
        /// Report rows from Web_S_BaoCaoHangXuat. Mode "0" and get1, get2, get3 go to
        /// BaoCaoHangXuat_Parameter in that order. Each row of table 0 becomes a BaoCaoHangXuat
        /// with all eleven columns trimmed. Callers outside groups 1 and 26 get an empty list.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<BaoCaoHangXuat> getBaoCaoHangXuat(HamDungChung.ajaxGet3 ajaxGet3)
        {
            Pr pr = new Pr();
            List<BaoCaoHangXuat> lstBaoCao = new List<BaoCaoHangXuat>();
            if ((string)HttpContext.Current.Session["WUGroup"] != "1" && (string)HttpContext.Current.Session["WUGroup"] != "26") return lstBaoCao;
            DataSet dsBaoCao = new DataSet();
            pr.BaoCaoHangXuat_Parameter("0", ajaxGet3.get1, ajaxGet3.get2, ajaxGet3.get3);
            dsBaoCao = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_BaoCaoHangXuat", "swp", pr.pname, pr.pvalue);
            for (int i = 0; i < dsBaoCao.Tables[0].Rows.Count; i++)
            {
                if (dsBaoCao.Tables[0].Rows.Count > 0)
                    lstBaoCao.Add(new BaoCaoHangXuat()
                    {
                        SoMaWB = dsBaoCao.Tables[0].Rows[i]["SoMaWB"].ToString().Trim(),
                        SoKien = dsBaoCao.Tables[0].Rows[i]["SoKien"].ToString().Trim(),
                        TrongLuong = dsBaoCao.Tables[0].Rows[i]["TrongLuong"].ToString().Trim(),
                        NgayBayBK = dsBaoCao.Tables[0].Rows[i]["NgayBayBK"].ToString().Trim(),
                        TenHang = dsBaoCao.Tables[0].Rows[i]["TenHang"].ToString().Trim(),
                        BKSXeXuat = dsBaoCao.Tables[0].Rows[i]["BKSXeXuat"].ToString().Trim(),
                        NgayXuat = dsBaoCao.Tables[0].Rows[i]["NgayXuat"].ToString().Trim(),
                        GioXuat = dsBaoCao.Tables[0].Rows[i]["GioXuat"].ToString().Trim(),
                        MaPV = dsBaoCao.Tables[0].Rows[i]["MaPV"].ToString().Trim(),
                        FWD = dsBaoCao.Tables[0].Rows[i]["FWD"].ToString().Trim(),
                        ChuyenBay = dsBaoCao.Tables[0].Rows[i]["ChuyenBay"].ToString().Trim(),
                    });
            }

            return lstBaoCao;

        }
        /// <summary>
        /// Lists the airline table from mode "0" of Web_S_Airline_AWB, with the seven other
        /// arguments empty. Each row gives ID, DauAWB, airline name, IATA and ICAO designators,
        /// country/territory and HienThi, all trimmed.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<Airline_AWB> reAirlineAwb(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            List<Airline_AWB> airline_AWBs = new List<Airline_AWB>();
            if ((string)HttpContext.Current.Session["WUGroup"] != "1" && (string)HttpContext.Current.Session["WUGroup"] != "26") return airline_AWBs;
            pr.AirlineAWBParameter("0", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_Airline_AWB", "swp", pr.pname, pr.pvalue);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (ds.Tables[0].Rows.Count > 0)
                    airline_AWBs.Add(new Airline_AWB()
                    {
                        ID = ds.Tables[0].Rows[i]["ID"].ToString().Trim(),
                        DauAWB = ds.Tables[0].Rows[i]["DauAWB"].ToString().Trim(),
                        AirlinesName = ds.Tables[0].Rows[i]["AirlinesName"].ToString().Trim(),
                        IATADesignator = ds.Tables[0].Rows[i]["IATADesignator"].ToString().Trim(),
                        ICAODesignator = ds.Tables[0].Rows[i]["ICAODesignator"].ToString().Trim(),
                        _CountryTerritory = ds.Tables[0].Rows[i]["_CountryTerritory"].ToString().Trim(),
                        HienThi = ds.Tables[0].Rows[i]["HienThi"].ToString().Trim(),
                    });
            }

            return airline_AWBs;

        }

        /// <summary>
        /// Inserts each posted Airline_AWB through mode "1" of Web_S_Airline_AWB, one procedure
        /// call per item, with the ID and the last argument empty. Calls are independent: if one
        /// throws, earlier items stay written and later ones are not sent. The returned DataSet is
        /// not examined, and "ok" is returned after the loop, also for an empty items list.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string InputChuyenBay(listAirline_AWB airlineAWWB)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            string group = (string)HttpContext.Current.Session["WUGroup"];
            if (group != "1" && group != "26")
                return "lỗi";

            foreach (var item in airlineAWWB.items)
            {
                pr.AirlineAWBParameter("1", "", item.DauAWB, item.AirlinesName, item.IATADesignator, item.ICAODesignator, item._CountryTerritory, "");
                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_Airline_AWB", "swp", pr.pname, pr.pvalue);
            }

            return "ok";

        }
        /// <summary>
        /// Mode "2" of Web_S_Airline_AWB with ajaxGet.get in the ID position and every other
        /// argument empty. Returns "ok" without checking the result.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string deleteChuyenBay(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            string group = (string)HttpContext.Current.Session["WUGroup"];
            if (group != "1" && group != "26")
                return "lỗi";
            pr.AirlineAWBParameter("2", ajaxGet.get, "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_Airline_AWB", "swp", pr.pname, pr.pvalue);

            return "ok";
        }




        /// <summary>
        /// Two procedure calls per posted row. First, mode "1" with only the HAWB returns a Checked
        /// value. Second, a write sends MAWB, HAWB, flight, date, time and Intem with action code
        /// "2" when Checked is "0" and "0" otherwise. For example, Checked "0" writes with "2", and
        /// Checked "1" writes with "0". Rows are handled one at a time, so a failure leaves earlier
        /// rows written.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string updateHAWBBooking(List<updateBooking> DataInput)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            string group = (string)HttpContext.Current.Session["WUGroup"];
            if (group != "1" && group != "26")
                return "lỗi";
            string index = "";
            string check = "";
            foreach (updateBooking item in DataInput)
            {
                // Reset for every row so one row's code does not carry into the next.
                check = "0";
                pr.updateHawbBooking("1", "", item.SoHAWB, "", "", "", "");
                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangXuat_UpdateHAWB_Booking", "swp", pr.pname, pr.pvalue);
                // Only table presence is checked; a table with no rows throws on Rows[0]. When no
                // table comes back, index keeps the previous row's value (or "" for the first
                // row), and that value decides the code.
                if (ds.Tables.Count > 0)
                {
                    index = ds.Tables[0].Rows[0]["Checked"].ToString();
                }
                if (index == "0")
                {
                    check = "2";
                }

                pr.updateHawbBooking(check, item.SoMAWB, item.SoHAWB, item.ChuyenBay, item.NgayBay, item.GioBay, item.Intem);
                siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangXuat_UpdateHAWB_Booking", "swp", pr.pname, pr.pvalue);

            }

            return "ok";
        }

        /// <summary>
        /// Builds and uploads the Excel report for one MAWB. Mode "0" of
        /// WebCTTruyVanHangXuat_TaiFile returns the rows, which become TaifileExcel objects.
        /// Create_TaifileExcelFile writes them into the template, and Save_TaifileExcelToFTP
        /// uploads the workbook named after ajaxGet.get. Template or FTP failures propagate as
        /// exceptions, so "ok" means both steps finished. Callers outside groups 1 and 26 get "".
        /// </summary>
        [WebMethod]
        public static string reFileExcel(HamDungChung.ajaxGet ajaxGet)
        {
            if ((string)HttpContext.Current.Session["WUGroup"] != "1" && (string)HttpContext.Current.Session["WUGroup"] != "26") return "";
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            List<TaifileExcel> taifileExcels = new List<TaifileExcel>();
            pr.MAWBParameter("0", ajaxGet.get);

            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "WebCTTruyVanHangXuat_TaiFile", "swp", pr.pname, pr.pvalue);

            // With no tables, the list stays empty and an empty report built from the template is
            // still uploaded.
            if (ds.Tables.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    taifileExcels.Add(new TaifileExcel()
                    {
                        SoMaWB = ds.Tables[0].Rows[i]["MAWB"].ToString().Trim(),
                        SoHAWB = ds.Tables[0].Rows[i]["HAWB"].ToString().Trim(),
                        ChuyenBay = ds.Tables[0].Rows[i]["ChuyenBay"].ToString().Trim(),
                        NgayBayBK = OPS.returnDateTime(ds.Tables[0].Rows[i]["NgayBay"].ToString().Trim(), "d"),
                        GioBayBK = ds.Tables[0].Rows[i]["GioBay"].ToString().Trim(),
                        DiemDen = ds.Tables[0].Rows[i]["DiemDen"].ToString().Trim(),
                        SoKien = ds.Tables[0].Rows[i]["SoKien"].ToString().Trim(),
                        TrongLuong = ds.Tables[0].Rows[i]["TrongLuong"].ToString().Trim(),
                        KichThuoc = ds.Tables[0].Rows[i]["KichThuoc"].ToString().Trim(),
                        DIMPCS = ds.Tables[0].Rows[i]["DIMPCS"].ToString().Trim(),
                        DIMPCS2 = ds.Tables[0].Rows[i]["DIMPCS2"].ToString().Trim(),
                    });
                }
            }


            // ajaxGet.get is both the query key and the file name.
            Save_TaifileExcelToFTP(ajaxGet.get, taifileExcels);
            return "ok";
        }
        /// <summary>
        /// One report row. Create_TaifileExcelFile splits KichThuoc on lowercase 'x' and needs
        /// three parts, e.g. "120x80x100". It parses SoKien and TrongLuong on every row, DIMPCS on
        /// the first row of each HAWB and DIMPCS2 on later rows, so those must be numeric.
        /// </summary>
        public class TaifileExcel
        {
            public string SoMaWB { get; set; }
            public string SoHAWB { get; set; }
            public string ChuyenBay { get; set; }
            /// <summary>
            /// Nullable so a missing or unreadable flight date can travel as an empty cell.
            /// </summary>
            public DateTime? NgayBayBK { get; set; }
            public string GioBayBK { get; set; }
            public string DiemDen { get; set; }
            public string SoKien { get; set; }
            public string TrongLuong { get; set; }
            public string KichThuoc { get; set; }
            public string DIMPCS { get; set; }
            public string DIMPCS2 { get; set; }

        }

        /// <summary>
        /// One posted booking row for updateHAWBBooking. All values stay strings and go unchanged
        /// to updateHawbBooking.
        /// </summary>
        public class updateBooking
        {
            public string SoMAWB { get; set; }
            public string SoHAWB { get; set; }
            public string ChuyenBay { get; set; }
            public string NgayBay { get; set; }
            public string GioBay { get; set; }
            public string Intem { get; set; }
        }

        /// <summary>
        /// One row of the check-flag query in ReDocMAWB. The flags, staff ids and timestamps come
        /// as five parallel column groups: label, stamp, PO scan, declaration and issue doc.
        /// </summary>
        public class CheckMAWB
        {
            public string inLabelCheck { get; set; }
            public string danTemCheck { get; set; }
            public string scanPOCheck { get; set; }
            public string toKhaiCheck { get; set; }
            public string issueDocCheck { get; set; }
            public string NVCapNhatLabel { get; set; }
            public string NVCapNhatTem { get; set; }
            public string NVScanPO { get; set; }
            public string NVToKhai { get; set; }
            public string NVIssuaDoc { get; set; }
            public string NgayGioInLabel { get; set; }
            public string NgayGioDanTem { get; set; }
            public string NgayGioScanPO { get; set; }
            public string NgayGioToKhai { get; set; }
            public string NgayGioIssueDoc { get; set; }
            public string FullName1 { get; set; }
            public string FullName2 { get; set; }
            public string FullName3 { get; set; }
            public string FullName4 { get; set; }
            public string FullName5 { get; set; }
        }

        /// <summary>
        /// FTP credentials and base address are read from AppSettings once, when the type
        /// initialises. ftp ends in "EI/", so every FTP path below is relative to that folder.
        /// </summary>
        private static string user = System.Configuration.ConfigurationManager.AppSettings["FTPUsername"];
        private static string pass = System.Configuration.ConfigurationManager.AppSettings["FTPPassword"];
        private static string ftp = System.Configuration.ConfigurationManager.AppSettings["FTPServer"] + "EI/";
        /// <summary>
        /// Uploads the workbook as &lt;ftp&gt;BAOCAO/&lt;name&gt;.xlsx. Path.GetFileName keeps only
        /// the last path segment, so "a/b/12345678901" gives "12345678901.xlsx". The transfer is
        /// passive and binary without SSL, and ContentLength is set from the stream before the body
        /// is written. A WebException is rethrown as a plain Exception whose message is the FTP
        /// status description when an FTP response exists, else the original message, with the
        /// WebException kept as inner exception.
        /// </summary>
        public static void Save_TaifileExcelToFTP(string filename, List<TaifileExcel> taifileExcels)
        {
            using (Stream saveStream = Create_TaifileExcelFile(taifileExcels))
            {
                // The as-cast gives null if the stream is not a MemoryStream, and ms.ToArray below
                // would then throw.
                MemoryStream ms = saveStream as MemoryStream;
                try
                {
                    FtpWebRequest request = (FtpWebRequest)FtpWebRequest.Create(ftp + "BAOCAO/" + Path.GetFileName(filename) + ".xlsx");
                    request.Method = WebRequestMethods.Ftp.UploadFile;
                    request.Credentials = new NetworkCredential(user, pass);
                    request.ContentLength = saveStream.Length;
                    request.UsePassive = true;
                    request.UseBinary = true;
                    request.ServicePoint.ConnectionLimit = (int)saveStream.Length;
                    request.EnableSsl = false;
                    FtpWebResponse response;

                    using (Stream requestStream = request.GetRequestStream())
                    {
                        byte[] bytes = ms.ToArray();

                        requestStream.Write(bytes, 0, bytes.Length);
                        requestStream.Close();
                    }
                    // GetResponse completes the upload and surfaces server errors as WebException.
                    // The response is only closed; its status is not read.
                    response = (FtpWebResponse)request.GetResponse();
                    response.Close();
                }
                catch (WebException ex)
                {
                    throw new Exception((ex.Response as FtpWebResponse) != null ? (ex.Response as FtpWebResponse).StatusDescription : ex.Message, ex);
                }
            }
        }


        private string io = "";
        private int demvsip = 0;
        private int demnb = 0;
        private int demyp = 0;
        private int demtongvsip = 0;
        private int demtongnb = 0;
        private int demtongyp = 0;
        private string diadiem = "";


        private static Stream Create_TaifileExcelFile(List<TaifileExcel> list)
        {
            string link = "";
            string ftp2 = "";
            string user1 = System.Configuration.ConfigurationManager.AppSettings["FTPUsername"];
            string pass1 = System.Configuration.ConfigurationManager.AppSettings["FTPPassword"];
            string folderName12 = "BAOCAO/TEMP";
            WebClient m_wcftp = new WebClient();
            m_wcftp.Credentials = new System.Net.NetworkCredential(user1, pass1);
            link = folderName12 + "/" + "EI_temp.xlsx";
            ftp2 = ftp + link;
            byte[] m_file = null;
            try
            {
               // A download failure is rethrown as the original WebException, so the caller sees
               // the FTP error and no workbook is built.
               m_file = m_wcftp.DownloadData(ftp2);

            }
            catch (WebException)
            {


                throw;
            }
            // The template bytes are loaded from a MemoryStream. Save below writes the filled
            // workbook to the package's own stream, which is what the method returns.
            using (ExcelPackage excelPackage = new ExcelPackage(new MemoryStream(m_file)))
            {
                //Set workbook properties
                excelPackage.Workbook.Properties.Author = "Nguyen Van A";
                // Title and comments are cleared in the saved file's document properties.
                excelPackage.Workbook.Properties.Title = "";
                excelPackage.Workbook.Properties.Comments = "";
                // Writing starts at row 2, below the template's first row.
                ExcelWorksheet sheet = excelPackage.Workbook.Worksheets[1];
                // index counts processed items so the last one can be detected; i is always the
                // next free sheet row.
                int index = 0;
                int i = 2;
                // Running state for the current HAWB group. dongGop is the first row of the open
                // M-merge run, hawbTruoc and kichThuocTruoc hold the previous row's HAWB and size,
                // and the two totals grow until the HAWB changes.
                string dong = "";
                float tongTrongLuong = 0f;
                int tongSoKien = 0;
                int soKienDIM = 0;
                string hawbTruoc = "";
                string kichThuocTruoc = "";
                string dongGop = "";

                foreach (TaifileExcel item in list)
                {
                    // The first item writes row 2 and seeds the totals. Its DIM count comes from
                    // DIMPCS, while later rows of a group take DIMPCS2.
                    if (i == 2)
                    {
                        dong = i.ToString();
                        dongGop = i.ToString();
                        sheet.Cells["A" + dong].Value = item.SoMaWB;
                        sheet.Cells["B" + dong].Value = item.ChuyenBay;
                        sheet.Cells["C" + dong].Value = item.NgayBayBK;
                        sheet.Cells["D" + dong].Value = item.GioBayBK;
                        sheet.Cells["E" + dong].Value = item.DiemDen;
                        sheet.Cells["F" + dong].Value = "";
                        sheet.Cells["G" + dong].Value = item.SoHAWB;
                        sheet.Cells["H" + dong].Value = item.SoKien;
                        sheet.Cells["I" + dong].Value = item.TrongLuong;
                        // Split('x') must give at least three parts or the index throws
                        // IndexOutOfRangeException. "120x80x100" puts 120, 80 and 100 into J, K
                        // and L as strings.
                        sheet.Cells["J" + dong].Value = item.KichThuoc.Split('x')[0];
                        sheet.Cells["K" + dong].Value = item.KichThuoc.Split('x')[1];
                        sheet.Cells["L" + dong].Value = item.KichThuoc.Split('x')[2];
                        sheet.Cells["M" + dong].Value = item.DIMPCS;
                        sheet.Cells["N" + dong].Value = "";
                        sheet.Cells["O" + dong].Value = "";
                        // float.Parse and int.Parse throw FormatException on empty or non-numeric
                        // values, which aborts the whole workbook.
                        tongTrongLuong = float.Parse(item.TrongLuong);
                        tongSoKien = int.Parse(item.SoKien);
                        soKienDIM = int.Parse(item.DIMPCS);
                        hawbTruoc = item.SoHAWB;
                        kichThuocTruoc = item.KichThuoc;
                        i++;
                    }
                    else
                    {
                        // Same HAWB as the previous row: keep adding to the current group.
                        if (hawbTruoc == item.SoHAWB)
                        {
                            // A size change closes the open M run. If rows 2 and 3 share
                            // "120x80x100" and row 4 is "60x40x30", M2:M3 is merged and a new run
                            // starts at row 4.
                            if (kichThuocTruoc != item.KichThuoc)
                            {
                                sheet.Cells["M" + dongGop + ":M" + (i - 1).ToString()].Merge = true;
                                sheet.Cells["M" + dongGop + ":M" + (i - 1).ToString()].Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                                dongGop = i.ToString();
                            }
                            dong = i.ToString();
                            sheet.Cells["A" + dong].Value = item.SoMaWB;
                            sheet.Cells["B" + dong].Value = item.ChuyenBay;
                            sheet.Cells["C" + dong].Value = item.NgayBayBK;
                            sheet.Cells["D" + dong].Value = item.GioBayBK;
                            sheet.Cells["E" + dong].Value = item.DiemDen;
                            sheet.Cells["F" + dong].Value = "";
                            sheet.Cells["G" + dong].Value = item.SoHAWB;
                            sheet.Cells["H" + dong].Value = item.SoKien;
                            sheet.Cells["I" + dong].Value = item.TrongLuong;
                            sheet.Cells["J" + dong].Value = item.KichThuoc.Split('x')[0];
                            sheet.Cells["K" + dong].Value = item.KichThuoc.Split('x')[1];
                            sheet.Cells["L" + dong].Value = item.KichThuoc.Split('x')[2];
                            sheet.Cells["M" + dong].Value = item.DIMPCS;
                            sheet.Cells["N" + dong].Value = "";
                            sheet.Cells["O" + dong].Value = "";
                            tongTrongLuong += float.Parse(item.TrongLuong);
                            tongSoKien += int.Parse(item.SoKien);
                            // soKienDIM is overwritten, not summed, so the Total row shows the
                            // DIMPCS2 of the group's last row (or DIMPCS for a one-row group).
                            soKienDIM = int.Parse(item.DIMPCS2);
                            hawbTruoc = item.SoHAWB;
                            kichThuocTruoc = item.KichThuoc;
                            i++;
                        }
                        else
                        {
                            // The HAWB changed: close the open M run, write the previous HAWB's
                            // Total row at i, then start the new HAWB on the next row with fresh
                            // totals and a new merge run.
                            sheet.Cells["M" + dongGop + ":M" + (i - 1).ToString()].Merge = true;
                            sheet.Cells["M" + dongGop + ":M" + (i - 1).ToString()].Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                            dong = i.ToString();
                            sheet.Cells["G" + dong].Value = "Total";
                            sheet.Cells["H" + dong].Value = tongSoKien;
                            sheet.Cells["I" + dong].Value = tongTrongLuong;
                            sheet.Cells["M" + dong].Value = soKienDIM;
                            i++;
                            dongGop = i.ToString();
                            dong = i.ToString();
                            sheet.Cells["A" + dong].Value = item.SoMaWB;
                            sheet.Cells["B" + dong].Value = item.ChuyenBay;
                            sheet.Cells["C" + dong].Value = item.NgayBayBK;
                            sheet.Cells["D" + dong].Value = item.GioBayBK;
                            sheet.Cells["E" + dong].Value = item.DiemDen;
                            sheet.Cells["F" + dong].Value = "";
                            sheet.Cells["G" + dong].Value = item.SoHAWB;
                            sheet.Cells["H" + dong].Value = item.SoKien;
                            sheet.Cells["I" + dong].Value = item.TrongLuong;
                            sheet.Cells["J" + dong].Value = item.KichThuoc.Split('x')[0];
                            sheet.Cells["K" + dong].Value = item.KichThuoc.Split('x')[1];
                            sheet.Cells["L" + dong].Value = item.KichThuoc.Split('x')[2];
                            sheet.Cells["M" + dong].Value = item.DIMPCS;
                            sheet.Cells["N" + dong].Value = "";
                            sheet.Cells["O" + dong].Value = "";
                            tongTrongLuong = float.Parse(item.TrongLuong);
                            tongSoKien = int.Parse(item.SoKien);
                            soKienDIM = int.Parse(item.DIMPCS2);
                            hawbTruoc = item.SoHAWB;
                            kichThuocTruoc = item.KichThuoc;
                            i++;
                        }
                    }
                    // After the last item, the open run is merged and a final Total row is written
                    // at i. i is not advanced, so it then points at that Total row. Trace for HAWB
                    // A with sizes S, S, T and then HAWB B with one row: rows 2 to 4 hold A with
                    // M2:M3 merged, row 5 is A's total (M4 closed as its own run), row 6 holds B,
                    // row 7 is B's total, and i ends at 7. With an empty list nothing is written
                    // and i stays 2.
                    if (index == list.Count - 1)
                    {
                        sheet.Cells["M" + dongGop + ":M" + (i - 1).ToString()].Merge = true;
                        sheet.Cells["M" + dongGop + ":M" + (i - 1).ToString()].Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                        dong = i.ToString();
                        sheet.Cells["G" + dong].Value = "Total";
                        sheet.Cells["H" + dong].Value = tongSoKien;
                        sheet.Cells["I" + dong].Value = tongTrongLuong;
                        sheet.Cells["M" + dong].Value = soKienDIM;
                    }
                    index++;
                }

                // Both ranges end at row i, which is the final Total row, so the date format and
                // borders cover every written row; for an empty list they cover only row 2.
                sheet.Cells["C2:C" + i.ToString()].Style.Numberformat.Format = "dd/MM/yyyy";
                using (ExcelRange range = sheet.Cells["A2:O" + i.ToString()])
                {
                    range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    range.Style.Border.Bottom.Style = ExcelBorderStyle.Dashed;
                    range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                }
                // Saving writes the workbook into the package stream before it is returned to
                // Save_TaifileExcelToFTP.
                excelPackage.Save();
                return excelPackage.Stream;
            }
        }

        /// <summary>
        /// One FWD value as returned by getHangXuatFWD.
        /// </summary>
        public class HangXuatFWD
        {
            public string FWD { get; set; }
        }
        /// <summary>
        /// One monthly row; month holds the procedure's thang column, and all figures stay strings.
        /// </summary>
        public class exp_export_year
        {
            public string month { get; set; }
            public string SoKien { get; set; }
            public string TrongLuong { get; set; }
            public string Makho { get; set; }
            public string KhachHang { get; set; }
            public string FWD { get; set; }
        }
        /// <summary>
        /// One daily row from LoadThongKeHangXuatNgay or table 2 of LoadThongKeHangXuat.
        /// </summary>
        public class exptoday_export
        {
            public string Pcs { get; set; }
            public string Gw { get; set; }
            public string Makho { get; set; }
            public string KhachHang { get; set; }
            public string FWD { get; set; }
        }

        /// <summary>
        /// One customer and FWD pair from table 1 of the statistics procedure.
        /// </summary>
        public class exp_FWDS
        {
            public string KhachHang { get; set; }
            public string FWDS { get; set; }
        }
        /// <summary>
        /// The lists are initialised, so JSON from LoadThongKeHangXuatNam and LoadThongKeHangXuat
        /// carries three arrays even when a method leaves one unfilled.
        /// </summary>
        public class allExptoday_export
        {
            public List<exptoday_export> exptoday = new List<exptoday_export>();
            public List<exp_export_year> expyear = new List<exp_export_year>();
            public List<exp_FWDS> exp_FWDs = new List<exp_FWDS>();
        }

        /// <summary>
        /// Booking stage row; pcs and gw are numeric because listAllExport parses them, and the
        /// remaining values stay strings.
        /// </summary>
        public class HangXuatBooking
        {
            public string mawbBooking { get; set; }
            public int pcsBooking { get; set; }
            public float gwBooking { get; set; }
            public string flightNoBooking { get; set; }
            public string flightDateTimeBooking { get; set; }
            public string cutotBooking { get; set; }
            public string cuteBooking { get; set; }
            public string fwdBooking { get; set; }
            public string warehouseBooking { get; set; }
        }



        /// <summary>
        /// Pre-accept stage row from table 1 of WEB_S_QuanLyHangXuat.
        /// </summary>
        public class HangXuatPreAccept
        {
            public string mawbPreAccept { get; set; }
            public int pcsPreAccept { get; set; }
            public float gwPreAccept { get; set; }
            public string flightNoPreAccept { get; set; }
            public string flightDateTimePreAccept { get; set; }
            public string destPreAccept { get; set; }
            public string sliDateTimePreAccept { get; set; }
            public string numberPlatePreAccept { get; set; }
            public string exportDateTimePreAccept { get; set; }
            public string fwdPreAccept { get; set; }
            public string remarkPreAccept { get; set; }
            public string cutotPreAccept { get; set; }
            public string cutePreAccept { get; set; }
            public string warehousePreAccept { get; set; }
            public string MaTheoDoi { get; set; }
            public string DuyetGiaoHangNBA { get; set; }
        }

        /// <summary>
        /// Accepted stage row from table 2; destPreAccepted holds this stage's dest column.
        /// </summary>
        public class HangXuatAccepted
        {
            public string mawbAccepted { get; set; }
            public int pcsAccepted { get; set; }
            public float gwAccepted { get; set; }
            public string flightNoAccepted { get; set; }
            public string flightDateTimeAccepted { get; set; }
            public string destPreAccepted { get; set; }
            public string sliDateTimeAccepted { get; set; }
            public string numberPlateAccepted { get; set; }
            public string exportDateTimeAccepted { get; set; }
            public string fwdAccepted { get; set; }
            public string remarkAccepted { get; set; }
            public string cutotAccepted { get; set; }
            public string cuteAccepted { get; set; }
            public string warehouseAccepted { get; set; }
            public string DuyetCoDOC { get; set; }
            public string DuyetGiaoDoc { get; set; }
            public string inLabelCheck { get; set; }
            public string danTemCheck { get; set; }
            public string scanPOCheck { get; set; }
            public string toKhaiCheck { get; set; }
            public string issueDocCheck { get; set; }
            public string DuyetGiaoHangNBA { get; set; }
        }
        /// <summary>
        /// Loading-on-truck stage row from table 3, with the same columns as the accepted stage.
        /// </summary>
        public class HangXuatLoadingOnTruck
        {
            public string mawbLoadingOnTruck { get; set; }
            public int pcsLoadingOnTruck { get; set; }
            public float gwLoadingOnTruck { get; set; }
            public string flightNoLoadingOnTruck { get; set; }
            public string flightDateTimeLoadingOnTruck { get; set; }
            public string destLoadingOnTruck { get; set; }
            public string sliDateTimeLoadingOnTruck { get; set; }
            public string numberPlateLoadingOnTruck { get; set; }
            public string exportDateTimeLoadingOnTruck { get; set; }
            public string fwdLoadingOnTruck { get; set; }
            public string remarkLoadingOnTruck { get; set; }
            public string cutotLoadingOnTruck { get; set; }
            public string cuteLoadingOnTruck { get; set; }
            public string warehouseLoadingOnTruck { get; set; }
            public string DuyetCoDOC { get; set; }
            public string DuyetGiaoDoc { get; set; }
            public string danTemCheck { get; set; }
            public string scanPOCheck { get; set; }
            public string toKhaiCheck { get; set; }
            public string issueDocCheck { get; set; }
            public string inLabelCheck { get; set; }
            public string DuyetGiaoHangNBA { get; set; }
        }

        /// <summary>
        /// Trucking-to-NBA stage row from table 4.
        /// </summary>
        public class HangXuatTruckingToNBA
        {
            public string mawbTruckingToNBA { get; set; }
            public int pcsTruckingToNBA { get; set; }
            public float gwTruckingToNBA { get; set; }
            public string flightNoTruckingToNBA { get; set; }
            public string flightDateTimeTruckingToNBA { get; set; }
            public string destTruckingToNBA { get; set; }
            public string sliDateTimeTruckingToNBA { get; set; }
            public string numberPlateTruckingToNBA { get; set; }
            public string exportDateTimeTruckingToNBA { get; set; }
            public string fwdTruckingToNBA { get; set; }
            public string remarkTruckingToNBA { get; set; }
            public string cutotTruckingToNBA { get; set; }
            public string cuteTruckingToNBA { get; set; }
            public string warehouseTruckingToNBA { get; set; }
            public string DuyetCoDOC { get; set; }
            public string DuyetGiaoDoc { get; set; }
            public string danTemCheck { get; set; }
            public string scanPOCheck { get; set; }
            public string toKhaiCheck { get; set; }
            public string issueDocCheck { get; set; }
            public string inLabelCheck { get; set; }
            public string DuyetGiaoHangNBA { get; set; }
        }

        /// <summary>
        /// Airport stage row from table 5; mawbAirPort is the one MAWB value here that is not
        /// trimmed.
        /// </summary>
        public class HangXuatAirPort
        {
            public string mawbAirPort { get; set; }
            public int pcsAirPort { get; set; }
            public float gwAirPort { get; set; }
            public string flightNoAirPort { get; set; }
            public string flightDateTimeAirPort { get; set; }
            public string destAirPort { get; set; }
            public string sliDateTimeAirPort { get; set; }
            public string numberPlateAirPort { get; set; }
            public string exportDateTimeAirPort { get; set; }
            public string fwdAirPort { get; set; }
            public string remarkAirPort { get; set; }
            public string cutotAirPort { get; set; }
            public string cuteAirPort { get; set; }
            public string warehouseAirPort { get; set; }
            public string DuyetCoDOC { get; set; }
            public string DuyetGiaoDoc { get; set; }
            public string danTemCheck { get; set; }
            public string scanPOCheck { get; set; }
            public string toKhaiCheck { get; set; }
            public string issueDocCheck { get; set; }
            public string inLabelCheck { get; set; }
            public string DuyetGiaoHangNBA { get; set; }
        }

        /// <summary>
        /// Complete stage row from table 6, the only stage carrying GetInJalvevia and
        /// GetOutJalvevia.
        /// </summary>
        public class HangXuatComplete
        {
            public string mawbComplete { get; set; }
            public int pcsComplete { get; set; }
            public float gwComplete { get; set; }
            public string flightNoComplete { get; set; }
            public string flightDateTimeComplete { get; set; }
            public string destComplete { get; set; }
            public string sliDateTimeComplete { get; set; }
            public string numberPlateComplete { get; set; }
            public string exportDateTimeComplete { get; set; }
            public string fwdComplete { get; set; }
            public string remarkComplete { get; set; }
            public string cutotComplete { get; set; }
            public string cuteComplete { get; set; }
            public string warehouseComplete { get; set; }
            public string DuyetCoDOC { get; set; }
            public string DuyetGiaoDoc { get; set; }
            public string danTemCheck { get; set; }
            public string scanPOCheck { get; set; }
            public string toKhaiCheck { get; set; }
            public string issueDocCheck { get; set; }
            public string inLabelCheck { get; set; }
            public string GetInJalvevia { get; set; }
            public string GetOutJalvevia { get; set; }
            public string DuyetGiaoHangNBA { get; set; }
        }

        /// <summary>
        /// Plan row from table 7; every value stays a trimmed string, including the estimated
        /// pieces, weight and volume.
        /// </summary>
        public class HangXuatPlan
        {
            public string MAWB { get; set; }
            public string SoKien { get; set; }
            public string FLT_No { get; set; }
            public string FLT_Date { get; set; }
            public string FLT_Time { get; set; }
            public string DestMAWB { get; set; }
            public string DestHAWB { get; set; }
            public string DestTRANSIT { get; set; }
            public string EST_PCS { get; set; }
            public string EST_GW { get; set; }
            public string EST_VOL { get; set; }
            public string SHIPPER { get; set; }
            public string COMMODITY { get; set; }
            public string ATA_DATETIME { get; set; }
            public string FWD { get; set; }
            public string DO_DNN { get; set; }
            public string REMARK { get; set; }
            public string TrongLuong { get; set; }
            public string HAWB { get; set; }
            public string PO { get; set; }
            public string ModelNo { get; set; }
            public string CIPL { get; set; }
            public string CNEE { get; set; }
            public string MaTheoDoi { get; set; }
            public string warehouse { get; set; }
            public string inLabelCheck { get; set; }
            public string danTemCheck { get; set; }
            public string scanPOCheck { get; set; }
            public string toKhaiCheck { get; set; }
            public string issueDocCheck { get; set; }
            public string OneHand { get; set; }
            public string INVDNN { get; set; }
            public string PartNumber { get; set; }
            public string NhaMay { get; set; }
            public string BienSoXe { get; set; }
            public string NgayKeHoach { get; set; }
            public string cutot { get; set; }
            public string cute { get; set; }
            public string intemdhl { get; set; }
        }
        /// <summary>
        /// Dashboard figures from getExportStatus. The hp_Total, hp_ExpYesterday, hp_ExpToday,
        /// hp_InToday and hp_InYesterday values come from table 1 and the rest from table 0.
        /// </summary>
        public class exportStatus
        {
            public string bn_Total_pcs { get; set; }
            public string bn_Total_kgs { get; set; }
            public string hp_Total_pcs { get; set; }
            public string hp_Total_kgs { get; set; }
            public string bn_Include_skid { get; set; }
            public string bn_Include_carton { get; set; }
            public string bn_Mawb_pcs { get; set; }
            public string bn_Mawb_kgs { get; set; }
            public string bn_Volume_cbm { get; set; }
            public string bn_ExpYesterday_pcs { get; set; }
            public string bn_ExpYesterday_kgs { get; set; }
            public string bn_ExpToday_pcs { get; set; }
            public string bn_ExpToday_kgs { get; set; }
            public string hp_ExpYesterday_pcs { get; set; }
            public string hp_ExpYesterday_kgs { get; set; }
            public string hp_ExpToday_pcs { get; set; }
            public string hp_ExpToday_kgs { get; set; }
            public string dravario_pcs { get; set; }
            public string dravario_kgs { get; set; }
            public string agi_pcs { get; set; }
            public string agi_kgs { get; set; }
            public string sck_pcs { get; set; }
            public string sck_kgs { get; set; }
            public string ei_pcs { get; set; }
            public string ei_kgs { get; set; }
            public string pt_pcs { get; set; }
            public string pt_kgs { get; set; }
            public string bn_InYesterday_pcs { get; set; }
            public string bn_InYesterday_kgs { get; set; }
            public string hp_InYesterday_pcs { get; set; }
            public string hp_InYesterday_kgs { get; set; }
            public string bn_InToday_pcs { get; set; }
            public string bn_InToday_kgs { get; set; }
            public string hp_InToday_pcs { get; set; }
            public string hp_InToday_kgs { get; set; }
            public string google_pcs { get; set; }
            public string google_kgs { get; set; }
            public string efl_kgs { get; set; }
            public string efl_pcs { get; set; }
            public string apx_kgs { get; set; }
            public string apx_pcs { get; set; }

        }
        /// <summary>
        /// Input of ChangeStatus: the MAWB and the status value passed to WebStatus.
        /// </summary>
        public class completeDetails
        {
            public string mawb { get; set; }
            public string status { get; set; }
        }

        /// <summary>
        /// Yesterday's export and import figures from row 0 of table 0 in getSanLuong.
        /// </summary>
        public class sanLuongNgayHomQua
        {
            public string bn_expyesterday_pcs { get; set; }
            public string bn_expyesterday_kgs { get; set; }
            public string hp_expyesterday_pcs { get; set; }
            public string hp_expyesterday_kgs { get; set; }
            public string bn_inyesterday_pcs { get; set; }
            public string bn_inyesterday_kgs { get; set; }
            public string hp_inyesterday_pcs { get; set; }
            public string hp_inyesterday_kgs { get; set; }
        }
        /// <summary>
        /// One monthly row from table 1 in getSanLuong; Kho is the only trimmed value.
        /// </summary>
        public class sanLuongThang
        {
            public string Thang { get; set; }
            public string SoKien { get; set; }
            public string TrongLuong { get; set; }
            public string Kho { get; set; }
        }
        /// <summary>
        /// Groups the three result types that getSaiViTri, getKiemTon and getSaiSoKien return
        /// separately.
        /// </summary>
        public class TrangThaiKhac
        {
            public IXROLIX.QuanLyHangXuat.SaiVitri SaiVitri { get; set; }
            public IXROLIX.QuanLyHangXuat.KiemTon KiemTon { get; set; }
            public IXROLIX.QuanLyHangXuat.SaiSoKien SaiSoKien { get; set; }
        }
        /// <summary>
        /// Value of the Vitri column from WebDemViTriSai, or null when no row came back.
        /// </summary>
        public class SaiVitri
        {
            public string saiVT { get; set; }
        }
        /// <summary>
        /// Values from Web_GetKiemTon, or "Sai" in both fields when the table is empty.
        /// </summary>
        public class KiemTon
        {
            public string GioKiem { get; set; }
            public string GhiChu { get; set; }
        }
        /// <summary>
        /// dnnsai is a row count; dnnkhacvitri is the second element of DnnCheck.dsdnnc.
        /// </summary>
        public class SaiSoKien
        {
            public int dnnsai { get; set; }
            public string dnnkhacvitri { get; set; }
        }
        public class notification
        {
            public string noti_id { get; set; }
            public string noti_content { get; set; }
            public string noti_type { get; set; }
        }

        /// <summary>
        /// Both fields are initialised, so callers outside group 1 still receive an object and an
        /// empty array.
        /// </summary>
        public class SanLuong
        {
            public IXROLIX.QuanLyHangXuat.sanLuongNgayHomQua slnhq = new IXROLIX.QuanLyHangXuat.sanLuongNgayHomQua();
            public System.Collections.Generic.List<IXROLIX.QuanLyHangXuat.sanLuongThang> slt = new System.Collections.Generic.List<IXROLIX.QuanLyHangXuat.sanLuongThang>();
        }
        /// <summary>
        /// No initialisers. listAllExport sets all eight lists only past its group gate, so the
        /// early return sends nulls.
        /// </summary>
        public class GetAllExport
        {
            public System.Collections.Generic.List<HangXuatBooking> Booking { get; set; }
            public System.Collections.Generic.List<HangXuatPreAccept> PreAccept { get; set; }
            public System.Collections.Generic.List<HangXuatAccepted> Accepted { get; set; }
            public System.Collections.Generic.List<HangXuatLoadingOnTruck> LoadingOnTruck { get; set; }
            public System.Collections.Generic.List<HangXuatTruckingToNBA> TruckingToNBA { get; set; }
            public System.Collections.Generic.List<HangXuatAirPort> AirPort { get; set; }
            public System.Collections.Generic.List<HangXuatComplete> Complete { get; set; }
            public System.Collections.Generic.List<HangXuatPlan> Plan { get; set; }
        }

        /// <summary>
        /// One report row from Web_S_BaoCaoHangXuat, all trimmed strings.
        /// </summary>
        public class BaoCaoHangXuat
        {
            public string SoMaWB { get; set; }
            public string SoKien { get; set; }
            public string TrongLuong { get; set; }
            public string ChuyenBay { get; set; }
            public string NgayBayBK { get; set; }
            public string TenHang { get; set; }
            public string BKSXeXuat { get; set; }
            public string NgayXuat { get; set; }
            public string GioXuat { get; set; }
            public string MaPV { get; set; }
            public string FWD { get; set; }
        }
        /// <summary>
        /// HAWB-level booking row from mode "0" of Web_s_quanlyhangxuat_booking.
        /// </summary>
        public class reMAWB
        {
            public string HAWB { get; set; }
            public string DestHAWB { get; set; }
            public string DO_DNN { get; set; }
            public string ModelNo { get; set; }
            public string EST_GW { get; set; }
            public string EST_PCS { get; set; }
            public string EST_VOL { get; set; }
            public string CNEE { get; set; }
            public string SHIPPER { get; set; }
            public string COMMODITY { get; set; }
            public string SoKien { get; set; }
            public string TrongLuong { get; set; }
            public string PO { get; set; }
            public string DestTRANSIT { get; set; }
            public string CIPL { get; set; }

        }
        /// <summary>
        /// Label row from mode "1". EST_PCS_HAWB is the per-HAWB piece count that ReLabelMAWBDHL
        /// parses to decide how many labels each HAWB gets, and EST_PCSTotal is the figure printed
        /// as the total pieces.
        /// </summary>
        public class IntemLabel
        {
            public string AirlinesName { get; set; }
            public string MAWB { get; set; }
            public string HAWB { get; set; }
            public string DestHAWB { get; set; }
            public string DestMAWB { get; set; }
            public string DestTRANSIT { get; set; }
            public string EST_PCS { get; set; }
            public string EST_PCSTotal { get; set; }
            public string FWD { get; set; }
            public string PO { get; set; }
            public string IATADesignator { get; set; }
            public string EST_PCS_HAWB { get; set; }
        }

        /// <summary>
        /// Body of InputChuyenBay. items is initialised, so a post without it loops zero times.
        /// </summary>
        public class listAirline_AWB
        {
            public System.Collections.Generic.List<Airline_AWB> items { set; get; } = new System.Collections.Generic.List<Airline_AWB>();
        }
        /// <summary>
        /// One row of the airline table. ID is filled on reads; on insert InputChuyenBay passes ""
        /// in its place.
        /// </summary>
        public class Airline_AWB
        {
            public string ID { get; set; }
            public string DauAWB { get; set; }
            public string AirlinesName { get; set; }
            public string IATADesignator { get; set; }
            public string ICAODesignator { get; set; }
            public string _CountryTerritory { get; set; }
            public string HienThi { get; set; }
        }

        /// <summary>
        /// One dimension row from Web_s_candim for reListMAWB.
        /// </summary>
        public class ChiTietMAWB
        {
            public string SoDNN { get; set; }
            public string SoHAWB { get; set; }
            public string NgayGioNhap { get; set; }
            public string NgayCanThucTe { get; set; }
            public string SoShipment { get; set; }
            public string KienSo { get; set; }
            public string KichThuoc { get; set; }
            public string SoKien { get; set; }
            public string TrongLuong { get; set; }
            public string ViTri { get; set; }
            public string FWD { get; set; }
            public string GhiChuDNN { get; set; }

        }
        /// <summary>
        /// One planning row from Web_s_kehoach_list for reListKeHoach.
        /// </summary>
        public class ChiTietKeHoachBooking
        {
            public string SoMawb { get; set; }
            public string SoHawb { get; set; }
            public string SoShipment { get; set; }
            public string KichThuoc { get; set; }
            public string SoKien { get; set; }
            public string TrongLuong { get; set; }
            public string ViTri { get; set; }
            public string FWD { get; set; }
            public string GhiChuDNN { get; set; }
            public string SoDNN { get; set; }
            public string NgayNhap { get; set; }
            public string GioNhap { get; set; }
            public string NgayGioCanXong { get; set; }
            public string barcode_id { get; set; }
            public string InTemDRAVARIO { get; set; }
            public string Kien { get; set; }
        }
    }
}

/*
 * Exposes export-cargo tracking data to browser script through static [WebMethod] page methods,
 * and the page does no work of its own on load. Each data method creates a fresh Pr object, often
 * calls one of its setup methods with a mode string and request values, and passes its pname and
 * pvalue with a routine name and HamDungChung._connectionStringCARGO to the shared static siud
 * helper. Reads go through ScripSIUD and the two writes through UpdateSIUD. The returned DataSet
 * is consumed by table position and column name into the nested DTO classes, which ASP.NET
 * serializes to JSON under their public member names. Several methods read WUGroupName, WUGroup or
 * WebUID from the session, so callers need a session holding those keys.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.Services;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using IXROLIX.cs;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web.Script.Services;


namespace IXROLIX
{
    public partial class QuanLyHangXuatKhachHang : System.Web.UI.Page
    {
        private string io = "";
        private int demvsip = 0;
        private int demnb = 0;
        private int demyp = 0;

        private int demtongvsip = 0;
        private int demtongnb = 0;
        private int demtongyp = 0;
        private string diadiem = "";

        /// <summary>
        /// Static [WebMethod] members can reach only static state, so the helper they share lives
        /// in a static field created once per application domain, and every concurrent request uses
        /// this same instance. LoadThongKeHangXuatNgay is the one method that builds its own local
        /// SIUD instead.
        /// </summary>
        private static SIUD siud = new SIUD();

        /// <summary>
        /// Nothing runs here. All data reaches the page through the static web methods below, which
        /// cannot touch page instance state.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Holds one row of Web_S_QuanLyHangXuat_CheckMAWB as returned by ReDocMAWB: five *Check
        /// values, five NV* values, five NgayGio* values and five FullName* values, all untrimmed
        /// text from columns of exactly the same names. The property names are the JSON keys the
        /// script sees, while the column names live as separate string literals in ReDocMAWB, so a
        /// rename on either side must be mirrored by hand.
        /// </summary>
        public class CheckMAWB
        {
            public string inLabelCheck { get; set; }
            public string danTemCheck { get; set; }
            public string scanPOCheck { get; set; }
            public string toKhaiCheck { get; set; }
            public string issueDocCheck { get; set; }

            /// <summary>
            /// NVIssuaDoc is spelled the same way as its column; both spellings must stay in step.
            /// </summary>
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

            /// <summary>
            /// The FullName* values arrive as separate columns and are not derived from the NV*
            /// values on the server.
            /// </summary>
            public string FullName1 { get; set; }
            public string FullName2 { get; set; }
            public string FullName3 { get; set; }
            public string FullName4 { get; set; }
            public string FullName5 { get; set; }
        }

        /// <summary>
        /// Single-member row for getHangXuatFWD, filled with the trimmed FWD column of table 0.
        /// </summary>
        public class HangXuatFWD
        {
            public string FWD { get; set; }
        }

        /// <summary>
        /// One monthly row in the yearly result of LoadThongKeHangXuatNam and LoadThongKeHangXuat.
        /// Every value is kept as trimmed text, so numeric columns such as SoKien and TrongLuong
        /// reach the client as JSON strings, not numbers.
        /// </summary>
        public class exp_export_year
        {
            /// <summary>
            /// Filled from the column named thang, while the JSON key is month.
            /// </summary>
            public string month { get; set; }
            public string SoKien { get; set; }
            public string TrongLuong { get; set; }
            public string Makho { get; set; }
            public string KhachHang { get; set; }
            public string FWD { get; set; }
        }
        /// <summary>
        /// One daily row. LoadThongKeHangXuatNgay fills it from table 0 and LoadThongKeHangXuat
        /// from table 2, using the same column names in both.
        /// </summary>
        public class exptoday_export
        {
            public string Pcs { get; set; }
            public string Gw { get; set; }
            /// <summary>
            /// Read from the column MaKho; the lower-case k exists only on this side.
            /// </summary>
            public string Makho { get; set; }
            public string KhachHang { get; set; }
            public string FWD { get; set; }
        }

        /// <summary>
        /// Pairs a KhachHang value with an FWD value from table 1 of
        /// WEB_S_QuanLyHangXuat_ThongKeSanLuong.
        /// </summary>
        public class exp_FWDS
        {
            public string KhachHang { get; set; }
            /// <summary>
            /// Filled from the column FWD, but the property, and so the JSON key, is FWDS.
            /// </summary>
            public string FWDS { get; set; }
        }

        /// <summary>
        /// Combined result for the two yearly statistics methods. The three lists are public fields
        /// with initializers rather than properties, so none is ever null even when a method leaves
        /// one unassigned. LoadThongKeHangXuatNam never sets exptoday, which therefore serializes
        /// as an empty array.
        /// </summary>
        public class allExptoday_export
        {
            /// <summary>
            /// The serializer writes public fields as well as properties, so these field names are
            /// the JSON keys.
            /// </summary>
            public List<exptoday_export> exptoday = new List<exptoday_export>();
            public List<exp_export_year> expyear = new List<exp_export_year>();
            public List<exp_FWDS> exp_FWDs = new List<exp_FWDS>();
        }

        /// <summary>
        /// Returns the eight stage lists for the session's WUGroupName in one call.
        /// Web_S_QuanLyHangXuat_KhachHang must return tables 0 to 7 in the order Booking,
        /// PreAccept, Accepted, LoadingOnTruck, TruckingToNBA, AirPort, Complete, Plan. Each table
        /// is mapped row by row into its own list, and every list is created before the query runs.
        /// An empty result therefore still yields eight empty arrays.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static GetAllExport listAllExport()
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            GetAllExport allExport = new GetAllExport();
            List<HangXuatBooking> listHangXuatBooking = new List<HangXuatBooking>();
            List<HangXuatPreAccept> listHangXuatPreAccept = new List<HangXuatPreAccept>();
            List<HangXuatAccepted> listHangXuatAccepted = new List<HangXuatAccepted>();
            List<HangXuatLoadingOnTruck> listHangXuatLoadingOnTruck = new List<HangXuatLoadingOnTruck>();
            List<HangXuatTruckingToNBA> listHangXuatTruckingToNBA = new List<HangXuatTruckingToNBA>();
            List<HangXuatAirPort> listHangXuatAirPort = new List<HangXuatAirPort>();
            List<HangXuatComplete> listHangXuatComplete = new List<HangXuatComplete>();
            List<HangXuatPlan> listHangXuatPlan = new List<HangXuatPlan>();
            String WUGroupName = "";
            // The session must hold WUGroupName. A missing key gives null here, and ToString then
            // throws NullReferenceException before any query runs.
            WUGroupName = HttpContext.Current.Session["WUGroupName"].ToString();
            // Mode "0" plus the group name is the whole input. getHangXuatFWD prepares exactly the
            // same parameters for a different routine.
            pr.QuanLyHangXuat("0", WUGroupName);
            // Read methods that call a Pr setup method pass "swp" here, while those that call none
            // pass "s".
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangXuat_KhachHang", "swp", pr.pname, pr.pvalue);
            // Only a DataSet with no tables at all is treated as empty. Once at least one table
            // exists, the code below reads Tables[1] through Tables[7] without checking
            // Tables.Count. A result with three tables, for example, throws
            // IndexOutOfRangeException at Tables[3] instead of returning partial lists.
            if (ds.Tables.Count != 0)
            {
                // Table 0 fills Booking. Each field reads a column by name, and a missing column
                // makes the DataRow indexer throw ArgumentException, so column renames in the
                // routine must be mirrored here.
                if (ds.Tables[0].Rows.Count != 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // pcs and gw are parsed, not copied. A NULL column becomes DBNull, whose
                        // ToString is the empty string, and Int32.Parse or float.Parse then throws
                        // FormatException, which aborts the whole call. For example, pcs " 12 "
                        // trims to "12" and becomes 12. gw "350.5" becomes 350.5 only under a
                        // culture whose decimal separator is a dot, because float.Parse uses the
                        // current culture. Date and cutoff columns are copied with ToString alone,
                        // so their text follows the column type and the server culture.
                        listHangXuatBooking.Add(new HangXuatBooking
                        {
                            mawbBooking = ds.Tables[0].Rows[i]["mawb"].ToString().Trim(),
                            pcsBooking = Int32.Parse(ds.Tables[0].Rows[i]["pcs"].ToString().Trim()),
                            gwBooking = float.Parse(ds.Tables[0].Rows[i]["gw"].ToString().Trim()),
                            flightNoBooking = ds.Tables[0].Rows[i]["flightNo"].ToString().Trim(),
                            flightDateTimeBooking = ds.Tables[0].Rows[i]["flightDateTime"].ToString(),
                            cutotBooking = ds.Tables[0].Rows[i]["cutot"].ToString(),
                            cuteBooking = ds.Tables[0].Rows[i]["cute"].ToString(),
                            fwdBooking = ds.Tables[0].Rows[i]["fwd"].ToString().Trim(),
                            warehouseBooking = ds.Tables[0].Rows[i]["warehouse"].ToString().Trim()
                        });
                    }
                }

                // Table 1 fills PreAccept under the same pcs and gw parsing rules. It adds dest,
                // sliDateTime, numberPlate, exportDateTime and remark columns that the booking
                // table lacks.
                if (ds.Tables[1].Rows.Count != 0)
                {
                    for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                    {
                        listHangXuatPreAccept.Add(new HangXuatPreAccept
                        {
                            mawbPreAccept = ds.Tables[1].Rows[i]["mawb"].ToString().Trim(),
                            pcsPreAccept = Int32.Parse(ds.Tables[1].Rows[i]["pcs"].ToString().Trim()),
                            gwPreAccept = float.Parse(ds.Tables[1].Rows[i]["gw"].ToString().Trim()),
                            flightNoPreAccept = ds.Tables[1].Rows[i]["flightNo"].ToString().Trim(),
                            flightDateTimePreAccept = ds.Tables[1].Rows[i]["flightDateTime"].ToString(),
                            destPreAccept = ds.Tables[1].Rows[i]["dest"].ToString().Trim(),
                            sliDateTimePreAccept = ds.Tables[1].Rows[i]["sliDateTime"].ToString(),
                            numberPlatePreAccept = ds.Tables[1].Rows[i]["numberPlate"].ToString().Trim(),
                            exportDateTimePreAccept = ds.Tables[1].Rows[i]["exportDateTime"].ToString(),
                            fwdPreAccept = ds.Tables[1].Rows[i]["fwd"].ToString().Trim(),
                            remarkPreAccept = ds.Tables[1].Rows[i]["remark"].ToString().Trim(),
                            cutotPreAccept = ds.Tables[1].Rows[i]["cutot"].ToString(),
                            cutePreAccept = ds.Tables[1].Rows[i]["cute"].ToString(),
                            warehousePreAccept = ds.Tables[1].Rows[i]["warehouse"].ToString().Trim()
                        });
                    }
                }

                // Table 2 fills Accepted. Its dest column goes into destPreAccepted, and it also
                // carries DuyetCoDOC, DuyetGiaoDoc and the five *Check columns that tables 3 to 6
                // read as well.
                if (ds.Tables[2].Rows.Count != 0)
                {
                    for (int i = 0; i < ds.Tables[2].Rows.Count; i++)
                    {
                        listHangXuatAccepted.Add(new HangXuatAccepted
                        {
                            mawbAccepted = ds.Tables[2].Rows[i]["mawb"].ToString().Trim(),
                            pcsAccepted = Int32.Parse(ds.Tables[2].Rows[i]["pcs"].ToString().Trim()),
                            gwAccepted = float.Parse(ds.Tables[2].Rows[i]["gw"].ToString().Trim()),
                            flightNoAccepted = ds.Tables[2].Rows[i]["flightNo"].ToString().Trim(),
                            flightDateTimeAccepted = ds.Tables[2].Rows[i]["flightDateTime"].ToString(),
                            destPreAccepted = ds.Tables[2].Rows[i]["dest"].ToString().Trim(),
                            sliDateTimeAccepted = ds.Tables[2].Rows[i]["sliDateTime"].ToString(),
                            numberPlateAccepted = ds.Tables[2].Rows[i]["numberPlate"].ToString().Trim(),
                            exportDateTimeAccepted = ds.Tables[2].Rows[i]["exportDateTime"].ToString(),
                            fwdAccepted = ds.Tables[2].Rows[i]["fwd"].ToString().Trim(),
                            remarkAccepted = ds.Tables[2].Rows[i]["remark"].ToString().Trim(),
                            cutotAccepted = ds.Tables[2].Rows[i]["cutot"].ToString(),
                            cuteAccepted = ds.Tables[2].Rows[i]["cute"].ToString(),
                            warehouseAccepted = ds.Tables[2].Rows[i]["warehouse"].ToString().Trim(),
                            DuyetCoDOC = ds.Tables[2].Rows[i]["DuyetCoDOC"].ToString().Trim(),
                            DuyetGiaoDoc = ds.Tables[2].Rows[i]["DuyetGiaoDoc"].ToString().Trim(),
                            inLabelCheck = ds.Tables[2].Rows[i]["inLabelCheck"].ToString().Trim(),
                            danTemCheck = ds.Tables[2].Rows[i]["danTemCheck"].ToString().Trim(),
                            scanPOCheck = ds.Tables[2].Rows[i]["scanPOCheck"].ToString().Trim(),
                            toKhaiCheck = ds.Tables[2].Rows[i]["toKhaiCheck"].ToString().Trim(),
                            issueDocCheck = ds.Tables[2].Rows[i]["issueDocCheck"].ToString().Trim()
                        });
                    }
                }

                // Table 3 fills LoadingOnTruck from the same column set as table 2; only the
                // target property names differ.
                if (ds.Tables[3].Rows.Count != 0)
                {
                    for (int i = 0; i < ds.Tables[3].Rows.Count; i++)
                    {
                        listHangXuatLoadingOnTruck.Add(new HangXuatLoadingOnTruck
                        {
                            mawbLoadingOnTruck = ds.Tables[3].Rows[i]["mawb"].ToString().Trim(),
                            pcsLoadingOnTruck = Int32.Parse(ds.Tables[3].Rows[i]["pcs"].ToString().Trim()),
                            gwLoadingOnTruck = float.Parse(ds.Tables[3].Rows[i]["gw"].ToString().Trim()),
                            flightNoLoadingOnTruck = ds.Tables[3].Rows[i]["flightNo"].ToString().Trim(),
                            flightDateTimeLoadingOnTruck = ds.Tables[3].Rows[i]["flightDateTime"].ToString(),
                            destLoadingOnTruck = ds.Tables[3].Rows[i]["dest"].ToString().Trim(),
                            sliDateTimeLoadingOnTruck = ds.Tables[3].Rows[i]["sliDateTime"].ToString(),
                            numberPlateLoadingOnTruck = ds.Tables[3].Rows[i]["numberPlate"].ToString().Trim(),
                            exportDateTimeLoadingOnTruck = ds.Tables[3].Rows[i]["exportDateTime"].ToString(),
                            fwdLoadingOnTruck = ds.Tables[3].Rows[i]["fwd"].ToString().Trim(),
                            remarkLoadingOnTruck = ds.Tables[3].Rows[i]["remark"].ToString().Trim(),
                            cutotLoadingOnTruck = ds.Tables[3].Rows[i]["cutot"].ToString(),
                            cuteLoadingOnTruck = ds.Tables[3].Rows[i]["cute"].ToString(),
                            warehouseLoadingOnTruck = ds.Tables[3].Rows[i]["warehouse"].ToString().Trim(),
                            DuyetCoDOC = ds.Tables[3].Rows[i]["DuyetCoDOC"].ToString().Trim(),
                            DuyetGiaoDoc = ds.Tables[3].Rows[i]["DuyetGiaoDoc"].ToString().Trim(),
                            inLabelCheck = ds.Tables[3].Rows[i]["inLabelCheck"].ToString().Trim(),
                            danTemCheck = ds.Tables[3].Rows[i]["danTemCheck"].ToString().Trim(),
                            scanPOCheck = ds.Tables[3].Rows[i]["scanPOCheck"].ToString().Trim(),
                            toKhaiCheck = ds.Tables[3].Rows[i]["toKhaiCheck"].ToString().Trim(),
                            issueDocCheck = ds.Tables[3].Rows[i]["issueDocCheck"].ToString().Trim()
                        });
                    }
                }

                // Table 4 fills TruckingToNBA, again from the table 2 column set.
                if (ds.Tables[4].Rows.Count != 0)
                {
                    for (int i = 0; i < ds.Tables[4].Rows.Count; i++)
                    {
                        listHangXuatTruckingToNBA.Add(new HangXuatTruckingToNBA
                        {
                            mawbTruckingToNBA = ds.Tables[4].Rows[i]["mawb"].ToString().Trim(),
                            pcsTruckingToNBA = Int32.Parse(ds.Tables[4].Rows[i]["pcs"].ToString().Trim()),
                            gwTruckingToNBA = float.Parse(ds.Tables[4].Rows[i]["gw"].ToString().Trim()),
                            flightNoTruckingToNBA = ds.Tables[4].Rows[i]["flightNo"].ToString().Trim(),
                            flightDateTimeTruckingToNBA = ds.Tables[4].Rows[i]["flightDateTime"].ToString(),
                            destTruckingToNBA = ds.Tables[4].Rows[i]["dest"].ToString().Trim(),
                            sliDateTimeTruckingToNBA = ds.Tables[4].Rows[i]["sliDateTime"].ToString(),
                            numberPlateTruckingToNBA = ds.Tables[4].Rows[i]["numberPlate"].ToString().Trim(),
                            exportDateTimeTruckingToNBA = ds.Tables[4].Rows[i]["exportDateTime"].ToString(),
                            fwdTruckingToNBA = ds.Tables[4].Rows[i]["fwd"].ToString().Trim(),
                            remarkTruckingToNBA = ds.Tables[4].Rows[i]["remark"].ToString().Trim(),
                            cutotTruckingToNBA = ds.Tables[4].Rows[i]["cutot"].ToString(),
                            cuteTruckingToNBA = ds.Tables[4].Rows[i]["cute"].ToString(),
                            warehouseTruckingToNBA = ds.Tables[4].Rows[i]["warehouse"].ToString().Trim(),
                            DuyetCoDOC = ds.Tables[4].Rows[i]["DuyetCoDOC"].ToString().Trim(),
                            DuyetGiaoDoc = ds.Tables[4].Rows[i]["DuyetGiaoDoc"].ToString().Trim(),
                            inLabelCheck = ds.Tables[4].Rows[i]["inLabelCheck"].ToString().Trim(),
                            danTemCheck = ds.Tables[4].Rows[i]["danTemCheck"].ToString().Trim(),
                            scanPOCheck = ds.Tables[4].Rows[i]["scanPOCheck"].ToString().Trim(),
                            toKhaiCheck = ds.Tables[4].Rows[i]["toKhaiCheck"].ToString().Trim(),
                            issueDocCheck = ds.Tables[4].Rows[i]["issueDocCheck"].ToString().Trim()
                        });
                    }
                }

                // Table 5 fills AirPort from the table 2 column set.
                if (ds.Tables[5].Rows.Count != 0)
                {
                    for (int i = 0; i < ds.Tables[5].Rows.Count; i++)
                    {
                        listHangXuatAirPort.Add(new HangXuatAirPort
                        {
                            mawbAirPort = ds.Tables[5].Rows[i]["mawb"].ToString(),
                            pcsAirPort = Int32.Parse(ds.Tables[5].Rows[i]["pcs"].ToString().Trim()),
                            gwAirPort = float.Parse(ds.Tables[5].Rows[i]["gw"].ToString().Trim()),
                            flightNoAirPort = ds.Tables[5].Rows[i]["flightNo"].ToString().Trim(),
                            flightDateTimeAirPort = ds.Tables[5].Rows[i]["flightDateTime"].ToString(),
                            destAirPort = ds.Tables[5].Rows[i]["dest"].ToString().Trim(),
                            sliDateTimeAirPort = ds.Tables[5].Rows[i]["sliDateTime"].ToString(),
                            numberPlateAirPort = ds.Tables[5].Rows[i]["numberPlate"].ToString().Trim(),
                            exportDateTimeAirPort = ds.Tables[5].Rows[i]["exportDateTime"].ToString(),
                            fwdAirPort = ds.Tables[5].Rows[i]["fwd"].ToString().Trim(),
                            remarkAirPort = ds.Tables[5].Rows[i]["remark"].ToString().Trim(),
                            cutotAirPort = ds.Tables[5].Rows[i]["cutot"].ToString(),
                            cuteAirPort = ds.Tables[5].Rows[i]["cute"].ToString(),
                            warehouseAirPort = ds.Tables[5].Rows[i]["warehouse"].ToString().Trim(),
                            DuyetCoDOC = ds.Tables[5].Rows[i]["DuyetCoDOC"].ToString().Trim(),
                            DuyetGiaoDoc = ds.Tables[5].Rows[i]["DuyetGiaoDoc"].ToString().Trim(),
                            inLabelCheck = ds.Tables[5].Rows[i]["inLabelCheck"].ToString().Trim(),
                            danTemCheck = ds.Tables[5].Rows[i]["danTemCheck"].ToString().Trim(),
                            scanPOCheck = ds.Tables[5].Rows[i]["scanPOCheck"].ToString().Trim(),
                            toKhaiCheck = ds.Tables[5].Rows[i]["toKhaiCheck"].ToString().Trim(),
                            issueDocCheck = ds.Tables[5].Rows[i]["issueDocCheck"].ToString().Trim()
                        });
                    }
                }

                // Table 6 fills Complete from the same column set as tables 2 to 5.
                if (ds.Tables[6].Rows.Count != 0)
                {
                    for (int i = 0; i < ds.Tables[6].Rows.Count; i++)
                    {
                        listHangXuatComplete.Add(new HangXuatComplete
                        {
                            mawbComplete = ds.Tables[6].Rows[i]["mawb"].ToString().Trim(),
                            pcsComplete = Int32.Parse(ds.Tables[6].Rows[i]["pcs"].ToString().Trim()),
                            gwComplete = float.Parse(ds.Tables[6].Rows[i]["gw"].ToString().Trim()),
                            flightNoComplete = ds.Tables[6].Rows[i]["flightNo"].ToString().Trim(),
                            flightDateTimeComplete = ds.Tables[6].Rows[i]["flightDateTime"].ToString(),
                            destComplete = ds.Tables[6].Rows[i]["dest"].ToString().Trim(),
                            sliDateTimeComplete = ds.Tables[6].Rows[i]["sliDateTime"].ToString(),
                            numberPlateComplete = ds.Tables[6].Rows[i]["numberPlate"].ToString().Trim(),
                            exportDateTimeComplete = ds.Tables[6].Rows[i]["exportDateTime"].ToString(),
                            fwdComplete = ds.Tables[6].Rows[i]["fwd"].ToString().Trim(),
                            remarkComplete = ds.Tables[6].Rows[i]["remark"].ToString().Trim(),
                            cutotComplete = ds.Tables[6].Rows[i]["cutot"].ToString(),
                            cuteComplete = ds.Tables[6].Rows[i]["cute"].ToString(),
                            warehouseComplete = ds.Tables[6].Rows[i]["warehouse"].ToString().Trim(),
                            DuyetCoDOC = ds.Tables[6].Rows[i]["DuyetCoDOC"].ToString().Trim(),
                            DuyetGiaoDoc = ds.Tables[6].Rows[i]["DuyetGiaoDoc"].ToString().Trim(),
                            inLabelCheck = ds.Tables[6].Rows[i]["inLabelCheck"].ToString().Trim(),
                            danTemCheck = ds.Tables[6].Rows[i]["danTemCheck"].ToString().Trim(),
                            scanPOCheck = ds.Tables[6].Rows[i]["scanPOCheck"].ToString().Trim(),
                            toKhaiCheck = ds.Tables[6].Rows[i]["toKhaiCheck"].ToString().Trim(),
                            issueDocCheck = ds.Tables[6].Rows[i]["issueDocCheck"].ToString().Trim()
                        });
                    }
                }

                // Table 7 fills Plan from a wider set of columns. Unlike tables 0 to 6, nothing
                // here is parsed: EST_PCS, EST_GW, SoKien and the rest stay trimmed text, so a
                // NULL in any of them becomes "" instead of throwing.
                if (ds.Tables[7].Rows.Count != 0)
                {
                    for (int i = 0; i < ds.Tables[7].Rows.Count; i++)
                    {
                        listHangXuatPlan.Add(new HangXuatPlan
                        {
                            MAWB = ds.Tables[7].Rows[i]["MAWB"].ToString().Trim(),
                            SoKien = ds.Tables[7].Rows[i]["SoKien"].ToString().Trim(),
                            FLT_No = ds.Tables[7].Rows[i]["FLT_No"].ToString().Trim(),
                            FLT_Date = ds.Tables[7].Rows[i]["FLT_Date"].ToString().Trim(),
                            FLT_Time = ds.Tables[7].Rows[i]["FLT_Time"].ToString().Trim(),
                            DestMAWB = ds.Tables[7].Rows[i]["DestMAWB"].ToString().Trim(),
                            DestHAWB = ds.Tables[7].Rows[i]["DestHAWB"].ToString().Trim(),
                            DestTRANSIT = ds.Tables[7].Rows[i]["DestTRANSIT"].ToString().Trim(),
                            EST_PCS = ds.Tables[7].Rows[i]["EST_PCS"].ToString().Trim(),
                            EST_GW = ds.Tables[7].Rows[i]["EST_GW"].ToString().Trim(),
                            EST_VOL = ds.Tables[7].Rows[i]["EST_VOL"].ToString().Trim(),
                            DO_DNN = ds.Tables[7].Rows[i]["DO_DNN"].ToString().Trim(),
                            SHIPPER = ds.Tables[7].Rows[i]["SHIPPER"].ToString().Trim(),
                            COMMODITY = ds.Tables[7].Rows[i]["COMMODITY"].ToString().Trim(),
                            ATA_DATETIME = ds.Tables[7].Rows[i]["ATA_DATETIME"].ToString().Trim(),
                            FWD = ds.Tables[7].Rows[i]["FWD"].ToString().Trim(),
                            REMARK = ds.Tables[7].Rows[i]["REMARK"].ToString().Trim(),
                            CNEE = ds.Tables[7].Rows[i]["CNEE"].ToString().Trim(),
                            PO = ds.Tables[7].Rows[i]["PO"].ToString().Trim(),
                            HAWB = ds.Tables[7].Rows[i]["HAWB"].ToString().Trim(),
                            ModelNo = ds.Tables[7].Rows[i]["ModelNo"].ToString().Trim(),
                            CIPL = ds.Tables[7].Rows[i]["CIPL"].ToString().Trim(),
                            TrongLuong = ds.Tables[7].Rows[i]["TrongLuong"].ToString().Trim(),
                            MaTheoDoi = ds.Tables[7].Rows[i]["MaTheoDoi"].ToString().Trim(),
                            warehouse = ds.Tables[7].Rows[i]["warehouse"].ToString().Trim(),
                            inLabelCheck = ds.Tables[7].Rows[i]["inLabelCheck"].ToString().Trim(),
                            danTemCheck = ds.Tables[7].Rows[i]["danTemCheck"].ToString().Trim(),
                            scanPOCheck = ds.Tables[7].Rows[i]["scanPOCheck"].ToString().Trim(),
                            toKhaiCheck = ds.Tables[7].Rows[i]["toKhaiCheck"].ToString().Trim(),
                            issueDocCheck = ds.Tables[7].Rows[i]["issueDocCheck"].ToString().Trim(),
                            OneHand = ds.Tables[7].Rows[i]["OneHand"].ToString().Trim(),
                            INVDNN = ds.Tables[7].Rows[i]["INVDNN"].ToString().Trim(),
                            PartNumber = ds.Tables[7].Rows[i]["PartNumber"].ToString().Trim(),
                            NhaMay = ds.Tables[7].Rows[i]["NhaMay"].ToString().Trim(),
                            BienSoXe = ds.Tables[7].Rows[i]["BienSoXe"].ToString().Trim(),
                            NgayKeHoach = ds.Tables[7].Rows[i]["NgayKeHoach"].ToString().Trim(),
                            cutot = ds.Tables[7].Rows[i]["cutot"].ToString().Trim(),
                            cute = ds.Tables[7].Rows[i]["cute"].ToString().Trim()
                        });
                    }
                }
            }

            // The lists are assigned whether or not their tables had rows, so the JSON always
            // carries all eight arrays.
            allExport.Booking = listHangXuatBooking;
            allExport.PreAccept = listHangXuatPreAccept;
            allExport.Accepted = listHangXuatAccepted;
            allExport.LoadingOnTruck = listHangXuatLoadingOnTruck;
            allExport.TruckingToNBA = listHangXuatTruckingToNBA;
            allExport.AirPort = listHangXuatAirPort;
            allExport.Complete = listHangXuatComplete;
            allExport.Plan = listHangXuatPlan;

            return allExport;
        }

        /// <summary>
        /// One row of table 0 of Web_S_QuanLyHangXuat_KhachHang. pcsBooking and gwBooking are the
        /// only typed members and serialize as JSON numbers. Every member name carries the Booking
        /// suffix and is the key client script reads.
        /// </summary>
        public class HangXuatBooking
        {
            public string mawbBooking { get; set; }
            public int pcsBooking { get; set; }
            public float gwBooking { get; set; }
            public string flightNoBooking { get; set; }
            /// <summary>
            /// Holds the flightDateTime column as ToString produced it, untrimmed. It is not parsed
            /// back into a date on the server.
            /// </summary>
            public string flightDateTimeBooking { get; set; }
            public string cutotBooking { get; set; }
            public string cuteBooking { get; set; }
            public string fwdBooking { get; set; }
            public string warehouseBooking { get; set; }
        }
        /// <summary>
        /// Same layout as HangXuatBooking plus dest, sliDateTime, numberPlate, exportDateTime and
        /// remark values, each with the PreAccept suffix.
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
        }
        /// <summary>
        /// One row of table 2. HangXuatLoadingOnTruck, HangXuatTruckingToNBA, HangXuatAirPort and
        /// HangXuatComplete share its shape: stage-suffixed shipment fields, then DuyetCoDOC,
        /// DuyetGiaoDoc and five *Check values. Those last seven names carry no suffix, so they are
        /// identical across all five classes.
        /// </summary>
        public class HangXuatAccepted
        {
            public string mawbAccepted { get; set; }
            public int pcsAccepted { get; set; }
            public float gwAccepted { get; set; }
            public string flightNoAccepted { get; set; }
            public string flightDateTimeAccepted { get; set; }
            /// <summary>
            /// Named destPreAccepted even though it sits on the accepted-stage class. listAllExport
            /// fills it from dest, and client code must read this exact key.
            /// </summary>
            public string destPreAccepted { get; set; }
            public string sliDateTimeAccepted { get; set; }
            public string numberPlateAccepted { get; set; }
            public string exportDateTimeAccepted { get; set; }
            public string fwdAccepted { get; set; }
            public string remarkAccepted { get; set; }
            public string cutotAccepted { get; set; }
            public string cuteAccepted { get; set; }
            public string warehouseAccepted { get; set; }
            /// <summary>
            /// Both Duyet* values are copied as trimmed text, and the server applies no
            /// interpretation to them.
            /// </summary>
            public string DuyetCoDOC { get; set; }
            public string DuyetGiaoDoc { get; set; }
            /// <summary>
            /// The five *Check values are trimmed text copied from the routine. updateMAWBCheck
            /// accepts the step keys inlabel, dantem, scanpo, tokhai and issuedoc, which match
            /// these names.
            /// </summary>
            public string inLabelCheck { get; set; }
            public string danTemCheck { get; set; }
            public string scanPOCheck { get; set; }
            public string toKhaiCheck { get; set; }
            public string issueDocCheck { get; set; }
        }
        /// <summary>
        /// One row of table 3, with the same members as HangXuatAccepted under the LoadingOnTruck
        /// suffix and dest mapped to destLoadingOnTruck. The member order differs, but JSON
        /// consumers match by name.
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
            public string warehouseLoadingOnTruck {get;set;}
            public string DuyetCoDOC { get; set; }
            public string DuyetGiaoDoc { get; set; }
            public string danTemCheck { get; set; }
            public string scanPOCheck { get; set; }
            public string toKhaiCheck { get; set; }
            public string issueDocCheck { get; set; }
            public string inLabelCheck { get; set; }
        }
        /// <summary>
        /// One row of table 4 with the TruckingToNBA suffix; otherwise the same members as
        /// HangXuatLoadingOnTruck.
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
            public string warehouseTruckingToNBA {get;set;}
            public string DuyetCoDOC { get; set; }
            public string DuyetGiaoDoc { get; set; }
            public string danTemCheck { get; set; }
            public string scanPOCheck { get; set; }
            public string toKhaiCheck { get; set; }
            public string issueDocCheck { get; set; }
            public string inLabelCheck { get; set; }
        }
        /// <summary>
        /// One row of table 5 with the AirPort suffix, with the same members as
        /// HangXuatLoadingOnTruck.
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
            public string warehouseAirPort {get;set;}
            public string DuyetCoDOC { get; set; }
            public string DuyetGiaoDoc { get; set; }
            public string danTemCheck { get; set; }
            public string scanPOCheck { get; set; }
            public string toKhaiCheck { get; set; }
            public string issueDocCheck { get; set; }
            public string inLabelCheck { get; set; }
        }
        /// <summary>
        /// One row of table 6 with the Complete suffix, with the same members as
        /// HangXuatLoadingOnTruck.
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
            public string warehouseComplete {get;set;}
            public string DuyetCoDOC { get; set; }
            public string DuyetGiaoDoc { get; set; }
            public string danTemCheck { get; set; }
            public string scanPOCheck { get; set; }
            public string toKhaiCheck { get; set; }
            public string issueDocCheck { get; set; }
            public string inLabelCheck { get; set; }
        }

        /// <summary>
        /// One row of table 7. Every member is a string filled from a column of the identical name,
        /// including the lower-case warehouse, cutot and cute. These names are therefore both the
        /// column names and the JSON keys.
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
            /// <summary>
            /// EST_PCS, EST_GW and EST_VOL stay text even though the stage classes parse pcs and
            /// gw; no numeric conversion is done on them here.
            /// </summary>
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
        }

        /// <summary>
        /// Response of listAllExport, with one list per result table. listAllExport assigns every
        /// list, so none is null in its output.
        /// </summary>
        public class GetAllExport
        {
            public List<HangXuatBooking> Booking { get; set; }
            public List<HangXuatPreAccept> PreAccept { get; set; }
            public List<HangXuatAccepted> Accepted { get; set; }
            public List<HangXuatLoadingOnTruck> LoadingOnTruck { get; set; }
            public List<HangXuatTruckingToNBA> TruckingToNBA { get; set; }
            public List<HangXuatAirPort> AirPort { get; set; }
            public List<HangXuatComplete> Complete { get; set; }
            public List<HangXuatPlan> Plan { get; set; }
        }

        /// <summary>
        /// One summary record for getExportStatus. The bn_ members and the other customer pcs/kgs
        /// pairs come from row 0 of table 0, and the hp_ members from row 0 of table 1. All are
        /// copied with ToString and no Trim.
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
        /// Returns a one-element list holding the summary from Web_S_TrangThaiHangXuatExport. The
        /// routine receives the pname and pvalue of a Pr object on which no setup method has been
        /// called. Row 0 of both table 0 and table 1 must exist, or the row indexer throws
        /// IndexOutOfRangeException and the call fails instead of returning empty values.
        /// </summary>
        [WebMethod]
        public static List<exportStatus> getExportStatus(cs.HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            List<exportStatus> listExportStatus = new List<exportStatus>();

            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_TrangThaiHangXuatExport", "s", pr.pname, pr.pvalue);
            // NULL columns become "" through DBNull.ToString, so missing totals reach the client
            // as empty strings rather than zero.
            listExportStatus.Add(new exportStatus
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
                apx_kgs = ds.Tables[0].Rows[0]["apx_kgs"].ToString()
            });

            // When the method returns normally, the list holds exactly one element.
            return listExportStatus;
        }

        /// <summary>
        /// Request body for ChangeStatus. Both values are passed unchanged to pr.WebStatus.
        /// </summary>
        public class completeDetails
        {
            public string mawb { get; set; }
            public string status { get; set; }
        }



        /// <summary>
        /// Single-row figures from table 0 of Web_trangthaihangxuat_thongkesl, filled by
        /// getSanLuong. The member names equal the all-lower-case column names.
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
        /// One row of table 1 of the same routine. Thang, SoKien and TrongLuong are untrimmed
        /// ToString text, while Kho is trimmed.
        /// </summary>
        public class sanLuongThang
        {
            public string Thang { get; set; }
            public string SoKien { get; set; }
            public string TrongLuong { get; set; }
            public string Kho { get; set; }
        }

        /// <summary>
        /// Groups a SaiVitri, a KiemTon and a SaiSoKien. Each of the three dedicated web methods
        /// below returns one of these parts on its own.
        /// </summary>
        public class TrangThaiKhac
        {
            public SaiVitri SaiVitri { get; set; }
            public KiemTon KiemTon { get; set; }
            public SaiSoKien SaiSoKien { get; set; }
        }

        /// <summary>
        /// saiVT holds the trimmed Vitri column of the first row of WebDemViTriSai, and stays null
        /// when that table has no rows.
        /// </summary>
        public class SaiVitri
        {
            public string saiVT { get; set; }
        }
        /// <summary>
        /// GioKiem and GhiChu come from the first row of Web_GetKiemTon, or are both the literal
        /// "Sai" when there is none, so the client never receives null here.
        /// </summary>
        public class KiemTon
        {
            public string GioKiem { get; set; }
            public string GhiChu { get; set; }
        }

        /// <summary>
        /// dnnsai is a row count rather than a column value. dnnkhacvitri is taken from the value
        /// returned by cs.DnnCheck.dsdnnc.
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
        /// Reads only the first row even if WebDemViTriSai returns several, so later rows are
        /// ignored. Tables[0] is accessed without a count check, so the routine must return at
        /// least one table.
        /// </summary>
        [WebMethod]
        public static SaiVitri getSaiViTri()
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            SaiVitri VS = new SaiVitri();
            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "WebDemViTriSai", "s", pr.pname, pr.pvalue);
            // With no rows, the returned object has saiVT null, which serializes as JSON null.
            if (ds.Tables[0].Rows.Count > 0)
            {
                VS.saiVT = ds.Tables[0].Rows[0]["Vitri"].ToString().Trim();
            }
            return VS;
        }
        /// <summary>
        /// Same first-row pattern as getSaiViTri, run against Web_GetKiemTon, but with a fallback
        /// value instead of nulls.
        /// </summary>
        [WebMethod]
        public static KiemTon getKiemTon()
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            KiemTon KT = new KiemTon();
            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_GetKiemTon", "s", pr.pname, pr.pvalue);
            if (ds.Tables[0].Rows.Count > 0)
            {
                KT.GioKiem = ds.Tables[0].Rows[0]["GioKiem"].ToString().Trim();
                KT.GhiChu = ds.Tables[0].Rows[0]["GhiChu"].ToString().Trim();
            }
            else
            {
                // The fallback puts "Sai" in both members, so a client cannot tell it apart from a
                // real row holding that same text.
                KT.GioKiem = "Sai";
                KT.GhiChu = "Sai";
            }

            return KT;
        }
        /// <summary>
        /// Combines two sources: the row count of WebDNNDS and one element of the cs.DnnCheck
        /// result.
        /// </summary>
        [WebMethod]
        public static SaiSoKien getSaiSoKien()
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            SaiSoKien SSK = new SaiSoKien();

            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "WebDNNDS", "s", pr.pname, pr.pvalue);

            // Counts rows instead of reading them. Three returned rows give dnnsai = 3, and an
            // empty table gives 0. The else branch sets the same 0 an int field already starts
            // with.
            if (ds.Tables[0].Rows.Count > 0)
            {
                SSK.dnnsai = ds.Tables[0].Rows.Count;
            }
            else
            {
                SSK.dnnsai = 0;
            }

            cs.DnnCheck DC = new cs.DnnCheck();
            // dsdnnc() runs afresh on each request, and only its element at index 1 is used here.
            SSK.dnnkhacvitri = DC.dsdnnc()[1];
            return SSK;
        }



        /// <summary>
        /// Response of getSanLuong. Field initializers keep slnhq and slt non-null even when
        /// getSanLuong skips the query, so the client then gets an object with null members and an
        /// empty array.
        /// </summary>
        public class SanLuong
        {
            public sanLuongNgayHomQua slnhq = new sanLuongNgayHomQua();
            public List<sanLuongThang> slt = new List<sanLuongThang>();
        }

        /// <summary>
        /// Returns the sanLuongNgayHomQua figures and the sanLuongThang rows from
        /// Web_trangthaihangxuat_thongkesl, but only when Session["WUGroup"] equals "1". For any
        /// other value, no query runs and the defaults of SanLuong come back untouched.
        /// </summary>
        [WebMethod]
        public static SanLuong getSanLuong()
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            SanLuong SL = new SanLuong();
            sanLuongNgayHomQua SLNHQ = new sanLuongNgayHomQua();
            List<sanLuongThang> listSanLuongThang = new List<sanLuongThang>();

            // The comparison is on the string form, so the session value must be exactly "1". A
            // missing key makes ToString throw NullReferenceException.
            if (HttpContext.Current.Session["WUGroup"].ToString() == "1")
            {

                ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_trangthaihangxuat_thongkesl", "s", pr.pname, pr.pvalue);

                // When table 0 is empty, SLNHQ keeps null members but is still assigned below.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    SLNHQ.bn_expyesterday_pcs = ds.Tables[0].Rows[0]["bn_expyesterday_pcs"].ToString();
                    SLNHQ.bn_expyesterday_kgs = ds.Tables[0].Rows[0]["bn_expyesterday_kgs"].ToString();
                    SLNHQ.hp_expyesterday_pcs = ds.Tables[0].Rows[0]["hp_expyesterday_pcs"].ToString();
                    SLNHQ.hp_expyesterday_kgs = ds.Tables[0].Rows[0]["hp_expyesterday_kgs"].ToString();
                    SLNHQ.bn_inyesterday_pcs = ds.Tables[0].Rows[0]["bn_inyesterday_pcs"].ToString();
                    SLNHQ.bn_inyesterday_kgs = ds.Tables[0].Rows[0]["bn_inyesterday_kgs"].ToString();
                    SLNHQ.hp_inyesterday_pcs = ds.Tables[0].Rows[0]["hp_inyesterday_pcs"].ToString();
                    SLNHQ.hp_inyesterday_kgs = ds.Tables[0].Rows[0]["hp_inyesterday_kgs"].ToString();
                }

                // Tables[1] is read without checking Tables.Count, so inside this branch the
                // routine must return at least two tables.
                if (ds.Tables[1].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                    {
                        listSanLuongThang.Add(new sanLuongThang
                        {
                            Thang = ds.Tables[1].Rows[i]["thang"].ToString(),
                            SoKien = ds.Tables[1].Rows[i]["sokien"].ToString(),
                            TrongLuong = ds.Tables[1].Rows[i]["trongluong"].ToString(),
                            Kho = ds.Tables[1].Rows[i]["kho"].ToString().Trim()
                        });
                    }
                }

                // These are assigned only inside the group check, where they replace the
                // initializer objects with the freshly built ones.
                SL.slnhq = SLNHQ;
                SL.slt = listSanLuongThang;
            }

            return SL;
        }

        /// <summary>
        /// Loads the *Check, NV*, NgayGio* and FullName* values for the value in ajaxGet.get, using
        /// mode "0" of Web_S_QuanLyHangXuat_CheckMAWB. updateMAWBCheck writes through the same
        /// routine with modes "1" to "10".
        /// </summary>
        [WebMethod]
        public static List<CheckMAWB> ReDocMAWB(cs.HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            List<CheckMAWB> list = new List<CheckMAWB>();

            // Only the mode and the lookup text are set, and every other slot is the empty string.
            // updateMAWBCheck, by contrast, fills the user id into five of those slots.
            pr.CheckMAWBParameter("0", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangXuat_CheckMAWB", "swp", pr.pname, pr.pvalue);

            // There is no null or table-count guard: a DataSet without tables makes Tables[0]
            // throw, while a table with no rows gives an empty list. If several rows come back,
            // each becomes its own entry.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                list.Add(new CheckMAWB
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
            return list;
        }

        /// <summary>
        /// One row returned by ReMAWBViews. Every value is trimmed text from a column of the same
        /// name.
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
        /// Lists rows for the value in ajaxGet.get from Web_s_quanlyhangxuat_booking in mode "0".
        /// ReLabelMAWBViews uses mode "1" of the same routine to get IntemLabel rows.
        /// </summary>
        [WebMethod]
        public static List<reMAWB> ReMAWBViews(cs.HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            List<reMAWB> list = new List<reMAWB>();

            pr.MAWBParameter("0", ajaxGet.get);
            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_quanlyhangxuat_booking", "swp", pr.pname, pr.pvalue);

            // Tolerates both a null DataSet and one without tables, and returns an empty list in
            // either case.
            if (ds != null)
            {
                if (ds.Tables.Count >= 1)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        list.Add(new reMAWB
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
                            CIPL = ds.Tables[0].Rows[i]["CIPL"].ToString().Trim()
                        });
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// One row from mode "1" of Web_s_quanlyhangxuat_booking. Every value is trimmed text from
        /// a same-named column.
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
            /// <summary>
            /// EST_PCSTotal sits beside EST_PCS so that one row carries both values; the server
            /// computes neither.
            /// </summary>
            public string EST_PCSTotal { get; set; }
            public string FWD { get; set; }
            public string PO { get; set; }
        }

        /// <summary>
        /// Has the same null and table guards as ReMAWBViews; only the mode and the mapped columns
        /// differ.
        /// </summary>
        [WebMethod]
        public static List<IntemLabel> ReLabelMAWBViews(cs.HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            List<IntemLabel> list = new List<IntemLabel>();

            // The mode string is the only difference from the parameters ReMAWBViews sends. The
            // column lookups below assume the result set of mode "1", and a missing column throws
            // ArgumentException.
            pr.MAWBParameter("1", ajaxGet.get);
            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_quanlyhangxuat_booking", "swp", pr.pname, pr.pvalue);

            if (ds != null)
            {
                if (ds.Tables.Count >= 1)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        list.Add(new IntemLabel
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
                        });
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Records one step change. get2 names the step, get3 chooses between that step's two
        /// codes, and get1 goes into the argument position that ReDocMAWB fills with its lookup
        /// value. The pair becomes a status code from "1" to "10", which is written through
        /// Web_S_QuanLyHangXuat_CheckMAWB along with the session user id.
        /// </summary>
        [WebMethod]
        public static string updateMAWBCheck(cs.HamDungChung.ajaxGet3 ajaxGet3)
        {
            Pr pr = new Pr();
            // Session["WebUID"] must be present, because ToString on a missing entry throws
            // NullReferenceException before anything is written.
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            String status2Submit = "";
            String userId2Submit = "";
            // Step keys are matched exactly and case-sensitively. Counting inlabel as step 1, a
            // "check" on step n gives code 2n-1 and any other get3 gives 2n. So "scanpo" with
            // "check" gives "5", and "scanpo" with "uncheck" gives "6". An unrecognised get2
            // matches no case, so status2Submit and userId2Submit stay empty and the call below
            // still runs with them.
            switch (ajaxGet3.get2)
            {
                // Here "check" gives "1". Any other get3, including null or "Check" with a capital
                // letter, gives "2".
                case "inlabel":
                    if (ajaxGet3.get3 == "check")
                    {
                        status2Submit = "1";
                        userId2Submit = userId;
                    }
                    else
                    {
                        status2Submit = "2";
                        userId2Submit = userId;
                    }
                    break;
                case "dantem":
                    if (ajaxGet3.get3 == "check")
                    {
                        status2Submit = "3";
                        userId2Submit = userId;
                    }
                    else
                    {
                        status2Submit = "4";
                        userId2Submit = userId;
                    }
                    break;
                case "scanpo":
                    if (ajaxGet3.get3 == "check")
                    {
                        status2Submit = "5";
                        userId2Submit = userId;
                    }
                    else
                    {
                        status2Submit = "6";
                        userId2Submit = userId;
                    }
                    break;
                case "tokhai":
                    if (ajaxGet3.get3 == "check")
                    {
                        status2Submit = "7";
                        userId2Submit = userId;
                    }
                    else
                    {
                        status2Submit = "8";
                        userId2Submit = userId;
                    }
                    break;
                case "issuedoc":
                    if (ajaxGet3.get3 == "check")
                    {
                        status2Submit = "9";
                        userId2Submit = userId;
                    }
                    else
                    {
                        status2Submit = "10";
                        userId2Submit = userId;
                    }
                    break;
            }
            // The status code and get1 lead, five empty strings follow, the same user id then
            // fills the next five positions, and the rest are empty strings.
            pr.CheckMAWBParameter(status2Submit, ajaxGet3.get1, "", "", "", "", "", userId2Submit, userId2Submit, userId2Submit, userId2Submit, userId2Submit, "", "", "", "", "");
            // The return value of UpdateSIUD is not inspected.
            siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangXuat_CheckMAWB", "swp", pr.pname, pr.pvalue);
            // This same fixed message is returned after every update call that completes without
            // throwing, whatever the step or code.
            return "Đã cập nhật thành công!";
        }

        /// <summary>
        /// Writes one status for comde.mawb through the WebStatus routine, stamped with
        /// Session["WebUID"]. It ends with the same fixed message as updateMAWBCheck.
        /// </summary>
        [WebMethod]
        public static string ChangeStatus(completeDetails comde)
        {
            Pr pr = new Pr();
            // The literal "1" values and the empty string fill fixed positions around mawb, status
            // and the user id; only those three values change from call to call.
            pr.WebStatus("1", "", comde.mawb, "1", comde.status, HttpContext.Current.Session["WebUID"].ToString());
            siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "WebStatus", "swp", pr.pname, pr.pvalue);
            return "Đã cập nhật thành công!";
        }

        [WebMethod]
        public static TrangThaiKhac trangThaiKhac()
        {
            TrangThaiKhac tra = new TrangThaiKhac();
            return tra;
        }

        /// <summary>
        /// Returns the daily rows of WEB_S_QuanLyHangXuat_ThongKeSanLuong in mode "0", with
        /// ajaxGet.get as the second argument, but only when Session["WUGroup"] equals "1". Any
        /// other group gets an empty list and no query runs.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<exptoday_export> LoadThongKeHangXuatNgay(cs.HamDungChung.ajaxGet ajaxGet)
        {
            List<exptoday_export> _res = new List<exptoday_export> { };
            if (HttpContext.Current.Session["WUGroup"].ToString() == "1")
            {

                DataSet _ds = new DataSet();
                // Builds its own Pr and SIUD instead of using the shared static helper; the query
                // path is otherwise the same as elsewhere.
                SIUD _siud = new SIUD();
                Pr _pro = new Pr();

                _pro.ThongKeSanLuongParameter("0", ajaxGet.get);
                _ds = _siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "WEB_S_QuanLyHangXuat_ThongKeSanLuong", "swp", _pro.pname, _pro.pvalue);

                // Needs a non-null DataSet with at least one table that has rows; anything else
                // falls through to the empty list.
                if (_ds != null)
                {
                    //Hàng xuất "ngày"
                    if ((_ds.Tables.Count > 0) && (_ds.Tables[0].Rows.Count > 0))
                    {
                        for (int i = 0; i < _ds.Tables[0].Rows.Count; i++)
                        {
                            _res.Add(
                                new exptoday_export
                                {
                                    Pcs = _ds.Tables[0].Rows[i]["Pcs"].ToString().Trim(),
                                    Gw = _ds.Tables[0].Rows[i]["Gw"].ToString().Trim(),
                                    Makho = _ds.Tables[0].Rows[i]["MaKho"].ToString().Trim(),
                                    KhachHang = _ds.Tables[0].Rows[i]["KhachHang"].ToString().Trim(),
                                    FWD = _ds.Tables[0].Rows[i]["FWD"].ToString().Trim()
                                });
                        }
                    }
                }
            }
            return _res;
        }

        /// <summary>
        /// Yearly statistics from mode "1" of WEB_S_QuanLyHangXuat_ThongKeSanLuong with an empty
        /// second argument. Table 0 becomes expyear and table 1 becomes exp_FWDs, while exptoday
        /// stays as its empty initializer. Runs only when Session["WUGroup"] equals "1".
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static allExptoday_export LoadThongKeHangXuatNam(cs.HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            allExptoday_export _allRes = new allExptoday_export();
            List<exp_export_year> _res = new List<exp_export_year> { };
            List<exp_FWDS> _res1 = new List<exp_FWDS> { };
            if (HttpContext.Current.Session["WUGroup"].ToString() == "1")
            {
                // Passes "" where LoadThongKeHangXuat passes ajaxGet.get in the same mode.
                pr.ThongKeSanLuongParameter("1", "");
                ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "WEB_S_QuanLyHangXuat_ThongKeSanLuong", "swp", pr.pname, pr.pvalue);

                // Needs at least two tables. With exactly one, both lists stay empty even if table
                // 0 has rows.
                if (ds != null && ds.Tables.Count > 1)
                {
                    //Hàng xuất "năm"
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Each row keeps thang, SoKien, TrongLuong, MaKho, KhachHang and FWD as
                        // trimmed text, with thang stored under month.
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            _res.Add(
                                new exp_export_year
                                {
                                    month = ds.Tables[0].Rows[i]["thang"].ToString().Trim(),
                                    SoKien = ds.Tables[0].Rows[i]["SoKien"].ToString().Trim(),
                                    TrongLuong = ds.Tables[0].Rows[i]["TrongLuong"].ToString().Trim(),
                                    Makho = ds.Tables[0].Rows[i]["MaKho"].ToString().Trim(),
                                    KhachHang = ds.Tables[0].Rows[i]["KhachHang"].ToString().Trim(),
                                    FWD = ds.Tables[0].Rows[i]["FWD"].ToString().Trim()
                                });
                        }
                    }

                    // Each row pairs a trimmed KhachHang with a trimmed FWD, which is stored under
                    // FWDS.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                            for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                            {
                                _res1.Add(
                                    new exp_FWDS
                                    {
                                        KhachHang = ds.Tables[1].Rows[i]["KhachHang"].ToString().Trim(),
                                        FWDS = ds.Tables[1].Rows[i]["FWD"].ToString().Trim()
                                    });
                            }
                    }
                } 
            }
            // Both lists are assigned even when empty, so the JSON always has expyear and exp_FWDs
            // arrays alongside the empty exptoday.
            _allRes.expyear = _res;
            _allRes.exp_FWDs = _res1;
            return _allRes;
        }

        /// <summary>
        /// Fetches all three statistics in one round trip from mode "1" of the same routine, with
        /// ajaxGet.get as the second argument. Table 0 maps to expyear, table 1 to exp_FWDs and
        /// table 2 to exptoday. The same Session["WUGroup"] check gates it as in the other
        /// statistics methods.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static allExptoday_export LoadThongKeHangXuat(cs.HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            allExptoday_export _allRes = new allExptoday_export();
            List<exptoday_export> _res = new List<exptoday_export> { };
            List<exp_export_year> _res1 = new List<exp_export_year> { };
            List<exp_FWDS> _res2 = new List<exp_FWDS> { };

            if (HttpContext.Current.Session["WUGroup"].ToString() == "1")
            {
                pr.ThongKeSanLuongParameter("1", ajaxGet.get);
                ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "WEB_S_QuanLyHangXuat_ThongKeSanLuong", "swp", pr.pname, pr.pvalue);

                // All three tables must exist. If the routine returns only two, nothing is mapped,
                // even from the two that exist, and all three lists come back empty.
                if (ds != null && ds.Tables.Count > 2)
                {
                    //Hàng xuất "năm"
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Table 0 uses the same columns and mapping as in LoadThongKeHangXuatNam.
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            _res1.Add(
                                new exp_export_year
                                {
                                    month = ds.Tables[0].Rows[i]["thang"].ToString().Trim(),
                                    SoKien = ds.Tables[0].Rows[i]["SoKien"].ToString().Trim(),
                                    TrongLuong = ds.Tables[0].Rows[i]["TrongLuong"].ToString().Trim(),
                                    Makho = ds.Tables[0].Rows[i]["MaKho"].ToString().Trim(),
                                    KhachHang = ds.Tables[0].Rows[i]["KhachHang"].ToString().Trim(),
                                    FWD = ds.Tables[0].Rows[i]["FWD"].ToString().Trim()
                                });
                        }
                    }

                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                        {
                            _res2.Add(
                                new exp_FWDS
                                {
                                    KhachHang = ds.Tables[1].Rows[i]["KhachHang"].ToString().Trim(),
                                    FWDS = ds.Tables[1].Rows[i]["FWD"].ToString().Trim()
                                });
                        }
                    }
                    //Ngày
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        // Table 2 has the daily columns Pcs, Gw, MaKho, KhachHang and FWD, the
                        // same as table 0 in LoadThongKeHangXuatNgay.
                        for (int i = 0; i < ds.Tables[2].Rows.Count; i++)
                        {
                            _res.Add(
                                new exptoday_export
                                {
                                    Pcs = ds.Tables[2].Rows[i]["Pcs"].ToString().Trim(),
                                    Gw = ds.Tables[2].Rows[i]["Gw"].ToString().Trim(),
                                    Makho = ds.Tables[2].Rows[i]["MaKho"].ToString().Trim(),
                                    KhachHang = ds.Tables[2].Rows[i]["KhachHang"].ToString().Trim(),
                                    FWD = ds.Tables[2].Rows[i]["FWD"].ToString().Trim()
                                });
                        }
                    }
                }
            }
            // Here _res is the daily list and _res1 the yearly one. LoadThongKeHangXuatNam names
            // them the other way round, with _res yearly.
            _allRes.exptoday = _res;
            _allRes.expyear = _res1;
            _allRes.exp_FWDs = _res2;
            return _allRes;
        }
        
        /// <summary>
        /// Lists FWD values for the session's WUGroupName from Web_S_QuanLyHangXuat_FWD_KhachHang,
        /// using the same Pr setup as listAllExport. There is one entry per row, so duplicates
        /// appear if the routine returns them.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<HangXuatFWD> getHangXuatFWD(cs.HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();
            String WUGroupName = "";
            WUGroupName = HttpContext.Current.Session["WUGroupName"].ToString();
            List<HangXuatFWD> fwds = new List<HangXuatFWD>();
            pr.QuanLyHangXuat("0", WUGroupName);
            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangXuat_FWD_KhachHang", "swp", pr.pname, pr.pvalue);
            // There is no null or table-count guard, so Tables[0] must exist; an empty table gives
            // an empty list.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (ds.Tables[0].Rows.Count > 0)
                    fwds.Add(new HangXuatFWD
                    {
                        FWD = ds.Tables[0].Rows[i]["FWD"].ToString().Trim()
                    });
            }
            return fwds;
        }
        /// <summary>
        /// One report row from Web_S_BaoCaoHangXuat. Every member is trimmed text from a column of
        /// the same name.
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
        /// Report query: get1, get2 and get3 are passed in that order after mode "0" to
        /// pr.BaoCaoHangXuat_Parameter, unchanged. Their formats and ranges are whatever the
        /// routine accepts.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<BaoCaoHangXuat> getBaoCaoHangXuat(cs.HamDungChung.ajaxGet3 ajaxGet3)
        {
            Pr pr = new Pr();
              List<BaoCaoHangXuat> Rp = new List<BaoCaoHangXuat>();
              DataSet ds = new DataSet();
            pr.BaoCaoHangXuat_Parameter("0", ajaxGet3.get1, ajaxGet3.get2, ajaxGet3.get3);
            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_BaoCaoHangXuat", "swp", pr.pname, pr.pvalue);
            // As in getHangXuatFWD, Tables[0] must exist. Each row becomes one BaoCaoHangXuat, in
            // the order the routine returns them.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (ds.Tables[0].Rows.Count > 0)
                    Rp.Add(new BaoCaoHangXuat
                    {
                        SoMaWB = ds.Tables[0].Rows[i]["SoMaWB"].ToString().Trim(),
                        SoKien = ds.Tables[0].Rows[i]["SoKien"].ToString().Trim(),
                        TrongLuong = ds.Tables[0].Rows[i]["TrongLuong"].ToString().Trim(),
                        NgayBayBK = ds.Tables[0].Rows[i]["NgayBayBK"].ToString().Trim(),
                        TenHang = ds.Tables[0].Rows[i]["TenHang"].ToString().Trim(),
                        BKSXeXuat = ds.Tables[0].Rows[i]["BKSXeXuat"].ToString().Trim(),
                        NgayXuat = ds.Tables[0].Rows[i]["NgayXuat"].ToString().Trim(),
                        GioXuat = ds.Tables[0].Rows[i]["GioXuat"].ToString().Trim(),
                        MaPV = ds.Tables[0].Rows[i]["MaPV"].ToString().Trim(),
                        FWD = ds.Tables[0].Rows[i]["FWD"].ToString().Trim(),
                        ChuyenBay = ds.Tables[0].Rows[i]["ChuyenBay"].ToString().Trim()
                    });
            }
            return Rp;
        }

    }

}

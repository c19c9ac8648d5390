/*
 * Serves a JSON page method that runs one stored procedure on the cargo connection and sorts its
 * rows into seven export-shipment stages. The method reads WUGroup from session and fills
 * parameter arrays on a new cs.Pr. It then calls the shared static cs.SIUD and maps result set n
 * to the nth stage list by column name, parsing pcs as int and gw as float. The seven row classes
 * below are flat shapes whose stage-suffixed property names become the JSON keys, and GetAllExport
 * bundles the seven lists into one response. Page_Load does nothing, so the shipment data here
 * comes only from the page method.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;
using cs = IXROLIX.cs;
using System.Web.Services;
using System.Web.Script.Serialization;
using System.Web.Script.Services;

namespace IXROLIX
{
    public partial class BillingvsUpdate : System.Web.UI.Page
    {
        /// <summary>
        /// This field is static, so every request served by this class shares one instance of it.
        /// </summary>
        static cs.SIUD siud = new cs.SIUD();
        /// <summary>
        /// Does no work on page requests; the shipment data in this file is delivered only through
        /// the static page method below.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Because this is a static WebMethod with a JSON ScriptMethod on a Page, client script can
        /// call it as a page method, and the returned GetAllExport graph is serialized to JSON. It
        /// takes no arguments, so each call sends the procedure the same fixed parameter values.
        /// </summary>
        [WebMethod()]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static GetAllExport listAllExportDRAVARIO()
        {
            GetAllExport alldata = new GetAllExport();
            // There is one list per stage. Each stays empty when its result set has no rows, and
            // none is ever null.
            List<HangXuatBooking> hangBooking = new List<HangXuatBooking>();
            List<HangXuatPreAccept> hangPreAccept = new List<HangXuatPreAccept>();
            List<HangXuatAccepted> hangAccepted = new List<HangXuatAccepted>();
            List<HangXuatLoadingOnTruck> hangLoadingOnTruck = new List<HangXuatLoadingOnTruck>();
            List<HangXuatTruckingToNBA> hangTruckingToNBA = new List<HangXuatTruckingToNBA>();
            List<HangXuatAirPort> hangAirPort = new List<HangXuatAirPort>();
            List<HangXuatComplete> hangComplete = new List<HangXuatComplete>();
            string strwhage = "";
            // Session["WUGroup"] must be set before this call. If it is missing, ToString on the
            // null entry throws NullReferenceException, and the client gets an error before any
            // query runs.
            string wugroupsession = HttpContext.Current.Session["WUGroup"].ToString();
            if (wugroupsession == "1" || wugroupsession == "26")
            {
                strwhage = "ALL";
            }
            else
            {
                strwhage = wugroupsession;
            }
            // This fills pr.pname and pr.pvalue, the parallel name and value arrays that the next
            // call sends as procedure parameters. It must run first, and each call uses its own pr.
            cs.Pr pr = new cs.Pr();
            pr.QuanLyHangXuatDRAVARIO("0", "");
            // ds is local to each call. The lists built below are what gets returned, not ds
            // itself.
            DataSet ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_s_billdingvsupdate", "swp", pr.pname, pr.pvalue);
            // Only an empty DataSet is guarded against. Once at least one table exists, the code
            // reads Tables[0] through Tables[6] directly, so the procedure must return at least
            // seven result sets in stage order. Returning, say, three tables makes Tables[3] throw
            // IndexOutOfRangeException.
            if (ds.Tables.Count != 0)
            {
                // Booking rows are the leanest shape. Only mawb, pcs, gw, flightNo,
                // flightDateTime, cutot, cute, fwd and warehouse are read, so the first result set
                // needs no dest, SLI, plate, export time, remark or approval columns.
                if (ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // pcs and gw are converted from their text form. A NULL cell, which turns
                        // into an empty string, or non-numeric text throws FormatException and
                        // fails the whole call, not just this row. float.Parse follows the
                        // server's current culture, so "12.5" reads as 12.5 only where '.' is the
                        // decimal separator. Text fields are trimmed, while flightDateTime, cutot
                        // and cute keep exactly the text ToString gives for their values.
                        hangBooking.Add(new HangXuatBooking
                        {
                            mawbBooking = dr["mawb"].ToString().Trim(),
                            pcsBooking = int.Parse(dr["pcs"].ToString().Trim()),
                            gwBooking = float.Parse(dr["gw"].ToString().Trim()),
                            flightNoBooking = dr["flightNo"].ToString().Trim(),
                            flightDateTimeBooking = dr["flightDateTime"].ToString(),
                            cutotBooking = dr["cutot"].ToString(),
                            cuteBooking = dr["cute"].ToString(),
                            fwdBooking = dr["fwd"].ToString().Trim(),
                            warehouseBooking = dr["warehouse"].ToString().Trim(),
                        });
                    }
                }
                // Pre-accept rows add dest, sliDateTime, numberPlate, exportDateTime and remark to
                // the booking columns. Any column name the result set lacks makes the DataRow
                // indexer throw ArgumentException.
                if (ds.Tables[1].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[1].Rows)
                    {
                        hangPreAccept.Add(new HangXuatPreAccept
                        {
                            mawbPreAccept = dr["mawb"].ToString().Trim(),
                            pcsPreAccept = int.Parse(dr["pcs"].ToString().Trim()),
                            gwPreAccept = float.Parse(dr["gw"].ToString().Trim()),
                            flightNoPreAccept = dr["flightNo"].ToString().Trim(),
                            flightDateTimePreAccept = dr["flightDateTime"].ToString(),
                            destPreAccept = dr["dest"].ToString().Trim(),
                            sliDateTimePreAccept = dr["sliDateTime"].ToString(),
                            numberPlatePreAccept = dr["numberPlate"].ToString().Trim(),
                            exportDateTimePreAccept = dr["exportDateTime"].ToString(),
                            fwdPreAccept = dr["fwd"].ToString().Trim(),
                            remarkPreAccept = dr["remark"].ToString().Trim(),
                            cutotPreAccept = dr["cutot"].ToString(),
                            cutePreAccept = dr["cute"].ToString(),
                            warehousePreAccept = dr["warehouse"].ToString().Trim(),
                        });
                    }
                }
                // From this stage on, rows also read DuyetCoDOC and DuyetGiaoDoc, so result sets 2
                // through 6 must include both columns.
                if (ds.Tables[2].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[2].Rows)
                    {
                        // The dest column goes into destPreAccepted. That is the JSON key client
                        // code sees for Accepted rows, even though every other Accepted key ends
                        // in Accepted.
                        hangAccepted.Add(new HangXuatAccepted
                        {
                            mawbAccepted = dr["mawb"].ToString().Trim(),
                            pcsAccepted = int.Parse(dr["pcs"].ToString().Trim()),
                            gwAccepted = float.Parse(dr["gw"].ToString().Trim()),
                            flightNoAccepted = dr["flightNo"].ToString().Trim(),
                            flightDateTimeAccepted = dr["flightDateTime"].ToString(),
                            destPreAccepted = dr["dest"].ToString().Trim(),
                            sliDateTimeAccepted = dr["sliDateTime"].ToString(),
                            numberPlateAccepted = dr["numberPlate"].ToString().Trim(),
                            exportDateTimeAccepted = dr["exportDateTime"].ToString(),
                            fwdAccepted = dr["fwd"].ToString().Trim(),
                            remarkAccepted = dr["remark"].ToString().Trim(),
                            cutotAccepted = dr["cutot"].ToString(),
                            cuteAccepted = dr["cute"].ToString(),
                            warehouseAccepted = dr["warehouse"].ToString().Trim(),
                            DuyetCoDOC = dr["DuyetCoDOC"].ToString().Trim(),
                            DuyetGiaoDoc = dr["DuyetGiaoDoc"].ToString().Trim(),
                        });
                    }
                }
                // Result set 3 maps the same sixteen columns as result set 2, with the same
                // trimming, only into LoadingOnTruck-suffixed properties.
                if (ds.Tables[3].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[3].Rows)
                    {
                        hangLoadingOnTruck.Add(new HangXuatLoadingOnTruck
                        {
                            mawbLoadingOnTruck = dr["mawb"].ToString().Trim(),
                            pcsLoadingOnTruck = int.Parse(dr["pcs"].ToString().Trim()),
                            gwLoadingOnTruck = float.Parse(dr["gw"].ToString().Trim()),
                            flightNoLoadingOnTruck = dr["flightNo"].ToString().Trim(),
                            flightDateTimeLoadingOnTruck = dr["flightDateTime"].ToString(),
                            destLoadingOnTruck = dr["dest"].ToString().Trim(),
                            sliDateTimeLoadingOnTruck = dr["sliDateTime"].ToString(),
                            numberPlateLoadingOnTruck = dr["numberPlate"].ToString().Trim(),
                            exportDateTimeLoadingOnTruck = dr["exportDateTime"].ToString(),
                            fwdLoadingOnTruck = dr["fwd"].ToString().Trim(),
                            remarkLoadingOnTruck = dr["remark"].ToString().Trim(),
                            cutotLoadingOnTruck = dr["cutot"].ToString(),
                            cuteLoadingOnTruck = dr["cute"].ToString(),
                            warehouseLoadingOnTruck = dr["warehouse"].ToString().Trim(),
                            DuyetCoDOC = dr["DuyetCoDOC"].ToString().Trim(),
                            DuyetGiaoDoc = dr["DuyetGiaoDoc"].ToString().Trim(),
                        });
                    }
                }
                // Same mapping as the loading-on-truck stage; only the target class and property
                // suffix differ.
                if (ds.Tables[4].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[4].Rows)
                    {
                        hangTruckingToNBA.Add(new HangXuatTruckingToNBA
                        {
                            mawbTruckingToNBA = dr["mawb"].ToString().Trim(),
                            pcsTruckingToNBA = int.Parse(dr["pcs"].ToString().Trim()),
                            gwTruckingToNBA = float.Parse(dr["gw"].ToString().Trim()),
                            flightNoTruckingToNBA = dr["flightNo"].ToString().Trim(),
                            flightDateTimeTruckingToNBA = dr["flightDateTime"].ToString(),
                            destTruckingToNBA = dr["dest"].ToString().Trim(),
                            sliDateTimeTruckingToNBA = dr["sliDateTime"].ToString(),
                            numberPlateTruckingToNBA = dr["numberPlate"].ToString().Trim(),
                            exportDateTimeTruckingToNBA = dr["exportDateTime"].ToString(),
                            fwdTruckingToNBA = dr["fwd"].ToString().Trim(),
                            remarkTruckingToNBA = dr["remark"].ToString().Trim(),
                            cutotTruckingToNBA = dr["cutot"].ToString(),
                            cuteTruckingToNBA = dr["cute"].ToString(),
                            warehouseTruckingToNBA = dr["warehouse"].ToString().Trim(),
                            DuyetCoDOC = dr["DuyetCoDOC"].ToString().Trim(),
                            DuyetGiaoDoc = dr["DuyetGiaoDoc"].ToString().Trim(),
                        });
                    }
                }
                if (ds.Tables[5].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[5].Rows)
                    {
                        // mawb is the one field here taken without Trim. Padding in the column
                        // reaches the client, so "ABC  " arrives as "ABC  " in mawbAirPort, while
                        // the same value in another stage would arrive as "ABC".
                        hangAirPort.Add(new HangXuatAirPort
                        {
                            mawbAirPort = dr["mawb"].ToString(),
                            pcsAirPort = int.Parse(dr["pcs"].ToString().Trim()),
                            gwAirPort = float.Parse(dr["gw"].ToString().Trim()),
                            flightNoAirPort = dr["flightNo"].ToString().Trim(),
                            flightDateTimeAirPort = dr["flightDateTime"].ToString(),
                            destAirPort = dr["dest"].ToString().Trim(),
                            sliDateTimeAirPort = dr["sliDateTime"].ToString(),
                            numberPlateAirPort = dr["numberPlate"].ToString().Trim(),
                            exportDateTimeAirPort = dr["exportDateTime"].ToString(),
                            fwdAirPort = dr["fwd"].ToString().Trim(),
                            remarkAirPort = dr["remark"].ToString().Trim(),
                            cutotAirPort = dr["cutot"].ToString(),
                            cuteAirPort = dr["cute"].ToString(),
                            warehouseAirPort = dr["warehouse"].ToString().Trim(),
                            DuyetCoDOC = dr["DuyetCoDOC"].ToString().Trim(),
                            DuyetGiaoDoc = dr["DuyetGiaoDoc"].ToString().Trim(),
                        });
                    }
                }
                // Result set 6 is the last stage read. Its rows carry the same sixteen columns as
                // result sets 2 to 4, with the same trimming.
                if (ds.Tables[6].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[6].Rows)
                    {
                        hangComplete.Add(new HangXuatComplete
                        {
                            mawbComplete = dr["mawb"].ToString().Trim(),
                            pcsComplete = int.Parse(dr["pcs"].ToString().Trim()),
                            gwComplete = float.Parse(dr["gw"].ToString().Trim()),
                            flightNoComplete = dr["flightNo"].ToString().Trim(),
                            flightDateTimeComplete = dr["flightDateTime"].ToString(),
                            destComplete = dr["dest"].ToString().Trim(),
                            sliDateTimeComplete = dr["sliDateTime"].ToString(),
                            numberPlateComplete = dr["numberPlate"].ToString().Trim(),
                            exportDateTimeComplete = dr["exportDateTime"].ToString(),
                            fwdComplete = dr["fwd"].ToString().Trim(),
                            remarkComplete = dr["remark"].ToString().Trim(),
                            cutotComplete = dr["cutot"].ToString(),
                            cuteComplete = dr["cute"].ToString(),
                            warehouseComplete = dr["warehouse"].ToString().Trim(),
                            DuyetCoDOC = dr["DuyetCoDOC"].ToString().Trim(),
                            DuyetGiaoDoc = dr["DuyetGiaoDoc"].ToString().Trim(),
                        });
                    }
                }
               }
            // All seven lists are assigned unconditionally, so the JSON always carries every stage
            // key. For example, a call where only result set 2 has 3 rows returns Booking and
            // PreAccept as empty arrays, Accepted with 3 items, and the remaining four empty.
            alldata.Booking = hangBooking;
            alldata.PreAccept = hangPreAccept;
            alldata.Accepted = hangAccepted;
            alldata.LoadingOnTruck = hangLoadingOnTruck;
            alldata.TruckingToNBA = hangTruckingToNBA;
            alldata.AirPort = hangAirPort;
            alldata.Complete = hangComplete;
            return alldata;
        }
    }

    /// <summary>
    /// Row shape for the first result set. The serializer emits each property under its exact name,
    /// so renaming one changes the JSON key the client reads.
    /// </summary>
    public class HangXuatBooking
    {
        public string mawbBooking { get; set; }
        /// <summary>
        /// Filled by int.Parse from the pcs column, so it serializes as a JSON number rather than a
        /// string.
        /// </summary>
        public int pcsBooking { get; set; }
        /// <summary>
        /// Stored as float, which holds about seven significant digits, so a gw such as 123456.78
        /// cannot be kept exactly.
        /// </summary>
        public float gwBooking { get; set; }
        public string flightNoBooking { get; set; }
        public string flightDateTimeBooking { get; set; }
        public string cutotBooking { get; set; }
        public string cuteBooking { get; set; }
        public string fwdBooking { get; set; }
        public string warehouseBooking { get; set; }
    }
    /// <summary>
    /// Pre-accept row: the booking fields plus dest, SLI time, plate, export time and remark,
    /// without the two approval fields that later stages carry.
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
    /// Accepted row, and the template for the four shapes after it, which carry the same sixteen
    /// fields under their own suffixes.
    /// </summary>
    public class HangXuatAccepted
    {
        public string mawbAccepted { get; set; }
        public int pcsAccepted { get; set; }
        public float gwAccepted { get; set; }
        public string flightNoAccepted { get; set; }
        public string flightDateTimeAccepted { get; set; }
        /// <summary>
        /// Despite the PreAccepted suffix, this holds the dest column of result set 2, and the
        /// client must read it under this name.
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
        /// Copied as trimmed text from the DuyetCoDOC column, with no parsing, so any value the
        /// procedure returns passes through unchanged apart from trimming.
        /// </summary>
        public string DuyetCoDOC { get; set; }
        public string DuyetGiaoDoc { get; set; }
    }
    /// <summary>
    /// Row shape for result set 3, field for field the same as the Accepted row apart from the
    /// LoadingOnTruck suffix.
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
    }
    /// <summary>
    /// Row shape for result set 4, with the same sixteen fields under the TruckingToNBA suffix.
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
    }
    /// <summary>
    /// Row shape for result set 5. Its mawbAirPort is the only mawb property filled without
    /// trimming.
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
    }
    /// <summary>
    /// Row shape for result set 6, the last stage, with the same sixteen fields under the Complete
    /// suffix.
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
    }

    /// <summary>
    /// Response root. Each property holds one stage's rows in the procedure's result-set order, and
    /// the page method sets all seven before returning.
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
    }

}

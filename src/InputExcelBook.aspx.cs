/*
 * Backs a booking-entry page through static JSON page methods that read, insert, update and delete
 * booking rows for one MAWB. Every method calls the stored procedure
 * Web_S_QuanLyHangXuat_Booking_IUD, with an action code as the first argument. Page_Load must run
 * first in the browser session: it copies the MAWB query value into Session["MAWB"], and the read
 * and the MAWB-wide delete use that value. The write methods loop over posted rows and make one
 * procedure call per row, each stamped with the session's WebUID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Services;

namespace IXROLIX
{
    public partial class InputExcelBook : System.Web.UI.Page
    {
        /// <summary>
        /// A single instance serves every page method. The methods are static and have no page
        /// object, so they reach the database only through this field.
        /// </summary>
        static cs.SIUD siud = new cs.SIUD();

        /// <summary>
        /// Request body for the write methods: the client posts JSON whose dataInputBooks key holds
        /// an items array. The list starts empty, so a post with no items runs no loop iterations
        /// and still gets "ok".
        /// </summary>
        public class dataInputBooking
        {
            public List<InputBookings> items { get; set; } = new List<InputBookings>();
        }
        /// <summary>
        /// One booking row as exchanged with the client. The property names are the JSON keys, so
        /// renaming one changes the client contract. Every value travels as a string, including
        /// counts, weights and dates.
        /// </summary>
        public class InputBookings
        {
            public string hawb { get; set; }
            public string mawb { get; set; }
            public string fltNo { get; set; }
            public string Flt_Date { get; set; }
            public string Flt_Time { get; set; }
            public string destHawb { get; set; }
            public string destMawb { get; set; }
            public string estPcs { get; set; }
            public string estGw { get; set; }
            public string estGwVol { get; set; }
            public string fwd { get; set; }
            public string po { get; set; }
            public string shipper { get; set; }
            public string cnee { get; set; }
            public string commodity { get; set; }
            public string atadate { get; set; }
            public string doDnn { get; set; }
            public string modelNo { get; set; }
            public string cipl { get; set; }
            public string destTransit { get; set; }

            public string remark { get; set; }
            public string OneHand { get; set; }
            public string INVDNN { get; set; }
            public string PartNumber { get; set; }
            public string NhaMay { get; set; }
            public string BienSoXe { get; set; }
            public string NgayKeHoach { get; set; }
            public string intemdhl { get; set; }
        }
        /// <summary>
        /// Runs on every page request and overwrites Session["MAWB"]. A request without the MAWB
        /// parameter stores null, and later page methods in the same session then send a null MAWB.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            string mawb = Request.QueryString["MAWB"];
            Session["MAWB"] = mawb;
            string matheodoi = Request.QueryString["Matheodoi"];
           
        }
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<InputBookings> reInputBookingsByID(cs.HamDungChung.ajaxGet ajaxGet)
        {
            List<InputBookings> lst = new List<InputBookings>();
        
            cs.Pr pr = new cs.Pr();
            string mawb = System.Web.HttpContext.Current.Session["MAWB"] as string;
            // Action "2" with only the MAWB slot filled. The rows of the procedure's first result
            // table become the returned list.
            pr.BookingsParameter("2", mawb, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            DataSet ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangXuat_Booking_IUD", "swp", pr.pname, pr.pvalue);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // A DBNull cell becomes "" through ToString, and a column missing from the result
                // throws. Some names differ: for example, EST_VOL fills estGwVol and ATA_DATETIME
                // fills atadate.
                lst.Add(new InputBookings
                {
                    mawb = ds.Tables[0].Rows[i]["MAWB"].ToString(),
                    hawb = ds.Tables[0].Rows[i]["HAWB"].ToString(),
                    fltNo = ds.Tables[0].Rows[i]["FLT_No"].ToString(),
                    Flt_Date = ds.Tables[0].Rows[i]["FLT_Date"].ToString(),
                    Flt_Time = ds.Tables[0].Rows[i]["FLT_Time"].ToString(),
                    destMawb = ds.Tables[0].Rows[i]["DestMAWB"].ToString(),
                    destHawb = ds.Tables[0].Rows[i]["DestHAWB"].ToString(),
                    destTransit = ds.Tables[0].Rows[i]["DestTRANSIT"].ToString(),
                    estPcs = ds.Tables[0].Rows[i]["EST_PCS"].ToString(),
                    estGw = ds.Tables[0].Rows[i]["EST_GW"].ToString(),
                    estGwVol = ds.Tables[0].Rows[i]["EST_VOL"].ToString(),
                    doDnn = ds.Tables[0].Rows[i]["DO_DNN"].ToString(),
                    po = ds.Tables[0].Rows[i]["PO"].ToString(),
                    modelNo = ds.Tables[0].Rows[i]["ModelNo"].ToString(),
                    cipl = ds.Tables[0].Rows[i]["CIPL"].ToString(),
                    shipper = ds.Tables[0].Rows[i]["SHIPPER"].ToString(),
                    cnee = ds.Tables[0].Rows[i]["CNEE"].ToString(),
                    commodity = ds.Tables[0].Rows[i]["COMMODITY"].ToString(),
                    atadate = ds.Tables[0].Rows[i]["ATA_DATETIME"].ToString(),
                    fwd = ds.Tables[0].Rows[i]["FWD"].ToString(),
                    remark = ds.Tables[0].Rows[i]["REMARK"].ToString(),
                    OneHand = ds.Tables[0].Rows[i]["OneHand"].ToString(),
                    INVDNN = ds.Tables[0].Rows[i]["INVDNN"].ToString(),
                    PartNumber = ds.Tables[0].Rows[i]["PartNumber"].ToString(),
                    NhaMay = ds.Tables[0].Rows[i]["NhaMay"].ToString(),
                    BienSoXe = ds.Tables[0].Rows[i]["BienSoXe"].ToString(),
                    NgayKeHoach = ds.Tables[0].Rows[i]["NgayKeHoach"].ToString(),
                    intemdhl = ds.Tables[0].Rows[i]["intemdhl"].ToString()
                });
            }
            
            return lst;
        }
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string inputBookings(dataInputBooking dataInputBooks)
        {
            // A session without WebUID throws here, before any row is sent.
            string userid = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            cs.Pr pr = new cs.Pr();

            foreach (InputBookings item in dataInputBooks.items)
            {
                // Arguments are positional in BookingsParameter's slot order, not in
                // InputBookings' property order; for example, destMawb precedes destHawb and
                // destTransit. Action "0" puts userid directly after remark and intemdhl in the
                // last slot.
                pr.BookingsParameter("0", item.mawb, item.hawb, item.fltNo, item.Flt_Date, item.Flt_Time, item.destMawb, item.destHawb, item.destTransit, item.estPcs, item.estGw, item.estGwVol, item.doDnn, item.po, item.modelNo, item.cipl, item.shipper, item.cnee, item.commodity, item.atadate, item.fwd, item.remark, userid, "", "", "", "", "", item.intemdhl);
                // Each row is a separate call. If one call throws, the calls for earlier rows have
                // already completed and later rows are not sent.
                siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangXuat_Booking_IUD", "s", pr.pname, pr.pvalue);
            }
            return "ok";
        }

        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string updateBookings(dataInputBooking dataInputBooks)
        {
            string userid = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            cs.Pr pr = new cs.Pr();
            foreach (InputBookings item in dataInputBooks.items)
            {
                // Uses the insert's layout with action "3", but userid moves two slots later and
                // the two slots after remark are left empty. Keep these positions in step with
                // BookingsParameter.
                pr.BookingsParameter("3", item.mawb,item.hawb, item.fltNo, item.Flt_Date, item.Flt_Time, item.destMawb, item.destHawb, item.destTransit, item.estPcs, item.estGw, item.estGwVol, item.doDnn, item.po, item.modelNo, item.cipl, item.shipper, item.cnee, item.commodity, item.atadate, item.fwd, item.remark,"", "", userid,"","","", item.intemdhl);
                siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangXuat_Booking_IUD", "s", pr.pname, pr.pvalue);
            }
            return "ok";
        }

        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string deleteMaTheoDoi(cs.HamDungChung.ajaxGet ajaxGet)
        {
                string userid = System.Web.HttpContext.Current.Session["WebUID"].ToString(); 
                cs.Pr pr = new cs.Pr();
                string mawb = System.Web.HttpContext.Current.Session["MAWB"] as string;
                // Action "4" deletes by the MAWB that Page_Load saved in the session, not by
                // anything in the request.
                pr.BookingsParameter("4", mawb, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
                siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangXuat_Booking_IUD", "s", pr.pname, pr.pvalue);
            return "ok";
        }

        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string deleteBookings(cs.HamDungChung.ajaxGet ajaxGet)
        {
            string userid = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            cs.Pr pr = new cs.Pr();
            // Action "1" takes its MAWB from the client's ajaxGet.get rather than from the
            // session. It carries userid in the same slot that updateBookings uses.
            pr.BookingsParameter("1", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", userid, "", "", "", "");
            siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangXuat_Booking_IUD", "s", pr.pname, pr.pvalue);
            return "ok";
        }
    
    }

        
    
       
}

/*
 * Backs a second booking-entry page with the same JSON page-method pattern. Writes go to
 * Web_S_QuanLyHangXuat_Booking_Vsip_IUD through BookingVsips, while the read and the HAWB lookup
 * use Booking_IUD through BookingsParameter. Page_Load stores the MAWB under its own session key,
 * so it leaves the "MAWB" key of InputExcelBook untouched; reInputBookingsByID and deleteMaTheoDoi
 * read this key back. inputBookings makes two passes over the posted rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Services;

namespace IXROLIX
{
    public partial class InputExcelBookVsip : System.Web.UI.Page
    {
        static cs.SIUD siud = new cs.SIUD();

        public class dataInputBooking
        {
            public List<InputBookings> items { get; set; } = new List<InputBookings>();
        }
        /// <summary>
        /// Row shape for this page. The lower-case property names are the JSON keys, so the client
        /// must use these exact spellings.
        /// </summary>
        public class InputBookings
        {
            public string hawb { get; set; }
            public string mawb { get; set; }
            public string po { get; set; }
            public string onehand { get; set; }
            public string invdnn { get; set; }
            public string partnumber { get; set; }
            public string flt_no { get; set; }
            public string flt_date { get; set; }
            public string flt_time { get; set; }
            public string estpcs { get; set; }
            public string destmawb { get; set; }
            public string desthawb { get; set; }
            public string nhamay { get; set; }
            public string biensoxe { get; set; }
            public string fwd { get; set; }
            public string remark { get; set; }
            public string ngaykehoach { get; set; }
            public string intemdhl { get; set; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            string mawb = Request.QueryString["MAWB"];
            Session["InputExcelBookVsip_MAWB"] = mawb;
            string matheodoi = Request.QueryString["Matheodoi"];
        }

        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string inputBookings(dataInputBooking dataInputBooks)
        {
            string userid = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            cs.Pr pr = new cs.Pr();
            // Passed as the integer argument of every action "1" call below. The action "2" pass
            // sends the literal 1 in that position.
            int insert = 1;
        
            // First pass: action "2" with only MAWB and HAWB for each posted row. Because this is
            // a separate loop, every row's "2" call is sent before any row's "1" call.
            foreach (InputBookings item in dataInputBooks.items)
            {
                pr.BookingVsips("2", item.mawb, item.hawb, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", 1, "");
                siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangXuat_Booking_Vsip_IUD", "s", pr.pname, pr.pvalue);
            }

            foreach (InputBookings item in dataInputBooks.items)
            {
                //Add Item Data
                pr.BookingVsips("1", item.mawb, item.hawb, item.onehand, item.invdnn, item.partnumber, item.nhamay, item.biensoxe,item.flt_no,item.flt_date,item.flt_time,item.estpcs,"",item.destmawb,item.fwd,item.remark, item.po, userid, item.ngaykehoach,"",item.desthawb, insert,item.intemdhl);
                siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangXuat_Booking_Vsip_IUD", "s", pr.pname, pr.pvalue);
            }

            return "ok";
        }
        
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<InputBookings> reInputBookingsByID(cs.HamDungChung.ajaxGet ajaxGet)
        {
            List<InputBookings> lst = new List<InputBookings>();
            // Null when Page_Load has not stored a MAWB for this session under this page's key.
            string mawb = HttpContext.Current.Session["InputExcelBookVsip_MAWB"] as string;
            cs.Pr pr = new cs.Pr();

            // Reads through Web_S_QuanLyHangXuat_Booking_IUD with action "2", the same read that
            // InputExcelBook uses, and maps a subset of its columns.
            pr.BookingsParameter("2", mawb, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            DataSet ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangXuat_Booking_IUD", "swp", pr.pname, pr.pvalue);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // A DBNull cell becomes "" through ToString. intemdhl is normalised: a boolean
                // cell prints as "True" or "False", so "True" maps to "1" and anything else,
                // including an empty cell, maps to "0".
                lst.Add(new InputBookings
                {
                    mawb = ds.Tables[0].Rows[i]["MAWB"].ToString(),
                    hawb = ds.Tables[0].Rows[i]["HAWB"].ToString(),
                    po = ds.Tables[0].Rows[i]["PO"].ToString(),
                    fwd = ds.Tables[0].Rows[i]["FWD"].ToString(),
                    remark = ds.Tables[0].Rows[i]["REMARK"].ToString(),
                    onehand = ds.Tables[0].Rows[i]["OneHand"].ToString(),
                    invdnn = ds.Tables[0].Rows[i]["INVDNN"].ToString(),
                    partnumber = ds.Tables[0].Rows[i]["PartNumber"].ToString(),
                    nhamay = ds.Tables[0].Rows[i]["NhaMay"].ToString(),
                    biensoxe = ds.Tables[0].Rows[i]["BienSoXe"].ToString(),
                    ngaykehoach = ds.Tables[0].Rows[i]["ngaykehoach"].ToString(),
                    destmawb = ds.Tables[0].Rows[i]["destmawb"].ToString(),
                    estpcs = ds.Tables[0].Rows[i]["EST_PCS"].ToString(),
                    flt_no = ds.Tables[0].Rows[i]["flt_no"].ToString(),
                    flt_date = ds.Tables[0].Rows[i]["flt_date"].ToString(),
                    flt_time = ds.Tables[0].Rows[i]["flt_time"].ToString(),
                    desthawb = ds.Tables[0].Rows[i]["DestHAWB"].ToString(),
                    intemdhl = ds.Tables[0].Rows[i]["intemdhl"].ToString() == "True" ? "1" : "0",
                });
            }

            return lst;
        }

        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string deleteMaTheoDoi(cs.HamDungChung.ajaxGet ajaxGet)
        {
            DataSet ds = new DataSet();
            string mawb = HttpContext.Current.Session["InputExcelBookVsip_MAWB"] as string;
            cs.Pr pr = new cs.Pr();
            // Action "4" for the session MAWB, with 0 in the integer slot. The method answers "ok"
            // whatever the returned DataSet holds, as long as no exception is thrown.
            pr.BookingVsips("4", mawb, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", 0, "");
            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_QuanLyHangXuat_Booking_Vsip_IUD", "swp", pr.pname, pr.pvalue);
            return "ok";
        }

        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string checkTrungHawb(cs.HamDungChung.ajaxGet ajaxGet)
        {
            string message = "";
            string userid = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            cs.Pr pr = new cs.Pr();
            // Action "5" with the client's value in the HAWB slot (the third position) and the
            // MAWB slot empty.
            pr.BookingsParameter("5", "", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            DataSet ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_quanlyhangxuat_booking_iud", "swp", pr.pname, pr.pvalue);
            // Returns the trimmed HAWB of the first row. It returns "" when the DataSet is null,
            // has no table, or its first table has no rows; the last case throws at Rows[0] and is
            // caught below.
            try 
            {
                if (ds != null && ds.Tables.Count >= 1)
                {
                    message = ds.Tables[0].Rows[0]["HAWB"].ToString().Trim();
                }
            }
            catch (Exception) 
            {
                message = "";
            }
            
            return message;
        }
    }
}

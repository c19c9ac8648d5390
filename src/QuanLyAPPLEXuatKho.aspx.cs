/*
 * Page methods for records kept through the stored procedure Web_s_phanphoiapple_xuatkho: four
 * reads and three writes. Each makes one 14-argument Pr.XuatKhoAppleParameter call, whose first
 * argument selects the mode, then calls ScripSIUD for reads or UpdateSIUD for writes. Reads map
 * the first result table into XuatKhoApple or XuatKhoAppleSub and fill only the properties their
 * query returns, so the rest reach the client as null. Every method creates its own SIUD and Pr,
 * and only UpdateXuatApple reads the user ID from session.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using System.Data;
using IXROLIX.cs;

namespace IXROLIX
{
    public partial class QuanLyAPPLEXuatKho : System.Web.UI.Page
    {
        /// <summary>
        /// Does nothing on load; the page's server work is in the static page methods.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        private static SIUD siud = new SIUD();

        /// <summary>
        /// Row shape for the mode "7" read. All four values are strings as ToString gave them, with
        /// DBNull rendered as "".
        /// </summary>
        public class XuatKhoAppleSub
        {
            public string HAWB { set; get; }
            public string DN { set; get; }
            public string SSCC { set; get; }
            public string SLSSCC { set; get; }
        }

        /// <summary>
        /// Runs mode "7" with the client value in the seventh slot, the slot UpdateXuatApple fills
        /// with PLT_ID. There is no check on the result, so a call that returns no table throws at
        /// Tables[0].
        /// </summary>
        [WebMethod]
        public static List<XuatKhoAppleSub> reXuatKhoSub(HamDungChung.ajaxGet ajaxGet)
        {
            List<XuatKhoAppleSub> cnl = new List<XuatKhoAppleSub>();
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            pr.XuatKhoAppleParameter("7", "", "", "", "", "", ajaxGet.get, "", "", "", "", "", "", "");
            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_phanphoiapple_xuatkho", "swp", pr.pname, pr.pvalue);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                cnl.Add(new XuatKhoAppleSub
                {
                    HAWB = ds.Tables[0].Rows[i]["HAWB"].ToString(),
                    DN = ds.Tables[0].Rows[i]["DN"].ToString(),
                    SSCC = ds.Tables[0].Rows[i]["SSCC"].ToString(),
                    SLSSCC = ds.Tables[0].Rows[i]["SLSSCC"].ToString(),
                });
            }
            return cnl;
        }

        /// <summary>
        /// One shape shared by every read and by the UpdateXuatApple input. Each read fills a
        /// different subset; for example, reXuatKhoGhepXe sets only SoKien, CTN and PLT_ID.
        /// </summary>
        public class XuatKhoApple
        {
            public string iu { set; get; }
            public string Id { set; get; }
            public string BKSXuat { set; get; }
            public string NgayGioXuat { set; get; }
            public string LaiXe { set; get; }
            public string NVXuat { set; get; }
            public string TrangThaiCheck { set; get; }
            public string PLT_ID { set; get; }
            public string KienSo { set; get; }
            public string DN { set; get; }
            public string SSCC { set; get; }
            public string HAWB { set; get; }
            public string CTN { set; get; }
            public string SoKien { set; get; }
            public string CONSIGNEE_NAME { set; get; }
            public string Type { set; get; }
            public string GW { set; get; }
            public string DUE_FOR_CUSTOMS_CLEARANCE { set; get; }
            public string DEIVERY_TRUCK_PLATE { set; get; }
            public string DRIVER_NAME { set; get; }
            public string DRIVER_PHONE { set; get; }
            public string CARGO_ASSISTANT_NAME { set; get; }
            public string CARGO_ASSISTANT_PHONE { set; get; }
            public string SoDienThoai { set; get; }
            public string CMND { set; get; }

        }
        /// <summary>
        /// Runs mode "3" with every slot empty and fills only LaiXe, BKSXuat, SoDienThoai,
        /// NgayGioXuat, CMND and TrangThaiCheck.
        /// </summary>
        [WebMethod]
        public static List<XuatKhoApple> reXuatKho(HamDungChung.ajaxGet ajaxGet)
        {
            List<XuatKhoApple> cnl = new List<XuatKhoApple>();
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            pr.XuatKhoAppleParameter("3", "", "", "", "", "", "", "", "", "", "", "", "", "");
            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_phanphoiapple_xuatkho", "swp", pr.pname, pr.pvalue);
            // Tables[0] is read without a count check, so a call that yields no result set throws;
            // zero rows give an empty list.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                cnl.Add(new XuatKhoApple
                {
                    LaiXe = ds.Tables[0].Rows[i]["LaiXe"].ToString(),
                    BKSXuat = ds.Tables[0].Rows[i]["BKSXuat"].ToString(),
                    SoDienThoai = ds.Tables[0].Rows[i]["SoDienThoai"].ToString(),
                    NgayGioXuat = ds.Tables[0].Rows[i]["NgayGioXuat"].ToString(),
                    CMND = ds.Tables[0].Rows[i]["CMND"].ToString(),
                    TrangThaiCheck = ds.Tables[0].Rows[i]["TrangThaiCheck"].ToString(),
                });
            }
            return cnl;
        }
        /// <summary>
        /// Runs mode "0" with the client value in the last slot, which UpdateXuatApple always
        /// leaves empty.
        /// </summary>
        [WebMethod]
        public static List<XuatKhoApple> reXuatKhoGhepXe(HamDungChung.ajaxGet ajaxGet)
        {
            List<XuatKhoApple> cnl = new List<XuatKhoApple>();
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            pr.XuatKhoAppleParameter("0", "", "", "", "", "", "", "", "", "", "", "", "", ajaxGet.get);
            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_phanphoiapple_xuatkho", "swp", pr.pname, pr.pvalue);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                cnl.Add(new XuatKhoApple
                {
                    SoKien = ds.Tables[0].Rows[i]["SoKien"].ToString(),
                    CTN = ds.Tables[0].Rows[i]["CTN"].ToString(),
                    PLT_ID = ds.Tables[0].Rows[i]["PLT_ID"].ToString(),

                });
            }
            return cnl;
        }
        /// <summary>
        /// Runs mode "6" with get1 and get2 in slots two and three, the slots UpdateXuatApple fills
        /// with BKSXuat and NgayGioXuat. UpdateDuyetXuatApple and DeleteXuatApple key on the same
        /// pair.
        /// </summary>
        [WebMethod]
        public static List<XuatKhoApple> reXuatKhoPrint(HamDungChung.ajaxGet2 ajaxGet2)
        {
            List<XuatKhoApple> cnl = new List<XuatKhoApple>();
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            pr.XuatKhoAppleParameter("6", ajaxGet2.get1, ajaxGet2.get2, "", "", "", "", "", "", "", "", "", "", "");
            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_phanphoiapple_xuatkho", "swp", pr.pname, pr.pvalue);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                cnl.Add(new XuatKhoApple
                {
                    HAWB = ds.Tables[0].Rows[i]["HAWB"].ToString(),
                    SoKien = ds.Tables[0].Rows[i]["SoKien"].ToString(),
                    CTN = ds.Tables[0].Rows[i]["CTN"].ToString(),
                    DN = ds.Tables[0].Rows[i]["DN"].ToString(),
                    PLT_ID = ds.Tables[0].Rows[i]["PLT_ID"].ToString(),
                    LaiXe = ds.Tables[0].Rows[i]["LaiXe"].ToString(),
                    NgayGioXuat = ds.Tables[0].Rows[i]["NgayGioXuat"].ToString(),
                    BKSXuat = ds.Tables[0].Rows[i]["BKSXuat"].ToString(),
                    CMND = ds.Tables[0].Rows[i]["CMND"].ToString(),

                });
            }
            return cnl;
        }
        /// <summary>
        /// Writes each item with its own mode "1" call, in list order. An empty list writes nothing
        /// and returns "ok". The session user ID goes in slot five, and slots six and fourteen stay
        /// empty.
        /// </summary>
        [WebMethod]
        public static string UpdateXuatApple(List<XuatKhoApple> xuatKhoApples)
        {
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            // Needs WebUID in session; if it is missing, ToString on null throws before the first
            // write.
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            foreach (XuatKhoApple xuatKhoApple in xuatKhoApples)
            {
                pr.XuatKhoAppleParameter("1", xuatKhoApple.BKSXuat, xuatKhoApple.NgayGioXuat, xuatKhoApple.LaiXe, userId, "", xuatKhoApple.PLT_ID, xuatKhoApple.KienSo, xuatKhoApple.DN, xuatKhoApple.SSCC, xuatKhoApple.HAWB, xuatKhoApple.SoDienThoai, xuatKhoApple.CMND, "");
                siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_s_phanphoiapple_xuatkho", "swp", pr.pname, pr.pvalue);
            }
            return "ok";
        }

        /// <summary>
        /// Runs mode "4" keyed by the same two client values as reXuatKhoPrint and DeleteXuatApple.
        /// No user ID is sent, so this call works without a session entry.
        /// </summary>
        [WebMethod]
        public static string UpdateDuyetXuatApple(HamDungChung.ajaxGet2 ajaxGet2)
        {
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            pr.XuatKhoAppleParameter("4", ajaxGet2.get1, ajaxGet2.get2, "", "", "", "", "", "", "", "", "", "", "");
            siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_s_phanphoiapple_xuatkho", "swp", pr.pname, pr.pvalue);
            return "ok";
        }
        /// <summary>
        /// Runs mode "5" with the same get1 and get2 pair and returns "ok" once UpdateSIUD returns
        /// without throwing.
        /// </summary>
        [WebMethod]
        public static string DeleteXuatApple(HamDungChung.ajaxGet2 ajaxGet2)
        {
            Pr pr = new Pr();
            SIUD siud = new SIUD();
            pr.XuatKhoAppleParameter("5", ajaxGet2.get1, ajaxGet2.get2, "", "", "", "", "", "", "", "", "", "", "");
            siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_s_phanphoiapple_xuatkho", "swp", pr.pname, pr.pvalue);
            return "ok";
        }
    }
}

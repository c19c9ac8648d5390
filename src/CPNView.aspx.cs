/*
 * Serves two AJAX page methods that both call one stored procedure on the cargo connection. One
 * reads tracking rows that match a value from the browser into CPNMaTheoDoi objects. The other
 * writes edited rows back with one call per row, stamped with the session user. Both fill a
 * 38-slot positional parameter list through Pr, where the first slot is a mode code, and both use
 * one static SIUD instance.
 */
using IXROLIX.cs;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;

namespace IXROLIX
{
    public class CPNView : System.Web.UI.Page
    {
        /// <summary>
        /// One instance lives for the application domain and is used by both web methods on every
        /// request.
        /// </summary>
        private static SIUD siud = new SIUD();
        /// <summary>
        /// Row shape sent to and from the browser. Every value is a trimmed string, so numbers and
        /// dates reach the client as the database's text form.
        /// </summary>
        public class CPNMaTheoDoi
        {
            public string Id { get; set; }
            public string SoTMS { get; set; }
            public string SoInvoice { get; set; }
            public string HAWB { get; set; }
            public string BU { get; set; }
            public string Carton { get; set; }
            public string Pallet { get; set; }
            public string GW { get; set; }
            public string DiaChiGiaoHang { get; set; }
            public string NguoiNhanHang { get; set; }
            public string SDTNguoiNhanHang { get; set; }
            
            public string NgayGioThucTe { get; set; }
            public string GhiChu { get; set; }

            public string NCC { get; set; }
            public string PCS { get; set; }
            public string SDT { get; set; }
            public string TenLaiXe { get; set; }
            public string BKSXe { get; set; }
            public string SoSeal { get; set; }
            public string TaiTrong { get; set; }
            public string PIC { get; set; }

        }
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Called by script as a JSON page method, so the posted body must use the key ajaxGet to
        /// bind. The lookup value goes in slot 29 of the parameter list, the slot
        /// UpdateHAWBCPNChuyenXe in ChuyenPhatNhanh_V2 fills with MaTheoDoi.
        /// </summary>
        [WebMethod]
        public static List<CPNMaTheoDoi> reCPNMaTheoDoi(HamDungChung.ajaxGet ajaxGet)
        {
            List<CPNMaTheoDoi> reMaTheoDoi = new List<CPNMaTheoDoi>();
            Pr pr = new Pr();
            pr.ChuyenPhatNhanhParameter("10", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ajaxGet.get, "", "", "", "", "", "", "", "", "");
            DataSet ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_HN_ChuyenPhatNhanh", "swp", pr.pname, pr.pvalue);
            // Only the first result table is read. With no rows, the empty list is returned rather
            // than null, and DBNull columns become empty strings through ToString.
            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    reMaTheoDoi.Add(new CPNMaTheoDoi()
                    {
                        Id = dr["Id"].ToString().Trim(),
                        HAWB = dr["HAWB"].ToString().Trim(),
                        GW = dr["GW"].ToString().Trim(),
                        SoTMS = dr["SoTMS"].ToString().Trim(),
                        SoInvoice = dr["SoInvoice"].ToString().Trim(),
                        BU = dr["BU"].ToString().Trim(),
                        NgayGioThucTe = dr["NgayGioThucTe"].ToString().Trim(),
                        GhiChu = dr["GhiChu"].ToString().Trim(),
                        Carton = dr["Carton"].ToString().Trim(),
                        Pallet = dr["Pallet"].ToString().Trim(),
                        DiaChiGiaoHang = dr["DiaChiGiaoHang"].ToString().Trim(),
                        NguoiNhanHang = dr["NguoiNhanHang"].ToString().Trim(),
                        SDTNguoiNhanHang = dr["SDTNguoiNhanHang"].ToString().Trim(),
                        NCC = dr["NCC"].ToString().Trim(),
                        PCS = dr["PCS"].ToString().Trim(),
                        SDT = dr["SDT"].ToString().Trim(),
                        TenLaiXe = dr["TenLaiXe"].ToString().Trim(),
                        SoSeal = dr["SoSeal"].ToString().Trim(),
                        BKSXe = dr["BKSXe"].ToString().Trim(),
                        TaiTrong = dr["TaiTrong"].ToString().Trim(),
                        PIC = dr["PIC"].ToString().Trim(),
                    });

                }

            }
            return reMaTheoDoi;

        }

        /// <summary>
        /// Only Id, HAWB, PCS, GW, SoTMS, SoInvoice, NCC, BU, GhiChu, Pallet, Carton and the three
        /// delivery-contact fields are sent. The posted NgayGioThucTe, SDT, TenLaiXe, BKSXe,
        /// SoSeal, TaiTrong and PIC are dropped. The JSON key must be list.
        /// </summary>
        [WebMethod]
        public static string UpdateCPNMaTheoDoi(List<CPNMaTheoDoi> list)
        {
            // This is read before the try, so a session with no WebUID throws a
            // NullReferenceException instead of returning the error string.
            string userId = HttpContext.Current.Session["WebUID"].ToString();
            Pr pr = new Pr();
            try
            {
                foreach (CPNMaTheoDoi CPN in list)
                {

                    // The same Pr is filled again on each pass just before UpdateSIUD reads its
                    // pname and pvalue, so the two calls must stay in this order. The user id goes
                    // in slot 26, as in the write calls of ChuyenPhatNhanh_V2.
                    pr.ChuyenPhatNhanhParameter("11", CPN.Id, CPN.HAWB, CPN.PCS, CPN.GW, "", CPN.SoTMS, CPN.SoInvoice, CPN.NCC, "", "",  "", "", CPN.BU, "", "", "", "", "", "", "", "", "", CPN.GhiChu, "", userId, "", "", "", "", "", "", CPN.Pallet,CPN.Carton, CPN.DiaChiGiaoHang,CPN.NguoiNhanHang,CPN.SDTNguoiNhanHang, "");
                 siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_S_HN_ChuyenPhatNhanh", "swp", pr.pname, pr.pvalue);
                }
            }
            catch (Exception)
            {
                // Rows whose calls finished before the failing one are not undone here. The client
                // only learns that some row failed, not which one.
                return "lỗi";
            }

            return "ok";
        }
    }
}

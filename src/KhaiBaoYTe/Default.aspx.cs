/*
 * Hosts a JSON page method that client script calls with a health declaration object. IKhaiBao
 * copies the object's fields in a fixed order into the parameter builder, runs the
 * Web_S_KhaiBaoYTe_KhaiBao procedure through SIUD.UpdateSIUD and returns "OK" or "Lỗi". Page_Load
 * does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using IXROLIX.KhaiBaoYTe.cs;
using System.Data;
using System.Xml.Serialization;
using static IXROLIX.KhaiBaoYTe.cs.HamDungChung;
using System.Data.SqlClient;


namespace IXROLIX.KhaiBaoYTe
{
    public partial class Default : System.Web.UI.Page
    {
        /// <summary>
        /// Static instance that IKhaiBao shadows with its own local SIUD.
        /// </summary>
        static IXROLIX.KhaiBaoYTe.cs.SIUD siud = new IXROLIX.KhaiBaoYTe.cs.SIUD();

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Page methods must be public static. The JSON request body is deserialized into the
        /// KhaiBao argument.
        /// </summary>
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string IKhaiBao(cs.HamDungChung.KhaiBao khaiBao)
        {
            IXROLIX.KhaiBaoYTe.cs.Pr pr = new IXROLIX.KhaiBaoYTe.cs.Pr();
            IXROLIX.KhaiBaoYTe.cs.SIUD siud = new IXROLIX.KhaiBaoYTe.cs.SIUD();
            // The first two arguments are fixed as "1" and "". The argument order must match the
            // parameter builder's signature.
            pr.KhaiBaoYTeParameter("1", "", khaiBao.NgayKhaiBao, khaiBao.NhanVienId, khaiBao.HoTen, khaiBao.NamSinh, khaiBao.GioiTinh, khaiBao.CongTy,
                khaiBao.CMT_HoChieu, khaiBao.QuocTich, khaiBao.SDT, khaiBao.DiaChiThuongTru, 
                khaiBao.DauHieu1, khaiBao.DauHieu2, khaiBao.DauHieu3, khaiBao.DauHieu4, khaiBao.DauHieu5, khaiBao.DauHieu6,
                khaiBao.TiepXuc1, khaiBao.TiepXuc2, khaiBao.TiepXuc3, khaiBao.TiepXuc4);
            IXROLIX.KhaiBaoYTe.cs.SIUD.SIUDResult sIUDResult = siud.UpdateSIUD(HamDungChung.csCargo, "Web_S_KhaiBaoYTe_KhaiBao", pr.pname, pr.pvalue);
            string sIUD = "OK";
            // Only IsSuccess is checked; the result's other details are discarded before replying.
            if (!sIUDResult.IsSuccess)
            {
                sIUD = "Lỗi";
            }

            return sIUD;
        }
    }
}

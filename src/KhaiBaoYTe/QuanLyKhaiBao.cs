/*
 * Exposes a static page method that client script calls to get a list of records as JSON. It fills
 * a parameter holder with fixed values and runs "Web_S_KhaiBaoYTe_KhaiBao" through SIUD against
 * the connection named by HamDungChung.csCargo. It then copies each row of the first result table
 * into a HamDungChung.KhaiBao. Page_Load does nothing, so the data comes only from the static
 * method.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;

using System.Web.Services;
using System.Web.Script.Services;
using IXROLIX.KhaiBaoYTe.cs;

namespace IXROLIX.KhaiBaoYTe
{
    public class QuanLyKhaiBao : System.Web.UI.Page
    {
        static SIUD siud = new SIUD();

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// WebMethod together with a JSON ScriptMethod lets client script post to this method and
        /// get the returned list serialized as a JSON array; being static, it cannot reach page
        /// controls or instance state.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<HamDungChung.KhaiBao> danhSachKhaiBao(HamDungChung.ajaxGet ajaxGet)
        {
            List<HamDungChung.KhaiBao> hh = new List<HamDungChung.KhaiBao>();
            Pr pr = new Pr();
            SIUD siud = new SIUD();

            // Every call passes the same fixed values, so the result changes only with the stored
            // data; pr.pname and pr.pvalue are read in the next call only after this call on pr.
            pr.KhaiBaoYTeParameter("0", "", "2020-04-01", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            SIUD.SIUDResult sIUDResult = siud.ScripSIUD(HamDungChung.csCargo, "Web_S_KhaiBaoYTe_KhaiBao", pr.pname, pr.pvalue);
            // On a failed call, a null dataSet, no tables or no rows, the method falls through and
            // returns the empty list rather than null, so the client always gets an array.
            if (sIUDResult.IsSuccess == true)
            {
                if (sIUDResult.dataSet != null)
                {
                    DataSet ds = sIUDResult.dataSet;
                    if (ds.Tables.Count > 0)
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            // Each row becomes one entry. ToString turns a DBNull value into "",
                            // so null columns arrive as empty strings. A column name missing from
                            // the result makes the indexer throw ArgumentException. Any DateTime
                            // column comes out in the server culture's format.
                            foreach (DataRow x in ds.Tables[0].Rows)
                            {
                                hh.Add(new HamDungChung.KhaiBao()
                                {
                                    Id = x["Id"].ToString(),
                                    NgayKhaiBao = x["NgayKhaiBao"].ToString(),
                                    NhanVienId = x["NhanVienId"].ToString(),
                                    HoTen = x["HoTen"].ToString(),
                                    NamSinh = x["NamSinh"].ToString(),
                                    GioiTinh = x["GioiTinh"].ToString(),
                                    CongTy = x["CongTy"].ToString(),
                                    CMT_HoChieu = x["CMT_HoChieu"].ToString(),
                                    QuocTich = x["QuocTich"].ToString(),
                                    SDT = x["SDT"].ToString(),
                                    DiaChiThuongTru = x["DiaChiThuongTru"].ToString(),
                                    DauHieu1 = x["DauHieu1"].ToString(),
                                    DauHieu2 = x["DauHieu2"].ToString(),
                                    DauHieu3 = x["DauHieu3"].ToString(),
                                    DauHieu4 = x["DauHieu4"].ToString(),
                                    DauHieu5 = x["DauHieu5"].ToString(),
                                    DauHieu6 = x["DauHieu6"].ToString(),
                                    TiepXuc1 = x["TiepXuc1"].ToString(),
                                    TiepXuc2 = x["TiepXuc2"].ToString(),
                                    TiepXuc3 = x["TiepXuc3"].ToString(),
                                    TiepXuc4 = x["TiepXuc4"].ToString(),
                                    NgayTao = x["NgayTao"].ToString()
                                });
                            }
                        }
                }
            }

            return hh;
        }

    }
}

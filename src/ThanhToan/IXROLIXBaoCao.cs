namespace IXROLIX.ThanhToan
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Data.SqlClient;
    using System.IO;

    public partial class BaoCao : System.Web.UI.Page
    {
        public static void HANGTHUONG_OTHER_BAOCAO(IXROLIX.cs.HamDungChung.ajaxGet4 ajaxGet4)
        {
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr(); DataSet ds = new DataSet();
            List<HANGTHUONG_ALRATRA_NHAP> listHANGTHUONG_ALRATRA_NHAP = new List<HANGTHUONG_ALRATRA_NHAP>();
            List<HANGTHUONG_ALRATRA_XUAT> listHANGTHUONG_ALRATRA_XUAT = new List<HANGTHUONG_ALRATRA_XUAT>();
            List<HANGTHUONG_ALRATRA_NHAP_BOSUNG> listHANGTHUONG_ALRATRA_NHAP_BOSUNG = new List<HANGTHUONG_ALRATRA_NHAP_BOSUNG>();
            List<HANGTHUONG_ALRATRA_XUAT_BOSUNG> listHANGTHUONG_ALRATRA_XUAT_BOSUNG = new List<HANGTHUONG_ALRATRA_XUAT_BOSUNG>();
            pr.THANHTOAN_BAOCAO_CUSTOMER(ajaxGet4.get3, ajaxGet4.get1, ajaxGet4.get2);
            ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, storeName, "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    listHANGTHUONG_ALRATRA_NHAP.Add(new HANGTHUONG_ALRATRA_NHAP()
                    {
                        nhap_ngaynhap = returnDateTime(ds.Tables[0].Rows[i]["nhap_ngaynhap"].ToString().Trim(), "d"),
                        nhap_gionhap = returnTimeSpan(ds.Tables[0].Rows[i]["nhap_gionhap"].ToString().Trim()),
                        nhap_duan = ds.Tables[0].Rows[i]["nhap_duan"].ToString().Trim(),
                        nhap_tenhang = ds.Tables[0].Rows[i]["nhap_tenhang"].ToString().Trim(),
                        nhap_sokien = int.Parse(ds.Tables[0].Rows[i]["nhap_sokien"].ToString().Trim()),
                        nhap_dai = int.Parse(ds.Tables[0].Rows[i]["nhap_dai"].ToString().Trim()),
                        nhap_rong = int.Parse(ds.Tables[0].Rows[i]["nhap_rong"].ToString().Trim()),
                        nhap_cao = int.Parse(ds.Tables[0].Rows[i]["nhap_cao"].ToString().Trim()),
                        nhap_bksxe = ds.Tables[0].Rows[i]["nhap_bksxe"].ToString().Trim(),
                        nhap_ghichu = ds.Tables[0].Rows[i]["nhap_ghichu"].ToString().Trim()
                    });
                    listHANGTHUONG_ALRATRA_NHAP_BOSUNG.Add(new HANGTHUONG_ALRATRA_NHAP_BOSUNG()
                    {
                        vitri = ds.Tables[0].Rows[i]["vitri"].ToString().Trim()
                    });
                }
                for (int j = 0; j < ds.Tables[1].Rows.Count; j++)
                {
                    listHANGTHUONG_ALRATRA_XUAT.Add(new HANGTHUONG_ALRATRA_XUAT()
                    {
                        xuat_ngayxuat = returnDateTime(ds.Tables[1].Rows[j]["xuat_ngayxuat"].ToString().Trim(), "d"),
                        xuat_gioxuat = returnTimeSpan(ds.Tables[1].Rows[j]["xuat_gioxuat"].ToString().Trim()),
                        xuat_duan = ds.Tables[1].Rows[j]["xuat_duan"].ToString().Trim(),
                        xuat_tenhang = ds.Tables[1].Rows[j]["xuat_tenhang"].ToString().Trim(),
                        xuat_sokien = int.Parse(ds.Tables[1].Rows[j]["xuat_sokien"].ToString().Trim()),
                        xuat_dai = int.Parse(ds.Tables[1].Rows[j]["xuat_dai"].ToString().Trim()),
                        xuat_rong = int.Parse(ds.Tables[1].Rows[j]["xuat_rong"].ToString().Trim()),
                        xuat_cao = int.Parse(ds.Tables[1].Rows[j]["xuat_cao"].ToString().Trim()),
                        xuat_bksxe = ds.Tables[1].Rows[j]["xuat_bksxe"].ToString().Trim(),
                        xuat_ghichu = ds.Tables[1].Rows[j]["xuat_ghichu"].ToString().Trim()
                    });
                    listHANGTHUONG_ALRATRA_XUAT_BOSUNG.Add(new HANGTHUONG_ALRATRA_XUAT_BOSUNG()
                    {
                        vitri = ds.Tables[1].Rows[j]["vitri"].ToString().Trim(),
                        xuat_donvivanchuyen = ds.Tables[1].Rows[j]["xuat_donvivanchuyen"].ToString().Trim(),
                        xuat_taitrong = ds.Tables[1].Rows[j]["xuat_taitrong"].ToString().Trim(),
                        xuat_diemgiao = ds.Tables[1].Rows[j]["xuat_diemgiao"].ToString().Trim(),
                        xuat_tinhtrangthanhtoancuoc = ds.Tables[1].Rows[j]["xuat_tinhtrangthanhtoancuoc"].ToString().Trim(),
                        xuat_dongiamua = decimal.Parse(ds.Tables[1].Rows[j]["xuat_dongiamua"].ToString().Trim()),
                        xuat_dongiaban = decimal.Parse(ds.Tables[1].Rows[j]["xuat_dongiaban"].ToString().Trim()),
                        xuat_ghichuvanchuyen = ds.Tables[1].Rows[j]["xuat_ghichuvanchuyen"].ToString().Trim()
                    });
                }
            }
            Save_HANGTHUONG_ALRATRA_BaoCaoExcelToFTP(ajaxGet4.get4, listHANGTHUONG_ALRATRA_NHAP, listHANGTHUONG_ALRATRA_NHAP_BOSUNG, listHANGTHUONG_ALRATRA_XUAT, listHANGTHUONG_ALRATRA_XUAT_BOSUNG);
        }

        public static void HANGTHUONG_BAOCAO_IXDAVO(IXROLIX.cs.HamDungChung.ajaxGet4 ajaxGet4)
        {
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr(); DataSet ds = new DataSet();
            List<HANGTHUONG_IXDAVO_NHAP> list_NHAP = new List<HANGTHUONG_IXDAVO_NHAP>();
            List<HANGTHUONG_IXDAVO_XUAT> list_XUAT = new List<HANGTHUONG_IXDAVO_XUAT>();
            List<HANGTHUONG_IXDAVO_NHAP_BOSUNG> list_NHAP_BOSUNG = new List<HANGTHUONG_IXDAVO_NHAP_BOSUNG>();
            List<HANGTHUONG_IXDAVO_XUAT_BOSUNG> list_XUAT_BOSUNG = new List<HANGTHUONG_IXDAVO_XUAT_BOSUNG>();
            pr.THANHTOAN_BAOCAO_CUSTOMER(ajaxGet4.get3, ajaxGet4.get1, ajaxGet4.get2);
            ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, storeName, "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    list_NHAP.Add(new HANGTHUONG_IXDAVO_NHAP()
                    {
                        nhap_ngaynhap = returnDateTime(ds.Tables[0].Rows[i]["nhap_ngaynhap"].ToString().Trim(), "d"),
                        nhap_gionhap = returnTimeSpan(ds.Tables[0].Rows[i]["nhap_gionhap"].ToString().Trim()),
                        nhap_duan = ds.Tables[0].Rows[i]["nhap_duan"].ToString().Trim(),
                        nhap_tenhang = ds.Tables[0].Rows[i]["nhap_tenhang"].ToString().Trim(),
                        nhap_mahang = ds.Tables[0].Rows[i]["nhap_mahang"].ToString().Trim(),
                        nhap_sokien = int.Parse(ds.Tables[0].Rows[i]["nhap_sokien"].ToString().Trim()),
                        nhap_dai = int.Parse(ds.Tables[0].Rows[i]["nhap_dai"].ToString().Trim()),
                        nhap_rong = int.Parse(ds.Tables[0].Rows[i]["nhap_rong"].ToString().Trim()),
                        nhap_cao = int.Parse(ds.Tables[0].Rows[i]["nhap_cao"].ToString().Trim()),
                        nhap_bksxe = ds.Tables[0].Rows[i]["nhap_bksxe"].ToString().Trim(),
                        nhap_ghichu = ds.Tables[0].Rows[i]["nhap_ghichu"].ToString().Trim()
                    });
                    list_NHAP_BOSUNG.Add(new HANGTHUONG_IXDAVO_NHAP_BOSUNG()
                    {
                        vitri = ds.Tables[0].Rows[i]["vitri"].ToString().Trim()
                    });
                }
                for (int j = 0; j < ds.Tables[1].Rows.Count; j++)
                {
                    list_XUAT.Add(new HANGTHUONG_IXDAVO_XUAT()
                    {
                        xuat_ngayxuat = returnDateTime(ds.Tables[1].Rows[j]["xuat_ngayxuat"].ToString().Trim(), "d"),
                        xuat_gioxuat = returnTimeSpan(ds.Tables[1].Rows[j]["xuat_gioxuat"].ToString().Trim()),
                        xuat_duan = ds.Tables[1].Rows[j]["xuat_duan"].ToString().Trim(),
                        xuat_tenhang = ds.Tables[1].Rows[j]["xuat_tenhang"].ToString().Trim(),
                        xuat_mahang = ds.Tables[1].Rows[j]["xuat_mahang"].ToString().Trim(),
                        xuat_sokien = int.Parse(ds.Tables[1].Rows[j]["xuat_sokien"].ToString().Trim()),
                        xuat_dai = int.Parse(ds.Tables[1].Rows[j]["xuat_dai"].ToString().Trim()),
                        xuat_rong = int.Parse(ds.Tables[1].Rows[j]["xuat_rong"].ToString().Trim()),
                        xuat_cao = int.Parse(ds.Tables[1].Rows[j]["xuat_cao"].ToString().Trim()),
                        xuat_bksxe = ds.Tables[1].Rows[j]["xuat_bksxe"].ToString().Trim(),
                        xuat_ghichu = ds.Tables[1].Rows[j]["xuat_ghichu"].ToString().Trim()
                    });
                    list_XUAT_BOSUNG.Add(new HANGTHUONG_IXDAVO_XUAT_BOSUNG()
                    {
                        vitri = ds.Tables[1].Rows[j]["vitri"].ToString().Trim(),
                        xuat_donvivanchuyen = ds.Tables[1].Rows[j]["xuat_donvivanchuyen"].ToString().Trim(),
                        xuat_taitrong = ds.Tables[1].Rows[j]["xuat_taitrong"].ToString().Trim(),
                        xuat_diemgiao = ds.Tables[1].Rows[j]["xuat_diemgiao"].ToString().Trim(),
                        xuat_tinhtrangthanhtoancuoc = ds.Tables[1].Rows[j]["xuat_tinhtrangthanhtoancuoc"].ToString().Trim(),
                        xuat_dongiamua = decimal.Parse(ds.Tables[1].Rows[j]["xuat_dongiamua"].ToString().Trim()),
                        xuat_dongiaban = decimal.Parse(ds.Tables[1].Rows[j]["xuat_dongiaban"].ToString().Trim()),
                        xuat_ghichuvanchuyen = ds.Tables[1].Rows[j]["xuat_ghichuvanchuyen"].ToString().Trim()
                    });
                }
            }
            Save_HANGTHUONG_IXDAVO_BaoCaoExcelToFTP(ajaxGet4.get4, list_NHAP, list_NHAP_BOSUNG, list_XUAT, list_XUAT_BOSUNG);
        }
    }
}

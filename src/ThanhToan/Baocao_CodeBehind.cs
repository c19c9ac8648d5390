/*
 * Builds general-cargo statement workbooks from stored-procedure results and uploads them by FTP.
 * The web method sets the shared static storeName and excel_temp, then calls one customer builder,
 * which reads those statics, so they must be assigned before that call. Each builder runs the
 * procedure for the period, turns the first result table into nhap row objects and the second into
 * xuat row objects, and passes the lists to a Save method. On the AICHT path, Save checks the file
 * name, has Create fill the downloaded template, and uploads the workbook as BAOCAO/<name>.xlsx.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using OfficeOpenXml;
using System.IO;
using System.Data.SqlClient;
using System.Net;
using IXROLIX.cs;

namespace IXROLIX.ThanhToan
{
    public partial class BaoCao : System.Web.UI.Page
    {
        /// <summary>
        /// Page method of the general-cargo statements. The customer key get3 sets the procedure
        /// (storeName) and the template in BAOCAO/TEMP (excel_temp, which the LANVAFEN, FENVEBEX and
        /// AICHT builders download) and picks the builder; any other customer gets the OTHER
        /// statement. get1 and get2 are the period, get4 the file name.
        /// </summary>
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string ReHangThuongBaoCao(HamDungChung.ajaxGet4 ajaxGet4)
        {
            // The LANVAFEN, FENVEBEX and ALRATRA builders pass only the period, so their procedure
            // names the customer.
            storeName = "BANG_KE_DICH_VU_HANG_THUONG";
            // The template name comes from the raw customer key, so get3 = "AICHT" selects
            // HANGTHUONG_AICHT.xlsx. No entry in the switch below changes it.
            excel_temp = "HANGTHUONG_" + ajaxGet4.get3 + ".xlsx";
            // Cases match exactly and are case-sensitive, so "aicht" falls through to the OTHER
            // builder.
            switch (ajaxGet4.get3)
            {
                case "LANVAFEN":
                    storeName = "BANG_KE_DICH_VU_HANG_THUONG_LANVAFEN";
                    HANGTHUONG_LANVAFEN_BAOCAO(ajaxGet4);
                    break;
                case "FENVEBEX":
                    storeName = "BANG_KE_DICH_VU_HANG_THUONG_FENVEBEX";
                    HANGTHUONG_FENVEBEX_BAOCAO(ajaxGet4);
                    break;
                case "ALRATRA":
                    storeName = "BANG_KE_DICH_VU_HANG_THUONG_ALRATRA";
                    HANGTHUONG_ALRATRA_BAOCAO(ajaxGet4);
                    break;
                // AICHT, IXDAVO and the default keep the shared procedure name set above.
                case "AICHT":
                    HANGTHUONG_BAOCAO_AICHT(ajaxGet4);
                    break;
                case "IXDAVO":
                    HANGTHUONG_BAOCAO_IXDAVO(ajaxGet4);
                    break;
                default:
                    HANGTHUONG_OTHER_BAOCAO(ajaxGet4);
                    break;
            }
            // The method returns "ok" only after the builder finishes. Any exception from parsing,
            // the database or FTP leaves the method instead of producing a result.
            return "ok";
        }

        #region HANGTHUONG_LANVAFEN_BAOCAO
        /// <summary>
        /// Builds the LANVAFEN statement from the two result tables of the customer-specific
        /// procedure and hands both row lists to its Save method.
        /// </summary>
        public static void HANGTHUONG_LANVAFEN_BAOCAO(HamDungChung.ajaxGet4 ajaxGet4)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            List<HANGTHUONG_LANVAFEN_NHAP> l_HANGTHUONG_LANVAFEN_NHAP = new List<HANGTHUONG_LANVAFEN_NHAP>();
            List<HANGTHUONG_LANVAFEN_XUAT> l_HANGTHUONG_LANVAFEN_XUAT = new List<HANGTHUONG_LANVAFEN_XUAT>();
            // Only the period (get1, get2) goes into the parameters here, because the procedure
            // chosen in the switch already belongs to this customer.
            pr.THANHTOAN_BAOCAO(ajaxGet4.get1, ajaxGet4.get2);
            // Reads the procedure name from the static storeName, so this builder depends on
            // ReHangThuongBaoCao having set it first.
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, storeName, "swp", pr.pname, pr.pvalue);
            // If the procedure returns no table, both lists stay empty and the Save call below
            // still runs with them.
            if (ds.Tables.Count > 0)
            {
                // Each int.Parse below throws FormatException on an empty or non-numeric cell,
                // which stops the whole report. A DBNull cell also becomes an empty string through
                // ToString and throws the same way.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    l_HANGTHUONG_LANVAFEN_NHAP.Add(new HANGTHUONG_LANVAFEN_NHAP
                    {
                        nhap_ngaynhap = returnDateTime(ds.Tables[0].Rows[i]["nhap_ngaynhap"].ToString(),"d"),
                        nhap_gionhap = returnTimeSpan(ds.Tables[0].Rows[i]["nhap_gionhap"].ToString().Trim()),
                        nhap_tenhang = ds.Tables[0].Rows[i]["nhap_tenhang"].ToString().Trim(),
                        nhap_sokien = int.Parse(ds.Tables[0].Rows[i]["nhap_sokien"].ToString()),
                        nhap_dai = int.Parse(ds.Tables[0].Rows[i]["nhap_dai"].ToString()),
                        nhap_rong = int.Parse(ds.Tables[0].Rows[i]["nhap_rong"].ToString()),
                        nhap_cao = int.Parse(ds.Tables[0].Rows[i]["nhap_cao"].ToString()),
                        sotang = int.Parse(ds.Tables[0].Rows[i]["sotang"].ToString()),
                        sokien = int.Parse(ds.Tables[0].Rows[i]["sokien"].ToString()),
                        nhap_bksxe = ds.Tables[0].Rows[i]["nhap_bksxe"].ToString().Trim(),
                        nhap_ghichu = ds.Tables[0].Rows[i]["nhap_ghichu"].ToString().Trim()
                    });
                }
                // Rows from the second table become xuat rows. Unlike the other text fields,
                // xuat_tenhang is not trimmed, so any spaces around it reach the sheet.
                for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                {
                    l_HANGTHUONG_LANVAFEN_XUAT.Add(new HANGTHUONG_LANVAFEN_XUAT
                    {
                        xuat_ngayxuat = returnDateTime(ds.Tables[1].Rows[i]["xuat_ngayxuat"].ToString(),"d"),
                        xuat_gioxuat = returnTimeSpan(ds.Tables[1].Rows[i]["xuat_gioxuat"].ToString().Trim()),
                        xuat_tenhang = ds.Tables[1].Rows[i]["xuat_tenhang"].ToString(),
                        xuat_sokien = int.Parse(ds.Tables[1].Rows[i]["xuat_sokien"].ToString()),
                        xuat_dai = int.Parse(ds.Tables[1].Rows[i]["xuat_dai"].ToString()),
                        xuat_rong = int.Parse(ds.Tables[1].Rows[i]["xuat_rong"].ToString()),
                        xuat_cao = int.Parse(ds.Tables[1].Rows[i]["xuat_cao"].ToString()),
                        sotang = int.Parse(ds.Tables[1].Rows[i]["sotang"].ToString()),
                        sokien = int.Parse(ds.Tables[1].Rows[i]["sokien"].ToString()),
                        xuat_bksxe = ds.Tables[1].Rows[i]["xuat_bksxe"].ToString().Trim(),
                        label = ds.Tables[1].Rows[i]["label"].ToString().Trim(),
                        xuat_ghichu = ds.Tables[1].Rows[i]["xuat_ghichu"].ToString().Trim()
                    });
                }
                
            }
            // get4 becomes the uploaded file name. The lists go in nhap then xuat order.
            Save_HANGTHUONG_LANVAFEN_BaoCaoExcelToFTP(ajaxGet4.get4, l_HANGTHUONG_LANVAFEN_NHAP, l_HANGTHUONG_LANVAFEN_XUAT);
        }
        #endregion

        #region HANGTHUONG_FENVEBEX_BAOCAO
        /// <summary>
        /// Same shape as the LANVAFEN builder, plus a third list that carries extra transport and
        /// price columns taken from each xuat row.
        /// </summary>
        public static void HANGTHUONG_FENVEBEX_BAOCAO(HamDungChung.ajaxGet4 ajaxGet4)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            List<HANGTHUONG_FENVEBEX_NHAP> l_HANGTHUONG_FENVEBEX_NHAP = new List<HANGTHUONG_FENVEBEX_NHAP>();
            List<HANGTHUONG_FENVEBEX_XUAT> l_HANGTHUONG_FENVEBEX_XUAT = new List<HANGTHUONG_FENVEBEX_XUAT>();
            List<HANGTHUONG_FENVEBEX_XUAT_BOSUNG> l_HANGTHUONG_FENVEBEX_XUAT_BOSUNG = new List<HANGTHUONG_FENVEBEX_XUAT_BOSUNG>();
            pr.THANHTOAN_BAOCAO(ajaxGet4.get1, ajaxGet4.get2);
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, storeName, "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    l_HANGTHUONG_FENVEBEX_NHAP.Add(new HANGTHUONG_FENVEBEX_NHAP
                    {
                        nhap_ngaynhap =returnDateTime(ds.Tables[0].Rows[i]["nhap_ngaynhap"].ToString(), "d"),
                        nhap_gionhap = returnTimeSpan(ds.Tables[0].Rows[i]["nhap_gionhap"].ToString().Trim()),
                        nhap_tenhang = ds.Tables[0].Rows[i]["nhap_tenhang"].ToString().Trim(),
                        nhap_sokien = int.Parse(ds.Tables[0].Rows[i]["nhap_sokien"].ToString()),
                        nhap_dai = int.Parse(ds.Tables[0].Rows[i]["nhap_dai"].ToString()),
                        nhap_rong = int.Parse(ds.Tables[0].Rows[i]["nhap_rong"].ToString()),
                        nhap_cao = int.Parse(ds.Tables[0].Rows[i]["nhap_cao"].ToString()),
                        sotang = int.Parse(ds.Tables[0].Rows[i]["sotang"].ToString()),
                        sokien = int.Parse(ds.Tables[0].Rows[i]["sokien"].ToString()),
                        nhap_bksxe = ds.Tables[0].Rows[i]["nhap_bksxe"].ToString().Trim(),
                        nhap_ghichu = ds.Tables[0].Rows[i]["nhap_ghichu"].ToString().Trim()
                    });
                }
                // Each xuat row adds one object to the main xuat list and one to the BOSUNG list.
                // Both lists therefore keep the same length and order, so index i refers to the
                // same source row in both.
                for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                {
                    l_HANGTHUONG_FENVEBEX_XUAT.Add(new HANGTHUONG_FENVEBEX_XUAT
                    {
                        xuat_ngayxuat = returnDateTime(ds.Tables[1].Rows[i]["xuat_ngayxuat"].ToString(), "d"),
                        xuat_gioxuat = returnTimeSpan(ds.Tables[1].Rows[i]["xuat_gioxuat"].ToString().Trim()),
                        xuat_tenhang = ds.Tables[1].Rows[i]["xuat_tenhang"].ToString(),
                        xuat_sokien = int.Parse(ds.Tables[1].Rows[i]["xuat_sokien"].ToString()),
                        xuat_dai = int.Parse(ds.Tables[1].Rows[i]["xuat_dai"].ToString()),
                        xuat_rong = int.Parse(ds.Tables[1].Rows[i]["xuat_rong"].ToString()),
                        xuat_cao = int.Parse(ds.Tables[1].Rows[i]["xuat_cao"].ToString()),
                        sotang = int.Parse(ds.Tables[1].Rows[i]["sotang"].ToString()),
                        xuat_bksxe = ds.Tables[1].Rows[i]["xuat_bksxe"].ToString().Trim(),
                        xuat_ghichu = ds.Tables[1].Rows[i]["xuat_ghichu"].ToString().Trim()
                    });
                    // The prices use decimal.Parse on trimmed text, so a value such as "1500.5"
                    // keeps its fraction. That value is read with the server culture's decimal
                    // separator, and an empty cell throws.
                    l_HANGTHUONG_FENVEBEX_XUAT_BOSUNG.Add(new HANGTHUONG_FENVEBEX_XUAT_BOSUNG
                    {
                        xuat_donvivanchuyen = ds.Tables[1].Rows[i]["xuat_donvivanchuyen"].ToString().Trim(),
                        xuat_taitrong = ds.Tables[1].Rows[i]["xuat_taitrong"].ToString().Trim(),
                        xuat_diemgiao = ds.Tables[1].Rows[i]["xuat_diemgiao"].ToString().Trim(),
                        xuat_tinhtrangthanhtoancuoc = ds.Tables[1].Rows[i]["xuat_tinhtrangthanhtoancuoc"].ToString().Trim(),
                        xuat_dongiamua = decimal.Parse(ds.Tables[1].Rows[i]["xuat_dongiamua"].ToString().Trim()),
                        xuat_dongiaban = decimal.Parse(ds.Tables[1].Rows[i]["xuat_dongiaban"].ToString().Trim()),
                        xuat_ghichuvanchuyen = ds.Tables[1].Rows[i]["xuat_ghichuvanchuyen"].ToString().Trim()
                    });
                }
            }
            // The three lists are passed in the order nhap, xuat, xuat BOSUNG.
            Save_HANGTHUONG_FENVEBEX_BaoCaoExcelToFTP(ajaxGet4.get4, l_HANGTHUONG_FENVEBEX_NHAP, l_HANGTHUONG_FENVEBEX_XUAT, l_HANGTHUONG_FENVEBEX_XUAT_BOSUNG);
        }
        #endregion

        #region HANGTHUONG_ALRATRA_BAOCAO
        /// <summary>
        /// Like the FENVEBEX builder, but the dimensions are decimals and both the nhap and the
        /// xuat rows get a BOSUNG companion carrying vitri and makh.
        /// </summary>
        public static void HANGTHUONG_ALRATRA_BAOCAO(HamDungChung.ajaxGet4 ajaxGet4)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            List<HANGTHUONG_ALRATRA_NHAP> l_HANGTHUONG_ALRATRA_NHAP = new List<HANGTHUONG_ALRATRA_NHAP>();
            List<HANGTHUONG_ALRATRA_XUAT> l_HANGTHUONG_ALRATRA_XUAT = new List<HANGTHUONG_ALRATRA_XUAT>();
            // The NHAP_BOSUNG list stays parallel to the NHAP list, with one entry added for each
            // table-0 row in the same loop.
            List<HANGTHUONG_ALRATRA_NHAP_BOSUNG> l_HANGTHUONG_ALRATRA_NHAP_BOSUNG= new List<HANGTHUONG_ALRATRA_NHAP_BOSUNG>();
            List<HANGTHUONG_ALRATRA_XUAT_BOSUNG> l_HANGTHUONG_ALRATRA_XUAT_BOSUNG = new List<HANGTHUONG_ALRATRA_XUAT_BOSUNG>();
            pr.THANHTOAN_BAOCAO(ajaxGet4.get1, ajaxGet4.get2);
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, storeName, "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    l_HANGTHUONG_ALRATRA_NHAP.Add(new HANGTHUONG_ALRATRA_NHAP
                    {
                        nhap_ngaynhap = returnDateTime(ds.Tables[0].Rows[i]["nhap_ngaynhap"].ToString().Trim(), "d"),
                        nhap_gionhap = returnTimeSpan(ds.Tables[0].Rows[i]["nhap_gionhap"].ToString().Trim()),
                        nhap_duan = ds.Tables[0].Rows[i]["nhap_duan"].ToString().Trim(),
                        nhap_tenhang = ds.Tables[0].Rows[i]["nhap_tenhang"].ToString().Trim(),
                        nhap_sokien = int.Parse(ds.Tables[0].Rows[i]["nhap_sokien"].ToString().Trim()),
                        nhap_dai = decimal.Parse(ds.Tables[0].Rows[i]["nhap_dai"].ToString().Trim()),
                        nhap_rong = decimal.Parse(ds.Tables[0].Rows[i]["nhap_rong"].ToString().Trim()),
                        nhap_cao = decimal.Parse(ds.Tables[0].Rows[i]["nhap_cao"].ToString().Trim()),
                        nhap_bksxe = ds.Tables[0].Rows[i]["nhap_bksxe"].ToString().Trim(),
                        nhap_ghichu = ds.Tables[0].Rows[i]["nhap_ghichu"].ToString().Trim()
                    });
                    // Added in the same iteration as the nhap row above, so the two lists line up
                    // row for row when written side by side.
                    l_HANGTHUONG_ALRATRA_NHAP_BOSUNG.Add(new HANGTHUONG_ALRATRA_NHAP_BOSUNG
                    {
                        vitri = ds.Tables[0].Rows[i]["vitri"].ToString().Trim(),
                        makh = ds.Tables[0].Rows[i]["makh"].ToString().Trim()
                    });
                }
                // A table-1 row is read here only when at least one table exists. The xuat rows
                // and their BOSUNG companions are built together.
                for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                {
                    l_HANGTHUONG_ALRATRA_XUAT.Add(new HANGTHUONG_ALRATRA_XUAT
                    {
                        xuat_ngayxuat = returnDateTime(ds.Tables[1].Rows[i]["xuat_ngayxuat"].ToString().Trim(), "d"),
                        xuat_gioxuat = returnTimeSpan(ds.Tables[1].Rows[i]["xuat_gioxuat"].ToString().Trim()),
                        xuat_duan = ds.Tables[1].Rows[i]["xuat_duan"].ToString().Trim(),
                        xuat_tenhang = ds.Tables[1].Rows[i]["xuat_tenhang"].ToString().Trim(),
                        xuat_sokien = int.Parse(ds.Tables[1].Rows[i]["xuat_sokien"].ToString().Trim()),
                        xuat_dai = decimal.Parse(ds.Tables[1].Rows[i]["xuat_dai"].ToString().Trim()),
                        xuat_rong = decimal.Parse(ds.Tables[1].Rows[i]["xuat_rong"].ToString().Trim()),
                        xuat_cao = decimal.Parse(ds.Tables[1].Rows[i]["xuat_cao"].ToString().Trim()),
                        xuat_bksxe = ds.Tables[1].Rows[i]["xuat_bksxe"].ToString().Trim(),
                        xuat_ghichu = ds.Tables[1].Rows[i]["xuat_ghichu"].ToString().Trim()
                    });
                    // Unlike the AICHT report, this one fills makh from the row.
                    l_HANGTHUONG_ALRATRA_XUAT_BOSUNG.Add(new HANGTHUONG_ALRATRA_XUAT_BOSUNG
                    {
                        vitri = ds.Tables[1].Rows[i]["vitri"].ToString().Trim(),
                        xuat_donvivanchuyen = ds.Tables[1].Rows[i]["xuat_donvivanchuyen"].ToString().Trim(),
                        xuat_taitrong = ds.Tables[1].Rows[i]["xuat_taitrong"].ToString().Trim(),
                        xuat_diemgiao = ds.Tables[1].Rows[i]["xuat_diemgiao"].ToString().Trim(),
                        xuat_tinhtrangthanhtoancuoc = ds.Tables[1].Rows[i]["xuat_tinhtrangthanhtoancuoc"].ToString().Trim(),
                        xuat_dongiamua = decimal.Parse(ds.Tables[1].Rows[i]["xuat_dongiamua"].ToString().Trim()),
                        xuat_dongiaban = decimal.Parse(ds.Tables[1].Rows[i]["xuat_dongiaban"].ToString().Trim()),
                        xuat_ghichuvanchuyen = ds.Tables[1].Rows[i]["xuat_ghichuvanchuyen"].ToString().Trim(),
                        makh = ds.Tables[1].Rows[i]["makh"].ToString().Trim()
                    });
                }
                
            }
            // The lists are passed as nhap, nhap BOSUNG, xuat, xuat BOSUNG. The AICHT Save method
            // below takes the same order.
            Save_HANGTHUONG_ALRATRA_BaoCaoExcelToFTP(ajaxGet4.get4, l_HANGTHUONG_ALRATRA_NHAP, l_HANGTHUONG_ALRATRA_NHAP_BOSUNG, l_HANGTHUONG_ALRATRA_XUAT, l_HANGTHUONG_ALRATRA_XUAT_BOSUNG);
        }
        #endregion

        #region HANGTHUONG_BAOCAO_AICHT
        /// <summary>
        /// Builds the AICHT statement. It uses the _HT row types, which add a mahang column, while
        /// the dimensions are parsed as integers.
        /// </summary>
        public static void HANGTHUONG_BAOCAO_AICHT(HamDungChung.ajaxGet4 ajaxGet4)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            List<HANGTHUONG_ALRATRA_NHAP_HT> l_HANGTHUONG_ALRATRA_NHAP = new List<HANGTHUONG_ALRATRA_NHAP_HT>();
            List<HANGTHUONG_ALRATRA_XUAT_HT> l_HANGTHUONG_ALRATRA_XUAT = new List<HANGTHUONG_ALRATRA_XUAT_HT>();
            List<HANGTHUONG_ALRATRA_NHAP_BOSUNG> l_HANGTHUONG_ALRATRA_NHAP_BOSUNG = new List<HANGTHUONG_ALRATRA_NHAP_BOSUNG>();
            List<HANGTHUONG_ALRATRA_XUAT_BOSUNG> l_HANGTHUONG_ALRATRA_XUAT_BOSUNG = new List<HANGTHUONG_ALRATRA_XUAT_BOSUNG>();
            // Unlike the other builders, the customer key goes into the parameters here, because
            // storeName is still the shared procedure name and get3 is what selects the customer's
            // rows.
            pr.THANHTOAN_BAOCAO_CUSTOMER(ajaxGet4.get3, ajaxGet4.get1, ajaxGet4.get2);
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, storeName, "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    l_HANGTHUONG_ALRATRA_NHAP.Add(new HANGTHUONG_ALRATRA_NHAP_HT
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
                    // Only vitri is set, so makh on these nhap companions keeps its default value.
                    l_HANGTHUONG_ALRATRA_NHAP_BOSUNG.Add(new HANGTHUONG_ALRATRA_NHAP_BOSUNG
                    {
                        vitri = ds.Tables[0].Rows[i]["vitri"].ToString().Trim(),
                    });
                }
                for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                {
                    l_HANGTHUONG_ALRATRA_XUAT.Add(new HANGTHUONG_ALRATRA_XUAT_HT
                    {
                        xuat_ngayxuat = returnDateTime(ds.Tables[1].Rows[i]["xuat_ngayxuat"].ToString().Trim(), "d"),
                        xuat_gioxuat = returnTimeSpan(ds.Tables[1].Rows[i]["xuat_gioxuat"].ToString().Trim()),
                        xuat_duan = ds.Tables[1].Rows[i]["xuat_duan"].ToString().Trim(),
                        xuat_tenhang = ds.Tables[1].Rows[i]["xuat_tenhang"].ToString().Trim(),
                        xuat_mahang = ds.Tables[1].Rows[i]["xuat_mahang"].ToString().Trim(),
                        xuat_sokien = int.Parse(ds.Tables[1].Rows[i]["xuat_sokien"].ToString().Trim()),
                        xuat_dai = int.Parse(ds.Tables[1].Rows[i]["xuat_dai"].ToString().Trim()),
                        xuat_rong = int.Parse(ds.Tables[1].Rows[i]["xuat_rong"].ToString().Trim()),
                        xuat_cao = int.Parse(ds.Tables[1].Rows[i]["xuat_cao"].ToString().Trim()),
                        xuat_bksxe = ds.Tables[1].Rows[i]["xuat_bksxe"].ToString().Trim(),
                        xuat_ghichu = ds.Tables[1].Rows[i]["xuat_ghichu"].ToString().Trim()
                    });
                    // Unlike the ALRATRA report, makh is not set here, so that property keeps its
                    // default in the output.
                    l_HANGTHUONG_ALRATRA_XUAT_BOSUNG.Add(new HANGTHUONG_ALRATRA_XUAT_BOSUNG
                    {
                        vitri = ds.Tables[1].Rows[i]["vitri"].ToString().Trim(),
                        xuat_donvivanchuyen = ds.Tables[1].Rows[i]["xuat_donvivanchuyen"].ToString().Trim(),
                        xuat_taitrong = ds.Tables[1].Rows[i]["xuat_taitrong"].ToString().Trim(),
                        xuat_diemgiao = ds.Tables[1].Rows[i]["xuat_diemgiao"].ToString().Trim(),
                        xuat_tinhtrangthanhtoancuoc = ds.Tables[1].Rows[i]["xuat_tinhtrangthanhtoancuoc"].ToString().Trim(),
                        xuat_dongiamua = decimal.Parse(ds.Tables[1].Rows[i]["xuat_dongiamua"].ToString().Trim()),
                        xuat_dongiaban = decimal.Parse(ds.Tables[1].Rows[i]["xuat_dongiaban"].ToString().Trim()),
                        xuat_ghichuvanchuyen = ds.Tables[1].Rows[i]["xuat_ghichuvanchuyen"].ToString().Trim()
                    });
                }
                
            }
            // The AICHT rows reuse the ALRATRA BOSUNG types, so any property added to those types
            // also shifts the columns in this report.
            Save_HANGTHUONG_AICHT_BaoCaoExcelToFTP(ajaxGet4.get4, l_HANGTHUONG_ALRATRA_NHAP, l_HANGTHUONG_ALRATRA_NHAP_BOSUNG, l_HANGTHUONG_ALRATRA_XUAT, l_HANGTHUONG_ALRATRA_XUAT_BOSUNG);
        }
        /// <summary>
        /// Validates the file name, builds the workbook, and uploads it to
        /// BAOCAO/&lt;filename&gt;.xlsx on the FTP root held in ftp. It throws ArgumentException
        /// for a rejected name and a plain Exception for a failed FTP call.
        /// </summary>
        public static void Save_HANGTHUONG_AICHT_BaoCaoExcelToFTP(string filename, List<HANGTHUONG_ALRATRA_NHAP_HT> l_HANGTHUONG_ALRATRA_NHAP, List<HANGTHUONG_ALRATRA_NHAP_BOSUNG> l_HANGTHUONG_ALRATRA_NHAP_BOSUNG, List<HANGTHUONG_ALRATRA_XUAT_HT> l_HANGTHUONG_ALRATRA_XUAT, List<HANGTHUONG_ALRATRA_XUAT_BOSUNG> l_HANGTHUONG_ALRATRA_XUAT_BOSUNG)
        {
            // The name is checked before the template is downloaded, so a bad name costs no
            // network call.
            if (!IsReportFileName(filename))
                throw new ArgumentException("Invalid report file name.", "filename");
            // Disposing this stream at the end of the block releases the workbook buffer after the
            // upload.
            using (Stream stream = Create_HANGTHUONG_AICHT_BaoCaoExcelFile(l_HANGTHUONG_ALRATRA_NHAP, l_HANGTHUONG_ALRATRA_NHAP_BOSUNG, l_HANGTHUONG_ALRATRA_XUAT, l_HANGTHUONG_ALRATRA_XUAT_BOSUNG))
            {
                // The bytes are read through this cast, so the upload needs Create to return a
                // MemoryStream. Any other stream type leaves mStream null.
                MemoryStream mStream = stream as MemoryStream;
                try
                {
                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftp + "BAOCAO/" + filename + ".xlsx");
                    request.Method = WebRequestMethods.Ftp.UploadFile;
                    request.Credentials = new NetworkCredential(user, pass);

                    // The declared length equals the full buffer, and the whole buffer is written
                    // below in one call.
                    request.ContentLength = stream.Length;
                    request.UsePassive = true;
                    request.UseBinary = true;
                    request.ServicePoint.ConnectionLimit = (int)stream.Length;
                    request.EnableSsl = false;
                    // All bytes must be written and the request stream closed before GetResponse,
                    // which completes the transfer.
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        byte[] data = mStream.ToArray();
                        requestStream.Write(data, 0, data.Length);
                        requestStream.Close();
                    }

                    // The response is only closed and not inspected. A failure status arrives as a
                    // WebException, which is handled below.
                    FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                    response.Close();
                   
                }
                catch (WebException ex)
                {
                    // When the server answered, its FTP status text (for example "550 ..." for a
                    // rejected path) becomes the message. Otherwise the network error's own
                    // message is used.
                    string status = (ex.Response as FtpWebResponse) != null ? (ex.Response as FtpWebResponse).StatusDescription : ex.Message;
                    // Callers receive a plain System.Exception with only that text, and the
                    // original WebException is not attached.
                    throw new System.Exception(status);
                }
                
            }
        }

        /// <summary>
        /// Accepts a name only if it has no character that Path.GetInvalidFileNameChars lists, has
        /// none after percent-decoding, and contains no '#'.
        /// </summary>
        private static bool IsReportFileName(string filename)
        {
            // A null name is treated as empty. An empty name passes every check, and the upload
            // then targets BAOCAO/.xlsx.
            string name = filename ?? "";
            char[] invalid = Path.GetInvalidFileNameChars();
            // The decoded check catches encoded separators. For example, "a%2Fb" looks harmless,
            // but it decodes to "a/b", which contains '/', an invalid file name character, so the
            // name is rejected. '#' is refused because in a URL it starts a fragment.
            return name.IndexOfAny(invalid) < 0
                && Uri.UnescapeDataString(name).IndexOfAny(invalid) < 0
                && name.IndexOf('#') < 0;
        }
        #endregion

        /// <summary>
        /// Downloads the AICHT template from the FTP TEMP folder and writes the four lists onto its
        /// sheets at index 2 and 3. It sets formats, the row-5 formulas and borders, and returns
        /// the package stream.
        /// </summary>
        private static Stream Create_HANGTHUONG_AICHT_BaoCaoExcelFile(List<HANGTHUONG_ALRATRA_NHAP_HT> l_HANGTHUONG_ALRATRA_NHAP, List<HANGTHUONG_ALRATRA_NHAP_BOSUNG> l_HANGTHUONG_ALRATRA_NHAP_BOSUNG, List<HANGTHUONG_ALRATRA_XUAT_HT> l_HANGTHUONG_ALRATRA_XUAT, List<HANGTHUONG_ALRATRA_XUAT_BOSUNG> l_HANGTHUONG_ALRATRA_XUAT_BOSUNG)
        {
            System.Net.WebClient wr = new System.Net.WebClient();
            string url = "";
            byte[] fileBytes = null;
            // The template folder is fixed. Only the file name varies, taken from the static
            // excel_temp.
            string folder_ftp = "BAOCAO/TEMP";
            // The download uses the FTPUsername and FTPPassword app settings, while the upload
            // uses the user and pass members.
            wr.Credentials = new System.Net.NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            // With excel_temp = "HANGTHUONG_AICHT.xlsx", the URL is ftp +
            // "BAOCAO/TEMP/HANGTHUONG_AICHT.xlsx".
            url = ftp + folder_ftp + "/" + excel_temp;
            
            try
            {
                // A failed download rethrows the WebException unchanged, so no workbook is built
                // when the template is missing.
                fileBytes = wr.DownloadData(url);
            }
            catch (WebException)
            { throw; }

            // The package is opened over the downloaded bytes, and every change below is made to
            // that in-memory copy. The template on the server is not modified.
            using (ExcelPackage p = new ExcelPackage(new MemoryStream(fileBytes)))
            {
                // Only the document properties are replaced. All template content outside the
                // written ranges stays as it was.
                p.Workbook.Properties.Author = "REPORT AUTHOR";
                p.Workbook.Properties.Title = "";
                p.Workbook.Properties.Comments = "";

                // The nhap rows go on the sheet at index 2 and the xuat rows on index 3, so the
                // template must keep that sheet order.
                var worksheetNhap = p.Workbook.Worksheets[2];
                var worksheetXuat = p.Workbook.Worksheets[3];


                // false means no header row is written, so data starts at row 5 under the
                // template's own headers. Each object's properties fill columns left to right from
                // A.
                worksheetNhap.Cells[5, 1].LoadFromCollection(l_HANGTHUONG_ALRATRA_NHAP, false);
                worksheetXuat.Cells[5, 1].LoadFromCollection(l_HANGTHUONG_ALRATRA_XUAT, false);
                // The BOSUNG lists start at column N (14) on the same row. Because each one runs
                // parallel to its main list, row 5+i shows the main and BOSUNG values of source
                // row i.
                worksheetNhap.Cells[5, 14].LoadFromCollection(l_HANGTHUONG_ALRATRA_NHAP_BOSUNG, false);
                worksheetXuat.Cells[5, 14].LoadFromCollection(l_HANGTHUONG_ALRATRA_XUAT_BOSUNG, false);
                // Formulas and formats are applied only when there is at least one nhap row.
                if(l_HANGTHUONG_ALRATRA_NHAP.Count>0)
                {
                    // Volume is the product of four cells scaled down by a million. For example,
                    // with G5=100, H5=50, I5=40 and F5=2 (length, width, height, pieces) this gives
                    // 400000/1000000 = 0.4. L then multiplies by a fixed rate: 0.4 * 27000 = 10800.
                    // These formulas are written only into row 5.
                    worksheetNhap.Cells["K5"].Formula = "G5*H5*I5*F5/1000000";
                    worksheetNhap.Cells["L5"].Formula = "K5*27000";
                    worksheetNhap.Cells["K5"].Calculate();
                    worksheetNhap.Cells["L5"].Calculate();
                    // The last data row is Count+4 because data starts at row 5. With 3 rows, the
                    // range is A5:A7.
                    worksheetNhap.Cells["A5:A" + (l_HANGTHUONG_ALRATRA_NHAP.Count+4).ToString()].Style.Numberformat.Format = "MM/dd/yyyy";
                    worksheetNhap.Cells["B5:B" + (l_HANGTHUONG_ALRATRA_NHAP.Count+4).ToString()].Style.Numberformat.Format = "HH:mm";
                    // One decimal for volume and none for the charge, so 0.4 shows as 0.4 and
                    // 10800 shows as 10,800.
                    worksheetNhap.Cells["K5:K" + (l_HANGTHUONG_ALRATRA_NHAP.Count + 4).ToString()].Style.Numberformat.Format = "#,##0.0";
                    worksheetNhap.Cells["L5:L" + (l_HANGTHUONG_ALRATRA_NHAP.Count + 4).ToString()].Style.Numberformat.Format = "#,##0";
                }
                // The xuat sheet gets the same row-5 formulas and the same per-column formats over
                // its own row count.
                if (l_HANGTHUONG_ALRATRA_XUAT.Count > 0)
                {
                    worksheetXuat.Cells["K5"].Formula = "G5*H5*I5*F5/1000000";
                    worksheetXuat.Cells["L5"].Formula = "K5*27000";
                    worksheetXuat.Cells["K5"].Calculate();
                    worksheetXuat.Cells["L5"].Calculate();
                    worksheetXuat.Cells["A5:A" + (l_HANGTHUONG_ALRATRA_XUAT.Count + 4).ToString()].Style.Numberformat.Format = "MM/dd/yyyy";
                    worksheetXuat.Cells["B5:B" + (l_HANGTHUONG_ALRATRA_XUAT.Count + 4).ToString()].Style.Numberformat.Format = "HH:mm";
                    worksheetXuat.Cells["K5:K" + (l_HANGTHUONG_ALRATRA_XUAT.Count + 4).ToString()].Style.Numberformat.Format = "#,##0.0";
                    worksheetXuat.Cells["L5:L" + (l_HANGTHUONG_ALRATRA_XUAT.Count + 4).ToString()].Style.Numberformat.Format = "#,##0";
                }
                // Borders and centring cover A to M over the data rows. With no rows, the range
                // falls back to A5:M5, so the first data row is still framed.
                using (var cells = worksheetNhap.Cells["A5:M" + (l_HANGTHUONG_ALRATRA_NHAP.Count > 0 ? (l_HANGTHUONG_ALRATRA_NHAP.Count + 4).ToString() : "5")])
                {
                    cells.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    cells.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    cells.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    cells.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    cells.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    cells.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                }
                // The same frame is applied on the xuat sheet, using the xuat count, so the two
                // sheets can end on different rows.
                using (var cells = worksheetXuat.Cells["A5:M" + (l_HANGTHUONG_ALRATRA_XUAT.Count > 0 ? (l_HANGTHUONG_ALRATRA_XUAT.Count + 4).ToString() : "5")])
                {
                    cells.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    cells.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    cells.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    cells.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    cells.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    cells.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                }
                // Save writes the package into its stream, which
                // Save_HANGTHUONG_AICHT_BaoCaoExcelToFTP then reads as the bytes to upload.
                p.Save();
                return p.Stream;
            }
        }


    }
}

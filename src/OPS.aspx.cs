/*
 * Serves cargo-operations data to client-side callers through static ASP.NET page methods. Each
 * [WebMethod] takes a HamDungChung.ajaxGet, creates its own Pr and fills it through one of Pr's
 * positional *Parameter methods, led by a code string. It then runs a named procedure through
 * siud.ScripSIUD on HamDungChung._connectionStringCARGO and copies columns of the first result
 * table into DTOs, which ASP.NET serializes back to the caller. List loaders turn every row into
 * an object, while the BYID loaders and reDuyetCNEE read only the first row. Every method keeps
 * its Pr and DataSet in locals, so no state passes between calls and they need no particular
 * order.
 */
using System;
using System.Collections.Generic;
using System.Web.Services;
using IXROLIX.cs;

namespace IXROLIX
{
    public partial class OPS : System.Web.UI.Page
    {
        /// <summary>
        /// Page_Load is empty. The page methods below are static and ASP.NET runs them without
        /// building a page instance, so code added here would not run for those calls.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
          
        }
       
        #region OPS_BEGIN
        /// <summary>
        /// Returns one OPSReViews per row that Web_s_ops_handling yields for code "24", with only
        /// MAWB set. ajaxGet is not read, so every caller gets the same list whatever it sends.
        /// </summary>
        [WebMethod]
        public static List<OPSReViews> loadMAWB(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            List<OPSReViews> data = new List<OPSReViews>();
            // Pr's positional parameter methods match values by position. Apart from the leading
            // code, this call differs from the other OPSParameter calls only where one of them
            // puts ajaxGet.get in a slot. Adding, dropping or shifting an argument moves every
            // later value onto another procedure parameter.
            pr.OPSParameter("24", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            // ScripSIUD reads the names and values that the line above left in pr. The two calls
            // must stay adjacent and in this order, or the procedure runs with other
            // parameters.
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_ops_handling", "swp", pr.pname, pr.pvalue);
            // Tables[0] is indexed with no check, so a null result or one without any table throws
            // here instead of giving an empty list. An empty first table just skips the loop and
            // returns an empty list.
            for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
            {
                // ToString().Trim() turns each cell into a string: a DBNull cell becomes "" and a
                // padded value such as "160-1234  " becomes "160-1234". Properties not listed in
                // the initializer are not set by this method.
                data.Add(new OPSReViews()
                {
                    MAWB = ds.Tables[0].Rows[k]["MAWB"].ToString().Trim(),
                });
            }
            return data;
        }
        
        /// <summary>
        /// Same procedure as loadMAWB, but with code "23" and the caller's ajaxGet.get as a filter.
        /// Each row yields MAWB, LABEL and NgayGioCheckLabel, all as trimmed strings. If
        /// NgayGioCheckLabel comes back as a date column, ToString formats it with the server's
        /// current culture instead of sending a typed date.
        /// </summary>
        [WebMethod]
        public static List<OPSReViews> loadMultipleMAWB(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            List<OPSReViews> data = new List<OPSReViews>();
            // ajaxGet.get sits in the seventh slot, after the code and five empty strings. Pr
            // pairs it with whatever parameter name belongs to that position, so it must stay
            // exactly here for the procedure to receive it as intended.
            pr.OPSParameter("23", "", "", "", "", "", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_ops_handling", "swp", pr.pname, pr.pvalue);
            for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
            {
                data.Add(new OPSReViews()
                {
                    MAWB = ds.Tables[0].Rows[k]["MAWB"].ToString().Trim(),
                    LABEL = ds.Tables[0].Rows[k]["LABEL"].ToString().Trim(),
                    NgayGioCheckLabel = ds.Tables[0].Rows[k]["NgayGioCheckLabel"].ToString().Trim(),
                });
            }
            return data;
        }

        #endregion

        #region Config pages
      
        #region MATERIAL CODE
        /// <summary>
        /// Lists material configuration rows from Web_S_OPS_Config_MATERIAL, using code "0" with
        /// every other slot empty. ajaxGet is not read. Numeric columns arrive as strings, so an Id
        /// of 15 is sent as "15".
        /// </summary>
        [WebMethod]
        public static List<MATERIAL> loadMATERIAL(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            List<MATERIAL> getJson = new List<MATERIAL>();
            pr.MATERIALParameter("0", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_OPS_Config_MATERIAL", "swp", pr.pname, pr.pvalue);
            // Each column name in the indexers below must match the procedure's result. A missing
            // or renamed column makes DataRow throw an ArgumentException for the whole call, not
            // just for that field.
            for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
            {
                getJson.Add(new MATERIAL()
                {
                    Id = ds.Tables[0].Rows[k]["Id"].ToString().Trim(),
                    Material = ds.Tables[0].Rows[k]["Material"].ToString().Trim(),
                    HSCode = ds.Tables[0].Rows[k]["HSCode"].ToString().Trim(),
                    NguoiTao = ds.Tables[0].Rows[k]["NguoiTao"].ToString().Trim(),
                    NguoiSua = ds.Tables[0].Rows[k]["NguoiSua"].ToString().Trim()
                });
            }

            return getJson;
        }
        #endregion

        #region Config DOC
        /// <summary>
        /// Lists document configuration rows from Web_s_ops_config_doc with code "0" and copies
        /// fourteen columns per row. ajaxGet is not read. Blank form columns come back as "" after
        /// trimming, whether they hold NULL or spaces.
        /// </summary>
        [WebMethod]
        public static List<listDOC> loadDOC(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            List<listDOC> getJson = new List<listDOC>();
            pr.DOCParameter("0", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_ops_config_doc", "swp", pr.pname, pr.pvalue);
            for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
            {
                getJson.Add(new listDOC()
                {
                    Id = ds.Tables[0].Rows[k]["Id"].ToString().Trim(),
                    FWD = ds.Tables[0].Rows[k]["FWD"].ToString().Trim(),
                    CODE_3_SO = ds.Tables[0].Rows[k]["CODE_3_SO"].ToString().Trim(),
                    CODE_2_CHU = ds.Tables[0].Rows[k]["CODE_2_CHU"].ToString().Trim(),
                    ISSUE_MAWB = ds.Tables[0].Rows[k]["ISSUE_MAWB"].ToString().Trim(),
                    FORM_PIN = ds.Tables[0].Rows[k]["FORM_PIN"].ToString().Trim(),
                    FORM_CSD_EU = ds.Tables[0].Rows[k]["FORM_CSD_EU"].ToString().Trim(),
                    FORM_US = ds.Tables[0].Rows[k]["FORM_US"].ToString().Trim(),
                    FORM_OTHER_1 = ds.Tables[0].Rows[k]["FORM_OTHER_1"].ToString().Trim(),
                    FORM_OTHER_2 = ds.Tables[0].Rows[k]["FORM_OTHER_2"].ToString().Trim(),
                    FORM_OTHER_3 = ds.Tables[0].Rows[k]["FORM_OTHER_3"].ToString().Trim(),
                    REMARK = ds.Tables[0].Rows[k]["REMARK"].ToString().Trim(),
                    NguoiTao = ds.Tables[0].Rows[k]["NguoiTao"].ToString().Trim(),
                    NguoiSua = ds.Tables[0].Rows[k]["NguoiSua"].ToString().Trim()
                });
            }

            return getJson;
        }
        /// <summary>
        /// Loads one document record: code "4" with ajaxGet.get in the second slot, then reads only
        /// Rows[0]. Extra rows are ignored. With no row, Rows[0] throws and the exception leaves
        /// the page method. NguoiTao and NguoiSua are not copied, so they keep whatever listDOC
        /// gives them at construction.
        /// </summary>
        [WebMethod]
        public static listDOC loadDOCBYID(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            listDOC getJson = new listDOC();
            pr.DOCParameter("4", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_ops_config_doc", "swp", pr.pname, pr.pvalue);

            // The assignments are independent of each other. Their order does not matter, but each
            // one repeats the same Rows[0] lookup on the first table.
            getJson.Id = ds.Tables[0].Rows[0]["Id"].ToString().Trim();
            getJson.FWD = ds.Tables[0].Rows[0]["FWD"].ToString().Trim();
            getJson.CODE_3_SO = ds.Tables[0].Rows[0]["CODE_3_SO"].ToString().Trim();
            getJson.CODE_2_CHU = ds.Tables[0].Rows[0]["CODE_2_CHU"].ToString().Trim();
            getJson.ISSUE_MAWB = ds.Tables[0].Rows[0]["ISSUE_MAWB"].ToString().Trim();
            getJson.FORM_PIN = ds.Tables[0].Rows[0]["FORM_PIN"].ToString().Trim();
            getJson.FORM_CSD_EU = ds.Tables[0].Rows[0]["FORM_CSD_EU"].ToString().Trim();
            getJson.FORM_US = ds.Tables[0].Rows[0]["FORM_US"].ToString().Trim();
            getJson.FORM_OTHER_1 = ds.Tables[0].Rows[0]["FORM_OTHER_1"].ToString().Trim();
            getJson.FORM_OTHER_2 = ds.Tables[0].Rows[0]["FORM_OTHER_2"].ToString().Trim();
            getJson.FORM_OTHER_3 = ds.Tables[0].Rows[0]["FORM_OTHER_3"].ToString().Trim();
            getJson.REMARK = ds.Tables[0].Rows[0]["REMARK"].ToString().Trim();
            return getJson;
        }
        #endregion

        #region AIRLINE_INFO
        /// <summary>
        /// Lists airline rows from Web_s_ops_config_airline_info with code "0", mapping nine
        /// columns per row, including the creator and editor columns. ajaxGet is not read.
        /// </summary>
        [WebMethod]
        public static List<AIRLINE_INFO> loadAIRLINE(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            List<AIRLINE_INFO> getJson = new List<AIRLINE_INFO>();
            pr.AIRLINE_INFOParameter("0", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_ops_config_airline_info", "swp", pr.pname, pr.pvalue);
            for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
            {
                getJson.Add(new AIRLINE_INFO()
                {
                    Id = ds.Tables[0].Rows[k]["Id"].ToString().Trim(),
                    Airline_Code = ds.Tables[0].Rows[k]["Airline_Code"].ToString().Trim(),
                    Airline_Name = ds.Tables[0].Rows[k]["Airline_Name"].ToString().Trim(),
                    Airline_Add = ds.Tables[0].Rows[k]["Airline_Add"].ToString().Trim(),
                    Airline_Acc_No = ds.Tables[0].Rows[k]["Airline_Acc_No"].ToString().Trim(),
                    Airline_IATA_Code = ds.Tables[0].Rows[k]["Airline_IATA_Code"].ToString().Trim(),
                    REMARK = ds.Tables[0].Rows[k]["REMARK"].ToString().Trim(),
                    NguoiTao = ds.Tables[0].Rows[k]["NguoiTao"].ToString().Trim(),
                    NguoiSua = ds.Tables[0].Rows[k]["NguoiSua"].ToString().Trim()
                });
            }

            return getJson;
        }
        /// <summary>
        /// Loads one airline by ajaxGet.get (code "4", second slot) and copies seven of its columns
        /// from Rows[0]. NguoiTao and NguoiSua are left unset. An empty result throws at the first
        /// Rows[0] read, as in the other BYID loaders.
        /// </summary>
        [WebMethod]
        public static AIRLINE_INFO loadAIRLINEBYID(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            AIRLINE_INFO getJson = new AIRLINE_INFO();
            pr.AIRLINE_INFOParameter("4", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_ops_config_airline_info", "swp", pr.pname, pr.pvalue);

            getJson.Id = ds.Tables[0].Rows[0]["Id"].ToString().Trim();
            getJson.Airline_Code = ds.Tables[0].Rows[0]["Airline_Code"].ToString().Trim();
            getJson.Airline_Name = ds.Tables[0].Rows[0]["Airline_Name"].ToString().Trim();
            getJson.Airline_Add = ds.Tables[0].Rows[0]["Airline_Add"].ToString().Trim();
            getJson.Airline_Acc_No = ds.Tables[0].Rows[0]["Airline_Acc_No"].ToString().Trim();
            getJson.Airline_IATA_Code = ds.Tables[0].Rows[0]["Airline_IATA_Code"].ToString().Trim();
            getJson.REMARK = ds.Tables[0].Rows[0]["REMARK"].ToString().Trim();
            return getJson;
        }
        #endregion

        #region FLIGHTNO_DES
        /// <summary>
        /// Lists flight-number and destination pairs from Web_s_ops_config_flightno_des with code
        /// "0", six columns per row. ajaxGet is not read. A flight with several destinations
        /// appears once per returned row, because nothing here merges rows.
        /// </summary>
        [WebMethod]
        public static List<FLIGHTNO_DES> loadFLIGHTNO(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            List<FLIGHTNO_DES> getJson = new List<FLIGHTNO_DES>();
            pr.FLIGHTNO_DESParameter("0", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_ops_config_flightno_des", "swp", pr.pname, pr.pvalue);
            for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
            {
                getJson.Add(new FLIGHTNO_DES()
                {
                    Id = ds.Tables[0].Rows[k]["Id"].ToString().Trim(),
                    FLTNO = ds.Tables[0].Rows[k]["FLTNO"].ToString().Trim(),
                    DEST = ds.Tables[0].Rows[k]["DEST"].ToString().Trim(),
                    REMARK = ds.Tables[0].Rows[k]["REMARK"].ToString().Trim(),
                    NguoiTao = ds.Tables[0].Rows[k]["NguoiTao"].ToString().Trim(),
                    NguoiSua = ds.Tables[0].Rows[k]["NguoiSua"].ToString().Trim()
                });
            }

            return getJson;
        }
        /// <summary>
        /// Loads one flight entry by ajaxGet.get with code "4". Only Id, DEST, FLTNO and REMARK
        /// come from Rows[0]. As in the other BYID loaders, more than one match returns just the
        /// first row the procedure gives.
        /// </summary>
        [WebMethod]
        public static FLIGHTNO_DES loadFLIGHTNOBYID(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            FLIGHTNO_DES getJson = new FLIGHTNO_DES();
            pr.FLIGHTNO_DESParameter("4", ajaxGet.get, "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_ops_config_flightno_des", "swp", pr.pname, pr.pvalue);

            getJson.Id = ds.Tables[0].Rows[0]["Id"].ToString().Trim();
            getJson.DEST = ds.Tables[0].Rows[0]["DEST"].ToString().Trim();
            getJson.FLTNO = ds.Tables[0].Rows[0]["FLTNO"].ToString().Trim();
            getJson.REMARK = ds.Tables[0].Rows[0]["REMARK"].ToString().Trim();
            return getJson;
        }
        #endregion

        #region Config COMMODITY
        /// <summary>
        /// Lists commodity rows from Web_s_config_commodity with code "0", seven columns per row.
        /// ajaxGet is not read.
        /// </summary>
        [WebMethod]
        public static List<LISTCOMMODITY> loadCOMMODITY(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            List<LISTCOMMODITY> getJson = new List<LISTCOMMODITY>();
            pr.COMMODITYParameter("0", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_config_commodity", "swp", pr.pname, pr.pvalue);
            for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
            {
                getJson.Add(new LISTCOMMODITY()
                {
                    Id = ds.Tables[0].Rows[k]["Id"].ToString().Trim(),
                    FWD = ds.Tables[0].Rows[k]["FWD"].ToString().Trim(),
                    MODEL = ds.Tables[0].Rows[k]["MODEL"].ToString().Trim(),
                    COMMODITY = ds.Tables[0].Rows[k]["COMMODITY"].ToString().Trim(),
                    REMARK = ds.Tables[0].Rows[k]["REMARK"].ToString().Trim(),
                    NguoiTao = ds.Tables[0].Rows[k]["NguoiTao"].ToString().Trim(),
                    NguoiSua = ds.Tables[0].Rows[k]["NguoiSua"].ToString().Trim()
                });
            }

            return getJson;
        }
        /// <summary>
        /// Loads one commodity record by ajaxGet.get with code "4", copying Id, FWD, COMMODITY,
        /// REMARK and MODEL from Rows[0]. The creator and editor fields are left unset, and an
        /// empty result throws.
        /// </summary>
        [WebMethod]
        public static LISTCOMMODITY loadCOMMODITYBYID(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            LISTCOMMODITY getJson = new LISTCOMMODITY();
            pr.COMMODITYParameter("4", ajaxGet.get, "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_config_commodity", "swp", pr.pname, pr.pvalue);

            getJson.Id = ds.Tables[0].Rows[0]["Id"].ToString().Trim();
            getJson.FWD = ds.Tables[0].Rows[0]["FWD"].ToString().Trim();
            getJson.COMMODITY = ds.Tables[0].Rows[0]["COMMODITY"].ToString().Trim();
            getJson.REMARK = ds.Tables[0].Rows[0]["REMARK"].ToString().Trim();
            getJson.MODEL = ds.Tables[0].Rows[0]["MODEL"].ToString().Trim();
            return getJson;
        }
        #endregion

        #region Config MODELPI
        /// <summary>
        /// Lists model packing-instruction rows from Web_s_ops_config_model_pi with code "0". Each
        /// row maps six columns, and this DTO gets no creator or editor fields here. ajaxGet is not
        /// read.
        /// </summary>
        [WebMethod]
        public static List<MODELPI> loadMODELPI(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            List<MODELPI> getJson = new List<MODELPI>();
            pr.MODELPIParameter("0", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_ops_config_model_pi", "swp", pr.pname, pr.pvalue);
            for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
            {
                getJson.Add(new MODELPI()
                {
                    Id = ds.Tables[0].Rows[k]["Id"].ToString().Trim(),
                    FWD = ds.Tables[0].Rows[k]["FWD"].ToString().Trim(),
                    MODEL = ds.Tables[0].Rows[k]["MODEL"].ToString().Trim(),
                    PACKING_INSTRUCTION = ds.Tables[0].Rows[k]["PACKING_INSTRUCTION"].ToString().Trim(),
                    SECTION = ds.Tables[0].Rows[k]["SECTION"].ToString().Trim(),
                    REMARK = ds.Tables[0].Rows[k]["REMARK"].ToString().Trim()
                });
            }

            return getJson;
        }
        /// <summary>
        /// Loads one model packing-instruction record by ajaxGet.get with code "4" from the same
        /// procedure as loadMODELPI, copying all six of its mapped columns from Rows[0]. An empty
        /// result throws.
        /// </summary>
        [WebMethod]
        public static MODELPI loadMODELBYID(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            MODELPI getJson = new MODELPI();
            pr.MODELPIParameter("4", ajaxGet.get, "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_ops_config_model_pi", "swp", pr.pname, pr.pvalue);

            getJson.Id = ds.Tables[0].Rows[0]["Id"].ToString().Trim();
            getJson.FWD = ds.Tables[0].Rows[0]["FWD"].ToString().Trim();
            getJson.SECTION = ds.Tables[0].Rows[0]["SECTION"].ToString().Trim();
            getJson.PACKING_INSTRUCTION = ds.Tables[0].Rows[0]["PACKING_INSTRUCTION"].ToString().Trim();
            getJson.REMARK = ds.Tables[0].Rows[0]["REMARK"].ToString().Trim();
            getJson.MODEL = ds.Tables[0].Rows[0]["MODEL"].ToString().Trim();
            return getJson;
        }
        #endregion

        #region Config DESTINATION
        /// <summary>
        /// Lists destination rows from Web_s_ops_config_dest with code "0", eight columns per row.
        /// DESTMAWB and DESTHAWB are separate columns, so one row can carry different values for
        /// the two. ajaxGet is not read.
        /// </summary>
        [WebMethod]
        public static List<DESTINATION> loadDESTIATION(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            List<DESTINATION> getJson = new List<DESTINATION>();
            pr.DESTParameter("0", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_ops_config_dest", "swp", pr.pname, pr.pvalue);
            for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
            {
                getJson.Add(new DESTINATION()
                {
                    Id = ds.Tables[0].Rows[k]["Id"].ToString().Trim(),
                    FWD = ds.Tables[0].Rows[k]["FWD"].ToString().Trim(),
                    DESTMAWB = ds.Tables[0].Rows[k]["DESTMAWB"].ToString().Trim(),
                    DESTHAWB = ds.Tables[0].Rows[k]["DESTHAWB"].ToString().Trim(),
                    PORT = ds.Tables[0].Rows[k]["PORT"].ToString().Trim(),
                    REMARK = ds.Tables[0].Rows[k]["REMARK"].ToString().Trim(),
                    NguoiTao = ds.Tables[0].Rows[k]["NguoiTao"].ToString().Trim(),
                    NguoiSua = ds.Tables[0].Rows[k]["NguoiSua"].ToString().Trim()
                });
            }

            return getJson;
        }
        /// <summary>
        /// Loads one destination by ajaxGet.get with code "4", copying six columns from Rows[0]
        /// without the creator and editor fields. An empty result throws.
        /// </summary>
        [WebMethod]
        public static DESTINATION loadDESTBYID(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            DESTINATION getJson = new DESTINATION();
            pr.DESTParameter("4", ajaxGet.get, "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_ops_config_dest", "swp", pr.pname, pr.pvalue);

            getJson.Id = ds.Tables[0].Rows[0]["Id"].ToString().Trim();
            getJson.FWD = ds.Tables[0].Rows[0]["FWD"].ToString().Trim();
            getJson.DESTMAWB = ds.Tables[0].Rows[0]["DESTMAWB"].ToString().Trim();
            getJson.DESTHAWB = ds.Tables[0].Rows[0]["DESTHAWB"].ToString().Trim();
            getJson.PORT = ds.Tables[0].Rows[0]["PORT"].ToString().Trim();
            getJson.REMARK = ds.Tables[0].Rows[0]["REMARK"].ToString().Trim();
            return getJson;
        }
        #endregion

      
        #region Config CNEESHIPPER V2
        /// <summary>
        /// Loads one shipper/consignee record by ajaxGet.get from Web_S_OPS_Config_SHIPPER_CNEE.
        /// The lookup code here is "3", not the "4" used by the other BYID loaders, so this
        /// procedure's codes must not be assumed to match theirs. Fourteen columns are copied from
        /// Rows[0], and an empty result throws.
        /// </summary>
        [WebMethod]
        public static CNEESHIPPER loadCNEESHIPPERBYID(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            CNEESHIPPER getJson = new CNEESHIPPER();
            pr.CNEESHIPPERParameter("3", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_OPS_Config_SHIPPER_CNEE", "swp", pr.pname, pr.pvalue);
            getJson.Id = ds.Tables[0].Rows[0]["Id"].ToString().Trim();
            getJson.FWD = ds.Tables[0].Rows[0]["FWD"].ToString().Trim();
            getJson.DESTMAWB = ds.Tables[0].Rows[0]["DESTMAWB"].ToString().Trim();
            getJson.DESTHAWB = ds.Tables[0].Rows[0]["DESTHAWB"].ToString().Trim();
            getJson.DESTCODE = ds.Tables[0].Rows[0]["DESTCODE"].ToString().Trim();
            getJson.SHIPPER = ds.Tables[0].Rows[0]["SHIPPER"].ToString().Trim();
            getJson.SHIPPER_Add = ds.Tables[0].Rows[0]["SHIPPER_Add"].ToString().Trim();
            getJson.SHIPPER_Tax_No = ds.Tables[0].Rows[0]["SHIPPER_Tax_No"].ToString().Trim();
            getJson.CNEE = ds.Tables[0].Rows[0]["CNEE"].ToString().Trim();
            getJson.CNEE_Add = ds.Tables[0].Rows[0]["CNEE_Add"].ToString().Trim();
            getJson.CNEE_Tax_No = ds.Tables[0].Rows[0]["CNEE_Tax_No"].ToString().Trim();
            getJson.NOTIFY = ds.Tables[0].Rows[0]["NOTIFY"].ToString().Trim();
            getJson.NOTIFY_Add = ds.Tables[0].Rows[0]["NOTIFY_Add"].ToString().Trim();
            getJson.COMMODITY = ds.Tables[0].Rows[0]["COMMODITY"].ToString().Trim();
            return getJson;
        }
        /// <summary>
        /// Lists shipper/consignee rows with code "0" from the same procedure, sixteen columns per
        /// row. That is the fourteen copied by loadCNEESHIPPERBYID plus NguoiTao and NguoiSua.
        /// ajaxGet is not read.
        /// </summary>
        [WebMethod]
        public static List<CNEESHIPPER> loadCNEESHIPPER(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            List<CNEESHIPPER> getJson = new List<CNEESHIPPER>();
            pr.CNEESHIPPERParameter("0", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_OPS_Config_SHIPPER_CNEE", "swp", pr.pname, pr.pvalue);
            for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
            {
                getJson.Add(new CNEESHIPPER()
                {
                    Id = ds.Tables[0].Rows[k]["Id"].ToString().Trim(),
                    FWD = ds.Tables[0].Rows[k]["FWD"].ToString().Trim(),
                    DESTMAWB = ds.Tables[0].Rows[k]["DESTMAWB"].ToString().Trim(),
                    DESTHAWB = ds.Tables[0].Rows[k]["DESTHAWB"].ToString().Trim(),
                    DESTCODE = ds.Tables[0].Rows[k]["DESTCODE"].ToString().Trim(),
                    SHIPPER = ds.Tables[0].Rows[k]["SHIPPER"].ToString().Trim(),
                    SHIPPER_Add = ds.Tables[0].Rows[k]["SHIPPER_Add"].ToString().Trim(),
                    SHIPPER_Tax_No = ds.Tables[0].Rows[k]["SHIPPER_Tax_No"].ToString().Trim(),
                    CNEE = ds.Tables[0].Rows[k]["CNEE"].ToString().Trim(),
                    CNEE_Add = ds.Tables[0].Rows[k]["CNEE_Add"].ToString().Trim(),
                    CNEE_Tax_No = ds.Tables[0].Rows[k]["CNEE_Tax_No"].ToString().Trim(),
                    NOTIFY = ds.Tables[0].Rows[k]["NOTIFY"].ToString().Trim(),
                    NOTIFY_Add = ds.Tables[0].Rows[k]["NOTIFY_Add"].ToString().Trim(),
                    COMMODITY = ds.Tables[0].Rows[k]["COMMODITY"].ToString().Trim(),
                    NguoiTao = ds.Tables[0].Rows[k]["NguoiTao"].ToString().Trim(),
                    NguoiSua = ds.Tables[0].Rows[k]["NguoiSua"].ToString().Trim()
                });
            }

            return getJson;
        }
        #endregion


        /// <summary>
        /// Returns the FWD values from Web_s_ops_handling under code "20" as OPSReViews objects
        /// with only FWD set. Rows are kept as returned, so any duplicates or empty values also
        /// reach the caller.
        /// </summary>
        [WebMethod]
        public static List<OPSReViews> selectFWD(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            List<OPSReViews> data = new List<OPSReViews>();
            pr.OPSParameter("20", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_ops_handling", "swp", pr.pname, pr.pvalue);
            for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
            {
                data.Add(new OPSReViews()
                {
                    FWD = ds.Tables[0].Rows[k]["FWD"].ToString().Trim(),
                });
            }
            return data;
        }

        /// <summary>
        /// Same shape as selectFWD, using code "19" and the PACKAGE column. One object per returned
        /// row, with nothing filtered here.
        /// </summary>
        [WebMethod]
        public static List<OPSReViews> selectPACKAGE(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            List<OPSReViews> data = new List<OPSReViews>();
            pr.OPSParameter("19", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_ops_handling", "swp", pr.pname, pr.pvalue);
            for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
            {
                data.Add(new OPSReViews()
                {
                    PACKAGE = ds.Tables[0].Rows[k]["PACKAGE"].ToString().Trim(),
                });
            }
            return data;
        }
        /// <summary>
        /// Same shape again, with code "18" and the BATTERRY column, spelled exactly as the
        /// procedure's result names it. The indexer needs that exact name.
        /// </summary>
        [WebMethod]
        public static List<OPSReViews> selectPin(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            List<OPSReViews> data = new List<OPSReViews>();
            pr.OPSParameter("18", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_ops_handling", "swp", pr.pname, pr.pvalue);
            for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
            {
                data.Add(new OPSReViews()
                {
                    BATTERRY = ds.Tables[0].Rows[k]["BATTERRY"].ToString().Trim(),
                });
            }
            return data;
        }


        #region duyet thiu tm
        /// <summary>
        /// Reads DuyetCNEE for one item: code "17" with ajaxGet.get in the third slot of
        /// OPSParameter, two places earlier than in loadMultipleMAWB. Only the first row's value is
        /// returned, as a trimmed string.
        /// </summary>
        [WebMethod]
        public static string reDuyetCNEE(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            // This default also covers a null DataSet or one with no tables, so the caller cannot
            // tell those cases from a stored "0". A DBNull DuyetCNEE in a row that exists returns
            // "", not "0".
            string data = "0";
            pr.OPSParameter("17", "", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_ops_handling", "swp", pr.pname, pr.pvalue);
            // The guard checks tables and rows. An empty first table keeps the default "0".
            if (ds != null && ds.Tables.Count >= 1 && ds.Tables[0].Rows.Count >= 1)
            {
                data = ds.Tables[0].Rows[0]["DuyetCNEE"].ToString().Trim();
            }
            return data;
        }


        /// <summary>
        /// Returns packing-instruction rows for Web_s_ops_handling code "16" as PIN objects, with
        /// the same six columns as loadMODELPI. ajaxGet is not read.
        /// </summary>
        [WebMethod]
        public static List<PIN> rePIN(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            List<PIN> data = new List<PIN>();
            pr.OPSParameter("16", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_ops_handling", "swp", pr.pname, pr.pvalue);
            // Unlike the config loaders, this checks for a null DataSet and for at least one table
            // before indexing. A missing result gives an empty list instead of an exception.
            if (ds != null && ds.Tables.Count >= 1)
            {
                for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
                {
                    data.Add(new PIN()
                    {
                        Id = ds.Tables[0].Rows[k]["Id"].ToString().Trim(),
                        FWD = ds.Tables[0].Rows[k]["FWD"].ToString().Trim(),
                        MODEL = ds.Tables[0].Rows[k]["MODEL"].ToString().Trim(),
                        PACKING_INSTRUCTION = ds.Tables[0].Rows[k]["PACKING_INSTRUCTION"].ToString().Trim(),
                        SECTION = ds.Tables[0].Rows[k]["SECTION"].ToString().Trim(),
                        REMARK = ds.Tables[0].Rows[k]["REMARK"].ToString().Trim()
                    });
                }
            }
            return data;
        }

        /// <summary>
        /// Returns commodity rows for Web_s_ops_handling code "15" as COMMOMDITY objects with five
        /// columns each, without the creator and editor fields. ajaxGet is not read.
        /// </summary>
        [WebMethod]
        public static List<COMMOMDITY> reCommomdity(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            List<COMMOMDITY> data = new List<COMMOMDITY>();
            pr.OPSParameter("15", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_ops_handling", "swp", pr.pname, pr.pvalue);
            // Same guard as rePIN: a null DataSet or one with no tables returns an empty list, and
            // an empty first table does too, because the loop never runs.
            if (ds != null && ds.Tables.Count >= 1)
            {
                for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
                {
                    data.Add(new COMMOMDITY()
                    {
                        Id = ds.Tables[0].Rows[k]["Id"].ToString().Trim(),
                        FWD = ds.Tables[0].Rows[k]["FWD"].ToString().Trim(),
                        MODEL = ds.Tables[0].Rows[k]["MODEL"].ToString().Trim(),
                        COMMODITY = ds.Tables[0].Rows[k]["COMMODITY"].ToString().Trim(),
                        REMARK = ds.Tables[0].Rows[k]["REMARK"].ToString().Trim()
                    });
                }
            }
            return data;
        }
        #endregion
        #endregion
    }
}

/*
 * Serves the operations page's JSON page methods. The lookups run the Web_s_ops_handling procedure
 * with a mode code and copy its first result table into trimmed strings. The writes cover the
 * configuration catalogs, shipper and consignee details, and MAWB handling rows. Each write fills
 * a fresh Pr through a positional helper and passes pr.pname and pr.pvalue to siud.UpdateSIUD,
 * together with that catalog's procedure and the CARGO connection name. The insert-or-update
 * methods pick their mode from whether the incoming Id is empty, and most writes pass the user id
 * taken from the WebUID session key. InsertUpdateOPSMAWB alone skips the helpers and inserts
 * straight into OPS_HANDLING inside one SQL transaction.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using System.Data.SqlClient;
using IXROLIX.cs;
using System.Web.UI.HtmlControls;

namespace IXROLIX
{
    public partial class OPS : System.Web.UI.Page
    {
        /// <summary>
        /// Returns the manifest rows for one key as a list of InMNF. The list is empty, never null,
        /// when the procedure gives back no data set, no table or no rows.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<InMNF> ReMNFView(cs.HamDungChung.ajaxGet ajaxGet)
        {
            // The DataSet created here is only a placeholder, because it is replaced by whatever
            // ScripSIUD returns below.
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            List<InMNF> get = new List<InMNF>();
            // Parameters are positional. Mode "10" goes first and the key goes third, the slot
            // that UpdateOPSMAWB fills with item.MAWB. Every other slot is an empty string.
            pr.OPSParameter("10", "", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            // The mode value decides which result the shared procedure returns, so the columns
            // read below must match what mode "10" produces.
            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_ops_handling", "swp", pr.pname, pr.pvalue);
            // Only table 0 is read. A null data set or one with no tables skips the loop and
            // returns the empty list.
            if (ds != null && ds.Tables.Count >= 1)
            {
                // One InMNF is added per row, in the order the procedure returns them, with no
                // filtering or sorting.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Each value is looked up by column name. If a named column is missing from
                    // the result, the indexer throws and the whole call fails. DBNull values come
                    // through as empty strings.
                    get.Add(new InMNF
                    {
                        MAWB = ds.Tables[0].Rows[i]["MAWB"].ToString().Trim(),
                        HAWB = ds.Tables[0].Rows[i]["HAWB"].ToString().Trim(),
                        DO = ds.Tables[0].Rows[i]["DO"].ToString().Trim(),

                        MODEL = ds.Tables[0].Rows[i]["MODEL"].ToString().Trim(),
                        GW = ds.Tables[0].Rows[i]["GW"].ToString().Trim(),
                        DIM = ds.Tables[0].Rows[i]["DIM"].ToString().Trim(),
                        PLT = ds.Tables[0].Rows[i]["PLT"].ToString().Trim(),
                        CTN = ds.Tables[0].Rows[i]["CTN"].ToString().Trim(),

                        PO = ds.Tables[0].Rows[i]["PO"].ToString().Trim(),
                        SR = ds.Tables[0].Rows[i]["SR"].ToString().Trim(),
                        REMARK_MAWB = ds.Tables[0].Rows[i]["REMARK_MAWB"].ToString().Trim(),
                        FWD = ds.Tables[0].Rows[i]["FWD"].ToString().Trim(),

                        SOP = ds.Tables[0].Rows[i]["SOP"].ToString().Trim(),
                        SITE = ds.Tables[0].Rows[i]["SITE"].ToString().Trim(),
                        FLTDATETIME = ds.Tables[0].Rows[i]["FLTDATETIME"].ToString().Trim(),
                        QTY = ds.Tables[0].Rows[i]["QTY"].ToString().Trim(),

                        DEST_MAWB = ds.Tables[0].Rows[i]["DEST_MAWB"].ToString().Trim(),
                        DEST_HAWB = ds.Tables[0].Rows[i]["DEST_HAWB"].ToString().Trim(),
                        FLTNO = ds.Tables[0].Rows[i]["FLTNO"].ToString().Trim(),

                        Warehouse = ds.Tables[0].Rows[i]["Warehouse"].ToString().Trim(),

                        REMARK_MIX = ds.Tables[0].Rows[i]["REMARK_MIX"].ToString().Trim(),

                        ICT = ds.Tables[0].Rows[i]["ICT"].ToString().Trim(),
                    });
                }
            }
            // May be an empty list, which the JSON serializer sends as an empty array.
            return get;
        }

        /// <summary>
        /// Returns the Warehouse value for one key as plain text, or an empty string when nothing
        /// is found.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string reWarehouseInSLI(cs.HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            string get = "";
            // Mode "11" with the key in the fourth slot, which is the slot UpdateOPSMAWB fills
            // with item.FLTNO, not the third slot used by ReMNFView.
            pr.OPSParameter("11", "", "", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_ops_handling", "swp", pr.pname, pr.pvalue);
            // This also checks the row count, so a result with a table but zero rows returns ""
            // instead of throwing on Rows[0].
            if (ds != null && ds.Tables.Count >= 1 && ds.Tables[0].Rows.Count > 0)
            {
                // Only the first row is read. When the procedure returns several rows, the rest
                // are ignored.
                get = ds.Tables[0].Rows[0]["Warehouse"].ToString().Trim();
            }
            // Either the trimmed Warehouse text or the initial empty string.
            return get;
        }

        /// <summary>
        /// Lists the saved shipper and consignee entries that match one key, one CNEEShow per row
        /// of the first table.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<CNEEShow> ReCNEEShow(cs.HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            List<CNEEShow> get = new List<CNEEShow>();
            // Mode "12" with the key in the seventh slot, the one UpdateOPSMAWB fills with
            // item.FWD.
            pr.OPSParameter("12", "", "", "", "", "", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");

            // Same procedure and connection as the other lookups; only the mode and the slot of
            // the key differ.
            ds = siud.ScripSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_ops_handling", "swp", pr.pname, pr.pvalue);
            // A null result or a result with no tables yields an empty list.
            if (ds != null && ds.Tables.Count >= 1)
            {
                // Rows are copied in procedure order. A table with zero rows leaves the list
                // empty.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // The property names match those of CNEESHIPPER, which insertUpdateCnee
                    // accepts. An Id returned here, if sent back non-empty, makes that method use
                    // mode "2".
                    get.Add(new CNEEShow
                    {
                        Id = ds.Tables[0].Rows[i]["Id"].ToString().Trim(),
                        FWD = ds.Tables[0].Rows[i]["FWD"].ToString().Trim(),
                        DESTMAWB = ds.Tables[0].Rows[i]["DESTMAWB"].ToString().Trim(),
                        DESTHAWB = ds.Tables[0].Rows[i]["DESTHAWB"].ToString().Trim(),
                        DESTCODE = ds.Tables[0].Rows[i]["DESTCODE"].ToString().Trim(),

                        SHIPPER = ds.Tables[0].Rows[i]["SHIPPER"].ToString().Trim(),
                        SHIPPER_Add = ds.Tables[0].Rows[i]["SHIPPER_Add"].ToString().Trim(),
                        SHIPPER_Tax_No = ds.Tables[0].Rows[i]["SHIPPER_Tax_No"].ToString().Trim(),

                        CNEE = ds.Tables[0].Rows[i]["CNEE"].ToString().Trim(),
                        CNEE_Add = ds.Tables[0].Rows[i]["CNEE_Add"].ToString().Trim(),
                        CNEE_Tax_No = ds.Tables[0].Rows[i]["CNEE_Tax_No"].ToString().Trim(),

                        NOTIFY = ds.Tables[0].Rows[i]["NOTIFY"].ToString().Trim(),
                        NOTIFY_Add = ds.Tables[0].Rows[i]["NOTIFY_Add"].ToString().Trim(),

                        COMMODITY = ds.Tables[0].Rows[i]["COMMODITY"].ToString().Trim(),
                        
                    });
                }
            }
            // An empty list when nothing matched.
            return get;
        }

        /// <summary>
        /// Saves one document configuration record and replies with the mode it used.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string insertUpdateDOC(OPS.listDOC listDOC)
        {
            // A fresh Pr per call, so no parameter lists carry over between requests.
            Pr pr = new Pr();
            string id = "";
            string sp = "";
            // Requires a session holding WebUID. Without it, ToString on the missing value throws
            // before anything is written.
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            // Only an exact empty string selects "1". A null Id is not equal to "" and so selects
            // "2". For example, Id "" gives "1", while Id "5" or null gives "2".
            if (listDOC.Id == "") { sp = "1"; } else { sp = "2"; }

            // Positional. The mode and Id come first, then the record fields, then the user id
            // twice with empty strings around it. Every catalog helper in this file ends with this
            // same tail.
            pr.DOCParameter(sp, listDOC.Id, listDOC.FWD, listDOC.CODE_3_SO, listDOC.CODE_2_CHU, listDOC.ISSUE_MAWB, listDOC.FORM_PIN, listDOC.FORM_CSD_EU, listDOC.FORM_US, listDOC.FORM_OTHER_1, listDOC.FORM_OTHER_2, listDOC.FORM_OTHER_3, listDOC.REMARK, "", userId, "", userId, "");
            // The return value of UpdateSIUD is not read, so the reply below does not depend on
            // what the procedure did.
            siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_ops_config_doc", "swp", pr.pname, pr.pvalue);

            try
            {
                // The reply is the chosen mode, "1" or "2", so the client can tell which branch
                // ran.
                id = sp;
            }
            catch
            {
                id = "error";
            }
            // Holds "1", "2" or "error".
            return id;
        }

        /// <summary>
        /// Removes one document configuration record by key and replies "ok".
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string deleteDOC(cs.HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            string status = "";
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();

            // Mode "3" with the key in the second slot, where insertUpdateDOC puts listDOC.Id. The
            // user id sits in the same slots as in that method.
            pr.DOCParameter("3", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", userId, "", userId, "");
            // Sent to the same procedure as the insert and update, so the mode alone tells them
            // apart.
            siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_ops_config_doc", "swp", pr.pname, pr.pvalue);
            try
            {
                // "ok" is set once UpdateSIUD has returned.
                status = "ok";
            }
            catch
            {
                status = "error";
            }
            // "ok" or "error".
            return status;
        }

        /// <summary>
        /// Inserts or updates one airline record, following the same pattern as insertUpdateDOC.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string insertUpdateAIRLINE(AIRLINE_INFO aIRLINE_INFO)
        {
            Pr pr = new Pr();
            string id = "";
            string sp = "";
            // Needs WebUID in the session, as the other writes do.
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            // Empty Id gives "1" and anything else, null included, gives "2".
            if (aIRLINE_INFO.Id == "") { sp = "1"; } else { sp = "2"; }

            // Seven values follow the mode in order: Id, code, name, address, account number, IATA
            // code and remark. The order must match the helper's parameter order.
            pr.AIRLINE_INFOParameter(sp, aIRLINE_INFO.Id, aIRLINE_INFO.Airline_Code, aIRLINE_INFO.Airline_Name, aIRLINE_INFO.Airline_Add, aIRLINE_INFO.Airline_Acc_No, aIRLINE_INFO.Airline_IATA_Code, aIRLINE_INFO.REMARK, "", userId, "", userId, "");
            // Uses the airline configuration procedure.
            siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_ops_config_airline_info", "swp", pr.pname, pr.pvalue);

            try
            {
                // Replies with the mode chosen above.
                id = sp;
            }
            catch
            {
                id = "error";
            }
            // "1", "2" or "error".
            return id;
        }

        /// <summary>
        /// Deletes one airline record using the key in ajaxGet.get.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string deleteAIRLINE(cs.HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            string status = "";

            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();

            // Mode "3" with the key in the Id slot. The seven empty strings between the key and
            // the first user id match the seven values the insert puts there.
            pr.AIRLINE_INFOParameter("3", ajaxGet.get, "", "", "", "", "", "", "", userId, "", userId, "");
            // Same airline procedure as the insert.
            siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_ops_config_airline_info", "swp", pr.pname, pr.pvalue);
            try
            {
                status = "ok";
            }
            catch
            {
                status = "error";
            }
            // "ok" or "error".
            return status;
        }

        /// <summary>
        /// Inserts or updates one flight number and destination pair.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string insertUpdateFLIGHTNO(FLIGHTNO_DES fLIGHTNO)
        {
            Pr pr = new Pr();
            string id = "";
            string sp = "";
            // WebUID must be in the session.
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            // The same empty-Id rule as the other catalog writes.
            if (fLIGHTNO.Id == "") { sp = "1"; } else { sp = "2"; }

            // After the mode and Id come the flight number, destination and remark, then the
            // shared user-id tail.
            pr.FLIGHTNO_DESParameter(sp, fLIGHTNO.Id, fLIGHTNO.FLTNO, fLIGHTNO.DEST, fLIGHTNO.REMARK, "", userId, "", userId, "");
            // Uses the flight-number configuration procedure.
            siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_ops_config_flightno_des", "swp", pr.pname, pr.pvalue);

            try
            {
                id = sp;
            }
            catch
            {
                id = "error";
            }
            // "1", "2" or "error".
            return id;
        }

        /// <summary>
        /// Deletes one flight-number record by key.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string deleteFLIGHTNO(cs.HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            string status = "";
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();

            // Four empty strings sit between the key and the user id, matching the three fields
            // and the blank slot used by the insert.
            pr.FLIGHTNO_DESParameter("3", ajaxGet.get, "", "", "", "", userId, "", userId, "");
            // Same procedure as insertUpdateFLIGHTNO.
            siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_ops_config_flightno_des", "swp", pr.pname, pr.pvalue);
            try
            {
                status = "ok";
            }
            catch
            {
                status = "error";
            }
            // "ok" or "error".
            return status;
        }

        /// <summary>
        /// Inserts or updates one commodity entry for a forwarder and model.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string insertUpdateCommodity(LISTCOMMODITY listcommodity)
        {
            Pr pr = new Pr();
            string id = "";
            string sp = "";
            // Requires WebUID in the session.
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            // Empty Id gives "1"; a set or null Id gives "2".
            if (listcommodity.Id == "") { sp = "1"; } else { sp = "2"; }

            // After the mode and Id come the forwarder, model, commodity and remark, in that
            // order.
            pr.COMMODITYParameter(sp, listcommodity.Id, listcommodity.FWD, listcommodity.MODEL, listcommodity.COMMODITY, listcommodity.REMARK, "", userId, "", userId, "");
            // The procedure name here has no "ops" segment, unlike the other catalog procedures in
            // this file.
            siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_config_commodity", "swp", pr.pname, pr.pvalue);

            try
            {
                id = sp;
            }
            catch
            {
                id = "error";
            }
            // "1", "2" or "error".
            return id;
        }

        /// <summary>
        /// Deletes one commodity entry by key.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string deleteCOMMODITY(cs.HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            string status = "";

            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();

            // Mode "3" with five empty strings before the user id, matching the slots the insert
            // fills.
            pr.COMMODITYParameter("3", ajaxGet.get, "", "", "", "", "", userId, "", userId, "");
            // Same procedure as insertUpdateCommodity.
            siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_config_commodity", "swp", pr.pname, pr.pvalue);
            try
            {
                status = "ok";
            }
            catch
            {
                status = "error";
            }
            // "ok" or "error".
            return status;
        }

        /// <summary>
        /// Inserts or updates a model record with its packing instruction and section.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string insertUpdateModel(MODELPI modelpi)
        {
            Pr pr = new Pr();
            string id = "";
            string sp = "";
            // WebUID must be present in the session.
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            // Same empty-Id rule as above.
            if (modelpi.Id == "") { sp = "1"; } else { sp = "2"; }

            // After the mode and Id come the forwarder, model, packing instruction, section and
            // remark.
            pr.MODELPIParameter(sp, modelpi.Id, modelpi.FWD, modelpi.MODEL, modelpi.PACKING_INSTRUCTION, modelpi.SECTION, modelpi.REMARK, "", userId, "", userId, "");
            // Uses the model configuration procedure.
            siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_ops_config_model_pi", "swp", pr.pname, pr.pvalue);

            try
            {
                id = sp;
            }
            catch
            {
                id = "error";
            }
            // "1", "2" or "error".
            return id;
        }

        /// <summary>
        /// Deletes one model record by key.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string deleteMODEL(cs.HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            string status = "";

            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();

            // Six empty strings precede the user id, one for each field slot the insert fills.
            pr.MODELPIParameter("3", ajaxGet.get, "", "", "", "", "", "", userId, "", userId, "");
            // Same procedure as insertUpdateModel.
            siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_ops_config_model_pi", "swp", pr.pname, pr.pvalue);
            try
            {
                status = "ok";
            }
            catch
            {
                status = "error";
            }
            // "ok" or "error".
            return status;
        }

        /// <summary>
        /// Inserts or updates one destination record.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string insertUpdateDest(DESTINATION desttination)
        {
            Pr pr = new Pr();
            string id = "";
            string sp = "";
            // Requires WebUID in the session.
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            // Empty Id gives "1", anything else gives "2".
            if (desttination.Id == "") { sp = "1"; } else { sp = "2"; }

            // After the mode and Id come the port, MAWB destination, HAWB destination, forwarder
            // and remark.
            pr.DESTParameter(sp, desttination.Id, desttination.PORT, desttination.DESTMAWB, desttination.DESTHAWB, desttination.FWD, desttination.REMARK, "", userId, "", userId, "");
            // Uses the destination configuration procedure.
            siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_ops_config_dest", "swp", pr.pname, pr.pvalue);

            try
            {
                id = sp;
            }
            catch
            {
                id = "error";
            }
            // "1", "2" or "error".
            return id;
        }

        /// <summary>
        /// Deletes one destination record by key.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string deleteDEST(cs.HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            string status = "";

            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();

            // Six empty strings before the user id, aligned with the insert's layout.
            pr.DESTParameter("3", ajaxGet.get, "", "", "", "", "", "", userId, "", userId, "");
            // Same procedure as insertUpdateDest.
            siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_ops_config_dest", "swp", pr.pname, pr.pvalue);
            try
            {
                status = "ok";
            }
            catch
            {
                status = "error";
            }
            // "ok" or "error".
            return status;
        }

        /// <summary>
        /// Deletes one shipper and consignee entry by key.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string deleteCNEE(cs.HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            string status = "";
            // Reading WebUID still requires the session key, even though the parameter call below
            // passes no user id.
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();

            // Mode "4", not the "3" used by the other deletes, with the key in the Id slot and
            // every other slot empty.
            pr.CNEESHIPPERParameter("4", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            // Same procedure that insertUpdateCnee writes through.
            siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_OPS_Config_SHIPPER_CNEE", "swp", pr.pname, pr.pvalue);
            try
            {
                status = "ok";
            }
            catch
            {
                status = "error";
            }
            // "ok" or "error".
            return status;
        }

        /// <summary>
        /// Saves a batch of shipper and consignee entries, one procedure call per item.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string insertUpdateCnee(OPS.listCNEESHIPPER list_cnee_shipper)
        {
            Pr pr = new Pr();
            string id = "";
            string sp = "";
            // Requires WebUID in the session.
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            // A null items list throws here. An empty list makes no calls and the method replies
            // with the initial "".
            foreach (OPS.CNEESHIPPER item in list_cnee_shipper.items)
            {
                // The mode is chosen per item, so a single batch can mix inserts and updates.
                if (item.Id == "") { sp = "1"; } else { sp = "2"; }
                // The same Pr is refilled on every pass. The item's fields go in declaration
                // order, followed by the shared user-id tail.
                pr.CNEESHIPPERParameter(sp, item.Id, item.FWD, item.DESTMAWB, item.DESTHAWB, item.DESTCODE, item.SHIPPER, item.SHIPPER_Add, item.SHIPPER_Tax_No, item.CNEE, item.CNEE_Add, item.CNEE_Tax_No, item.NOTIFY, item.NOTIFY_Add, item.COMMODITY, "", userId, "", userId, "");
                // Each item is sent on its own, with no transaction spanning the batch.
                siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_OPS_Config_SHIPPER_CNEE", "swp", pr.pname, pr.pvalue);
            }
            
            try
            {
                // sp still holds the last item's mode. For example, items with Id "" and then "17"
                // reply "2".
                id = sp;
            }
            catch
            {
                id = "error";
            }
            // "1", "2", "" for an empty batch, or "error".
            return id;
        }

        /// <summary>
        /// Passes three client values to the tax-code update procedure and replies "ok".
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string updateMST(cs.HamDungChung.ajaxGet3 ajaxGet3)
        {
            Pr pr = new Pr();
            // Mode "0", an empty second slot, then get1, get2 and get3 in order. No session value
            // is read here.
            pr.MSTParameter("0", "", ajaxGet3.get1, ajaxGet3.get2, ajaxGet3.get3);
            // The result of the update is not read.
            siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_S_OPS_HANDLING_UPDATE_MST", "swp", pr.pname, pr.pvalue);
            string status;
            try
            {
                status = "ok";
            }
            catch
            {
                status = "error";
            }
            // "ok" or "error".
            return status;
        }

        /// <summary>
        /// Writes edited shipper, consignee and handling details for each row, then replies with a
        /// fixed notice.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static OPS.ThongBao UpdateCNEE(List<OPS.OPSReViews> DataInput)
        {
            Pr pr = new Pr();

            // Both session keys must exist, because a missing one throws before any row is
            // written.
            string userGroup = System.Web.HttpContext.Current.Session["WUGroup"].ToString();
            ThongBao tb = new ThongBao();
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();

            // One call per row in list order. A null list throws here.
            foreach (OPS.OPSReViews item in DataInput)
            {
                // Mode "0". MAWB sits in the twelfth slot, and slots two, five, eight and thirteen
                // stay empty. The remaining fields follow in the order the helper expects.
                pr.UpdateDuyetCNEEParameter("0", "", item.SHIPPER, item.SHIPPER_Add, "", item.CNEE, item.CNEE_Add, "", item.NOTIFY, item.NOTIFY_Add, item.COMMODITY, item.MAWB, "", item.HANDLING_INFO, item.PACKAGE, item.BATTERRY, item.REMARK_SLI, item.MaSoThue, item.BOOK, item.HSCODE, item.REMARK_MAWB);
                // The same Pr is refilled and sent for every row.
                siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_ops_handling_update_cnee", "swp", pr.pname, pr.pvalue);
            }

            try
            {
                // The success title and text are set after the loop, whatever the procedure did.
                tb.TieuDe = "Thành công!";
                tb.NoiDung = "Thông tin kế hoạch đã được cập nhật";
            }
            catch
            {
                tb.TieuDe = "Thất bại!";
                tb.NoiDung = "Dữ liệu chưa được cập nhật";
            }
            // Always a ThongBao object, either the success one or the failure one.
            return tb;
        }

        /// <summary>
        /// Sends one key to the consignee update procedure in mode "1" and replies with the same
        /// notice as UpdateCNEE.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static OPS.ThongBao DuyetCNEE(cs.HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();

            // Requires WUGroup and WebUID in the session, just as UpdateCNEE does.
            string userGroup = System.Web.HttpContext.Current.Session["WUGroup"].ToString();
            ThongBao tb = new ThongBao();
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();

            // The key sits in the twelfth slot, the one UpdateCNEE fills with item.MAWB. Every
            // other slot apart from the mode is empty.
            pr.UpdateDuyetCNEEParameter("1", "", "", "", "", "", "", "", "", "", "", ajaxGet.get, "", "", "", "", "", "", "", "", "");

            // Same procedure as UpdateCNEE, told apart only by the mode.
            siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_ops_handling_update_cnee", "swp", pr.pname, pr.pvalue);

            try
            {
                tb.TieuDe = "Thành công!";
                tb.NoiDung = "Thông tin kế hoạch đã được cập nhật";
            }
            catch
            {
                tb.TieuDe = "Thất bại!";
                tb.NoiDung = "Dữ liệu chưa được cập nhật";
            }
            // Always a ThongBao.
            return tb;
        }

        /// <summary>
        /// Inserts every row of DataInput as a new OPS_HANDLING record in one transaction, so
        /// either all rows are stored or none are.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static OPS.ThongBao InsertUpdateOPSMAWB(List<OPS.OPSReViews> DataInput)
        {
            ThongBao tb = new ThongBao();
            // Stored in NguoiTao on every inserted row, so WebUID must be in the session.
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();

            // _connectionStringCARGO is used as the name of a configured connection string. A
            // missing entry makes the indexer return null and the property access throw.
            using (SqlConnection cn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings[HamDungChung._connectionStringCARGO].ConnectionString))
            {
                // Thirty-three columns, thirty-one of them parameters. HienThi is always '1' and
                // NgayTao is always an empty string. The VALUES list must stay in the same order
                // as the column list.
                string sqlIN = "INSERT INTO [dbo].[OPS_HANDLING] (MAWB,FLTNO,FLTDATETIME,DEST_MAWB, FWD,HAWB,DEST_HAWB, DO,PO,SR,PLT,CTN,QTY, GW,DIM,MODEL,REMARK_MAWB,REMARK_DO,SLIDateTime,SLI,LABEL,DOC,TRUCK_ID,TRUCKDATETIME,SITE,SOP,ICT,PICKUP_DATETIME,HienThi,NguoiTao,NgayTao,PLANDATETIME,REMARK_MIX) VALUES "
                    + "(@MAWB ,@FLTNO ,@FLTDATETIME ,@DEST_MAWB ,@FWD ,@HAWB ,@DEST_HAWB ,@DO ,@PO ,@SR ,@PLT ,@CTN ,@QTY ,@GW ,@DIM ,@MODEL ,@REMARK_MAWB ,@REMARK_DO ,@SLIDateTime ,@SLI ,@LABEL ,@DOC ,@TRUCK_ID ,@TRUCKDATETIME ,@SITE , @SOP ,@ICT ,@PICKUP_DATETIME,'1',@NguoiTao,'',@PLANDATETIME,@REMARK_MIX)";

                // The connection is opened before BeginTransaction, which requires an open
                // connection.
                cn.Open();
                // Disposing an uncommitted SqlTransaction rolls it back. If any insert throws, the
                // rows inserted earlier in this batch are undone and the exception leaves the
                // method.
                using (SqlTransaction tran = cn.BeginTransaction())
                {
                    // item.Id is never read, so every row becomes a new record. An empty list
                    // commits an empty transaction.
                    foreach (OPS.OPSReViews item in DataInput)
                    {
                        // A new command per row, enlisted in the transaction, so its parameters
                        // never carry over from the previous row.
                        using (SqlCommand cmd = new SqlCommand(sqlIN, cn, tran))
                        {
                            // A null value would leave the parameter unsupplied and the command
                            // would fail, so each null becomes "" and the columns get empty text
                            // rather than NULL.
                            cmd.Parameters.AddWithValue("@MAWB", item.MAWB ?? "");
                            cmd.Parameters.AddWithValue("@FLTNO", item.FLTNO ?? "");
                            // Different property and column spellings: FLTDatetime on the item
                            // goes to FLTDATETIME in the table.
                            cmd.Parameters.AddWithValue("@FLTDATETIME", item.FLTDatetime ?? "");
                            cmd.Parameters.AddWithValue("@DEST_MAWB", item.DEST_MAWB ?? "");
                            cmd.Parameters.AddWithValue("@FWD", item.FWD ?? "");
                            cmd.Parameters.AddWithValue("@HAWB", item.HAWB ?? "");
                            cmd.Parameters.AddWithValue("@DEST_HAWB", item.DEST_HAWB ?? "");
                            cmd.Parameters.AddWithValue("@DO", item.DO ?? "");
                            cmd.Parameters.AddWithValue("@PO", item.PO ?? "");
                            cmd.Parameters.AddWithValue("@SR", item.SR ?? "");
                            cmd.Parameters.AddWithValue("@PLT", item.PLT ?? "");
                            cmd.Parameters.AddWithValue("@CTN", item.CTN ?? "");
                            cmd.Parameters.AddWithValue("@QTY", item.QTY ?? "");
                            cmd.Parameters.AddWithValue("@GW", item.GW ?? "");
                            cmd.Parameters.AddWithValue("@DIM", item.DIM ?? "");
                            cmd.Parameters.AddWithValue("@MODEL", item.MODEL ?? "");
                            cmd.Parameters.AddWithValue("@REMARK_MAWB", item.REMARK_MAWB ?? "");
                            cmd.Parameters.AddWithValue("@REMARK_DO", item.REMARK_DO ?? "");
                            cmd.Parameters.AddWithValue("@SLIDateTime", item.SLIDateTime ?? "");
                            cmd.Parameters.AddWithValue("@SLI", item.SLI ?? "");
                            cmd.Parameters.AddWithValue("@LABEL", item.LABEL ?? "");
                            cmd.Parameters.AddWithValue("@DOC", item.DOC ?? "");
                            cmd.Parameters.AddWithValue("@TRUCK_ID", item.TRUCK_ID ?? "");
                            // TRUCKDatetime on the item feeds the TRUCKDATETIME column.
                            cmd.Parameters.AddWithValue("@TRUCKDATETIME", item.TRUCKDatetime ?? "");
                            cmd.Parameters.AddWithValue("@SITE", item.SITE ?? "");
                            cmd.Parameters.AddWithValue("@SOP", item.SOP ?? "");
                            cmd.Parameters.AddWithValue("@ICT", item.ICT ?? "");
                            cmd.Parameters.AddWithValue("@PICKUP_DATETIME", item.PICKUP_DATETIME ?? "");
                            // The creator comes from the session, not from the item.
                            cmd.Parameters.AddWithValue("@NguoiTao", userId ?? "");
                            cmd.Parameters.AddWithValue("@PLANDATETIME", item.PLANDATETIME ?? "");
                            cmd.Parameters.AddWithValue("@REMARK_MIX", item.REMARK_MIX ?? "");
                            // A failure here ends the loop and the whole batch is rolled back.
                            cmd.ExecuteNonQuery();
                        }
                    }
                    // Reached only after every row has been inserted.
                    tran.Commit();
                }
                cn.Close();
            }            
            try
            {
                // Reached only when the commit succeeded, because any earlier exception has
                // already left the method.
                tb.TieuDe = "Thành công!";
                tb.NoiDung = "Thông tin kế hoạch đã được cập nhật";
            }
            catch
            {
                tb.TieuDe = "Thất bại!";
                tb.NoiDung = "Dữ liệu chưa được cập nhật";
            }
            // Always a ThongBao.
            return tb;
        }

        /// <summary>
        /// Sends each row through the handling procedure, as a new record or as an edit of an
        /// existing one, depending on its Id.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static OPS.ThongBao UpdateOPSMAWB(List<OPS.OPSReViews> DataInput)
        {
            Pr pr = new Pr();
            ThongBao tb = new ThongBao();
            // Passed in the slot that follows HienThi, so WebUID must be in the session.
            string userId = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            string sp = "";

            foreach (OPS.OPSReViews item in DataInput)
            {
                // Empty Id gives "1" and any other value gives "8". A null Id also gives "8".
                if (item.Id == "") { sp = "1"; } else { sp = "8"; }                

                // Thirty-eight positional values. The session user takes the slot after HienThi,
                // while NgayTao, NguoiSua and NgaySua come from the client row. One empty slot
                // precedes PLANDATETIME.
                pr.OPSParameter(sp, item.Id, item.MAWB, item.FLTNO, item.FLTDatetime, item.DEST_MAWB, item.FWD, item.HAWB, item.DEST_HAWB, item.DO, item.PO, item.SR, item.PLT, item.CTN, item.QTY, item.GW, item.DIM, item.MODEL, item.REMARK_MAWB, item.REMARK_DO, item.SLIDateTime, item.SLI, item.LABEL, item.DOC, item.TRUCK_ID, item.TRUCKDatetime, item.SITE, item.SOP, item.ICT, item.PICKUP_DATETIME, item.HienThi, userId, item.NgayTao, item.NguoiSua, item.NgaySua, "", item.PLANDATETIME, item.REMARK_MIX);
                // One call per row with no shared transaction, unlike InsertUpdateOPSMAWB.
                siud.UpdateSIUD(cs.HamDungChung._connectionStringCARGO, "Web_s_ops_handling", "swp", pr.pname, pr.pvalue);
            }

            try
            {
                tb.TieuDe = "Thành công!";
                tb.NoiDung = "Thông tin kế hoạch đã được cập nhật";
            }
            catch
            {
                tb.TieuDe = "Thất bại!";
                tb.NoiDung = "Dữ liệu chưa được cập nhật";
            }
            // Always a ThongBao with the success text unless the assignments themselves fail.
            return tb;
        }
    }
}

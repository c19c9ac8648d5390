using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using IXROLIX.cs;
using System.Web.Services;

namespace IXROLIX
{
    public partial class OPS : System.Web.UI.Page
    {
        #region inPHIEUCAN
        /// <summary>
        /// Page method called from client script, returning JSON for the weighing slip. Being
        /// static, it runs without a page instance, so everything it uses must come from the
        /// argument or static members.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static inPhieuCanClass RePhieuCan(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            // Created before the query so that the caller always gets an object back. When no data
            // arrives, every field is left at its default.
            inPhieuCanClass jsons = new inPhieuCanClass();
            // Parameters are positional. Mode "14" goes first and the shipment key from
            // ajaxGet.get goes third; the rest stay empty. Moving a value to another slot changes
            // what the procedure receives.
            pr.OPSParameter("14", "", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            // The same procedure serves several screens, and the mode value set just above selects
            // which query it runs.
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_ops_handling", "swp", pr.pname, pr.pvalue);
            if (ds != null)
            {
                // Only the first table is read here.
                if (ds.Tables.Count >= 1 && ds.Tables[0].Rows.Count >= 1)
                {
                    // Only the first row is used, and any further rows are ignored.
                    // DBNull.ToString() yields an empty string, so null columns come through as ""
                    // rather than null. Trim removes padding from fixed-width columns.
                    jsons.CNEE = ds.Tables[0].Rows[0]["CNEE"].ToString().Trim();
                    jsons.CNEE_Add = ds.Tables[0].Rows[0]["CNEE_Add"].ToString().Trim();
                    jsons.SHIPPER = ds.Tables[0].Rows[0]["SHIPPER"].ToString().Trim();
                    jsons.SHIPPER_Add = ds.Tables[0].Rows[0]["SHIPPER_Add"].ToString().Trim();
                    jsons.FLTNO = ds.Tables[0].Rows[0]["FLTNO"].ToString().Trim();
                    jsons.FLTDATETIME = ds.Tables[0].Rows[0]["FLTDATETIME"].ToString().Trim();
                    jsons.MAWB = ds.Tables[0].Rows[0]["MAWB"].ToString().Trim();
                    jsons.DEST_MAWB = ds.Tables[0].Rows[0]["DEST_MAWB"].ToString().Trim();
                    jsons.DEST_HAWB = ds.Tables[0].Rows[0]["DEST_HAWB"].ToString().Trim();
                    jsons.COMMODITY = ds.Tables[0].Rows[0]["COMMODITY"].ToString().Trim();
                    jsons.PLT = ds.Tables[0].Rows[0]["PLT"].ToString().Trim();
                    jsons.FullName2 = ds.Tables[0].Rows[0]["FullName2"].ToString().Trim();
                    jsons.DEST = ds.Tables[0].Rows[0]["DEST"].ToString().Trim();
                    jsons.BATTERRY = ds.Tables[0].Rows[0]["BATTERRY"].ToString().Trim();
                    jsons.PACKAGE = ds.Tables[0].Rows[0]["PACKAGE"].ToString().Trim();
                    jsons.REMARK_SLI = ds.Tables[0].Rows[0]["REMARK_SLI"].ToString().Trim();
                    jsons.HANDLING_INFO = ds.Tables[0].Rows[0]["HANDLING_INFO"].ToString().Trim();
                    // The column is MaSoThue, but the client sees it under the property name MST.
                    jsons.MST = ds.Tables[0].Rows[0]["MaSoThue"].ToString().Trim();
                    jsons.ChungNhan = ds.Tables[0].Rows[0]["ChungNhan"].ToString().Trim();
                    jsons.Warehouse = ds.Tables[0].Rows[0]["Warehouse"].ToString().Trim();
                    jsons.BOOK = ds.Tables[0].Rows[0]["BOOK"].ToString().Trim(); 
                    jsons.HSCODE = ds.Tables[0].Rows[0]["HSCODE"].ToString().Trim();

                }
            }
            // Reached both with filled fields and with an untouched object, so client code has to
            // handle empty strings.
            return jsons;
        }
        #endregion
        #region reLstOPS
        /// <summary>
        /// Page method that lists shipments for operations staff, grouped by handling stage,
        /// returned as JSON.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static listOPSs reListOPS(HamDungChung.ajaxGet3 ajaxGet3)
        {
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            // The four lists are created up front, so each one is non-null in the response even
            // when the query brings back nothing.
            listOPSs jsons = new listOPSs();
            List<OPSReViewsBOOKING> opsreviewbookings = new List<OPSReViewsBOOKING>();
            List<OPSReViewsPREACCEPT> opsreviewpreaccepts = new List<OPSReViewsPREACCEPT>();
            List<OPSReViewsACCEPTED> opsreviewaccepteds = new List<OPSReViewsACCEPTED>();
            List<OPSReViewsCOMPLETED> opsreviewcompleteds = new List<OPSReViewsCOMPLETED>();
            // Mode "0" is the default listing. Only the exact, case-sensitive value "ngayloc" in
            // get2 switches to the date-filtered mode "21"; any other value, including null, keeps
            // mode "0".
            string mode = "0";
            if (ajaxGet3.get2 == "ngayloc")
            {
                mode = "21";
            }
            // Positional again. The mode goes first and get1 goes third. get3 sits in a later slot
            // near the end, and it must stay in that slot for the procedure to read it.
            pr.OPSParameter(mode, "", ajaxGet3.get1, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ajaxGet3.get3, "", "", "", "", "");
            // Same stored procedure as the weighing slip, here called with the listing modes.
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_OPS_HANDLING", "swp", pr.pname, pr.pvalue);
            if (ds != null)
            {
                if (ds.Tables.Count >= 1)
                {
                    #region MAWB tạo
                    // Result tables are read by position. Table 0 fills the booked list, table 1
                    // the pre-accepted list and table 2 the completed list. A change to the
                    // procedure's result order would put rows into the wrong group.
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        // Rows are copied in the order the procedure returns them; no sorting is
                        // done here.
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            // Every column is converted with ToString().Trim(), so all values,
                            // dates and weights included, reach the client as trimmed text. The
                            // Truck, TruckDatetime and SLIDatetime properties are read from the
                            // columns Truck1, TruckDateTime1 and SLIDateTime1.
                            opsreviewbookings.Add(new OPSReViewsBOOKING
                            {
                                Id = ds.Tables[0].Rows[i]["Id"].ToString().Trim(),
                                MAWB = ds.Tables[0].Rows[i]["MAWB"].ToString().Trim(),
                                HAWB = ds.Tables[0].Rows[i]["HAWB"].ToString().Trim(),
                                FLTNO = ds.Tables[0].Rows[i]["FLTNO"].ToString().Trim(),
                                FLTDatetime = ds.Tables[0].Rows[i]["FLTDATETIME"].ToString().Trim(),
                                DEST_MAWB = ds.Tables[0].Rows[i]["DEST_MAWB"].ToString().Trim(),
                                FWD = ds.Tables[0].Rows[i]["FWD"].ToString().Trim(),
                                DEST_HAWB = ds.Tables[0].Rows[i]["DEST_HAWB"].ToString().Trim(),
                                DO = ds.Tables[0].Rows[i]["DO"].ToString().Trim(),
                                PO = ds.Tables[0].Rows[i]["PO"].ToString().Trim(),
                                SR = ds.Tables[0].Rows[i]["SR"].ToString().Trim(),
                                PLT = ds.Tables[0].Rows[i]["PLT"].ToString().Trim(),
                                CTN = ds.Tables[0].Rows[i]["CTN"].ToString().Trim(),
                                QTY = ds.Tables[0].Rows[i]["QTY"].ToString().Trim(),
                                GW = ds.Tables[0].Rows[i]["GW"].ToString().Trim(),
                                DIM = ds.Tables[0].Rows[i]["DIM"].ToString().Trim(),
                                MODEL = ds.Tables[0].Rows[i]["MODEL"].ToString().Trim(),
                                REMARK_MAWB = ds.Tables[0].Rows[i]["REMARK_MAWB"].ToString().Trim(),
                                REMARK_DO = ds.Tables[0].Rows[i]["REMARK_DO"].ToString().Trim(),
                                SLI = ds.Tables[0].Rows[i]["SLI"].ToString().Trim(),
                                LABEL = ds.Tables[0].Rows[i]["LABEL"].ToString().Trim(),
                                DOC = ds.Tables[0].Rows[i]["DOC"].ToString().Trim(),
                                HienThi = ds.Tables[0].Rows[i]["HienThi"].ToString().Trim(),
                                FullName2 = ds.Tables[0].Rows[i]["FullName2"].ToString().Trim(),
                                NOTIFY = ds.Tables[0].Rows[i]["NOTIFY"].ToString().Trim(),
                                COMMODITY = ds.Tables[0].Rows[i]["COMMODITY"].ToString().Trim(),
                                CNEE = ds.Tables[0].Rows[i]["CNEE"].ToString().Trim(),
                                CNEE_Add = ds.Tables[0].Rows[i]["CNEE_Add"].ToString().Trim(),
                                SHIPPER = ds.Tables[0].Rows[i]["SHIPPER"].ToString().Trim(),
                                SHIPPER_Add = ds.Tables[0].Rows[i]["SHIPPER_Add"].ToString().Trim(),
                                CNEEPhu = ds.Tables[0].Rows[i]["CNEEPhu"].ToString().Trim(),
                                CNEE_AddPhu = ds.Tables[0].Rows[i]["CNEE_AddPhu"].ToString().Trim(),
                                SHIPPERPhu = ds.Tables[0].Rows[i]["SHIPPERPhu"].ToString().Trim(),
                                SHIPPER_AddPhu = ds.Tables[0].Rows[i]["SHIPPER_AddPhu"].ToString().Trim(),
                                NOTIFY_Add = ds.Tables[0].Rows[i]["NOTIFY_Add"].ToString().Trim(),
                                Warehouse = ds.Tables[0].Rows[i]["Warehouse"].ToString().Trim(),
                                COMMODITYPhu = ds.Tables[0].Rows[i]["COMMODITYPhu"].ToString().Trim(),
                                NOTIFYPhu = ds.Tables[0].Rows[i]["NOTIFYPhu"].ToString().Trim(),
                                NOTIFY_AddPhu = ds.Tables[0].Rows[i]["NOTIFY_AddPhu"].ToString().Trim(),
                                HANDLING_INFO = ds.Tables[0].Rows[i]["HANDLING_INFO"].ToString().Trim(),
                                BATTERRY = ds.Tables[0].Rows[i]["BATTERRY"].ToString().Trim(),
                                REMARK_SLI = ds.Tables[0].Rows[i]["REMARK_SLI"].ToString().Trim(),
                                PACKAGE = ds.Tables[0].Rows[i]["PACKAGE"].ToString().Trim(),
                                PACKING_INSTRUCTION = ds.Tables[0].Rows[i]["PACKING_INSTRUCTION"].ToString().Trim(),
                                ISSUE_MAWB = ds.Tables[0].Rows[i]["ISSUE_MAWB"].ToString().Trim(),
                                FORM_PIN = ds.Tables[0].Rows[i]["FORM_PIN"].ToString().Trim(),
                                FORM_US = ds.Tables[0].Rows[i]["FORM_US"].ToString().Trim(),
                                FORM_CSD_EU = ds.Tables[0].Rows[i]["FORM_CSD_EU"].ToString().Trim(),
                                FORM_OTHER = ds.Tables[0].Rows[i]["FORM_OTHER"].ToString().Trim(),
                                NgayTao = ds.Tables[0].Rows[i]["NgayTao"].ToString().Trim(),
                                cutot = ds.Tables[0].Rows[i]["cutot"].ToString().Trim(),
                                cute = ds.Tables[0].Rows[i]["cute"].ToString().Trim(),
                                Truck = ds.Tables[0].Rows[i]["Truck1"].ToString().Trim(),
                                TruckDatetime = ds.Tables[0].Rows[i]["TruckDateTime1"].ToString().Trim(),
                                SLIDatetime = ds.Tables[0].Rows[i]["SLIDateTime1"].ToString().Trim(),
                                MaSoThue = ds.Tables[0].Rows[i]["MaSoThue"].ToString().Trim(),
                                BOOK = ds.Tables[0].Rows[i]["BOOK"].ToString().Trim(),
                                 HSCODE = ds.Tables[0].Rows[i]["HSCODE"].ToString().Trim(),
                                 PLANDATETIME = ds.Tables[0].Rows[i]["PLANDATETIME"].ToString().Trim()



                            });
                        }
                    }
                    #endregion

                    #region checkin bán
                    // The second table holds the pre-accepted shipments. It is mapped with the
                    // same column set as the booked table.
                    if (ds.Tables[1].Rows.Count != 0)
                    {
                        for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                        {
                            // The field mapping matches the booked group, so a column added to one
                            // group has to be added to the others to keep the client's view
                            // consistent.
                            opsreviewpreaccepts.Add(new OPSReViewsPREACCEPT
                            {
                                Id = ds.Tables[1].Rows[i]["Id"].ToString().Trim(),
                                MAWB = ds.Tables[1].Rows[i]["MAWB"].ToString().Trim(),
                                HAWB = ds.Tables[1].Rows[i]["HAWB"].ToString().Trim(),
                                FLTNO = ds.Tables[1].Rows[i]["FLTNO"].ToString().Trim(),
                                FLTDatetime = ds.Tables[1].Rows[i]["FLTDATETIME"].ToString().Trim(),
                                DEST_MAWB = ds.Tables[1].Rows[i]["DEST_MAWB"].ToString().Trim(),
                                FWD = ds.Tables[1].Rows[i]["FWD"].ToString().Trim(),
                                DEST_HAWB = ds.Tables[1].Rows[i]["DEST_HAWB"].ToString().Trim(),
                                DO = ds.Tables[1].Rows[i]["DO"].ToString().Trim(),
                                PO = ds.Tables[1].Rows[i]["PO"].ToString().Trim(),
                                SR = ds.Tables[1].Rows[i]["SR"].ToString().Trim(),
                                PLT = ds.Tables[1].Rows[i]["PLT"].ToString().Trim(),
                                CTN = ds.Tables[1].Rows[i]["CTN"].ToString().Trim(),
                                QTY = ds.Tables[1].Rows[i]["QTY"].ToString().Trim(),
                                GW = ds.Tables[1].Rows[i]["GW"].ToString().Trim(),
                                DIM = ds.Tables[1].Rows[i]["DIM"].ToString().Trim(),
                                MODEL = ds.Tables[1].Rows[i]["MODEL"].ToString().Trim(),
                                REMARK_MAWB = ds.Tables[1].Rows[i]["REMARK_MAWB"].ToString().Trim(),
                                REMARK_DO = ds.Tables[1].Rows[i]["REMARK_DO"].ToString().Trim(),
                                SLI = ds.Tables[1].Rows[i]["SLI"].ToString().Trim(),
                                LABEL = ds.Tables[1].Rows[i]["LABEL"].ToString().Trim(),
                                DOC = ds.Tables[1].Rows[i]["DOC"].ToString().Trim(),
                                HienThi = ds.Tables[1].Rows[i]["HienThi"].ToString().Trim(),
                                FullName2 = ds.Tables[1].Rows[i]["FullName2"].ToString().Trim(),
                                NOTIFY = ds.Tables[1].Rows[i]["NOTIFY"].ToString().Trim(),
                                COMMODITY = ds.Tables[1].Rows[i]["COMMODITY"].ToString().Trim(),
                                CNEE = ds.Tables[1].Rows[i]["CNEE"].ToString().Trim(),
                                CNEE_Add = ds.Tables[1].Rows[i]["CNEE_Add"].ToString().Trim(),
                                SHIPPER = ds.Tables[1].Rows[i]["SHIPPER"].ToString().Trim(),
                                SHIPPER_Add = ds.Tables[1].Rows[i]["SHIPPER_Add"].ToString().Trim(),
                                CNEEPhu = ds.Tables[1].Rows[i]["CNEEPhu"].ToString().Trim(),
                                CNEE_AddPhu = ds.Tables[1].Rows[i]["CNEE_AddPhu"].ToString().Trim(),
                                SHIPPERPhu = ds.Tables[1].Rows[i]["SHIPPERPhu"].ToString().Trim(),
                                SHIPPER_AddPhu = ds.Tables[1].Rows[i]["SHIPPER_AddPhu"].ToString().Trim(),
                                NOTIFY_Add = ds.Tables[1].Rows[i]["NOTIFY_Add"].ToString().Trim(),
                                Warehouse = ds.Tables[1].Rows[i]["Warehouse"].ToString().Trim(),
                                COMMODITYPhu = ds.Tables[1].Rows[i]["COMMODITYPhu"].ToString().Trim(),
                                NOTIFYPhu = ds.Tables[1].Rows[i]["NOTIFYPhu"].ToString().Trim(),
                                NOTIFY_AddPhu = ds.Tables[1].Rows[i]["NOTIFY_AddPhu"].ToString().Trim(),
                                HANDLING_INFO = ds.Tables[1].Rows[i]["HANDLING_INFO"].ToString().Trim(),
                                BATTERRY = ds.Tables[1].Rows[i]["BATTERRY"].ToString().Trim(),
                                REMARK_SLI = ds.Tables[1].Rows[i]["REMARK_SLI"].ToString().Trim(),
                                PACKAGE = ds.Tables[1].Rows[i]["PACKAGE"].ToString().Trim(),
                                PACKING_INSTRUCTION = ds.Tables[1].Rows[i]["PACKING_INSTRUCTION"].ToString().Trim(),
                                ISSUE_MAWB = ds.Tables[1].Rows[i]["ISSUE_MAWB"].ToString().Trim(),
                                FORM_PIN = ds.Tables[1].Rows[i]["FORM_PIN"].ToString().Trim(),
                                FORM_US = ds.Tables[1].Rows[i]["FORM_US"].ToString().Trim(),
                                FORM_CSD_EU = ds.Tables[1].Rows[i]["FORM_CSD_EU"].ToString().Trim(),
                                FORM_OTHER = ds.Tables[1].Rows[i]["FORM_OTHER"].ToString().Trim(),
                                NgayTao = ds.Tables[1].Rows[i]["NgayTao"].ToString().Trim(),
                                cutot = ds.Tables[1].Rows[i]["cutot"].ToString().Trim(),
                                cute = ds.Tables[1].Rows[i]["cute"].ToString().Trim(),
                                Truck = ds.Tables[1].Rows[i]["Truck1"].ToString().Trim(),
                                TruckDatetime = ds.Tables[1].Rows[i]["TruckDateTime1"].ToString().Trim(),
                                SLIDatetime = ds.Tables[1].Rows[i]["SLIDateTime1"].ToString().Trim(),
                                MaSoThue = ds.Tables[1].Rows[i]["MaSoThue"].ToString().Trim(),
                                BOOK = ds.Tables[1].Rows[i]["BOOK"].ToString().Trim(),
                                HSCODE = ds.Tables[1].Rows[i]["HSCODE"].ToString().Trim(),
                                 PLANDATETIME = ds.Tables[1].Rows[i]["PLANDATETIME"].ToString().Trim()
                            });
                        }
                    }
                    #endregion

                    #region Đã trả xong
                    // The third table holds the completed shipments, with the same column set as
                    // the other groups.
                    if (ds.Tables[2].Rows.Count != 0)
                    {
                        for (int i = 0; i < ds.Tables[2].Rows.Count; i++)
                        {
                            // Built from the same fields as the booked and pre-accepted groups.
                            opsreviewcompleteds.Add(new OPSReViewsCOMPLETED
                            {
                                Id = ds.Tables[2].Rows[i]["Id"].ToString().Trim(),
                                MAWB = ds.Tables[2].Rows[i]["MAWB"].ToString().Trim(),
                                HAWB = ds.Tables[2].Rows[i]["HAWB"].ToString().Trim(),
                                FLTNO = ds.Tables[2].Rows[i]["FLTNO"].ToString().Trim(),
                                FLTDatetime = ds.Tables[2].Rows[i]["FLTDATETIME"].ToString().Trim(),
                                DEST_MAWB = ds.Tables[2].Rows[i]["DEST_MAWB"].ToString().Trim(),
                                FWD = ds.Tables[2].Rows[i]["FWD"].ToString().Trim(),
                                DEST_HAWB = ds.Tables[2].Rows[i]["DEST_HAWB"].ToString().Trim(),
                                DO = ds.Tables[2].Rows[i]["DO"].ToString().Trim(),
                                PO = ds.Tables[2].Rows[i]["PO"].ToString().Trim(),
                                SR = ds.Tables[2].Rows[i]["SR"].ToString().Trim(),
                                PLT = ds.Tables[2].Rows[i]["PLT"].ToString().Trim(),
                                CTN = ds.Tables[2].Rows[i]["CTN"].ToString().Trim(),
                                QTY = ds.Tables[2].Rows[i]["QTY"].ToString().Trim(),
                                GW = ds.Tables[2].Rows[i]["GW"].ToString().Trim(),
                                DIM = ds.Tables[2].Rows[i]["DIM"].ToString().Trim(),
                                MODEL = ds.Tables[2].Rows[i]["MODEL"].ToString().Trim(),
                                REMARK_MAWB = ds.Tables[2].Rows[i]["REMARK_MAWB"].ToString().Trim(),
                                REMARK_DO = ds.Tables[2].Rows[i]["REMARK_DO"].ToString().Trim(),
                                SLI = ds.Tables[2].Rows[i]["SLI"].ToString().Trim(),
                                LABEL = ds.Tables[2].Rows[i]["LABEL"].ToString().Trim(),
                                DOC = ds.Tables[2].Rows[i]["DOC"].ToString().Trim(),
                                HienThi = ds.Tables[2].Rows[i]["HienThi"].ToString().Trim(),
                                FullName2 = ds.Tables[2].Rows[i]["FullName2"].ToString().Trim(),
                                NOTIFY = ds.Tables[2].Rows[i]["NOTIFY"].ToString().Trim(),
                                COMMODITY = ds.Tables[2].Rows[i]["COMMODITY"].ToString().Trim(),
                                CNEE = ds.Tables[2].Rows[i]["CNEE"].ToString().Trim(),
                                CNEE_Add = ds.Tables[2].Rows[i]["CNEE_Add"].ToString().Trim(),
                                SHIPPER = ds.Tables[2].Rows[i]["SHIPPER"].ToString().Trim(),
                                SHIPPER_Add = ds.Tables[2].Rows[i]["SHIPPER_Add"].ToString().Trim(),
                                CNEEPhu = ds.Tables[2].Rows[i]["CNEEPhu"].ToString().Trim(),
                                CNEE_AddPhu = ds.Tables[2].Rows[i]["CNEE_AddPhu"].ToString().Trim(),
                                SHIPPERPhu = ds.Tables[2].Rows[i]["SHIPPERPhu"].ToString().Trim(),
                                SHIPPER_AddPhu = ds.Tables[2].Rows[i]["SHIPPER_AddPhu"].ToString().Trim(),
                                NOTIFY_Add = ds.Tables[2].Rows[i]["NOTIFY_Add"].ToString().Trim(),
                                Warehouse = ds.Tables[2].Rows[i]["Warehouse"].ToString().Trim(),
                                COMMODITYPhu = ds.Tables[2].Rows[i]["COMMODITYPhu"].ToString().Trim(),
                                NOTIFYPhu = ds.Tables[2].Rows[i]["NOTIFYPhu"].ToString().Trim(),
                                NOTIFY_AddPhu = ds.Tables[2].Rows[i]["NOTIFY_AddPhu"].ToString().Trim(),
                                HANDLING_INFO = ds.Tables[2].Rows[i]["HANDLING_INFO"].ToString().Trim(),
                                BATTERRY = ds.Tables[2].Rows[i]["BATTERRY"].ToString().Trim(),
                                REMARK_SLI = ds.Tables[2].Rows[i]["REMARK_SLI"].ToString().Trim(),
                                PACKAGE = ds.Tables[2].Rows[i]["PACKAGE"].ToString().Trim(),
                                PACKING_INSTRUCTION = ds.Tables[2].Rows[i]["PACKING_INSTRUCTION"].ToString().Trim(),
                                ISSUE_MAWB = ds.Tables[2].Rows[i]["ISSUE_MAWB"].ToString().Trim(),
                                FORM_PIN = ds.Tables[2].Rows[i]["FORM_PIN"].ToString().Trim(),
                                FORM_US = ds.Tables[2].Rows[i]["FORM_US"].ToString().Trim(),
                                FORM_CSD_EU = ds.Tables[2].Rows[i]["FORM_CSD_EU"].ToString().Trim(),
                                FORM_OTHER = ds.Tables[2].Rows[i]["FORM_OTHER"].ToString().Trim(),
                                NgayTao = ds.Tables[2].Rows[i]["NgayTao"].ToString().Trim(),
                                cutot = ds.Tables[2].Rows[i]["cutot"].ToString().Trim(),
                                cute = ds.Tables[2].Rows[i]["cute"].ToString().Trim(),
                                Truck = ds.Tables[2].Rows[i]["Truck1"].ToString().Trim(),
                                TruckDatetime = ds.Tables[2].Rows[i]["TruckDateTime1"].ToString().Trim(),
                                SLIDatetime = ds.Tables[2].Rows[i]["SLIDateTime1"].ToString().Trim(),
                                MaSoThue = ds.Tables[2].Rows[i]["MaSoThue"].ToString().Trim(),
                                BOOK = ds.Tables[2].Rows[i]["BOOK"].ToString().Trim(),
                                HSCODE = ds.Tables[2].Rows[i]["HSCODE"].ToString().Trim(),
                                 PLANDATETIME = ds.Tables[2].Rows[i]["PLANDATETIME"].ToString().Trim()
                            });
                        }
                    }
                    #endregion
                }
            }

            // Lists are attached whether or not they were filled, so the client receives empty
            // arrays rather than missing properties.
            jsons.oPSReViewsBOOKINGs = opsreviewbookings;
            jsons.oPSReViewsPREACCEPTs = opsreviewpreaccepts;
            // This list is attached exactly as it was created above.
            jsons.oPSReViewsACCEPTEDs = opsreviewaccepteds;
            jsons.oPSReViewsCOMPLETEDs = opsreviewcompleteds;
            return jsons;
        }

        #endregion
    }
}

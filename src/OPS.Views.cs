/*
 * Serves the JSON page methods of the OPS page that read handling records from the cargo database.
 * Each static method passes a request code and the caller's values to pr.OPSParameter, then hands
 * the procedure name Web_S_OPS_HANDLING, the mode string swp and pr.pname/pr.pvalue to
 * siud.ScripSIUD with HamDungChung._connectionStringCARGO. It then copies the returned DataSet
 * rows into view objects. The codes are 21, 7, 9 and 5 for the four methods in order, and each
 * code expects a particular set and order of result tables. Every cell goes through
 * ToString().Trim(), so values reach the browser as text. A null or table-less DataSet yields
 * empty collections, not null.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using System.Web.Script.Services;
using System.Data.SqlClient;
using IXROLIX.cs;
using Newtonsoft.Json;
using System.Web.Configuration;
using System.Net.Mime;
using System.Net.Mail;

namespace IXROLIX
{
    public partial class OPS : System.Web.UI.Page
    {
        #region Request Data
        /// <summary>
        /// Static page method called from client script with a JSON body. The body's ajaxGet
        /// property binds to the parameter by name, so renaming the parameter breaks existing
        /// callers. ASP.NET AJAX serializes the returned listOPSs to JSON because of the
        /// ScriptMethod attribute. The method sends request code 21 with ajaxGet.get and splits the
        /// result tables by index into the typed lists of the container.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static listOPSs reListOPSbyNgay(HamDungChung.ajaxGet ajaxGet)
        {
            // Pr and the DataSet are locals, so concurrent calls to this static method share no
            // parameter state. The empty DataSet is replaced by the ScripSIUD result before it is
            // read.
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            // The container and its lists are created before the query so that the method can
            // return a non-null object even when the procedure gives back nothing.
            listOPSs listOps = new listOPSs();
            // One list per result table. They are attached to the container only at the end, after
            // every table has been mapped.
            List<OPSReViewsBOOKING> listOpss = new List<OPSReViewsBOOKING>();
            List<OPSReViewsPREACCEPT> listOppreaccs = new List<OPSReViewsPREACCEPT>();
            List<OPSReViewsACCEPTED> listOppaccss = new List<OPSReViewsACCEPTED>();
            List<OPSReViewsCOMPLETED> listOpsccss = new List<OPSReViewsCOMPLETED>();
            // ajaxGet.get is the only non-empty value besides the code, and it sits sixth from the
            // end of the argument list. Every argument is a string, so moving the value by one
            // position still compiles but sends it to a different parameter. The slot holding the
            // caller's value differs between request codes, as the other methods show.
            pr.OPSParameter("21", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ajaxGet.get, "", "", "", "", "");
            // The table order of the returned DataSet is the contract the blocks below depend on:
            // index 0, 1 and 2 map to three different view types.
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_OPS_HANDLING", "swp", pr.pname, pr.pvalue);
            // A null DataSet or one without tables skips all mapping and leaves the lists empty.
            // Once the first table exists, the code also reads Tables[1] and Tables[2], so request
            // 21 is expected to return three result sets together.
            if (ds != null && ds.Tables.Count >= 1)
            {
                // Table 0 becomes OPSReViewsBOOKING objects. With zero rows the list simply stays
                // empty.
                if (ds.Tables[0].Rows.Count != 0)
                {
                    // Rows are copied in the order the procedure returns them. Any ordering the
                    // user sees comes from the query, not from this loop.
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // Each column is read by name, and a missing column makes the DataRow
                        // indexer throw ArgumentException, failing the whole request.
                        // DBNull.ToString() gives an empty string, and Trim strips padding, so
                        // "ABC123   " becomes "ABC123". A datetime column would be formatted by
                        // the server culture's ToString. Three properties read suffixed columns:
                        // Truck from Truck1, TruckDatetime from TruckDateTime1 and SLIDatetime
                        // from SLIDateTime1.
                        listOpss.Add(new OPSReViewsBOOKING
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

                // Table 1 becomes OPSReViewsPREACCEPT objects with exactly the same column list
                // and suffixed-column mapping as table 0. The three blocks are separate copies, so
                // a column added or renamed in one must be repeated in the others.
                if (ds.Tables[1].Rows.Count != 0)
                {
                    // Same row-by-row copy as table 0, preserving the procedure's row order.
                    for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                    {
                        // Any field set here must exist on OPSReViewsPREACCEPT under the same
                        // property names as on OPSReViewsBOOKING, since the initializers are
                        // identical.
                        listOppreaccs.Add(new OPSReViewsPREACCEPT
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
                // Table 2 becomes OPSReViewsCOMPLETED objects. The third result set of request 21
                // therefore has to carry the same columns as the first two, including Truck1,
                // TruckDateTime1 and SLIDateTime1.
                if (ds.Tables[2].Rows.Count != 0)
                {
                    // Iterates table 2 rows in returned order. An empty table adds nothing.
                    for (int i = 0; i < ds.Tables[2].Rows.Count; i++)
                    {
                        // Identical mapping to the other two blocks. A missing column in this
                        // third table still aborts the call after the first two tables were
                        // mapped, and nothing partial is returned.
                        listOpsccss.Add(new OPSReViewsCOMPLETED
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
            }
            // The lists are attached only here, so an exception while mapping any row fails the
            // call instead of returning a half-filled container.
            listOps.oPSReViewsBOOKINGs = listOpss;
            listOps.oPSReViewsPREACCEPTs = listOppreaccs;
            listOps.oPSReViewsACCEPTEDs = listOppaccss;
            listOps.oPSReViewsCOMPLETEDs = listOpsccss;
            // Returns the container whether or not the DataSet had data. The client can read the
            // list properties without a null check.
            return listOps;
        }
        /// <summary>
        /// Static page method for request code 7 that maps the single result table into a list of
        /// OPSReViews. Only the properties set in the initializer are filled. The shipper,
        /// consignee, notify and form properties are left unset on these objects, so the JSON
        /// carries them at their defaults.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<OPSReViews> ReOPSViewsBYID(HamDungChung.ajaxGet ajaxGet)
        {
            // Fresh locals per call, as in the other methods. Nothing is cached between requests.
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            var listOps = new List<OPSReViews>();
            string userGroup = HttpContext.Current.Session["WUGroup"].ToString();
            // Request code 7 puts ajaxGet.get in the third position, unlike request 21, which
            // passes its value near the end. Copying this argument list for another code without
            // moving the value sends it to a different slot.
            pr.OPSParameter("7", "", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");

            // Same procedure and connection as reListOPSbyNgay. Only table 0 of the result is used
            // here.
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_ops_handling", "swp", pr.pname, pr.pvalue);
            // There is no row-count check here. The for loop adds nothing for an empty table, so
            // an empty result gives an empty list.
            if (ds != null && ds.Tables.Count >= 1)
            {
                // One OPSReViews per row, in the order the procedure returned them.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // This view reads SITE, SOP, ICT, PICKUP_DATETIME and REMARK_MIX, which the
                    // booking-style blocks do not. It reads the flight time from a column spelled
                    // FLTDatetime, while those blocks spell it FLTDATETIME. DataTable column
                    // lookup by name falls back to a case-insensitive match, so both spellings
                    // resolve.
                    listOps.Add(new OPSReViews
                    {
                        Id = ds.Tables[0].Rows[i]["Id"].ToString().Trim(),
                        SITE = ds.Tables[0].Rows[i]["SITE"].ToString().Trim(),
                        MAWB = ds.Tables[0].Rows[i]["MAWB"].ToString().Trim(),
                        HAWB = ds.Tables[0].Rows[i]["HAWB"].ToString().Trim(),
                        GW = ds.Tables[0].Rows[i]["GW"].ToString().Trim(),
                        DO = ds.Tables[0].Rows[i]["DO"].ToString().Trim(),
                        SR = ds.Tables[0].Rows[i]["SR"].ToString().Trim(),
                        DIM = ds.Tables[0].Rows[i]["DIM"].ToString().Trim(),
                        PO = ds.Tables[0].Rows[i]["PO"].ToString().Trim(),
                        QTY = ds.Tables[0].Rows[i]["QTY"].ToString().Trim(),
                        PLT = ds.Tables[0].Rows[i]["PLT"].ToString().Trim(),
                        CTN = ds.Tables[0].Rows[i]["CTN"].ToString().Trim(),
                        DEST_HAWB = ds.Tables[0].Rows[i]["DEST_HAWB"].ToString().Trim(),
                        SOP = ds.Tables[0].Rows[i]["SOP"].ToString().Trim(),
                        MODEL = ds.Tables[0].Rows[i]["MODEL"].ToString().Trim(),
                        ICT = ds.Tables[0].Rows[i]["ICT"].ToString().Trim(),
                        PICKUP_DATETIME = ds.Tables[0].Rows[i]["PICKUP_DATETIME"].ToString().Trim(),
                        FLTDatetime = ds.Tables[0].Rows[i]["FLTDatetime"].ToString().Trim(),
                        FLTNO = ds.Tables[0].Rows[i]["FLTNO"].ToString().Trim(),
                        DEST_MAWB = ds.Tables[0].Rows[i]["DEST_MAWB"].ToString().Trim(),
                        FWD = ds.Tables[0].Rows[i]["FWD"].ToString().Trim(),
                        PLANDATETIME = ds.Tables[0].Rows[i]["PLANDATETIME"].ToString().Trim(),
                        REMARK_MIX = ds.Tables[0].Rows[i]["REMARK_MIX"].ToString().Trim()  
                    });
                }
            }
            // Never null: the list is empty when the DataSet is null or has no tables.
            return listOps;
        }
        
        /// <summary>
        /// Static page method for request code 9. It uses the same argument layout as request 7,
        /// with ajaxGet.get third, and copies the single result table into Inlabel objects.
        /// KienHAWB and TongKienMAWB are trimmed strings, so a count of 12 reaches the client as
        /// "12", not as a number.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<Inlabel> ReOPSViewsTemLabel(HamDungChung.ajaxGet ajaxGet)
        {
            // Per-call locals. The Inlabel list starts empty and stays empty if the procedure
            // returns nothing.
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            var listOps = new List<Inlabel>();
            string userGroup = HttpContext.Current.Session["WUGroup"].ToString();
            // Only the leading code differs from the request 7 call. Changing it to 7 would return
            // view rows whose columns the Inlabel mapping below does not match.
            pr.OPSParameter("9", "", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");

            // Same procedure and mode string as the other methods. The label columns come from
            // table 0 only.
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_ops_handling", "swp", pr.pname, pr.pvalue);
            // A null DataSet or one without tables returns an empty label list.
            if (ds != null && ds.Tables.Count >= 1)
            {
                // One Inlabel per returned row. No grouping or deduplication is done here, so
                // repeated rows from the procedure produce repeated labels.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // HANGBAY, KienHAWB and TongKienMAWB must appear in the result under those
                    // names; a missing one throws and no labels are returned. TongKienMAWB is
                    // copied from each row as sent, and no total is computed in this method.
                    listOps.Add(new Inlabel
                    {
                        HANGBAY = ds.Tables[0].Rows[i]["HANGBAY"].ToString().Trim(),
                        MAWB = ds.Tables[0].Rows[i]["MAWB"].ToString().Trim(),
                        HAWB = ds.Tables[0].Rows[i]["HAWB"].ToString().Trim(),
                        SR = ds.Tables[0].Rows[i]["SR"].ToString().Trim(),
                        FLTNO = ds.Tables[0].Rows[i]["FLTNO"].ToString().Trim(),
                        DEST_MAWB = ds.Tables[0].Rows[i]["DEST_MAWB"].ToString().Trim(),
                        FWD = ds.Tables[0].Rows[i]["FWD"].ToString().Trim(),
                        DEST_HAWB = ds.Tables[0].Rows[i]["DEST_HAWB"].ToString().Trim(),
                        KienHAWB = ds.Tables[0].Rows[i]["KienHAWB"].ToString().Trim(),
                        REMARK_MAWB = ds.Tables[0].Rows[i]["REMARK_MAWB"].ToString().Trim(),
                        REMARK_DO = ds.Tables[0].Rows[i]["REMARK_DO"].ToString().Trim(),
                        TongKienMAWB = ds.Tables[0].Rows[i]["TongKienMAWB"].ToString().Trim()
                    });
                }
            }
            // Returns the possibly empty label list.
            return listOps;
        }

        /// <summary>
        /// Static page method taking ajaxGet2, whose get1 and get2 become the third and seventh
        /// arguments of request code 5. The two result tables come back as two separate lists
        /// inside listOPSViewByMAWB. Table 0 rows have no MAWB column and carry HAWB, DO, pallet,
        /// carton and weight fields. Table 1 carries MAWB with shipper, consignee, notify,
        /// commodity, form and flight fields.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static listOPSViewByMAWB ReOPSByMAWBViews(HamDungChung.ajaxGet2 ajaxGet2)
        {
            // Per-call locals, as in the other methods.
            Pr pr = new Pr(); System.Data.DataSet ds = new System.Data.DataSet();
            // The container is returned even when the query yields nothing, so the client always
            // receives an object with two list properties.
            var listOpsviewbyawbs = new listOPSViewByMAWB();
            // Holds the table 0 objects. Each is an OPSReViews with only its HAWB-level fields
            // set.
            List<OPSReViews> listOpss = new List<OPSReViews>();
            // Holds the table 1 objects, which reuse OPSReViews with a different subset of
            // properties filled.
            List<OPSReViews> listOpssass = new List<OPSReViews>();
            // get1 sits third, the same slot as the single value of requests 7 and 9, and get2
            // sits seventh. Swapping get1 and get2 on the client swaps what the procedure
            // receives.
            pr.OPSParameter("5", "", ajaxGet2.get1, "", "", "", ajaxGet2.get2, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");

            // Table 0 and table 1 of this result feed the two lists, in that order.
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_ops_handling", "swp", pr.pname, pr.pvalue);
            // The guard checks for one table, but the second loop also reads Tables[1], so request
            // 5 is expected to return both result sets together.
            if (ds != null && ds.Tables.Count >= 1)
            {
                // Rows are copied in returned order. An empty table 0 leaves reOPSViewByMAWB empty
                // without affecting table 1.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // PaletNo and REMARK_MIX are read here, and SLI comes from table 0 for this
                    // request. MAWB and party fields stay unset on these objects.
                    listOpss.Add(new OPSReViews
                    {
                        HAWB = ds.Tables[0].Rows[i]["HAWB"].ToString().Trim(),
                        DO = ds.Tables[0].Rows[i]["DO"].ToString().Trim(),
                        SR = ds.Tables[0].Rows[i]["SR"].ToString().Trim(),
                        PLT = ds.Tables[0].Rows[i]["PLT"].ToString().Trim(),
                        CTN = ds.Tables[0].Rows[i]["CTN"].ToString().Trim(),
                        QTY = ds.Tables[0].Rows[i]["QTY"].ToString().Trim(),
                        GW = ds.Tables[0].Rows[i]["GW"].ToString().Trim(),
                        DIM = ds.Tables[0].Rows[i]["DIM"].ToString().Trim(),
                        MODEL = ds.Tables[0].Rows[i]["MODEL"].ToString().Trim(),
                        PO = ds.Tables[0].Rows[i]["PO"].ToString().Trim(),
                        SLI = ds.Tables[0].Rows[i]["SLI"].ToString().Trim(),
                        REMARK_MAWB = ds.Tables[0].Rows[i]["REMARK_MAWB"].ToString().Trim(),
                        DEST_HAWB = ds.Tables[0].Rows[i]["DEST_HAWB"].ToString().Trim(),
                        SITE = ds.Tables[0].Rows[i]["SITE"].ToString().Trim(),
                        PaletNo = ds.Tables[0].Rows[i]["PaletNo"].ToString().Trim(),
                        REMARK_MIX = ds.Tables[0].Rows[i]["REMARK_MIX"].ToString().Trim()
                    });
                }
                // Every row of table 1 is added, and nothing keeps only the first. If the
                // procedure sends several rows, the client receives several entries in
                // reOPSViewAss.
                for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                {
                    // Reads DEST, a column none of the other blocks here use, plus the Phu
                    // variants of consignee, shipper, notify and commodity as properties separate
                    // from the main ones. Any NULL among them becomes an empty string.
                    listOpssass.Add(new OPSReViews
                    {
                        MAWB = ds.Tables[1].Rows[i]["MAWB"].ToString().Trim(),
                        CNEE = ds.Tables[1].Rows[i]["CNEE"].ToString().Trim(),
                        CNEE_Add = ds.Tables[1].Rows[i]["CNEE_Add"].ToString().Trim(),
                        SHIPPER = ds.Tables[1].Rows[i]["SHIPPER"].ToString().Trim(),
                        SHIPPER_Add = ds.Tables[1].Rows[i]["SHIPPER_Add"].ToString().Trim(),
                        NOTIFY = ds.Tables[1].Rows[i]["NOTIFY"].ToString().Trim(),
                        NOTIFY_Add = ds.Tables[1].Rows[i]["NOTIFY_Add"].ToString().Trim(),
                        CNEEPhu = ds.Tables[1].Rows[i]["CNEEPhu"].ToString().Trim(),
                        CNEE_AddPhu = ds.Tables[1].Rows[i]["CNEE_AddPhu"].ToString().Trim(),
                        SHIPPERPhu = ds.Tables[1].Rows[i]["SHIPPERPhu"].ToString().Trim(),
                        SHIPPER_AddPhu = ds.Tables[1].Rows[i]["SHIPPER_AddPhu"].ToString().Trim(),
                        NOTIFYPhu = ds.Tables[1].Rows[i]["NOTIFYPhu"].ToString().Trim(),
                        NOTIFY_AddPhu = ds.Tables[1].Rows[i]["NOTIFY_AddPhu"].ToString().Trim(),
                        COMMODITY = ds.Tables[1].Rows[i]["COMMODITY"].ToString().Trim(),
                        Warehouse = ds.Tables[1].Rows[i]["Warehouse"].ToString().Trim(),
                        HANDLING_INFO = ds.Tables[1].Rows[i]["HANDLING_INFO"].ToString().Trim(),
                        BATTERRY = ds.Tables[1].Rows[i]["BATTERRY"].ToString().Trim(),
                        REMARK_SLI = ds.Tables[1].Rows[i]["REMARK_SLI"].ToString().Trim(),
                        PACKAGE = ds.Tables[1].Rows[i]["PACKAGE"].ToString().Trim(),
                        PACKING_INSTRUCTION = ds.Tables[1].Rows[i]["PACKING_INSTRUCTION"].ToString().Trim(),
                        COMMODITYPhu = ds.Tables[1].Rows[i]["COMMODITYPhu"].ToString().Trim(),
                        ISSUE_MAWB = ds.Tables[1].Rows[i]["ISSUE_MAWB"].ToString().Trim(),
                        FORM_PIN = ds.Tables[1].Rows[i]["FORM_PIN"].ToString().Trim(),
                        FORM_US = ds.Tables[1].Rows[i]["FORM_US"].ToString().Trim(),
                        FORM_CSD_EU = ds.Tables[1].Rows[i]["FORM_CSD_EU"].ToString().Trim(),
                        FORM_OTHER = ds.Tables[1].Rows[i]["FORM_OTHER"].ToString().Trim(),
                        NgayTao = ds.Tables[1].Rows[i]["NgayTao"].ToString().Trim(),
                        MaSoThue = ds.Tables[1].Rows[i]["MaSoThue"].ToString().Trim(),
                        BOOK = ds.Tables[1].Rows[i]["BOOK"].ToString().Trim(),
                        FLTNO = ds.Tables[1].Rows[i]["FLTNO"].ToString().Trim(),
                        REMARK_MAWB = ds.Tables[1].Rows[i]["REMARK_MAWB"].ToString().Trim(),
                        FullName2 = ds.Tables[1].Rows[i]["FullName2"].ToString().Trim(),
                        HSCODE = ds.Tables[1].Rows[i]["HSCODE"].ToString().Trim(),
                        DEST = ds.Tables[1].Rows[i]["DEST"].ToString().Trim()
                    });
                }
            }
            // Both lists are assigned unconditionally. Each is empty when its table had no rows or
            // the DataSet was missing.
            listOpsviewbyawbs.reOPSViewByMAWB = listOpss;
            listOpsviewbyawbs.reOPSViewAss = listOpssass;
            // The container is serialized to JSON by ASP.NET AJAX with the two list properties
            // under their C# names.
            return listOpsviewbyawbs;
        }
        #endregion
    }
}

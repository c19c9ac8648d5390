/*
 * Serves the DGR page through static JSON page methods. They load and save shipment rows,
 * activities, checklists, DGR PIN records and e-mail lists by passing pr.pname and pr.pvalue to
 * siud with a procedure name, and they list, upload and delete files in one FTP folder per MAWB.
 * Each web method repeats the session group check in IsDGRGroup, because static page methods do
 * not run Page_Load. Per-request state (userid, ds, siud, pr, folder) lives in HttpContext.Items,
 * so helpers called one after another within a request share and overwrite the same ds. Sending a
 * manifest runs CheckBeforeSendMNF and then SendEmail. SendEmail reloads the rows through
 * returnHDGR, renders HTML rows with merged cells, uploads a matching workbook built by
 * CreateExcelFile, attaches the MAWB folder's files and logs the send.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Net;
using System.IO;

using OfficeOpenXml;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Web.Hosting;


using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;


using System.Web.Services;
using System.Web.Script.Services;
using System.Web.Script.Serialization;

namespace IXROLIX
{
    public partial class DGR : System.Web.UI.Page
    {
        /// <summary>
        /// Kept in HttpContext.Items rather than a static field, so each request sees only the user
        /// id it set itself; a read before any set returns an empty string. Methods that need it
        /// set it from Session["WebUID"] first.
        /// </summary>
        static string userid
        {
            get { return (string)System.Web.HttpContext.Current.Items["DGR.userid"] ?? ""; }
            set { System.Web.HttpContext.Current.Items["DGR.userid"] = value; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only sessions whose WUGroup is "1" may view the page. Every other session is sent to
            // Default.aspx, including one with no WUGroup, since a null value is not equal to "1".
            if ((string)Session["WUGroup"] != "1")
            {
                Response.Redirect("Default.aspx");
            }
        }
        /// <summary>
        /// siud and pr are created lazily, once per request, through PerRequest. Concurrent
        /// requests get separate instances, while successive calls within one request share the
        /// same ones.
        /// </summary>
        static IXROLIX.cs.SIUD siud { get { return PerRequest<IXROLIX.cs.SIUD>("DGR.siud"); } }
        static IXROLIX.cs.Pr pr { get { return PerRequest<IXROLIX.cs.Pr>("DGR.pr"); } }
        /// <summary>
        /// Holds the most recent DataSet of the request. Most methods replace it, so a reader must
        /// finish with its rows before calling anything else that assigns it, such as dsEmail or
        /// returnHDGR.
        /// </summary>
        static DataSet ds
        {
            get { return PerRequest<DataSet>("DGR.ds"); }
            set { System.Web.HttpContext.Current.Items["DGR.ds"] = value; }
        }

        /// <summary>
        /// Returns the object stored under key in the current request's Items, creating it with new
        /// T() on first use; a null stored value is also replaced by a fresh instance.
        /// </summary>
        private static T PerRequest<T>(string key) where T : class, new()
        {
            var items = System.Web.HttpContext.Current.Items;
            if (items[key] == null)
            {
                items[key] = new T();
            }
            return (T)items[key];
        }

        /// <summary>
        /// Static page methods never pass through Page_Load, so each web method calls this to
        /// repeat the WUGroup check. A request without session state counts as outside the group.
        /// </summary>
        private static bool IsDGRGroup()
        {
            var session = System.Web.HttpContext.Current.Session;
            return session != null && (string)session["WUGroup"] == "1";
        }

        /// <summary>
        /// Saves a batch of rows for one MAWB, and the first item decides the mode. A non-empty id
        /// means edit: code "3" is sent first with that id and "update", then every item is
        /// re-saved with iu set to "update". An empty id means new: the checkexist procedure's num
        /// column must be "0", or the method returns an error message and writes nothing. An empty
        /// items list returns "" with no database call.
        /// </summary>
        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string DataInput(HandlingDGR dataInput)
        {
            string retval = "";
            if (!IsDGRGroup()) return retval;
            string iu = "";

            // Read only after the group check; the same id fills both user parameters of every
            // saved row.
            userid = System.Web.HttpContext.Current.Session["WebUID"].ToString();

            if (dataInput.items.Count > 0)
            {
                // Spaces are stripped from the id before it reaches the procedure, as they are
                // from each mawb in the save loop below.
                if (dataInput.items[0].id != "")
                {
                    iu = "update";
                    pr.DGRParam("3", dataInput.items[0].id.Replace(" ", ""), "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "update");
                    siud.UpdateSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_HandlingDGR", "swp", pr.pname, pr.pvalue);
                }
                else
                {
                    iu = "";
                    
                    pr.HandlingdgrCheckExistParameter(dataInput.items[0].mawb);                    
                    ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_s_handlingdgr_checkexist", "swp", pr.pname, pr.pvalue);
                    // Only the first row of the first table is read. The message embeds the MAWB
                    // as submitted, spaces included.
                    if (ds.Tables[0].Rows[0]["num"].ToString() != "0")
                    {
                        retval = "MAWB " + dataInput.items[0].mawb + " đã tồn tại trong CSDL!\r\nKiểm tra lại!\r\n";
                    }
                }
                // Always reached in edit mode, and in new mode only when the existence check found
                // nothing.
                if (retval == "")
                {
                    foreach (itemHandlingDGR i in dataInput.items)
                    {
                        // Every item is sent with code "1" whatever the mode; iu carries "update"
                        // or "" alongside it. Fixed literal strings fill the parameters the form
                        // does not supply, and userid fills both user slots.
                        pr.DGRParam("1", "", i.mawb.Replace(" ", ""), i.fltno, i.fltdate, i.flttime, i.dest, i.fwd, i.d_o, i.model, i.overpack, i.pallet, i.ctns, i.netweight_ctns, i.netweight_plts, i.remark, "2016/11/28", "2016/11/28", "2016/11/28", "", "2016/11/28", "2016/11/28", "2016/11/28", "0", userid, userid, i.material_code, iu);
                        siud.UpdateSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_HandlingDGR", "", pr.pname, pr.pvalue);
                    }
                }
            }
            return retval;
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string DataInputNew(HandlingDGR dataInput)
        {
            return "";
        }

        /// <summary>
        /// get1 is the MAWB, or "0" for all rows, and get2 is the mode word passed on to
        /// returnHDGR. Outside the group an empty list comes back.
        /// </summary>
        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<HandlingDGR> LoadHDGR(IXROLIX.cs.HamDungChung.ajaxGet2 ajaxGet2)
        {
            List<HandlingDGR> list_all_HandlingDGR = new List<HandlingDGR>();
            if (!IsDGRGroup())
            {
                return list_all_HandlingDGR;
            }
            list_all_HandlingDGR = returnHDGR(ajaxGet2.get1, ajaxGet2.get2);

            return list_all_HandlingDGR;
        }

        /// <summary>
        /// Maps the request to the code passed as the first parameter. A mawb of "0" gives "0" with
        /// an empty MAWB filter; otherwise "load" gives "4", "sua" gives "7", and any other word
        /// leaves the code empty. Every HandlingDGR in the result shares one item list, so element
        /// 0 already holds all rows, and SendEmail reads only that element. When no rows match, the
        /// result is an empty list.
        /// </summary>
        public static List<HandlingDGR> returnHDGR(string mawb, string type)
        {
            string st = "";
            string _mawb = "";
            if (mawb == "0")
            {
                st = "0";
                _mawb = "";
            }
            else
            {

                if (type == "load")
                {
                    st = "4";
                }
                else if (type == "sua")
                {
                    st = "7";
                }
                _mawb = mawb;
            }

            List<itemHandlingDGR> listitemHDGR = new List<itemHandlingDGR>();
            List<HandlingDGR> listHDGR = new List<HandlingDGR>();


            pr.DGRParam(st, "", _mawb, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_HandlingDGR", "swp", pr.pname, pr.pvalue);
            // npw replaces the stored netweight_plts in the output. It is recomputed for each row
            // as cartons times net weight per carton, and stays empty when either source column is
            // blank.
            string npw = "";
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                npw = "";
                if (ds.Tables[0].Rows[i]["ctns"].ToString() != "" && ds.Tables[0].Rows[i]["netweight_ctns"].ToString() != "")
                {
                    // Carton values may carry letter suffixes. RemoveLastChar drops one trailing
                    // non-digit, and a second call drops another, so "12AB" and "12A" both become
                    // "12". Example: ctns "12A" with netweight_ctns "2.5" gives 12 × 2.5 = "30".
                    // The "0.###" format keeps at most three decimals and drops trailing zeros.
                    npw = (float.Parse((!Regex.IsMatch(RemoveLastChar(ds.Tables[0].Rows[i]["ctns"].ToString()), @"\d+$")) ? RemoveLastChar(RemoveLastChar(ds.Tables[0].Rows[i]["ctns"].ToString())) : RemoveLastChar(ds.Tables[0].Rows[i]["ctns"].ToString())) * float.Parse(ds.Tables[0].Rows[i]["netweight_ctns"].ToString())).ToString("0.###"); ;
                }

                // Columns map one to one by name, except the do column, which fills d_o, and
                // netweight_plts, which takes the computed npw.
                listitemHDGR.Add(new itemHandlingDGR
                {
                    id = ds.Tables[0].Rows[i]["id"].ToString(),
                    mawb = ds.Tables[0].Rows[i]["mawb"].ToString(),
                    fltno = ds.Tables[0].Rows[i]["fltno"].ToString(),
                    fltdate = ds.Tables[0].Rows[i]["fltdate"].ToString(),
                    flttime = ds.Tables[0].Rows[i]["flttime"].ToString(),
                    dest = ds.Tables[0].Rows[i]["dest"].ToString(),
                    fwd = ds.Tables[0].Rows[i]["fwd"].ToString(),
                    d_o = ds.Tables[0].Rows[i]["do"].ToString(),
                    model = ds.Tables[0].Rows[i]["model"].ToString(),
                    overpack = ds.Tables[0].Rows[i]["overpack"].ToString(),
                    pallet = ds.Tables[0].Rows[i]["pallet"].ToString(),
                    ctns = ds.Tables[0].Rows[i]["ctns"].ToString(),
                    netweight_ctns = ds.Tables[0].Rows[i]["netweight_ctns"].ToString(),
                    netweight_plts = npw,
                    remark = ds.Tables[0].Rows[i]["remark"].ToString(),
                    rqst_rcv = ds.Tables[0].Rows[i]["rqst_rcv"].ToString(),
                    chk_done = ds.Tables[0].Rows[i]["chk_done"].ToString(),
                    truckout = ds.Tables[0].Rows[i]["truckout"].ToString(),
                    truckid = ds.Tables[0].Rows[i]["truckid"].ToString(),
                    nba_rcv = ds.Tables[0].Rows[i]["nba_rcv"].ToString(),
                    accepted = ds.Tables[0].Rows[i]["accepted"].ToString(),
                    doc = ds.Tables[0].Rows[i]["doc"].ToString(),
                    invoice = ds.Tables[0].Rows[i]["invoice"].ToString(),
                    watt_hour = ds.Tables[0].Rows[i]["watt_hour"].ToString(),
                    material_code = ds.Tables[0].Rows[i]["material_code"].ToString(),
                    cutnba = ds.Tables[0].Rows[i]["cutnba"].ToString(),
                    cutalsb = ds.Tables[0].Rows[i]["cutalsb"].ToString(),
                    pcs = ds.Tables[0].Rows[i]["pcs"].ToString(),
                    gw = ds.Tables[0].Rows[i]["gw"].ToString()

                });

                // A new wrapper is added for each row, but every wrapper points at the same
                // growing listitemHDGR. The result therefore has as many elements as rows, each
                // holding all of them.
                listHDGR.Add(new HandlingDGR { items = listitemHDGR });
            }
            return listHDGR;

        }

        /// <summary>
        /// Sends code "3" with the id in ajaxGet.get and "delete". After the call it returns "",
        /// and no result is read back.
        /// </summary>
        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string DeleteHDGR(IXROLIX.cs.HamDungChung.ajaxGet ajaxGet)
        {
            string retval = "";
            if (!IsDGRGroup())
            {
                return retval;
            }

            pr.DGRParam("3", ajaxGet.get, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "delete");
            siud.UpdateSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_HandlingDGR", "swp", pr.pname, pr.pvalue);
           
            return retval;
        }

        /// <summary>
        /// Refuses with a fixed message unless the checklist, WH and model flags are all "1"; the
        /// net-weight and attachment flags are not required here. CheckBeforeSendMNF sets checkwh
        /// to "1" whenever the procedure returns four tables, so in practice the checklist and
        /// model flags decide.
        /// </summary>
        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string SendMNFDGR(BeforeSendEmail bse)
        {
            if (!IsDGRGroup()) return "";
            CheckSendMNF checkAll = new CheckSendMNF();


            checkAll = CheckBeforeSendMNF(bse.mawb);

            string result = "Chưa hoàn thành Checklist hoặc WH không đúng hoặc model trống! KHÔNG THỂ GỬI!";
            if (checkAll.checklist=="1"&& checkAll.checkwh == "1" && checkAll.checkmodel=="1")
            {
                result = SendEmail(bse);
            }
            return result;


        }

        /// <summary>
        /// Loads the activity rows for the MAWB in ajaxGet.get using code "0". Every text field
        /// except id is trimmed.
        /// </summary>
        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static ActivityDGR reActivityDGR(IXROLIX.cs.HamDungChung.ajaxGet ajaxGet)
        {
            ActivityDGR adgr = new ActivityDGR();
            if (!IsDGRGroup()) return adgr;

            pr.DGRActivityParam("0", "", ajaxGet.get, "", "", "", "", "");
            ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_HandlingDGR_Activity", "swp", pr.pname, pr.pvalue);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                adgr.items.Add(new itemActivityDGR
                {
                    id = ds.Tables[0].Rows[i]["id"].ToString(),
                    mawb = ds.Tables[0].Rows[i]["mawb"].ToString().Trim(),
                    activity = ds.Tables[0].Rows[i]["activity"].ToString().Trim(),
                    activitytime = ds.Tables[0].Rows[i]["activitytime"].ToString().Trim(),
                    activitycreator = ds.Tables[0].Rows[i]["activitycreator"].ToString().Trim(),
                    activitytype = ds.Tables[0].Rows[i]["activitytype"].ToString().Trim()
                });
            }
            return adgr;
        }

        /// <summary>
        /// Adds one activity per item with code "1", skipping items whose mawb, activity or
        /// activitytype is empty. The creator is the session user, and the method returns "" in
        /// every case.
        /// </summary>
        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string inputActivityDGR(ActivityDGR adgr)
        {
            string retval = "";
            if (!IsDGRGroup()) return retval;
            userid = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            foreach (itemActivityDGR i in adgr.items)
            {
                if (i.mawb != "" && i.activity != "" && i.activitytype != "")
                {
                    pr.DGRActivityParam("1", "", i.mawb, i.activity, "", userid, i.activitytype, "");
                    siud.UpdateSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_HandlingDGR_Activity", "swp", pr.pname, pr.pvalue);
                }
            }
            return retval;
        }

        /// <summary>
        /// Loads the checklist rows for one MAWB using code "0". The column named checked is copied
        /// into checked_.
        /// </summary>
        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static ListDGR reChecklistDGR(IXROLIX.cs.HamDungChung.ajaxGet ajaxGet)
        {
            
            ListDGR ldgr = new ListDGR();
            if (!IsDGRGroup()) return ldgr;

            pr.DGRChecklistParam("0", "", ajaxGet.get, "", "", "", "");
            ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_HandlingDGR_Checklist", "swp", pr.pname, pr.pvalue);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                ldgr.items.Add(new itemListDGR
                {
                    id = ds.Tables[0].Rows[i]["id"].ToString(),
                    content = ds.Tables[0].Rows[i]["content"].ToString(),
                    showcheckbox = ds.Tables[0].Rows[i]["showcheckbox"].ToString(),
                    checked_ = ds.Tables[0].Rows[i]["checked"].ToString()

                });
            }
            return ldgr;
        }

        /// <summary>
        /// Saves each complete item with code "1". retval is overwritten for every item, so only
        /// the last item decides the answer. Items [complete, incomplete] return "Error! Please
        /// reload!" even though the first was saved, and an empty list returns "".
        /// </summary>
        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string inputCheckListDGR(ChecklistDGR cldgr)
        {
            string retval = "";
            if (!IsDGRGroup()) return retval;
            userid = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            foreach (itemChecklistDGR i in cldgr.items)
            {
                if (i.mawb != "" && i.checklist_template_id != "" && i.checked_ != "")
                {
                    pr.DGRChecklistParam("1", "", i.mawb, i.checklist_template_id, i.checked_, userid, "");
                    siud.UpdateSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_HandlingDGR_Checklist", "swp", pr.pname, pr.pvalue);
                    retval = "Success!";
                }
                else
                {
                    retval = "Error! Please reload!";
                }

            }
            return retval;
        }

        /// <summary>
        /// Exposes the same five flags that SendMNFDGR tests, so the page can show them before
        /// sending. Outside the group every flag is null.
        /// </summary>
        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static CheckSendMNF reCheckSendEmailDGR(IXROLIX.cs.HamDungChung.ajaxGet ajaxGet)
        {
            CheckSendMNF checkAll = new CheckSendMNF();
            if (!IsDGRGroup()) return checkAll;
            
            checkAll=CheckBeforeSendMNF(ajaxGet.get);
            
            return checkAll;
        }

        /// <summary>
        /// get1 and get2 fill the first two parameters of DGRPINParameter. A local DataSet is used,
        /// so the shared ds is left untouched. The column description_ fills description.
        /// </summary>
        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static list_DGRPIN reDGRPIN(IXROLIX.cs.HamDungChung.ajaxGet2 ajaxGet2)
        {
            list_DGRPIN l_DGRPIN = new list_DGRPIN();
            if (!IsDGRGroup()) return l_DGRPIN;
            DataSet dgrpin_dtsrc = new DataSet();
            pr.DGRPINParameter(ajaxGet2.get1, ajaxGet2.get2, "", "", "", "", "", "", "", "", "", "", "", "");
            dgrpin_dtsrc = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_HandlingDGR_Code_PIN", "swp", pr.pname, pr.pvalue);
            for (int i = 0; i < dgrpin_dtsrc.Tables[0].Rows.Count; i++)
            {
                l_DGRPIN.items.Add(new DGRPIN
                {
                    id = dgrpin_dtsrc.Tables[0].Rows[i]["id"].ToString(),
                    material_code = dgrpin_dtsrc.Tables[0].Rows[i]["material_code"].ToString(),
                    model_name = dgrpin_dtsrc.Tables[0].Rows[i]["model_name"].ToString(),
                    watt_hour = dgrpin_dtsrc.Tables[0].Rows[i]["watt_hour"].ToString(),
                    description = dgrpin_dtsrc.Tables[0].Rows[i]["description_"].ToString(),
                    capacity_mah = dgrpin_dtsrc.Tables[0].Rows[i]["capacity_mah"].ToString(),
                    weight_gram = dgrpin_dtsrc.Tables[0].Rows[i]["weight_gram"].ToString(),
                    remark = dgrpin_dtsrc.Tables[0].Rows[i]["remark"].ToString(),
                    usercreated = dgrpin_dtsrc.Tables[0].Rows[i]["usercreated"].ToString(),
                    datecreated = dgrpin_dtsrc.Tables[0].Rows[i]["datecreated"].ToString(),
                    usermodified = dgrpin_dtsrc.Tables[0].Rows[i]["usermodified"].ToString(),
                    datemodified = dgrpin_dtsrc.Tables[0].Rows[i]["datemodified"].ToString()
                });
            }
            return l_DGRPIN;

        }

        /// <summary>
        /// Picks a code per item: an empty id gives "1", and a non-empty id gives "3" when remark
        /// equals the fixed marker string and "2" otherwise. An item is skipped with result "0"
        /// when material_code or model_name is empty and watt_hour is also empty, unless it carries
        /// the marker. Only the last item's outcome is returned, so a batch ending in a skipped
        /// item reports "0".
        /// </summary>
        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string InputDGRPIN(list_DGRPIN list_dgrpin)
        {
            if (!IsDGRGroup()) return "";
            userid = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            string iu = "";
            string retStr ="";
            foreach (DGRPIN i in list_dgrpin.items)
            {
                if (i.id!="")
                {
                    if (i.remark== "xoa!@#$%")
                    {
                        iu = "3";
                    }
                    else
                    {
                        iu = "2";
                    }

                }
                else
                {
                    iu = "1";
                }
                 
                // Example: empty material_code with empty watt_hour skips the item. Empty
                // material_code with watt_hour "5" is still sent.
                if ((i.material_code=="" || i.model_name == "") && i.watt_hour=="" && i.remark != "xoa!@#$%")
                {
                     retStr = "0";
                }
                else
                {
                    pr.DGRPINParameter(iu, i.id, i.material_code, i.model_name, i.watt_hour, i.description,
                                       i.capacity_mah, i.weight_gram, i.remark, userid, "", userid, "", "");
                    ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_HandlingDGR_Code_PIN", "swp", pr.pname, pr.pvalue);
                    retStr = iu;
                }
            }

            return retStr;
        }

        /// <summary>
        /// Lists the mail recipients through dsEmail with code "4"; ajaxGet is not read.
        /// </summary>
        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<EmailList> reDanhSachEmail(IXROLIX.cs.HamDungChung.ajaxGet ajaxGet)
        {
            List<EmailList> l_Email = new List<EmailList>();
            if (!IsDGRGroup()) return l_Email;
            ds = dsEmail("4", "");
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                l_Email.Add(new EmailList
                {
                    id = ds.Tables[0].Rows[i]["id"].ToString(),
                    email = ds.Tables[0].Rows[i]["email"].ToString(),
                    type = ds.Tables[0].Rows[i]["type"].ToString(),
                    group_ = ds.Tables[0].Rows[i]["group_"].ToString(),
                    active = ds.Tables[0].Rows[i]["active"].ToString()
                });
            }
            return l_Email;

        }

        /// <summary>
        /// Lists the MAWB folder and downloads every file only to report its size in bytes. A file
        /// that fails with WebException is left out of the result. The trimmed folder name is
        /// stored in the request's folder.
        /// </summary>
        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<FileInfo> reFileDinhKemDGR(IXROLIX.cs.HamDungChung.ajaxGet ajaxGet)
        {
            List<FileInfo> l_file = new List<FileInfo>();
            if (!IsDGRGroup()) return l_file;

            WebClient ftpClient = new WebClient();
            String myurl = "";
            byte[] newFileData = null;

            folder = ajaxGet.get.Trim();
            string[] d = directoryList(folder);

            ftpClient.Credentials = new NetworkCredential(user, pass);

            foreach (string i in d)
            {
                // directoryList ends its array with an empty entry, and returns only "" on
                // failure, so empty names are skipped.
                if (i != "")
                {
                    myurl = ftp + folder + "/" + i;

                    try
                    {
                        newFileData = ftpClient.DownloadData(myurl);
                        l_file.Add(new FileInfo { filename = i, filesize = newFileData.Length.ToString() });
                    }
                    catch (WebException)
                    {
                    }
                }
            }
            return l_file;
        }

        /// <summary>
        /// Passes get1, get2 and get3 to ThongKeSanLuongDG and reads tables 1 and 2 of the result,
        /// so the procedure must return at least three tables; table 0 is not read. Table 1
        /// supplies Thang, Tong and FullName rows, and table 2 supplies FullName values. Outside
        /// the group the method returns two empty lists rather than nulls.
        /// </summary>
        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static ThongKeSanLuongVaUserID thongkesanluongDG(IXROLIX.cs.HamDungChung.ajaxGet3 ajaxGet3)
        {
            ThongKeSanLuongVaUserID thongkesanluongCVCNDG = new ThongKeSanLuongVaUserID();
            List<DGThongKeSanLuong> dgthongkesanluong = new List<DGThongKeSanLuong>();
            List<DGThongKeSanLuongName> dgthongkesanluongName = new List<DGThongKeSanLuongName>();
            if (!IsDGRGroup()) return new ThongKeSanLuongVaUserID { dGThongKeSanLuongs = dgthongkesanluong, dGThongKeSanLuongNames = dgthongkesanluongName };
            userid = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            pr.ThongKeSanLuongDG(ajaxGet3.get1, ajaxGet3.get2, ajaxGet3.get3);
            ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "ATOOL_DG_THONG_KE_SAN_LUONG_THEO_NHANVIEN", "swp", pr.pname, pr.pvalue);

            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[1].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                    {
                        dgthongkesanluong.Add(new DGThongKeSanLuong
                        {
                            Thang = ds.Tables[1].Rows[i]["Thang"].ToString().Trim(),
                            Tong = ds.Tables[1].Rows[i]["Tong"].ToString().Trim(),
                            FullName = ds.Tables[1].Rows[i]["FullName"].ToString().Trim()
                        });
                    }
                }
                if (ds.Tables[2].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[2].Rows.Count; i++)
                    {
                        dgthongkesanluongName.Add(new DGThongKeSanLuongName
                        {
                            FullNameTKSL = ds.Tables[2].Rows[i]["FullName"].ToString().Trim()
                        });
                    }
                }
            }
            thongkesanluongCVCNDG.dGThongKeSanLuongs = dgthongkesanluong;
            thongkesanluongCVCNDG.dGThongKeSanLuongNames = dgthongkesanluongName;
            return thongkesanluongCVCNDG;
        }

        /// <summary>
        /// Runs the e-mail list procedure with code iu and id, stores the result in ds and returns
        /// it. Callers use "4" with no id to list every address and "5" with one id to fetch a
        /// single address.
        /// </summary>
        public static DataSet dsEmail(string iu, string id)
        {
            pr.DGREmailListParam(iu, id, "", "", "", "");
            ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_HandlingDGR_EmailList", "swp", pr.pname, pr.pvalue);
            return ds;
        }

        /// <summary>
        /// Parses only the part before the first space as month/day/year: index 0 is the month, 1
        /// the day, 2 the year. It formats the value as a two-digit day and abbreviated month name
        /// from the current culture. Input without three slash-separated numbers throws.
        /// </summary>
        public static string convertDatetimetoddmm(string date)
        {
            string[] dsplit = date.Split(' ')[0].Split('/');
            DateTime ngayformat = new DateTime(int.Parse(dsplit[2]), int.Parse(dsplit[0]), int.Parse(dsplit[1]), 0, 0, 0, 0);
            date = string.Format("{0:dd-MMM}", ngayformat);
            return date;
        }

        /// <summary>
        /// Writes one log row with code "1". SendEmail passes "1" as log when mail went out and "0"
        /// when no recipients were chosen.
        /// </summary>
        public static void SendEmailLog(string mawb, string user, string emaillist, string log, string check_done)
        {
            pr.DGREmailLogParam("1", "", mawb, "", user, emaillist, log, check_done);
            siud.UpdateSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_HandlingDGR_SendEmail_Log", "swp", pr.pname, pr.pvalue);
        }

        /// <summary>
        /// Drops one trailing character when the value does not end in a digit, and leaves "N/A"
        /// and "" as they are. "3P" becomes "3", "3" stays "3", and "AB" becomes "A". Callers apply
        /// it twice to strip two letters.
        /// </summary>
        public static string RemoveLastChar(string string_value)
        {
            if (string_value != "N/A" && string_value != "" && !Regex.IsMatch(string_value, @"\d+$"))
            {
                string_value = string_value.Substring(0, string_value.Length - 1);
            }
            return string_value;
        }

        /// <summary>
        /// user, pass and ftp are read from app settings once, before the class is first used.
        /// Every FTP path is built under ftp, which ends in "DGR/".
        /// </summary>
        static string user = System.Configuration.ConfigurationManager.AppSettings["FTPUsername"];
        static string pass = System.Configuration.ConfigurationManager.AppSettings["FTPPassword"];
        static string ftp = System.Configuration.ConfigurationManager.AppSettings["FTPServer"] + "DGR/";
        /// <summary>
        /// Per-request folder name, set by reFileDinhKemDGR and SendEmail before they list and
        /// download files.
        /// </summary>
        static string folder
        {
            get { return (string)System.Web.HttpContext.Current.Items["DGR.folder"] ?? ""; }
            set { System.Web.HttpContext.Current.Items["DGR.folder"] = value; }
        }
        #region returnfileonly
        /// <summary>
        /// Returns the names from an FTP name listing of the folder, one per line, joined with "|"
        /// and then split on it. Each line gets a trailing "|", so two files give ["a","b",""] and
        /// the last entry is empty. With no lines, directoryRaw stays null, Split throws, and the
        /// method returns [""]. It returns the same for any error or for a path outside the base.
        /// CheckBeforeSendMNF relies on this: Length above 1 means at least one name.
        /// </summary>
        public static string[] directoryList(string directory)
        {
            FtpWebRequest ftpRequest = null;
            FtpWebResponse ftpResponse = null;
            Stream ftpStream = null;
            try
            {
                // FtpUriInBase returns null for a path that resolves outside ftp, and the method
                // then reports no files.
                Uri directoryUri = FtpUriInBase("/" + directory);
                if (directoryUri == null)
                {
                    return new string[] { "" };
                }
                ftpRequest = (FtpWebRequest)WebRequest.Create(directoryUri);
                ftpRequest.Credentials = new NetworkCredential(user, pass);
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;
                ftpRequest.Method = WebRequestMethods.Ftp.ListDirectory;
                ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                ftpStream = ftpResponse.GetResponseStream();

                StreamReader ftpReader = new StreamReader(ftpStream);

                string directoryRaw = null;

                try
                {
                    // Peek returning -1 marks the end of the listing.
                    while (ftpReader.Peek() != -1)
                    {
                        directoryRaw += ftpReader.ReadLine() + "|";
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
                ftpReader.Close();
                ftpStream.Close();
                ftpResponse.Close();
                ftpRequest = null;
                try
                {
                    string[] directoryList = directoryRaw.Split("|".ToCharArray());
                    return directoryList;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }

            return new string[] { "" };
        }
        #endregion
        /// <summary>
        /// Builds the target by appending relativePath to ftp and keeps it only when
        /// baseUri.IsBaseOf holds. Uri resolves dot segments first, so a path such as "x/../../y"
        /// lands outside the base and yields null.
        /// </summary>
        private static Uri FtpUriInBase(string relativePath)
        {
            Uri baseUri = new Uri(ftp);
            Uri target = new Uri(ftp + relativePath);
            return baseUri.IsBaseOf(target) ? target : null;
        }
        /// <summary>
        /// Asks for the MAWB folder to be created, builds the manifest workbook and uploads it as
        /// &lt;mawb&gt;/&lt;mawb&gt;.xlsx under ftp. The directory call's result is not acted on,
        /// so the upload is tried either way. An FTP WebException is rethrown as a plain Exception
        /// carrying the server's status text.
        /// </summary>
        public static void SaveExcelToFTP(string mawb, List<ExcelHDRAttach> eha, List<ExcelHDRMerge> ehm)
        {
            if (!IXROLIX.cs.HamDungChung.CreateFTPDirectory(ftp, mawb, user, pass))
            {

            }
            using (Stream generatedDocument = CreateExcelFile(eha, ehm))
            {
                MemoryStream mss = generatedDocument as MemoryStream;
                try
                {
                    var reqFTP8 = (FtpWebRequest)WebRequest.Create(ftp + mawb + "/" + mawb + ".xlsx");

                    reqFTP8.Method = WebRequestMethods.Ftp.UploadFile;
                    reqFTP8.Credentials = new NetworkCredential(user, pass);
                    reqFTP8.ContentLength = generatedDocument.Length;
                    reqFTP8.UsePassive = true;
                    reqFTP8.UseBinary = true;
                    reqFTP8.ServicePoint.ConnectionLimit = (int)generatedDocument.Length;
                    reqFTP8.EnableSsl = false;
                    using (Stream ftpStream = reqFTP8.GetRequestStream())
                    {
                        // ToArray copies the whole buffer regardless of the stream position left
                        // by Save.
                        byte[] data = mss.ToArray();

                        ftpStream.Write(data, 0, data.Length);
                        ftpStream.Close();
                    }
                    FtpWebResponse response = (FtpWebResponse)reqFTP8.GetResponse();
                    response.Close();
                }
                catch (WebException ex)
                {
                    throw new Exception(((FtpWebResponse)ex.Response).StatusDescription);
                }
            }
        }

        /// <summary>
        /// Builds one worksheet from eha, one item per row starting at row 2. It uses ehm, which
        /// has one entry per row in the same order, to merge runs of overpack, pallet and carton
        /// cells and to write their summed net weights. Along the way it counts pallets and loose
        /// cartons for the totals below the table. Index r in ehm maps to sheet row r + 2, because
        /// row 1 holds the headers.
        /// </summary>
        private static Stream CreateExcelFile(List<ExcelHDRAttach> eha, List<ExcelHDRMerge> ehm)
        {
            Stream stream = null;
            // countPallet counts pallet groups; countCtns sums the cartons of rows that have no
            // pallet value.
            int countPallet = 0;
            int countCtns = 0;
            using (ExcelPackage excelPackage = new ExcelPackage(stream ?? new MemoryStream()))
            {
                // Set some document properties
                excelPackage.Workbook.Properties.Author = "John Smith";
                excelPackage.Workbook.Properties.Title = "";
                excelPackage.Workbook.Properties.Comments = "";

                // Add a new worksheet to the empty workbook
                excelPackage.Workbook.Worksheets.Add("First Sheet");//Worksheet name
                ExcelWorksheet worksheet = excelPackage.Workbook.Worksheets[1];
                // LoadFromCollection writes property names as headers in row 1, then one column
                // per ExcelHDRAttach property in declaration order, A to O. The headers are
                // replaced with display labels below, and column O (ctnstemp) is blanked later.
                worksheet.Cells[1, 1].LoadFromCollection<ExcelHDRAttach>(eha, true);
                worksheet.Cells["A1"].Value = "NO";
                worksheet.Cells["B1"].Value = "AWB";
                worksheet.Cells["C1"].Value = "FLIGHT";
                worksheet.Cells["D1"].Value = "DATE";
                worksheet.Cells["E1"].Value = "DEST";
                worksheet.Cells["F1"].Value = "AGENT";
                worksheet.Cells["G1"].Value = "D/O";
                worksheet.Cells["H1"].Value = "MODEL";
                worksheet.Cells["I1"].Value = "WH";
                worksheet.Cells["J1"].Value = "OVERPACK";
                worksheet.Cells["K1"].Value = "PALLET";
                worksheet.Cells["L1"].Value = "CTNS";
                worksheet.Cells["M1"].Value = "NETWEIGHT/CTNS";
                worksheet.Cells["N1"].Value = "NETWEIGHT/PLTS";

                // i walks eha in step with ehm. countpltmerge and j track how far into a merged
                // pallet run the loop is, so rows inside the run are not counted again. pltalltemp
                // holds the previous row's ctnstemp.
                int i = 0, countpltmerge = 0, j = 0;
                string pltalltemp = "";
                foreach (ExcelHDRMerge eham in ehm)
                {
                    if (eham.overpack > 1)
                    {
                        // Example: a run starting at ehm row 3 with overpack 2 merges J5:J6.
                        worksheet.Cells["J" + (eham.row + 2).ToString() + ":J" + (eham.row + 1 + eham.overpack).ToString()].Merge = true;
                    }
                    if (eham.pallet > 1)
                    {
                        // Start of a merged pallet run: the group is counted once here, and its
                        // remaining rows are skipped by the else branch.
                        countpltmerge = eham.pallet;
                        j = 0;
                        if (eha[i].pallet != "")
                        {
                            countPallet++;
                        }
                        else
                        {
                            if (!Regex.IsMatch(eha[i].ctnstemp, @"\d+$"))
                            {
                                // A carton value ending in a letter is added only when it differs
                                // from the previous row's value, so a lettered carton group
                                // repeated on consecutive rows is counted once. A purely numeric
                                // value is always added.
                                countCtns += pltalltemp == eha[i].ctnstemp ? 0 : int.Parse(RemoveLastChar(eha[i].ctnstemp));
                            }
                            else
                            {
                                countCtns += int.Parse(eha[i].ctnstemp);
                            }
                        }
                        // The run's first row carries the summed pallet weight; "#.000" prints
                        // three decimals.
                        worksheet.Cells["N" + (eham.row + 2).ToString()].Value = eham.netweight_plts.ToString("#.000");
                        worksheet.Cells["K" + (eham.row + 2).ToString() + ":K" + (eham.row + 1 + eham.pallet).ToString()].Merge = true;
                        worksheet.Cells["N" + (eham.row + 2).ToString() + ":N" + (eham.row + 1 + eham.pallet).ToString()].Merge = true;
                    }
                    else
                    {
                        // Trace for a pallet run of 3 starting at row 0: rows 1 and 2 raise j to 1
                        // and 2 and are skipped. Row 3 finds j not below 2, resets both counters
                        // and is counted as a new group.
                        if (j < countpltmerge - 1)
                        {
                            j++;
                        }
                        else
                        {
                            countpltmerge = 0;
                            j = 0;
                        }
                        if (countpltmerge == 0)
                        {
                            if (eha[i].pallet != "")
                            {
                                countPallet++;
                            }
                            else
                            {
                                if (!Regex.IsMatch(eha[i].ctnstemp, @"\d+$"))
                                {
                                    countCtns += pltalltemp == eha[i].ctnstemp ? 0 : int.Parse(RemoveLastChar(eha[i].ctnstemp));
                                }
                                else
                                {
                                    countCtns += int.Parse(eha[i].ctnstemp);
                                }
                            }
                        }

                    }
                    // A zero sum is shown blank instead of the ".000" that "#.000" would print.
                    if (eham.netweight_plts == 0)
                    {
                        worksheet.Cells["N" + (eham.row + 2).ToString()].Value = "";
                    }
                    // Cartons use the same merge scheme: the first row of a run gets the summed
                    // net weight per carton in M, and L and M are merged over the run.
                    if (eham.ctns > 1)
                    {

                        worksheet.Cells["M" + (eham.row + 2).ToString()].Value = eham.netweight_ctns.ToString("#.000");

                        worksheet.Cells["L" + (eham.row + 2).ToString() + ":L" + (eham.row + 1 + eham.ctns).ToString()].Merge = true;
                        worksheet.Cells["M" + (eham.row + 2).ToString() + ":M" + (eham.row + 1 + eham.ctns).ToString()].Merge = true;
                    }
                    if (eham.netweight_ctns == 0)
                    {
                        worksheet.Cells["M" + (eham.row + 2).ToString()].Value = "";
                    }
                    pltalltemp = eha[i].ctnstemp;
                    i++;
                }
                // Display formats for columns D, I, M and N; D holds the DateTime values from
                // ExcelHDRAttach.date.
                worksheet.Column(4).Style.Numberformat.Format = "dd-MMM";
                worksheet.Column(9).Style.Numberformat.Format = "#,##0.00";
                worksheet.Column(13).Style.Numberformat.Format = "#,##0.000";
                worksheet.Column(14).Style.Numberformat.Format = "#,##0.000";

                // Totals sit just below the data. With 5 items the data fills rows 2–6, "Pallet:"
                // goes to J7, "Carton:" goes to J8, and the bordered block covers A1:N8.
                worksheet.Cells["J" + (eha.Count + 2).ToString()].Value = "Pallet:";
                worksheet.Cells["J" + (eha.Count + 3).ToString()].Value = "Carton:";
                worksheet.Cells["K" + (eha.Count + 2).ToString()].Value = countPallet;
                worksheet.Cells["K" + (eha.Count + 3).ToString()].Value = countCtns;

                worksheet.Cells["J" + (eha.Count + 2).ToString() + ":K" + (eha.Count + 3).ToString()].Style.Font.Bold = true;
                worksheet.Cells["K" + (eha.Count + 2).ToString() + ":K" + (eha.Count + 3).ToString()].Style.Font.Color.SetColor(Color.FromArgb(255, 0, 0));

                // Clears column O, which LoadFromCollection filled with the ctnstemp values and
                // their header.
                worksheet.Cells["O1:O" + (eha.Count + 3).ToString()].Value = "";

                using (ExcelRange range = worksheet.Cells["A1:N" + (eha.Count + 3).ToString()])
                {
                    range.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    range.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    range.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    range.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    range.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    range.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                    range.AutoFitColumns(15);
                }
                excelPackage.Save();

                // The package was built over a new MemoryStream, and that stream is handed back
                // for SaveExcelToFTP to upload.
                return excelPackage.Stream;
            }
        }

        /// <summary>
        /// Builds a report from the report procedure, with get1 and get2 as its filters. Rows are
        /// numbered from 1, and each row gets the same fixed quantity and amounts. The report is
        /// uploaded as REPORT/&lt;get3&gt;.xlsx, and "Success!" is returned once the upload
        /// finishes; failures surface as exceptions.
        /// </summary>
        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string ReDGRBaoCao(IXROLIX.cs.HamDungChung.ajaxGet3 ajaxGet3)
        {
            if (!IsDGRGroup()) return "";
            List<DGRBaoCao> l_DGRBaoCao = new List<DGRBaoCao>();

            pr.DGRBaoCaoParameter("", ajaxGet3.get1, ajaxGet3.get2);
            ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_s_handlingdgr_report", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    l_DGRBaoCao.Add(new DGRBaoCao
                    {
                        No = i + 1,
                        MAWB = ds.Tables[0].Rows[i]["MAWB"].ToString(),
                        FLTNO = ds.Tables[0].Rows[i]["FLTNO"].ToString(),
                        FLTDATE = returnDateTime(ds.Tables[0].Rows[i]["FLTDATE"].ToString()),
                        DEST = ds.Tables[0].Rows[i]["DEST"].ToString(),
                        FWD = ds.Tables[0].Rows[i]["FWD"].ToString(),
                        SL = 1,
                        DonGia = 454600,
                        ThanhTien = 454600,
                        ThueGTGT = 45460
                    });
                }
            }

            SaveBaoCaoExcelToFTP(ajaxGet3.get3, l_DGRBaoCao);
            return "Success!";
        }
        /// <summary>
        /// Same upload steps as SaveExcelToFTP, but into the REPORT folder under ftp, using
        /// filename plus ".xlsx"; no directory is created first.
        /// </summary>
        public static void SaveBaoCaoExcelToFTP(string filename, List<DGRBaoCao> l_DGRBaoCao)
        {
            using (Stream generatedDocument = CreateBaoCaoExcelFile(l_DGRBaoCao))
            {
                MemoryStream mss = generatedDocument as MemoryStream;
                try
                {
                    var reqFTP8 = (FtpWebRequest)WebRequest.Create(ftp + "REPORT/" + filename + ".xlsx");

                    reqFTP8.Method = WebRequestMethods.Ftp.UploadFile;
                    reqFTP8.Credentials = new NetworkCredential(user, pass);
                    reqFTP8.ContentLength = generatedDocument.Length;
                    reqFTP8.UsePassive = true;
                    reqFTP8.UseBinary = true;
                    reqFTP8.ServicePoint.ConnectionLimit = (int)generatedDocument.Length;
                    reqFTP8.EnableSsl = false;
                    using (Stream ftpStream = reqFTP8.GetRequestStream())
                    {
                        byte[] data = mss.ToArray();

                        ftpStream.Write(data, 0, data.Length);
                        ftpStream.Close();
                    }
                    FtpWebResponse response = (FtpWebResponse)reqFTP8.GetResponse();
                    response.Close();
                }
                catch (WebException ex)
                {
                    throw new Exception(((FtpWebResponse)ex.Response).StatusDescription);
                }
            }
        }

        /// <summary>
        /// Starts from a workbook template downloaded from REPORT/DGR_TEMP and fills its first
        /// sheet. Data goes in from row 17, followed by a total row, a grand-total row and a
        /// signature block. A download failure is rethrown unchanged.
        /// </summary>
        private static Stream CreateBaoCaoExcelFile(List<DGRBaoCao> l_DGRBaoCao)
        {
            WebClient ftpClient = new WebClient();
            String myurl = "";
            byte[] newFileData = null;

            string folder_temp = "REPORT/DGR_TEMP";

            ftpClient.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUsername"], System.Configuration.ConfigurationManager.AppSettings["FTPPassword"]);
            myurl = ftp + folder_temp + "/HCS_IXROLIX_SOLRILIO_TEMP.xlsx";

            try
            {
                newFileData = ftpClient.DownloadData(myurl);

            }
            catch (WebException)
            {
                throw;
            }
            using (ExcelPackage excelPackage = new ExcelPackage(new MemoryStream(newFileData)))
            {
                // Set some document properties
                excelPackage.Workbook.Properties.Author = "John Smith";
                excelPackage.Workbook.Properties.Title = "";
                excelPackage.Workbook.Properties.Comments = "";

                ExcelWorksheet worksheet = excelPackage.Workbook.Worksheets[1];
                // No headers are written, because the template holds them above row 17.
                // DGRBaoCao's ten properties fill columns A to J in declaration order, so D is
                // FLTDATE and H to J are DonGia, ThanhTien and ThueGTGT.
                worksheet.Cells[17, 1].LoadFromCollection<DGRBaoCao>(l_DGRBaoCao, false);
                // Row numbers shift with the item count. With 3 items the data fills rows 17–19,
                // the total goes to row 20 and the grand total to row 21. An empty list puts them
                // at rows 18 and 19, leaving row 17 blank.
                worksheet.Cells["A" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 17).ToString() : "18")].Value = "Cộng(Total)";
                worksheet.Cells["A" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 17).ToString() : "18") + ":H" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 17).ToString() : "18")].Merge = true;
                // Totals are the per-row constants times the row count, and the grand total's
                // constant equals the sum of the two. Example: 3 rows give 1,363,800 in I, 136,380
                // in J and 1,500,180 across the merged I:J.
                worksheet.Cells["I" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 17).ToString() : "18")].Value = l_DGRBaoCao.Count*454600;
                worksheet.Cells["J" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 17).ToString() : "18")].Value = l_DGRBaoCao.Count * 45460;

                worksheet.Cells["A" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 18).ToString() : "19")].Value = "Tổng cộng(Grand total)";
                worksheet.Cells["A" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 18).ToString() : "19") + ":H" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 18).ToString() : "19")].Merge = true;
                worksheet.Cells["I" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 18).ToString() : "19")].Value = l_DGRBaoCao.Count * 500060;
                worksheet.Cells["I" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 18).ToString() : "19") + ":J" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 18).ToString() : "19")].Merge = true;

                worksheet.Cells["H17:J" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 18).ToString() : "19")].Style.Numberformat.Format = "#,##0";
                worksheet.Cells["D17:D" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 18).ToString() : "19")].Style.Numberformat.Format = "dd/MM/yyyy";

                // Dotted borders frame only the data rows, 17 to count + 16. The totals block gets
                // thin borders and bold, right-aligned text, and its label cells are re-centred
                // afterwards.
                using (ExcelRange range = worksheet.Cells["A17:J" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 16).ToString() : "17")])
                {
                    range.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Dotted;
                    range.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Dotted;
                    range.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Dotted;
                    range.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Dotted;
                    range.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    range.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                }
                worksheet.Cells["A16:J16"].Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                worksheet.Cells["J17:J" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 16).ToString() : "17")].Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                worksheet.Cells["A17:A" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 16).ToString() : "17")].Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;

                using (ExcelRange range = worksheet.Cells["A" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 17).ToString() : "18") + ":J" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 18).ToString() : "19")])
                {
                    range.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    range.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    range.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    range.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    range.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Right;
                    range.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                    range.Style.Font.Bold = true;
                }

                worksheet.Cells["A"+(l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 17).ToString(): "18")].Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                worksheet.Cells["A" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 18).ToString() : "19")].Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;


                // The signature block starts two rows below the grand total: the place line at
                // count + 20 and the party labels at count + 21.
                worksheet.Cells["H" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 20).ToString() : "21")].Value = "Bắc ninh, ngày 25 tháng 12 năm 2017";
                worksheet.Cells["H" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 20).ToString() : "21")].Style.Font.Italic = true;

                worksheet.Cells["B" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 21).ToString() : "22")].Value = "Người lập";
                worksheet.Cells["B" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 21).ToString() : "22")].Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Right;

                worksheet.Cells["E" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 21).ToString() : "22")].Value = "Công ty SOLRILIO";
                worksheet.Cells["I" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 21).ToString() : "22")].Value = "Công ty IXROLIX";

                worksheet.Cells["A" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 21).ToString() : "22") + ":J" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 21).ToString() : "22")].Style.Font.Bold = true;

                worksheet.Cells["A17:J" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 21).ToString() : "22")].Style.Font.Name = "Times New Roman";
                worksheet.Cells["A17:J" + (l_DGRBaoCao.Count != 0 ? (l_DGRBaoCao.Count + 21).ToString() : "22")].Style.Font.Size = 10;

                // With 3 items, rows 20 and 21, the two total rows, are set 25 points tall.
                worksheet.Row(l_DGRBaoCao.Count != 0 ? l_DGRBaoCao.Count + 17 : 18).Height = 25;
                worksheet.Row(l_DGRBaoCao.Count != 0 ? l_DGRBaoCao.Count + 18 : 19).Height = 25;

                excelPackage.Save();

                return excelPackage.Stream;
            }
        }

        /// <summary>
        /// Deletes file get2 inside folder get1 under ftp. A combined path that leaves the base
        /// raises an ArgumentException, which is caught. Every failure returns the exception text
        /// in place of the success message.
        /// </summary>
        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string DeleteFile(IXROLIX.cs.HamDungChung.ajaxGet2 ajaxGet2)
        {
            FtpWebRequest ftpRequest = null;
            FtpWebResponse ftpResponse = null;
            if (!IsDGRGroup())
            {
                return "";
            }
            // This local variable hides the static folder property, so the request's folder is
            // left unchanged.
            string folder = ajaxGet2.get1;
            string file = ajaxGet2.get2;

            string retval = "";
            string myurl = "";
            myurl = folder + "/" + file;

            try
            {
                Uri fileUri = FtpUriInBase(myurl);
                if (fileUri == null)
                {
                    throw new ArgumentException("Invalid path: " + myurl);
                }
                ftpRequest = (FtpWebRequest)WebRequest.Create(fileUri);
                ftpRequest.Credentials = new NetworkCredential(user, pass);
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;
                ftpRequest.Method = WebRequestMethods.Ftp.DeleteFile;
                ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();

                ftpResponse.Close();

                ftpRequest = null;

                retval = "Đã xóa thành công!";
            }
            catch (Exception ex)
            {
                retval = ex.ToString();
            }
            return retval;
        }

        /// <summary>
        /// Same month/day/year parsing as convertDatetimetoddmm, but returns a DateTime at midnight
        /// for the Excel cells instead of text.
        /// </summary>
        public static DateTime returnDateTime( string dt)
        {
            string[] dsplit = dt.Split(' ')[0].Split('/');
            DateTime ngayformat = new DateTime(int.Parse(dsplit[2]), int.Parse(dsplit[0]), int.Parse(dsplit[1]));
            return ngayformat;
        }

        /// <summary>
        /// Runs the pre-send procedure and reads the first cell of tables 0, 2 and 3 as the
        /// checklist, net-weight and model flags. Table 1 is not read, and checkwh is set to "1"
        /// directly. With fewer than four tables those flags stay null, which makes SendMNFDGR
        /// refuse. checkdinhkem comes from the FTP listing of the MAWB folder.
        /// </summary>
        public static CheckSendMNF CheckBeforeSendMNF(string mawb)
        {
            CheckSendMNF checkAll = new CheckSendMNF();
            pr.CheckBeforeSendMNFParam("0", mawb);
            ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_S_HandlingDGR_CheckBeforeSendMNF", "swp", pr.pname, pr.pvalue);
            if (ds.Tables.Count >= 4)
            {
                checkAll.checklist = ds.Tables[0].Rows[0][0].ToString();
                checkAll.checkwh = "1";
                checkAll.checknetweightctns = ds.Tables[2].Rows[0][0].ToString();
                checkAll.checkmodel = ds.Tables[3].Rows[0][0].ToString();
            }

            string[] d = directoryList(mawb);
            // Example: a folder with one file lists as ["a.pdf", ""], Length 2, giving "1". An
            // empty or missing folder gives [""], Length 1, giving "0".
            if (d.Length > 1)
            {
                checkAll.checkdinhkem = "1";
            }
            else
            {
                checkAll.checkdinhkem = "0";
            }

            return checkAll;
        }

        /// <summary>
        /// Builds and sends the manifest for bse.mawb. It reloads the rows with mode "load" and
        /// renders each through HTML fragment templates, merging consecutive equal overpack values
        /// and equal lettered pallet and carton values into rowspan cells. In parallel it fills the
        /// lists for the Excel copy. It uploads the workbook, attaches the MAWB folder's files,
        /// resolves recipients by id, sends only when ids were given, and logs the attempt. Errors
        /// while building and sending the message come back as the exception message; earlier
        /// errors propagate.
        /// </summary>
        public static string SendEmail(BeforeSendEmail bse)
        {

            string retVal = "Cannot send email!";

            string bodymnfDGR = string.Empty;

            string trRows = "";
            string temp = "";
            string trTemp = "";
            string trOverpackTemp = "";
            string trPalletTemp = "";
            string trNetWeightPltsTemp = "";

            string overpackTemp = "";
            string palletTemp = "";
            string ctnsTemp = "";
            string netweightctnsTemp = "";
            string netweightpltsTemp = "";

            string trCtnsTemp = "";
            string trNetWeightCtnsTemp = "";

            string rowspanOverpackTemp = "";
            int rowspanCountOverpack = 0;

            string rowspanPalletTemp = "";
            int rowspanCountPallet = 0;

            double netWeightPltsCount = 0;
            string netWeightPlts = "";

            string rowspanCtnsTemp = "";
            int rowspanCountCtns = 0;

            double netWeightCtnsCount = 0;
            string netWeightCtns = "";

            userid = System.Web.HttpContext.Current.Session["WebUID"].ToString();
            string userfull = System.Web.HttpContext.Current.Session["WUFullName"].ToString();
            List<HandlingDGR> list_theHandlingDGR = new List<HandlingDGR>();
            // All rows sit in element 0 of the result, because returnHDGR shares one list among
            // its elements.
            list_theHandlingDGR = returnHDGR(bse.mawb,"load");

            // Six row-level fragments are read once from Email_Temp; each loop pass copies them
            // and fills their placeholders.
            using (StreamReader streamReader = new StreamReader(HostingEnvironment.MapPath("~/Email_Temp/HandlingDGRMNFTrTemp.html")))
            {
                trTemp = streamReader.ReadToEnd();
            }
            using (StreamReader streamReader = new StreamReader(HostingEnvironment.MapPath("~/Email_Temp/HandlingDGRMNFTrOverpackTemp.html")))
            {
                trOverpackTemp = streamReader.ReadToEnd();
            }
            using (StreamReader streamReader = new StreamReader(HostingEnvironment.MapPath("~/Email_Temp/HandlingDGRMNFTrPalletTemp.html")))
            {
                trPalletTemp = streamReader.ReadToEnd();
            }
            using (StreamReader streamReader = new StreamReader(HostingEnvironment.MapPath("~/Email_Temp/HandlingDGRMNFTrNetWeightPltsTemp.html")))
            {
                trNetWeightPltsTemp = streamReader.ReadToEnd();
            }

            using (StreamReader streamReader = new StreamReader(HostingEnvironment.MapPath("~/Email_Temp/HandlingDGRMNFTrCtnsTemp.html")))
            {
                trCtnsTemp = streamReader.ReadToEnd();
            }
            using (StreamReader streamReader = new StreamReader(HostingEnvironment.MapPath("~/Email_Temp/HandlingDGRMNFTrNetWeightCtnsTemp.html")))
            {
                trNetWeightCtnsTemp = streamReader.ReadToEnd();
            }


            int i = 0;
            netWeightPlts = "";
            netWeightCtns = "";
            rowspanCountOverpack = 0;
            rowspanOverpackTemp = "";

            List<ExcelHDRAttach> l_ea_temp = new List<ExcelHDRAttach>();
            List<ExcelHDRMerge> l_em_temp = new List<ExcelHDRMerge>();
            int rl1 = 0, rl2 = 0, rl3 = 0;
            // Merging works by deferral. The first row of a run writes a placeholder such as
            // {rowspan-overpack-temp} into its cell, and later rows of the run emit no cell. When
            // the next run starts, Replace over trRows swaps the pending placeholder for the run
            // length; earlier placeholders are already gone, so only the pending one changes. rl1,
            // rl2 and rl3 remember each run's first row, so the same lengths and sums reach
            // l_em_temp.
            foreach (itemHandlingDGR ithdgr in list_theHandlingDGR[0].items)
            {                
                temp = trTemp;
                overpackTemp = trOverpackTemp;
                palletTemp = trPalletTemp;
                netweightpltsTemp = trNetWeightPltsTemp;

                ctnsTemp = trCtnsTemp;
                netweightctnsTemp = trNetWeightCtnsTemp;

                // Each row starts as a one-row span with weights of 1. Only entries at run starts
                // are later given real spans and sums.
                l_em_temp.Add(new ExcelHDRMerge{ row = i, overpack = 1, pallet = 1, ctns = 1, netweight_ctns = 1, netweight_plts = 1});

                // Overpack runs merge any equal, non-empty values on consecutive rows, numeric or
                // not.
                if (rowspanOverpackTemp == ithdgr.overpack && rowspanOverpackTemp != "")
                {
                    overpackTemp = "";
                    rowspanCountOverpack++;
                    // On the last row the open run has no following row to close it, so it is
                    // closed here.
                    if (i == list_theHandlingDGR[0].items.Count - 1)
                    {
                        trRows = trRows.Replace("{rowspan-overpack-temp}", "rowspan=\"" + rowspanCountOverpack.ToString() + "\"");
                        l_em_temp[rl1].overpack = rowspanCountOverpack;
                    }
                }
                else
                {
                    // On row 0 there is no earlier run, and the Replace below finds nothing in the
                    // empty trRows.
                    if (i != 0)
                    {
                        l_em_temp[rl1].overpack = rowspanCountOverpack;
                    }
                    trRows = trRows.Replace("{rowspan-overpack-temp}", "rowspan=\"" + rowspanCountOverpack.ToString() + "\"");
                    rowspanOverpackTemp = ithdgr.overpack;
                    rl1 = i;
                    overpackTemp = overpackTemp.Replace("{overpack}", rowspanOverpackTemp).Replace("{rowspan-overpack}", "{rowspan-overpack-temp}");
                    rowspanCountOverpack = 1;
                }

                // Pallet runs merge only non-numeric values. "3" on two rows stays as two cells,
                // while "1A" on two rows becomes one cell spanning both.
                if (rowspanPalletTemp == ithdgr.pallet && rowspanPalletTemp != "" && !Regex.IsMatch(ithdgr.pallet, @"^-?\d+$"))
                {
                    palletTemp = "";
                    netweightpltsTemp = "";
                    rowspanCountPallet++;
                    // The run's pallet weight adds cartons × net weight per carton for each row,
                    // with the same suffix stripping as returnHDGR. Two rows of "10A" at 1.5 sum
                    // to 30.
                    netWeightPltsCount += (float.Parse(!Regex.IsMatch(RemoveLastChar(ithdgr.ctns), @"\d+$") ? RemoveLastChar(RemoveLastChar(ithdgr.ctns)) : RemoveLastChar(ithdgr.ctns)) * float.Parse(ithdgr.netweight_ctns));
                    if (i == list_theHandlingDGR[0].items.Count - 1)
                    {
                        trRows = trRows.Replace("{rowspan-pallet-temp}", "rowspan=\"" + rowspanCountPallet.ToString() + "\"");
                        trRows = trRows.Replace("{rowspan-netweightplts-temp}", "rowspan=\"" + rowspanCountPallet.ToString() + "\"");
                        trRows = trRows.Replace("{netweightplts-temp}", netWeightPltsCount.ToString("0.###"));
                        l_em_temp[rl2].netweight_plts = netWeightPltsCount;
                        l_em_temp[rl2].pallet = rowspanCountPallet;
                    }
                }
                else
                {
                    // The previous run's rowspan and summed weight replace their placeholders
                    // before the current row opens a new run.
                    trRows = trRows.Replace("{rowspan-pallet-temp}", "rowspan=\"" + rowspanCountPallet.ToString() + "\"");
                    trRows = trRows.Replace("{rowspan-netweightplts-temp}", "rowspan=\"" + rowspanCountPallet.ToString() + "\"");
                    trRows = trRows.Replace("{netweightplts-temp}", netWeightPltsCount.ToString("0.###"));
                    if (i != 0)
                    {
                        l_em_temp[rl2].pallet = rowspanCountPallet;
                        if (rowspanPalletTemp != "")
                        {
                            l_em_temp[rl2].netweight_plts = netWeightPltsCount;
                        }
                        else
                        {
                            l_em_temp[rl2].netweight_plts = 0;
                        }
                    }
                    netWeightPltsCount = 0;
                    rowspanPalletTemp = ithdgr.pallet;
                    rl2 = i;
                    netWeightPltsCount += (float.Parse(!Regex.IsMatch(RemoveLastChar(ithdgr.ctns), @"\d+$") ? RemoveLastChar(RemoveLastChar(ithdgr.ctns)) : RemoveLastChar(ithdgr.ctns)) * float.Parse(ithdgr.netweight_ctns));

                    // A run starting on the last row has no later row to fill it in, so its weight
                    // is written directly instead of a placeholder.
                    if (i == list_theHandlingDGR[0].items.Count - 1)
                    {
                        netWeightPlts = netWeightPltsCount.ToString("0.###");
                    }
                    else
                    {
                        netWeightPlts = "{netweightplts-temp}";
                    }
                    // The pallet cell shows the value with its last letter removed, so "1A" shows
                    // as "1".
                    palletTemp = palletTemp.Replace("{pallet}", RemoveLastChar(rowspanPalletTemp)).Replace("{rowspan-pallet}", "{rowspan-pallet-temp}");

                    // Rows with an empty or "N/A" pallet get a blank weight cell. Their l_em_temp
                    // entry is set to 0 so that the Excel cell is cleared too.
                    if (ithdgr.pallet != "")
                    {
                        if (ithdgr.pallet.Trim() != "N/A")
                        {
                            netweightpltsTemp = netweightpltsTemp.Replace("{netweightplts}", netWeightPlts).Replace("{rowspan-netweightplts}", "{rowspan-netweightplts-temp}");
                        }
                        else
                        {
                            netweightpltsTemp = netweightpltsTemp.Replace("{netweightplts}", "").Replace("{rowspan-netweightplts}", "{rowspan-netweightplts-temp}");
                            l_em_temp[i].netweight_plts = 0;
                        }
                    }
                    else
                    {
                        netweightpltsTemp = netweightpltsTemp.Replace("{netweightplts}", "").Replace("{rowspan-netweightplts}", "{rowspan-netweightplts-temp}");
                        l_em_temp[i].netweight_plts = 0;
                    }
                    rowspanCountPallet = 1;
                }

                // Carton runs follow the same rules: only equal non-numeric carton values merge,
                // and the run's weight cell sums netweight_ctns. Three rows of "5B" at 2.0 give 6.
                if (rowspanCtnsTemp == ithdgr.ctns && rowspanCtnsTemp != "" && !Regex.IsMatch(ithdgr.ctns, @"^-?\d+$"))
                {
                    ctnsTemp = "";
                    netweightctnsTemp = "";
                    rowspanCountCtns++;
                    netWeightCtnsCount += float.Parse(ithdgr.netweight_ctns);
                    if (i == list_theHandlingDGR[0].items.Count - 1)
                    {
                        trRows = trRows.Replace("{rowspan-ctns-temp}", "rowspan=\"" + rowspanCountCtns.ToString() + "\"");
                        trRows = trRows.Replace("{rowspan-netweightctns-temp}", "rowspan=\"" + rowspanCountCtns.ToString() + "\"");
                        trRows = trRows.Replace("{netweightctns-temp}", netWeightCtnsCount.ToString("0.###"));
                        l_em_temp[rl3].netweight_ctns = netWeightCtnsCount;
                        l_em_temp[rl3].ctns = rowspanCountCtns;
                    }
                }
                else
                {
                    trRows = trRows.Replace("{rowspan-ctns-temp}", "rowspan=\"" + rowspanCountCtns.ToString() + "\"");
                    trRows = trRows.Replace("{rowspan-netweightctns-temp}", "rowspan=\"" + rowspanCountCtns.ToString() + "\"");
                    trRows = trRows.Replace("{netweightctns-temp}", netWeightCtnsCount.ToString("0.###"));
                    if (i != 0)
                    {
                        l_em_temp[rl3].ctns = rowspanCountCtns;
                        if (rowspanCtnsTemp != "")
                        {
                            l_em_temp[rl3].netweight_ctns = netWeightCtnsCount;
                        }
                        else
                        {
                            l_em_temp[rl3].netweight_ctns = 0;
                        }
                    }
                    netWeightCtnsCount = 0;
                    rowspanCtnsTemp = ithdgr.ctns;
                    rl3 = i;
                    netWeightCtnsCount += float.Parse(ithdgr.netweight_ctns);

                    if (i == list_theHandlingDGR[0].items.Count - 1)
                    {
                        netWeightCtns = netWeightCtnsCount.ToString("0.###");
                    }
                    else
                    {
                        netWeightCtns = "{netweightctns-temp}";
                    }
                    // Up to two trailing letters are stripped for display, as in returnHDGR.
                    ctnsTemp = ctnsTemp.Replace("{ctns}", !Regex.IsMatch(RemoveLastChar(ithdgr.ctns), @"\d+$") ? RemoveLastChar(RemoveLastChar(ithdgr.ctns)) : RemoveLastChar(ithdgr.ctns)).Replace("{rowspan-ctns}", "{rowspan-ctns-temp}");

                    if (ithdgr.ctns != "")
                    {
                        netweightctnsTemp = netweightctnsTemp.Replace("{netweightctns}", netWeightCtns).Replace("{rowspan-netweightctns}", "{rowspan-netweightctns-temp}");
                    }
                    else
                    {
                        netweightctnsTemp = netweightctnsTemp.Replace("{netweightctns}", "").Replace("{rowspan-netweightctns}", "{rowspan-netweightctns-temp}");
                        l_em_temp[rl3].netweight_ctns = 0;
                    }
                    rowspanCountCtns = 1;
                }

                // The row number is 1-based, and the date passes through convertDatetimetoddmm.
                // The merged-cell fragments drop into the row template and are empty for rows
                // inside a run.
                temp = temp.Replace("{no}", (i + 1).ToString()).Replace("{awb}", ithdgr.mawb).Replace("{flight}", ithdgr.fltno).Replace("{date}", convertDatetimetoddmm(ithdgr.fltdate)).Replace("{dest}", ithdgr.dest).Replace("{agent}", ithdgr.fwd).Replace("{do}", ithdgr.d_o).Replace("{model}", ithdgr.model).Replace("{wh}", ithdgr.watt_hour).Replace("{overpack}", overpackTemp).Replace("{pallet}", palletTemp).Replace("{ctns}", ctnsTemp).Replace("{netweightctns}", netweightctnsTemp).Replace("{netweightplts}", netweightpltsTemp);
                trRows += temp;
                i++;
                // The Excel row keeps pallet with one letter removed, ctns with up to two removed,
                // and a per-row netweight_plts. It also keeps ctnstemp with one letter removed,
                // which CreateExcelFile compares between rows to count each lettered carton group
                // once.
                l_ea_temp.Add(new ExcelHDRAttach { no = i, awb = ithdgr.mawb, flight = ithdgr.fltno, date = returnDateTime(ithdgr.fltdate), dest = ithdgr.dest, agent = ithdgr.fwd, do_ = ithdgr.d_o, model = ithdgr.model, wh = ithdgr.watt_hour, overpack = ithdgr.overpack, pallet = RemoveLastChar(ithdgr.pallet), ctns = (!Regex.IsMatch(RemoveLastChar(ithdgr.ctns), @"\d+$") ? RemoveLastChar(RemoveLastChar(ithdgr.ctns)) : RemoveLastChar(ithdgr.ctns)), netweight_ctns = ithdgr.netweight_ctns, netweight_plts = (float.Parse(!Regex.IsMatch(RemoveLastChar(ithdgr.ctns), @"\d+$") ? RemoveLastChar(RemoveLastChar(ithdgr.ctns)) : RemoveLastChar(ithdgr.ctns)) * float.Parse(ithdgr.netweight_ctns)).ToString("0.###"), ctnstemp = RemoveLastChar(ithdgr.ctns) });
            }

            // Uploaded before the mail is built. An FTP failure here throws out of SendEmail,
            // because the try block starts further down.
            SaveExcelToFTP(bse.mawb,l_ea_temp,l_em_temp);

            using (StreamReader streamReader = new StreamReader(HostingEnvironment.MapPath("~/Email_Temp/HandlingDGRMNFTemp.html")))
            {
                bodymnfDGR = streamReader.ReadToEnd();
            }

            // Subject and header fields come from the first row.
            bodymnfDGR = bodymnfDGR.Replace("{mawb}",list_theHandlingDGR[0].items[0].mawb);
            bodymnfDGR = bodymnfDGR.Replace("{fwd}", list_theHandlingDGR[0].items[0].fwd);
            bodymnfDGR = bodymnfDGR.Replace("{dest}", list_theHandlingDGR[0].items[0].dest);
            bodymnfDGR = bodymnfDGR.Replace("{account}", userfull);

            bodymnfDGR = bodymnfDGR.Replace("{tr}", trRows);


            #region send email

            // Sets the request's folder to the trimmed MAWB, so the attachment listing below reads
            // that folder.
            folder = bse.mawb.Trim();

            try
            {
                using (MailMessage mailMsg = new MailMessage())
                {

                    mailMsg.From = new MailAddress("DGD IXROLIX TEAM" + "<" + "dgd.ixrolix@cargo.example" + "> ");
                    mailMsg.Subject = "DG-CUS MNF MAWB: " + list_theHandlingDGR[0].items[0].mawb + " " + list_theHandlingDGR[0].items[0].fwd + "-" + list_theHandlingDGR[0].items[0].dest;
                    mailMsg.Body = bodymnfDGR;
                    mailMsg.IsBodyHtml = true;

                    #region file dinh kem DG                    

                    WebClient ftpClient = new WebClient();
                    string myurl = "";
                    byte[] newFileData = null;

                    // Every file listed in the MAWB folder is downloaded and attached; files
                    // failing with WebException are skipped.
                    string[] d = directoryList(folder);
                    ftpClient.Credentials = new NetworkCredential(user, pass);

                    foreach (string fileName in d)
                    {
                        if (fileName != "")
                        {
                            myurl = ftp + folder + "/" + fileName;

                            try
                            {
                                newFileData = ftpClient.DownloadData(myurl);

                                mailMsg.Attachments.Add(new Attachment(new MemoryStream(newFileData), fileName));

                            }
                            catch (WebException)
                            {
                            }
                        }
                    }
                    #endregion

                    #region send

                    string Emaillist = "";
                    string strVal = "";
                    string strType = "";
                    // Each selected id is resolved with dsEmail code "5", and ids with no row are
                    // ignored. Every address found goes into the log list, but only types "to",
                    // "cc" and "bcc" become recipients.
                    foreach (EmailId emailId in bse.list_emailid)
                    {
                        ds = dsEmail("5", emailId.id);
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            strVal = ds.Tables[0].Rows[0]["email"].ToString().Trim();
                            strType = ds.Tables[0].Rows[0]["type"].ToString().Trim();
                            if (Emaillist == "")
                            {
                                Emaillist += strVal;
                            }
                            else
                            {
                                Emaillist += ";" + strVal;
                            }

                            if (strType == "to")
                            {
                                mailMsg.To.Add(new MailAddress(strVal));
                            }
                            if (strType == "cc")
                            {
                                mailMsg.CC.Add(new MailAddress(strVal));
                            }
                            if (strType == "bcc")
                            {
                                mailMsg.Bcc.Add(new MailAddress(strVal));
                            }

                        }
                    }
                    
                    // Host and port come from app settings. The password is looked up under a key
                    // made of "SMTPPassword." plus the sender's user name.
                    SmtpClient smtp = new SmtpClient();
                    smtp.Host = System.Configuration.ConfigurationManager.AppSettings["SMTPServer"];
                    NetworkCredential NetworkCred = new NetworkCredential();
                    NetworkCred.UserName = "dgd.ixrolix@cargo.example";
                    NetworkCred.Password = System.Configuration.ConfigurationManager.AppSettings["SMTPPassword." + NetworkCred.UserName];
                    smtp.UseDefaultCredentials = false;
                    smtp.Credentials = NetworkCred;
                    smtp.Port = int.Parse(System.Configuration.ConfigurationManager.AppSettings["SMTPPort"]);

                    string daGui = "0";
                    // With no ids selected nothing is sent, but the log row is still written with
                    // "0". A check_done of "1" still adds its note to the result.
                    if (bse.list_emailid.Count > 0)
                    {
                        daGui = "1";
                        smtp.Send(mailMsg);
                        retVal = "Đã gửi email!\n";
                    }
                    SendEmailLog(bse.mawb, userid, Emaillist,daGui,bse.check_done);
                    if (bse.check_done=="1") {
                        retVal += "Đã check done!";
                    }
                    #endregion


                }
            }
            catch (Exception ex)
            {
                retVal = ex.Message;
            }

            #endregion

            return retVal;
        }

        #region model
        /// <summary>
        /// As returned by thongkesanluongDG, both lists are set, though either may be empty.
        /// </summary>
        public class ThongKeSanLuongVaUserID
        {
            public List<DGThongKeSanLuong> dGThongKeSanLuongs { get; set; }
            public List<DGThongKeSanLuongName> dGThongKeSanLuongNames { get; set; }
        }

        public class DGThongKeSanLuong
        {
            public string Thang { get; set; }
            public string Tong { get; set; }
            public string FullName { get; set; }
        }

        public class DGThongKeSanLuongName
        {
            public string FullNameTKSL { get; set; }
        }

        /// <summary>
        /// Property order fixes the report columns A to J in CreateBaoCaoExcelFile; No is the
        /// 1-based row number.
        /// </summary>
        public class DGRBaoCao
        {
            public int No { get; set; }
            public string MAWB { get; set; }
            public string FLTNO { get; set; }
            public DateTime FLTDATE { get; set; }
            public string DEST { get; set; }
            public string FWD { get; set; }
            public int SL { get; set; }
            public int DonGia { get; set; }
            public int ThanhTien { get; set; }
            public int ThueGTGT { get; set; }
        }
        /// <summary>
        /// The list is initialised, so a payload without items deserializes to an empty list rather
        /// than null.
        /// </summary>
        public class HandlingDGR
        {
            public List<itemHandlingDGR> items { get; set; } = new List<itemHandlingDGR>();
        }

        /// <summary>
        /// All values travel as strings. ctns and pallet may carry letter suffixes, which group
        /// consecutive rows when the manifest is rendered.
        /// </summary>
        public class itemHandlingDGR
        {
            public string id { get; set; }
            public string mawb { get; set; }
            public string fltno { get; set; }
            public string fltdate { get; set; }
            public string flttime { get; set; }
            public string dest { get; set; }
            public string fwd { get; set; }
            public string d_o { get; set; }
            public string model { get; set; }
            public string overpack { get; set; }
            public string pallet { get; set; }
            public string ctns { get; set; }
            public string netweight_ctns { get; set; }
            public string netweight_plts { get; set; }
            public string remark { get; set; }
            public string rqst_rcv { get; set; }
            public string chk_done { get; set; }
            public string truckout { get; set; }
            public string truckid { get; set; }
            public string nba_rcv { get; set; }
            public string accepted { get; set; }
            public string doc { get; set; }
            public string invoice { get; set; }
            public string watt_hour { get; set; }
            public string material_code { get; set; }
            public string cutnba { get; set; }
            public string cutalsb { get; set; }
            public string pcs { get; set; }
            public string gw { get; set; }
        }

        public class ActivityDGR
        {
            public List<itemActivityDGR> items { get; set; } = new List<itemActivityDGR>();
        }
        public class itemActivityDGR
        {
            public string id { get; set; }
            public string mawb { get; set; }
            public string activity { get; set; }
            public string activitytime { get; set; }
            public string activitycreator { get; set; }
            public string activitytype { get; set; }
        }

        public class ChecklistDGR
        {
            public List<itemChecklistDGR> items { get; set; } = new List<itemChecklistDGR>();
        }

        public class itemChecklistDGR
        {
            public string mawb { get; set; }
            public string checklist_template_id { get; set; }
            public string checked_ { get; set; }
            public string user_lastcheck { get; set; }
            public string time_lastcheck { get; set; }
        }

        public class ListDGR
        {
            public List<itemListDGR> items { get; set; } = new List<itemListDGR>();
        }

        public class itemListDGR
        {
            public string id { get; set; }
            public string content { get; set; }
            public string showcheckbox { get; set; }
            public string checked_ { get; set; }
        }

        /// <summary>
        /// Each flag is a string, with "1" meaning passed; flags that CheckBeforeSendMNF does not
        /// set stay null.
        /// </summary>
        public class CheckSendMNF
        {
            public string checklist { get; set; }
            public string checkwh { get; set; }
            public string checknetweightctns { get; set; }
            public string checkmodel { get; set; }
            public string checkdinhkem { get; set; }
        }

        public class FileInfo
        {
            public string filename { get; set; }
            public string filesize { get; set; }
            public string filebyte { get; set; }
            public string filethump { get; set; }
        }

        /// <summary>
        /// Property order defines the manifest sheet's columns A to O. ctnstemp lands in O, which
        /// CreateExcelFile blanks after using it to count cartons.
        /// </summary>
        public class ExcelHDRAttach
        {
            public int no { get; set; }
            public string awb { get; set; }
            public string flight { get; set; }
            public DateTime date { get; set; }
            public string dest { get; set; }
            public string agent { get; set; }
            public string do_ { get; set; }
            public string model { get; set; }
            public string wh { get; set; }
            public string overpack { get; set; }
            public string pallet { get; set; }
            public string ctns { get; set; }
            public string netweight_ctns { get; set; }
            public string netweight_plts { get; set; }
            public string ctnstemp { get; set; }
        }
        /// <summary>
        /// One entry per manifest row. row is the 0-based index, and overpack, pallet and ctns are
        /// run lengths starting at that row, 1 when no merge starts there.
        /// </summary>
        public class ExcelHDRMerge
        {
            public int row { get; set; }
            public int overpack { get; set; }
            public int pallet { get; set; }
            public int ctns { get; set; }
            public double netweight_ctns { get; set; }
            public double netweight_plts { get; set; }
        }
    
        public class EmailList
        {
            public string id { get; set; }
            public string email { get; set; }
            public string type { get; set; }
            public string group_ { get; set; }
            public string active { get; set; }
        }

        /// <summary>
        /// Request body for SendMNFDGR: list_emailid holds recipient ids resolved through dsEmail,
        /// and check_done goes to the send log.
        /// </summary>
        public class BeforeSendEmail
        {
            public string mawb { get; set; }
            public List<EmailId> list_emailid { get; set; }
            public string check_done { get; set; }
        }

        public class EmailId
        {
            public string id { get; set; }
        }

        public class list_DGRPIN
        {
            public List<DGRPIN> items { get; set; } = new List<DGRPIN>();
        }

        /// <summary>
        /// description is filled from the column description_, and remark doubles as the delete
        /// marker in InputDGRPIN.
        /// </summary>
        public class DGRPIN
        {
            public string id { get; set; }
            public string material_code { get; set; }
            public string model_name { get; set; }
            public string watt_hour { get; set; }
            public string description { get; set; }
            public string capacity_mah { get; set; }
            public string weight_gram { get; set; }
            public string remark { get; set; }
            public string usercreated { get; set; }
            public string datecreated { get; set; }
            public string usermodified { get; set; }
            public string datemodified { get; set; }
        }

        #endregion

    }
}

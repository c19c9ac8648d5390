/*
 * Builds a cargo export status page from stored-procedure results. On each load it reads the
 * signed-in user and group from session and sends group "24" to the default page. It then shows a
 * count from WebDemViTriSai. Groups "1" and "26" get summary panels: staff per site, the
 * stock-check state and mismatch counts. Every other group gets seven grids filtered to its own
 * group name. Grid and timer handlers refresh and navigate the page, and static WebMethods return
 * JSON built through SIUD for status updates, export figures, output statistics and notifications.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Script.Services;
using System.Web.Services;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using DevExpress.Web;
using IXROLIX.cs;


namespace IXROLIX
{
    public partial class TrangThaiHangXuat : System.Web.UI.Page
    {
        /// <summary>
        /// Read once per page instance; it is used only by the direct SqlConnection in Page_Load,
        /// while the other queries pass the connection-string name to SIUD.
        /// </summary>
        string strConnString = System.Configuration.ConfigurationManager.ConnectionStrings[HamDungChung._connectionStringCARGO].ConnectionString;

        public TrangThaiHangXuat()
        {
        }

        /// <summary>
        /// Set only by the DateChanged handlers. A new page object serves each request, so these
        /// are null unless a date changed in the current postback.
        /// </summary>
        String ngaydau = null;
        String ngaycuoi = null;

        /// <summary>
        /// Empty lists passed as parameter names and values to the procedures called from Page_Load
        /// helpers, which take no arguments; nothing here ever adds to them.
        /// </summary>
        List<string> pname = new List<string>();
        List<string> pvalue = new List<string>();


        string uid = "";
        string io = "";
        /// <summary>
        /// Per-site tallies for GetOnlineUser: dem* counts users whose status is "Working",
        /// demtong* counts all distinct users at that site. They start at zero for each request.
        /// </summary>
        int demvsip = 0;
        int demnb = 0;
        int demyp = 0;
        int demtongvsip = 0;
        int demtongnb = 0;
        int demtongyp = 0;
        string diadiem = "";

        private object getmawb;
        private int chonbc, chondl;
        private string tngaydau, tngaycuoi;

        /// <summary>
        /// Static, so one value is shared by every request in the application; each Page_Load
        /// overwrites it with the current user's id.
        /// </summary>
        static string userid = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Session["WebUID"].ToString() throws if the session has no user, so the page assumes
            // sign-in happened before it is reached.
            lbUID.Text = Session["WebUID"].ToString();
            userid = Session["WebUID"].ToString();
            string group  = (string)Session["WUGroup"];
            string groupname = (string)Session["WUGroupName"];
            if (group == "24")
            {
                // Response.Redirect with only a URL ends the response, so nothing below runs for
                // group "24".
                Response.Redirect("~/Default.aspx");
            }

            // Dates are defaulted only on the first GET so that a postback keeps whatever range
            // the user picked.
            if (!IsPostBack)
            {
                ASPxDateNgayDau.Date = DateTime.Today;
                ASPxDateNgayCuoi.Date = DateTime.Today;
            }

            #region Get Total hang chua co vi tri
            // Only SqlException is caught here; any other failure from this block propagates out
            // of Page_Load.
            try
            {
                SqlConnection mycon = new SqlConnection(strConnString);
                SqlCommand mycom = new SqlCommand("WebDemViTriSai", mycon);
                mycom.CommandType = CommandType.StoredProcedure;
                mycon.Open();
                SqlDataReader myreader = mycom.ExecuteReader();
                // Only the first column of the first row is shown. If the procedure returns no
                // rows, ltrHXViTri keeps its markup value.
                if (myreader.HasRows)
                {
                    myreader.Read();
                    ltrHXViTri.Text = "<p><a href=\"DNNCHECK.aspx?Tab=ChuaCoViTri\" target=\"_blank\">Chưa có vị trí: " + myreader[0].ToString() + "</a></p>";
                }
                mycon.Close();
            }
            catch (SqlException ex)
            {
                Console.WriteLine("SQL Error" + ex.Message.ToString());
            }
            #endregion


            // Groups "1" and "26" get the global summaries; every other group instead sees each
            // grid filtered on its FWD column to its own group name, e.g. group name "ABC" shows
            // only rows whose FWD matches "ABC".
            if (group == "1" || group == "26")
            {
                GetOnlineUser();              
                GetKiemTon();
                GetSaiSoKien();
            }
            else
            {
                ASPxGridView1.AutoFilterByColumn(ASPxGridView1.Columns["FWD"], groupname);
                ASPxGridView2.AutoFilterByColumn(ASPxGridView2.Columns["FWD"], groupname);
                ASPxGridView3.AutoFilterByColumn(ASPxGridView3.Columns["FWD"], groupname);
                ASPxGridView4.AutoFilterByColumn(ASPxGridView4.Columns["FWD"], groupname);
                ASPxGridView5.AutoFilterByColumn(ASPxGridView5.Columns["FWD"], groupname);
                ASPxGridView6.AutoFilterByColumn(ASPxGridView6.Columns["FWD"], groupname);
                ASPxGridView7.AutoFilterByColumn(ASPxGridView7.Columns["FWD"], groupname);
            }
        }


        /// <summary>
        /// Shows two links: the row count of WebDNNDS, for example 3 rows gives "Sai Kiện Số: 3",
        /// and the second element returned by DnnCheck.dsdnnc(), inserted as text unchanged.
        /// </summary>
        private void GetSaiSoKien()
        {
            int demtotal = 0;
            string dnnkhacvitri = "";
            DataSet ds = new DataSet();
            SIUD siud = new SIUD();
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "WebDNNDS", "s", pname, pvalue);
            // With zero rows demtotal stays 0, so the link still renders with a count of 0.
            if (ds.Tables[0].Rows.Count > 0)
            {
                demtotal = ds.Tables[0].Rows.Count;
            }
            DnnCheck dc = new DnnCheck();
            dnnkhacvitri = dc.dsdnnc()[1];
            ltrSaiKienSo.Text = "";
            ltrSaiKienSo.Text += "<p><a href=\"DNNCHECK.aspx?Tab=SaiSoKien\" target=\"_blank\">Sai Kiện Số: " + demtotal.ToString() + "</a></p>";
            ltrSaiKienSo.Text += "<p><a href=\"DNNCHECK.aspx?Tab=DNNKhacViTri\" target=\"_blank\">DNN Khác Vị Trí: " + dnnkhacvitri + "</a></p>";
        }

        /// <summary>
        /// Maps the first row's status in column 1 to a label and appends column 0 in parentheses.
        /// With no rows it shows the not-yet-checked message instead.
        /// </summary>
        private void GetKiemTon()
        {
            string mystb = "";
            DataSet ds = new DataSet();
            SIUD siud = new SIUD();
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_GetKiemTon", "s", pname, pvalue);
            if (ds.Tables[0].Rows.Count > 0)
            {   switch (ds.Tables[0].Rows[0][1].ToString().Trim().ToUpper())
                {
                    case "ĐÃ KIỂM XONG":
                        mystb = "Đã Kiểm Tồn";
                        break;
                    case "BẮT ĐẦU KIỂM":
                        mystb = "Đang Kiểm Tồn";
                        break;
                }
                ltrGetKiemTon.Text = "<p>" +  mystb + "(" + ds.Tables[0].Rows[0][0].ToString() + ")</p>";
            }
            else ltrGetKiemTon.Text = "<p>Chưa Kiểm Tồn</p>";
        }

        /// <summary>
        /// Tallies users per site from CCStatus using column 1 as user id, column 10 as in/out
        /// status and column 12 as site name. Only the first row of each run of equal user ids is
        /// counted, so the count is right only when rows for one user arrive next to each other.
        /// </summary>
        private void GetOnlineUser()
        {
            //Đếm số người
            DataSet ds2 = new DataSet();
            SIUD siud2 = new SIUD();
            ds2 = siud2.ScripSIUD(HamDungChung._connectionStringChamCong, "CCStatus", "s", pname, pvalue);
            if (ds2 != null)
            {
                if (ds2.Tables.Count > 0)
                {
                    if (ds2.Tables[0].Rows.Count > 0)
                    {
                        // Example: rows (A, VSIP, Working), (A, VSIP, Off), (B, Nội Bài, Working)
                        // give VSIP 1/1 and Nội Bài 1/1. A's second row is skipped because its id
                        // equals the previous row's id.
                        for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                        {
                            io = ds2.Tables[0].Rows[i][10].ToString();
                            // io and diadiem are read for every row but only used when the row
                            // starts a new user, so a user's later rows never change the tallies.
                            diadiem = ds2.Tables[0].Rows[i][12].ToString().Trim();
                            if (i == 0)
                            {
                                uid = ds2.Tables[0].Rows[i][1].ToString();
                                // Sites must match these exact strings after trimming; a row for
                                // any other site counts toward no total.
                                if (diadiem == "VSIP")
                                {
                                    demtongvsip = demtongvsip + 1;
                                    if (io == "Working") demvsip = demvsip + 1;
                                }
                                else if (diadiem == "Nội Bài")
                                {
                                    demtongnb = demtongnb + 1;
                                    if (io == "Working") demnb = demnb + 1;
                                }
                                else if (diadiem == "Yên Phong")
                                {
                                    demtongyp = demtongyp + 1;
                                    if (io == "Working") demyp = demyp + 1;
                                }
                            }
                            else
                            {
                                if (uid != ds2.Tables[0].Rows[i][1].ToString())
                                {
                                    uid = ds2.Tables[0].Rows[i][1].ToString();
                                    if (diadiem == "VSIP")
                                    {
                                        demtongvsip = demtongvsip + 1;
                                        if (io == "Working") demvsip = demvsip + 1;
                                    }
                                    else if (diadiem == "Nội Bài")
                                    {
                                        demtongnb = demtongnb + 1;
                                        if (io == "Working") demnb = demnb + 1;
                                    }
                                    else if (diadiem == "Yên Phong")
                                    {
                                        demtongyp = demtongyp + 1;
                                        if (io == "Working") demyp = demyp + 1;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Red shows working users and green shows all users, for example "VSIP: 2/5". If
            // CCStatus returned nothing, all three read 0/0.
            LiteralSTTVSIP.Text = "<span>VSIP:&nbsp; </span><span style=\"color: red; font-weight:bold;\">" + demvsip.ToString() + "</span><span style=\"color: green; font-weight:bold;\">/" + demtongvsip.ToString() + "</span>";
            LiteralSTTNB.Text = "<span>NBA:&nbsp; </span><span style=\"color: red; font-weight:bold;\">" + demnb.ToString() + "</span><span style=\"color: green; font-weight:bold;\">/" + demtongnb.ToString() + "</span>";
            LiteralSTTYP.Text = "<span>YP:&nbsp; </span><span style=\"color: red; font-weight:bold;\">" + demyp.ToString() + "</span><span style=\"color: green; font-weight:bold;\">/" + demtongyp.ToString() + "</span>";
        }


        /// <summary>
        /// Wraps the script in a jQuery document-ready callback, so jQuery must be loaded on the
        /// page. The random GUID key means repeated calls each register a separate script rather
        /// than replacing one another.
        /// </summary>
        public void GenScriptPageLoad(System.Web.UI.Control c, string js)
        {
            string script = "$(document).ready(function(){ ";
            script += js + " });";

            ScriptManager.RegisterStartupScript(c, c.GetType(), Guid.NewGuid().ToString(), script, true);
        }

        /// <summary>
        /// Same as GenScriptPageLoad but runs the script as given, without waiting for document
        /// ready.
        /// </summary>
        public void GenScript(System.Web.UI.Control c, string js)
        {
            ScriptManager.RegisterStartupScript(c, c.GetType(), Guid.NewGuid().ToString(), js, true);
        }

        #region Custom Grid KH Vanchuyen
        protected void ASPxGridViewCTKHVC_BeforePerformDataSelect(object sender, EventArgs e)
        {
            // Stores the expanded master row's key in session under CTMAWB just before the detail
            // grid selects data. The string cast throws if the key is a non-string value.
            Session["CTMAWB"] = (string)((ASPxGridView)sender).GetMasterRowKeyValue();
        }

        protected void ASPxGridViewCTKHVC_CustomUnboundColumnData(object sender, ASPxGridViewColumnDataEventArgs e)
        {

        }

        protected void ASPxGridViewKHVC_BeforePerformDataSelect(object sender, EventArgs e)
        {

        }

        protected void gridKHVC_CustomButtonCallback(object sender, ASPxGridViewCustomButtonCallbackEventArgs e)
        {
            // Reads MAWB from the clicked row. The two checks are independent, and any other
            // button ID produces no redirect.
            getmawb = ((ASPxGridView)sender).GetRowValues(e.VisibleIndex, "MAWB");
            if (e.ButtonID == "BtnEdit")
                ASPxWebControl.RedirectOnCallback("~/NhapDaiLy.aspx?MAWB=" + getmawb);
            if (e.ButtonID == "BtnPrint") ASPxWebControl.RedirectOnCallback("~/ConsolManifest.aspx?MAWB=" + getmawb);
        }

        protected void ASPxGridViewCTKHVC_CustomColumnDisplayText(object sender, DevExpress.Web.ASPxGridViewColumnDisplayTextEventArgs e)
        {
            if (e.Column.Caption == "No.")
            {
                // The "No." column shows a 1-based position among visible rows, for example
                // visible index 0 displays "1", so numbering follows the current sort, filter and
                // page.
                e.DisplayText = (e.VisibleRowIndex + 1).ToString();
            }
        }
        #endregion

        protected void ASPxTimerAR_Tick(object sender, EventArgs e)
        {
            // Rebinding all seven grids re-runs their data sources and re-applies any column
            // filter set in Page_Load.
            ASPxGridView1.DataBind();
            ASPxGridView2.DataBind();
            ASPxGridView3.DataBind();
            ASPxGridView4.DataBind();
            ASPxGridView5.DataBind();
            ASPxGridView6.DataBind();
            ASPxGridView7.DataBind();
        }

        protected void ASPxButtonRF_Click(object sender, EventArgs e)
        {
            // The refresh button reuses the timer's handler so manual and automatic refresh stay
            // identical.
            ASPxTimerAR_Tick(sender, e);      
        }

        #region Check Sanluong
        protected void ASPxDateNgayDau_DateChanged(object sender, EventArgs e)
        {
            // Change events run before the button click in the same postback, so a changed date is
            // seen by ASPxButton1_Click; in other postbacks this field is null.
            ngaydau = ASPxDateNgayDau.Text;
        }

        protected void ASPxDateNgayCuoi_DateChanged(object sender, EventArgs e)
        {
            ngaycuoi = ASPxDateNgayCuoi.Text;
        }      

        /// <summary>
        /// Builds the report URL from the two dates and the two combo selections. Either way each
        /// date comes from the date editor's text, directly or through the DateChanged field.
        /// </summary>
        protected void ASPxButton1_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is chosen, which is passed on as "-1" in the query
            // string.
            chonbc = ASPxComboBox1.SelectedIndex;
            chondl = ASPxComboBox2.SelectedIndex;
            
            if (ngaydau == null)
            {
                tngaydau = ASPxDateNgayDau.Text;
            }
            else
            {
                tngaydau = ngaydau;
            }
            if (ngaycuoi == null)
            {
                tngaycuoi = ASPxDateNgayCuoi.Text;
            }
            else tngaycuoi = ngaycuoi;

            ngaycuoi = ASPxDateNgayCuoi.Text;

            // Example: dates "01/03/2024" and "05/03/2024", report index 0 and agent index 2 give
            // ...?ngaydau=01/03/2024&ngaycuoi=05/03/2024&baocao=0&daily=2. The date text is
            // inserted as displayed by the editor.
            Response.Redirect("/BaoCaoXuatKho.aspx?ngaydau=" + tngaydau + "&ngaycuoi=" + tngaycuoi + "&baocao=" + chonbc.ToString() + "&daily=" + chondl.ToString());
        }
        #endregion
        #region AJAX
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static string ChangeStatus(completeDetails comde)
        {
            // Called from client script as a page method. Group "24" gets an empty string and no
            // update; the parameter name comde must match the key the client posts.
            if ((string)HttpContext.Current.Session["WUGroup"] == "24") return "";
            SIUD timkiem = new SIUD();
            Pr p = new Pr();
            object webUid = HttpContext.Current.Session["WebUID"];
            // A missing WebUID in session is sent as an empty string rather than failing.
            p.WebStatus("1", "", comde.mawb, "1", comde.status, webUid != null ? webUid.ToString() : "");
            // The result of UpdateSIUD is not read; the success message below is returned whenever
            // this call does not throw.
            timkiem.UpdateSIUD(HamDungChung._connectionStringCARGO, "WebStatus", "swp", p.pname, p.pvalue);

            return "Đã cập nhật thành công!";
        }

        /// <summary>
        /// Request body shape for the page methods; JSON keys mawb and status bind to these
        /// properties by name.
        /// </summary>
        public class completeDetails
        {
            public string mawb { get; set; }
            public string status { get; set; }
        }

        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<exportStatus> getExportStatus(completeDetails comdex)
        {
            List<exportStatus> listex = new List<exportStatus>();
            // Group "24" receives an empty JSON array; everyone else gets a list with exactly one
            // element.
            if ((string)HttpContext.Current.Session["WUGroup"] == "24") return listex;
            DataSet ds = new DataSet();
            SIUD timkiem = new SIUD();
            List<string> pname = new List<string>();
            List<string> pvalue = new List<string>();

            // The procedure must return at least two tables, each with at least one row, and every
            // column named below; otherwise indexing throws and the call fails.
            ds = timkiem.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_TrangThaiHangXuat", "s", pname, pvalue);

            // Values are passed through as strings, so a NULL column becomes an empty string in
            // the JSON.
            string bn_Total_pcs = ds.Tables[0].Rows[0]["bn_total_pcs"].ToString();
            string bn_Total_kgs = ds.Tables[0].Rows[0]["bn_total_kgs"].ToString(); 

            string bn_Include_skid = ds.Tables[0].Rows[0]["bn_include_skid"].ToString();
            string bn_Include_carton = ds.Tables[0].Rows[0]["bn_include_carton"].ToString();
            string bn_Mawb_pcs = ds.Tables[0].Rows[0]["bn_mawb_pcs"].ToString();
            string bn_Mawb_kgs = ds.Tables[0].Rows[0]["bn_mawb_kgs"].ToString();
            string bn_Volume_cbm = ds.Tables[0].Rows[0]["bn_volume_cbm"].ToString();

            string bn_ExpYesterday_pcs = ds.Tables[0].Rows[0]["bn_expyesterday_pcs"].ToString();
            string bn_ExpYesterday_kgs = ds.Tables[0].Rows[0]["bn_expyesterday_kgs"].ToString();

            string bn_ExpToday_pcs = ds.Tables[0].Rows[0]["bn_exptoday_pcs"].ToString();
            string bn_ExpToday_kgs = ds.Tables[0].Rows[0]["bn_exptoday_kgs"].ToString();

            string dravario_pcs = ds.Tables[0].Rows[0]["dravario_pcs"].ToString();
            string dravario_kgs = ds.Tables[0].Rows[0]["dravario_kgs"].ToString();
            string agi_pcs = ds.Tables[0].Rows[0]["agi_pcs"].ToString();
            string agi_kgs = ds.Tables[0].Rows[0]["agi_kgs"].ToString();
            string sck_pcs = ds.Tables[0].Rows[0]["sck_pcs"].ToString();
            string sck_kgs = ds.Tables[0].Rows[0]["sck_kgs"].ToString();
            string ei_pcs = ds.Tables[0].Rows[0]["ei_pcs"].ToString();
            string ei_kgs = ds.Tables[0].Rows[0]["ei_kgs"].ToString();

            string bn_InYesterday_pcs = ds.Tables[0].Rows[0]["bn_inyesterday_pcs"].ToString();
            string bn_InYesterday_kgs = ds.Tables[0].Rows[0]["bn_inyesterday_kgs"].ToString();

            string bn_InToday_pcs = ds.Tables[0].Rows[0]["bn_intoday_pcs"].ToString();
            string bn_InToday_kgs = ds.Tables[0].Rows[0]["bn_intoday_kgs"].ToString();

            string hp_Total_pcs = ds.Tables[1].Rows[0]["hp_total_pcs"].ToString();
            string hp_Total_kgs = ds.Tables[1].Rows[0]["hp_total_kgs"].ToString();

            string hp_ExpYesterday_pcs = ds.Tables[1].Rows[0]["hp_expyesterday_pcs"].ToString();
            string hp_ExpYesterday_kgs = ds.Tables[1].Rows[0]["hp_expyesterday_kgs"].ToString();
            string hp_ExpToday_pcs = ds.Tables[1].Rows[0]["hp_exptoday_pcs"].ToString();
            string hp_ExpToday_kgs = ds.Tables[1].Rows[0]["hp_exptoday_kgs"].ToString();

            // pt_pcs and pt_kgs come from table 0, unlike the hp_* values around them, which come
            // from table 1.
            string pt_pcs = ds.Tables[0].Rows[0]["pt_pcs"].ToString();
            string pt_kgs = ds.Tables[0].Rows[0]["pt_kgs"].ToString();

            string hp_InToday_pcs = ds.Tables[1].Rows[0]["hp_intoday_pcs"].ToString();
            string hp_InToday_kgs = ds.Tables[1].Rows[0]["hp_intoday_kgs"].ToString();
            string hp_InYesterday_pcs = ds.Tables[1].Rows[0]["hp_inyesterday_pcs"].ToString();
            string hp_InYesterday_kgs = ds.Tables[1].Rows[0]["hp_inyesterday_kgs"].ToString();

            listex.Add(new exportStatus()
            {
                bn_Total_pcs = bn_Total_pcs,
                bn_Total_kgs = bn_Total_kgs,

                bn_Include_skid = bn_Include_skid,
                bn_Include_carton = bn_Include_carton,
                bn_Mawb_pcs = bn_Mawb_pcs,
                bn_Mawb_kgs = bn_Mawb_kgs,
                bn_Volume_cbm = bn_Volume_cbm,

                bn_ExpYesterday_pcs = bn_ExpYesterday_pcs,
                bn_ExpYesterday_kgs = bn_ExpYesterday_kgs,
                bn_ExpToday_pcs = bn_ExpToday_pcs,
                bn_ExpToday_kgs = bn_ExpToday_kgs,

                dravario_pcs = dravario_pcs,
                dravario_kgs = dravario_kgs,
                agi_pcs = agi_pcs,
                agi_kgs = agi_kgs,
                sck_pcs = sck_pcs,
                sck_kgs = sck_kgs,
                ei_pcs = ei_pcs,
                ei_kgs = ei_kgs,

                bn_InYesterday_pcs = bn_InYesterday_pcs,
                bn_InYesterday_kgs = bn_InYesterday_kgs,
                bn_InToday_pcs = bn_InToday_pcs,
                bn_InToday_kgs = bn_InToday_kgs,

                hp_Total_pcs = hp_Total_pcs,
                hp_Total_kgs = hp_Total_kgs,

                hp_ExpYesterday_pcs = hp_ExpYesterday_pcs,
                hp_ExpYesterday_kgs = hp_ExpYesterday_kgs,
                hp_ExpToday_pcs = hp_ExpToday_pcs,
                hp_ExpToday_kgs=hp_ExpToday_kgs,

                pt_pcs = pt_pcs,
                pt_kgs = pt_kgs,

                hp_InToday_pcs = hp_InToday_pcs,
                hp_InToday_kgs = hp_InToday_kgs,
                hp_InYesterday_pcs = hp_InYesterday_pcs,
                hp_InYesterday_kgs = hp_InYesterday_kgs
            });

            return listex;
        }

        /// <summary>
        /// Only group "1" gets figures. Other callers get a SanLuong whose yesterday object has
        /// null properties and whose month list is empty. A session without WUGroup makes ToString
        /// throw.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static SanLuong getSanLuong(HamDungChung.ajaxGet ajaxGet)
        {
            SanLuong glsl = new SanLuong();
            sanLuongNgayHomQua slnhq = new sanLuongNgayHomQua();
            List<sanLuongThang> lslt = new List<sanLuongThang>();
            string check = HttpContext.Current.Session["WUGroup"].ToString();
            if (check == "1")
            {
                DataSet ds = new DataSet();
                SIUD timkiem = new SIUD();
                List<string> pname = new List<string>();
                List<string> pvalue = new List<string>();

                ds = timkiem.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_trangthaihangxuat_thongkesl", "s", pname, pvalue);

                // Table 0 row 0 holds yesterday's inbound and outbound pieces and weight for the
                // bn and hp prefixes; with no rows those properties stay null.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    slnhq.bn_expyesterday_pcs = ds.Tables[0].Rows[0]["bn_expyesterday_pcs"].ToString();
                    slnhq.bn_expyesterday_kgs = ds.Tables[0].Rows[0]["bn_expyesterday_kgs"].ToString();
                    slnhq.hp_expyesterday_pcs = ds.Tables[0].Rows[0]["hp_expyesterday_pcs"].ToString();
                    slnhq.hp_expyesterday_kgs = ds.Tables[0].Rows[0]["hp_expyesterday_kgs"].ToString();
                    slnhq.bn_inyesterday_pcs = ds.Tables[0].Rows[0]["bn_inyesterday_pcs"].ToString();
                    slnhq.bn_inyesterday_kgs = ds.Tables[0].Rows[0]["bn_inyesterday_kgs"].ToString();
                    slnhq.hp_inyesterday_pcs = ds.Tables[0].Rows[0]["hp_inyesterday_pcs"].ToString();
                    slnhq.hp_inyesterday_kgs = ds.Tables[0].Rows[0]["hp_inyesterday_kgs"].ToString();
                }

                if (ds.Tables[1].Rows.Count > 0)
                {
                    // Each row of table 1 becomes one month entry; Kho is trimmed so padded text
                    // values compare cleanly on the client.
                    for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                    {
                        lslt.Add(new sanLuongThang()
                        {
                            Thang = ds.Tables[1].Rows[i]["thang"].ToString(),
                            SoKien = ds.Tables[1].Rows[i]["sokien"].ToString(),
                            TrongLuong = ds.Tables[1].Rows[i]["trongluong"].ToString(),
                            Kho = ds.Tables[1].Rows[i]["kho"].ToString().Trim()
                        });
                    }
                }

                glsl.slnhq = slnhq;
                glsl.slt = lslt;
            }

            return glsl;
        }

        /// <summary>
        /// Serialized to JSON by property name, so renaming a property changes the key the client
        /// script reads. All values are strings copied from the query result.
        /// </summary>
        public class exportStatus
        {
            public string bn_Total_pcs { get; set; }
            public string bn_Total_kgs { get; set; }

            public string hp_Total_pcs { get; set; }
            public string hp_Total_kgs { get; set; }

            public string bn_Include_skid { get; set; }
            public string bn_Include_carton { get; set; }
            public string bn_Mawb_pcs { get; set; }
            public string bn_Mawb_kgs { get; set; }
            public string bn_Volume_cbm { get; set; }

            public string bn_ExpYesterday_pcs { get; set; }
            public string bn_ExpYesterday_kgs { get; set; }
            public string bn_ExpToday_pcs { get; set; }
            public string bn_ExpToday_kgs { get; set; }

            public string hp_ExpYesterday_pcs { get; set; }
            public string hp_ExpYesterday_kgs { get; set; }
            public string hp_ExpToday_pcs { get; set; }
            public string hp_ExpToday_kgs { get; set; }


            public string dravario_pcs { get; set; }
            public string dravario_kgs { get; set; }
            public string agi_pcs { get; set; }
            public string agi_kgs { get; set; }
            public string sck_pcs { get; set; }
            public string sck_kgs { get; set; }
            public string ei_pcs { get; set; }
            public string ei_kgs { get; set; }
            public string pt_pcs { get; set; }
            public string pt_kgs { get; set; }

            public string bn_InYesterday_pcs { get; set; }
            public string bn_InYesterday_kgs { get; set; }
            public string hp_InYesterday_pcs { get; set; }
            public string hp_InYesterday_kgs { get; set; }
            public string bn_InToday_pcs { get; set; }
            public string bn_InToday_kgs { get; set; }
            public string hp_InToday_pcs { get; set; }
            public string hp_InToday_kgs { get; set; }
        }

        public class sanLuongNgayHomQua
        {
            public string bn_expyesterday_pcs { get; set; }
            public string bn_expyesterday_kgs { get; set; }
            public string hp_expyesterday_pcs { get; set; }
            public string hp_expyesterday_kgs { get; set; }
            public string bn_inyesterday_pcs { get; set; }
            public string bn_inyesterday_kgs { get; set; }
            public string hp_inyesterday_pcs { get; set; }
            public string hp_inyesterday_kgs { get; set; }
        }

        public class sanLuongThang
        {
            public string Thang { get; set; }
            public string SoKien { get; set; }
            public string TrongLuong { get; set; }
            public string Kho { get; set; }
        }

        /// <summary>
        /// Uses public fields initialised to empty objects, so a non-admin caller still receives an
        /// object and an empty array rather than nulls.
        /// </summary>
        public class SanLuong
        {
            public sanLuongNgayHomQua slnhq = new sanLuongNgayHomQua();
            public List<sanLuongThang> slt = new List<sanLuongThang>();
        }
       
        /// <summary>
        /// noti_type records which result table an entry came from: "noti" for table 0, "mistake"
        /// for table 1.
        /// </summary>
        public class notification
        {
            public string noti_id { get; set; }
            public string noti_content { get; set; }
            public string noti_type { get; set; }
        }

        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<notification> getNoti(completeDetails comdex)
        {
            List<notification> listex = new List<notification>();
            if ((string)HttpContext.Current.Session["WUGroup"] == "24") return listex;
            DataSet ds = new DataSet();
            SIUD timkiem = new SIUD();
            List<string> pname = new List<string>();
            List<string> pvalue = new List<string>();

            // The procedure must return at least two tables, even if empty, or reading Tables[1]
            // throws.
            ds = timkiem.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_TrangThaiHangXuat_ThongBao", "s", pname, pvalue);

            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Column 0 is taken as the id and column 1 as the text; entries from table 0
                    // always precede those from table 1.
                    listex.Add(new notification()
                    {
                        noti_id = ds.Tables[0].Rows[i][0].ToString(),
                        noti_content = ds.Tables[0].Rows[i][1].ToString(),
                        noti_type = "noti"
                    });
                }
            }

            if (ds.Tables[1].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                {
                    listex.Add(new notification()
                    {
                        noti_id = ds.Tables[1].Rows[i][0].ToString(),
                        noti_content = ds.Tables[1].Rows[i][1].ToString(),
                        noti_type = "mistake"
                    });
                }
            }

            // Example: two rows in table 0 and one in table 1 give three entries, the last with
            // noti_type "mistake".
            return listex;
        }
        #endregion
    }
}

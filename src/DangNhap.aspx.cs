/*
 * Handles sign-in. Page_Load keeps a UrlBack target only when IsLocalUrl accepts it, and tries
 * login() from the two saved cookies on a first visit that is not a "Thoat" redirect. It redirects
 * anyone whose session already holds WebLoginName. login() sends the name, the md5 of the password
 * and GetIPAddress's three strings to Web_S_WebUser_Login. On success it fills session keys,
 * updates both cookies and redirects by group name or UrlBack.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Data;
using IXROLIX.cs;

namespace IXROLIX
{
    public partial class DangNhap : System.Web.UI.Page
    {
        /// <summary>
        /// Read when the page object is created; a missing entry for the CARGO key throws before
        /// Page_Load.
        /// </summary>
        string strConnString = ConfigurationManager.ConnectionStrings[HamDungChung._connectionStringCARGO].ConnectionString;
        string urlback = "";
        int intDangNhap = 0;

        /// <summary>
        /// These fields live for one request only and are filled only when login() succeeds in that
        /// request.
        /// </summary>
        private string ssLoginName = null;
        private string ssUserID = null;
        private string ssWUGroup = null;
        private string ssWUGroupName = null;
        private string ssWUFullName = null;
        private string ssWUQuyenHan = null;
        private string ssWUBoPhan = null;
        private string ssNVID = null;
        private string ssTaiLieu = null;
        private string ssPhong = null;

        DataSet ds = new DataSet();
        Pr pr = new Pr();
        SIUD siud = new SIUD();

        protected void Page_Load(object sender, System.EventArgs e)
        {
            #region UrlBack
            if (Request.QueryString["UrlBack"] != null)
            {
                urlback = Request.QueryString["UrlBack"].Trim();
                // Anything IsLocalUrl rejects is dropped, so the redirects fall back to the
                // group-based pages.
                if (!IsLocalUrl(urlback))
                {
                    urlback = "";
                }
            }
            #endregion


            if (!IsPostBack && Request.QueryString["Redirect"] != "Thoat")
            {
                // Both cookies must be present for the automatic login; login() may redirect from
                // inside this call.
                if (Request.Cookies["UserName_IXROLIXCargo"] != null && Request.Cookies["Password_IXROLIXCargo"] != null)
                {
                    cbRememberMe.Checked = true;
                    taikhoan.Text = Request.Cookies["UserName_IXROLIXCargo"].Value;
                    matkhau.Text = Request.Cookies["Password_IXROLIXCargo"].Value;
                    login();
                }
            }

            // ssWUGroupName is set only if login() ran in this same request. On a later visit with
            // an existing session it is null, so only Default.aspx or UrlBack are reached.
            if (Session["WebLoginName"] != null)
            {
                #region Redirect

                if (urlback== "")
                {
                    if (ssWUGroupName == "PT")
                    {
                        Response.Redirect("QuanLyKHVC.aspx");
                    }
                    else if (ssWUGroupName == "EUSU")
                    {
                        Response.Redirect("ReportQuanLyKhoThuong.aspx");
                    }
                    else
                    {
                        Response.Redirect("Default.aspx");
                    }
                }                
                else
                {
                    if (ssWUGroupName == "PT" && urlback.ToLower()== "/default")
                    {
                        Response.Redirect("QuanLyKHVC.aspx");
                    }
                    else if (ssWUGroupName == "EUSU" && urlback.ToLower() == "/default")
                    {
                        Response.Redirect("ReportQuanLyKhoThuong.aspx");
                    }
                    else
                    {
                        // UrlBack is expected without an extension: "/Report" becomes
                        // "/Report.aspx".
                        Response.Redirect(urlback + ".aspx");
                    }
                }
                #endregion
            }

            taikhoan.Focus();
        }

        protected void btnDangNhap_Click(object sender, System.EventArgs e)
        {
            login();
        }

        /// <summary>
        /// Accepts only well-formed relative URIs, and also rejects the "//", "/\" and "\" starts
        /// that browsers can read as another host.
        /// </summary>
        private static bool IsLocalUrl(string url)
        {
            return Uri.IsWellFormedUriString(url, UriKind.Relative)
                && !url.StartsWith("//")
                && !url.StartsWith("/\\")
                && !url.StartsWith("\\");
        }

        /// <summary>
        /// Returns the 16-byte MD5 digest of the string's UTF-8 bytes.
        /// </summary>
        public static byte[] encryptData(string data)
        {

            System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] res;
            System.Text.UTF8Encoding encoder = new System.Text.UTF8Encoding();

            res = md5.ComputeHash(encoder.GetBytes(data));
            return res;
        }
        /// <summary>
        /// Formats the digest as 32 lowercase hex characters with the dashes removed; login() sends
        /// this form to the stored procedure.
        /// </summary>
        public static string md5(string data)
        {
            return System.BitConverter.ToString(encryptData(data)).Replace("-", "").ToLower();
        }

        /// <summary>
        /// Clears the previous outcome first so a failed attempt leaves nothing from an earlier
        /// one.
        /// </summary>
        private void login()
        {
            lbAlert.Text = "";
            intDangNhap = 0;
            ssLoginName = null;
            ssUserID = null;
            ssWUGroup = null;
            ssWUGroupName = null;
            ssWUFullName = null;
            ssWUQuyenHan = null;
            ssNVID = null;
            ssPhong = null;


            string[] str_GetIPAddress = GetIPAddress();

            pr.WebUserLoginParameter(taikhoan.Text.Trim(), md5(matkhau.Text.Trim()), str_GetIPAddress[0], str_GetIPAddress[1], str_GetIPAddress[2]);
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_S_WebUser_Login", "swp", pr.pname, pr.pvalue);




            // The procedure returns separate result tables: table 0 flags the user name, table 1
            // the password ("1" means a match), and table 2 holds the user's row.
            if (ds.Tables[0].Rows[0]["CheckUserName"].ToString() == "1")
            {
                if (ds.Tables[1].Rows[0]["CheckPassword"].ToString() == "1")
                {

                    ssLoginName = ds.Tables[2].Rows[0]["NAME"].ToString().Trim();
                    ssUserID = ds.Tables[2].Rows[0]["WUID"].ToString().Trim();
                    ssWUGroup = ds.Tables[2].Rows[0]["WUGroup"].ToString().Trim();
                    ssWUGroupName = ds.Tables[2].Rows[0]["WUGroupName"].ToString().Trim();
                    ssWUFullName = ds.Tables[2].Rows[0]["FullName"].ToString().Trim();
                    ssWUQuyenHan = ds.Tables[2].Rows[0]["QuyenHan"].ToString().Trim();
                    ssNVID = ds.Tables[2].Rows[0]["WNVID"].ToString().Trim();
                    ssPhong = ds.Tables[2].Rows[0]["Phong"].ToString().Trim();

                    Session["WebLoginName"] = ssLoginName;
                    Session["WebUID"] = ssUserID;
                    Session["WUGroup"] = ssWUGroup;
                    Session["WUGroupName"] = ssWUGroupName;
                    Session["WUFullName"] = ssWUFullName;
                    Session["QuyenHan"] = ssWUQuyenHan;
                    Session["WNVID"] = ssNVID;
                    Session["WUPhong"] = ssPhong;


                    // Thirty days keeps the cookies; a past date makes the browser discard them.
                    // Their values are written in both cases.
                    if (cbRememberMe.Checked)
                    {
                        Response.Cookies["UserName_IXROLIXCargo"].Expires = DateTime.Now.AddDays(30);
                        Response.Cookies["Password_IXROLIXCargo"].Expires = DateTime.Now.AddDays(30);
                    }
                    else
                    {
                        Response.Cookies["UserName_IXROLIXCargo"].Expires = DateTime.Now.AddDays(-1);
                        Response.Cookies["Password_IXROLIXCargo"].Expires = DateTime.Now.AddDays(-1);
                    }
                    Response.Cookies["UserName_IXROLIXCargo"].Value = taikhoan.Text.Trim();
                    Response.Cookies["Password_IXROLIXCargo"].Value = matkhau.Text.Trim();

                    // This unbraced if governs the whole redirect block, so no redirect happens
                    // when the current path ends with Default.aspx, in any letter case.
                    if (!HttpContext.Current.Request.Path.EndsWith("Default.aspx", StringComparison.InvariantCultureIgnoreCase))
                        if (urlback== "")
                        {
                            if (ssWUGroupName == "PT")
                            {
                                Response.Redirect("QuanLyKHVC.aspx");
                            }
                            else if (ssWUGroupName == "EUSU")
                            {
                                Response.Redirect("ReportQuanLyKhoThuong.aspx");
                            }
                            else
                            {
                                Response.Redirect("Default.aspx");
                            }
                        }
                        else
                        {
                            if (ssWUGroupName == "PT" && urlback.ToLower()== "/default")
                            {
                                Response.Redirect("QuanLyKHVC.aspx");
                            }
                            else if (ssWUGroupName == "EUSU" && urlback.ToLower() == "/default")
                            {
                                Response.Redirect("ReportQuanLyKhoThuong.aspx");
                            }
                            else
                            {
                                Response.Redirect(urlback + ".aspx");
                            }

                        }

                }
                else
                {
                    lbAlert.Text = "Lỗi: Sai mật khẩu";
                    matkhau.Focus();
                }
            }
            else
            {
                lbAlert.Text = "Lỗi: Tên đăng nhập không tồn tại";
                taikhoan.Focus();
            }

        }

        #region <<GetIPAddress>>
        /// <summary>
        /// Returns three strings: [0] the server host's IPv4 address, [1] the external address, [2]
        /// the client browser.
        /// </summary>
        protected string[] GetIPAddress()
        {
            string[] str_GetIPAddress = new string[3];

            IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
            // The loop overwrites on each IPv4 match, so the last one wins; with none, [0] stays
            // null.
            foreach (IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    str_GetIPAddress[0] = ip.ToString();
                }
            }

            try
            {
                WebClient wc = new WebClient();
                // Downloads the page at the CheckIPServer setting and keeps the first dotted-quad
                // match. A network failure or no match lands in the catch and stores a fixed
                // message instead.
                string getIp = wc.DownloadString(System.Configuration.ConfigurationManager.AppSettings["CheckIPServer"]);
                System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(@"\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}");
                getIp = rx.Matches(getIp)[0].ToString();
                str_GetIPAddress[1] = getIp;
            }
            catch
            {
                str_GetIPAddress[1] = "Can not get externalIP";


            }


            System.Web.HttpBrowserCapabilities browser = Request.Browser;
            // For example, "Chrome 120": browser name and version separated by a space.
            str_GetIPAddress[2] = browser.Browser + " " + browser.Version;


            return str_GetIPAddress;

        }

        #endregion

    }
}

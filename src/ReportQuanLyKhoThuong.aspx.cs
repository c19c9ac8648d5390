/*
 * Serves a warehouse stock report page and its JSON page methods. Page_Load sends users whose
 * session group code is not in listAccountAccess away to the default page. The static web methods
 * read the session group values and fill parameter lists on a fresh Pr. Each then passes those
 * lists with a procedure name to the shared static siud and copies the returned DataSet rows into
 * string-only classes nested in this page. A non-ADMIN user is held to their own group name, while
 * ADMIN may choose a group through the request object.
 */
using IXROLIX.cs;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Script.Services;
using System.Web.Services;

namespace IXROLIX
{
    public partial class ReportQuanLyKhoThuong : System.Web.UI.Page
    {
        #region Khởi tạo các biến, class thao tác
        /// <summary>
        /// Session group code, set on each page load; the static web methods cannot see it and read
        /// the session themselves.
        /// </summary>
        string WUGroup = "";

        /// <summary>
        /// Group codes allowed to open the page and call the report methods. Being static, it is
        /// one list shared by every request, and Page_Load and the access checks in the web methods
        /// compare against it by exact string match.
        /// </summary>
        static List<string> listAccountAccess = new List<string> { "1", "16", "18", "20", "21", "31", "28", "33", "35", "6", "11", "36", "49", "54" };

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing session entry yields null, which matches no code in the list, so the
            // redirect below fires.
            WUGroup = (string)Session["WUGroup"];

            // Example: a session WUGroup of "16" passes, while "2" or null redirects.
            if (!listAccountAccess.Any(x => x == WUGroup))
            {
                // Response.Redirect with one argument ends the current response, so nothing after
                // this line runs for a rejected user.
                Response.Redirect("/default.aspx");
            }
        }

        /// <summary>
        /// One shared instance serves all concurrent page-method calls, since the web methods are
        /// static.
        /// </summary>
        private static SIUD siud = new SIUD();
        /// <summary>
        /// Each web method declares its own local pr and ds, which hide these two static fields.
        /// </summary>
        private static Pr pr = new Pr();
        private static DataSet ds = new DataSet();
        #endregion Khởi tạo các biến, class thao tác

        #region ajax Webservice
        /// <summary>
        /// Static page methods skip the page lifecycle, so Page_Load's redirect never guards them;
        /// this is why the method repeats the listAccountAccess check.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<KhoThuong> LoadData(HamDungChung.ajaxGet4 ajaxGet4)
        {
            Pr pr = new Pr();
            DataSet ds;
            string nhomND = "";
            // ToString throws if the session holds no WUGroupName, so the call fails before the
            // access check below is reached.
            string groupuser = HttpContext.Current.Session["WUGroupName"].ToString();
            // Default procedure; the ASGPP case below swaps it for a dedicated one.
            string proc = "Web_s_quanlyhangthuong";

            // Only ADMIN can act for another group: any other user's own group name is used and
            // get4 is ignored.
            if (groupuser != "ADMIN")
            {
                nhomND = groupuser;
            }
            else
            {
                nhomND = ajaxGet4.get4;
            }

            List<KhoThuong> Khothuongs = new List<KhoThuong>();
            // The access check runs after the session name lookup, and a rejected caller gets an
            // empty list rather than an error.
            if (!listAccountAccess.Contains(HttpContext.Current.Session["WUGroup"] as string)) return Khothuongs;

            // groupuser and nhomND both go in, so the procedure sees both the caller's group and
            // the group being reported on.
            pr.QuanLyHangThuongParameter("0", ajaxGet4.get1, ajaxGet4.get2, ajaxGet4.get3, groupuser, nhomND);

            // Example: a user in group ASGPP, or an ADMIN sending get4 "ASGPP", gets
            // Web_s_quanlyhangthuong_asgpp; an ADMIN sending "STC" keeps the default procedure.
            if (groupuser == "ASGPP" || nhomND == "ASGPP")
            {
               proc = "Web_s_quanlyhangthuong_asgpp";
            }

                // The connection string, procedure name and the pname/pvalue lists filled on pr
                // are handed to siud, which returns the DataSet read below.
                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, proc, "swp", pr.pname, pr.pvalue);

                // A null or table-less result leaves the list empty; only the first table is read.
                if (ds != null && ds.Tables.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // Every listed column must exist in the result or the DataRow indexer
                        // throws; database nulls come through as empty strings because
                        // DBNull.ToString returns "". The DuAn column is read into the lower-case
                        // duan property.
                        Khothuongs.Add(new KhoThuong
                        {
                            lotno = ds.Tables[0].Rows[i]["lotno"].ToString()
                            , palletid = ds.Tables[0].Rows[i]["palletid"].ToString()
                            , pcs = ds.Tables[0].Rows[i]["pcs"].ToString()
                            , weight_ = ds.Tables[0].Rows[i]["weight_"].ToString()
                            , cbm = ds.Tables[0].Rows[i]["cbm"].ToString()
                            , unitcbm = ds.Tables[0].Rows[i]["unitcbm"].ToString()
                            , dai = ds.Tables[0].Rows[i]["dai"].ToString()
                            , rong = ds.Tables[0].Rows[i]["rong"].ToString()
                            , cao = ds.Tables[0].Rows[i]["cao"].ToString()
                            , datein = ds.Tables[0].Rows[i]["datein"].ToString()
                            , timein = ds.Tables[0].Rows[i]["timein"].ToString()
                            , dateout = ds.Tables[0].Rows[i]["dateout"].ToString()
                            , timeout_ = ds.Tables[0].Rows[i]["timeout_"].ToString()
                            , truckin = ds.Tables[0].Rows[i]["truckin"].ToString()
                            , truckout = ds.Tables[0].Rows[i]["truckout"].ToString()
                            , makh = ds.Tables[0].Rows[i]["makh"].ToString()
                            , hansudung = ds.Tables[0].Rows[i]["hansudung"].ToString()
                            , vitri = ds.Tables[0].Rows[i]["vitri"].ToString()
                            , codehang = ds.Tables[0].Rows[i]["codehang"].ToString()
                            , diengiai = ds.Tables[0].Rows[i]["diengiai"].ToString()
                            , khoiluongtinh = ds.Tables[0].Rows[i]["khoiluongtinh"].ToString()
                            , khoiluongcabi = ds.Tables[0].Rows[i]["khoiluongcabi"].ToString()
                            , dai_code = ds.Tables[0].Rows[i]["dai_code"].ToString()
                            , rong_code = ds.Tables[0].Rows[i]["rong_code"].ToString()
                            , cao_code = ds.Tables[0].Rows[i]["cao_code"].ToString()
                            , quycach = ds.Tables[0].Rows[i]["quycach"].ToString()
                            , hansudung_code = ds.Tables[0].Rows[i]["hansudung_code"].ToString()
                            , canhbaohansudung = ds.Tables[0].Rows[i]["canhbaohansudung"].ToString()
                            , canhbaosoluongton = ds.Tables[0].Rows[i]["canhbaosoluongton"].ToString()
                            , xuatxu = ds.Tables[0].Rows[i]["xuatxu"].ToString()
                            , chitiethang = ds.Tables[0].Rows[i]["chitiethang"].ToString()
                            , duan = ds.Tables[0].Rows[i]["DuAn"].ToString()
                        });

                    }
                }
            

            return Khothuongs;
        }

        /// <summary>
        /// Lấy số liệu tồn kho và số liệu hạn sử dụng
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<LHangTonKho> LoadDataStorageEXP(HamDungChung.ajaxGet4 ajaxGet4)
        {
            // Builds the same parameters as LoadData but always calls the default procedure, with
            // no ASGPP switch.
            Pr pr = new Pr();
            DataSet ds;
            List<LHangTonKho> LHTKs = new List<LHangTonKho>();
            // A rejected caller gets an empty outer list, not a wrapper holding two empty lists.
            if (!listAccountAccess.Contains(HttpContext.Current.Session["WUGroup"] as string)) return LHTKs;

            List<HangTonKho> HTKs = new List<HangTonKho>();
            List<HangTonKho_HanSuDung> HTK_HSDs = new List<HangTonKho_HanSuDung>();

            string nhomND = "";

            // This lookup comes after the access check, unlike in LoadData, so a session without
            // WUGroupName fails only for permitted groups.
            string groupuser = HttpContext.Current.Session["WUGroupName"].ToString();
            if (groupuser != "ADMIN")
            {
                nhomND = groupuser;
            }
            else
            {
                nhomND = ajaxGet4.get4;
            }

            pr.QuanLyHangThuongParameter("0", ajaxGet4.get1, ajaxGet4.get2, ajaxGet4.get3, groupuser, nhomND);

            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlyhangthuong", "swp", pr.pname, pr.pvalue);

            // Once any table is present, a second table is also required; a one-table result makes
            // the ds.Tables[1] access below throw.
            if (ds != null && ds.Tables.Count > 0)
            {
                //Load data Hàng tồn kho
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Only eight columns are read here; the remaining HangTonKho properties stay
                    // null.
                    HTKs.Add(new HangTonKho
                    {
                        tenhang = ds.Tables[0].Rows[i]["tenhang"].ToString()
                        ,mahang = ds.Tables[0].Rows[i]["mahang"].ToString()
                        , ton = ds.Tables[0].Rows[i]["ton"].ToString()
                        , nhap = ds.Tables[0].Rows[i]["nhap"].ToString()
                        , xuat = ds.Tables[0].Rows[i]["xuat"].ToString()
                        , ton_cuoi = ds.Tables[0].Rows[i]["ton_cuoi"].ToString()
                        , hsd = ds.Tables[0].Rows[i]["hsd"].ToString()
                        ,codehang = ds.Tables[0].Rows[i]["codehang"].ToString()
                    });
                }

                //Load List Hạn sử dụng
                for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                {
                    // The second table supplies the distinct expiry values, each wrapped in its
                    // own object.
                    HTK_HSDs.Add(new HangTonKho_HanSuDung
                    {
                        hsd = ds.Tables[1].Rows[i]["hsd"].ToString()
                    });
                }

            }

            // Both lists always go back as one wrapper inside a one-element list; on a null or
            // empty DataSet that wrapper holds two empty lists.
            LHTKs.Add(new LHangTonKho { htk = HTKs, hsd = HTK_HSDs });

            return LHTKs;
        }



        /// <summary>
        /// Report cho từng dự án riêng.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<LHangTonKho> LoadDataStorageProjectEXP(HamDungChung.ajaxGet4 ajaxGet4)
        {
            // Same flow as LoadDataStorageEXP, same procedure and parameters, but it reads the
            // project column and the item detail columns as well.
            Pr pr = new Pr();
            DataSet ds;
            List<LHangTonKho> LHTKs = new List<LHangTonKho>();
            if (!listAccountAccess.Contains(HttpContext.Current.Session["WUGroup"] as string)) return LHTKs;

            List<HangTonKho> HTKs = new List<HangTonKho>();
            List<HangTonKho_HanSuDung> HTK_HSDs = new List<HangTonKho_HanSuDung>();

            string nhomND = "";

            string groupuser = HttpContext.Current.Session["WUGroupName"].ToString();
            if (groupuser != "ADMIN")
            {
                nhomND = groupuser;
            }
            else
            {
                nhomND = ajaxGet4.get4;
            }

            pr.QuanLyHangThuongParameter("0", ajaxGet4.get1, ajaxGet4.get2, ajaxGet4.get3, groupuser, nhomND);

            // The procedure and parameters match LoadDataStorageEXP, so both methods receive the
            // same result for the same request.
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlyhangthuong", "swp", pr.pname, pr.pvalue);

            if (ds != null && ds.Tables.Count > 0)
            {
                //Load data Hàng tồn kho
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Requires every one of these columns in the first table, including duan; a
                    // result without them throws here.
                    HTKs.Add(new HangTonKho
                    {
                        duan = ds.Tables[0].Rows[i]["duan"].ToString()
                        , tenhang = ds.Tables[0].Rows[i]["tenhang"].ToString()
                        , mahang = ds.Tables[0].Rows[i]["mahang"].ToString()
                        , ton = ds.Tables[0].Rows[i]["ton"].ToString()
                        , nhap = ds.Tables[0].Rows[i]["nhap"].ToString()
                        , xuat = ds.Tables[0].Rows[i]["xuat"].ToString()
                        , ton_cuoi = ds.Tables[0].Rows[i]["ton_cuoi"].ToString()
                        , hsd = ds.Tables[0].Rows[i]["hsd"].ToString()
                        , codehang = ds.Tables[0].Rows[i]["codehang"].ToString()
                        , diengiai = ds.Tables[0].Rows[i]["diengiai"].ToString()
                        , khoiluongtinh = ds.Tables[0].Rows[i]["khoiluongtinh"].ToString()
                        , khoiluongcabi = ds.Tables[0].Rows[i]["khoiluongcabi"].ToString()
                        , dai = ds.Tables[0].Rows[i]["dai"].ToString()
                        , rong = ds.Tables[0].Rows[i]["rong"].ToString()
                        , cao = ds.Tables[0].Rows[i]["cao"].ToString()
                        , quycach = ds.Tables[0].Rows[i]["quycach"].ToString()
                        , hansudung = ds.Tables[0].Rows[i]["hansudung"].ToString()
                        , canhbaohansudung = ds.Tables[0].Rows[i]["canhbaohansudung"].ToString()
                        , canhbaosoluongton = ds.Tables[0].Rows[i]["canhbaosoluongton"].ToString()
                        , xuatxu = ds.Tables[0].Rows[i]["xuatxu"].ToString()
                    });
                }

                //Load List Hạn sử dụng
                for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                {
                    // Same expiry-list handling as in LoadDataStorageEXP, and it likewise needs a
                    // second table.
                    HTK_HSDs.Add(new HangTonKho_HanSuDung
                    {
                        hsd = ds.Tables[1].Rows[i]["hsd"].ToString()
                    });
                }

            }

            // Wrapped in a one-element list like LoadDataStorageEXP, so client code can read both
            // replies the same way.
            LHTKs.Add(new LHangTonKho { htk = HTKs, hsd = HTK_HSDs });

            return LHTKs;
        }


        #region Class sử dụng trong đồ thị hàng tồn kho
        /// <summary>
        /// One stock row as sent to the client, with every value kept as the column's string form.
        /// The JavaScriptSerializer behind ScriptMethod uses the property names as JSON keys, so
        /// renaming a property changes the reply.
        /// </summary>
        public class KhoThuong
        {
            public string lotno { get; set; }
            public string palletid { get; set; }
            public string pcs { get; set; }
            public string weight_ { get; set; }
            public string cbm { get; set; }
            public string unitcbm { get; set; }
            public string dai { get; set; }
            public string rong { get; set; }
            public string cao { get; set; }
            public string datein { get; set; }
            public string timein { get; set; }
            public string dateout { get; set; }
            public string timeout_ { get; set; }
            public string truckin { get; set; }
            public string truckout { get; set; }
            public string makh { get; set; }
            public string hansudung { get; set; }
            public string vitri { get; set; }

            public string codehang { get; set; }
            public string diengiai { get; set; }
            public string khoiluongtinh { get; set; }
            public string khoiluongcabi { get; set; }
            public string dai_code { get; set; }
            public string rong_code { get; set; }
            public string cao_code { get; set; }
            public string quycach { get; set; }

            public string hansudung_code { get; set; }
            public string canhbaohansudung { get; set; }
            public string canhbaosoluongton { get; set; }
            public string xuatxu { get; set; }
            public string chitiethang { get; set; }
            public string duan { get; set; }

        }
        #endregion //Class sử dụng trong đồ thị hàng tồn kho
        #endregion ajax Webservice

        #region Lay du lieu Customers
        /// <summary>
        /// Skips the listAccountAccess check; it returns data only when the session group name is
        /// ADMIN and an empty list for everyone else, and ajaxGet is never read.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<Customer> LoadCustomers(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            List<Customer> cs = new List<Customer>();

            string groupuser = HttpContext.Current.Session["WUGroupName"].ToString();
            if (groupuser == "ADMIN")
            {
                DataSet ds = new DataSet();
                // All filter arguments after the first are empty strings, so the request carries
                // no filter values.
                pr.QuanLyHangThuong_KhachHang_Parameter("0", "", "", "", "", "", "");
                ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlyhangthuong_khachhang", "swp", pr.pname, pr.pvalue);

                if (ds != null && ds.Tables.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        cs.Add(new Customer
                        {
                            id = ds.Tables[0].Rows[i]["id"].ToString()
                            , tenkh = ds.Tables[0].Rows[i]["tenkh"].ToString()
                            , dienthoai = ds.Tables[0].Rows[i]["dienthoai"].ToString()
                            , diachi = ds.Tables[0].Rows[i]["diachi"].ToString()
                            , ghichu = ds.Tables[0].Rows[i]["ghichu"].ToString()
                            , makh = ds.Tables[0].Rows[i]["makh"].ToString()
                        });
                    }
                }
            }

            return cs;
        }

        /// <summary>
        /// Gives a filtered customer list for one group; the access check comes before the session
        /// name lookup.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<Customers> LoadKhachHangCustomers(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            List<Customers> cs = new List<Customers>();
            if (!listAccountAccess.Contains(HttpContext.Current.Session["WUGroup"] as string)) return cs;

            string groupuser = HttpContext.Current.Session["WUGroupName"].ToString();
            if (groupuser == "ADMIN")
            {
                // An ADMIN asking for "ALL" is mapped to "STC", so "ALL" itself is never sent to
                // the procedure; any other value, including null, is passed unchanged. Example:
                // get "ASGPP" sends "ASGPP", and get "ALL" sends "STC".
                groupuser = ajaxGet.get != "ALL" ? ajaxGet.get : "STC";
            }

            DataSet ds = new DataSet();
            pr.HangThuongCustomersParameter("0", groupuser);
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlyhangthuong_customers", "swp", pr.pname, pr.pvalue);

            if (ds != null && ds.Tables.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Only the Customer column is read; a result without it throws.
                    cs.Add(new Customers
                    {
                        Customer = ds.Tables[0].Rows[i]["Customer"].ToString()                        
                    });
                }
            }

            return cs;
        }

        /// <summary>
        /// Full customer record returned by LoadCustomers; like the other classes, it holds each
        /// column as a string.
        /// </summary>
        public class Customer
        {
            public string id { get; set; }
            public string tenkh { get; set; }
            public string dienthoai { get; set; }
            public string diachi { get; set; }
            public string ghichu { get; set; }
            public string makh { get; set; }
        }

        #endregion

        #region Class sử dụng trong đồ thị hàng tồn kho
        /// <summary>
        /// Wrapper that lets one reply carry both stock rows and expiry values; its initialisers
        /// mean a fresh instance never holds null lists.
        /// </summary>
        public class LHangTonKho
        {
            public List<HangTonKho> htk { get; set; } = new List<HangTonKho>();
            public List<HangTonKho_HanSuDung> hsd { get; set; } = new List<HangTonKho_HanSuDung>();
        }

        /// <summary>
        /// Shared by both stock-and-expiry methods: LoadDataStorageEXP fills only eight of these
        /// properties, and LoadDataStorageProjectEXP fills them all.
        /// </summary>
        public class HangTonKho
        {
            public string duan { get; set; }
            public string tenhang { get; set; }
            public string mahang { get; set; }
            public string ton { get; set; }
            public string nhap { get; set; }
            public string xuat { get; set; }
            public string ton_cuoi { get; set; }
            public string hsd { get; set; }

            public string codehang { get; set; }
            public string diengiai { get; set; }
            public string khoiluongtinh { get; set; }
            public string khoiluongcabi { get; set; }
            public string dai { get; set; }
            public string rong { get; set; }
            public string cao { get; set; }
            public string quycach { get; set; }
            public string hansudung { get; set; }
            public string canhbaohansudung { get; set; }
            public string canhbaosoluongton { get; set; }
            public string xuatxu { get; set; }
        }

        /// <summary>
        /// One expiry value from the second result table.
        /// </summary>
        public class HangTonKho_HanSuDung
        {
            public string hsd { get; set; }
        }

        /// <summary>
        /// One-field row for LoadKhachHangCustomers, distinct from the fuller Customer record
        /// above.
        /// </summary>
        public class Customers
        {
            public string Customer { get; set; }
        }

        #endregion //Class sử dụng trong đồ thị hàng tồn kho

    }

}

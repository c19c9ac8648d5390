/*
 * Serves a restricted page and its JSON web methods for listing, fetching, saving and deleting
 * KHDT records through the stored procedure Web_S_ThanhToan_KHDT on the CARGO connection.
 * Page_Load and every web method check the session's WebUID against listIdAdmin before doing
 * anything. Each web method builds its parameters with Pr.KHDTParameter, whose first argument
 * selects the operation code, and then runs the procedure through a new SIUD instance. Only the
 * single-record methods pass the caller's id; saving passes all six fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

using System.Web.UI.HtmlControls;
using DevExpress.Utils;
using DevExpress.Web;
using System.Web.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using IXROLIX.cs;

namespace IXROLIX.ThanhToan {
    public partial class KhachHangDoiTac : System.Web.UI.Page {
        /// <summary>
        /// Ids are compared as exact strings, so the session value must match one of these entries
        /// character for character.
        /// </summary>
        static List<String> listIdAdmin = new List<string>( new[] { "1", "8", "9", "20", "80", "83", "84", "103", "134", "186" } );
        protected void Page_Load( object sender, EventArgs e ) {
            // A missing session value yields null, which matches no entry, so anonymous visitors
            // are redirected too.
            String uid = (String)Session["WebUID"];
            if( !listIdAdmin.Any( x => x == uid ) )
                Response.Redirect( "../Default.aspx" );

        }
        static IXROLIX.cs.SIUD siud = new IXROLIX.cs.SIUD();

        /// <summary>
        /// Web methods are static and get no Page instance, so they read the session through
        /// HttpContext.Current; this returns the same result as the check in Page_Load.
        /// </summary>
        private static bool CoQuyen() {
            String uid = (String)HttpContext.Current.Session["WebUID"];
            return listIdAdmin.Any( x => x == uid );
        }

        public class KHDT {
            public int Id { get; set; }
            public string Ten { get; set; }
            public string Loai { get; set; }
            public string TenDayDu { get; set; }
            public string SDT { get; set; }
            public string DiaChi { get; set; }
        }

        [WebMethod]
        [System.Web.Script.Services.ScriptMethod( ResponseFormat = System.Web.Script.Services.ResponseFormat.Json )]
        public static List<KHDT> ReKHDT( HamDungChung.ajaxGet ajaxGet ) {
            List<KHDT> khdt = new List<KHDT>();
            // A caller without rights gets an empty list rather than an error, which looks the
            // same as a table with no rows.
            if( !CoQuyen() ) return khdt;
            IXROLIX.cs.SIUD siud = new IXROLIX.cs.SIUD();
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
            DataSet ds;
            // Operation code 4 with all other fields empty lists every record.
            pr.KHDTParameter( "4", "", "", "", "", "", "" );
            ds = siud.ScripSIUD( HamDungChung._connectionStringCARGO, "Web_S_ThanhToan_KHDT", "swp", pr.pname, pr.pvalue );
            if( ds.Tables.Count > 0 ) {
                for( int z = 0; z < ds.Tables[0].Rows.Count; z++ ) {
                    khdt.Add( new KHDT()
                    {
                        Id = Int32.Parse( ds.Tables[0].Rows[z]["Id"].ToString() ),
                        Ten = ds.Tables[0].Rows[z]["Ten"].ToString(),
                        Loai = ds.Tables[0].Rows[z]["Loai"].ToString(),
                        TenDayDu = ds.Tables[0].Rows[z]["TenDayDu"].ToString(),
                        SDT = ds.Tables[0].Rows[z]["SDT"].ToString(),
                        DiaChi = ds.Tables[0].Rows[z]["DiaChi"].ToString()
                    } );
                }
            }
            return khdt;
        }


        [WebMethod]
        [System.Web.Script.Services.ScriptMethod( ResponseFormat = System.Web.Script.Services.ResponseFormat.Json )]
        public static KHDT ReKHDTById( HamDungChung.ajaxGet ajaxGet ) {
            KHDT khdt = new KHDT();
            // A caller without rights receives a default object with Id 0 and null strings, the
            // same result as when no row is found.
            if( !CoQuyen() ) return khdt;
            IXROLIX.cs.SIUD siud = new IXROLIX.cs.SIUD();
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
            DataSet ds;
            pr.KHDTParameter( "5", ajaxGet.get, "", "", "", "", "" );
            ds = siud.ScripSIUD( HamDungChung._connectionStringCARGO, "Web_S_ThanhToan_KHDT", "swp", pr.pname, pr.pvalue );
            if( ds.Tables.Count > 0 ) {
                // Each row overwrites khdt, so if the query returns several rows, only the last is
                // returned.
                for( int z = 0; z < ds.Tables[0].Rows.Count; z++ ) {
                    khdt = new KHDT()
                    {
                        Id = Int32.Parse( ds.Tables[0].Rows[z]["Id"].ToString() ),
                        Ten = ds.Tables[0].Rows[z]["Ten"].ToString(),
                        Loai = ds.Tables[0].Rows[z]["Loai"].ToString(),
                        TenDayDu = ds.Tables[0].Rows[z]["TenDayDu"].ToString(),
                        SDT = ds.Tables[0].Rows[z]["SDT"].ToString(),
                        DiaChi = ds.Tables[0].Rows[z]["DiaChi"].ToString()
                    };
                }
            }
            return khdt;
        }


        [WebMethod]
        [System.Web.Script.Services.ScriptMethod( ResponseFormat = System.Web.Script.Services.ResponseFormat.Json )]
        public static String SaveKHDT( HamDungChung.ajaxGet6 ajaxGet6 ) { 
            if( !CoQuyen() ) return "";
            IXROLIX.cs.SIUD siud = new IXROLIX.cs.SIUD();
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
            DataSet ds;
            String iu = string.Empty;
            // A non-empty id in get1 selects code 2, for example "17" gives 2, while an empty id
            // gives 1; a null get1 is not equal to "" and so also gives 2.
            if( ajaxGet6.get1 != "") {
                iu = "2";
            }else {
                iu = "1";
            }
            pr.KHDTParameter( iu, ajaxGet6.get1, ajaxGet6.get2, ajaxGet6.get3, ajaxGet6.get4, ajaxGet6.get5, ajaxGet6.get6);
            ds = siud.ScripSIUD( HamDungChung._connectionStringCARGO, "Web_S_ThanhToan_KHDT", "swp", pr.pname, pr.pvalue );
            // "ok" is returned whatever the procedure did; the result set in ds is not inspected.
            return "ok";
        }
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod( ResponseFormat = System.Web.Script.Services.ResponseFormat.Json )]
        public static String DelKHDTById( HamDungChung.ajaxGet ajaxGet ) {
            if( !CoQuyen() ) return "";
            IXROLIX.cs.SIUD siud = new IXROLIX.cs.SIUD();
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
            // Code 3 with the id runs through UpdateSIUD, which returns no DataSet here, and the
            // method reports "ok" regardless.
            pr.KHDTParameter( "3", ajaxGet.get, "", "", "", "", "" );
            siud.UpdateSIUD( HamDungChung._connectionStringCARGO, "Web_S_ThanhToan_KHDT", "swp", pr.pname, pr.pvalue );
            return "ok";
        }
    }
}

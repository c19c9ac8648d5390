/*
 * Gates the payment entry page. A visitor whose session user id is in the admin id list, or whose
 * external IP is in the IP list, goes on to ThanhToan.aspx. Everyone else is redirected to the
 * parent Default.aspx.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace IXROLIX.ThanhToan
{
    public partial class Default : System.Web.UI.Page
    {
        List<String> listIdAdmin = new List<string>( new[] { "1", "8", "9", "20", "80", "83", "84", "103", "94" } );
        List<String> listIp = new List<string>( new[] { "203.0.113.10", "203.0.113.11" } );

        protected void Page_Load( object sender, EventArgs e ) {
            String uid = (String)Session["WebUID"];
            String ip = IXROLIX.cs.HamDungChung.getExternalIp();
            // A missing session entry leaves uid null, which matches no admin id, so access then
            // depends on the IP alone.
            if( !listIdAdmin.Any( x => x == uid ) && !listIp.Any( y => y == ip ) )
                Response.Redirect( "../Default.aspx" );
            //.. Nhân viên nội bộ.. không cần kiểm tra Ip _#
            else {
                Response.Redirect( "./ThanhToan.aspx" );
            }
        }
    }
}

/*
 * Guards and shapes the shared frame for content pages using this master. Page_Init sends users
 * with no login name in session to the login page. Page_Load shows or hides navigation controls
 * and redirects users away from pages their group or user id may not open. Its decisions use three
 * session values (group, user id and department) and the current page name, which is the request
 * path before its first dot with the slashes removed. Page_Load hides a broad set of controls
 * first and then applies group and user-id rules in a fixed order, where a later assignment
 * overrides an earlier one. Response.Redirect(url) ends the request, so the first redirect rule
 * that matches wins and later rules never run.
 */
using System;
using System.Web.UI;
using System.Linq;
using System.Collections.Generic;
using System.Web.Services;
using System.Net.Http;
using IXROLIX.cs;

namespace IXROLIX
{
    public partial class SiteMaster : System.Web.UI.MasterPage
    {
        /// <summary>
        /// User ids, compared with Session["WebUID"] as strings, that keep vXBC and may open the
        /// TempManager pages. Any other id loses vXBC and is sent to Default from those pages,
        /// whatever its group.
        /// </summary>
        private List<string> listboss = new List<string> { "1", "8", "9", "12", "20" , "25", "130", "30"};
        /// <summary>
        /// Only consulted in the group "1" branch: an id outside this list loses all six vTruck*
        /// menus.
        /// </summary>
        private List<string> listtruck = new List<string> { "1", "8", "20", "94", "130" };
        /// <summary>
        /// Only consulted in the group "1" branch: ids outside this list lose vDistribution. For
        /// every other group that menu is already hidden at the start of the restricted branch.
        /// </summary>
        private List<string> listDistribution = new List<string> { "1", "8", "9", "12", "20", "29", "94", "130", "21"};
        private List<string> listtruckGiaMuaBan = new List<string> { "1", "8", "20", "94", "130" };
        /// <summary>
        /// Ids that get vXBC shown again after the listboss check has hidden it. That check has
        /// already run, so its redirect away from TempManager pages still applies to these ids.
        /// </summary>
        private List<string> listnvnhap = new List<string> { "15", "18", "21", "31" };
        private List<string> listIdAdmin = new List<string> { "1", "8", "9" };
        /// <summary>
        /// Group "1" ids that lose the import, export, warehouse, file-control, notice and
        /// other-tool menus. They may open only the pages named in Temp5; any other page sends them
        /// to Default.
        /// </summary>
        private List<string> listIdHQYP = new List<string> { "70", "85", "88" , "136", "166"};
        /// <summary>
        /// Computed when the master page object is created, by splitting the request path at each
        /// dot. path[0] is everything before the first dot, so "/TrangThaiHangNhap.aspx" gives
        /// "/TrangThaiHangNhap", and the checks below strip the slashes to get "TrangThaiHangNhap".
        /// A page in a subfolder, such as "/a/b.aspx", becomes "ab", with the folder name glued
        /// onto the page name.
        /// </summary>
        string[] path = System.Web.HttpContext.Current.Request.Url.AbsolutePath.Split('.');
        protected void Page_Init(object sender, EventArgs e)
        {
            // A null or empty login name sends the user to the login page with UrlBack set to
            // path[0], e.g. "/TrangThaiHangNhap" with no extension. Because the redirect ends the
            // request, Page_Load never runs for such users.
            if (Session["WebLoginName"] == null || (string)Session["WebLoginName"] == "") { Response.Redirect("~/DangNhap.aspx?UrlBack=" +path[0]); }
        }

        /// <summary>
        /// A content page's Load handler runs before its master's Load, so any redirect issued here
        /// happens after the content page's own load code has already executed.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Evaluates the data-binding expressions in the header and page markup before any
            // visibility is changed.
            Page.Header.DataBind();
            Page.DataBind();
            // These nine controls start hidden for every user; only the group and user-id rules
            // further down turn any of them back on.
            vCongVanHQ.Visible = false;
            vVattu.Visible = false;
            vQuanLyKhoThuong2.Visible = false;
            vExportSafo.Visible = false;
            VKT.Visible = false;
            vExportEFL.Visible = false;
            vExportAPX.Visible = false;
            vLogisticsManager.Visible = false;
            vQuanLyKhoThuong1.Visible = false;
            // Cleared on every load of a page using this master, so the next such page always
            // starts without a value under "ngaytd".
            Session["ngaytd"] = null;
            // These are direct casts. A missing key yields null, which fails every equality test
            // below, so a user with no WUGroup takes the restricted non-"1" branch. A non-string
            // value stored under these keys would throw here.
            string wugroup = (string)Session["WUGroup"];
            string uid = (string)Session["WebUID"];
            string phongban = (string)Session["WUPhong"];

            // Page-name lists used by the redirect checks. Temp applies to non-"1" groups other
            // than 9 and 28, TempManager to ids outside listboss, Temp1 to groups 3 and 4, Temp2
            // to group 9 and Temp3 to group 8. Temp5 is the allow list for listIdHQYP ids.
            string[] Temp = { "BaoCaoXuatKho", "QuanLyPhieuCan", "TrangThaiHangXuat", "ViTri", "QuanLyChamCong", "DanhSachDuyetIO", "ThemChamCong", "QLBaoCaoKT" };
            string[] TempManager = { "QuanLyChamCong", "DanhSachDuyetIO", "ThemChamCong" };
            string[] Temp1 = { "BaoCaoXuatKho", "QuanLyPhieuCan", "TrangThaiHangXuat", "ViTri", "ChamCong", "BangChamCong", "QuanLyChamCong", "DanhSachDuyetIO", "ThemChamCong", "BCC", "DVAIPS", "ThongBao", "DSLoi", "QLBaoCaoKT", "KiemSoatHSC", "XuatBaoCao", "InputExcel" };
            string[] Temp2 = { "ViTri", "ChamCong", "BangChamCong", "QuanLyChamCong", "DanhSachDuyetIO", "ThemChamCong", "BCC", "ThongBao", "DSLoi", "QLBaoCaoKT", "KiemSoatHSC", "XuatBaoCao", "TrangThaiHangXuat", "TrangThaiHangNhap" , "BaoCao", "QuanLyKHVC", "QLBaoCaoKT", "KiemSoatHSC", "InputExcel" };
            string[] Temp3 = { "Default", "BaoCaoXuatKho", "QuanLyPhieuCan", "TrangThaiHangXuat", "ViTri", "ChamCong", "BangChamCong", "QuanLyChamCong", "DanhSachDuyetIO", "ThemChamCong", "BCC", "DVAIPS", "ThongBao", "DSLoi", "QLBaoCaoKT", "KiemSoatHSC", "XuatBaoCao", "TrangThaiHangNhap", "QuanLyKHVC", "InputExcel" };
            string[] Temp5 = { "Default", "QuanLyLogistics", "DGR", "ChamCongTrangThai", "QuanLyBaoCaoNgay", "CongViecBangTin" , "QuanLyLoi" };
            ltridname.Text = (string)Session["WUFullName"];
            ltrUGroup.Text = "userid=" + uid + " wugroup="+ wugroup + " wugroupname=" + (string)Session["WUGroupName"];
            // Array Contains uses the default ordinal, case-sensitive string equality, so a
            // request for "/baocaoxuatkho.aspx" would not match "BaoCaoXuatKho".
            bool val = Temp.Contains(path[0].Replace("/", ""));
            bool val1 = TempManager.Contains(path[0].Replace("/", ""));
            bool val2 = Temp1.Contains(path[0].Replace("/", ""));
            bool val3 = Temp2.Contains(path[0].Replace("/", ""));
            bool val4 = Temp3.Contains(path[0].Replace("/", ""));
            bool val5 = Temp5.Contains(path[0].Replace("/", ""));
            // The ASG status menus start hidden; group 9 shows them and group 10 hides them again.
            vTTHXASG.Visible = false;
            vTTHNASG.Visible = false;

            // Every group except "1" first loses this long list of menus. The group blocks after
            // the if/else re-show what a given group needs; for example, group 30 regains
            // vQuanLyHangNhap.
            if (wugroup != "1")
            {
                vCPN.Visible = false;
                vOPS.Visible = false;
                vThanhToan.Visible = false;
                DGR.Visible = false;
                vChamCong.Visible = false;
                vXBC.Visible = false;
                vTTHX.Visible = false;
                vDVAIPS.Visible = false;
                vThongBao.Visible = false;
                vDSLoi.Visible = false;
                vQLBC.Visible = false;
                vKSHSC.Visible = false;
                vInputExcel.Visible = false;
                vQuanLyKhoThuong.Visible = false;
                vQuanLyLogistic.Visible = false;
                vDistribution.Visible = false;
                vTruck.Visible = false;
                vTruckTraCuu.Visible = false;
                vTruckGiaBan.Visible = false;
                vTruckGiaMua.Visible = false;
                vTruckKhachHang.Visible = false;
                vCongViec.Visible = false;
                vQuanLyHangNhap.Visible = false;
                vQuanLyHangXuat.Visible = false;
                vDanhSachVatTu.Visible = false;
                vNhapVatTu.Visible = false;
                vDeNghiCapPhat.Visible = false;
                vTraCuuDim.Visible = false;
                vQuanLyKhoHang.Visible = false;
                vTrienKhaiCV.Visible = false;
                // Group 8 also loses vTTHN and vMEG here; its later block repeats these hides and
                // adds the two customer menus.
                if (wugroup == "8")
                {
                    vTTHN.Visible = false;
                    vMEG.Visible = false;
                }
                // On a page listed in Temp, groups other than 9 and 28 are sent to Default.
                // Default is not in Temp, so the redirect cannot repeat.
                if (val && (wugroup != "3" || wugroup != "4"))
                {
                    if (wugroup != "9" && wugroup != "28")
                    {
                        Response.Redirect("~/Default.aspx");
                    }

                }
                else if ((wugroup == "3" || wugroup == "4") && val2)
                {
                    // This branch is reached only for pages not in Temp. Here groups 3 and 4 are
                    // also kept off the remaining Temp1 pages, such as ChamCong or InputExcel.
                    Response.Redirect("~/Default.aspx");
                }
                // Group 8 is sent from every Temp3 page, Default included, to ReportHaiQuan. The
                // page-name test keeps the rule from firing on ReportHaiQuan itself.
                if(wugroup == "8" && path[0].Replace("/", "") != "ReportHaiQuan" && val4)
                {
                    Response.Redirect("~/ReportHaiQuan.aspx");
                }
                // Group 24 is pinned to a single page. Any other page redirects to
                // TrangThaiHangNhap, and the name check lets that page load without redirecting to
                // itself.
                if (wugroup == "24") {
                    vMEG.Visible = false;
                    if(path[0].Replace("/", "") != "TrangThaiHangNhap")
                    {
                        Response.Redirect("~/TrangThaiHangNhap.aspx");
                    }
                }
                vOtherTool.Visible = false;

            }
            else
            {
                // Group "1" starts with vCPN, vOtherTool and vCongVanHQ shown and the status and
                // DIM menus hidden, then narrows further by user id.
                vCPN.Visible = true;
                vMEGHangXuatKH.Visible = false;
                vTTHNKhachHang.Visible = false;
                vTTHN.Visible = false;
                vTTHX.Visible = false;
                vMEG.Visible = false;
                vTraCuuDim.Visible = false;
                vOtherTool.Visible = true;
                vCongVanHQ.Visible = true;
                vQuanLyKhoHang.Visible = false;
                List<string> users = new List<string>() { "1", "8", "9", "20", "83", "84", "103", "12", "111", "122", "94", "130", "186", "195", "203", "204", "209" }; //Id phòng kế toán
                // Ids outside this list lose vThanhToan. The match is exact string equality
                // against Session["WebUID"].
                if (!users.Any(x => x == uid))
                {
                    vThanhToan.Visible = false;
                }
                if (!listDistribution.Any(x => x == uid))
                {
                    vDistribution.Visible = false;
                }
                if (!listtruck.Any(x => x == uid))
                {
                    vTruck.Visible = false;
                    vTruckTraCuu.Visible = false;
                    vTruckKhachHang.Visible = false;
                    vTruckTuyen.Visible = false;
                    vTruckGiaBan.Visible = false;
                    vTruckGiaMua.Visible = false;
                }
                // For group "1" users in department "TH", other than ids 116, 20 and 99, most
                // operational menus are hidden; ids 111, 84 and 83 still keep vTTHN.
                if (phongban == "TH" && uid !="116" && uid != "20" && uid != "99")
                {
                    vTTHX.Visible = false;
                    if(uid != "111" && uid != "84" & uid !="83") {
                        vTTHN.Visible = false;
                    }
                    vQuanLyKhoThuong.Visible = false;
                    vQuanLyLogistic.Visible = false;
                    DGR.Visible = false;
                    vKSHSC.Visible = false;
                    vThongBao.Visible = false;
                    vOtherTool.Visible = false;
                    // These six ids fall under the TH rule but get the warehouse, logistics, DGR
                    // and other-tool menus back. The later uid check also gives all six of them
                    // vXBC.
                    if(uid == "122" || uid =="186" || uid=="195" || uid =="203" || uid =="204" || uid == "209")
                    {
                        vTTHX.Visible = false;
                        vTTHN.Visible = false;
                        vQuanLyKhoThuong.Visible = true;
                        vQuanLyLogistic.Visible = true;
                        DGR.Visible = true;
                        vOtherTool.Visible = true;
                    }
                }
                // This runs after the TH rule, so for an id in both lists these hides win.
                if (listIdHQYP.Any(x => x == uid))
                {
                    vQuanLyHangXuat.Visible = false;
                    vQuanLyHangNhap.Visible = false;
                    vQuanLyKhoThuong.Visible = false;
                    vKSHSC.Visible = false;
                    vOtherTool.Visible = false;
                    vThongBao.Visible = false;

                    // Temp5 contains Default, so the fallback redirect lands on an allowed page
                    // instead of redirecting again.
                    if (!val5)
                    {
                        Response.Redirect("~/Default.aspx");
                    }
                }
            }

            // From here on the rules apply after both branches. Most key on a single group or user
            // id, and a later assignment to the same control overrides an earlier one.
            if(wugroup == "55")
            {
                vMEG.Visible = false;
                vTTHN.Visible = false;
            }
            if (wugroup == "52")
            {
                vMEG.Visible = false;
                vMEGHangXuatKH.Visible = false;
                vTTHN.Visible = false;
            }
            // Quan Ly Don Hang
            if (wugroup == "7")
            {
                vTTHNKhachHang.Visible = false;
                vMEGHangXuatKH.Visible = false;
                vMEG.Visible = true;
                vTTHN.Visible = false;
                
            }
            // This repeats the vTTHN and vMEG hides of the restricted branch for group 8 and also
            // hides the two customer menus.
            if (wugroup == "8")
            {
                vTTHNKhachHang.Visible = false;
                vMEGHangXuatKH.Visible = false;
                vMEG.Visible = false;
                vTTHN.Visible = false;
            }
            // OPS
            if (wugroup == "44") {
                vOPS.Visible = true;
                vMEG.Visible = false;
                vTTHN.Visible = false;
            }
            // Logistics Manager
            if (wugroup == "45") {
                vOPS.Visible = false;
                vMEG.Visible = false;
                vTTHN.Visible = false;
                vQuanLyLogistic.Visible = true;
            }
            // Manager Logistics
            if (wugroup == "50")
            {
                vTTHNKhachHang.Visible = false;
                vMEGHangXuatKH.Visible = false;
                vMEG.Visible = true;
                vTTHN.Visible = false;
            }
            // Manager OPS
            if(wugroup == "51")
            {
                vTTHNKhachHang.Visible = true;
                vMEGHangXuatKH.Visible = false;
                vMEG.Visible = false;
                vTTHN.Visible = false;
            }
            // Manager Pricing
            if(wugroup == "53")
            {
                vTTHNKhachHang.Visible = false;
                vMEGHangXuatKH.Visible = true;
                vMEG.Visible = false;
                vTTHN.Visible = false;
            }
            // PricingManager
            if(wugroup == "54")
            {
                vTTHNKhachHang.Visible = false;
                vMEGHangXuatKH.Visible = false;
                vMEG.Visible = false;
                vTTHN.Visible = false;
                vQuanLyKhoThuong1.Visible = true;
            }
            // Asg
            if (wugroup == "9")
            {
                // Group 9 is exempt from the Temp redirect earlier, but it is redirected here from
                // Temp2 pages. Temp2 shares ViTri, TrangThaiHangXuat and QLBaoCaoKT with Temp, so
                // group 9 still cannot open those. Default is not in Temp2, so it is not
                // redirected again.
                vThongBao.Visible = false;
                vDSLoi.Visible = false;
                vQLBC.Visible = false;
                vChamCong.Visible = false;
                vTTHN.Visible = false;
                vMEG.Visible = false;
                vTTHXASG.Visible = true;
                vTTHNASG.Visible = true;
                if (val3)
                {
                    Response.Redirect("~/Default.aspx");
                }
            }
            // This applies to every group: an id outside listboss loses vXBC and is sent to
            // Default from QuanLyChamCong, DanhSachDuyetIO or ThemChamCong.
            if (!listboss.Any(x => x == uid))
            {
                vXBC.Visible = false;
                if (val1)
                {
                    Response.Redirect("~/Default.aspx");
                }
            }

            // This runs after the listboss check, so these ids see vXBC even though they are not
            // in listboss. For example, uid "15" has vXBC hidden and then shown again.
            if (listnvnhap.Any(x => x == uid))
            {
                vXBC.Visible = true;   
            }
            // These ids get vXBC whatever their group or list membership.
            if (uid == "122" || uid == "186" || uid == "186" || uid == "196" || uid == "203" || uid == "195" || uid == "204" || uid == "209")
            {
                vXBC.Visible = true;
            }
            // Group 10 switches off the ASG menus and shows the customer export menu instead of
            // vMEG.
            if (wugroup == "10")
            {
                vTTHXASG.Visible = false;
                vTTHNASG.Visible = false;
                vTTHN.Visible = false;
                vMEGHangXuatKH.Visible = true;
                vMEG.Visible = false;
            }
            // VKT
            if (wugroup == "12") {
                VKT.Visible = true;
                vTTHN.Visible = false;
                vMEG.Visible = false;
            }
            // Logistics Manager
            if (wugroup == "15" || wugroup == "19") {
                vLogisticsManager.Visible = true;
                vTTHN.Visible = false;
                vMEG.Visible = false;
            }
            // logistics new
            if (wugroup == "13" || wugroup == "16" || wugroup == "18" || wugroup == "20" ||  wugroup == "21" || wugroup == "22" || wugroup == "49" ) {
                vQuanLyKhoThuong1.Visible = true;
                vTTHN.Visible = false;
                vMEG.Visible = false;
            }
            if (wugroup == "49")
            {
                vTTHNKhachHang.Visible = false;
                vMEGHangXuatKH.Visible = false;
            }
            if(wugroup == "17")
            {
                vMEG.Visible = false;
            }
            // Supervisord
            if (wugroup == "26") {
                vTTHN.Visible = false;
                vTTHX.Visible = false;
                vMEG.Visible = false;
                vChamCong.Visible = true;
                vQuanLyHangNhap.Visible = false;
                vQuanLyHangXuat.Visible = false;
            }
            // Checker
            if (wugroup == "27" || wugroup == "29") {
                vMEG.Visible = true;
                vTTHNKhachHang.Visible = false;
                vMEGHangXuatKH.Visible = false;
            }
            if(uid == "136" || uid == "141")
            {
                vQLBC.Visible = true;
            }
            // Only these four ids see the three materials menus. Because this if/else sets the
            // menus for every user, it overrides any earlier setting.
            if (uid == "1" || uid == "103" || uid == "142" || uid =="116")
            {
                vDanhSachVatTu.Visible = true;
                vNhapVatTu.Visible = true;
                vDeNghiCapPhat.Visible = true;
            }
            else
            {
                vDanhSachVatTu.Visible = false;
                vNhapVatTu.Visible = false;
                vDeNghiCapPhat.Visible = false;
            }
            // uid 145 is pinned to ReportQuanLyKhoThuong. Since a redirect ends the request, any
            // earlier rule that also redirects this user takes effect first.
            if( uid == "145" )
            {
                vMEG.Visible = false;
                vTTHN.Visible = false;
                vQuanLyKhoThuong1.Visible = true;
                if (path[0].Replace("/", "") != "ReportQuanLyKhoThuong")
                {
                    Response.Redirect("~/ReportQuanLyKhoThuong.aspx");
                }
            }
            // KHO THUONG
            if (wugroup == "28")
            {
                vQuanLyKhoThuong.Visible = true;
                vMEG.Visible = false;
                vExportSafo.Visible = true;
                // Group 28 may open only these six pages. Any other page, Default included, sends
                // it to DanhSachDNN, which is in the list, so the redirect happens once.
                if(path[0].Replace("/", "") != "TrangThaiHangNhap" && path[0].Replace("/", "") != "QuanLyKHVC"
                    && path[0].Replace("/", "") != "TruyVanDNN" && path[0].Replace("/", "") != "TruyVanHangXuat" && path[0].Replace("/", "") != "ReportQuanLyKhoThuong"
                    && path[0].Replace("/", "") != "DanhSachDNN")
                {
                    Response.Redirect("~/DanhSachDNN.aspx");
                }
            }

            //  Quan Ly Ket NCC
            if (uid == "151") {
                // User 151 loses nearly every menu whatever its group, and every page except
                // QuanLyHangNhap redirects there.
                vThanhToan.Visible = false;
                DGR.Visible = false;
                vChamCong.Visible = false;
                vXBC.Visible = false;
                vTTHX.Visible = false;
                vDVAIPS.Visible = false;
                vThongBao.Visible = false;
                vDSLoi.Visible = false;
                vQLBC.Visible = false;
                vKSHSC.Visible = false;
                vInputExcel.Visible = false;
                vQuanLyKhoThuong.Visible = false;
                vQuanLyLogistic.Visible = false;
                vDistribution.Visible = false;
                vTruck.Visible = false;
                vTruckTraCuu.Visible = false;
                vTruckGiaBan.Visible = false;
                vTruckGiaMua.Visible = false;
                vTruckKhachHang.Visible = false;
                vCongViec.Visible = false;
                vQuanLyHangNhap.Visible = false;
                vQuanLyHangXuat.Visible = false;
                vDanhSachVatTu.Visible = false;
                vNhapVatTu.Visible = false;
                vDeNghiCapPhat.Visible = false;
                vOtherTool.Visible = false;
                if (path[0].Replace("/", "") != "QuanLyHangNhap") {
                    Response.Redirect("~/QuanLyHangNhap.aspx");
                }
            }

            // Quan Ly Nhap Hang
            if (wugroup == "30") {
                // This re-shows the import menu that the restricted branch hid for every non-"1"
                // group.
                vQuanLyHangNhap.Visible = true;
            }
            // Supervisord TTHN
            if(wugroup == "32")
            {
                // Group 32 loses vTTHN and is pinned to QuanLyKHVC.
                vTTHN.Visible = false;
                if(path[0].Replace("/", "") != "QuanLyKHVC")
                {
                    Response.Redirect("~/QuanLyKHVC.aspx");
                }
            }
            // Logistics
            if (wugroup == "35")
            {

                // Group 35 gets vQuanLyKhoThuong and is pinned to ReportQuanLyKhoThuong.
                vTTHN.Visible = false;
                vMEG.Visible = false;
                vQuanLyKhoThuong.Visible = true;
                if (path[0].Replace("/", "") != "ReportQuanLyKhoThuong")
                {
                    Response.Redirect("~/ReportQuanLyKhoThuong.aspx");
                }
            }
            // Group 33 is the only group block that turns vTTHN on; it hides the other status and
            // customer menus.
            if(wugroup == "33")
            {
                vTTHN.Visible = true;
                vMEG.Visible = false;
                vQuanLyKhoThuong.Visible = false;
                vMEGHangXuatKH.Visible = false;
                vTTHNKhachHang.Visible = false;
            }
            // PricingSpe
            if (wugroup == "34")
            {
                // Group 34 may open four pages. Anything else goes to QuanLyKHVC, which is among
                // them, so the redirect happens once.
                vTTHN.Visible = false;
                if(path[0].Replace("/", "") != "QuanLyKHVC" && path[0].Replace("/", "") != "DanhSachDNN" && path[0].Replace("/", "") != "TruyVanDNN" && path[0].Replace("/", "") != "TruyVanHangXuat")
                {
                    Response.Redirect("~/QuanLyKHVC.aspx");
                }
                
            }
            //logistics ha noi
            if (wugroup == "6")
            {
                vQuanLyKhoThuong2.Visible = true;
                vTTHN.Visible = false;
                vMEG.Visible = false;
                // Group 6 may open these nine pages. The fallback, QuanLyHangXuatKhachHang, is one
                // of them, so the redirect happens once.
                if(path[0].Replace("/", "") != "QuanLyKHVC" && path[0].Replace("/", "") != "TrangThaiHangNhap" && path[0].Replace("/", "") != "ReportQuanLyKhoThuong"
                    && path[0].Replace("/", "") != "XemCanDIM" && path[0].Replace("/", "") != "TruyVanHangXuat" && path[0].Replace("/", "") != "TruyVanDNN"
                    && path[0].Replace("/", "") != "QuanLyHangXuatKhachHang" && path[0].Replace("/", "") != "DownloadFile" && path[0].Replace("/", "") != "DanhSachDNN")
                {
                    Response.Redirect("~/QuanLyHangXuatKhachHang.aspx");
                }
            }

            //  Logistics Manager HN
            if (wugroup == "11" || wugroup == "36") {
                // Groups 11 and 36 only gain two menus here and are not limited to particular
                // pages.
                vQuanLyKhoThuong2.Visible = true;
                vQuanLyLogistic.Visible = true;
            }


            // danh sách tờ kê
            if (wugroup == "37") {
                vTTHN.Visible = false;
                vMEG.Visible = true;
                vExportEFL.Visible = false;
                // Group 37 may open five pages and falls back to QuanLyKHVC2, which is one of
                // them.
                if (path[0].Replace("/", "") != "QuanLyKHVC2" && path[0].Replace("/", "") != "DanhSachDNN" && path[0].Replace("/", "") != "TruyVanDNN" && path[0].Replace("/", "") != "TruyVanHangXuat" && path[0].Replace("/", "") != "XemCanDIM")
                {
                    Response.Redirect("~/QuanLyKHVC2.aspx");
                }
            }

            // Danh sách Tờ Kê 2
            if (wugroup == "38") {
                // Group 38 gets the EFL export menu that group 37 has hidden.
                vTTHN.Visible = false;
                vMEG.Visible = false;
                vExportEFL.Visible = true;
            }

            // Euroair, TSC
            if (wugroup == "40" || wugroup == "39" || wugroup == "3") {
                // Group 3 is matched here too, so it regains vTraCuuDim after the restricted
                // branch hid it.
                vTraCuuDim.Visible = true;
                vMEG.Visible = false;
                vTTHN.Visible = false;
            }
            // Apex
            if (wugroup == "41") {
                vExportAPX.Visible = true;
                vTTHN.Visible = false;
                vMEG.Visible = false;
            }
            // Kiem Hang
            if (wugroup == "42") {
                vQuanLyKhoHang.Visible = true;
                vTTHN.Visible = false;
                vMEG.Visible = false;
            }
            // Pricing
            if (wugroup == "47") {
                vTTHN.Visible = false;
                vMEG.Visible = false;
                vMEGHangXuatKH.Visible = true;
            }
            // PricingHN
            if (wugroup == "48")
            {
                // Group 48 matches group 47 except that it also shows vTTHNKhachHang.
                vTTHN.Visible = false;
                vMEG.Visible = false;
                vMEGHangXuatKH.Visible = true;
                vTTHNKhachHang.Visible = true;
            }

            
        }
        

        /// <summary>
        /// Session.Timeout is in minutes, so calling this sets a 1200-minute (20-hour) session.
        /// </summary>
        private void Session_Start(object sender, EventArgs e)
        {
            Session.Timeout = 1200;
        }
  
    }
}

<%@ Page Title="Trạng thái hàng nhập ASG" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="TrangThaiHangNhapASG.aspx.cs" Inherits="IXROLIX.TrangThaiHangNhapASG" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Đã có mặt tại sân bay</h3>
    <dx:ASPxGridView ID="ASPxGridView6" runat="server" DataSourceID="SqlDataSourceHangDaCoMatTaiSanBay" KeyFieldName="HAWB" />
    <asp:SqlDataSource ID="SqlDataSourceHangDaCoMatTaiSanBay" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT n.MAWB, n.HAWB, IFNULL(n.SoKienThuc, n.SoKienTB) AS SoKien, IFNULL(n.SoCanThuc, n.GM) AS TrongLuong, n.FWDS FROM HangNhap n WHERE n.TrangThai IN (0) ORDER BY n.MAWB, n.HAWB" />
    <h3>Kế hoạch lấy hàng</h3>
    <dx:ASPxGridView ID="ASPxGridView5" runat="server" DataSourceID="SqlDataSourceWebKeHoachLayHang" KeyFieldName="HAWB" />
    <asp:SqlDataSource ID="SqlDataSourceWebKeHoachLayHang" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT n.MAWB, n.HAWB, IFNULL(n.SoKienThuc, n.SoKienTB) AS SoKien, IFNULL(n.SoCanThuc, n.GM) AS TrongLuong, n.FWDS FROM HangNhap n WHERE n.TrangThai IN (1) ORDER BY n.MAWB, n.HAWB" />
    <h3>Đang về kho</h3>
    <dx:ASPxGridView ID="ASPxGridView7" runat="server" DataSourceID="SqlDataSourceWebHangDangVeKhoIXROLIX" KeyFieldName="HAWB" />
    <asp:SqlDataSource ID="SqlDataSourceWebHangDangVeKhoIXROLIX" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT n.MAWB, n.HAWB, IFNULL(n.SoKienThuc, n.SoKienTB) AS SoKien, IFNULL(n.SoCanThuc, n.GM) AS TrongLuong, n.FWDS FROM HangNhap n WHERE n.TrangThai IN (2,3,4) ORDER BY n.MAWB, n.HAWB" />
    <h3>Đã về kho</h3>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" DataSourceID="SqlDataSourceHangVeKho" KeyFieldName="HAWB" />
    <asp:SqlDataSource ID="SqlDataSourceHangVeKho" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT n.MAWB, n.HAWB, IFNULL(n.SoKienThuc, n.SoKienTB) AS SoKien, IFNULL(n.SoCanThuc, n.GM) AS TrongLuong, n.FWDS FROM HangNhap n WHERE n.TrangThai IN (5) ORDER BY n.MAWB, n.HAWB" />
    <h3>Đã thông quan</h3>
    <dx:ASPxGridView ID="ASPxGridView2" runat="server" DataSourceID="SqlDataSourceHQ" KeyFieldName="HAWB" />
    <asp:SqlDataSource ID="SqlDataSourceHQ" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT n.MAWB, n.HAWB, IFNULL(n.SoKienThuc, n.SoKienTB) AS SoKien, IFNULL(n.SoCanThuc, n.GM) AS TrongLuong, n.FWDS FROM HangNhap n WHERE n.TrangThai IN (6) ORDER BY n.MAWB, n.HAWB" />
    <h3>Đang giao</h3>
    <dx:ASPxGridView ID="ASPxGridView3" runat="server" DataSourceID="SqlDataSourceDuocGiao" KeyFieldName="HAWB" />
    <asp:SqlDataSource ID="SqlDataSourceDuocGiao" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT n.MAWB, n.HAWB, IFNULL(n.SoKienThuc, n.SoKienTB) AS SoKien, IFNULL(n.SoCanThuc, n.GM) AS TrongLuong, n.FWDS FROM HangNhap n WHERE n.TrangThai IN (7) ORDER BY n.MAWB, n.HAWB" />
    <h3>Đã giao xong</h3>
    <dx:ASPxGridView ID="ASPxGridView4" runat="server" DataSourceID="SqlDataSourceGiaoXong" KeyFieldName="HAWB" />
    <asp:SqlDataSource ID="SqlDataSourceGiaoXong" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT n.MAWB, n.HAWB, IFNULL(n.SoKienThuc, n.SoKienTB) AS SoKien, IFNULL(n.SoCanThuc, n.GM) AS TrongLuong, n.FWDS FROM HangNhap n WHERE n.TrangThai IN (8) ORDER BY n.MAWB, n.HAWB" />
</asp:Content>

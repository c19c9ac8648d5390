<%@ Page Title="Hàng đã về kho" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="HangDaVeKho.aspx.cs" Inherits="IXROLIX.HangDaVeKho" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxButton ID="ASPxButtonRF" runat="server" Text="Làm mới" OnClick="ASPxButtonRF_Click" />
    <dx:ASPxTimer ID="ASPxTimerAR" runat="server" Interval="300000" OnTick="ASPxTimerAR_Tick" />
    <table border="1">
        <tr><th></th><th>Shipment</th><th>Pcs</th><th>Kgs</th></tr>
        <tr><td>Arrival notice</td><td><dx:ASPxLabel ID="ASPxLabelANShipment" runat="server" /></td><td><dx:ASPxLabel ID="ASPxLabelANPcs" runat="server" /></td><td><dx:ASPxLabel ID="ASPxLabelANKgs" runat="server" /></td></tr>
        <tr><td>Delivery plan</td><td><dx:ASPxLabel ID="ASPxLabelAN1Shipment" runat="server" /></td><td><dx:ASPxLabel ID="ASPxLabelAN1Pcs" runat="server" /></td><td><dx:ASPxLabel ID="ASPxLabelAN1Kgs" runat="server" /></td></tr>
        <tr><td>Cargo ready</td><td><dx:ASPxLabel ID="ASPxLabelx1" runat="server" /></td><td><dx:ASPxLabel ID="ASPxLabelx2" runat="server" /></td><td><dx:ASPxLabel ID="ASPxLabelx3" runat="server" /></td></tr>
        <tr><td>Loading on truck</td><td><dx:ASPxLabel ID="ASPxLabelx4" runat="server" /></td><td><dx:ASPxLabel ID="ASPxLabelx5" runat="server" /></td><td><dx:ASPxLabel ID="ASPxLabelx6" runat="server" /></td></tr>
        <tr><td>Trucking</td><td><dx:ASPxLabel ID="ASPxLabelx7" runat="server" /></td><td><dx:ASPxLabel ID="ASPxLabelx8" runat="server" /></td><td><dx:ASPxLabel ID="ASPxLabelx9" runat="server" /></td></tr>
        <tr><td>In warehouse</td><td><dx:ASPxLabel ID="ASPxLabelx10" runat="server" /></td><td><dx:ASPxLabel ID="ASPxLabelx11" runat="server" /></td><td><dx:ASPxLabel ID="ASPxLabelx12" runat="server" /></td></tr>
        <tr><td>Customs cleared</td><td><dx:ASPxLabel ID="ASPxLabelx16" runat="server" /></td><td><dx:ASPxLabel ID="ASPxLabelx17" runat="server" /></td><td><dx:ASPxLabel ID="ASPxLabelx18" runat="server" /></td></tr>
        <tr><td>Delivering</td><td><dx:ASPxLabel ID="ASPxLabelx19" runat="server" /></td><td><dx:ASPxLabel ID="ASPxLabelx20" runat="server" /></td><td><dx:ASPxLabel ID="ASPxLabelx21" runat="server" /></td></tr>
        <tr><td>Complete</td><td><dx:ASPxLabel ID="ASPxLabelx22" runat="server" /></td><td><dx:ASPxLabel ID="ASPxLabelx23" runat="server" /></td><td><dx:ASPxLabel ID="ASPxLabelx24" runat="server" /></td></tr>
        <tr><td>Total</td><td><dx:ASPxLabel ID="ASPxLabelx13" runat="server" /></td><td><dx:ASPxLabel ID="ASPxLabelx14" runat="server" /></td><td><dx:ASPxLabel ID="ASPxLabelx15" runat="server" /></td></tr>
    </table>
    <h3>In warehouse</h3>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" DataSourceID="SqlDataSourceHangVeKho" KeyFieldName="HAWB"><Columns>
        <dx:GridViewDataTextColumn FieldName="MAWB" />
        <dx:GridViewDataTextColumn FieldName="HAWB" />
        <dx:GridViewDataTextColumn FieldName="SoKien" />
        <dx:GridViewDataTextColumn FieldName="TrongLuong" />
        <dx:GridViewDataTextColumn FieldName="MaDonViNhan" />
        <dx:GridViewDataTextColumn FieldName="FWDS" />
    </Columns></dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceHangVeKho" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT n.MAWB, n.HAWB, IFNULL(n.SoKienThuc, n.SoKienTB) AS SoKien, IFNULL(n.SoCanThuc, n.GM) AS TrongLuong, n.FWDS, n.MaDonViNhan FROM HangNhap n WHERE n.TrangThai = 5 ORDER BY n.NgayGioXeVe" />
    <h3>Customs cleared</h3>
    <dx:ASPxGridView ID="ASPxGridView2" runat="server" DataSourceID="SqlDataSourceHQ" KeyFieldName="HAWB"><Columns>
        <dx:GridViewDataTextColumn FieldName="MAWB" />
        <dx:GridViewDataTextColumn FieldName="HAWB" />
        <dx:GridViewDataTextColumn FieldName="SoKien" />
        <dx:GridViewDataTextColumn FieldName="TrongLuong" />
        <dx:GridViewDataTextColumn FieldName="MaDonViNhan" />
        <dx:GridViewDataTextColumn FieldName="FWDS" />
        <dx:GridViewDataTextColumn FieldName="NgayXuat" />
        <dx:GridViewDataTextColumn FieldName="GioXuat" />
    </Columns></dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceHQ" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT n.MAWB, n.HAWB, IFNULL(n.SoKienThuc, n.SoKienTB) AS SoKien, IFNULL(n.SoCanThuc, n.GM) AS TrongLuong, n.FWDS, n.MaDonViNhan, DATE(n.NgayGioXuat) AS NgayXuat, TIME_FORMAT(n.NgayGioXuat, '%H:%i') AS GioXuat FROM HangNhap n WHERE n.TrangThai = 6" />
    <h3>Delivering</h3>
    <dx:ASPxGridView ID="ASPxGridView3" runat="server" DataSourceID="SqlDataSourceDuocGiao" KeyFieldName="HAWB"><Columns>
        <dx:GridViewDataTextColumn FieldName="MAWB" />
        <dx:GridViewDataTextColumn FieldName="HAWB" />
        <dx:GridViewDataTextColumn FieldName="SoKien" />
        <dx:GridViewDataTextColumn FieldName="TrongLuong" />
        <dx:GridViewDataTextColumn FieldName="MaDonViNhan" />
        <dx:GridViewDataTextColumn FieldName="FWDS" />
        <dx:GridViewDataTextColumn FieldName="BKSXeGiao" />
    </Columns></dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceDuocGiao" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT n.MAWB, n.HAWB, IFNULL(n.SoKienThuc, n.SoKienTB) AS SoKien, IFNULL(n.SoCanThuc, n.GM) AS TrongLuong, n.FWDS, n.MaDonViNhan, n.BKSXeGiao FROM HangNhap n WHERE n.TrangThai = 7 ORDER BY n.NgayGioGiao" />
    <h3>Complete</h3>
    <dx:ASPxGridView ID="ASPxGridView4" runat="server" DataSourceID="SqlDataSourceGiaoXong" KeyFieldName="HAWB"><Columns>
        <dx:GridViewDataTextColumn FieldName="MAWB" />
        <dx:GridViewDataTextColumn FieldName="HAWB" />
        <dx:GridViewDataTextColumn FieldName="SoKien" />
        <dx:GridViewDataTextColumn FieldName="TrongLuong" />
        <dx:GridViewDataTextColumn FieldName="MaDonViNhan" />
        <dx:GridViewDataTextColumn FieldName="FWDS" />
        <dx:GridViewDataTextColumn FieldName="NgayGioGiaoXong" />
    </Columns></dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceGiaoXong" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT n.MAWB, n.HAWB, IFNULL(n.SoKienThuc, n.SoKienTB) AS SoKien, IFNULL(n.SoCanThuc, n.GM) AS TrongLuong, n.FWDS, n.MaDonViNhan, n.NgayGioGiaoXong FROM HangNhap n WHERE n.TrangThai = 8 ORDER BY n.NgayGioGiaoXong DESC" />
    <h3>Delivery plan</h3>
    <dx:ASPxGridView ID="ASPxGridView5" runat="server" DataSourceID="SqlDataSourceKeHoach" KeyFieldName="HAWB"><Columns>
        <dx:GridViewDataTextColumn FieldName="MAWB" />
        <dx:GridViewDataTextColumn FieldName="HAWB" />
        <dx:GridViewDataTextColumn FieldName="SoKien" />
        <dx:GridViewDataTextColumn FieldName="TrongLuong" />
        <dx:GridViewDataTextColumn FieldName="FWDS" />
        <dx:GridViewDataTextColumn FieldName="NgayYeuCauTraHang" />
        <dx:GridViewDataTextColumn FieldName="GioYeuCauTraHang" />
        <dx:GridViewDataTextColumn FieldName="NgayBayTB" />
        <dx:GridViewDataTextColumn FieldName="GioBayTB" />
    </Columns></dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceKeHoach" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT n.MAWB, n.HAWB, IFNULL(n.SoKienThuc, n.SoKienTB) AS SoKien, IFNULL(n.SoCanThuc, n.GM) AS TrongLuong, n.FWDS, n.MaDonViNhan, DATE(n.NgayGioYeuCauTraHang) AS NgayYeuCauTraHang, TIME_FORMAT(n.NgayGioYeuCauTraHang, '%H:%i') AS GioYeuCauTraHang, DATE(n.NgayGioBayTB) AS NgayBayTB, TIME_FORMAT(n.NgayGioBayTB, '%H:%i') AS GioBayTB FROM HangNhap n WHERE n.TrangThai = 1" />
    <h3>Arrival notice</h3>
    <dx:ASPxGridView ID="ASPxGridView6" runat="server" DataSourceID="SqlDataSourceThongBao" KeyFieldName="HAWB"><Columns>
        <dx:GridViewDataTextColumn FieldName="MAWB" />
        <dx:GridViewDataTextColumn FieldName="HAWB" />
        <dx:GridViewDataTextColumn FieldName="SoKien" />
        <dx:GridViewDataTextColumn FieldName="TrongLuong" />
        <dx:GridViewDataTextColumn FieldName="FWDS" />
        <dx:GridViewDataTextColumn FieldName="ChuyenBayTB" />
    </Columns></dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceThongBao" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT n.MAWB, n.HAWB, IFNULL(n.SoKienThuc, n.SoKienTB) AS SoKien, IFNULL(n.SoCanThuc, n.GM) AS TrongLuong, n.FWDS, n.MaDonViNhan, n.ChuyenBayTB FROM HangNhap n WHERE n.TrangThai = 0 ORDER BY n.NgayGioNhanTB" />
    <h3>On the way to the warehouse</h3>
    <dx:ASPxGridView ID="ASPxGridView7" runat="server" DataSourceID="SqlDataSourceDangVe" KeyFieldName="HAWB"><Columns>
        <dx:GridViewDataTextColumn FieldName="MAWB" />
        <dx:GridViewDataTextColumn FieldName="HAWB" />
        <dx:GridViewDataTextColumn FieldName="SoKien" />
        <dx:GridViewDataTextColumn FieldName="TrongLuong" />
        <dx:GridViewDataTextColumn FieldName="FWDS" />
        <dx:GridViewDataTextColumn FieldName="BKSXeVe" />
    </Columns></dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceDangVe" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT n.MAWB, n.HAWB, IFNULL(n.SoKienThuc, n.SoKienTB) AS SoKien, IFNULL(n.SoCanThuc, n.GM) AS TrongLuong, n.FWDS, n.MaDonViNhan, n.BKSXeVe FROM HangNhap n WHERE n.TrangThai IN (2, 3, 4) ORDER BY n.TrangThai" />
</asp:Content>

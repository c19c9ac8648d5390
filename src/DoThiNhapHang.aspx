<%@ Page Title="Đồ thị nhập hàng" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="DoThiNhapHang.aspx.cs" Inherits="IXROLIX.DoThiNhapHang" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.XtraCharts.Web" TagPrefix="dxchartsui" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.XtraCharts" TagPrefix="cc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Đồ thị nhập hàng</h2>
    <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" OnDateChanged="ASPxDateEdit1_DateChanged" />
    <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" OnDateChanged="ASPxDateEdit2_DateChanged" />
    <dx:ASPxButton ID="ASPxButton1" runat="server" Text="Xem" OnClick="ASPxButton1_Click" />
    <dxchartsui:WebChartControl ID="WebChartControl1" runat="server" DataSourceID="SqlDataSource1">
        <Series>
            <cc1:Series Name="Số kiện" ArgumentDataMember="NgayXeVe" ValueDataMembersSerializable="SoKien" />
            <cc1:Series Name="Trọng lượng" ArgumentDataMember="NgayXeVe" ValueDataMembersSerializable="TrongLuong" />
        </Series>
    </dxchartsui:WebChartControl>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" DataSourceID="SqlDataSource1">
        <Columns>
            <dx:GridViewDataDateColumn FieldName="NgayXeVe" />
            <dx:GridViewDataTextColumn FieldName="SoKien" />
            <dx:GridViewDataTextColumn FieldName="TrongLuong" />
        </Columns>
    </dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT DATE(n.NgayGioXeVe) AS NgayXeVe, SUM(IFNULL(n.SoKienThuc, n.SoKienTB)) AS SoKien, SUM(IFNULL(n.SoCanThuc, n.GM)) AS TrongLuong FROM HangNhap n WHERE n.NgayGioXeVe IS NOT NULL GROUP BY DATE(n.NgayGioXeVe) ORDER BY NgayXeVe" />
</asp:Content>

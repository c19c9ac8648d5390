<%@ Page Title="Đồ thị hàng xuất" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="DoThiXuatHang.aspx.cs" Inherits="IXROLIX.DoThiXuatHang" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.XtraCharts.Web" TagPrefix="dxchartsui" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.XtraCharts" TagPrefix="cc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Đồ thị hàng xuất</h2>
    <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" OnDateChanged="ASPxDateEdit1_DateChanged" />
    <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" OnDateChanged="ASPxDateEdit2_DateChanged" />
    <dx:ASPxButton ID="ASPxButton1" runat="server" Text="Xem" OnClick="ASPxButton1_Click" />
    <dxchartsui:WebChartControl ID="WebChartControl1" runat="server" DataSourceID="SqlDataSourceDoThi">
        <Series>
            <cc1:Series Name="Số kiện" ArgumentDataMember="NgayXuat" ValueDataMembersSerializable="SoKien" />
            <cc1:Series Name="Trọng lượng" ArgumentDataMember="NgayXuat" ValueDataMembersSerializable="TrongLuong" />
        </Series>
    </dxchartsui:WebChartControl>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" DataSourceID="SqlDataSourceDoThi">
        <Columns>
            <dx:GridViewDataDateColumn FieldName="NgayXuat" />
            <dx:GridViewDataTextColumn FieldName="SoKien" />
            <dx:GridViewDataTextColumn FieldName="TrongLuong" />
        </Columns>
    </dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceDoThi" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT DATE(h.exportDateTime) AS NgayXuat, SUM(h.pcs) AS SoKien, SUM(h.gw) AS TrongLuong FROM HangXuat h WHERE h.exportDateTime IS NOT NULL GROUP BY DATE(h.exportDateTime) ORDER BY NgayXuat" />
</asp:Content>

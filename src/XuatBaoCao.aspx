<%@ Page Title="Xuất báo cáo" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="bao-cao-xuat.aspx.cs" Inherits="IXROLIX.XuatBaoCao" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Xuất báo cáo</h2>
    <asp:DropDownList ID="ddlTenBC" runat="server">
        <asp:ListItem Value="1" Text="Thống kê giám sát" />
        <asp:ListItem Value="2" Text="Thống kê theo DEST" />
        <asp:ListItem Value="3" Text="Thống kê thời gian chờ" />
        <asp:ListItem Value="4" Text="Thống kê SOP" />
        <asp:ListItem Value="5" Text="Sum of weight (FLT)" />
        <asp:ListItem Value="6" Text="Export cargo statistics according FWDs and DES" />
        <asp:ListItem Value="7" Text="Import cargo statistics according FWDs" />
        <asp:ListItem Value="8" Text="Trucking report" />
        <asp:ListItem Value="9" Text="Thống kê sản lượng lưu kho" />
        <asp:ListItem Value="10" Text="Thống kê sản lượng xuất theo mã kho" />
        <asp:ListItem Value="11" Text="Thống kê theo DEST (2)" />
        <asp:ListItem Value="15" Text="Thống kê SOP (EXP)" />
        <asp:ListItem Value="16" Text="Thống kê SOP (EXP) JALVEVIA" />
        <asp:ListItem Value="17" Text="Thống kê SOP JALVEVIA" />
        <asp:ListItem Value="HT-LANVAFEN-HSD" Text="Hạn sử dụng hàng tồn kho LANVAFEN" />
    </asp:DropDownList>
    <asp:DropDownList ID="ddlFWD1" runat="server" DataSourceID="SqlDataSourceFWD" DataTextField="FWD" DataValueField="FWD" AppendDataBoundItems="true">
        <asp:ListItem Value="ALL" Text="ALL" />
    </asp:DropDownList>
    <asp:SqlDataSource ID="SqlDataSourceFWD" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>" SelectCommand="WebBaoCao" SelectCommandType="StoredProcedure">
        <SelectParameters>
            <asp:Parameter Name="baocao" DefaultValue="18" Type="String" />
        </SelectParameters>
    </asp:SqlDataSource>
    <asp:TextBox ID="txtTuNgay" runat="server" placeholder="dd/MM/yyyy" />
    <asp:TextBox ID="txtDenNgay" runat="server" placeholder="dd/MM/yyyy" />
    <asp:Button ID="btnShow" runat="server" Text="Xem" OnClick="btnShow_Click" />
    <table id="tbBaoCao" border="1"><asp:Literal ID="ltrTB" runat="server" /></table>
</asp:Content>

<%@ Page Title="Báo cáo hải quan" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="ReportHaiQuan.aspx.cs" Inherits="IXROLIX.ReportHaiQuan" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:TextBox ID="txtTuNgay" runat="server" />
    <asp:TextBox ID="txtDenNgay" runat="server" />
    <asp:Button ID="btnXuat" runat="server" Text="Xuất" OnClick="btnXuat_Click" />
    <asp:Button ID="btnNhap" runat="server" Text="Nhập" OnClick="btnNhap_Click" />
    <asp:Button ID="btnTonKho" runat="server" Text="Tồn kho" OnClick="btnTonKho_Click" />
    <table border="1"><asp:Literal ID="ltrTB" runat="server" /></table>
</asp:Content>

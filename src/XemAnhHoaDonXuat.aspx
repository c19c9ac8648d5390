<%@ Page Title="Ảnh hóa đơn hàng xuất" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="XemAnhHoaDonXuat.aspx.cs" Inherits="IXROLIX.XemAnhHoaDonXuat" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Ảnh hóa đơn hàng xuất</h2>

</asp:Content>

<%@ Page Title="Khách hàng, đối tác" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="KhachHangDoiTac.aspx.cs" Inherits="IXROLIX.ThanhToan.KhachHangDoiTac" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Khách hàng, đối tác</h2>
</asp:Content>

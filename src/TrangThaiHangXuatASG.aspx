<%@ Page Title="Trạng thái hàng xuất ASG" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="TrangThaiHangXuatASG.aspx.cs" Inherits="IXROLIX.TrangThaiHangXuatASG" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Trạng thái hàng xuất ASG</h2>

</asp:Content>

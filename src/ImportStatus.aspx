<%@ Page Title="Trạng thái hàng nhập" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="ImportStatus.aspx.cs" Inherits="IXROLIX.ImportStatus" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Trạng thái hàng nhập</h2>
</asp:Content>

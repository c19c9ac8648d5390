<%@ Page Title="Báo cáo dự án" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="BCDHTDUAN.aspx.cs" Inherits="IXROLIX.BCDHTDUAN" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Báo cáo dự án</h2>

</asp:Content>

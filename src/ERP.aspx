<%@ Page Title="ERP" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="ERP.aspx.cs" Inherits="IXROLIX.ERP" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>ERP</h2>
</asp:Content>

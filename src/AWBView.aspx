<%@ Page Title="AWB" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="AWBView.aspx.cs" Inherits="IXROLIX.AWBView" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>AWB</h2>
</asp:Content>

<%@ Page Title="ScanCode" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="ScanCode.aspx.cs" Inherits="IXROLIX.ScanCode" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
</asp:Content>

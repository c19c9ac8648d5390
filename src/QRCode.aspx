<%@ Page Title="QRCode" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QRCode.aspx.cs" Inherits="IXROLIX.QRCode" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
</asp:Content>

<%@ Page Title="DSKHPELROTRA" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="DSKHPELROTRA.aspx.cs" Inherits="IXROLIX.DSKHPELROTRA" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
</asp:Content>

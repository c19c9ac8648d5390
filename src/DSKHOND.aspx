<%@ Page Title="DSKHOND" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="DSKHOND.aspx.cs" Inherits="IXROLIX.DSKHOND" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
</asp:Content>

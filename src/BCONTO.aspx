<%@ Page Title="BCONTO" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="BCONTO.aspx.cs" Inherits="IXROLIX.BCONTO" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
</asp:Content>

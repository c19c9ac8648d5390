<%@ Page Title="DGR" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="DGR.aspx.cs" Inherits="IXROLIX.DGR" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
</asp:Content>

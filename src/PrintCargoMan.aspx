<%@ Page Title="Print cargo manifest" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="PrintCargoMan.aspx.cs" Inherits="IXROLIX.testPrint" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
</asp:Content>

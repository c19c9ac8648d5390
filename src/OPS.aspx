<%@ Page Title="OPS" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="OPS.aspx.cs" Inherits="IXROLIX.OPS" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
</asp:Content>

<%@ Page Title="TTTC" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="tttc.aspx.cs" Inherits="IXROLIX.tttc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
</asp:Content>

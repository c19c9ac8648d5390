<%@ Page Title="InputExcel2" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="InputExcel2.aspx.cs" Inherits="IXROLIX.InputExcel2" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
</asp:Content>

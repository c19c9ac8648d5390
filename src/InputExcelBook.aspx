<%@ Page Title="InputExcelBook" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="InputExcelBook.aspx.cs" Inherits="IXROLIX.InputExcelBook" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
</asp:Content>

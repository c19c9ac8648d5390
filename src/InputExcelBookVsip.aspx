<%@ Page Title="InputExcelBookVsip" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="InputExcelBookVsip.aspx.cs" Inherits="IXROLIX.InputExcelBookVsip" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
</asp:Content>

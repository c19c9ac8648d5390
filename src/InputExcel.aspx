<%@ Page Title="InputExcel" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="InputExcel.aspx.cs" Inherits="IXROLIX.InputExcel" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
</asp:Content>

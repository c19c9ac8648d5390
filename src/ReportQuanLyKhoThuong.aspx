<%@ Page Title="ReportQuanLyKhoThuong" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="ReportQuanLyKhoThuong.aspx.cs" Inherits="IXROLIX.ReportQuanLyKhoThuong" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
</asp:Content>

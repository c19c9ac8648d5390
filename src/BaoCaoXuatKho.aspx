<%@ Page Title="Sản lượng xuất kho" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="BCSLXuatKho.aspx.cs" Inherits="IXROLIX.BCSLXuatKho" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.XtraReports.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Sản lượng xuất kho</h2>
    <dx:ASPxDocumentViewer ID="ASPxDocumentViewer1" runat="server" />
</asp:Content>

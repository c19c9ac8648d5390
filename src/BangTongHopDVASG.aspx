<%@ Page Title="Bảng tổng hợp DV" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="BangTongHopDVASG.aspx.cs" Inherits="IXROLIX.BangTongHopDVASG" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Bảng tổng hợp DV</h2>
    <asp:Button ID="btnTruyVan" runat="server" Text="Truy vấn" OnClick="btnTruyVan_Click" />
</asp:Content>

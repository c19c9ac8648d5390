<%@ Page Title="Danh sách vật tư" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="DanhSachVatTu.aspx.cs" Inherits="IXROLIX.DanhSachVatTu.DanhSachVatTu" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Danh sách vật tư</h2>
</asp:Content>

<%@ Page Title="Nhập vật tư" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QuanLyNhapVatTu.aspx.cs" Inherits="IXROLIX.DanhSachVatTu.QuanLyNhapVatTu" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Nhập vật tư</h2>
</asp:Content>

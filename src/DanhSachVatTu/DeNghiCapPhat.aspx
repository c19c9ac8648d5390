<%@ Page Title="Đề nghị cấp phát" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="DeNghiCapPhat.aspx.cs" Inherits="IXROLIX.DanhSachVatTu.DeNghiCapPhat" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Đề nghị cấp phát</h2>
</asp:Content>

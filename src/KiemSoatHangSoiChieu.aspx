<%@ Page Title="Kiểm soát hàng soi chiếu" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="KiemSoatHangSoiChieu.aspx.cs" Inherits="IXROLIX.KiemSoatHangSoiChieu" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Kiểm soát hàng soi chiếu</h2>
</asp:Content>

<%@ Page Title="Hàng nhập khách hàng" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QuanLyHangNhapKhachHang.aspx.cs" Inherits="IXROLIX.QuanLyHangNhapKhachHang" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Hàng nhập khách hàng</h2>
</asp:Content>

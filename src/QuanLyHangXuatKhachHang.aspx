<%@ Page Title="Hàng xuất khách hàng" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QuanLyHangXuatKhachHang.aspx.cs" Inherits="IXROLIX.QuanLyHangXuatKhachHang" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Hàng xuất khách hàng</h2>

</asp:Content>

<%@ Page Title="Quản lý hàng nhập" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QuanLyHangNhap.cs" Inherits="IXROLIX.QuanLyHangNhap" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Quản lý hàng nhập</h2>
</asp:Content>

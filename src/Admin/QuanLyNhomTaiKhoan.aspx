<%@ Page Title="Quản lý nhóm tài khoản" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QuanLyNhomTaiKhoan.aspx.cs" Inherits="IXROLIX.Admin.QuanLyNhomTaiKhoan" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h1>Quản lý nhóm tài khoản</h1>
</asp:Content>

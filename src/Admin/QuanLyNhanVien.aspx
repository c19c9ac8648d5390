<%@ Page Title="Quản lý nhân viên" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QuanLyNhanVien.aspx.cs" Inherits="IXROLIX.Admin.QuanLyNhanVien" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h1>Quản lý nhân viên</h1>
</asp:Content>

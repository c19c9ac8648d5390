<%@ Page Title="Quản lý phân quyền" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QuanLyPhanQuyen.aspx.cs" Inherits="IXROLIX.Admin.QuanLyPhanQuyen" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h1>Quản lý phân quyền</h1>
</asp:Content>

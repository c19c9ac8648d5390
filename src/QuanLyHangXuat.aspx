<%@ Page Title="Quản lý hàng xuất" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QuanLyHangXuat.aspx.cs" Inherits="IXROLIX.QuanLyHangXuat" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Quản lý hàng xuất</h2>

</asp:Content>

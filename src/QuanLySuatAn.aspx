<%@ Page Title="Quản lý suất ăn" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QuanLySuatAn.aspx.cs" Inherits="IXROLIX.QuanLySuatAn" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Quản lý suất ăn</h2>

</asp:Content>

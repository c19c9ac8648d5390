<%@ Page Title="Quản lý chi hộ" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QuanLyChiHo.aspx.cs" Inherits="IXROLIX.QuanLyChiHo" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Quản lý chi hộ</h2>
</asp:Content>

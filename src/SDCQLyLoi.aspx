<%@ Page Title="Quản lý lỗi" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="SDCQLyLoi.aspx.cs" Inherits="IXROLIX.QuanLyLoi" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Quản lý lỗi</h2>
</asp:Content>

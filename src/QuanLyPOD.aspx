<%@ Page Title="Quản lý POD" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QuanLyPOD.aspx.cs" Inherits="IXROLIX.QuanLyPOD" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Quản lý POD</h2>
</asp:Content>

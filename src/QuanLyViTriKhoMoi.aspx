<%@ Page Title="QuanLyViTriKhoMoi" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QuanLyViTriKhoMoi.aspx.cs" Inherits="IXROLIX.QuanLyViTriKhoMoi" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
</asp:Content>

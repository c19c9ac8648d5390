<%@ Page Title="Chuyến xe CPN" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QuanLyChuyenXeCPN.aspx.cs" Inherits="IXROLIX.QuanLyChuyenXeCPN" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Chuyến xe CPN</h2>
</asp:Content>

<%@ Page Title="Giao nhận DOC" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QuanLyGiaoNhanDOC.aspx.cs" Inherits="IXROLIX.QuanLyGiaoNhanDOC" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Giao nhận DOC</h2>
</asp:Content>

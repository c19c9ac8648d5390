<%@ Page Title="Triển khai văn bản" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="TrienKhaiVanBan.aspx.cs" Inherits="IXROLIX.TrienKhaiVanBan" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Triển khai văn bản</h2>
</asp:Content>

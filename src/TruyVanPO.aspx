<%@ Page Title="Truy vấn PO" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="TruyVanPO.aspx.cs" Inherits="IXROLIX.TruyVanPO" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Truy vấn PO</h2>
    <asp:Literal ID="ltrTrial" runat="server" />
</asp:Content>

<%@ Page Title="Báo cáo ngày" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="BaoCaoNgay.aspx.cs" Inherits="IXROLIX.BaoCaoNgay" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Báo cáo ngày</h2>
</asp:Content>

<%@ Page Title="Báo cáo khác" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="BaoCaoOther.aspx.cs" Inherits="IXROLIX.BaoCaoOther" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Báo cáo khác</h2>
</asp:Content>

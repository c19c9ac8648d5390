<%@ Page Title="Kiểm tra DNN" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="DNNCHECK.aspx.cs" Inherits="IXROLIX.DNNCHECK" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Literal ID="ltrTieuDe" runat="server" />
    <table border="1"><asp:Literal ID="ltrDNNCHECK" runat="server" /></table>
</asp:Content>

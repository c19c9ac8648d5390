<%@ Page Title="AWB không SO" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="ThongKeAWBNoSO.aspx.cs" Inherits="IXROLIX.ThongKeAWBNoSO" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>AWB không SO</h2>
    <asp:Button ID="btnFilter" runat="server" Text="Lọc" OnClick="btnFilter_Click" />
</asp:Content>

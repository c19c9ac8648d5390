<%@ Page Title="Kế hoạch" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="KHMK.aspx.cs" Inherits="IXROLIX.KHMK" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Button ID="btnDownloadKeHoachKH" runat="server" Text="Tải kế hoạch" OnClick="btnDownloadKeHoachKH_Click" />
</asp:Content>

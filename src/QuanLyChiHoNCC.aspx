<%@ Page Title="Nhà cung cấp chi hộ" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QuanLyChiHoNCC.aspx.cs" Inherits="IXROLIX.QuanLyChiHoNCC" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Nhà cung cấp chi hộ</h2>
</asp:Content>

<%@ Page Title="Truy vấn DNN" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="TruyVanDNN.aspx.cs" Inherits="IXROLIX.Tool.TruyVanDNN" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Literal ID="ltrTrial" runat="server" />
    <asp:Button ID="btnTruyVan" runat="server" Text="Truy vấn" OnClick="btnTruyVan_Click" />
    <asp:Button ID="btnTruyVanChiTiet" runat="server" Text="Truy vấn chi tiết" OnClick="btnTruyVanChiTiet_Click" />
</asp:Content>

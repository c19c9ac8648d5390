<%@ Page Title="Kế hoạch chuyển phát nhanh" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="ChuyenPhatNhanhCPN.aspx.cs" Inherits="IXROLIX.ChuyenPhatNhanhCPN" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Kế hoạch chuyển phát nhanh</h2>
</asp:Content>

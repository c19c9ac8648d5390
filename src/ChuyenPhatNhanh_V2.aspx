<%@ Page Title="Chuyển phát nhanh" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="ChuyenPhatNhanh_V2.aspx.cs" Inherits="IXROLIX.ChuyenPhatNhanh_V2" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Chuyển phát nhanh</h2>
</asp:Content>

<%@ Page Title="Chuyển phát nhanh - mã theo dõi" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="CPNView.aspx.cs" Inherits="IXROLIX.CPNView" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Chuyển phát nhanh - mã theo dõi</h2>
</asp:Content>

<%@ Page Title="Công văn hải quan" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QuanLyCongVanHQ.aspx.cs" Inherits="IXROLIX.QuanLyCongVanHQ" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Công văn hải quan</h2>
</asp:Content>

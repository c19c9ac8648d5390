<%@ Page Title="FFM" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QueryListFFM.aspx.cs" Inherits="IXROLIX.QueryListFFM" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>FFM</h2>
</asp:Content>

<%@ Page Title="POD" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="PODView.aspx.cs" Inherits="IXROLIX.PODView" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>POD</h2>
</asp:Content>

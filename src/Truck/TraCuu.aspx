<%@ Page Title="Tra cứu" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="TraCuu.cs" Inherits="IXROLIX.Truck.TraCuu" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Tra cứu</h2>
</asp:Content>

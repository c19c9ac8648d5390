<%@ Page Title="Giá mua" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="GiaMua.aspx.cs" Inherits="IXROLIX.Truck.GiaMua" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Giá mua</h2>
</asp:Content>

<%@ Page Title="Delivery orders" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="DeliveryOrders.aspx.cs" Inherits="IXROLIX.Distribution.DeliveryOrders" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Delivery orders</h2>
</asp:Content>

<%@ Page Title="Billing vs Update" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="BillingvsUpdate.aspx.cs" Inherits="IXROLIX.BillingvsUpdate" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Billing vs Update</h2>
</asp:Content>

<%@ Page Title="Tuyến" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Tuyen.cs" Inherits="IXROLIX.Truck.Tuyen" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Tuyến</h2>
</asp:Content>

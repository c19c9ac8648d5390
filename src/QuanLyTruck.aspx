<%@ Page Title="Truck" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QuanLyTruck.aspx.cs" Inherits="IXROLIX.QuanLyTruck" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Truck</h2>
</asp:Content>

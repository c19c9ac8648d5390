<%@ Page Title="Giá bán" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="GiaBan.aspx.cs" Inherits="IXROLIX.Truck.GiaBan" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Giá bán</h2>
</asp:Content>

<%@ Page Title="Cập nhật FWD" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="UpdateFWD.aspx.cs" Inherits="IXROLIX.UpdateFWD" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Cập nhật FWD</h2>
</asp:Content>

<%@ Page Title="Tra cứu DIM" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="XemCanDim.aspx.cs" Inherits="IXROLIX.XemCanDIM" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Tra cứu DIM</h2>

</asp:Content>

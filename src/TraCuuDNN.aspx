<%@ Page Title="Tra cứu DNN" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="TraCuuDNN.aspx.cs" Inherits="IXROLIX.TraCuuDNN" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Literal ID="ltrTrial" runat="server" />
</asp:Content>

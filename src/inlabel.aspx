<%@ Page Title="inlabel" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="inlabel.aspx.cs" Inherits="IXROLIX.inlabel" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Button ID="btnPrint" runat="server" Text="In" OnClick="PrintButton_Click" />
</asp:Content>

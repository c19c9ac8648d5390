<%@ Page Title="Consol manifest" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="ConsolManifest.aspx.cs" Inherits="IXROLIX.ConsolManifest" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxDocumentViewer ID="ASPxDocumentViewer1" runat="server" />
</asp:Content>

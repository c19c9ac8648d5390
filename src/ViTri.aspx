<%@ Page Title="ViTri" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="ViTri.aspx.cs" Inherits="IXROLIX.ViTri" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="~/ViTri.aspx?View=1">Vị trí trùng</asp:HyperLink>
    <table id="vitri"><asp:Literal ID="LiteralVT" runat="server" /></table>
    <div>ASPxLabelPcs: <dx:ASPxLabel ID="ASPxLabelPcs" runat="server" /></div>
    <div>ASPxLabelSkid: <dx:ASPxLabel ID="ASPxLabelSkid" runat="server" /></div>
    <div>ASPxLabelMAWBsk: <dx:ASPxLabel ID="ASPxLabelMAWBsk" runat="server" /></div>
    <div>ASPxLabelkt: <dx:ASPxLabel ID="ASPxLabelkt" runat="server" /></div>
    <div>ASPxLabelexpYpcs: <dx:ASPxLabel ID="ASPxLabelexpYpcs" runat="server" /></div>
    <div>ASPxLabel1: <dx:ASPxLabel ID="ASPxLabel1" runat="server" /></div>
    <div>ASPxLabelDHLpcs: <dx:ASPxLabel ID="ASPxLabelDHLpcs" runat="server" /></div>
    <div>ASPxLabelAGIpcs: <dx:ASPxLabel ID="ASPxLabelAGIpcs" runat="server" /></div>
    <div>ASPxLabelSCKpcs: <dx:ASPxLabel ID="ASPxLabelSCKpcs" runat="server" /></div>
    <div>ASPxLabelEIpcs: <dx:ASPxLabel ID="ASPxLabelEIpcs" runat="server" /></div>
    <div>ASPxLabelDAMpcs: <dx:ASPxLabel ID="ASPxLabelDAMpcs" runat="server" /></div>
    <div>ASPxLabelSKY: <dx:ASPxLabel ID="ASPxLabelSKY" runat="server" /></div>
    <div>ASPxLabelSK: <dx:ASPxLabel ID="ASPxLabelSK" runat="server" /></div>
    <div>ASPxLabelKgs: <dx:ASPxLabel ID="ASPxLabelKgs" runat="server" /></div>
    <div>ASPxLabelCarton: <dx:ASPxLabel ID="ASPxLabelCarton" runat="server" /></div>
    <div>ASPxLabelMAWBtl: <dx:ASPxLabel ID="ASPxLabelMAWBtl" runat="server" /></div>
    <div>ASPxLabel2: <dx:ASPxLabel ID="ASPxLabel2" runat="server" /></div>
    <div>ASPxLabelexpYkgs: <dx:ASPxLabel ID="ASPxLabelexpYkgs" runat="server" /></div>
    <div>ASPxLabelexpkgs: <dx:ASPxLabel ID="ASPxLabelexpkgs" runat="server" /></div>
    <div>ASPxLabelDHLkgs: <dx:ASPxLabel ID="ASPxLabelDHLkgs" runat="server" /></div>
    <div>ASPxLabelAGIkgs: <dx:ASPxLabel ID="ASPxLabelAGIkgs" runat="server" /></div>
    <div>ASPxLabelSCKkgs: <dx:ASPxLabel ID="ASPxLabelSCKkgs" runat="server" /></div>
    <div>ASPxLabelEIkgs: <dx:ASPxLabel ID="ASPxLabelEIkgs" runat="server" /></div>
    <div>ASPxLabelDAMkgs: <dx:ASPxLabel ID="ASPxLabelDAMkgs" runat="server" /></div>
    <div>ASPxLabelTLY: <dx:ASPxLabel ID="ASPxLabelTLY" runat="server" /></div>
    <div>ASPxLabelTL: <dx:ASPxLabel ID="ASPxLabelTL" runat="server" /></div>
    <div>ASPxLabelViTri: <dx:ASPxLabel ID="ASPxLabelViTri" runat="server" /></div>
    <asp:Literal ID="LiteralTable" runat="server" />
</asp:Content>

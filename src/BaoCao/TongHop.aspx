<%@ Page Title="Tổng hợp" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="TongHop.aspx.cs" Inherits="IXROLIX.BaoCao.TongHop" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Tổng hợp</h2>
    <table><asp:Literal ID="ltrSOW" runat="server" /></table>
    <table><asp:Literal ID="ltrEAIA" runat="server" /></table>
    <table><asp:Literal ID="ltrECSAF" runat="server" /></table>
    <table><asp:Literal ID="ltrICSAF" runat="server" /></table>
    <table><asp:Literal ID="ltrEWH" runat="server" /></table>
    <table><asp:Literal ID="ltrES" runat="server" /></table>
    <table><asp:Literal ID="ltrEDYEAR" runat="server" /></table>
    <table><asp:Literal ID="ltrEDMONTH" runat="server" /></table>
</asp:Content>

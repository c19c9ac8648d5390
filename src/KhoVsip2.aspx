<%@ Page Title="KhoVsip2" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="KhoVsip2.aspx.cs" Inherits="IXROLIX.KhoVsip2" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
</asp:Content>

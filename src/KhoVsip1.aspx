<%@ Page Title="KhoVsip1" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="KhoVsip1.aspx.cs" Inherits="IXROLIX.KhoVsip1" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
</asp:Content>

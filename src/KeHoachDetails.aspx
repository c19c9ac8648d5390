<%@ Page Title="KeHoachDetails" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="KeHoachDetails.aspx.cs" Inherits="IXROLIX.KeHoachDetails" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
</asp:Content>

<%@ Page Title="KeHoachTraHang" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="KeHoachTraHang.aspx.cs" Inherits="IXROLIX.KeHoachTraHang" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
</asp:Content>

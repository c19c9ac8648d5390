<%@ Page Title="Bảng tin công việc" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="BangTin.aspx.cs" Inherits="IXROLIX.CongViec.BangTin" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Bảng tin công việc</h2>
</asp:Content>

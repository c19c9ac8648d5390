<%@ Page Title="Bảng tin chấm công" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="BangTin.aspx.cs" Inherits="IXROLIX.ChamCong.BangTin" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Bảng tin chấm công</h2>

</asp:Content>

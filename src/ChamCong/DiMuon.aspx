<%@ Page Title="Đi muộn" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="DiMuon.aspx.cs" Inherits="IXROLIX.ChamCong.DiMuon" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Đi muộn</h2>

</asp:Content>

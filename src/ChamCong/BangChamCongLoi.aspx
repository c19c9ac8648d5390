<%@ Page Title="Bảng chấm công lỗi" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="BangChamCongLoi.aspx.cs" Inherits="IXROLIX.ChamCong.BangChamCongLoi" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Bảng chấm công lỗi</h2>

</asp:Content>

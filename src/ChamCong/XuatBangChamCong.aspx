<%@ Page Title="Xuất bảng chấm công" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="XuatBangChamCong.aspx.cs" Inherits="IXROLIX.ChamCong.XuatBangChamCong" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Xuất bảng chấm công</h2>

</asp:Content>

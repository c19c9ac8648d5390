<%@ Page Title="Mã khách hàng" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QuanLyMaKhachHang.aspx.cs" Inherits="IXROLIX.Truck.QuanLyMaKhachHang" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Mã khách hàng</h2>
</asp:Content>

<%@ Page Title="Lịch làm việc" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QuanLyLichLamViec.aspx.cs" Inherits="IXROLIX.QuanLyLichLamViec" %>
<%@ Register Src="~/UC/ThongBao.ascx" TagPrefix="uc" TagName="ThongBao" %>
<%@ Register Src="~/UC/TrangThai.ascx" TagPrefix="uc" TagName="TrangThai" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <uc:ThongBao ID="ThongBao1" runat="server" />
    <uc:TrangThai ID="TrangThai1" runat="server" />
    <asp:Literal ID="ltrTieuDe" runat="server" />
    <table id="dimuon-count">
        <thead><tr><th>STT</th><th>Tên</th><th>Số lần</th><th>Tổng ngày</th><th>Tỷ lệ</th><th>Bộ phận</th><th>Nơi làm việc</th></tr></thead>
        <tbody><asp:Literal ID="ltrCount" runat="server" /></tbody>
    </table>
    <table id="dimuon-list">
        <thead><tr><th>Ngày</th><th>Giờ</th><th>Tháng</th></tr></thead>
        <tbody><asp:Literal ID="ltrListDS" runat="server" /></tbody>
    </table>
    <table id="dimuon-tongngay"><tbody><asp:Literal ID="ltrTongNgay" runat="server" /></tbody></table>
</asp:Content>

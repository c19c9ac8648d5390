<%@ Page Title="Bảng chấm công" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="BangChamCong.aspx.cs" Inherits="IXROLIX.BangChamCong" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Bảng chấm công</h2>
    <asp:Literal ID="ltrNVSaiCong" runat="server" />
    <table id="dscong">
        <tr><th>Mã NV</th><th>Tên nhân viên</th><th>Ngày</th><th>Vào</th><th>Ra</th><th>Ca ngày</th><th>Ca đêm</th><th>Bộ phận</th><th>Nơi làm việc</th></tr>
        <asp:Literal ID="ltrDscong" runat="server" />
    </table>
    <div id="myModal">
        <table>
            <tr><th>STT</th><th>Tên nhân viên</th><th>Ngày chấm sai</th><th>Ca ngày</th><th>Ca đêm</th><th>Lý do</th><th></th></tr>
            <asp:Literal ID="ltrDSNVSAICONG" runat="server" />
        </table>
    </div>
</asp:Content>

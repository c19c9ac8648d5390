<%@ Page Title="Danh sách DNN" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="DanhSachDNN.aspx.cs" Inherits="IXROLIX.DanhSachDNN" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.XtraReports.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2 id="txtDSDNN" runat="server">DANH SÁCH DNN</h2>
    <input type="button" id="iDNNKC" runat="server" value="DNN khác chỗ" />
    <input type="button" id="iDNNKM" runat="server" value="DNN khác mã" />
    <input type="button" id="iTCDL" runat="server" value="Tra cứu đại lý" />
    <p><asp:Literal ID="LiteralTinh" runat="server" /></p>
    <table border="1">
        <tr>
            <td>STT</td>
            <td id="thSoShippment" runat="server">SHIPMENT</td>
            <td id="thModel" runat="server">MODEL</td>
            <td id="thDNN" runat="server">DNN</td>
            <td id="thKienSo" runat="server">KIỆN SỐ</td>
            <td id="thSoKien" runat="server">SỐ KIỆN</td>
            <td id="thTrongLuong" runat="server">TRỌNG LƯỢNG</td>
            <td id="thKichThuoc" runat="server">KÍCH THƯỚC</td>
            <td id="thViTri" runat="server">VỊ TRÍ</td>
            <td id="thSoKhoi" runat="server">SỐ KHỐI</td>
            <td id="thNgayNhap" runat="server">NGÀY NHẬP</td>
            <td id="thGioNhap" runat="server">GIỜ NHẬP</td>
            <td>FWD</td>
            <td id="thGhiChuDNN" runat="server">GHI CHÚ</td>
        </tr>
        <asp:Literal ID="LiteralDSDNN" runat="server" />
    </table>
    <dx:ASPxDocumentViewer ID="ASPxDocumentViewer1" runat="server" />
</asp:Content>

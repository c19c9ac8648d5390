<%@ Page Title="Chấm công nhân viên" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="BCCwU.aspx.cs" Inherits="IXROLIX.BCCwU" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Chấm công nhân viên</h2>
    <asp:Label ID="lblUID" runat="server" />
    <table>
        <tr><td>Mã NV</td><td><asp:Label ID="lblNVID" runat="server" /></td><td>Tên</td><td><asp:Label ID="lblTenNV" runat="server" /></td></tr>
        <tr><td>Phòng</td><td><asp:Label ID="lblPhong" runat="server" /></td><td>Giới tính</td><td><asp:Label ID="lblSex" runat="server" /></td></tr>
        <tr><td>Ngày sinh</td><td><asp:Label ID="lblDoB" runat="server" /></td><td>Chức danh</td><td><asp:Label ID="lblChucDanh" runat="server" /></td></tr>
        <tr><td>SĐT</td><td><asp:Label ID="lblSDT" runat="server" /></td><td>Ghi chú</td><td><asp:Label ID="lblGhiChu" runat="server" /></td></tr>
    </table>
    <asp:DropDownList ID="ddlDSCCKhac" runat="server" />
    <asp:Button ID="btnChonThang" runat="server" Text="Chọn tháng" OnClick="btnChonThang_Click" />
    <table id="cong">
        <tr><th>STT</th><th>Ngày</th><th>Giờ đến</th><th>Giờ về</th><th>Ngày</th><th>Đêm</th><th>Tổng</th><th>Ghi chú</th></tr>
        <asp:Literal ID="LiteralCCwU" runat="server" />
    </table>
    <table id="dscong">
        <tr><th>Ngày</th><th>Giờ</th><th>Vào/Ra</th><th></th></tr>
        <asp:Literal ID="LiteralDSCCwU" runat="server" />
    </table>
    <dx:ASPxPopupControl ID="popupdelete" runat="server">
        <asp:TextBox ID="txtdelGetIOID" runat="server" />
        <asp:DropDownList ID="ddlIO" runat="server">
            <asp:ListItem Value="0" Text="Vào" />
            <asp:ListItem Value="1" Text="Ra" />
        </asp:DropDownList>
        <asp:Button ID="btnSua" runat="server" Text="Sửa" OnClick="btnSua_Click" />
        <asp:Button ID="btnXoa" runat="server" Text="Xóa" OnClick="btnXoa_Click" />
        <asp:Button ID="btnHuyXoa" runat="server" Text="Hủy" OnClick="btnHuyXoa_Click" />
    </dx:ASPxPopupControl>
    <dx:ASPxPopupControl ID="popupthemcc" runat="server">
        <asp:DropDownList ID="ddlThemCC" runat="server">
            <asp:ListItem Value="0" Text="Vào" />
            <asp:ListItem Value="1" Text="Ra" />
        </asp:DropDownList>
        <asp:TextBox ID="txtNgay" runat="server" />
        <asp:TextBox ID="txtGio" runat="server" />
        <asp:Button ID="btnThem" runat="server" Text="Thêm" OnClick="btnThem_Click" />
        <asp:Button ID="btnHuyThem" runat="server" Text="Hủy" OnClick="btnHuyThem_Click" />
    </dx:ASPxPopupControl>
</asp:Content>

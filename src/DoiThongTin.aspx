<%@ Page Title="Đổi thông tin" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="DoiThongTin.aspx.cs" Inherits="IXROLIX.DoiThongTin" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h1>Đổi thông tin</h1>
    <div>
        <asp:TextBox ID="txtID" runat="server" ReadOnly="true" />
        <asp:TextBox ID="txtMaNhanVien" runat="server" ReadOnly="true" placeholder="Mã nhân viên" />
        <asp:TextBox ID="txtTenTaiKhoan" runat="server" ReadOnly="true" placeholder="Tài khoản" />
        <asp:TextBox ID="txtTenNhanVien" runat="server" placeholder="Tên nhân viên" />
        <asp:TextBox ID="txtMatKhauMoi" runat="server" TextMode="Password" placeholder="Mật khẩu mới" />
        <asp:TextBox ID="txtXacNhanMatKhauMoi" runat="server" TextMode="Password" placeholder="Xác nhận mật khẩu mới" />
        <asp:LinkButton ID="lbThayDoi" runat="server" Text="Thay đổi" OnClick="lbThayDoi_Click" />
        <asp:LinkButton ID="lbHuy" runat="server" Text="Hủy" OnClick="lbHuy_Click" />
    </div>
</asp:Content>

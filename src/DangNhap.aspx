<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DangNhap.aspx.cs" Inherits="IXROLIX.DangNhap" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>Đăng nhập</title>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <asp:TextBox ID="taikhoan" runat="server" placeholder="Tài khoản" />
            <asp:TextBox ID="matkhau" runat="server" TextMode="Password" placeholder="Mật khẩu" />
            <asp:CheckBox ID="cbRememberMe" runat="server" Text="Ghi nhớ" />
            <asp:Button ID="btnDangNhap" runat="server" Text="Đăng nhập" OnClick="btnDangNhap_Click" />
            <asp:Label ID="lbAlert" runat="server" />
        </div>
    </form>
</body>
</html>

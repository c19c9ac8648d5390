<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="PopupTTHX.ascx.cs" Inherits="IXROLIX.Control.PopupTTHX" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<dx:ASPxPopupControl ID="ASPxPopupControl1" runat="server">
    <asp:TextBox ID="txtMAWB" runat="server" />
    <asp:Label ID="Label1" runat="server" Text="Đã giao hàng" />
    <asp:CheckBox ID="ckbDaGiaoHang" runat="server" />
    <asp:TextBox ID="txtNgayGiaoHang" runat="server" />
    <asp:TextBox ID="txtGioGiaoHang" runat="server" />
    <asp:Label ID="Label2" runat="server" Text="Đã giao DOC" />
    <asp:CheckBox ID="ckbDaGiaoDOC" runat="server" />
    <asp:TextBox ID="txtNgayGiaoDOC" runat="server" />
    <asp:TextBox ID="txtGioGiaoDOC" runat="server" />
    <asp:Button ID="btncapnhat" runat="server" Text="Cập nhật" OnClick="btncapnhat_Click" />
</dx:ASPxPopupControl>

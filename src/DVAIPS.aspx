<%@ Page Title="DV AIPS" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="DVAIPS.aspx.cs" Inherits="IXROLIX.DVAIPS" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>DV AIPS</h2>
    <asp:TextBox ID="txtDVAIPSID" runat="server" />
    Biển kiểm soát <asp:TextBox ID="txtBienKiemSoat" runat="server" />
    Thời gian yêu cầu <asp:TextBox ID="txtThoiGianYeuCau" runat="server" /> <asp:TextBox ID="txtThoiGianYeuCauTime" runat="server" />
    Thời gian xe đến <asp:TextBox ID="txtThoiGianXeDen" runat="server" /> <asp:TextBox ID="txtThoiGianXeDenTime" runat="server" />
    Lý do <asp:DropDownList ID="ddlLyDo" runat="server">
        <asp:ListItem Value="1" Text="Giao hàng" />
        <asp:ListItem Value="2" Text="Nhận hàng" />
        <asp:ListItem Value="3" Text="Khác" />
    </asp:DropDownList>
    Cán bộ <asp:DropDownList ID="ddlCanBo" runat="server">
        <asp:ListItem Value="1" Text="Cán bộ 1" />
        <asp:ListItem Value="2" Text="Cán bộ 2" />
        <asp:ListItem Value="3" Text="Cán bộ 3" />
    </asp:DropDownList>
    Ghi chú <asp:TextBox ID="txtGhiChu" runat="server" />
    <asp:Button ID="btnThem" runat="server" Text="Thêm" OnClick="btnThem_Click" />
    <asp:Button ID="btnCapNhat" runat="server" Text="Cập nhật" OnClick="btnCapNhat_Click" />
    <table>
        <tr><th>STT</th><th>Biển kiểm soát</th><th>Thời gian yêu cầu</th><th>Thời gian xe đến</th><th>Lý do</th><th>Cán bộ</th><th>Thời gian chờ</th><th>Ghi chú</th><th></th><th></th></tr>
        <asp:Literal ID="ltrDVAIPS" runat="server" />
    </table>
    <dx:ASPxPopupControl ID="popupxoa" runat="server">
        <asp:Button ID="btnXoaBKS" runat="server" Text="Xóa" OnClick="btnXoaBKS_Click" />
    </dx:ASPxPopupControl>
</asp:Content>

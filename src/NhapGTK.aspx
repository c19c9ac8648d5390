<%@ Page Title="Nhập giờ tờ khai" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="NhapGTK.aspx.cs" Inherits="IXROLIX.NhapGTK" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:TextBox ID="txt1" runat="server" />
    <asp:TextBox ID="txt3" runat="server" />
    <asp:TextBox ID="txt2" runat="server" TextMode="MultiLine" />
    <asp:Button ID="btnLuu" runat="server" Text="Lưu" OnClick="btnLuu_Click" />
    <asp:TextBox ID="txtTuNgay" runat="server" />
    <asp:TextBox ID="txtDenNgay" runat="server" />
    <asp:Button ID="btnXem" runat="server" Text="Xem" OnClick="btnXem_Click" />
    <table border="1"><asp:Literal ID="LiteralTable" runat="server" /></table>
    <dx:ASPxPopupControl ID="popuptk" runat="server">
        <dx:ASPxPanel ID="Panel1" runat="server">
            <asp:TextBox ID="txtCDID" runat="server" />
            <asp:Label ID="lblDNN" runat="server" />
            <asp:TextBox ID="txtNgayTK" runat="server" />
            <asp:TextBox ID="txtGioTK" runat="server" />
            <asp:Button ID="btnCapNhat" runat="server" Text="Cập nhật" OnClick="btnCapNhat_Click" />
            <asp:Button ID="btnDel" runat="server" Text="Xóa" OnClick="btnDel_Click" />
        </dx:ASPxPanel>
    </dx:ASPxPopupControl>
</asp:Content>

<%@ Page Title="Kiểm soát hàng soi chiếu" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="KiemSoatHSC.aspx.cs" Inherits="IXROLIX.KiemSoatHSC" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:TextBox ID="txtNhapDNN" runat="server" />
    <asp:Button ID="btnNhapDNN" runat="server" Text="Nhập" OnClick="btnNhapDNN_Click" />
    <h3><asp:Literal ID="ltrTenBaoCao" runat="server" /></h3>
    <table border="1"><asp:Literal ID="ltrNhapDNN" runat="server" /></table>
</asp:Content>

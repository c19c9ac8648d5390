<%@ Page Title="Truy vấn invoice" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="TruyVanInvoice.aspx.cs" Inherits="IXROLIX.TruyVanInvoice" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Truy vấn invoice</h2>
    <asp:Literal ID="ltrTrial" runat="server" />
    <dx:ASPxMemo ID="txtListDanhSachDNN" runat="server" />
    <asp:Button ID="btnTruyVan" runat="server" Text="Truy vấn" OnClick="btnTruyVan_Click" />
    <table>
        <tr>
            <th id="thSoShippment" runat="server">Số shipment</th>
            <th id="thModel" runat="server">Model</th>
            <th id="thDNN" runat="server">DNN</th>
            <th id="thKienSo" runat="server">Kiện số</th>
            <th id="thSoKien" runat="server">Số kiện</th>
            <th id="thTrongLuong" runat="server">Trọng lượng</th>
            <th id="thKichThuoc" runat="server">Kích thước</th>
            <th id="thViTri" runat="server">Vị trí</th>
        </tr>
        <asp:Literal ID="ltrTVDNN" runat="server" />
    </table>
</asp:Content>

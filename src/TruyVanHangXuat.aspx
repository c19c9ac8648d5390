<%@ Page Title="Truy vấn hàng xuất" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="TruyVanHangXuat.aspx.cs" Inherits="IXROLIX.TruyVanHangXuat" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Truy vấn hàng xuất</h2>
    <dx:ASPxTextBox ID="ASPxtxtSoMaWB" runat="server" />
    <asp:Button ID="btnLoc" runat="server" Text="Lọc" OnClick="ASPxbtnLoc_Click" />
    <dx:ASPxGridView ID="ASPxGridViewTVHX" runat="server" OnCustomCallback="ASPxGridViewTVHX_CustomCallback">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="HAWB" />
            <dx:GridViewDataTextColumn FieldName="SoDNN" />
            <dx:GridViewDataTextColumn FieldName="KichThuoc" />
            <dx:GridViewDataTextColumn FieldName="SoKien" />
            <dx:GridViewDataTextColumn FieldName="TrongLuong" />
            <dx:GridViewDataTextColumn FieldName="ViTri" />
        </Columns>
    </dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceTVHX" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT c.SoHAWB AS HAWB, c.SoDNN, c.KichThuoc, c.SoKien, c.TrongLuong, c.ViTri FROM CanDim c WHERE c.SoMaWB = @SoMaWB ORDER BY c.SoHAWB, c.Id">
        <SelectParameters><asp:SessionParameter Name="SoMaWB" SessionField="tvsomawb" Type="String" /></SelectParameters>
    </asp:SqlDataSource>
    <asp:SqlDataSource ID="SqlDataSourceCTTVHX" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>" SelectCommand="WebCTTruyVanHangXuat" SelectCommandType="StoredProcedure">
        <SelectParameters><asp:SessionParameter Name="tvsomawb" SessionField="tvsomawb" Type="String" /></SelectParameters>
    </asp:SqlDataSource>
    <table>
        <tr><td><dx:ASPxLabel ID="ASPxLabel5" runat="server" Text="Số MAWB" /></td><td><dx:ASPxTextBox ID="ASPxTextBox5" runat="server" /></td></tr>
        <tr><td><dx:ASPxLabel ID="ASPxLabel6" runat="server" Text="Điểm đến" /></td><td><dx:ASPxTextBox ID="ASPxTextBox6" runat="server" /></td></tr>
        <tr><td><dx:ASPxLabel ID="ASPxLabel7" runat="server" Text="Đại lý" /></td><td><dx:ASPxTextBox ID="ASPxTextBox7" runat="server" /></td></tr>
        <tr><td><dx:ASPxLabel ID="ASPxLabel8" runat="server" Text="Ngày nhận" /></td><td><dx:ASPxTextBox ID="ASPxTextBox8" runat="server" /></td></tr>
        <tr><td><dx:ASPxLabel ID="ASPxLabel9" runat="server" Text="" /></td><td><dx:ASPxTextBox ID="ASPxTextBox9" runat="server" /></td></tr>
        <tr><td><dx:ASPxLabel ID="ASPxLabel10" runat="server" Text="" /></td><td><dx:ASPxTextBox ID="ASPxTextBox10" runat="server" /></td></tr>
        <tr><td><dx:ASPxLabel ID="ASPxLabel11" runat="server" Text="" /></td><td><dx:ASPxTextBox ID="ASPxTextBox11" runat="server" /></td></tr>
        <tr><td><dx:ASPxLabel ID="ASPxLabel12" runat="server" Text="" /></td><td><dx:ASPxTextBox ID="ASPxTextBox12" runat="server" /></td></tr>
        <tr><td><dx:ASPxLabel ID="ASPxLabel13" runat="server" Text="" /></td><td><dx:ASPxTextBox ID="ASPxTextBox13" runat="server" /></td></tr>
        <tr><td><dx:ASPxLabel ID="ASPxLabel14" runat="server" Text="" /></td><td><dx:ASPxTextBox ID="ASPxTextBox14" runat="server" /></td></tr>
        <tr><td><dx:ASPxLabel ID="ASPxLabel15" runat="server" Text="" /></td><td><dx:ASPxTextBox ID="ASPxTextBox15" runat="server" /></td></tr>
        <tr><td><dx:ASPxLabel ID="ASPxLabel16" runat="server" Text="" /></td><td><dx:ASPxTextBox ID="ASPxTextBox16" runat="server" /></td></tr>
        <tr><td><dx:ASPxLabel ID="ASPxLabel17" runat="server" Text="" /></td><td><dx:ASPxTextBox ID="ASPxTextBox17" runat="server" /></td></tr>
        <tr><td><dx:ASPxLabel ID="ASPxLabel18" runat="server" Text="" /></td><td><dx:ASPxTextBox ID="ASPxTextBox18" runat="server" /></td></tr>
        <tr><td><dx:ASPxLabel ID="ASPxLabel19" runat="server" Text="Trạng thái" /></td><td></td></tr>
        <tr><td><dx:ASPxLabel ID="ASPxLabel20" runat="server" Text="" /></td><td><dx:ASPxTextBox ID="ASPxTextBox19" runat="server" /></td></tr>
        <tr><td><dx:ASPxLabel ID="ASPxLabel21" runat="server" Text="" /></td><td><dx:ASPxTextBox ID="ASPxTextBox20" runat="server" /></td></tr>
        <tr><td><dx:ASPxLabel ID="ASPxLabel22" runat="server" Text="" /></td><td><dx:ASPxTextBox ID="ASPxTextBox21" runat="server" /></td></tr>
        <tr><td><dx:ASPxLabel ID="ASPxLabel23" runat="server" Text="" /></td><td><dx:ASPxTextBox ID="ASPxTextBox22" runat="server" /></td></tr>
        <tr><td><dx:ASPxLabel ID="ASPxLabel24" runat="server" Text="" /></td><td><dx:ASPxTextBox ID="ASPxTextBox23" runat="server" /></td></tr>
    </table>
    <div id="tvhxav" runat="server">
    <table>
        <tr><td><dx:ASPxLabel ID="ASPxLabel25" runat="server" Text="" /></td><td><dx:ASPxTextBox ID="ASPxTextBox24" runat="server" /></td></tr>
        <tr><td><dx:ASPxLabel ID="ASPxLabel26" runat="server" Text="" /></td><td><dx:ASPxTextBox ID="ASPxTextBox25" runat="server" /></td></tr>
        <tr><td><dx:ASPxLabel ID="ASPxLabel27" runat="server" Text="" /></td><td><dx:ASPxTextBox ID="ASPxTextBox26" runat="server" /></td></tr>
        <tr><td><dx:ASPxLabel ID="ASPxLabel28" runat="server" Text="" /></td><td><dx:ASPxTextBox ID="ASPxTextBox27" runat="server" /></td></tr>
        <tr><td><dx:ASPxLabel ID="ASPxLabel29" runat="server" Text="Xuất" /></td><td></td></tr>
        <tr><td><dx:ASPxLabel ID="ASPxLabel30" runat="server" Text="" /></td><td><dx:ASPxTextBox ID="ASPxTextBox28" runat="server" /></td></tr>
        <tr><td><dx:ASPxLabel ID="ASPxLabel31" runat="server" Text="" /></td><td><dx:ASPxTextBox ID="ASPxTextBox29" runat="server" /></td></tr>
        <tr><td><dx:ASPxLabel ID="ASPxLabel32" runat="server" Text="" /></td><td><dx:ASPxTextBox ID="ASPxTextBox30" runat="server" /></td></tr>
        <tr><td><dx:ASPxLabel ID="ASPxLabel33" runat="server" Text="" /></td><td><dx:ASPxTextBox ID="ASPxTextBox31" runat="server" /></td></tr>
    </table>
    </div>
</asp:Content>

<%@ Page Title="QuanLyPhieuCan" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QuanLyPhieuCan.aspx.cs" Inherits="IXROLIX.QuanLyPhieuCan" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxGridView ID="ASPxGridViewQLPC" runat="server" DataSourceID="SqlDataSourcePhieuCan" KeyFieldName="SoMaWB" OnCustomCallback="ASPxGridViewQLPC_CustomCallback">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="SoMaWB" />
            <dx:GridViewDataTextColumn FieldName="NgayLamSLI" />
            <dx:GridViewDataTextColumn FieldName="SoKien" />
            <dx:GridViewDataTextColumn FieldName="TrongLuong" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxGridView ID="ASPxGridViewCTPC" runat="server" OnCustomCallback="ASPxGridViewCTPC_CustomCallback" />
    <asp:SqlDataSource ID="SqlDataSourcePhieuCan" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT SoMaWB, NgayLamSLI, SoKien, TrongLuong FROM PhieuCan ORDER BY SoMaWB" />
    <asp:SqlDataSource ID="SqlDataSourceCTPhieuCan" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT SoMaWB, STT, SoKien, TrongLuong, KichThuoc FROM CTPhieuCan WHERE SoMaWB = @SoMaWB ORDER BY STT">
        <SelectParameters>
            <asp:SessionParameter Name="SoMaWB" SessionField="SoMaWB" Type="String" />
        </SelectParameters>
    </asp:SqlDataSource>
</asp:Content>

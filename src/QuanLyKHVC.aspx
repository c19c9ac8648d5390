<%@ Page Title="Kế hoạch vận chuyển" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QuanLyKHVC_3.aspx.cs" Inherits="IXROLIX.QuanLyKHVC3" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <a id="iDSDNN" runat="server" href="/DanhSachDNN.aspx">Danh sách DNN</a>
    <a id="iTVDNN" runat="server" href="/Tool/TruyVanDNN.aspx">Truy vấn DNN</a>
    <a id="iTVHX" runat="server" href="/TruyVanHangXuat.aspx">Truy vấn hàng xuất</a>
    <a id="xemcanDim" runat="server" href="/XemCanDim.aspx">Xem cân DIM</a>
    <table border="1">
        <tr><td>Pcs</td><td><dx:ASPxLabel ID="ASPxLabelPcs" runat="server" /></td><td>Kgs</td><td><dx:ASPxLabel ID="ASPxLabelKgs" runat="server" /></td></tr>
        <tr><td>Skid</td><td><dx:ASPxLabel ID="ASPxLabelSkid" runat="server" /></td><td>Carton</td><td><dx:ASPxLabel ID="ASPxLabelCarton" runat="server" /></td></tr>
        <tr><td>MAWB</td><td><dx:ASPxLabel ID="ASPxLabelkt" runat="server" /></td><td></td><td><dx:ASPxLabel ID="ASPxLabel2" runat="server" /></td></tr>
        <tr><td>Exp pcs</td><td><dx:ASPxLabel ID="ASPxLabelexppcs" runat="server" /></td><td>Exp kgs</td><td><dx:ASPxLabel ID="ASPxLabelexpkgs" runat="server" /></td></tr>
        <tr><td>MAWB pcs</td><td><dx:ASPxLabel ID="ASPxLabelMAWBsk" runat="server" /></td><td>MAWB kgs</td><td><dx:ASPxLabel ID="ASPxLabelMAWBtl" runat="server" /></td></tr>
        <tr><td>Exp pcs (yesterday)</td><td><dx:ASPxLabel ID="ASPxLabelexpYpcs" runat="server" /></td><td>Exp kgs (yesterday)</td><td><dx:ASPxLabel ID="ASPxLabelexpYkgs" runat="server" /></td></tr>
        <tr><td>Pcs</td><td><dx:ASPxLabel ID="ASPxLabelSK" runat="server" /></td><td>Kgs</td><td><dx:ASPxLabel ID="ASPxLabelTL" runat="server" /></td></tr>
        <tr><td>Pcs (yesterday)</td><td><dx:ASPxLabel ID="ASPxLabelSKY" runat="server" /></td><td>Kgs (yesterday)</td><td><dx:ASPxLabel ID="ASPxLabelTLY" runat="server" /></td></tr>
    </table>
    <h3>Chưa tạo phiếu cân</h3>
    <dx:ASPxGridView ID="ASPxGridView6" runat="server" DataSourceID="SqlDataSourceHangChuaTaoPhieuCan" KeyFieldName="MAWB"><Columns>
        <dx:GridViewDataTextColumn FieldName="MAWB" />
        <dx:GridViewDataTextColumn FieldName="SoKien" />
        <dx:GridViewDataTextColumn FieldName="TrongLuong" />
        <dx:GridViewDataTextColumn FieldName="ChuyenBay" />
        <dx:GridViewDataTextColumn FieldName="NgayBay" />
        <dx:GridViewDataTextColumn FieldName="Dest" />
        <dx:GridViewDataTextColumn FieldName="FWD" />
    </Columns></dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceHangChuaTaoPhieuCan" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT h.mawb AS MAWB, h.pcs AS SoKien, h.gw AS TrongLuong, h.flightNo AS ChuyenBay, h.flightDateTime AS NgayBay, h.dest AS Dest, h.fwd AS FWD FROM HangXuat h WHERE h.TrangThai = 0 ORDER BY h.flightDateTime" />
    <h3>Đã tạo phiếu cân</h3>
    <dx:ASPxGridView ID="ASPxGridView21" runat="server" DataSourceID="SqlDataSourceHangDaTaoPhieuCan" KeyFieldName="MAWB"><Columns>
        <dx:GridViewDataTextColumn FieldName="MAWB" />
        <dx:GridViewDataTextColumn FieldName="SoKien" />
        <dx:GridViewDataTextColumn FieldName="TrongLuong" />
        <dx:GridViewDataTextColumn FieldName="ChuyenBay" />
        <dx:GridViewDataTextColumn FieldName="NgayBay" />
        <dx:GridViewDataTextColumn FieldName="Dest" />
        <dx:GridViewDataTextColumn FieldName="FWD" />
    </Columns></dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceHangDaTaoPhieuCan" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT h.mawb AS MAWB, h.pcs AS SoKien, h.gw AS TrongLuong, h.flightNo AS ChuyenBay, h.flightDateTime AS NgayBay, h.dest AS Dest, h.fwd AS FWD FROM HangXuat h WHERE h.TrangThai = 1 ORDER BY h.flightDateTime" />
    <h3>Đã duyệt phiếu cân</h3>
    <dx:ASPxGridView ID="ASPxGridView31" runat="server" DataSourceID="SqlDataSourceHangDaDuyetPhieuCan" KeyFieldName="MAWB"><Columns>
        <dx:GridViewDataTextColumn FieldName="MAWB" />
        <dx:GridViewDataTextColumn FieldName="SoKien" />
        <dx:GridViewDataTextColumn FieldName="TrongLuong" />
        <dx:GridViewDataTextColumn FieldName="ChuyenBay" />
        <dx:GridViewDataTextColumn FieldName="NgayBay" />
        <dx:GridViewDataTextColumn FieldName="Dest" />
        <dx:GridViewDataTextColumn FieldName="FWD" />
    </Columns></dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceHangDaDuyetPhieuCan" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT h.mawb AS MAWB, h.pcs AS SoKien, h.gw AS TrongLuong, h.flightNo AS ChuyenBay, h.flightDateTime AS NgayBay, h.dest AS Dest, h.fwd AS FWD FROM HangXuat h WHERE h.TrangThai = 2 ORDER BY h.flightDateTime" />
    <h3>Đã ghép xe</h3>
    <dx:ASPxGridView ID="ASPxGridView41" runat="server" DataSourceID="SqlDataSourceHangDaGhepXe" KeyFieldName="MAWB"><Columns>
        <dx:GridViewDataTextColumn FieldName="MAWB" />
        <dx:GridViewDataTextColumn FieldName="SoKien" />
        <dx:GridViewDataTextColumn FieldName="TrongLuong" />
        <dx:GridViewDataTextColumn FieldName="ChuyenBay" />
        <dx:GridViewDataTextColumn FieldName="NgayBay" />
        <dx:GridViewDataTextColumn FieldName="Dest" />
        <dx:GridViewDataTextColumn FieldName="FWD" />
    </Columns></dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceHangDaGhepXe" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT h.mawb AS MAWB, h.pcs AS SoKien, h.gw AS TrongLuong, h.flightNo AS ChuyenBay, h.flightDateTime AS NgayBay, h.dest AS Dest, h.fwd AS FWD FROM HangXuat h WHERE h.TrangThai = 3 ORDER BY h.flightDateTime" />
    <h3>Đang chạy trên đường</h3>
    <dx:ASPxGridView ID="ASPxGridView51" runat="server" DataSourceID="SqlDataSourceHangDaChayTrenDuong" KeyFieldName="MAWB"><Columns>
        <dx:GridViewDataTextColumn FieldName="MAWB" />
        <dx:GridViewDataTextColumn FieldName="SoKien" />
        <dx:GridViewDataTextColumn FieldName="TrongLuong" />
        <dx:GridViewDataTextColumn FieldName="ChuyenBay" />
        <dx:GridViewDataTextColumn FieldName="NgayBay" />
        <dx:GridViewDataTextColumn FieldName="Dest" />
        <dx:GridViewDataTextColumn FieldName="FWD" />
    </Columns></dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceHangDaChayTrenDuong" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT h.mawb AS MAWB, h.pcs AS SoKien, h.gw AS TrongLuong, h.flightNo AS ChuyenBay, h.flightDateTime AS NgayBay, h.dest AS Dest, h.fwd AS FWD FROM HangXuat h WHERE h.TrangThai = 4 ORDER BY h.flightDateTime" />
    <h3>Đã đến sân bay</h3>
    <dx:ASPxGridView ID="ASPxGridView7" runat="server" DataSourceID="SqlDataSourceHangDaDenSanBay" KeyFieldName="MAWB"><Columns>
        <dx:GridViewDataTextColumn FieldName="MAWB" />
        <dx:GridViewDataTextColumn FieldName="SoKien" />
        <dx:GridViewDataTextColumn FieldName="TrongLuong" />
        <dx:GridViewDataTextColumn FieldName="ChuyenBay" />
        <dx:GridViewDataTextColumn FieldName="NgayBay" />
        <dx:GridViewDataTextColumn FieldName="Dest" />
        <dx:GridViewDataTextColumn FieldName="FWD" />
    </Columns></dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceHangDaDenSanBay" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT h.mawb AS MAWB, h.pcs AS SoKien, h.gw AS TrongLuong, h.flightNo AS ChuyenBay, h.flightDateTime AS NgayBay, h.dest AS Dest, h.fwd AS FWD FROM HangXuat h WHERE h.TrangThai = 5 ORDER BY h.flightDateTime" />
    <h3>Đã giao xong</h3>
    <dx:ASPxGridView ID="ASPxGridView5" runat="server" DataSourceID="SqlDataSourceHangDaGiaoXong" KeyFieldName="MAWB"><Columns>
        <dx:GridViewDataTextColumn FieldName="MAWB" />
        <dx:GridViewDataTextColumn FieldName="SoKien" />
        <dx:GridViewDataTextColumn FieldName="TrongLuong" />
        <dx:GridViewDataTextColumn FieldName="ChuyenBay" />
        <dx:GridViewDataTextColumn FieldName="NgayBay" />
        <dx:GridViewDataTextColumn FieldName="Dest" />
        <dx:GridViewDataTextColumn FieldName="FWD" />
    </Columns></dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceHangDaGiaoXong" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT h.mawb AS MAWB, h.pcs AS SoKien, h.gw AS TrongLuong, h.flightNo AS ChuyenBay, h.flightDateTime AS NgayBay, h.dest AS Dest, h.fwd AS FWD FROM HangXuat h WHERE h.TrangThai = 6 ORDER BY h.flightDateTime" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" DataSourceID="SqlDataSourceQLKHVC" KeyFieldName="MAWB"
        OnBeforePerformDataSelect="ASPxGridView1_BeforePerformDataSelect" OnCustomButtonCallback="grid1_CustomButtonCallback">
        <Columns>
            <dx:GridViewCommandColumn>
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="BtnEdit" Text="Sửa" />
                    <dx:GridViewCommandColumnCustomButton ID="BtnPrint" Text="In" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="MAWB" />
            <dx:GridViewDataTextColumn FieldName="FLTNO" />
            <dx:GridViewDataTextColumn FieldName="FLTDATE" />
            <dx:GridViewDataTextColumn FieldName="DEST" />
            <dx:GridViewDataTextColumn FieldName="FWD" />
        </Columns>
        <Templates>
            <DetailRow>
                <dx:ASPxGridView ID="ASPxGridView2" runat="server" DataSourceID="SqlDataSourceCTKHVC"
                    OnBeforePerformDataSelect="ASPxGridView2_BeforePerformDataSelect"
                    OnCustomUnboundColumnData="ASPxGridView2_CustomUnboundColumnData"
                    OnCustomColumnDisplayText="ASPxGridView2_CustomColumnDisplayText">
                    <Columns>
                        <dx:GridViewDataTextColumn Caption="No." FieldName="STT" />
                        <dx:GridViewDataTextColumn FieldName="HAWB" />
                        <dx:GridViewDataTextColumn FieldName="DNN" />
                        <dx:GridViewDataTextColumn FieldName="ESTPLT" />
                    </Columns>
                </dx:ASPxGridView>
            </DetailRow>
        </Templates>
    </dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceQLKHVC" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT k.MAWB, MIN(k.FLTNO) AS FLTNO, MIN(k.FLTDATE) AS FLTDATE, MIN(k.DEST) AS DEST, MIN(k.FWD) AS FWD FROM WebKHVC k GROUP BY k.MAWB ORDER BY k.MAWB" />
    <asp:SqlDataSource ID="SqlDataSourceCTKHVC" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT k.HAWB, k.DNN, k.ESTPLT FROM WebKHVC k WHERE k.MAWB = @MAWB ORDER BY k.ID">
        <SelectParameters><asp:SessionParameter Name="MAWB" SessionField="CTMAWB" Type="String" /></SelectParameters>
    </asp:SqlDataSource>
</asp:Content>

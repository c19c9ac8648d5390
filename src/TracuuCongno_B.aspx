<%@ Page Title="Tra cứu hàng xuất" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="TracuuCongno_B.aspx.cs" Inherits="IXROLIX.QuanLyKHVC" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Tra cứu hàng xuất</h2>
    <div>
        <a id="iDSDNN" runat="server" href="~/DanhSachDNN.aspx">Danh sách DNN</a>
        <a id="iInvoice" runat="server" href="~/TruyVanInvoice.aspx">Invoice</a>
        <a id="iTVDNN" runat="server" href="~/TraCuuDNN.aspx">Truy vấn DNN</a>
        <a id="iNDL" runat="server" href="~/NhapDaiLy.aspx">Nhập đại lý</a>
        <a id="iTVHX" runat="server" href="~/TruyVanHangXuat.aspx">Truy vấn hàng xuất</a>
        <a id="iNGTK" runat="server" href="~/NhapGTK.aspx">Nhập GTK</a>
        <a id="iInputEcel" runat="server" href="~/InputExcel.aspx">Nhập Excel</a>
        <a id="xemcanDim" runat="server" href="~/XemCanDim.aspx">Xem cân DIM</a>
    </div>
    <table>
        <tr><td>Trong kho (pcs / kgs / skid / carton / khối)</td><td><dx:ASPxLabel ID="ASPxLabelPcs" runat="server" /> / <dx:ASPxLabel ID="ASPxLabelKgs" runat="server" /> / <dx:ASPxLabel ID="ASPxLabelSkid" runat="server" /> / <dx:ASPxLabel ID="ASPxLabelCarton" runat="server" /> / <dx:ASPxLabel ID="ASPxLabelkt" runat="server" /></td></tr>
        <tr><td>Xuất hôm nay (pcs / kgs)</td><td><dx:ASPxLabel ID="ASPxLabelexppcs" runat="server" /> / <dx:ASPxLabel ID="ASPxLabelexpkgs" runat="server" /></td></tr>
        <tr><td>Sẵn sàng trên MAWB (pcs / kgs)</td><td><dx:ASPxLabel ID="ASPxLabelMAWBsk" runat="server" /> / <dx:ASPxLabel ID="ASPxLabelMAWBtl" runat="server" /></td></tr>
        <tr><td>Xuất hôm qua (pcs / kgs)</td><td><dx:ASPxLabel ID="ASPxLabelexpYpcs" runat="server" /> / <dx:ASPxLabel ID="ASPxLabelexpYkgs" runat="server" /></td></tr>
        <tr><td>Nhận hôm nay (pcs / kgs)</td><td><dx:ASPxLabel ID="ASPxLabelSK" runat="server" /> / <dx:ASPxLabel ID="ASPxLabelTL" runat="server" /></td></tr>
        <tr><td>Nhận hôm qua (pcs / kgs)</td><td><dx:ASPxLabel ID="ASPxLabelSKY" runat="server" /> / <dx:ASPxLabel ID="ASPxLabelTLY" runat="server" /><dx:ASPxLabel ID="ASPxLabel2" runat="server" /></td></tr>
    </table>
    <h3>MAWB</h3>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" DataSourceID="SqlDataSourceMAWB" KeyFieldName="mawb" OnBeforePerformDataSelect="ASPxGridView1_BeforePerformDataSelect">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="mawb" Caption="MAWB" />
            <dx:GridViewDataTextColumn FieldName="pcs" Caption="Pcs" />
            <dx:GridViewDataTextColumn FieldName="gw" Caption="Kgs" />
            <dx:GridViewDataTextColumn FieldName="flightNo" Caption="Flight" />
            <dx:GridViewDataTextColumn FieldName="FWD" Caption="FWD" />
        </Columns>
        <Templates>
            <DetailRow>
                <dx:ASPxGridView ID="ASPxGridView2" runat="server" DataSourceID="SqlDataSourceCTMAWB" OnBeforePerformDataSelect="ASPxGridView2_BeforePerformDataSelect" OnCustomUnboundColumnData="ASPxGridView2_CustomUnboundColumnData" OnCustomColumnDisplayText="ASPxGridView2_CustomColumnDisplayText">
                    <Columns>
                        <dx:GridViewDataTextColumn FieldName="STT" Caption="No." />
                        <dx:GridViewDataTextColumn FieldName="SoHAWB" Caption="HAWB" />
                        <dx:GridViewDataTextColumn FieldName="SoKien" Caption="Pcs" />
                        <dx:GridViewDataTextColumn FieldName="TrongLuong" Caption="Kgs" />
                    </Columns>
                </dx:ASPxGridView>
            </DetailRow>
        </Templates>
    </dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceMAWB" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>" SelectCommand="SELECT mawb, pcs, gw, flightNo, flightDateTime, fwd AS FWD FROM HangXuat WHERE fwd = @fwd ORDER BY flightDateTime">
        <SelectParameters><asp:SessionParameter Name="fwd" SessionField="WUGroupName" Type="String" /></SelectParameters>
    </asp:SqlDataSource>
    <asp:SqlDataSource ID="SqlDataSourceCTMAWB" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>" SelectCommand="SELECT SoHAWB, SoKien, TrongLuong FROM HangXuat_HAWB WHERE SoMaWB = @mawb">
        <SelectParameters><asp:SessionParameter Name="mawb" SessionField="CTMAWB" Type="String" /></SelectParameters>
    </asp:SqlDataSource>
    <dx:ASPxGridView ID="grid1" runat="server" DataSourceID="SqlDataSourceMAWB" KeyFieldName="mawb" OnCustomButtonCallback="grid1_CustomButtonCallback">
        <Columns>
            <dx:GridViewCommandColumn>
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="BtnEdit" Text="Sửa" />
                    <dx:GridViewCommandColumnCustomButton ID="BtnPrint" Text="In" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="mawb" Caption="MAWB" />
        </Columns>
    </dx:ASPxGridView>
    <h3>Hàng chưa tạo phiếu cân</h3>
    <dx:ASPxGridView ID="ASPxGridView6" runat="server" DataSourceID="SqlDataSourceHangChuaTaoPhieuCan" KeyFieldName="mawb">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="mawb" Caption="MAWB" />
            <dx:GridViewDataTextColumn FieldName="pcs" Caption="Pcs" />
            <dx:GridViewDataTextColumn FieldName="gw" Caption="Kgs" />
            <dx:GridViewDataTextColumn FieldName="flightNo" Caption="Flight" />
            <dx:GridViewDataTextColumn FieldName="FWD" Caption="FWD" />
        </Columns>
    </dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceHangChuaTaoPhieuCan" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>" SelectCommand="SELECT mawb, pcs, gw, flightNo, flightDateTime, fwd AS FWD FROM HangXuat WHERE TrangThai = 0 ORDER BY flightDateTime" />
    <h3>Hàng đã tạo phiếu cân</h3>
    <dx:ASPxGridView ID="ASPxGridView21" runat="server" DataSourceID="SqlDataSourceHangDaTaoPhieuCan" KeyFieldName="mawb">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="mawb" Caption="MAWB" />
            <dx:GridViewDataTextColumn FieldName="pcs" Caption="Pcs" />
            <dx:GridViewDataTextColumn FieldName="gw" Caption="Kgs" />
            <dx:GridViewDataTextColumn FieldName="flightNo" Caption="Flight" />
            <dx:GridViewDataTextColumn FieldName="FWD" Caption="FWD" />
        </Columns>
    </dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceHangDaTaoPhieuCan" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>" SelectCommand="SELECT mawb, pcs, gw, flightNo, flightDateTime, fwd AS FWD FROM HangXuat WHERE TrangThai = 1 ORDER BY flightDateTime" />
    <h3>Hàng đã duyệt phiếu cân</h3>
    <dx:ASPxGridView ID="ASPxGridView31" runat="server" DataSourceID="SqlDataSourceHangDaDuyetPhieuCan" KeyFieldName="mawb">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="mawb" Caption="MAWB" />
            <dx:GridViewDataTextColumn FieldName="pcs" Caption="Pcs" />
            <dx:GridViewDataTextColumn FieldName="gw" Caption="Kgs" />
            <dx:GridViewDataTextColumn FieldName="flightNo" Caption="Flight" />
            <dx:GridViewDataTextColumn FieldName="FWD" Caption="FWD" />
        </Columns>
    </dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceHangDaDuyetPhieuCan" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>" SelectCommand="SELECT mawb, pcs, gw, flightNo, flightDateTime, fwd AS FWD FROM HangXuat WHERE TrangThai = 2 ORDER BY flightDateTime" />
    <h3>Hàng đã ghép xe</h3>
    <dx:ASPxGridView ID="ASPxGridView41" runat="server" DataSourceID="SqlDataSourceHangDaGhepXe" KeyFieldName="mawb">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="mawb" Caption="MAWB" />
            <dx:GridViewDataTextColumn FieldName="pcs" Caption="Pcs" />
            <dx:GridViewDataTextColumn FieldName="gw" Caption="Kgs" />
            <dx:GridViewDataTextColumn FieldName="flightNo" Caption="Flight" />
            <dx:GridViewDataTextColumn FieldName="FWD" Caption="FWD" />
        </Columns>
    </dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceHangDaGhepXe" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>" SelectCommand="SELECT mawb, pcs, gw, flightNo, flightDateTime, fwd AS FWD FROM HangXuat WHERE TrangThai = 3 ORDER BY flightDateTime" />
    <h3>Hàng đang chạy trên đường</h3>
    <dx:ASPxGridView ID="ASPxGridView51" runat="server" DataSourceID="SqlDataSourceHangDaChayTrenDuong" KeyFieldName="mawb">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="mawb" Caption="MAWB" />
            <dx:GridViewDataTextColumn FieldName="pcs" Caption="Pcs" />
            <dx:GridViewDataTextColumn FieldName="gw" Caption="Kgs" />
            <dx:GridViewDataTextColumn FieldName="flightNo" Caption="Flight" />
            <dx:GridViewDataTextColumn FieldName="FWD" Caption="FWD" />
        </Columns>
    </dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceHangDaChayTrenDuong" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>" SelectCommand="SELECT mawb, pcs, gw, flightNo, flightDateTime, fwd AS FWD FROM HangXuat WHERE TrangThai = 4 ORDER BY flightDateTime" />
    <h3>Hàng đã đến sân bay</h3>
    <dx:ASPxGridView ID="ASPxGridView7" runat="server" DataSourceID="SqlDataSourceHangDaDenSanBay" KeyFieldName="mawb">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="mawb" Caption="MAWB" />
            <dx:GridViewDataTextColumn FieldName="pcs" Caption="Pcs" />
            <dx:GridViewDataTextColumn FieldName="gw" Caption="Kgs" />
            <dx:GridViewDataTextColumn FieldName="flightNo" Caption="Flight" />
            <dx:GridViewDataTextColumn FieldName="FWD" Caption="FWD" />
        </Columns>
    </dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceHangDaDenSanBay" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>" SelectCommand="SELECT mawb, pcs, gw, flightNo, flightDateTime, fwd AS FWD FROM HangXuat WHERE TrangThai = 5 ORDER BY flightDateTime" />
    <h3>Hàng đã giao xong</h3>
    <dx:ASPxGridView ID="ASPxGridView5" runat="server" DataSourceID="SqlDataSourceHangDaGiaoXong" KeyFieldName="mawb">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="mawb" Caption="MAWB" />
            <dx:GridViewDataTextColumn FieldName="pcs" Caption="Pcs" />
            <dx:GridViewDataTextColumn FieldName="gw" Caption="Kgs" />
            <dx:GridViewDataTextColumn FieldName="flightNo" Caption="Flight" />
            <dx:GridViewDataTextColumn FieldName="FWD" Caption="FWD" />
        </Columns>
    </dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceHangDaGiaoXong" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>" SelectCommand="SELECT mawb, pcs, gw, flightNo, flightDateTime, fwd AS FWD FROM HangXuat WHERE TrangThai = 6 ORDER BY flightDateTime" />
</asp:Content>

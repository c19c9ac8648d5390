<%@ Page Title="Trạng thái hàng xuất" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="TrangThaiHangXuat.aspx.cs" Inherits="IXROLIX.TrangThaiHangXuat" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<%@ Register Src="~/Control/PopupTTHX.ascx" TagPrefix="uc" TagName="PopupTTHX" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Trạng thái hàng xuất</h2>
    <asp:Label ID="lbUID" runat="server" />
    <asp:Literal ID="ltrHXViTri" runat="server" />
    <asp:Literal ID="ltrGetKiemTon" runat="server" />
    <asp:Literal ID="ltrSaiKienSo" runat="server" />
    <p><asp:Literal ID="LiteralSTTVSIP" runat="server" /> <asp:Literal ID="LiteralSTTNB" runat="server" /> <asp:Literal ID="LiteralSTTYP" runat="server" /></p>
    <a id="abchx" runat="server" href="#baocao">Báo cáo hàng xuất</a>
    <dx:ASPxButton ID="ASPxButtonRF" runat="server" Text="Làm mới" OnClick="ASPxButtonRF_Click" />
    <dx:ASPxTimer ID="ASPxTimerAR" runat="server" Interval="300000" OnTick="ASPxTimerAR_Tick" />
    <h3>Chưa tạo phiếu cân</h3>
    <dx:ASPxGridView ID="ASPxGridView6" runat="server" DataSourceID="SqlDataSourceHangChuaTaoPhieuCan" KeyFieldName="MAWB">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="MAWB" />
            <dx:GridViewDataTextColumn FieldName="SoKien" />
            <dx:GridViewDataTextColumn FieldName="TrongLuong" />
            <dx:GridViewDataTextColumn FieldName="ChuyenBay" />
            <dx:GridViewDataTextColumn FieldName="NgayBay" />
            <dx:GridViewDataTextColumn FieldName="Dest" />
            <dx:GridViewDataTextColumn FieldName="FWD" />
        </Columns>
    </dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceHangChuaTaoPhieuCan" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT h.mawb AS MAWB, h.pcs AS SoKien, h.gw AS TrongLuong, h.flightNo AS ChuyenBay, h.flightDateTime AS NgayBay, h.dest AS Dest, h.fwd AS FWD FROM HangXuat h WHERE h.TrangThai = 0 ORDER BY h.flightDateTime" />
    <h3>Đã tạo phiếu cân</h3>
    <dx:ASPxGridView ID="ASPxGridView2" runat="server" DataSourceID="SqlDataSourceHangDaTaoPhieuCan" KeyFieldName="MAWB">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="MAWB" />
            <dx:GridViewDataTextColumn FieldName="SoKien" />
            <dx:GridViewDataTextColumn FieldName="TrongLuong" />
            <dx:GridViewDataTextColumn FieldName="ChuyenBay" />
            <dx:GridViewDataTextColumn FieldName="NgayBay" />
            <dx:GridViewDataTextColumn FieldName="Dest" />
            <dx:GridViewDataTextColumn FieldName="FWD" />
        </Columns>
    </dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceHangDaTaoPhieuCan" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT h.mawb AS MAWB, h.pcs AS SoKien, h.gw AS TrongLuong, h.flightNo AS ChuyenBay, h.flightDateTime AS NgayBay, h.dest AS Dest, h.fwd AS FWD FROM HangXuat h WHERE h.TrangThai = 1 ORDER BY h.flightDateTime" />
    <h3>Đã duyệt phiếu cân</h3>
    <dx:ASPxGridView ID="ASPxGridView3" runat="server" DataSourceID="SqlDataSourceHangDaDuyetPhieuCan" KeyFieldName="MAWB">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="MAWB" />
            <dx:GridViewDataTextColumn FieldName="SoKien" />
            <dx:GridViewDataTextColumn FieldName="TrongLuong" />
            <dx:GridViewDataTextColumn FieldName="ChuyenBay" />
            <dx:GridViewDataTextColumn FieldName="NgayBay" />
            <dx:GridViewDataTextColumn FieldName="Dest" />
            <dx:GridViewDataTextColumn FieldName="FWD" />
        </Columns>
    </dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceHangDaDuyetPhieuCan" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT h.mawb AS MAWB, h.pcs AS SoKien, h.gw AS TrongLuong, h.flightNo AS ChuyenBay, h.flightDateTime AS NgayBay, h.dest AS Dest, h.fwd AS FWD FROM HangXuat h WHERE h.TrangThai = 2 ORDER BY h.flightDateTime" />
    <h3>Đã ghép xe</h3>
    <dx:ASPxGridView ID="ASPxGridView4" runat="server" DataSourceID="SqlDataSourceHangDaGhepXe" KeyFieldName="MAWB">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="MAWB" />
            <dx:GridViewDataTextColumn FieldName="SoKien" />
            <dx:GridViewDataTextColumn FieldName="TrongLuong" />
            <dx:GridViewDataTextColumn FieldName="ChuyenBay" />
            <dx:GridViewDataTextColumn FieldName="NgayBay" />
            <dx:GridViewDataTextColumn FieldName="Dest" />
            <dx:GridViewDataTextColumn FieldName="FWD" />
        </Columns>
    </dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceHangDaGhepXe" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT h.mawb AS MAWB, h.pcs AS SoKien, h.gw AS TrongLuong, h.flightNo AS ChuyenBay, h.flightDateTime AS NgayBay, h.dest AS Dest, h.fwd AS FWD FROM HangXuat h WHERE h.TrangThai = 3 ORDER BY h.flightDateTime" />
    <h3>Đang chạy trên đường</h3>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" DataSourceID="SqlDataSourceHangDaChayTrenDuong" KeyFieldName="MAWB">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="MAWB" />
            <dx:GridViewDataTextColumn FieldName="SoKien" />
            <dx:GridViewDataTextColumn FieldName="TrongLuong" />
            <dx:GridViewDataTextColumn FieldName="ChuyenBay" />
            <dx:GridViewDataTextColumn FieldName="NgayBay" />
            <dx:GridViewDataTextColumn FieldName="Dest" />
            <dx:GridViewDataTextColumn FieldName="FWD" />
        </Columns>
    </dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceHangDaChayTrenDuong" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT h.mawb AS MAWB, h.pcs AS SoKien, h.gw AS TrongLuong, h.flightNo AS ChuyenBay, h.flightDateTime AS NgayBay, h.dest AS Dest, h.fwd AS FWD FROM HangXuat h WHERE h.TrangThai = 4 ORDER BY h.flightDateTime" />
    <h3>Đã đến sân bay</h3>
    <dx:ASPxGridView ID="ASPxGridView7" runat="server" DataSourceID="SqlDataSourceHangDaDenSanBay" KeyFieldName="MAWB">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="MAWB" />
            <dx:GridViewDataTextColumn FieldName="SoKien" />
            <dx:GridViewDataTextColumn FieldName="TrongLuong" />
            <dx:GridViewDataTextColumn FieldName="ChuyenBay" />
            <dx:GridViewDataTextColumn FieldName="NgayBay" />
            <dx:GridViewDataTextColumn FieldName="Dest" />
            <dx:GridViewDataTextColumn FieldName="FWD" />
        </Columns>
    </dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceHangDaDenSanBay" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT h.mawb AS MAWB, h.pcs AS SoKien, h.gw AS TrongLuong, h.flightNo AS ChuyenBay, h.flightDateTime AS NgayBay, h.dest AS Dest, h.fwd AS FWD FROM HangXuat h WHERE h.TrangThai = 5 ORDER BY h.flightDateTime" />
    <h3>Đã giao xong</h3>
    <dx:ASPxGridView ID="ASPxGridView5" runat="server" DataSourceID="SqlDataSourceHangDaGiaoXong" KeyFieldName="MAWB">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="MAWB" />
            <dx:GridViewDataTextColumn FieldName="SoKien" />
            <dx:GridViewDataTextColumn FieldName="TrongLuong" />
            <dx:GridViewDataTextColumn FieldName="ChuyenBay" />
            <dx:GridViewDataTextColumn FieldName="NgayBay" />
            <dx:GridViewDataTextColumn FieldName="Dest" />
            <dx:GridViewDataTextColumn FieldName="FWD" />
        </Columns>
    </dx:ASPxGridView>
    <asp:SqlDataSource ID="SqlDataSourceHangDaGiaoXong" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT h.mawb AS MAWB, h.pcs AS SoKien, h.gw AS TrongLuong, h.flightNo AS ChuyenBay, h.flightDateTime AS NgayBay, h.dest AS Dest, h.fwd AS FWD FROM HangXuat h WHERE h.TrangThai = 6 ORDER BY h.flightDateTime" />
    <h3>Kế hoạch vận chuyển</h3>
    <dx:ASPxGridView ID="ASPxGridViewKHVC" runat="server" DataSourceID="SqlDataSourceKHVC" KeyFieldName="MAWB"
        OnBeforePerformDataSelect="ASPxGridViewKHVC_BeforePerformDataSelect" OnCustomButtonCallback="gridKHVC_CustomButtonCallback">
        <Columns>
            <dx:GridViewCommandColumn>
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="BtnEdit" Text="Sửa" />
                    <dx:GridViewCommandColumnCustomButton ID="BtnPrint" Text="In" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="MAWB" />
            <dx:GridViewDataTextColumn FieldName="FWD" />
        </Columns>
        <Templates>
            <DetailRow>
                <dx:ASPxGridView ID="ASPxGridViewCTKHVC" runat="server" DataSourceID="SqlDataSourceCTKHVC"
                    OnBeforePerformDataSelect="ASPxGridViewCTKHVC_BeforePerformDataSelect"
                    OnCustomUnboundColumnData="ASPxGridViewCTKHVC_CustomUnboundColumnData"
                    OnCustomColumnDisplayText="ASPxGridViewCTKHVC_CustomColumnDisplayText">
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
    <asp:SqlDataSource ID="SqlDataSourceKHVC" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT k.MAWB, MIN(k.FLTNO) AS FLTNO, MIN(k.FLTDATE) AS FLTDATE, MIN(k.DEST) AS DEST, MIN(k.FWD) AS FWD FROM WebKHVC k GROUP BY k.MAWB ORDER BY k.MAWB" />
    <asp:SqlDataSource ID="SqlDataSourceCTKHVC" runat="server" ConnectionString="<%$ ConnectionStrings:CARGOConnectionString %>"
        SelectCommand="SELECT k.HAWB, k.DNN, k.ESTPLT FROM WebKHVC k WHERE k.MAWB = @MAWB ORDER BY k.ID">
        <SelectParameters><asp:SessionParameter Name="MAWB" SessionField="CTMAWB" Type="String" /></SelectParameters>
    </asp:SqlDataSource>
    <dx:ASPxPopupControl ID="ASPxPopupControl1" runat="server" ShowOnPageLoad="true">
        <dx:ASPxLabel ID="ASPxLabel3" runat="server" Text="Từ ngày" />
        <dx:ASPxDateEdit ID="ASPxDateNgayDau" runat="server" OnDateChanged="ASPxDateNgayDau_DateChanged" />
        <dx:ASPxLabel ID="ASPxLabel4" runat="server" Text="Đến ngày" />
        <dx:ASPxDateEdit ID="ASPxDateNgayCuoi" runat="server" OnDateChanged="ASPxDateNgayCuoi_DateChanged" />
        <dx:ASPxLabel ID="ASPxLabel5" runat="server" Text="Đại lý" />
        <dx:ASPxComboBox ID="ASPxComboBox2" runat="server" SelectedIndex="0">
            <Items>
                <dx:ListEditItem Text="Tất cả" Value="0" />
                <dx:ListEditItem Text="AGI" Value="1" />
                <dx:ListEditItem Text="DRAVARIO" Value="2" />
                <dx:ListEditItem Text="SCK" Value="3" />
            </Items>
        </dx:ASPxComboBox>
        <dx:ASPxLabel ID="ASPxLabel6" runat="server" Text="Báo cáo" />
        <dx:ASPxComboBox ID="ASPxComboBox1" runat="server" SelectedIndex="0">
            <Items>
                <dx:ListEditItem Text="Sản lượng xuất kho" Value="0" />
            </Items>
        </dx:ASPxComboBox>
        <dx:ASPxButton ID="ASPxButton1" runat="server" Text="Xem báo cáo" OnClick="ASPxButton1_Click" />
    </dx:ASPxPopupControl>
    <uc:PopupTTHX ID="PopupTTHX1" runat="server" />
</asp:Content>

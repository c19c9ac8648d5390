<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="KHVC.ascx.cs" Inherits="IXROLIX.Control.KHVC" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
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

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ThongBao.ascx.cs" Inherits="IXROLIX.UC.ThongBao" %>
<asp:ScriptManager ID="ScriptManagerUCTB" runat="server" />
<asp:Timer ID="TimerUCTB" runat="server" Interval="60000" OnTick="TimerUCTB_Tick" />
<asp:UpdatePanel ID="UpdatePanelUCTB" runat="server">
    <Triggers><asp:AsyncPostBackTrigger ControlID="TimerUCTB" EventName="Tick" /></Triggers>
    <ContentTemplate>
        <asp:Literal ID="LiteralUCTB" runat="server" />
    </ContentTemplate>
</asp:UpdatePanel>

<%@ Page Title="Nhập đại lý" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="NhapDaiLy.aspx.cs" Inherits="IXROLIX.NhapDaiLy" %>
<%@ Register Src="~/Control/KHVC.ascx" TagPrefix="uc" TagName="KHVC" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <input type="text" id="MAWB" runat="server" placeholder="MAWB" />
    <input type="text" id="DEST" runat="server" placeholder="DEST" />
    <input type="text" id="FLIGHT" runat="server" placeholder="FLIGHT" />
    <input type="text" id="DATE" runat="server" placeholder="DATE" />
    <input type="text" id="TIME" runat="server" placeholder="TIME" />
    <input type="text" id="ESTPLT" runat="server" placeholder="ESTPLT" />
    <asp:TextBox ID="TextBoxGN" runat="server" />
    <asp:TextBox ID="TextBoxEDIT" runat="server" TextMode="MultiLine" />
    <asp:TextBox ID="TextBoxDT" runat="server" TextMode="MultiLine" />
    <asp:Button ID="Button1" runat="server" Text="Lưu" OnClick="Button1_Click" />
    <asp:Button ID="Button2" runat="server" Text="Lưu và đóng" OnClick="Button2_Click" />
    <asp:Button ID="Button3" runat="server" Text="Cập nhật" OnClick="Button3_Click" />
    <uc:KHVC ID="KHVC1" runat="server" />
</asp:Content>

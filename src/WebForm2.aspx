<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WebForm2.aspx.cs" Inherits="IXROLIX.WebForm2" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>NBA GET</title></head>
<body>
    <form id="form1" runat="server">
        <asp:TextBox ID="txtInp" runat="server" TextMode="MultiLine" Rows="20" Columns="120" />
        <asp:Button ID="btnInp" runat="server" Text="Lấy dữ liệu" OnClick="btnInp_Click" />
        <div><asp:Literal ID="ltrMessenger" runat="server" /></div>
        <table>
            <thead><asp:Literal ID="ltrTHead" runat="server" /></thead>
            <tbody><asp:Literal ID="ltrResult" runat="server" /></tbody>
        </table>
    </form>
</body>
</html>

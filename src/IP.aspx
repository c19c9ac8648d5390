<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="IP.aspx.cs" Inherits="IXROLIX.IP" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>IP</title></head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="Label1" runat="server" />
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="IXROLIX.TraCuuLuong.Default" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Tra cứu lương</title></head>
<body><form id="form1" runat="server"><h2>Tra cứu lương</h2></form></body>
</html>

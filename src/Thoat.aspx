<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Thoat.aspx.cs" Inherits="IXROLIX.Thoat" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Thoát</title></head>
<body><form id="form1" runat="server"></form></body>
</html>

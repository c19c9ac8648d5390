<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GetZalo.aspx.cs" Inherits="IXROLIX.ZaloOA.GetZalo" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Zalo OA</title></head>
<body><form id="form1" runat="server"></form></body>
</html>

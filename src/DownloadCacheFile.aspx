<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DownloadCacheFile.aspx.cs" Inherits="IXROLIX.DownloadCacheFile" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Download</title></head>
<body>
    <form id="form1" runat="server"></form>
</body>
</html>

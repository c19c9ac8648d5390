<%@ Page Title="inlabel" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="inlabel.aspx.cs" Inherits="IXROLIX.inlabel" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Button ID="btnPrint" runat="server" Text="In" OnClick="PrintButton_Click" />
    <input type="file" name="pdfFile" accept=".pdf" />
    <button type="submit" formenctype="multipart/form-data">Đọc PDF</button>
    <% if (Request.Files["pdfFile"] != null) { %><pre id="pdfText"><%: ProcessPdf() %></pre><% } %>
</asp:Content>

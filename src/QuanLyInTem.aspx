<%@ Page Title="QuanLyInTem" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QuanLyInTem.aspx.cs" Inherits="IXROLIX.QuanLyInTem" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <input type="file" name="pdfFile" accept=".pdf" />
    <button type="submit" formenctype="multipart/form-data">Đọc PDF</button>
    <% if (Request.Files["pdfFile"] != null) { %><pre id="pdfText"><%: ProcessPdf() %></pre><% } %>
</asp:Content>

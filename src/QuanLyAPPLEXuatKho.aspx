<%@ Page Title="QuanLyAPPLEXuatKho" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QuanLyAPPLEXuatKho.aspx.cs" Inherits="IXROLIX.QuanLyAPPLEXuatKho" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
</asp:Content>

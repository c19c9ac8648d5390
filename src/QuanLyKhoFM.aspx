<%@ Page Title="QuanLyKhoFM" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QuanLyKhoFM.aspx.cs" Inherits="IXROLIX.QuanLyKhoFM" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
</asp:Content>

<%@ Page Title="QuanLyKhoNhap" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QuanLyKhoNhap.aspx.cs" Inherits="IXROLIX.QuanLyKhoNhap" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Literal ID="ltrTrial" runat="server" />
</asp:Content>

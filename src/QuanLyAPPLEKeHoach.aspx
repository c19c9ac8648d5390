<%@ Page Title="QuanLyAPPLEKeHoach" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QuanLyAPPLEKeHoach.aspx.cs" Inherits="IXROLIX.QuanLyAPPLEKeHoach" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
</asp:Content>

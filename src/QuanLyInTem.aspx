<%@ Page Title="QuanLyInTem" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="QuanLyInTem.aspx.cs" Inherits="IXROLIX.QuanLyInTem" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
</asp:Content>

<%@ Page Title="Trạng thái chấm công" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="BCC.aspx.cs" Inherits="IXROLIX.BCC" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Trạng thái chấm công</h2>

</asp:Content>

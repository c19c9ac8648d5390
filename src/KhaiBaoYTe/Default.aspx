<%@ Page Title="Khai báo y tế" Language="C#" MasterPageFile="~/KhaiBaoYTe/KhaiBaoYTe.Master" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="IXROLIX.KhaiBaoYTe.Default" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Khai báo y tế</h2>
</asp:Content>

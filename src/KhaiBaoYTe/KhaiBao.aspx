<%@ Page Title="Khai báo" Language="C#" MasterPageFile="~/KhaiBaoYTe/KhaiBaoYTe.Master" AutoEventWireup="true" CodeBehind="KhaiBao.aspx.cs" Inherits="IXROLIX.KhaiBaoYTe.KhaiBao" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Khai báo</h2>
</asp:Content>

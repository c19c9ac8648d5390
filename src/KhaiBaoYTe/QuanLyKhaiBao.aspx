<%@ Page Title="Danh sách khai báo" Language="C#" MasterPageFile="~/KhaiBaoYTe/KhaiBaoYTe.Master" AutoEventWireup="true" CodeBehind="QuanLyKhaiBao.cs" Inherits="IXROLIX.KhaiBaoYTe.QuanLyKhaiBao" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Danh sách khai báo</h2>
</asp:Content>

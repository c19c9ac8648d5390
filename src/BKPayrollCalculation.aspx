<%@ Page Title="Payroll calculation" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="BKPayrollCalculation.aspx.cs" Inherits="IXROLIX.BKPayrollCalculation" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Payroll calculation</h2>

</asp:Content>

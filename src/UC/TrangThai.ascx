<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="TrangThai.ascx.cs" Inherits="IXROLIX.UC.TrangThaiNhanVien" %>

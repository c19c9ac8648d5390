<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DownloadFile1.aspx.cs" Inherits="IXROLIX.DownloadFile1" %>

<%@ Application Codebehind="Global.asax.cs" Inherits="IXROLIX.Global" Language="C#" %>

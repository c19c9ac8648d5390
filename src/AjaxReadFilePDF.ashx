<%@ WebHandler Language="C#" Class="IXROLIX.AjaxReadFilePDF" %>

<%@ WebHandler Language="C#" Class="IXROLIX.AjaxFileUploader" %>

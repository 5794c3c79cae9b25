<%@ Application Language="C#" Inherits="WebApp.OutWeb.ZJ_Forum.Global" %>

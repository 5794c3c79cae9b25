<%@ Application Inherits="WebApp.MvcApplication" Language="C#" %>

<%@ WebService Language="C#" Class="WebApp.MyService" %>

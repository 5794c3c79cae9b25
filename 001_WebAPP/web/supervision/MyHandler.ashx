<%@ WebHandler Language="C#" Class="WebApp.MyHandler" %>

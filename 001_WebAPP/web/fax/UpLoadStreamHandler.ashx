<%@ WebHandler Language="C#" Class="WebAPP.UpLoadStreamHandler" %>

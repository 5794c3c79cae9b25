<%@ WebHandler Language="C#" Class="WebAPP.SealDataHandler" %>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebApp.JsonTest" %>
<!DOCTYPE html>
<html><head><title>JsonTest</title></head>
<body><form id="form1" runat="server"></form></body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebApp.WebAppMain" %>
<!DOCTYPE html>
<html><head><title>案件监督管理系统</title></head>
<body><form id="form1" runat="server"></form></body></html>

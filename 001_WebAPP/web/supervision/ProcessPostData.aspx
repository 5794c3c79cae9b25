<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebApp.ProcessPostData" %>
<!DOCTYPE html>
<html><head><title>ProcessPostData</title></head>
<body><form id="form1" runat="server"><asp:Literal ID="content" runat="server" /></form></body></html>

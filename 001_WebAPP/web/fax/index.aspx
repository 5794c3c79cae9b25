<%@ Page Language="C#" AutoEventWireup="true" Inherits="index" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Fax</title><link href="Styles/Default.css" rel="stylesheet" /><script src="Scripts/fax.js"></script></head>
<body style="margin:0">
<form id="form1" runat="server">
<iframe id="topFrame" name="top" src="<% ShowTopUrl(); %>" style="width:100%;height:120px;border:0"></iframe>
<div style="display:flex">
<iframe id="leftFrame" name="left" src="<% ShowMenuUrl(); %>" style="width:200px;height:600px;border:0"></iframe>
<iframe id="mainFrame" name="main" src="User/home.aspx" style="flex:1;height:600px;border:0"></iframe>
</div>
</form>
</body>
</html>

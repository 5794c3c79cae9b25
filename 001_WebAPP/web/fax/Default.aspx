<%@ Page Language="C#" AutoEventWireup="true" Inherits="Default" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Fax</title><link href="Styles/Default.css" rel="stylesheet" /><script src="Scripts/fax.js"></script></head>
<body>
<form id="form1" runat="server">
  <input type="hidden" id="outputText" runat="server" />
  <a href="Test.aspx">登录</a> | <a href="index.aspx">进入传真</a>
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Test" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Fax</title><link href="Styles/Default.css" rel="stylesheet" /><script src="Scripts/fax.js"></script></head>
<body>
<form id="form1" runat="server">
  <asp:TextBox ID="TextBox1" runat="server" />
  <asp:Button ID="Button1" runat="server" Text="Button1" OnClick="Button1_Click" />
</form>
</body>
</html>

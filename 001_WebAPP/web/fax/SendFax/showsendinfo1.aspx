<%@ Page Language="C#" AutoEventWireup="true" Inherits="showsendinfo1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Fax</title><link href="../Styles/Default.css" rel="stylesheet" /><script src="../Scripts/fax.js"></script></head>
<body>
<form id="form1" runat="server">
  <asp:Button ID="Button1" runat="server" Text="查看发送中的传真" OnClick="Button1_Click" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="InterfaceWeb.Test" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Fax</title><link href="../Styles/Default.css" rel="stylesheet" /><script src="../Scripts/fax.js"></script></head>
<body>
<form id="form1" runat="server">
  <asp:Button ID="btnTest" runat="server" Text="btnTest" OnClick="btnTest_Click" />
  <asp:Button ID="btnCookie" runat="server" Text="btnCookie" OnClick="btnCookie_Click" />
  <asp:Label ID="lblUid" runat="server" />
  <asp:Label ID="lblPwd" runat="server" />
</form>
</body>
</html>

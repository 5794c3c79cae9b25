<%@ Page Language="C#" AutoEventWireup="true" Inherits="InterfaceWeb.FaxExtension.ChargeFaxTest" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Fax</title><link href="../../Styles/Default.css" rel="stylesheet" /><script src="../../Scripts/fax.js"></script></head>
<body>
<form id="form1" runat="server">
  <asp:Button ID="bt_redirect" runat="server" Text="分机充值" OnClick="bt_redirect_Click" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrowseFile_BrowseFile" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Fax</title><link href="../Styles/Default.css" rel="stylesheet" /><script src="../Scripts/fax.js"></script></head>
<body>
<form id="form1" runat="server">
  <asp:Panel ID="Panel1" runat="server"></asp:Panel>
</form>
</body>
</html>

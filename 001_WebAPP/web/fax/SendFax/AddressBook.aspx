<%@ Page Language="C#" AutoEventWireup="true" Inherits="SendFax_AddressBook" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Fax</title><link href="../Styles/Default.css" rel="stylesheet" /><script src="../Scripts/fax.js"></script></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>

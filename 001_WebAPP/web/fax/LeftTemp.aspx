<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebAPP.LeftMenu.LeftTemp" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>Fax</title></head>
<body>
<form id="form1" runat="server">
<link id="cssLink" runat="server" rel="stylesheet" />
</form>
</body>
</html>

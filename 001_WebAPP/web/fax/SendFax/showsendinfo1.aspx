<%@ Page Language="C#" AutoEventWireup="true" Inherits="showsendinfo1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Fax</title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="InterfaceWeb.FaxExtension.ChargeFaxCompToSub" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Fax</title><link href="../../Styles/Default.css" rel="stylesheet" /><script src="../../Scripts/fax.js"></script></head>
<body>
<form id="ChargeFaxForm" runat="server">
  <asp:DropDownList ID="ddlExt" runat="server" />
  <asp:HiddenField ID="hdSeqNo" runat="server" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="InterfaceWeb.AccountManage.AccountQue" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Fax</title><link href="../../Styles/Default.css" rel="stylesheet" /><script src="../../Scripts/fax.js"></script></head>
<body>
<form id="form1" runat="server">
  <asp:DropDownList ID="DDLProductlist" runat="server" />
  <asp:HiddenField ID="HidSeqNo" runat="server" />
  <asp:Literal ID="LTAccount" runat="server" />
</form>
</body>
</html>

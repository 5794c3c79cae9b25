<%@ Page Language="C#" AutoEventWireup="true" Inherits="TopMenu_TopTempE" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Fax</title><link href="Styles/Default.css" rel="stylesheet" /><script src="Scripts/fax.js"></script></head>
<body>
<form id="form1" runat="server">
  <asp:Image ID="LogoPic" runat="server" />
  <asp:Literal ID="Literal1" runat="server" />
  <asp:Literal ID="Literal2" runat="server" />
  <div id="span_balance" runat="server"></div>
  <asp:LinkButton ID="LinkLoginOut" runat="server" Text="退出" OnClick="LinkLoginOut_Click" />
  <div id="tooltipDiv" runat="server"></div>
  <input type="hidden" id="hd_endDate" runat="server" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="SendFax_GroupSendFaxDetail" %>
<%@ Register Assembly="Fax" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Fax</title><link href="../Styles/Default.css" rel="stylesheet" /><script src="../Scripts/fax.js"></script></head>
<body>
<form id="form1" runat="server">
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="10" OnPageChanged="AspNetPager1_PageChanged" />
  <asp:GridView ID="GroupSendDetailList" runat="server"></asp:GridView>
  <asp:Literal ID="TipDiv" runat="server" />
  <asp:HiddenField ID="hdIsDelete" runat="server" />
  <asp:HiddenField ID="hdTotalRows" runat="server" />
</form>
</body>
</html>

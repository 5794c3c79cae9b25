<%@ Page Language="C#" AutoEventWireup="true" Inherits="MoreService_IBUserStockList" %>
<%@ Register Assembly="Fax" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Fax</title><link href="../Styles/Default.css" rel="stylesheet" /><script src="../Scripts/fax.js"></script></head>
<body>
<form id="form1" runat="server">
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="10" OnPageChanged="AspNetPager1_PageChanged" />
  <asp:Repeater ID="Rpt_UserStockList" runat="server" />
  <asp:DropDownList ID="ddl_dateSpan" runat="server" OnSelectedIndexChanged="ddl_dateSpan_SelectedIndexChanged" AutoPostBack="true" />
  <asp:Literal ID="lt_notes" runat="server" />
</form>
</body>
</html>

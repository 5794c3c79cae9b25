<%@ Page Language="C#" AutoEventWireup="true" Inherits="GroupSendFax_Audit" %>
<%@ Register Assembly="Fax" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Fax</title></head>
<body>
<form id="form1" runat="server">
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="10" OnPageChanged="AspNetPager1_PageChanged" />
  <asp:GridView ID="GroupSendList" runat="server" OnRowCommand="GroupSendList_RowCommand" OnRowDataBound="GroupSendList_RowDataBound"></asp:GridView>
  <asp:Literal ID="TipDiv" runat="server" />
  <asp:HiddenField ID="hdTotalRows" runat="server" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="MoreService_GroupSendFax" %>
<%@ Register Assembly="Fax" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>Fax</title><link href="../Styles/Default.css" rel="stylesheet" /><script src="../Scripts/fax.js"></script></head>
<body>
<form id="form1" runat="server">
  <asp:Button ID="selexport" runat="server" Text="selexport" OnClick="selexport_Click" />
  <asp:GridView ID="GroupSendList" runat="server" OnRowDataBound="GroupSendList_RowDataBound"></asp:GridView>
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="10" OnPageChanged="AspNetPager1_PageChanged" />
  <asp:HiddenField ID="hdYYYYMM" runat="server" />
  <asp:HiddenField ID="hdTotalRows" runat="server" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Extension_ExtensionIndex" %>
<%@ Register Assembly="Fax" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Fax</title></head>
<body>
<form id="form1" runat="server">
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="10" OnPageChanged="AspNetPager1_PageChanged" />
  <asp:Button ID="BtnAdd" runat="server" Text="BtnAdd" />
  <asp:HiddenField ID="HiddenFieldAccountFlag" runat="server" />
  <asp:Repeater ID="Rpt_ExtList" runat="server" OnItemDataBound="Rpt_ExtList_ItemDataBound" />
  <asp:Label ID="lblMessage" runat="server" />
</form>
</body>
</html>

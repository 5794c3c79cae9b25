<%@ Page Language="C#" AutoEventWireup="true" Inherits="SendFax_NewAddressBook_Single" %>
<%@ Register Assembly="Fax" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>Fax</title></head>
<body>
<form id="Form1" runat="server">
  <asp:DropDownList ID="ddlsearchType" runat="server" />
  <input type="text" id="txtSearch" runat="server" />
  <input type="button" id="btnSearch" runat="server" value="btnSearch" OnServerClick="btnSearch_ServerClick" />
  <asp:DataList ID="DataListSingle" runat="server" />
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="10" OnPageChanged="AspNetPager1_PageChanged" />
</form>
</body>
</html>

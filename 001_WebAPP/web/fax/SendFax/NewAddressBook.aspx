<%@ Page Language="C#" AutoEventWireup="true" Inherits="SendFax_NewAddressBook" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Fax</title></head>
<body>
<form id="form1" runat="server">
  <asp:DataList ID="DataListGroup" runat="server" OnSelectedIndexChanged="DataListGroup_SelectedIndexChanged" AutoPostBack="true" />
  <asp:DropDownList ID="ddlGroup" runat="server" OnSelectedIndexChanged="ddlGroup_SelectedIndexChanged" AutoPostBack="true" />
  <asp:DropDownList ID="ddlsearchType" runat="server" />
  <input type="text" id="txtSearch" runat="server" />
</form>
</body>
</html>

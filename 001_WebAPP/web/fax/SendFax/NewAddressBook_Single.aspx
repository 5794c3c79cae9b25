<%@ Page Language="C#" AutoEventWireup="true" Inherits="SendFax_NewAddressBook_Single" %>
<%@ Register Assembly="Fax" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>联系人</title><link href="<%= css %>" rel="stylesheet" /></head>
<body>
<form id="Form1" runat="server">
<div class="search">
  <asp:DropDownList ID="ddlsearchType" runat="server"><asp:ListItem Value="1">姓名</asp:ListItem><asp:ListItem Value="2">传真号</asp:ListItem><asp:ListItem Value="3">公司</asp:ListItem></asp:DropDownList>
  <input type="text" id="txtSearch" runat="server" /> <input type="button" id="btnSearch" runat="server" value="搜索" onserverclick="btnSearch_ServerClick" />
</div>
<%= Msg %>
<asp:DataList ID="DataListSingle" runat="server">
  <ItemTemplate><span class="member"><%# Eval("ContactorName") %> <%# Eval("PhoneNo") %> <%# Eval("Company") %></span></ItemTemplate>
</asp:DataList>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="5" OnPageChanged="AspNetPager1_PageChanged" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="SendFax_NewAddressBook" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>群发录</title><link href="<%= css %>" rel="stylesheet" /></head>
<body>
<form id="form1" runat="server">
<div class="search">
  <asp:DropDownList ID="ddlGroup" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlGroup_SelectedIndexChanged" />
  <asp:DropDownList ID="ddlsearchType" runat="server"><asp:ListItem Value="1">姓名</asp:ListItem><asp:ListItem Value="2">传真号</asp:ListItem><asp:ListItem Value="3">公司</asp:ListItem></asp:DropDownList>
  <input type="text" id="txtSearch" runat="server" /> <input type="submit" id="btnSearch" runat="server" value="搜索" onserverclick="btnSearch_ServerClick" />
</div>
<%= msg %>
<asp:DataList ID="DataListGroup" runat="server" DataKeyField="SendGroupID" OnSelectedIndexChanged="DataListGroup_SelectedIndexChanged">
<ItemTemplate>
  <asp:HiddenField ID="hiddimg" runat="server" />
  <asp:ImageButton ID="ImageButton1" runat="server" CommandName="Select" ImageUrl="../Images/darkblue/add.jpg" AlternateText="+" />
  <b class="group"><%# Eval("GroupName") %></b> (<%# Eval("JobFaxCount") %>)
  <asp:DataList ID="DataListGroupSingle" runat="server" Visible="false" EnableViewState="false">
    <ItemTemplate><span class="member"><%# Eval("ContactorName") %> <%# Eval("PhoneNo") %> <%# Eval("Company") %></span></ItemTemplate>
  </asp:DataList>
  <asp:Label ID="lblMsg" runat="server" Visible="false" />
</ItemTemplate>
</asp:DataList>
</form>
</body>
</html>

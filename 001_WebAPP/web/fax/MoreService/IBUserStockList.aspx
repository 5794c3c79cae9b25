<%@ Page Language="C#" AutoEventWireup="true" Inherits="MoreService_IBUserStockList" %>
<%@ Register Assembly="Fax" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>充值记录</title><link href="../Styles/Default.css" rel="stylesheet" /><script src="../Scripts/fax.js"></script></head>
<body>
<form id="form1" runat="server">
<div class="search">月份 <asp:DropDownList ID="ddl_dateSpan" runat="server" /> <asp:Button ID="btn_Search" runat="server" Text="查询" OnClick="btn_Search_Click" /></div>
<asp:Literal ID="lt_notes" runat="server" />
<table class="list"><tr><th>账号</th><th>时间</th><th>金额</th><th>余额</th><th>说明</th></tr>
<asp:Repeater ID="Rpt_UserStockList" runat="server">
<ItemTemplate><tr><td><%= UserName %></td><td><%# Eval("CrDate") %></td><td><%# Global.ChangeRateFromDb(Convert.ToInt64(Eval("Amount"))) %></td><td><%# Global.ChangeRateFromDb(Convert.ToInt64(Eval("Balance"))) %></td><td><%# Eval("Remark") %></td></tr></ItemTemplate>
</asp:Repeater>
</table>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="10" OnPageChanged="AspNetPager1_PageChanged" />
</form>
</body>
</html>

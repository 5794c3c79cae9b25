<%@ Page Language="C#" AutoEventWireup="true" Inherits="Extension_IBUserStockList" %>
<%@ Register Assembly="Fax" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Fax</title><link href="../Styles/Default.css" rel="stylesheet" /><script src="../Scripts/fax.js"></script></head>
<body>
<form id="form1" runat="server">
<div class="search">年 <asp:DropDownList ID="DropDownListYear" runat="server" OnSelectedIndexChanged="DropDownListYear_SelectedIndexChanged" AutoPostBack="true" />
  月 <asp:DropDownList ID="DropDownListMonth" runat="server" OnSelectedIndexChanged="DropDownListMonth_SelectedIndexChanged" AutoPostBack="true" /></div>
<%= Output %>
<asp:GridView ID="GridViewUserStockList" runat="server" CssClass="list" AutoGenerateColumns="false" OnRowDataBound="GridViewUserStockList_RowDataBound">
<Columns>
  <asp:BoundField DataField="CrDate" HeaderText="时间" />
  <asp:TemplateField HeaderText="金额"><ItemTemplate><%# Global.ChangeRateFromDb(Convert.ToInt64(Eval("Amount"))) %></ItemTemplate></asp:TemplateField>
  <asp:TemplateField HeaderText="余额"><ItemTemplate><%# Global.ChangeRateFromDb(Convert.ToInt64(Eval("Balance"))) %></ItemTemplate></asp:TemplateField>
  <asp:BoundField DataField="Remark" HeaderText="说明" />
</Columns>
</asp:GridView>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="10" OnPageChanged="AspNetPager1_PageChanged" />
</form>
</body>
</html>

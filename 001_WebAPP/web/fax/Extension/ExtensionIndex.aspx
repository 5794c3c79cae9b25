<%@ Page Language="C#" AutoEventWireup="true" Inherits="Extension_ExtensionIndex" %>
<%@ Register Assembly="Fax" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>分机管理</title><link href="../Styles/Default.css" rel="stylesheet" /><script src="../Scripts/fax.js"></script></head>
<body>
<script>function Btn_Charge_Click(p) { window.open('../InterfaceWeb/FaxExtension/ChargeFaxCompToSub.aspx?' + p + '&ext=' + sessionStorage.ext); }</script>
<form id="form1" runat="server">
<asp:Label ID="lblMessage" runat="server" />
<asp:Button ID="BtnAdd" runat="server" Text="新增分机" UseSubmitBehavior="false" OnClientClick="window.open('Extension.aspx?abc=0');return false;" />
<table class="list">
<asp:Repeater ID="Rpt_ExtList" runat="server" OnItemDataBound="Rpt_ExtList_ItemDataBound">
<HeaderTemplate><tr><th>分机</th><th>账号</th><th>姓名</th><th>余额</th><th>修改</th><th id="th_Charge" runat="server">充值</th><th id="th_ChargeHistory" runat="server">充值记录</th></tr></HeaderTemplate>
<ItemTemplate><tr><td class="ext"><%# Eval("Extension") %></td><td><%# Eval("UserAccount") %></td><td><%# Eval("UserName") %></td><td><%# Global.ChangeRateFromDb(Convert.ToInt64(Eval("Amount"))) %></td>
  <td><a href='Extension.aspx?abc=<%# Eval("SeqNo") %>' target="_blank">修改</a></td>
  <td id="td_Charge" runat="server"><asp:LinkButton ID="lkbtn_Charge" runat="server" Text="充值" CommandArgument='<%# Eval("Extension") %>' OnClick="lkbtn_Charge_Click" OnClientClick='<%# "sessionStorage.ext=\"" + Eval("Extension") + "\"" %>' /></td>
  <td id="td_ChargeHistory" runat="server"><a href='IBUserStockList.aspx?seqNo=<%# Eval("SeqNo") %>'>充值记录</a></td></tr></ItemTemplate>
</asp:Repeater>
</table>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="10" OnPageChanged="AspNetPager1_PageChanged" />
<asp:HiddenField ID="HiddenFieldAccountFlag" runat="server" />
</form>
</body>
</html>

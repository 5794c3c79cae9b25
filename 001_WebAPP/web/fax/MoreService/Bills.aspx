<%@ Page Language="C#" AutoEventWireup="true" Inherits="MoreService_Bills" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>Fax</title><link href="../Styles/Default.css" rel="stylesheet" /><script src="../Scripts/fax.js"></script></head>
<body>
<form id="form1" runat="server">
  <asp:DropDownList ID="DropDownListYear" runat="server" />
  <asp:Button ID="BtnSelect" runat="server" Text="查询" OnClick="BtnSelect_Click" />
  <asp:Panel ID="P_All" runat="server">
  <table class="list"><tr><td>单发费用</td><td id="single"><asp:Literal ID="lt_SingleFax" runat="server" /></td><td><a href='SingleSend.aspx?yyyyMM=<%= DateTime.Now.ToString("yyyyMM") %>'>本月明细</a></td></tr>
  <tr><td>群发费用</td><td id="group"><asp:Literal ID="lt_GroupFax" runat="server" /></td><td><a href='GroupSendFax.aspx?yyyyMM=<%= DateTime.Now.ToString("yyyyMM") %>'>本月明细</a></td></tr></table>
  </asp:Panel>
</form>
</body>
</html>

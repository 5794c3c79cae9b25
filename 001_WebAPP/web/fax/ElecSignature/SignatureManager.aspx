<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebAPP.ElecSignature.SignatureManager" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>电子签章</title><link id="cssLink" runat="server" href="../Styles/Default.css" rel="stylesheet" /><script src="../Scripts/fax.js"></script></head>
<body>
<form id="form1" runat="server">
签章数: <span id="lbl_notice" runat="server"></span><asp:Literal ID="Literal_Notice" runat="server" />
<a href="AddSignature.aspx">添加签章</a>
<table class="list">
<asp:Repeater ID="Rpt_UserSealList" runat="server" OnItemCommand="Rpt_UserSealList_ItemCommand">
<ItemTemplate><tr><td class="seal"><%# Eval("SealName") %></td><td><%# Eval("Remark") %></td>
  <td><asp:LinkButton ID="lbEdit" runat="server" CommandName="edit" CommandArgument='<%# Eval("SealID") %>' Text="修改" /></td>
  <td><asp:LinkButton ID="lbDelete" runat="server" CommandName="delete" CommandArgument='<%# Eval("SealID") %>' Text="删除" /></td></tr></ItemTemplate>
</asp:Repeater>
</table>
</form>
</body>
</html>

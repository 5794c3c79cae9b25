<%@ Page Language="C#" AutoEventWireup="true" Inherits="InterfaceWeb.FaxExtension.ChargeFaxCompToSub" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Fax</title><link href="../../Styles/Default.css" rel="stylesheet" /><script src="../../Scripts/fax.js"></script></head>
<body>
<form id="ChargeFaxForm" runat="server">
  <asp:DropDownList ID="ddlExt" runat="server" />
  <asp:HiddenField ID="hdSeqNo" runat="server" />
  充值金额 <input id="txtMoney" type="text" /> <input id="btnCharge" type="button" value="充值" onclick="recharge()" />
  余额 <span id="lblBalance"></span> <input id="btnBalance" type="button" value="查询余额" onclick="balance()" />
</form>
<script>
// The Ajax methods take SetKey keys (the company's is hdSeqNo); the money leaves the company's account that ChargeCompToSubData lists.
function key(s) { return InterfaceWeb.InterfaceWeb_Globals.SetKey(String(s)).value; }
function balance() { byId('lblBalance').innerText = InterfaceWeb.FaxExtension.ChargeFaxCompToSub.GetExtClientBalance(key(byId('ddlExt').value)).value; }
function recharge() {
    var x = new XMLHttpRequest();
    x.open('GET', '../Data/ChargeCompToSubData.aspx?seqNo=' + encodeURIComponent(byId('hdSeqNo').value), false);
    x.send();
    var account = /"ID":(\d+)/.exec(x.responseText)[1];
    var r = InterfaceWeb.FaxExtension.ChargeFaxCompToSub.ClientRecharge(key(byId('ddlExt').value), byId('hdSeqNo').value, key(account), byId('txtMoney').value).value;
    alert(r == 1 ? '充值成功！' : '充值失败！');
    balance();
}
</script>
</body>
</html>

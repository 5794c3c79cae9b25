<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebAPP.LeftMenu.LeftTemp" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>菜单</title><link id="cssLink" runat="server" rel="stylesheet" href="Styles/Default.css" />
<script src="ajaxpro/core.ashx"></script><script src="ajaxpro/LeftMenuAjax,Fax.ashx"></script><script src="ajaxpro/ReceiveFaxAjax,Fax.ashx"></script></head>
<body>
<form id="form1" runat="server">
<div id="tree"></div>
<div id="menu"></div>
</form>
<script>
function LeftGoto(url, target) { window.parent.frames[target].location = url.replace('../', ''); }
document.getElementById('tree').innerHTML = LeftMenuAjax.LoadTree().value;
document.getElementById('menu').innerHTML = LeftMenuAjax.GetLeftMenu().value;
var n = ReceiveFaxAjax.GetNoReadCount().value;
if (n && document.getElementById('noreadcount')) document.getElementById('noreadcount').innerHTML = '(' + n.split(',')[0] + ')';
</script>
</body>
</html>

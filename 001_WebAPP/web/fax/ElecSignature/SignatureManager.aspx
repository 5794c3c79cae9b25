<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebAPP.ElecSignature.SignatureManager" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Fax</title><link href="../Styles/Default.css" rel="stylesheet" /><script src="../Scripts/fax.js"></script></head>
<body>
<form id="form1" runat="server">
<link id="cssLink" runat="server" rel="stylesheet" />
  <asp:Literal ID="Literal_Notice" runat="server" />
  <asp:Repeater ID="Rpt_UserSealList" runat="server" OnItemCommand="Rpt_UserSealList_ItemCommand" />
  <div id="lbl_notice" runat="server"></div>
</form>
</body>
</html>

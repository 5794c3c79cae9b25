<%@ Page Language="C#" AutoEventWireup="true" Inherits="MoreService_Bills" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>Fax</title><link href="../Styles/Default.css" rel="stylesheet" /><script src="../Scripts/fax.js"></script></head>
<body>
<form id="form1" runat="server">
  <asp:DropDownList ID="DropDownListYear" runat="server" />
  <asp:Button ID="BtnSelect" runat="server" Text="BtnSelect" OnClick="BtnSelect_Click" />
  <asp:Panel ID="P_All" runat="server"></asp:Panel>
  <asp:Literal ID="lt_SingleFax" runat="server" />
  <asp:Literal ID="lt_GroupFax" runat="server" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="User_home" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Fax</title><link href="../Styles/Default.css" rel="stylesheet" /><script src="../Scripts/fax.js"></script></head>
<body>
<form id="form1" runat="server">
  <asp:Label ID="Label1" runat="server" />
  <asp:Label ID="Label4" runat="server" />
  <asp:Label ID="Label5" runat="server" />
  <asp:Label ID="Label6" runat="server" />
  <asp:Label ID="Label7" runat="server" />
  <asp:Label ID="Label8" runat="server" />
  <asp:Label ID="Label9" runat="server" />
  <asp:Label ID="Label10" runat="server" />
  <asp:Label ID="Label11" runat="server" />
  <asp:Literal ID="LiteralUserAccount" runat="server" />
  <asp:Label ID="lbl_mark" runat="server" />
  <asp:Literal ID="lt_Balance" runat="server" />
  <asp:Literal ID="lt_Open_Date" runat="server" />
  <asp:Literal ID="lt_RecvNew" runat="server" />
  <asp:Literal ID="lt_SendMulit" runat="server" />
  <asp:Literal ID="lt_SendSingle" runat="server" />
  <asp:Literal ID="lt_Term_Date" runat="server" />
  <asp:Panel ID="panelShow" runat="server"></asp:Panel>
</form>
</body>
</html>

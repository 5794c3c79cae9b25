<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrowseFile_PreviewFile" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Fax</title><link href="../Styles/Default.css" rel="stylesheet" /><script src="../Scripts/fax.js"></script></head>
<body>
<form id="form1" runat="server">
  <asp:RadioButton ID="rbText" runat="server" />
  <asp:CheckBox ID="chkPageHead" runat="server" />
  <asp:TextBox ID="txtHeadInfo" runat="server" />
  <asp:TextBox ID="txtFootInfo" runat="server" />
  <asp:CheckBox ID="chkCoverPageTest" runat="server" />
  <asp:TextBox ID="txtCRecver" runat="server" />
  <asp:TextBox ID="txtCRFaxNum" runat="server" />
  <asp:TextBox ID="txtCRCompany" runat="server" />
  <asp:TextBox ID="txtCSender" runat="server" />
  <asp:TextBox ID="txtCSCompany" runat="server" />
  <asp:TextBox ID="txtCSubject" runat="server" />
  <asp:CheckBox ID="chkConcelPageLimit" runat="server" />
  <input type="hidden" id="hidtext" runat="server" />
  <input type="hidden" id="hdFaxSendType" runat="server" />
</form>
</body>
</html>

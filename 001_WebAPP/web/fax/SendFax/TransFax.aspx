<%@ Page Language="C#" AutoEventWireup="true" Inherits="SendFax_TransFax" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>Fax</title><link href="../Styles/Default.css" rel="stylesheet" /><script src="../Scripts/fax.js"></script></head>
<body>
<form id="upMoreFile" runat="server">
  <input type="text" id="txtLinenum0" runat="server" />
  <input type="text" id="txtExtention0" runat="server" />
  <input type="text" id="txtLinenum1" runat="server" />
  <input type="text" id="txtExtention1" runat="server" />
  <input type="text" id="txtLinenum2" runat="server" />
  <input type="text" id="txtExtention2" runat="server" />
  <input type="text" id="txtLinenum3" runat="server" />
  <input type="text" id="txtExtention3" runat="server" />
  <input type="text" id="txtLinenum4" runat="server" />
  <input type="text" id="txtExtention4" runat="server" />
  <asp:TextBox ID="txtFaxFile" runat="server" />
  <asp:HiddenField ID="HiddenField1" runat="server" />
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
  <input type="hidden" id="hdCSender" runat="server" />
  <input type="hidden" id="hdCSCompany" runat="server" />
  <input type="hidden" id="hdResendTime" runat="server" />
  <asp:CheckBox ID="chkResend" runat="server" />
  <asp:DropDownList ID="ddlResendTime" runat="server"><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem></asp:DropDownList>
  <asp:TextBox ID="txtResenddelay" runat="server" />
  <asp:CheckBox ID="chkMobile" runat="server" />
  <asp:TextBox ID="txtMobile" runat="server" />
  <asp:CheckBox ID="chkConcelPageLimit" runat="server" />
  <asp:TextBox ID="txtSendTime" runat="server" />
  <input type="hidden" id="hdCount" runat="server" />
  <asp:Button ID="btnSend" runat="server" Text="转发" OnClick="btnSend_Click" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="SendFax_SendFax" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>Fax</title></head>
<body>
<form id="upMoreFile" runat="server">
  <asp:ListBox ID="lb_ExcelAddr" runat="server" />
  <asp:Button ID="btnAddExcel" runat="server" Text="btnAddExcel" />
  <asp:Button ID="btnDelExcel" runat="server" Text="btnDelExcel" />
  <asp:ListBox ID="lb_ExcelList" runat="server" />
  <asp:RadioButton ID="rbFile" runat="server" />
  <asp:RadioButton ID="rbText" runat="server" />
  <input type="hidden" id="hidtext" runat="server" />
  <asp:CheckBox ID="chkPageHead" runat="server" />
  <asp:TextBox ID="txtHeadInfo" runat="server" />
  <asp:TextBox ID="txtFootInfo" runat="server" />
  <asp:CheckBox ID="chkCoverPageTest" runat="server" />
  <asp:TextBox ID="txtCSender" runat="server" />
  <asp:TextBox ID="txtCSCompany" runat="server" />
  <asp:TextBox ID="txtCSubject" runat="server" />
  <asp:TextBox ID="txtCRecver" runat="server" />
  <asp:TextBox ID="txtCRFaxNum" runat="server" />
  <asp:TextBox ID="txtCRCompany" runat="server" />
  <input type="hidden" id="hdFaxSendType" runat="server" />
  <input type="hidden" id="hdFaxID" runat="server" />
  <input type="hidden" id="hdCSender" runat="server" />
  <input type="hidden" id="hdCSCompany" runat="server" />
  <input type="hidden" id="hdResendTime" runat="server" />
  <asp:CheckBox ID="chkResend" runat="server" />
  <asp:DropDownList ID="ddlResendTime" runat="server" />
  <asp:TextBox ID="txtResenddelay" runat="server" />
  <asp:CheckBox ID="chkConcelPageLimit" runat="server" />
  <asp:TextBox ID="txtSendTime" runat="server" />
  <input type="hidden" id="Hid_ExcelText" runat="server" />
  <input type="hidden" id="Hid_Excel" runat="server" />
  <input type="hidden" id="Hid_User" runat="server" />
  <input type="hidden" id="Hid_Group" runat="server" />
  <input type="hidden" id="hdFileSize" runat="server" />
  <input type="hidden" id="hdCount" runat="server" />
  <input type="hidden" id="do_btnSend" runat="server" />
</form>
</body>
</html>

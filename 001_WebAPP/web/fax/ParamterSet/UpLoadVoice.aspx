<%@ Page Language="C#" AutoEventWireup="true" Inherits="ParamterSet_UpLoadVoice" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Fax</title></head>
<body>
<form id="form1" runat="server">
  <asp:RadioButtonList ID="rbtnVoiceType" runat="server" />
  <asp:CheckBox ID="ChkSendVoice" runat="server" />
  <asp:CheckBox ID="ChkRecVoice" runat="server" />
  <asp:FileUpload ID="voiceFileUpload" runat="server" />
  <asp:Button ID="btnSubmit" runat="server" Text="btnSubmit" OnClick="btnSubmit_Click" />
  <asp:TextBox ID="txtFileName" runat="server" />
  <asp:TextBox ID="txtFileContent" runat="server" />
  <asp:DropDownList ID="DropDownListVoiceType" runat="server" />
  <asp:Button ID="btnBeen" runat="server" Text="btnBeen" OnClick="btnBeen_Click" />
  <asp:DropDownList ID="DropDownListRec" runat="server" />
  <asp:Button ID="btnModify" runat="server" Text="btnModify" />
  <asp:DropDownList ID="DropDownListSend" runat="server" />
  <asp:Button ID="Text1" runat="server" Text="Text1" />
  <asp:Label ID="lblInfo" runat="server" />
  <asp:GridView ID="FaxVoiceList" runat="server" OnRowCommand="FaxVoiceList_RowCommand" OnRowDataBound="FaxVoiceList_RowDataBound" OnRowDeleting="FaxVoiceList_RowDeleting"></asp:GridView>
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="SendFax_SendFax" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>群发传真</title><link href="<%= css %>" rel="stylesheet" /><script src="../Scripts/fax.js"></script></head>
<body>
<form id="upMoreFile" runat="server" enctype="multipart/form-data">
<table class="form">
<tr><td>群发录</td><td><asp:ListBox ID="lb_ExcelAddr" runat="server" Rows="6" />
  <asp:Button ID="btnAddExcel" runat="server" Text="&gt;&gt;" UseSubmitBehavior="false" /> <asp:Button ID="btnDelExcel" runat="server" Text="&lt;&lt;" UseSubmitBehavior="false" />
  <asp:ListBox ID="lb_ExcelList" runat="server" Rows="6" /></td></tr>
<tr><td>导入号码</td><td><input type="file" name="addrFile" /> (每行: 姓名;传真号)</td></tr>
<tr><td>内容</td><td><asp:RadioButton ID="rbFile" runat="server" GroupName="content" Text="上传文件" Checked="true" /> <input type="file" name="file0" /><br />
  <asp:RadioButton ID="rbText" runat="server" GroupName="content" Text="输入文本" /> <textarea rows="6" cols="60" onchange="changeText(this)"></textarea>
  <input type="hidden" id="hidtext" runat="server" /></td></tr>
<tr><td><asp:CheckBox ID="chkPageHead" runat="server" Text="页眉页脚" /></td><td><asp:TextBox ID="txtHeadInfo" runat="server" Text="收件人" /> <asp:TextBox ID="txtFootInfo" runat="server" Text="发件人" /></td></tr>
<tr><td><asp:CheckBox ID="chkCoverPageTest" runat="server" Text="封面" /></td><td>收件人 <asp:TextBox ID="txtCRecver" runat="server" /> 传真 <asp:TextBox ID="txtCRFaxNum" runat="server" />
  公司 <asp:TextBox ID="txtCRCompany" runat="server" /><br />发件人 <asp:TextBox ID="txtCSender" runat="server" /> 公司 <asp:TextBox ID="txtCSCompany" runat="server" />
  主题 <asp:TextBox ID="txtCSubject" runat="server" /></td></tr>
<tr><td><asp:CheckBox ID="chkResend" runat="server" Text="失败重发" /></td><td>次数 <asp:DropDownList ID="ddlResendTime" runat="server"><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem></asp:DropDownList>
  间隔(分钟) <asp:TextBox ID="txtResenddelay" runat="server" /></td></tr>
<tr><td><asp:CheckBox ID="chkConcelPageLimit" runat="server" Text="需要审核" /></td><td>定时 <asp:TextBox ID="txtSendTime" runat="server" Text="定时发送" /></td></tr>
</table>
<input type="hidden" id="hdFaxSendType" runat="server" /><input type="hidden" id="hdFaxID" runat="server" /><input type="hidden" id="hdCSender" runat="server" />
<input type="hidden" id="hdCSCompany" runat="server" /><input type="hidden" id="hdResendTime" runat="server" /><input type="hidden" id="Hid_ExcelText" runat="server" />
<input type="hidden" id="Hid_Excel" runat="server" /><input type="hidden" id="Hid_User" runat="server" /><input type="hidden" id="Hid_Group" runat="server" />
<input type="hidden" id="hdFileSize" runat="server" /><input type="hidden" id="hdCount" runat="server" /><input type="hidden" id="do_btnSend" runat="server" />
<input type="button" value="发送" onclick="byId('do_btnSend').value='true';this.form.submit();" />
</form>
</body>
</html>

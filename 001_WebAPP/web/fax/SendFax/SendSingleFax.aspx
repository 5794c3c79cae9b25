<%@ Page Language="C#" AutoEventWireup="true" Inherits="SendFax_SendSingleFax" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>发送传真</title><link href="<%= css %>" rel="stylesheet" /><script src="../Scripts/fax.js"></script></head>
<body>
<form id="upMoreFile" runat="server" enctype="multipart/form-data">
<table class="form">
<tr><td>传真号码</td><td>
  <input type="text" id="txtLinenum0" runat="server" /> 分机 <input type="text" id="txtExtention0" runat="server" /><br />
  <input type="text" id="txtLinenum1" runat="server" /> 分机 <input type="text" id="txtExtention1" runat="server" /><br />
  <input type="text" id="txtLinenum2" runat="server" /> 分机 <input type="text" id="txtExtention2" runat="server" /><br />
  <input type="text" id="txtLinenum3" runat="server" /> 分机 <input type="text" id="txtExtention3" runat="server" /><br />
  <input type="text" id="txtLinenum4" runat="server" /> 分机 <input type="text" id="txtExtention4" runat="server" /></td></tr>
<tr><td>内容</td><td><asp:RadioButton ID="rbFile" runat="server" GroupName="content" Text="上传文件" Checked="true" /> <input type="file" id="file0" runat="server" /><br />
  <asp:RadioButton ID="rbText" runat="server" GroupName="content" Text="输入文本" /> <textarea id="txtContent" rows="6" cols="60" onchange="changeText(this)"></textarea>
  <input type="hidden" id="hidtext" runat="server" /></td></tr>
<tr><td><asp:CheckBox ID="chkPageHead" runat="server" Text="页眉页脚" /></td><td><asp:TextBox ID="txtHeadInfo" runat="server" Text="收件人" /> <asp:TextBox ID="txtFootInfo" runat="server" Text="发件人" /></td></tr>
<tr><td><asp:CheckBox ID="chkCoverPageTest" runat="server" Text="封面" /></td><td>收件人 <asp:TextBox ID="txtCRecver" runat="server" /> 传真 <asp:TextBox ID="txtCRFaxNum" runat="server" />
  公司 <asp:TextBox ID="txtCRCompany" runat="server" /><br />发件人 <asp:TextBox ID="txtCSender" runat="server" /> 公司 <asp:TextBox ID="txtCSCompany" runat="server" />
  主题 <asp:TextBox ID="txtCSubject" runat="server" /></td></tr>
<tr><td><asp:CheckBox ID="chkResend" runat="server" Text="失败重发" /></td><td>次数 <asp:DropDownList ID="ddlResendTime" runat="server"><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem></asp:DropDownList>
  间隔(分钟) <asp:TextBox ID="txtResenddelay" runat="server" /></td></tr>
<tr><td><asp:CheckBox ID="chkMobile" runat="server" Text="短信通知" /></td><td><asp:TextBox ID="txtMobile" runat="server" /></td></tr>
<tr><td><asp:CheckBox ID="chkConcelPageLimit" runat="server" Text="校验页数" /></td><td>定时 <asp:TextBox ID="txtSendTime" runat="server" Text="定时发送" /></td></tr>
</table>
<input type="hidden" id="hdFaxID" runat="server" /><input type="hidden" id="hdCSender" runat="server" /><input type="hidden" id="hdCSCompany" runat="server" />
<input type="hidden" id="hdResendTime" runat="server" /><input type="hidden" id="hdFileSize" runat="server" /><input type="hidden" id="hdCount" runat="server" />
<input type="hidden" id="do_btnSend" runat="server" /><input type="hidden" id="hd_ViewModel" runat="server" /><input type="hidden" id="hd_tifUrl" runat="server" />
<input type="button" value="预览" onclick="previewFax(this.form)" /> <input type="button" value="发送" onclick="sendFax(this.form)" />
</form>
</body>
</html>

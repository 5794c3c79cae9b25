<%@ Page Language="C#" AutoEventWireup="true" Inherits="ParamterSet_UpLoadVoice" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>语音设置</title><link href="../Styles/Default.css" rel="stylesheet" /><script src="../Scripts/fax.js"></script><script>function loadVoiceType() { }
function checkBeenVoice() { if (byId('txtFileName').value == '' || byId('txtFileContent').value == '') { alert('请输入语音名称和内容！'); return false; } return true; }</script></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<table class="form">
<tr><td>方式</td><td><asp:RadioButtonList ID="rbtnVoiceType" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">上传语音</asp:ListItem><asp:ListItem Value="2">文字合成</asp:ListItem></asp:RadioButtonList>
  <asp:CheckBox ID="ChkSendVoice" runat="server" Text="发送时播放" /> <asp:CheckBox ID="ChkRecVoice" runat="server" Text="接收时播放" /></td></tr>
<tr><td>语音文件 (A-law 8K WAV)</td><td><asp:FileUpload ID="voiceFileUpload" runat="server" /> <asp:Button ID="btnSubmit" runat="server" Text="上传" OnClick="btnSubmit_Click" /></td></tr>
<tr><td>文字合成</td><td>名称 <asp:TextBox ID="txtFileName" runat="server" /> 内容 <asp:TextBox ID="txtFileContent" runat="server" TextMode="MultiLine" />
  <asp:DropDownList ID="DropDownListVoiceType" runat="server"><asp:ListItem Value="1">女声</asp:ListItem><asp:ListItem Value="2">男声</asp:ListItem></asp:DropDownList>
  <asp:Button ID="btnBeen" runat="server" Text="合成" OnClick="btnBeen_Click" /></td></tr>
<tr><td>接收语音</td><td><asp:DropDownList ID="DropDownListRec" runat="server" /> 发送语音 <asp:DropDownList ID="DropDownListSend" runat="server" /> <asp:Button ID="btnModify" runat="server" Text="保存" /></td></tr>
</table>
<asp:Button ID="Text1" runat="server" Text="" style="display:none" />
<asp:Label ID="lblInfo" runat="server" />
<asp:GridView ID="FaxVoiceList" runat="server" CssClass="list" AutoGenerateColumns="false" OnRowCommand="FaxVoiceList_RowCommand" OnRowDeleting="FaxVoiceList_RowDeleting" OnRowDataBound="FaxVoiceList_RowDataBound">
<Columns>
  <asp:BoundField DataField="CrDate" HeaderText="时间" />
  <asp:BoundField DataField="FileName" HeaderText="名称" />
  <asp:TemplateField HeaderText="类型"><ItemTemplate><%# Eval("VoiceType").ToString() == "1" ? "上传" : "合成" %></ItemTemplate></asp:TemplateField>
  <asp:TemplateField HeaderText="下载"><ItemTemplate><asp:LinkButton ID="lbDown" runat="server" CommandName="updown" CommandArgument='<%# System.Configuration.ConfigurationManager.AppSettings["SrcFilePath"] + Eval("SrcFileName") %>' Text="下载" /></ItemTemplate></asp:TemplateField>
  <asp:TemplateField HeaderText="删除"><ItemTemplate><asp:LinkButton ID="lbDel" runat="server" CommandName="delete" CommandArgument='<%# Eval("VoiceNo") + "," + Eval("SeqNo") %>' Text="删除" /></ItemTemplate></asp:TemplateField>
  <asp:BoundField DataField="VoiceNo" HeaderText="编号" />
</Columns>
</asp:GridView>
</form>
</body>
</html>

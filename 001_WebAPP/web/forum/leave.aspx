<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebApp.OutWeb.ZJ_Forum.leave" %>
<%@ Register TagPrefix="uc" TagName="Head" Src="WebUserControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="Clock" Src="WebUserControl2.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>案件交流论坛</title>
<script type="text/javascript">function button_insert() { return document.getElementById('content').value.length > 0; }</script>
</head>
<body>
<form id="form1" runat="server">
  <uc:Head ID="WebUserControl1" runat="server" />
  <asp:HyperLink ID="HyperLink1" runat="server" Text="返回论坛" />
  <a id="Image1Link" runat="server" href="look_leave.aspx"><asp:Image ID="Image1" runat="server" AlternateText="搜索" /></a>
  <h3><asp:Label ID="title_name" runat="server" /> <asp:Label ID="l_name" runat="server" /></h3>
  <h2><asp:Label ID="title_name1" runat="server" /></h2>
  主题：<asp:TextBox ID="leave_name" runat="server" />
  <asp:Label ID="Label1" runat="server" Text="版块：" /><asp:DropDownList ID="DropDownList1" runat="server" />
  姓名：<asp:TextBox ID="TextBox1" runat="server" />
  职务：<asp:TextBox ID="TextBox2" runat="server" />
  单位：<asp:TextBox ID="TextBox3" runat="server" />
  <textarea id="content" name="content" rows="12" cols="80"></textarea>
  <asp:Button ID="Button1" runat="server" Text="发 表" OnClick="Button1_Click" />
  <uc:Clock ID="WebUserControl2_1" runat="server" />
</form>
</body>
</html>

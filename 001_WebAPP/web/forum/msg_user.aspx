<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebApp.OutWeb.ZJ_Forum.msg_user" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>会员资料</title></head>
<body>
<form id="form1" runat="server">
  <h3><asp:Label ID="title" runat="server" /></h3>
  会员：<asp:Label ID="Label1" runat="server" />
  原密码：<asp:TextBox ID="old_ps" runat="server" TextMode="Password" />
  新密码：<asp:TextBox ID="Pass_word1" runat="server" TextMode="Password" />
  确认：<asp:TextBox ID="Pass_word2" runat="server" TextMode="Password" />
  注册时间：<asp:Label ID="register_time" runat="server" /> 发帖数：<asp:Label ID="leave_nb" runat="server" />
  Email：<asp:Label ID="E_mail" runat="server" /> 职务：<asp:Label ID="job" runat="server" />
  头像：<asp:Image ID="Image1" runat="server" Visible="false" />
  <asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" />
  称号：<asp:TextBox ID="honor" runat="server" />
  性别：<asp:DropDownList ID="sex" runat="server"><asp:ListItem>男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:DropDownList>
  生日：<asp:TextBox ID="birthday" runat="server" />
  <asp:Button ID="Button1" runat="server" Text="修 改" OnClick="Button1_Click" />
</form>
</body>
</html>

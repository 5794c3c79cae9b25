<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebApp.OutWeb.ZJ_Forum.look_leave" %>
<%@ Register TagPrefix="uc" TagName="Head" Src="WebUserControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="Clock" Src="WebUserControl2.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>案件交流论坛 - 搜索贴子</title></head>
<body>
<form id="form1" runat="server">
  <uc:Head ID="WebUserControl1" runat="server" />
  <asp:HyperLink ID="HyperLink1" runat="server" Text="返回论坛" />
  <a id="Image1Link" runat="server" href="leave.aspx"><asp:Image ID="Image1" runat="server" AlternateText="发帖" /></a>
  <h3><asp:Label ID="title_name" runat="server" /></h3>
  关键字：<asp:TextBox ID="leave_name" runat="server" />
  <asp:DropDownList ID="leave_type" runat="server" />
  <asp:Button ID="Button1" runat="server" Text="搜 索" OnClick="Button1_Click" />
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" AllowSorting="true"
      OnPageIndexChanging="GridView1_PageIndexChanging" OnSorting="GridView1_Sorting">
    <Columns>
      <asp:BoundField DataField="leave_word_name" HeaderText="主题" SortExpression="leave_word_name" />
      <asp:BoundField DataField="author" HeaderText="作者" SortExpression="author" />
      <asp:BoundField DataField="leave_time" HeaderText="发表时间" SortExpression="leave_time" />
      <asp:BoundField DataField="hits" HeaderText="点击" SortExpression="hits" />
    </Columns>
  </asp:GridView>
  <uc:Clock ID="WebUserControl2_1" runat="server" />
</form>
</body>
</html>

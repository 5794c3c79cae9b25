<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebApp.OutWeb.ZJ_Forum.WebUserControl" %>
<div class="forum-head">
  <b>案件交流论坛</b> - <asp:Label ID="Label2" runat="server" />
  <asp:Label ID="Label1" runat="server" /><asp:Label ID="Label3" runat="server" />
  <asp:LinkButton ID="LinkButton1" runat="server" Text="我的资料" />
  <asp:LinkButton ID="LinkButton2" runat="server" Text="我的帖子" />
  <asp:LinkButton ID="LinkButton3" runat="server" />
</div>

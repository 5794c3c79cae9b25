<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebApp.OutWeb.ZJ_Forum.WebUserControl2" %>
<div class="forum-foot"><asp:Label ID="Label1" runat="server" /> <asp:Label ID="Label2" runat="server" /></div>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebApp.AjaxDemo" %>
<%@ Register TagPrefix="ajax" Namespace="Web.AjaxControl" Assembly="WebApp.Supervision" %>
<!DOCTYPE html>
<html><head><title>AjaxDemo</title></head>
<body><form id="frm" runat="server">
<asp:CheckBox ID="CheckBox1" runat="server" /> <asp:TextBox ID="TextBox2" runat="server" />
<ajax:AjaxButton ID="btnAjax" runat="server" Text="Ajax" ArgumentControl="TextBox2" ResultControl="AjaxRepeater1" />
<ajax:AjaxRepeater ID="ajaxRepeater" runat="server" />
<ajax:AjaxRepeater ID="AjaxRepeater1" runat="server" />
</form></body></html>

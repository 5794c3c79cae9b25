<%@ Page Language="C#" AutoEventWireup="true" Inherits="Extension_Extension" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Fax</title><link href="../Styles/Default.css" rel="stylesheet" /><script src="../Scripts/fax.js"></script></head>
<body>
<form id="form1" runat="server">
  <asp:TextBox ID="txtExtension" runat="server" />
  <asp:Button ID="btnCheckExtension" runat="server" Text="btnCheckExtension" />
  <asp:TextBox ID="txtUserAccountNo" runat="server" />
  <asp:Button ID="btnCheckUserAccount" runat="server" Text="btnCheckUserAccount" />
  <asp:TextBox ID="txtUserPassword" runat="server" TextMode="Password" />
  <asp:TextBox ID="txtRepeatUserPassword" runat="server" TextMode="Password" />
  <asp:TextBox ID="txtUserName" runat="server" />
  <asp:DropDownList ID="selSex" runat="server"><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:DropDownList>
  <asp:TextBox ID="txtIdentityCard" runat="server" />
  <asp:TextBox ID="txtPostCode" runat="server" />
  <asp:TextBox ID="txtEmail" runat="server" />
  <asp:LinkButton ID="LinkBtnEmail" runat="server" Text="LinkBtnEmail" />
  <asp:TextBox ID="txtHomePhone" runat="server" />
  <asp:TextBox ID="txtMobile" runat="server" />
  <asp:TextBox ID="txtJobPhone" runat="server" />
  <asp:TextBox ID="txtFax" runat="server" />
  <asp:TextBox ID="txtAddress" runat="server" />
  <asp:TextBox ID="tbxRemark" runat="server" />
  <asp:HiddenField ID="HiddenField1" runat="server" />
  <asp:HiddenField ID="hdAccountID" runat="server" />
  <asp:HiddenField ID="hdPassWord" runat="server" />
  <asp:HiddenField ID="hdEmail" runat="server" />
  <asp:Label ID="lblError" runat="server" />
  <asp:Button ID="BtnOk" runat="server" Text="BtnOk" OnClick="BtnOk_Click" />
  <asp:Button ID="btnModify" runat="server" Text="btnModify" OnClick="btnModify_Click" />
  <asp:Button ID="btnClose" runat="server" Text="btnClose" />
</form>
</body>
</html>

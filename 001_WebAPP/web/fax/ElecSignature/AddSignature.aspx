<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebAPP.ElecSignature.AddSignature" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Fax</title><link href="../Styles/Default.css" rel="stylesheet" /><script src="../Scripts/fax.js"></script></head>
<body>
<form id="form1" runat="server">
  <asp:HiddenField ID="hd_sealId" runat="server" />
  <div id="lbl_title" runat="server"></div>
  <img id="previewImg" runat="server" alt="" />
  <table><tr><td id="td_1" runat="server"></td></tr></table>
  <table><tr id="tr_1" runat="server"><td></td></tr></table>
  <table><tr id="tr_2" runat="server"><td></td></tr></table>
  <asp:TextBox ID="txt_sealName" runat="server" />
  <asp:TextBox ID="txt_seqlRemark" runat="server" />
  <asp:FileUpload ID="upImgFile" runat="server" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebAPP.ElecSignature.AddSignature" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>电子签章</title><link href="../Styles/Default.css" rel="stylesheet" /><script src="../Scripts/fax.js"></script></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<h3 id="lbl_title" runat="server">添加签章</h3>
<asp:HiddenField ID="hd_sealId" runat="server" />
<table class="form">
<tr><td>签章名称</td><td><asp:TextBox ID="txt_sealName" runat="server" /></td></tr>
<tr><td id="td_1" runat="server">签章图像：</td><td><img id="previewImg" runat="server" alt="" /></td></tr>
<tr id="tr_1" runat="server"><td>上传图像</td><td><asp:FileUpload ID="upImgFile" runat="server" /></td></tr>
<tr id="tr_2" runat="server"><td></td><td>(jpg/gif/png/bmp)</td></tr>
<tr><td>备注</td><td><asp:TextBox ID="txt_seqlRemark" runat="server" /></td></tr>
</table>
<asp:Button ID="btn_save" runat="server" Text="保存" OnClick="btn_save_Click" />
</form>
</body>
</html>

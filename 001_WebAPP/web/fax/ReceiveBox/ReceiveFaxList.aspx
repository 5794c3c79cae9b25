<%@ Page Language="C#" AutoEventWireup="true" Inherits="ReceiveBox_ReceiveFaxList" %>
<%@ Register Assembly="Fax" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>Fax</title></head>
<body>
<form id="form1" runat="server">
  <asp:DropDownList ID="selTime" runat="server" />
  <asp:TextBox ID="txtFax" runat="server" />
  <asp:TextBox ID="txtSub" runat="server" />
  <asp:Button ID="searchbut" runat="server" Text="searchbut" OnClick="searchbut_Click" />
  <asp:Label ID="PanelDate" runat="server" />
  <input type="text" id="txtBeginTime" runat="server" />
  <input type="text" id="txtEndTime" runat="server" />
  <asp:LinkButton ID="LinkButton1" runat="server" Text="LinkButton1" />
  <asp:LinkButton ID="btnAll" runat="server" Text="btnAll" />
  <asp:LinkButton ID="btnNoRead" runat="server" Text="btnNoRead" />
  <asp:LinkButton ID="btnRead" runat="server" Text="btnRead" />
  <asp:Button ID="btnDele" runat="server" Text="btnDele" />
  <asp:Button ID="exportexcel" runat="server" Text="exportexcel" OnClick="exportexcel_Click" />
  <asp:HiddenField ID="hidList" runat="server" />
  <asp:HiddenField ID="hidtype" runat="server" />
  <asp:Literal ID="DIVTIP" runat="server" />
  <asp:GridView ID="RecvBoxList" runat="server"></asp:GridView>
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="10" OnPageChanged="AspNetPager1_PageChanged" />
  <asp:DropDownList ID="selDel" runat="server" />
  <asp:Button ID="batchdelete" runat="server" Text="batchdelete" OnClick="batchdelete_Click" />
  <asp:HiddenField ID="hdTotalRows" runat="server" />
</form>
</body>
</html>

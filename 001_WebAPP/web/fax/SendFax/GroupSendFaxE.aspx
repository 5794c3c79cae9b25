<%@ Page Language="C#" AutoEventWireup="true" Inherits="SendFax_GroupSendFaxE" %>
<%@ Register Assembly="Fax" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>Fax</title></head>
<body>
<form id="form1" runat="server">
  <asp:DropDownList ID="selectTime" runat="server" />
  <asp:TextBox ID="subject" runat="server" />
  <asp:TextBox ID="txtExtension" runat="server" />
  <asp:TextBox ID="txtUserAccount" runat="server" />
  <asp:Button ID="searchbut" runat="server" Text="searchbut" OnClick="searchbut_Click" />
  <asp:Label ID="PanelDate" runat="server" />
  <input type="text" id="txtStartTime" runat="server" />
  <input type="text" id="txtEndTime" runat="server" />
  <asp:LinkButton ID="LinkButton2" runat="server" Text="LinkButton2" />
  <asp:LinkButton ID="resf" runat="server" Text="resf" OnClick="resf_Click" />
  <asp:DropDownList ID="selectArea" runat="server" />
  <asp:Button ID="selexport" runat="server" Text="selexport" OnClick="selexport_Click" />
  <asp:GridView ID="GroupSendList" runat="server" OnRowCommand="GroupSendList_RowCommand" OnRowDataBound="GroupSendList_RowDataBound"></asp:GridView>
  <asp:Literal ID="TipDiv" runat="server" />
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="10" OnPageChanged="AspNetPager1_PageChanged" />
  <asp:HiddenField ID="hdTotalRows" runat="server" />
</form>
</body>
</html>

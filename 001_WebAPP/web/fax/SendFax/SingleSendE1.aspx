<%@ Page Language="C#" AutoEventWireup="true" Inherits="SendFax_SingleSendE1" %>
<%@ Register Assembly="Fax" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>Fax</title></head>
<body>
<form id="form1" runat="server">
  <asp:DropDownList ID="selectTime" runat="server" />
  <asp:TextBox ID="subject" runat="server" />
  <asp:TextBox ID="fax_num" runat="server" />
  <asp:TextBox ID="txtExtension" runat="server" />
  <asp:TextBox ID="txtUserAcount" runat="server" />
  <asp:TextBox ID="receiver" runat="server" />
  <asp:TextBox ID="recieverCompany" runat="server" />
  <asp:Button ID="searchbut" runat="server" Text="searchbut" OnClick="searchbut_Click" />
  <asp:Label ID="PanelDate" runat="server" />
  <input type="text" id="txtStartTime" runat="server" />
  <input type="text" id="txtEndTime" runat="server" />
  <asp:LinkButton ID="LinkButton2" runat="server" Text="LinkButton2" />
  <asp:LinkButton ID="resf" runat="server" Text="resf" OnClick="resf_Click" />
  <asp:LinkButton ID="all" runat="server" Text="all" />
  <asp:LinkButton ID="success" runat="server" Text="success" />
  <asp:LinkButton ID="faild" runat="server" Text="faild" />
  <asp:Label ID="line" runat="server" />
  <asp:LinkButton ID="sending" runat="server" Text="sending" />
  <asp:LinkButton ID="notsend" runat="server" Text="notsend" />
  <asp:DropDownList ID="exporttype" runat="server" />
  <asp:Button ID="selexport" runat="server" Text="selexport" OnClick="selexport_Click" />
  <asp:HiddenField ID="hiddType" runat="server" />
  <asp:Literal ID="TipDiv" runat="server" />
  <asp:GridView ID="SingleSendList" runat="server" OnRowCommand="SingleSendList_RowCommand" OnRowDataBound="SingleSendList_RowDataBound"></asp:GridView>
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="10" OnPageChanged="AspNetPager1_PageChanged" />
  <asp:HiddenField ID="hdTotalRows" runat="server" />
</form>
</body>
</html>

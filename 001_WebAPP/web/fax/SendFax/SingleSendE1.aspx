<%@ Page Language="C#" AutoEventWireup="true" Inherits="SendFax_SingleSendE1" %>
<%@ Register Assembly="Fax" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>单发箱(企业)</title><link href="<%= css %>" rel="stylesheet" /></head>
<body>
<form id="form1" runat="server">
<div class="search">时间 <asp:DropDownList ID="selectTime" runat="server"><asp:ListItem Value="0">全部</asp:ListItem><asp:ListItem Value="1">今天</asp:ListItem><asp:ListItem Value="2">一周内</asp:ListItem><asp:ListItem Value="3">一月内</asp:ListItem></asp:DropDownList>
  <asp:Label ID="PanelDate" runat="server">从 <input type="text" id="txtStartTime" runat="server" /> 到 <input type="text" id="txtEndTime" runat="server" /></asp:Label>
  主题 <asp:TextBox ID="subject" runat="server" /> 传真号 <asp:TextBox ID="fax_num" runat="server" /> 分机 <asp:TextBox ID="txtExtension" runat="server" />
  账号 <asp:TextBox ID="txtUserAcount" runat="server" /> 收件人 <asp:TextBox ID="receiver" runat="server" /> 公司 <asp:TextBox ID="recieverCompany" runat="server" />
  <asp:Button ID="searchbut" runat="server" Text="查询" OnClick="searchbut_Click" /> <asp:LinkButton ID="LinkButton2" runat="server" Text="高级" /> <asp:LinkButton ID="resf" runat="server" Text="刷新" OnClick="resf_Click" />
</div>
<div class="views">
  <asp:LinkButton ID="all" runat="server" Text="全部" CommandName="allrecords" OnCommand="GetRecord_Click" />
  <asp:LinkButton ID="success" runat="server" Text="发送成功" CommandName="successrecords" OnCommand="GetRecord_Click" />
  <asp:LinkButton ID="faild" runat="server" Text="发送失败" CommandName="faildrecords" OnCommand="GetRecord_Click" /> <asp:Label ID="line" runat="server" Text="|" />
  <asp:LinkButton ID="sending" runat="server" Text="正在发送" CommandName="sendingrecords" OnCommand="GetRecord_Click" />
  <asp:LinkButton ID="notsend" runat="server" Text="未能发送" CommandName="notsendrecords" OnCommand="GetRecord_Click" />
</div>
<asp:Literal ID="TipDiv" runat="server" />
<asp:GridView ID="SingleSendList" runat="server" CssClass="list" AutoGenerateColumns="false" OnRowCommand="SingleSendList_RowCommand" OnRowDataBound="SingleSendList_RowDataBound">
<Columns>
  <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckBox2" runat="server" /></ItemTemplate></asp:TemplateField>
  <asp:BoundField DataField="Extension" HeaderText="分机" />
  <asp:BoundField DataField="UserAccount" HeaderText="账号" />
  <asp:BoundField DataField="FaxNum" HeaderText="传真号" />
  <asp:BoundField DataField="Receiver" HeaderText="收件人" />
  <asp:BoundField DataField="Subject" HeaderText="主题" />
  <asp:BoundField DataField="Pages" HeaderText="页数" />
  <asp:BoundField DataField="Sts" HeaderText="状态" />
  <asp:BoundField DataField="SubmitTime" HeaderText="提交时间" />
  <asp:TemplateField HeaderText="查看"><ItemTemplate><asp:LinkButton ID="lbShow" runat="server" CommandName="Show" CommandArgument='<%# Eval("SubmitTime") + "," + Eval("BatchNo") + "," + Eval("TifFile") %>' Text="查看" /></ItemTemplate></asp:TemplateField>
  <asp:TemplateField HeaderText="文件"><ItemTemplate><asp:LinkButton ID="lbFile" runat="server" CommandName="updown" CommandArgument='<%# Eval("FaxFile") %>' Text='<%# Eval("UserFile") %>' /></ItemTemplate></asp:TemplateField>
  <asp:BoundField DataField="SysID" HeaderText="编号" />
</Columns>
</asp:GridView>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="10" OnPageChanged="AspNetPager1_PageChanged" />
<div class="actions">
  <asp:Button ID="Comim_ReSend" runat="server" Text="重发" OnClick="Comim_ReSend_Click" />
  导出 <asp:DropDownList ID="exporttype" runat="server"><asp:ListItem Value="0">全部</asp:ListItem><asp:ListItem Value="1">成功</asp:ListItem><asp:ListItem Value="2">失败</asp:ListItem></asp:DropDownList>
  <asp:Button ID="selexport" runat="server" Text="导出" OnClick="selexport_Click" />
</div>
<asp:HiddenField ID="hiddType" runat="server" /><asp:HiddenField ID="hdTotalRows" runat="server" />
</form>
</body>
</html>

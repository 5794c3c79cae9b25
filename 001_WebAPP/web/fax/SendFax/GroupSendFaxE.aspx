<%@ Page Language="C#" AutoEventWireup="true" Inherits="SendFax_GroupSendFaxE" %>
<%@ Register Assembly="Fax" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>群发箱(企业)</title><link href="<%= css %>" rel="stylesheet" /></head>
<body>
<form id="form1" runat="server">
<div class="search">时间 <asp:DropDownList ID="selectTime" runat="server"><asp:ListItem Value="0">全部</asp:ListItem><asp:ListItem Value="1">今天</asp:ListItem><asp:ListItem Value="2">一周内</asp:ListItem><asp:ListItem Value="3">一月内</asp:ListItem></asp:DropDownList>
  <asp:Label ID="PanelDate" runat="server">从 <input type="text" id="txtStartTime" runat="server" /> 到 <input type="text" id="txtEndTime" runat="server" /></asp:Label>
  主题 <asp:TextBox ID="subject" runat="server" /> 分机 <asp:TextBox ID="txtExtension" runat="server" /> 账号 <asp:TextBox ID="txtUserAccount" runat="server" />
  <asp:Button ID="searchbut" runat="server" Text="查询" OnClick="searchbut_Click" /> <asp:LinkButton ID="LinkButton2" runat="server" Text="高级" /> <asp:LinkButton ID="resf" runat="server" Text="刷新" OnClick="resf_Click" />
</div>
<asp:GridView ID="GroupSendList" runat="server" CssClass="list" AutoGenerateColumns="false" OnRowCommand="GroupSendList_RowCommand" OnRowDataBound="GroupSendList_RowDataBound">
<Columns>
  <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckBox2" runat="server" /></ItemTemplate></asp:TemplateField>
  <asp:BoundField DataField="Extension" HeaderText="分机" />
  <asp:BoundField DataField="UserAccount" HeaderText="账号" />
  <asp:BoundField DataField="GroupName" HeaderText="群发录" />
  <asp:BoundField DataField="Subject" HeaderText="主题" />
  <asp:BoundField DataField="SubmitTime" HeaderText="提交时间" />
  <asp:BoundField DataField="JobFaxCount" HeaderText="号码数" />
  <asp:TemplateField HeaderText="成功/失败"><ItemTemplate><%# Eval("SuccessCount") %>/<%# Eval("FailCount") %></ItemTemplate></asp:TemplateField>
  <asp:BoundField DataField="Sts" HeaderText="状态" />
  <asp:TemplateField HeaderText="文件"><ItemTemplate><asp:LinkButton ID="lbFile" runat="server" CommandName="updown" CommandArgument='<%# Eval("FaxFile") %>' Text='<%# Eval("UserFile") %>' /></ItemTemplate></asp:TemplateField>
  <asp:TemplateField HeaderText="查看"><ItemTemplate><asp:LinkButton ID="lbShow" runat="server" CommandName="Show" CommandArgument='<%# Eval("BatchNo") + ",," + Eval("TifFile") %>' Text="查看" /></ItemTemplate></asp:TemplateField>
  <asp:TemplateField HeaderText="明细"><ItemTemplate><a href='GroupSendFaxDetailE.aspx?BatchNo=<%# Eval("BatchNo") %>'>明细</a></ItemTemplate></asp:TemplateField>
  <asp:TemplateField HeaderText="导出"><ItemTemplate><asp:LinkButton ID="lbOut" runat="server" CommandName="Out" CommandArgument='<%# Eval("BatchNo") %>' Text="导出" /></ItemTemplate></asp:TemplateField>
  <asp:BoundField DataField="BatchNo" HeaderText="批次号" />
</Columns>
</asp:GridView>
<asp:Literal ID="TipDiv" runat="server" />
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="10" OnPageChanged="AspNetPager1_PageChanged" />
<div class="actions"><asp:DropDownList ID="selectArea" runat="server"><asp:ListItem Value="0">全部</asp:ListItem><asp:ListItem Value="1">成功</asp:ListItem><asp:ListItem Value="2">失败</asp:ListItem></asp:DropDownList>
  <asp:Button ID="selexport" runat="server" Text="导出" OnClick="selexport_Click" /></div>
<asp:HiddenField ID="hdTotalRows" runat="server" />
</form>
</body>
</html>

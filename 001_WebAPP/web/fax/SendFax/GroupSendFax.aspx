<%@ Page Language="C#" AutoEventWireup="true" Inherits="SendFax_GroupSendFax" %>
<%@ Register Assembly="Fax" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>群发箱</title><link href="<%= css %>" rel="stylesheet" /><script src="../Scripts/fax.js"></script></head>
<body>
<form id="form1" runat="server">
<div class="search">
  时间 <asp:DropDownList ID="selectTime" runat="server"><asp:ListItem Value="0">全部</asp:ListItem><asp:ListItem Value="1">今天</asp:ListItem><asp:ListItem Value="2">一周内</asp:ListItem><asp:ListItem Value="3">一月内</asp:ListItem></asp:DropDownList>
  <asp:Label ID="PanelDate" runat="server">从 <input type="text" id="txtStartTime" runat="server" /> 到 <input type="text" id="txtEndTime" runat="server" /></asp:Label>
  主题 <asp:TextBox ID="subject" runat="server" /> <asp:Button ID="searchbut" runat="server" Text="查询" OnClick="searchbut_Click" />
  <asp:LinkButton ID="LinkButton2" runat="server" Text="高级" /> <asp:LinkButton ID="resf" runat="server" Text="刷新" OnClick="resf_Click" />
</div>
<asp:GridView ID="GroupSendList" runat="server" CssClass="list" AutoGenerateColumns="false" OnRowCommand="GroupSendList_RowCommand" OnRowDataBound="GroupSendList_RowDataBound" OnRowCreated="GroupSendList_RowCreated">
<Columns>
  <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckBox2" runat="server" /></ItemTemplate></asp:TemplateField>
  <asp:BoundField DataField="GroupName" HeaderText="群发录" />
  <asp:BoundField DataField="Subject" HeaderText="主题" />
  <asp:BoundField DataField="SubmitTime" HeaderText="提交时间" />
  <asp:BoundField DataField="JobFaxCount" HeaderText="号码数" />
  <asp:TemplateField HeaderText="成功/失败"><ItemTemplate><%# Eval("SuccessCount") %>/<%# Eval("FailCount") %></ItemTemplate></asp:TemplateField>
  <asp:BoundField DataField="Sts" HeaderText="状态" />
  <asp:TemplateField HeaderText="文件"><ItemTemplate><asp:LinkButton ID="lbFile" runat="server" CommandName="updown" CommandArgument='<%# Eval("FaxFile") %>' Text='<%# Eval("UserFile") %>' /></ItemTemplate></asp:TemplateField>
  <asp:TemplateField HeaderText="重发"><ItemTemplate><asp:DropDownList ID="R_BatchTypes_" runat="server"><asp:ListItem Value="2">失败的</asp:ListItem><asp:ListItem Value="0">全部</asp:ListItem></asp:DropDownList>
    <asp:LinkButton ID="lbResend" runat="server" CommandName="Resend" CommandArgument='<%# Eval("BatchNo") %>' Text="重发" /></ItemTemplate></asp:TemplateField>
  <asp:TemplateField HeaderText="导出"><ItemTemplate> <asp:DropDownList ID="E_Types" runat="server"><asp:ListItem Value="0">全部</asp:ListItem><asp:ListItem Value="1">成功</asp:ListItem><asp:ListItem Value="2">失败</asp:ListItem></asp:DropDownList>
    <asp:LinkButton ID="lbOut" runat="server" CommandName="out" CommandArgument='<%# Eval("BatchNo") %>' Text="导出" /></ItemTemplate></asp:TemplateField>
  <asp:TemplateField HeaderText="删除"><ItemTemplate><asp:LinkButton ID="lbDelete" runat="server" CommandName="Delete_" CommandArgument='<%# Eval("BatchNo") %>' Text="删除" /></ItemTemplate></asp:TemplateField>
  <asp:TemplateField HeaderText="明细"><ItemTemplate><a href='GroupSendFaxDetail.aspx?BatchNo=<%# Eval("BatchNo") %>'>明细</a></ItemTemplate></asp:TemplateField>
  <asp:TemplateField HeaderText="垃圾箱"><ItemTemplate><asp:LinkButton ID="lbDeleteToGabage" runat="server" CommandName="DeleteToGabage" CommandArgument='<%# Eval("BatchNo") %>' Text="放入垃圾箱" /></ItemTemplate></asp:TemplateField>
  <asp:BoundField DataField="BatchNo" HeaderText="批次号" />
</Columns>
</asp:GridView>
<asp:Literal ID="TipDiv" runat="server" /><%= msg %>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="10" OnPageChanged="AspNetPager1_PageChanged" />
<div class="actions">
  <asp:DropDownList ID="selectArea" runat="server"><asp:ListItem Value="2">失败的</asp:ListItem><asp:ListItem Value="0">全部</asp:ListItem><asp:ListItem Value="1">成功的</asp:ListItem></asp:DropDownList>
  <asp:Button ID="selexport" runat="server" Text="导出" OnClick="selexport_Click" />
  <asp:Button ID="batchdelete" runat="server" Text="删除" OnClick="batchdelete_Click" />
  <asp:Button ID="BatchReSend" runat="server" Text="重发" OnClick="BatchReSend_Click" />
  <asp:Button ID="BatchToGabage" runat="server" Text="放入垃圾箱" OnClick="BatchToGabage_Click" />
</div>
<asp:HiddenField ID="hdTotalRows" runat="server" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="SendFax_SingleSend" %>
<%@ Register Assembly="Fax" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>单发箱</title><link href="<%= css %>" rel="stylesheet" /></head>
<body>
<form id="form1" runat="server">
<div class="search">
  时间 <asp:DropDownList ID="selectTime" runat="server">
    <asp:ListItem Value="0">全部</asp:ListItem><asp:ListItem Value="1">今天</asp:ListItem><asp:ListItem Value="2">一周内</asp:ListItem><asp:ListItem Value="3">一月内</asp:ListItem>
  </asp:DropDownList>
  <asp:Label ID="PanelDate" runat="server">从 <input type="text" id="txtStartTime" runat="server" /> 到 <input type="text" id="txtEndTime" runat="server" /></asp:Label>
  传真号 <asp:TextBox ID="fax_num" runat="server" /> 收件人 <asp:TextBox ID="receiver" runat="server" />
  公司 <asp:TextBox ID="recieverCompany" runat="server" /> 主题 <asp:TextBox ID="subject" runat="server" />
  <asp:Button ID="searchbut" runat="server" Text="查询" OnClick="searchbut_Click" />
  <asp:LinkButton ID="LinkButton2" runat="server" Text="高级" />
</div>
<div class="views">
  <asp:LinkButton ID="resf" runat="server" Text="刷新" OnClick="resf_Click" />
  <asp:LinkButton ID="all" runat="server" Text="全部" CommandName="allrecords" OnCommand="GetRecord_Click" />
  <asp:LinkButton ID="success" runat="server" Text="发送成功" CommandName="successrecords" OnCommand="GetRecord_Click" />
  <asp:LinkButton ID="faild" runat="server" Text="发送失败" CommandName="faildrecords" OnCommand="GetRecord_Click" />
  <asp:Label ID="line" runat="server" Text="|" />
  <asp:LinkButton ID="sending" runat="server" Text="正在发送" CommandName="sendingrecords" OnCommand="GetRecord_Click" />
  <asp:LinkButton ID="notsend" runat="server" Text="未能发送" CommandName="notsendrecords" OnCommand="GetRecord_Click" />
  <asp:Label ID="lblType" runat="server" /> <asp:Label ID="lblCurPage" runat="server" />
</div>
<asp:Literal ID="TipDiv" runat="server" />
<table class="list" id="SingleSendList">
<tr><th></th><th>传真号</th><th>收件人</th><th>公司</th><th>主题</th><th>页数</th><th>状态</th><th>提交时间</th><th>文件</th><th>批次号</th></tr>
<asp:Repeater ID="Rpt_SingleSendList" runat="server" OnItemCommand="SingleSendList_ItmCommand">
<ItemTemplate>
<tr><td><asp:CheckBox ID="CheckBox2" runat="server" /></td><td><%# Eval("FaxNum") %></td><td><%# Eval("Receiver") %></td><td><%# Eval("ReceiverCompany") %></td>
<td><%# Eval("Subject") %></td><td><%# Eval("Pages") %></td><td class="sts"><%# Eval("Sts") %></td><td><%# Eval("SubmitTime") %></td>
<td><asp:LinkButton ID="lbFile" runat="server" CommandName="updown" CommandArgument='<%# Eval("FaxFile") %>' Text='<%# Eval("UserFile") %>' /></td>
<td id="hd_BatchNo" runat="server"><%# Eval("BatchNo") %></td></tr>
</ItemTemplate>
</asp:Repeater>
</table>
<%= msg %>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="10" OnPageChanged="AspNetPager1_PageChanged" />
<div class="actions">
  <asp:Button ID="putIntoGabage" runat="server" Text="放入垃圾箱" OnClick="putIntoGabage_Click" />
  <asp:Button ID="Comim_ReSend" runat="server" Text="重发" OnClick="Comim_ReSend_Click" />
  导出 <asp:DropDownList ID="exporttype" runat="server"><asp:ListItem Value="0">全部</asp:ListItem><asp:ListItem Value="1">成功</asp:ListItem><asp:ListItem Value="2">失败</asp:ListItem><asp:ListItem Value="3">选中的</asp:ListItem></asp:DropDownList>
  <asp:Button ID="selexport" runat="server" Text="导出" OnClick="selexport_Click" />
  删除 <asp:DropDownList ID="D_BatchTypes" runat="server"><asp:ListItem Value="3">选中的</asp:ListItem><asp:ListItem Value="0">全部</asp:ListItem><asp:ListItem Value="1">成功</asp:ListItem><asp:ListItem Value="2">失败</asp:ListItem></asp:DropDownList>
  <asp:Button ID="batchdelete" runat="server" Text="删除" OnClick="batchdelete_Click" />
  重发 <asp:DropDownList ID="R_BatchTypes" runat="server"><asp:ListItem Value="3">选中的</asp:ListItem><asp:ListItem Value="0">全部</asp:ListItem><asp:ListItem Value="2">失败</asp:ListItem></asp:DropDownList>
  <asp:Button ID="BatchReSend" runat="server" Text="批量重发" OnClick="BatchReSend_Click" />
</div>
<asp:HiddenField ID="hiddType" runat="server" />
<asp:HiddenField ID="hdTotalRows" runat="server" />
<asp:HiddenField ID="HiddenFieldTip" runat="server" />
</form>
</body>
</html>

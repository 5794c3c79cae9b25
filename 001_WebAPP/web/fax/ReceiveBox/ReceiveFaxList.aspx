<%@ Page Language="C#" AutoEventWireup="true" Inherits="ReceiveBox_ReceiveFaxList" %>
<%@ Register Assembly="Fax" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>收件箱</title><link href="<%= css %>" rel="stylesheet" /><script src="../Scripts/fax.js"></script></head>
<body>
<form id="form1" runat="server">
<div class="search">
  时间 <asp:DropDownList ID="selTime" runat="server"><asp:ListItem Value="4">全部</asp:ListItem><asp:ListItem Value="1">今天</asp:ListItem><asp:ListItem Value="2">一周内</asp:ListItem><asp:ListItem Value="3">一月内</asp:ListItem></asp:DropDownList>
  <asp:Label ID="PanelDate" runat="server">从 <input type="text" id="txtBeginTime" runat="server" /> 到 <input type="text" id="txtEndTime" runat="server" /></asp:Label>
  发件号码 <asp:TextBox ID="txtFax" runat="server" /> 主题 <asp:TextBox ID="txtSub" runat="server" />
  <asp:Button ID="searchbut" runat="server" Text="查询" OnClick="searchbut_Click" /> <asp:LinkButton ID="LinkButton1" runat="server" Text="刷新" OnClick="resf_Click" />
</div>
<div class="views">
  <asp:LinkButton ID="btnAll" runat="server" Text="全部" CommandName="all" OnCommand="btnGetflag_Click" />
  <asp:LinkButton ID="btnNoRead" runat="server" Text="未读" CommandName="noread" OnCommand="btnGetflag_Click" />
  <asp:LinkButton ID="btnRead" runat="server" Text="已读" CommandName="read" OnCommand="btnGetflag_Click" />
</div>
<asp:Literal ID="DIVTIP" runat="server" />
<asp:GridView ID="RecvBoxList" runat="server" CssClass="list" AutoGenerateColumns="false" OnRowDataBound="HistoryList_RowDataBound">
<Columns>
  <asp:TemplateField><ItemTemplate><input type="checkbox" value='<%# Eval("SysID") %>' onclick="pickRow(this)" /></ItemTemplate></asp:TemplateField>
  <asp:TemplateField HeaderText="状态"><ItemTemplate><%# Eval("ViewSts").ToString() == "0" ? "未读" : "已读" %></ItemTemplate></asp:TemplateField>
  <asp:BoundField DataField="CallerNum" HeaderText="发件号码" />
  <asp:BoundField DataField="RecvTime" HeaderText="接收时间" />
  <asp:BoundField DataField="Pages" HeaderText="页数" />
  <asp:BoundField DataField="Subject" HeaderText="主题" />
  <asp:TemplateField HeaderText="查看"><ItemTemplate><a href='../TiffViewer.Html?isSn=0&sourceUrl=<%# Eval("FaxFile") %>&virtualDir=<%= FaxVirtualPath %>' target="_blank" onclick="ReceiveFaxAjax.UpdateFaxViewSts('<%# Eval("SysID") %>')">查看</a></ItemTemplate></asp:TemplateField>
  <asp:TemplateField HeaderText="下载"><ItemTemplate><a href='../BrowseFile/UpDownFiles.aspx?url=<%# Server.UrlEncode(recFilePath + Eval("FaxFile")) %>&filename=<%# Eval("SysID") %>'>下载</a></ItemTemplate></asp:TemplateField>
  <asp:TemplateField HeaderText="转发"><ItemTemplate><a href='../SendFax/TransFax.aspx?FaxFile=<%# Server.UrlEncode(Eval("FaxFile").ToString()) %>&SysID=<%# Eval("SysID") %>'>转发</a></ItemTemplate></asp:TemplateField>
  <asp:BoundField DataField="SysID" HeaderText="编号" />
</Columns>
</asp:GridView>
<%= msg %>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="20" OnPageChanged="AspNetPager1_PageChanged" />
<div class="actions">
  <asp:Button ID="btnDele" runat="server" Text="放入垃圾箱" OnClick="Button3_Click" />
  <asp:Button ID="exportexcel" runat="server" Text="导出" OnClick="exportexcel_Click" />
  <asp:DropDownList ID="selDel" runat="server"><asp:ListItem Value="2">选中的</asp:ListItem><asp:ListItem Value="1">全部</asp:ListItem></asp:DropDownList>
  <asp:Button ID="batchdelete" runat="server" Text="彻底删除" OnClick="batchdelete_Click" />
</div>
<asp:HiddenField ID="hidList" runat="server" Value="&amp;nbsp;" /><asp:HiddenField ID="hidtype" runat="server" /><asp:HiddenField ID="hdTotalRows" runat="server" />
</form>
</body>
</html>

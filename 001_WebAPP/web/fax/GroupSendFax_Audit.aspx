<%@ Page Language="C#" AutoEventWireup="true" Inherits="GroupSendFax_Audit" %>
<%@ Register Assembly="Fax" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>群发审核</title><link href="Styles/Default.css" rel="stylesheet" /></head>
<body>
<form id="form1" runat="server">
<div class="search"><asp:Button ID="searchbut" runat="server" Text="查询" OnClick="searchbut_Click" /> <asp:LinkButton ID="resf" runat="server" Text="刷新" OnClick="resf_Click" /></div>
<asp:GridView ID="GroupSendList" runat="server" CssClass="list" AutoGenerateColumns="false" OnRowCommand="GroupSendList_RowCommand" OnRowDataBound="GroupSendList_RowDataBound">
<Columns>
  <asp:TemplateField HeaderText="分机"><ItemTemplate><asp:HiddenField ID="hd_doflag" runat="server" Value='<%# Eval("doflag") %>' /><%# Eval("Extension") %></ItemTemplate></asp:TemplateField>
  <asp:BoundField DataField="UserAccount" HeaderText="账号" />
  <asp:BoundField DataField="GroupName" HeaderText="群发录" />
  <asp:BoundField DataField="Subject" HeaderText="主题" />
  <asp:BoundField DataField="SubmitTime" HeaderText="提交时间" />
  <asp:TemplateField HeaderText="审核"><ItemTemplate><asp:LinkButton ID="lkbtn_ok" runat="server" CommandName="audit_ok" CommandArgument='<%# Eval("BatchNo") %>' Text="通过" OnClick="lkbtn_ok_Click" />
    <asp:LinkButton ID="lkbtn_no" runat="server" CommandName="audit_no" CommandArgument='<%# Eval("BatchNo") %>' Text="拒绝" OnClick="lkbtn_no_Click" /></ItemTemplate></asp:TemplateField>
  <asp:BoundField DataField="BatchNo" HeaderText="批次号" />
</Columns>
</asp:GridView>
<asp:Literal ID="TipDiv" runat="server" /><%= msg %>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="10" OnPageChanged="AspNetPager1_PageChanged" />
<asp:HiddenField ID="hdTotalRows" runat="server" />
</form>
</body>
</html>

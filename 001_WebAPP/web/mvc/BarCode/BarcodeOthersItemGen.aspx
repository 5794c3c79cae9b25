<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebApp.BarCode.BarcodeOthersItemGen" %>
<!DOCTYPE html>
<html>
<body>
    <form id="frm" runat="server">
        <asp:DropDownList ID="ddlbarcode" runat="server"><asp:ListItem Value="All">All</asp:ListItem><asp:ListItem Value="Selected">Selected</asp:ListItem></asp:DropDownList>
        <asp:HiddenField ID="hfjqdatas" runat="server" />
        <asp:LinkButton ID="btnsave" runat="server" OnClick="btnsave_Click">Print</asp:LinkButton>
        <rsweb:ReportViewer ID="rvMaster" runat="server" />
    </form>
</body>
</html>

public partial class ReceiveBox_ReceiveFaxListP
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.DropDownList selTime;
    protected System.Web.UI.WebControls.TextBox txtSub;
    protected System.Web.UI.WebControls.TextBox txtExtention;
    protected System.Web.UI.WebControls.TextBox txtUserAcount;
    protected System.Web.UI.WebControls.Button searchbut;
    protected System.Web.UI.WebControls.TextBox txtFax;
    protected System.Web.UI.WebControls.Label PanelDate;
    protected System.Web.UI.HtmlControls.HtmlInputText txtBeginTime;
    protected System.Web.UI.HtmlControls.HtmlInputText txtEndTime;
    protected System.Web.UI.WebControls.LinkButton resf;
    protected System.Web.UI.WebControls.LinkButton btnAll;
    protected System.Web.UI.WebControls.LinkButton btnNoRead;
    protected System.Web.UI.WebControls.LinkButton btnRead;
    protected System.Web.UI.WebControls.Button exportexcel;
    protected System.Web.UI.WebControls.HiddenField hidList;
    protected System.Web.UI.WebControls.HiddenField hidtype;
    protected System.Web.UI.WebControls.Literal DIVTIP;
    protected System.Web.UI.WebControls.GridView RecvBoxList;
    protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected System.Web.UI.WebControls.HiddenField hdTotalRows;
}

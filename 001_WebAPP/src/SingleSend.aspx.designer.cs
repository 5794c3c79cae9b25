public partial class MoreService_SingleSend
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.Button selexport;
    protected global::System.Web.UI.WebControls.GridView SingleSendList;
    protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected global::System.Web.UI.WebControls.HiddenField hdYYYYMM;
    protected global::System.Web.UI.WebControls.HiddenField hdTotalRows;
}

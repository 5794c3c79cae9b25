public partial class SendFax_GroupSendFax
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.DropDownList selectTime;
    protected global::System.Web.UI.WebControls.TextBox subject;
    protected global::System.Web.UI.WebControls.Label PanelDate;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtStartTime;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtEndTime;
    protected global::System.Web.UI.WebControls.Button searchbut;
    protected global::System.Web.UI.WebControls.LinkButton LinkButton2;
    protected global::System.Web.UI.WebControls.LinkButton resf;
    protected global::System.Web.UI.WebControls.GridView GroupSendList;
    protected global::System.Web.UI.WebControls.Literal TipDiv;
    protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected global::System.Web.UI.WebControls.DropDownList selectArea;
    protected global::System.Web.UI.WebControls.Button selexport;
    protected global::System.Web.UI.WebControls.Button batchdelete;
    protected global::System.Web.UI.WebControls.Button BatchReSend;
    protected global::System.Web.UI.WebControls.Button BatchToGabage;
    protected global::System.Web.UI.WebControls.HiddenField hdTotalRows;
}

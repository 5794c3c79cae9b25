public partial class SendFax_SingleSend
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.DropDownList selectTime;
    protected global::System.Web.UI.WebControls.TextBox fax_num;
    protected global::System.Web.UI.WebControls.TextBox receiver;
    protected global::System.Web.UI.WebControls.TextBox subject;
    protected global::System.Web.UI.WebControls.Button searchbut;
    protected global::System.Web.UI.WebControls.TextBox recieverCompany;
    protected global::System.Web.UI.WebControls.Label PanelDate;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtStartTime;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtEndTime;
    protected global::System.Web.UI.WebControls.LinkButton LinkButton2;
    protected global::System.Web.UI.WebControls.LinkButton resf;
    protected global::System.Web.UI.WebControls.LinkButton all;
    protected global::System.Web.UI.WebControls.LinkButton success;
    protected global::System.Web.UI.WebControls.LinkButton faild;
    protected global::System.Web.UI.WebControls.Label line;
    protected global::System.Web.UI.WebControls.LinkButton sending;
    protected global::System.Web.UI.WebControls.LinkButton notsend;
    protected global::System.Web.UI.WebControls.Button putIntoGabage;
    protected global::System.Web.UI.WebControls.Button Comim_ReSend;
    protected global::System.Web.UI.WebControls.Label lblType;
    protected global::System.Web.UI.WebControls.Label lblCurPage;
    protected global::System.Web.UI.WebControls.Literal TipDiv;
    protected global::System.Web.UI.WebControls.Repeater Rpt_SingleSendList;
    protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected global::System.Web.UI.WebControls.DropDownList exporttype;
    protected global::System.Web.UI.WebControls.Button selexport;
    protected global::System.Web.UI.WebControls.DropDownList D_BatchTypes;
    protected global::System.Web.UI.WebControls.Button batchdelete;
    protected global::System.Web.UI.WebControls.DropDownList R_BatchTypes;
    protected global::System.Web.UI.WebControls.Button BatchReSend;
    protected global::System.Web.UI.WebControls.HiddenField hiddType;
    protected global::System.Web.UI.WebControls.HiddenField hdTotalRows;
    protected global::System.Web.UI.WebControls.HiddenField HiddenFieldTip;
}

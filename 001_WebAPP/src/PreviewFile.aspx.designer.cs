public partial class BrowseFile_PreviewFile
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.RadioButton rbText;
    protected global::System.Web.UI.WebControls.CheckBox chkPageHead;
    protected global::System.Web.UI.WebControls.TextBox txtHeadInfo;
    protected global::System.Web.UI.WebControls.TextBox txtFootInfo;
    protected global::System.Web.UI.WebControls.CheckBox chkCoverPageTest;
    protected global::System.Web.UI.WebControls.TextBox txtCRecver;
    protected global::System.Web.UI.WebControls.TextBox txtCRFaxNum;
    protected global::System.Web.UI.WebControls.TextBox txtCRCompany;
    protected global::System.Web.UI.WebControls.TextBox txtCSender;
    protected global::System.Web.UI.WebControls.TextBox txtCSCompany;
    protected global::System.Web.UI.WebControls.TextBox txtCSubject;
    protected global::System.Web.UI.WebControls.CheckBox chkConcelPageLimit;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidtext;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdFaxSendType;
}

public partial class Extension_ExtensionIndex_old
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.HiddenField hdAccountID;
    protected global::System.Web.UI.WebControls.HiddenField hdReturnFlag;
    protected global::System.Web.UI.WebControls.HiddenField HiddenFieldAccountFlag;
    protected global::System.Web.UI.WebControls.Button BtnAdd;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.GridView GridView1;
    protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected global::System.Web.UI.WebControls.Panel panelRecharge;
    protected global::System.Web.UI.WebControls.DropDownList DropDownListRecharge;
    protected global::System.Web.UI.WebControls.TextBox txtBalance;
    protected global::System.Web.UI.WebControls.TextBox txtAddBalance;
    protected global::System.Web.UI.WebControls.RegularExpressionValidator txtAddBalanceRegular;
    protected global::System.Web.UI.WebControls.Button btnRecharge;
}

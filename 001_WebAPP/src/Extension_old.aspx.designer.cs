public partial class Extension_Extension_old
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.TextBox txtExtension;
    protected global::System.Web.UI.WebControls.Button btnCheckExtension;
    protected global::System.Web.UI.WebControls.TextBox txtUserAccountNo;
    protected global::System.Web.UI.WebControls.Button btnCheckUserAccount;
    protected global::System.Web.UI.WebControls.TextBox txtUserPassword;
    protected global::System.Web.UI.WebControls.TextBox txtRepeatUserPassword;
    protected global::System.Web.UI.WebControls.TextBox txtUserName;
    protected global::System.Web.UI.WebControls.DropDownList selSex;
    protected global::System.Web.UI.WebControls.TextBox txtIdentityCard;
    protected global::System.Web.UI.WebControls.TextBox txtPostCode;
    protected global::System.Web.UI.WebControls.TextBox txtEmail;
    protected global::System.Web.UI.WebControls.LinkButton LinkBtnEmail;
    protected global::System.Web.UI.WebControls.TextBox txtHomePhone;
    protected global::System.Web.UI.WebControls.TextBox txtMobile;
    protected global::System.Web.UI.WebControls.TextBox txtJobPhone;
    protected global::System.Web.UI.WebControls.TextBox txtFax;
    protected global::System.Web.UI.WebControls.TextBox txtAddress;
    protected global::System.Web.UI.WebControls.TextBox tbxRemark;
    protected global::System.Web.UI.WebControls.HiddenField HiddenField1;
    protected global::System.Web.UI.WebControls.HiddenField hdAccountID;
    protected global::System.Web.UI.WebControls.HiddenField hdPassWord;
    protected global::System.Web.UI.WebControls.HiddenField hdEmail;
    protected global::System.Web.UI.WebControls.Label lblError;
    protected global::System.Web.UI.WebControls.Button BtnOk;
    protected global::System.Web.UI.WebControls.Button btnModify;
    protected global::System.Web.UI.WebControls.Button btnClose;
}

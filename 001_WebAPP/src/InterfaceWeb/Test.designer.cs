namespace InterfaceWeb
{
    public partial class Test
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Button btnTest;
        protected global::System.Web.UI.WebControls.Button btnCookie;
        protected global::System.Web.UI.WebControls.Label lblUid;
        protected global::System.Web.UI.WebControls.Label lblPwd;
    }
}

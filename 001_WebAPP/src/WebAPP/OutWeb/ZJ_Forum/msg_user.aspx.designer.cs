namespace WebApp.OutWeb.ZJ_Forum
{
    public partial class msg_user
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Label title;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::System.Web.UI.WebControls.TextBox old_ps;

        protected global::System.Web.UI.WebControls.TextBox Pass_word1;

        protected global::System.Web.UI.WebControls.TextBox Pass_word2;

        protected global::System.Web.UI.WebControls.Label register_time;

        protected global::System.Web.UI.WebControls.Label leave_nb;

        protected global::System.Web.UI.WebControls.Label E_mail;

        protected global::System.Web.UI.WebControls.Image Image1;

        protected global::System.Web.UI.WebControls.Label job;

        protected global::System.Web.UI.WebControls.DropDownList DropDownList1;

        protected global::System.Web.UI.WebControls.TextBox honor;

        protected global::System.Web.UI.WebControls.DropDownList sex;

        protected global::System.Web.UI.WebControls.TextBox birthday;

        protected global::System.Web.UI.WebControls.Button Button1;
    }
}

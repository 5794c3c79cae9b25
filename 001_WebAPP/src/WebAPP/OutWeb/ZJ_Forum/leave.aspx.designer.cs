namespace WebApp.OutWeb.ZJ_Forum
{
    public partial class leave
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected WebUserControl WebUserControl1;

        protected System.Web.UI.WebControls.HyperLink HyperLink1;

        protected System.Web.UI.WebControls.Label title_name;

        protected System.Web.UI.WebControls.Label l_name;

        protected System.Web.UI.HtmlControls.HtmlAnchor Image1Link;

        protected System.Web.UI.WebControls.Image Image1;

        protected System.Web.UI.WebControls.Label title_name1;

        protected System.Web.UI.WebControls.TextBox leave_name;

        protected System.Web.UI.WebControls.Label Label1;

        protected System.Web.UI.WebControls.DropDownList DropDownList1;

        protected System.Web.UI.WebControls.TextBox TextBox1;

        protected System.Web.UI.WebControls.TextBox TextBox2;

        protected System.Web.UI.WebControls.TextBox TextBox3;

        protected System.Web.UI.WebControls.Button Button1;

        protected WebUserControl2 WebUserControl2_1;
    }
}

namespace WebApp
{
    public partial class AjaxDemo
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm frm;

        protected global::System.Web.UI.WebControls.CheckBox CheckBox1;

        protected global::System.Web.UI.WebControls.TextBox TextBox2;

        protected global::Web.AjaxControl.AjaxRepeater ajaxRepeater;

        protected global::Web.AjaxControl.AjaxRepeater AjaxRepeater1;

        protected global::Web.AjaxControl.AjaxButton btnAjax;
    }
}

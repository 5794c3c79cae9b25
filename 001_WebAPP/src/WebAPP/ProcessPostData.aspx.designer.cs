namespace WebApp
{
    public partial class ProcessPostData
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Literal content;
    }
}

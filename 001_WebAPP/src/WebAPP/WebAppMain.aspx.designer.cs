namespace WebApp
{
    public partial class WebAppMain
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}

namespace WebApp
{
    public partial class JsonTest
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}

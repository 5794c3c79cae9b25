namespace WebAPP.LeftMenu
{
    public partial class LeftTemp
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlLink cssLink;
    }
}

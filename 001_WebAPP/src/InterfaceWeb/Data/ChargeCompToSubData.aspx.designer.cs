namespace InterfaceWeb.Data
{
    public partial class ChargeFaxCompToSubData
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}

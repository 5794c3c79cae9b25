namespace InterfaceWeb.FaxExtension
{
    public partial class ChargeFaxCompToSub
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm ChargeFaxForm;
        protected global::System.Web.UI.WebControls.DropDownList ddlExt;
        protected global::System.Web.UI.WebControls.HiddenField hdSeqNo;
    }
}

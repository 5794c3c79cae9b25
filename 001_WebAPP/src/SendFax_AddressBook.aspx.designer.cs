public partial class SendFax_AddressBook
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}

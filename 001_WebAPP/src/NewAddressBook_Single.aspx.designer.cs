public partial class SendFax_NewAddressBook_Single
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
    protected global::System.Web.UI.WebControls.DropDownList ddlsearchType;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtSearch;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSearch;
    protected global::System.Web.UI.WebControls.DataList DataListSingle;
    protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
}

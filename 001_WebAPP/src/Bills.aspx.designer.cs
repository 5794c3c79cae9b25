public partial class MoreService_Bills
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.DropDownList DropDownListYear;
    protected global::System.Web.UI.WebControls.Button BtnSelect;
    protected global::System.Web.UI.WebControls.Panel P_All;
    protected global::System.Web.UI.WebControls.Literal lt_SingleFax;
    protected global::System.Web.UI.WebControls.Literal lt_GroupFax;
}

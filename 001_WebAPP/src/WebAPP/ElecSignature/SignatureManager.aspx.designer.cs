namespace WebAPP.ElecSignature
{
    public partial class SignatureManager
    {
        protected global::System.Web.UI.HtmlControls.HtmlLink cssLink;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Literal Literal_Notice;
        protected global::System.Web.UI.WebControls.Repeater Rpt_UserSealList;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbl_notice;
    }
}

namespace WebAPP.ElecSignature {
    public partial class TmpTest {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}

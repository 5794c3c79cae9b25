namespace WebApp.BarCode
{
    public partial class BarcodeOthersItemGen
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm frm;

        protected global::System.Web.UI.WebControls.DropDownList ddlbarcode;

        protected global::System.Web.UI.WebControls.HiddenField hfjqdatas;

        protected global::System.Web.UI.WebControls.LinkButton btnsave;

        protected global::Microsoft.Reporting.WebForms.ReportViewer rvMaster;
    }
}

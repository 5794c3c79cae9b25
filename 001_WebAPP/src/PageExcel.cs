/*
 * Empty override skips the check that controls render inside a server form.
 */
using System.Web.UI;

public class PageExcel : BasePage
{
    public override void VerifyRenderingInServerForm(Control control)
    {
    }
}

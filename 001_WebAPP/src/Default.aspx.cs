/*
 * Page code-behind whose Page_Load handler is empty, so loading runs no custom logic.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

public partial class Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}

/*
 * Shows the request's data value HTML-encoded in the content literal. The value is looked up in
 * the query string, form, cookies and server variables.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WebApp
{
    public partial class ProcessPostData : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            content.Text = HttpUtility.HtmlEncode(Request["data"]);
        }
    }
}

/*
 * User control that passes the posted value of its hidden outputText field to the hosting page
 * through the read-only value property; its Page_Load does nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Fax.BLL;
using Fax.Model;

public class mpckeditor : System.Web.UI.UserControl
{
    protected System.Web.UI.HtmlControls.HtmlInputHidden outputText;

    public string value
    {
        get
        {
            return outputText.Value;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}

/*
 * Code-behind for a page whose load handler does nothing; Panel1 is its only declared control.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class BrowseFile_BrowseFile : System.Web.UI.Page
{
    protected Panel Panel1;

    protected void Page_Load(object sender, EventArgs e)
    {

    }
}

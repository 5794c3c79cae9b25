/*
 * Page whose only server action is a button that redirects to sendingfax.aspx; loading it runs no
 * code.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class showsendinfo1 : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
       

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("sendingfax.aspx");
    }

}

/*
 * On button click, builds a query string with Validate.GetParam from the private key, the user key
 * and the code 71, then redirects to AccountQue.aspx with that string appended.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Renravex.Comm.InterfaceValidate;

namespace InterfaceWeb.AccountManage
{
    public class TestAccount : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            string Private_Key = "YOUR_PRIVATE_KEY";
            string User_key = "YOUR_USER_KEY";
            string Seqno = Renravex.Comm.InterfaceValidate.Validate.SetKey("0");
            string strParam = Renravex.Comm.InterfaceValidate.Validate.GetParam(Private_Key, User_key, 71, "");
            // The target page receives exactly what GetParam returned, with only the leading '?'
            // added.
            Response.Redirect("AccountQue.aspx?" + strParam);
        }

    }
}

/*
 * The button handler builds a signed query string with Validate.GetParam from fixed session values
 * and a fixed product ID, then redirects to ChargeFaxCompToSub.aspx with it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Renravex.Comm.InterfaceValidate;

namespace InterfaceWeb.FaxExtension
{
    public partial class ChargeFaxTest : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void bt_redirect_Click(object sender, EventArgs e)
        {
            string sessionID = "YOUR_SESSION_ID";
            string sessionKey = "YOUR_SESSION_KEY";
            string productID = "8020";
            string param = Renravex.Comm.InterfaceValidate.Validate.GetParam(sessionID, sessionKey, productID, "");
            Response.Redirect("ChargeFaxCompToSub.aspx?" + param);
        }
    }
}

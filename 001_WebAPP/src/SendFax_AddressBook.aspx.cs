/*
 * Builds a redirect URL to an address-book service, passing each query value through
 * AddrPublic.md5Encrypt, including the session ID and key. It then sends the browser there.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class SendFax_AddressBook : System.Web.UI.Page
{
    private static readonly log4net.ILog log = log4net.LogManager.GetLogger("FileDefault");
    protected void Page_Load(object sender, EventArgs e)
    {
        // Both session entries must be set, because calling ToString on a missing entry throws.
        string serviceUrl = "http://addr.example/Service_AddFromSendGroups.aspx?SerFlagList=" + AddrPublic.md5Encrypt("5") + "&PhonePropertys=" + AddrPublic.md5Encrypt("") + "&SessionID=" + AddrPublic.md5Encrypt(Session["sessionID"].ToString()) + "&SessionKey=" + AddrPublic.md5Encrypt(Session["sessionKey"].ToString()) + "&OriSerFlag=" + AddrPublic.md5Encrypt("5");//sessionid&sessionkey

        // Only the part before '?' is logged, so the encoded session values stay out of the log.
        log.Debug("serviceUrl:" + serviceUrl.Split('?')[0] + "    " + DateTime.Now.ToString());
        Response.Redirect(serviceUrl);
    }
}

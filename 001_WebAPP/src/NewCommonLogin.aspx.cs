/*
 * Page that hands a signed-in user over to the fax site. It reads the user from the shared
 * authentication service and sets an "AppKey" cookie on the parent domain. It then stores the fax
 * login record in session and redirects to index.aspx, or to the logout page if no user is found.
 */
using System;
using log4net;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Fax.BLL;
using Fax.Model;

public class NewCommonLogin : System.Web.UI.Page
{
    protected HtmlForm form1;

    private static readonly log4net.ILog log = log4net.LogManager.GetLogger("FileDefault");

    protected void Page_Load(object sender, EventArgs e)
    {
        // Clears any earlier session so values from a previous user cannot carry over.
        Session.Clear();
        com.renravex.user.YtCookies cookie = new com.renravex.user.YtCookies();
        User_LoginBl bl = new User_LoginBl();
        // A P3P compact policy header lets Internet Explorer accept the cookie set below when the
        // page runs in a third-party frame.
        Response.AddHeader("P3P", "CP=CAO PSA OUR");
        if (log.IsDebugEnabled)
        {
            log.Debug("UserAuthentication.UserLoginService()");
        }
        Renravex.User.UserBaseEntity ub = Renravex.Authentication.Web.UserAuthentication.GetUserBaseEntity();
        if (ub != null)
        {
            // Drops everything up to the first dot, e.g. "fax.abc.com" gives "abc.com"; a host
            // without a dot is kept whole because IndexOf returns -1.
            string _fDomain = Request.ServerVariables["http_host"].Substring(Request.ServerVariables["http_host"].IndexOf(".") + 1);
            string appkey = com.renravex.security.AppKey.GetKey(ub.AppCode, "1", ub.UserSeqNo.ToString(), "", "", "", "");
            if (log.IsDebugEnabled)
            {
                log.Debug(string.Format("user:{0}", ub.UserName));
            }
            cookie.SetCookies(appkey, "AppKey", _fDomain);
            Fax_LoginInf oLogin = bl.GetLogin_InfoBySeqNo(Convert.ToInt32(ub.UserSeqNo));
            // The stored Fax_LoginInf is the session's login record under the key "faxLoginInf".
            Session["faxLoginInf"] = oLogin;
            Response.Redirect("index.aspx");
        }
        else
        {
            Session.Clear();
            Session.Abandon();
            Response.Redirect("user/LoginOut.aspx");
        }
    }
}

/*
 * Logs the user out on load. It clears and abandons the session and calls the shared logout for
 * the fax service. It then writes a script that either sends the top frame to a logout page or
 * closes the window.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using com.renravex.user;

/// <summary>
/// 退出
/// </summary>
public partial class User_LoginOut : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        YtCookies yt = new YtCookies();
        // This is read from a cookie, which Session.Clear does not touch.
        string appcode = yt.GetCookiesValue("appcode");                                  //获得Cookeies的appcode

        string url = "";
        Session.Clear();
        Session.Abandon();

        string Domain = "";
        bool bOut;
        try
        {
            Domain = Renravex.Authentication.Web.UserAuthentication.GetAuthenticationDomain();
            Renravex.Authentication.Web.UserAuthentication.UserLogout(Renravex.User.YtServiceType.Fax, out bOut);
        }
        catch 
        {
            // A failing logout call is treated as logged out, so the redirect branch still runs.
            bOut = true;
        }
        

        // Without an authentication domain, a fixed default logout page is used.
        if (bOut)
        {
            //获取认证域名，如没获取，赋予默认
            if (Domain != null && Domain!="")
                Domain = "http://"+Domain+"/logout.aspx";
            else
                Domain = "http://www.renravex.net/logout.aspx";

            // An app other than "renravex" can supply its own SessionOutUrl. An empty one falls
            // back to the domain's logout page, as do an empty appcode and "renravex" itself.
            if (appcode != "")
            {
                if (appcode != "renravex")
                {
                    Fax.Model.Sys_Common_AppInf appInf = Global.Get_Sys_Common_AppInf_Model(appcode);
                    string logint_Url = appInf.SessionOutUrl;
                    if (logint_Url != "" && logint_Url!=null)
                    {
                        url = logint_Url;
                    }
                    else
                    {
                        url = Domain;
                    }
                }
                else
                {
                    url = Domain;
                }
            }
            else
            {
                url = Domain;
            }
            ClientScript.RegisterClientScriptBlock(this.GetType(), "block", "<script>top.location.href = \"" + url + "\";</script>");
        }
        else
        {
            // When logout reports false, the page tries to close its parent window and then
            // itself.
            ClientScript.RegisterClientScriptBlock(this.GetType(), "block", "<script>if(parent!=null)parent.close();close();</script>");
        }

  
     
    }
}

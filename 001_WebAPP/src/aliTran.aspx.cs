/*
 * Signs a user in from an appkey request value. CheckKey fills the app code, account, sequence
 * number and other fields through ref parameters. The appkey and app code are stored in cookies,
 * and the login record for the sequence number goes into the session as faxLoginInf before
 * redirecting to index.aspx. Other exceptions are swallowed and leave an empty page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using log4net;

public class aliTran : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    private static readonly ILog log = LogManager.GetLogger("FileDefault");
    protected void Page_Load(object sender, EventArgs e)
    {
        com.renravex.user.YtCookies uck = new com.renravex.user.YtCookies();
        try
        {
            
            if (Request["appkey"] != null)
            {
                Fax.BLL.User_LoginBl bll_login = new Fax.BLL.User_LoginBl();
                
                string appkey = Request["appkey"].ToString();
                log.Debug("合作方PageLoad  AppKey已接收");
                string mobilephone = "";
                // If CheckKey leaves seqNo unchanged, the login lookup runs for sequence number 0.
                string seqNo = "0";
                string appCode = "";
                string userAccount = "";
                string extension = "";
                string proxyName = "";
                string operatorsType = "";
                string lineNum = "";
                string clientip = "";
                com.renravex.security.AppKey.CheckKey(appkey,
                    ref appCode,
                    ref userAccount, 
                    ref seqNo, 
                    ref extension,
                    ref proxyName,
                    ref operatorsType, 
                    ref mobilephone, 
                    ref lineNum, 
                    ref clientip);

                uck.SetCookies(appkey, "AppKey");
                uck.SetCookies(appCode, "appcode");

                Fax.Model.Fax_LoginInf memInf=bll_login.GetLogin_InfoBySeqNo(Convert.ToInt32(seqNo));
                Session["faxLoginInf"] = memInf;
               
                // Redirect with true ends the response by raising ThreadAbortException. The
                // runtime re-raises it at the end of the empty catch, so the redirect still
                // happens.
                Response.Redirect("index.aspx", true);
               
            }
        }  
        catch { }
    }
}

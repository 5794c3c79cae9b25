/*
 * Registers the menu Ajax types for the main frame page and provides ShowTopUrl and ShowMenuUrl.
 * These write the top or left template page name chosen by user type into the response. Both first
 * rebuild the login session from an AppKey cookie when it has expired.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using log4net;
using Fax.BLL;

public partial class index : BasePage
{
    /// <summary>
    /// Static logger named "FileDefault", used to trace the seq no recovered from the cookie.
    /// </summary>
    public static readonly log4net.ILog log = log4net.LogManager.GetLogger("FileDefault");


    /// <summary>
    /// 设置页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(LeftMenuAjax));
        AjaxPro.Utility.RegisterTypeForAjax(typeof(TopMenuAjax));
    }
    /// <summary>
    /// 右侧顶部传真（普通、渠道）页面。
    /// </summary>
    public void ShowTopUrl()
    {
        //当session失效，采用数据库认证，由中间件提供认证方法。
        if (Session["faxLoginInf"] == null)
        {
            // The session is rebuilt first so that SessionInfo.getUserType reads a valid login.
            basePage();
        }

        int intCmKind = 0;
        string sURL = "TopTemp.aspx";
        intCmKind = SessionInfo.getUserType();

        // Type 3 writes TopTempE.aspx; every other type keeps TopTemp.aspx.
        switch (intCmKind)
        {
            case 3:
                sURL = "TopTempE.aspx";
                break;
        }
        Response.Write(sURL);
    }

    /// <summary>
    /// 左侧菜单传真（普通、渠道）页面。
    /// </summary>
    public void ShowMenuUrl()
    {
        //当session失效，采用数据库认证，由中间件提供认证方法。
        if (Session["faxLoginInf"] == null)
        {
            basePage();
        }

        int intCmKind = 0;
        string sURL = "LeftTemp.aspx";
        intCmKind = SessionInfo.getUserType();

        // Type 3 maps to LeftTempE.aspx and type 7 to the extension template LeftTempExt.aspx; all
        // others use LeftTemp.aspx.
        switch (intCmKind)
        {
            case 3:
                sURL = "LeftTempE.aspx";
                break;
            case 7:
                sURL = "LeftTempExt.aspx";//分机模板
                break;
        }
        Response.Write(sURL);
    }

    /// <summary>
    /// 采用中间件AppKey认证方式。
    /// </summary>
    private void basePage()
    {
        com.renravex.user.YtCookies cookies = new com.renravex.user.YtCookies();
        Fax.BLL.User_LoginBl user_LoginBl = new Fax.BLL.User_LoginBl();

        // A non-empty AppKey cookie is checked and decoded into a seq no, whose login info is then
        // stored in Session["faxLoginInf"].
        string appKey = cookies.GetCookiesValue("AppKey");

        if (appKey != "")
        {
            //获取出密码
            string pwd = "";
            string strSeqNo = "0";
            string strOut = "";
            string strAppKey = "";
            //权限名称
            string strJurName = "";
            //权限编号
            string strJurID = "";
            //权限等级	
            string strClassID = "";
            string strVstSkin = "";
            string status = "";

            com.renravex.security.AppKey.CheckKey(appKey, ref strOut, ref strAppKey, ref strSeqNo, ref strJurName, ref strJurID, ref strClassID, ref strVstSkin, ref pwd, ref status);
            log.Debug("SeqNo=   " + strSeqNo);

            // strSeqNo starts as "0", so if CheckKey does not set it, the login lookup runs with
            // seq no 0.
            Fax.Model.Fax_LoginInf LoginInf = user_LoginBl.GetLogin_InfoBySeqNo(Convert.ToInt32(strSeqNo));
            Session["faxLoginInf"] = LoginInf;

        }
        else
        {
            // With no AppKey cookie, forms authentication and the session are ended. The redirect
            // then stops the current response, so the caller's remaining code does not run.
            FormsAuthentication.SignOut();
            Session.Clear();
            Session.Abandon();
            Response.Redirect("~/User/LoginOut.aspx");
        }
    }
}

/*
 * Builds HTML fragments for the left-hand menu and returns them as strings from AjaxPro-callable
 * methods, so the browser can fetch each piece on its own. The menu methods read the Fax_LoginInf
 * object kept in session under "faxLoginInf" and return an empty string when it is missing. Menu
 * data comes from User_GetMenu.GetTreeList, keyed by the user's service path after
 * Global.UserPathReplace. The marketing and recharge links depend on app settings and on the app
 * record for the session's app code.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

using Fax.BLL;
using Fax.Model;
using Microsoft.VisualBasic; // 提供验证是否为数字的方法

using AjaxPro;

// 配置菜单，已经在BasePage等类中，验证信息类不再单独每个页面都验证的
public class LeftMenuAjax : BasePage
{
    /// <summary>
    /// GetLeftMenu reassigns these fields on each call, and LoadTree and LoadUpGrade reassign
    /// faxLoginInf, so no value is relied on from an earlier call.
    /// </summary>
    public Fax.BLL.User_GetMenu getUserMenu = null;
    public Fax.Model.Sys_Common_MenuInf menuInf = null;//菜单的类
    public Fax.Model.Fax_LoginInf faxLoginInf = null;

    #region get/set
    string appInstanceId = "";
    #endregion

    [AjaxMethod]
    public string GetLeftMenu()
    {
        StringBuilder menuSb = new StringBuilder();

        getUserMenu = new User_GetMenu();
        faxLoginInf = (Fax.Model.Fax_LoginInf)this.Page.Session["faxLoginInf"];
        if (faxLoginInf != null)
        {
            int usertype = faxLoginInf.UserType;

            // Maps the stored user type onto the menu type passed to GetTreeList: 3 becomes 1, 7
            // becomes 2, and any other value, such as 1 or 6, becomes 0.
            switch (usertype)
            { 
                case 3: //系统管理
                    usertype = 1;
                    break;
                case 7: //渠道用户
                    usertype = 2;//渠道用户
                    break;
                default: // 普通用户
                    usertype = 0;//普通用户
                    break;
            }

            string servicepath = faxLoginInf.Servicepath;


            menuInf = getUserMenu.GetTreeList(Global.UserPathReplace(servicepath), usertype); // 公用方法，方法中已经包括验证信息

            // MenuName of the returned record becomes the iframe's source page, so the menu record
            // decides which page the left pane loads; the height is fixed at 490.
            string faxPage = menuInf.MenuName;

            menuSb.Append("<iframe id=\"Iframe3\" src=\"" + faxPage + "\" frameborder=\"0\" width=\"100%\" scrolling=\"no\" height=\"" + "490" + "\"></iframe>");
        }

        return menuSb.ToString();
    }

    [AjaxMethod]
    public string LoadTree()
    {
        StringBuilder menuSb = new StringBuilder();

        Fax.BLL.User_GetMenu GetMenu = new Fax.BLL.User_GetMenu();

        faxLoginInf = (Fax.Model.Fax_LoginInf)this.Page.Session["faxLoginInf"];
        if (faxLoginInf != null)
        {

            string servicepath = faxLoginInf.Servicepath;

            // The session's user type is ignored here and 0 is always passed, so every logged-in
            // user gets the same inbox entry.
            int usertype = 0; //类型为 0 ，处理收发信箱的登陆问题

            Fax.Model.Sys_Common_MenuInf treeMenuInf = GetMenu.GetTreeList(Global.UserPathReplace(servicepath), usertype); // 公用方法，方法中已经包括验证信息

            // The fetched record only decides between the inbox link and the error text; none of
            // its fields go into the markup, and the empty noreadcount span is left for the page
            // to fill.
            if (treeMenuInf != null)
            {
                menuSb.Append("<div class=\"signitem\"><a href=\"javascript:;\" onclick=\"LeftGoto('../ReceiveBox/ReceiveFaxList.aspx?IsDelete=0','main')\">收件箱</a>" +
                        "<span id=\"noreadcount\"></span></div>");
            }
            else
            {
                menuSb.Append("程序出错！");
            }
        }
        return menuSb.ToString();
    }

    [AjaxMethod]
    public string LoadUpGrade()
    {
        StringBuilder menuSb = new StringBuilder();

        faxLoginInf = (Fax.Model.Fax_LoginInf)this.Page.Session["faxLoginInf"];
        string appCode = "";
        int usertype = 0;

        int seqno = SessionInfo.getSeqNo();
        if (faxLoginInf != null)
        {
            usertype = faxLoginInf.UserType;
            appCode = faxLoginInf.Iappcode;
        }

        switch (usertype)
        {
            case 1:
                // 普通会员    
                break;
            case 2:
                if (appCode == "aliaepefax")
                {
                }

                break;
            case 3:
                // 系统管理用户
                break;
            case 6:
                break;
            case 7:
                // 渠道用户
                break;
            case 10:
                break;
            case 11:
                break;
            default:
                break;
        }

        return menuSb.ToString();
    }

    /// <summary>
    /// 页面加载显示传真营销菜单
    /// </summary>
    /// <returns></returns>
    [AjaxMethod]
    public string LoadYX()
    {
        StringBuilder menuSb = new StringBuilder();
        // Both keys must exist in the configuration; for a missing key the indexer returns null
        // and ToString() throws before any markup is built.
        string YingXiaoFlag = System.Configuration.ConfigurationManager.AppSettings["YingXiaoFlag"].ToString(); //获取配置文件传真营销标志，false表示不显示营销菜单
        string NoYtSale = System.Configuration.ConfigurationManager.AppSettings["NoYtSale"].ToString().Trim(); //获取不显示传真营销的地区号
        // Only the exact string "1" turns the marketing entry on; any other value gives an empty
        // result.
        if (YingXiaoFlag == "1")
        {
            bool IsBan = Global.getBanState(NoYtSale);   //获取当前的地区号是否在配置文件中含有
            if (!IsBan)  //表示可以显示传真营销菜单
            {
                menuSb.Append("<div class=\"signitem\"><a href=\"javascript:;\" onclick=\"yingXiaoGoto()\">传真营销</a></div>");
            }
            else
            {
                menuSb.Append("");
            }
        }
        else
        {
            menuSb.Append("");
        }

        return menuSb.ToString();
    }

    /// <summary>
    /// 转入传真营销
    /// </summary>
    /// <returns></returns>
    [AjaxMethod]
    public string GoToYX()
    {
        // Drops everything up to and including the first dot of the request's host and port, e.g.
        // a.b.c becomes b.c; with no dot, IndexOf gives -1, so the whole authority is kept.
        string postfixDomain = System.Web.HttpContext.Current.Request.Url.Authority.Substring(System.Web.HttpContext.Current.Request.Url.Authority.IndexOf('.') + 1);
        Fax.BLL.User_GetMenu gmenu = new Fax.BLL.User_GetMenu();
        string url = gmenu.GetLoginDemain(6, postfixDomain);
        // Replaces the last path segment of the looked-up address, e.g. p/q/login.aspx becomes
        // p/q/user/recvlogin.aspx; an address with no slash makes Substring(0, -1) throw.
        url = url.Substring(0, url.LastIndexOf("/")) + "/user/recvlogin.aspx";
        StringBuilder s = new StringBuilder();
        string ck = SessionInfo.getCompanyno();
        if (string.IsNullOrEmpty(ck))
        {
            ck = "";
        }
        ck = Global.SetKey(ck); //ck为公司账号
        string un = Global.SetKey(SessionInfo.getUseraccount());//un为登录帐户
        string pwd = Global.SetKey(SessionInfo.getUserpassword());//pwd为登录密码
        s.Append(url);
        s.Append("?abcde1=" + ck);
        s.Append("&&abcde2=" + un);
        s.Append("&&abcde3=" + pwd);
        return s.ToString();
    }

    [AjaxMethod]
    public string LoadAddMoney()
    {
        StringBuilder menuSb = new StringBuilder();
        string appCode = Fax.BLL.SessionInfo.getAppCode();
        int seqno = Fax.BLL.SessionInfo.getSeqNo();
        // The link is built only when the app record has a non-empty RechargeUrl and the app code
        // is not aliaepefax; every other case returns an empty string.
        Sys_Common_AppInf appInf = Global.Get_Sys_Common_AppInf_Model(appCode);
        string GetShowrechargeUrl = appInf.RechargeUrl;
        if (GetShowrechargeUrl != "" && GetShowrechargeUrl != null)
        {
            if (appCode == "aliaepefax")
            {
            }
            else
            {
                // The URL is placed unescaped inside a single-quoted JavaScript argument, so it
                // must not contain a single quote.
                menuSb.Append("<a href=\"javascript:;\" onclick=\"LeftGoto('" + GetShowrechargeUrl + "','_blank')\"><img src=\"../Images/default/addmoney.gif\" border=\"0\" />&nbsp;在线充值</a>");
            }
        }
        else
        {
            menuSb.Append("");
        }
        return menuSb.ToString();
    }

 
}

/*
 * Static accessors over the Fax_LoginInf object kept in session under "faxLoginInf", most of them
 * exposed to client script through AjaxPro. GetUserLoginInfo reads the session entry and, when it
 * is missing and the SessionFlag app setting is "1", loads it by the authenticated user's sequence
 * number and stores it back. Most getters go through it and return a default (0, an empty string
 * or the current time) when no login is found, while getExtension and getCompanyno read the
 * session directly. Other members cache the theme stylesheet path in session under "css" and query
 * account balances and the standard fee.
 */
using System;
using AjaxPro;
using System.Web;
using System.Configuration;

using Fax.BLL;
using Fax.Model;


/// <summary>
/// All members are static and read HttpContext.Current, so they need a current request with session
/// state.
/// </summary>
[Serializable]
public class SessionInfo : BasePage
{
    /// <summary>
    /// 返回登录信息
    /// </summary>
    /// <returns></returns>
    public static Fax_LoginInf GetUserLoginInfo()
    {
        //Web版本的LoginInfo对象 
        Fax_LoginInf myLoginInfo = HttpContext.Current.Session["faxLoginInf"] as Fax_LoginInf;

        //如果SessionInfo对象为空,则进行填充
        if (myLoginInfo == null)
        {
            // The lazy fill only happens when SessionFlag is "1"; otherwise a missing entry stays
            // missing and null is returned on every call.
            string sessionFlag = ConfigurationManager.AppSettings["SessionFlag"];

            if (sessionFlag == "1")
            {
                Renravex.User.UserBaseEntity userBaseEntity = Renravex.Authentication.Web.UserAuthentication.GetUserBaseEntity();
                if (userBaseEntity != null)
                {
                    User_LoginBl loginBl = new User_LoginBl();
                    //通过序列号直接查询登录信息
                    myLoginInfo = loginBl.GetLogin_InfoBySeqNo(Convert.ToInt32(userBaseEntity.UserSeqNo));
                    HttpContext.Current.Session["faxLoginInf"] = myLoginInfo;
                }
            }
        }

        return myLoginInfo;
    }


    /// <summary>
    ///  总公司服务商ID
    /// </summary>
    /// <returns></returns>
    [AjaxMethod]

    public static int getParentserviceid()
    {
        Fax_LoginInf myLoginInfo = GetUserLoginInfo();
        int iR = 0;
        if (myLoginInfo != null)
        {
            iR = myLoginInfo.Parentserviceid;
        }
        return iR;
    }



    //服务商路径
    [AjaxMethod]
    public static string getServicepath()
    {
        Fax_LoginInf myLoginInfo = GetUserLoginInfo();
        string iR = "";
        if (myLoginInfo != null)
        {
            iR = myLoginInfo.Servicepath.ToString();
        }
        return iR;
    }

    //用户帐户
    [AjaxMethod]

    public static string getUseraccount()
    {
        Fax_LoginInf myLoginInfo = GetUserLoginInfo();
        string iR = "";
        if (myLoginInfo != null)
        {
            iR = myLoginInfo.Useraccount.ToString();
        }
        return iR;
    }


    //用户密码
    public static string getUserpassword()
    {
        Fax_LoginInf myLoginInfo = GetUserLoginInfo();
        string iR = "";
        if (myLoginInfo != null)
        {
            // Not marked AjaxMethod, so AjaxPro does not expose it to client script.
            iR = myLoginInfo.Userpassword.ToString();
        }
        return iR;
    }



    //获取分机号
    [AjaxMethod]
    public static string getExtension()
    {
        // Reads the session directly rather than through GetUserLoginInfo, so no lazy load
        // happens; when the entry is missing a new BasePage runs PreLoadInit and an empty string
        // is still returned.
        Fax_LoginInf myLoginInfo = (Fax_LoginInf)HttpContext.Current.Session["faxLoginInf"];
        string iR = "";
        if (myLoginInfo != null)
        {
            iR = myLoginInfo.Extension.ToString();
        }
        else
        {
            BasePage temp = new BasePage();
            temp.PreLoadInit();
        }
        return iR;
    }



    //获取用户结束时间
    [AjaxMethod]
    public static DateTime getEnddate()
    {
        Fax_LoginInf myLoginInfo = GetUserLoginInfo();
        // Without a login the current time is returned in place of a stored date; getBegindate
        // does the same.
        DateTime iR = System.DateTime.Now;
        if (myLoginInfo != null)
        {
            iR = myLoginInfo.Enddate;
        }
        return iR;
    }

    //获取企业帐户
    public static string getCompanyno()
    {
        // Same direct session read as getExtension, with PreLoadInit on a new BasePage when the
        // entry is missing.
        Fax_LoginInf myLoginInfo = (Fax_LoginInf)HttpContext.Current.Session["faxLoginInf"];
        string iR = "";
        if (myLoginInfo != null)
        {
            // A CompID of 0 yields an empty string even when a login exists.
            if (myLoginInfo.CompID != 0)
            {
                iR = myLoginInfo.Companyno.ToString();
            }

        }
        else
        {
            BasePage temp = new BasePage();
            temp.PreLoadInit();
        }

        return iR;
    }

    /// <summary>
    /// 获取公司名称
    /// </summary>
    /// <returns></returns>
    [AjaxMethod]
    public static string getCompanyName()
    {
        Fax_LoginInf myLoginInfo = GetUserLoginInfo();
        string iR = "";
        if (myLoginInfo != null)
        {
            iR = myLoginInfo.CompanyName.ToString();
        }
        return iR;
    }

    //获取用户开始时间
    [AjaxMethod]

    public static DateTime getBegindate()
    {
        Fax_LoginInf myLoginInfo = GetUserLoginInfo();
        DateTime iR = System.DateTime.Now;
        if (myLoginInfo != null)
        {
            iR = myLoginInfo.Begindate;
        }
        return iR;
    }

    //获取用户区域编码
    [AjaxMethod]

    public static string getAreacode()
    {
        Fax_LoginInf myLoginInfo = GetUserLoginInfo();
        string iR = "";
        if (myLoginInfo != null)
        {
            iR = myLoginInfo.Areacode.ToString();
        }
        return iR;
    }


    //获取专线号
    [AjaxMethod]

    public static string getLineNum()
    {
        Fax_LoginInf myLoginInfo = GetUserLoginInfo();
        string iR = "";
        if (myLoginInfo != null)
        {
            iR = myLoginInfo.Linenum.ToString();
        }
        return iR;
    }


    //获取用户类型
    [AjaxMethod]

    public static int getUserType()
    {
        Fax_LoginInf myLoginInfo = GetUserLoginInfo();
        int iR = 0;
        if (myLoginInfo != null)
        {
            iR = myLoginInfo.UserType;
        }
        return iR;
    }



    /// <summary>
    /// 登录的用户序列号 根据不同的用户返回的序列号也不同
    /// 规格情况下：企业的序列号，个人的id，
    /// </summary>
    /// <returns></returns>
    [AjaxMethod]
    public static int getSeqNo()
    {
        // Picks the identifier used for queries: the login's Seqno when CompID is 0 or UserType is
        // 4, otherwise CompID. For example CompID 12, UserType 2 and Seqno 345 give 12, while the
        // same values with UserType 4 give 345; with no login the result is 0.
        Fax_LoginInf myLoginInfo = GetUserLoginInfo();
        int Temp = 0;
        if (myLoginInfo != null)
        {
            int CompID = myLoginInfo.CompID;
            int SeqNo = myLoginInfo.Seqno;
            Temp = myLoginInfo.Seqno;
            int UserType = myLoginInfo.UserType;
            if (CompID == 0)
            {
                Temp = SeqNo;
            }
            else
            {
                if (UserType == 4)
                {
                    Temp = SeqNo;
                }
                else
                {
                    Temp = CompID;
                }
            }
        }
        return Temp;
    }

    //获取CompID
    [AjaxMethod]
    public static int getCompID()
    {
        Fax_LoginInf myLoginInfo = GetUserLoginInfo();
        int iR = 0;
        if (myLoginInfo != null)
        {
            iR = myLoginInfo.CompID;
        }
        return iR;
    }

    //应用编码
    [AjaxMethod]
    public static string getAppCode()
    {
        Fax_LoginInf myLoginInfo = GetUserLoginInfo();
        string iR = "";
        if (myLoginInfo != null)
        {
            iR = myLoginInfo.Iappcode.ToString();
        }
        return iR;
    }


    //获取用户SeqNo
    [AjaxMethod]
    public static int getSeqNoE()
    {
        // Returns the login's own Seqno, ignoring the CompID and UserType rules of getSeqNo.
        Fax_LoginInf myLoginInfo = GetUserLoginInfo();
        int iR = 0;
        if (myLoginInfo != null)
        {
            iR = myLoginInfo.Seqno;
        }
        return iR;
    }


    //总公司的ID

    [AjaxMethod]
    public static int getServiceID()
    {
        Fax_LoginInf myLoginInfo = GetUserLoginInfo();
        int iR = 0;
        if (myLoginInfo != null)
        {

            // Types other than 4 return Parentserviceid; type 4 derives the value from
            // Servicepath.
            if (myLoginInfo.UserType != 4)
            {
                iR = myLoginInfo.Parentserviceid;
            }
            else
            {
                string strServiceItors = myLoginInfo.Servicepath;
                string[] strArrayAdminSeqNO = strServiceItors.Split('-');
                // Takes the second-to-last '-'-separated part: "1-7-25" gives 7, and "1-7-25-"
                // gives 25 because the trailing dash adds an empty last part; the path needs at
                // least two parts and that part must be an integer, or the index or conversion
                // throws.
                iR = Convert.ToInt32(strArrayAdminSeqNO[strArrayAdminSeqNO.Length - 2].ToString());

            }


        }
        return iR;
    }

    /// <summary>
    /// 获取用户SeqNo重载个人直接返回SeqNo
    /// </summary>
    /// <returns></returns>
    [AjaxMethod]
    public static int getSeqNo1()
    {
        // Gives the same result as getSeqNoE.
        Fax_LoginInf myLoginInfo = GetUserLoginInfo();
        int iR = 0;
        if (myLoginInfo != null)
        {
            iR = myLoginInfo.Seqno;
        }
        return iR;
    }


    /// <summary>
    /// 获取用户CompID 重载个人直接返回ParentServiceID
    /// </summary>
    /// <returns></returns>
    [AjaxMethod]
    public static int getCompID1()
    {
        Fax_LoginInf myLoginInfo = GetUserLoginInfo();
        int iR = 0;
        if (myLoginInfo != null)
        {
            // UserType 4 returns Parentserviceid; every other type returns CompID.
            if (myLoginInfo.UserType == 4)
            {
                iR = myLoginInfo.Parentserviceid;
            }
            else
            {
                iR = myLoginInfo.CompID;
            }
        }
        return iR;
    }

    /// <summary>
    /// 获取css
    /// </summary>
    /// <returns></returns>
    [AjaxMethod]
    public static string getStylesCss()
    {
        string myCss = "../Styles/Default.css";

        // A path already cached in session wins; otherwise the login's Theme is mapped through
        // getThemeCss and cached.
        if (HttpContext.Current.Session["css"] != null)
        {
            myCss = HttpContext.Current.Session["css"].ToString();
        }
        else
        {
            Fax_LoginInf myLoginInfo = GetUserLoginInfo();

            if (myLoginInfo != null)
            {
                int nTheme = 0;
                nTheme = myLoginInfo.Theme;
                myCss = getThemeCss(nTheme);
                // Without a login nothing is cached, so the default path is returned and later
                // calls look again.
                HttpContext.Current.Session["css"] = myCss;
            }
        }

        return myCss;
    }

    /// <summary>
    /// 设置Session及数据库的主题
    /// </summary>
    /// <param name="css"></param>
    /// <param name="theme"></param>
    [AjaxMethod]
    public static void setStylesCss(string css, int theme)
    {
        // css is stored as given after trimming, so it must not be null, and it is not checked
        // against theme.
        HttpContext.Current.Session["css"] = css.Trim();
        // The theme is saved under getSeqNo, which for a company user not of type 4 is the CompID,
        // so the theme applies to the company.
        int seqno = getSeqNo();
        Fax_Theme.setThemeToDb(seqno, theme);
    }

    /// <summary>
    /// 根据主题编号返回主题下的css
    /// </summary>
    /// <param name="theme"></param>
    /// <returns></returns>    
    [AjaxMethod]
    public static string getThemeCss(int theme)
    {
        string myCss = "../Styles/Default.css";
        // Theme 1 maps to yellow.css and 2 to red.css; 0, 3, 4 and any other number map to
        // Default.css.
        switch (theme)
        {
            case 0:
                myCss = "../Styles/Default.css";
                break;
            case 1:
                myCss = "../Styles/yellow.css";
                break;
            case 2:
                myCss = "../Styles/red.css";
                break;
            case 3:
                myCss = "../Styles/Default.css";
                break;
            case 4:
                myCss = "../Styles/Default.css";
                break;
            default:
                break;
        }

        return myCss;
    }

    /// <summary>
    /// 获取最低余额额度
    /// </summary>
    /// <returns></returns>
    public static decimal GetMinBalance()
    {
        // A missing MinBalance setting converts to 0, since Convert.ToDecimal returns 0 for a null
        // string; a non-numeric value throws FormatException.
        return Convert.ToDecimal(ConfigurationManager.AppSettings["MinBalance"]);
    }

    /// <summary>
    /// 获取智能传真余额
    /// </summary>
    /// <returns></returns>
    [AjaxMethod]
    public static decimal GetBalance()
    {
        long CashAccountFee = 0;
        long CreditAccountFee = 0;
        User_LoginBl bl = new User_LoginBl();
        // Cash and credit amounts come back through ref for getSeqNo's identifier and
        // Constant.FaxAccount; their sum is passed to Global.ChangeRateFromDb.
        bl.Get_IB_Account_Model(getSeqNo(), 50, Constant.FaxAccount, -1, ref CashAccountFee, ref CreditAccountFee);
        decimal Fee = Global.ChangeRateFromDb(CashAccountFee + CreditAccountFee);
        return Fee;
    }


    /// <summary>
    /// 获取万一传真余额
    /// </summary>
    /// <returns></returns>
    public static decimal GetHireBalance()
    {
        long CashAccountFee = 0;
        long CreditAccountFee = 0;
        User_LoginBl bl = new User_LoginBl();
        // Same query and conversion as GetBalance, but for Constant.HireAccount.
        bl.Get_IB_Account_Model(getSeqNo(), 50, Constant.HireAccount, -1, ref CashAccountFee, ref CreditAccountFee);
        decimal Fee = Global.ChangeRateFromDb(CashAccountFee + CreditAccountFee);
        return Fee;
    }

    /// <summary>
    /// 获取当前标准价
    /// </summary>
    /// <returns></returns>
    public static decimal GetStandardFee()
    {
        User_LoginBl bl = new User_LoginBl();
        // The fee is looked up for getSeqNo's identifier and converted with the same
        // ChangeRateFromDb used for the balances.
        long Fee = bl.GetStandardFee(getSeqNo(), 5);
        return Global.ChangeRateFromDb(Fee);
    }

}

/*
 * Code-behind for the top banner: it shows the signed-in account and fax number, the communication
 * balance, account warnings and a per-application logo, and it handles logout. Page_Load runs
 * Page_Init, which fills the labels and calls CheckBalance, and then LogoInit on every request,
 * but applies the session stylesheet only on first load. CheckBalance builds warning HTML in the
 * hidden field hd_endDate: balance warnings are appended first, then replaced by an expiry message
 * when the service end date is near or past.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Permissions;
using Fax.Model;
using Fax.BLL;

public class TopMenu_TopTempE : BasePage
{
    protected HtmlForm form1;
    protected Image LogoPic;
    protected Literal Literal1;
    protected Literal Literal2;
    protected HtmlGenericControl span_balance;
    protected LinkButton LinkLoginOut;
    protected HtmlGenericControl tooltipDiv;
    protected HtmlInputHidden hd_endDate;

    public Fax.BLL.User_GetMenu getUserMenu = null;
    public Fax.Model.Sys_Common_MenuInf menuInf = null;

    protected void Page_Load(object sender, EventArgs e)
    {
      // Makes SessionInfo methods callable from the browser through AjaxPro.
      AjaxPro.Utility.RegisterTypeForAjax(typeof(SessionInfo));
      Page_Init();
      LogoInit();
      if (!IsPostBack)
      {
          // Applied only on the first load. BasePage's Page_PreInit still sets css from
          // Session["css"] on every request.
          css = SessionInfo.getStylesCss();
      }         
    }

    #region//Page_Init
    public void Page_Init()
    {
        string lineNum = SessionInfo.getLineNum();
        string loginAccount = SessionInfo.getUseraccount();
        int seqno = SessionInfo.getSeqNo();

        // When the line number equals this literal, only the account is shown and no fax number
        // text appears.
        if (lineNum == "01000000000")
        {
            Literal1.Text = loginAccount;
            Literal2.Text = "";
        }
        else
        { 
            Literal1.Text = loginAccount;
            Literal2.Text = "<span style=\"color:#022490; font-weight:bold; font-size:12px;\">您的传真号是：</span><span style=\"color:#CB0021;\">" + lineNum + "</span>";
        }

        CheckBalance();
    }
    #endregion

    #region CheckBalance
    /// <summary>
    /// 账户检查所有账户
    /// </summary>
    private void CheckBalance()
    {
        decimal accBalance = SessionInfo.GetBalance();
        decimal minBalance = SessionInfo.GetMinBalance();
        decimal hireBalance = SessionInfo.GetHireBalance();
        decimal standardfee = SessionInfo.GetStandardFee(); 

        DateTime enddate = SessionInfo.getEnddate();
        span_balance.InnerText = accBalance.ToString();

        ExtensionUser user = new ExtensionUser();
        Fax.Model.Fax_ParameterInf userParameterInfo = user.get_Fax_Parameter_Model(SessionInfo.getSeqNo());
        // Without a parameter record the balance is still shown, but no warnings are built.
        if(userParameterInfo==null) return;
        int hirefee = userParameterInfo.AccountFlag;//hirefee==-1标示企业用户不扣租用费


        // Both hire-fee messages use TimeSpan.Days, which truncates, so 2.9 days left shows as 2.
        // User type 4 with AccountFlag -1 is told to contact the administrator instead of
        // renewing.
        if (hireBalance < standardfee)
        {
            if (SessionInfo.getUserType() == 4 && hirefee == -1)
            {
                hd_endDate.Value = hd_endDate.Value + "您的传真号码将于<span style='color:red;'>" + (enddate - DateTime.Now).Days + "</span>天后到期，并且您的租用费账户余额可能不足以支付下一周期的费用，请联系管理员，以免影响您的正常使用。<br />&nbsp;&nbsp;&nbsp;";
            }
            else
            {
                hd_endDate.Value = hd_endDate.Value + "您的传真号码将于<span style='color:red;'>" + (enddate - DateTime.Now).Days + "</span>天后到期，并且您的租用费账户余额可能不足以支付下一周期的费用，请及时续费，以免影响您的正常使用。<br />&nbsp;&nbsp;&nbsp;";
            }
        }
       

        // Appended after any hire-fee warning, so both can appear together.
        if (accBalance < minBalance)
        {
            if (SessionInfo.getUserType() == 4 && hirefee == -1)
            {
                hd_endDate.Value = hd_endDate.Value + "您的通信费账户余额不足<span style='color:red;'>" + minBalance + "</span>元，请联系管理员，以免影响您的正常使用。<br />&nbsp;&nbsp;&nbsp;";
            }
            else
            {
                hd_endDate.Value = hd_endDate.Value + "您的通信费账户余额不足<span style='color:red;'>" + minBalance + "</span>元，请及时充值，以免影响您的正常使用。<br />&nbsp;&nbsp;&nbsp;";
            }
        }

        
        // These branches overwrite the earlier warnings. For example, an end date 10 days ago
        // skips the first branch and hits the second, showing (enddate + 15 - now).Days = 5. An
        // end date within the next 30 days hits the third. An empty line number or 15 or more days
        // past the end freezes the number.
        if (string.IsNullOrEmpty(SessionInfo.getLineNum()) || DateTime.Now.CompareTo(enddate.AddDays(15)) >= 0)
        {
            hd_endDate.Value = "业务已到期，传真号码已被冻结。请您联系客服。<br />&nbsp;&nbsp;&nbsp;";
        }
        else if (DateTime.Now.CompareTo(enddate) >= 0)
        {
            hd_endDate.Value = "业务已到期，请您充值续期！传真号会在" + (enddate.AddDays(15) - DateTime.Now).Days + "天后被收回。<br />&nbsp;&nbsp;&nbsp;";
        }
        else if (DateTime.Now.AddDays(30) > enddate)
        {
            hd_endDate.Value = "业务即将到期！" + (enddate - DateTime.Now).Days + "天后您将无法使用电子传真，请您充值续期。";
        }
    }
    #endregion

    #region LogoInit
    public void LogoInit()
    {
        string appCode = SessionInfo.getAppCode().ToString();
        string path = "../Images/tellogo.gif";
        // One application code always gets logo.gif. Every other code looks up its application
        // record, and tellogo.gif stays the default when no logo file is set.
        if (appCode == "renravex")
        {
            path = "../Images/logo.gif";
        }
        else
        {
            try
            {
                Fax.Model.Sys_Common_AppInf appInf = Global.Get_Sys_Common_AppInf_Model(appCode);
                if (appInf != null)
                {
                    string logoPath = System.Configuration.ConfigurationManager.AppSettings["logoPath"].ToString().Trim();
                    string logoFile = appInf.LogoFile.ToString();
                    // If LogoFile is null, the ToString call above throws, and the catch switches
                    // to logo.gif and logs the error.
                    if (logoFile != "" && logoFile != null)
                    {
                        path = logoPath + logoFile;
                    }

                }
            }
            catch (Exception ex)
            {
                path = "../Images/logo.gif";
                log.Error(ex);
            }

        }
        LogoPic.ImageUrl = path;

    }
    #endregion//LogoInit

    #region/. 退出登录
    protected void LinkLoginOut_Click(object sender, EventArgs e)
    {
        Session["faxLoginInf"] = null;
        Session.Clear();
        Session.Abandon();
        // Response.Redirect ends the response once the session has been cleared and abandoned.
        Response.Redirect("../User/LoginOut.aspx");
    }
    #endregion
}

/*
 * Builds the top banner for a logged-in user from session values: account name, fax number line,
 * balance, logo, and warning text collected in hd_endDate. Page_Load runs Page_Init, which calls
 * CheckBalance, and LogoInit on every request, postbacks included. css is set only on the first
 * load. The logout link clears the session and redirects.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fax.BLL;
public class TopMenu_TopTemp : BasePage
{
    protected HtmlForm form1;
    protected System.Web.UI.WebControls.Image LogoPic;
    protected Literal Literal1;
    protected Literal Literal2;
    protected HtmlGenericControl span_balance;
    protected LinkButton LinkLoginOut;
    protected HtmlGenericControl tooltipDiv;
    protected HtmlInputHidden hd_endDate;

    public Fax.BLL.User_GetMenu getUserMenu = null;
    public Fax.Model.Sys_Common_MenuInf menuInf = null;
    public string notice = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(SessionInfo));

        Page_Init();
        LogoInit();
        if (!IsPostBack)
        {
            css = SessionInfo.getStylesCss();
        }
    }

    /// <summary>
    /// 初始化方法
    /// </summary>
    /// 
    public void Page_Init()
    {

        string LineNum = SessionInfo.getLineNum();
        string UserAccount = SessionInfo.getUseraccount();
        string Extension = SessionInfo.getExtension();
        int userType = SessionInfo.getUserType();
        int userSeqNo = SessionInfo.getSeqNo();

        // When the line number equals this literal, only the account is shown and Literal2 is
        // cleared.
        if (LineNum == "01000000001")
        {
            Literal1.Text = UserAccount;
            Literal2.Text = "";
        }
        else
        {

            StringBuilder stbstr = new StringBuilder();

            // Users of type 7 get an empty fax-number line.
            if (userType == 7)
            {
                stbstr.Append("");
            }
            else
            {
                stbstr.Append("<span style=\"color:#022490; font-weight:bold; font-size:12px;\">您的传真号是：</span><span style=\"color:#CB0021;\">" + LineNum);

                if (Extension != "" && Extension != "0" && (userType == 2 || userType == 4 || userType == 6 || userType == 10 || userType == 11 || userType == 13))
                    stbstr.Append("," + Extension);

                stbstr.Append(" </span>");
            }

            Literal1.Text = UserAccount;
            Literal2.Text = stbstr.ToString();
        }


        CheckBalance();


    }

    private void CheckBalance()
    {
        decimal Balance = SessionInfo.GetBalance();
        decimal LimitedBalance = SessionInfo.GetMinBalance();
        decimal HireBalance = SessionInfo.GetHireBalance();
        decimal HireFeeCom = SessionInfo.GetStandardFee();
        DateTime Enddate = SessionInfo.getEnddate();

        span_balance.InnerText = Balance.ToString();

        Fax.BLL.ExtensionUser extensionBLL = new Fax.BLL.ExtensionUser();
        Fax.Model.Fax_ParameterInf UserParam = extensionBLL.get_Fax_Parameter_Model(SessionInfo.getSeqNo());
        // Without a parameter record no warnings are built, although the balance is still shown.
        if (UserParam != null)
        {
            int accountflag = UserParam.AccountFlag;


            // This warning fires when the rental balance is below the standard fee and the end
            // date falls within one month of now. The day count is TimeSpan.Days, which truncates,
            // so 10.9 days left shows as 10.
            if (HireBalance < HireFeeCom && DateTime.Now.AddMonths(1) >= Enddate)
            {
                    // Type 4 users with AccountFlag -1 are told to contact the administrator.
                    // Everyone else is told to renew or recharge.
                    if (SessionInfo.getUserType() == 4 && accountflag == -1)
                        this.hd_endDate.Value = this.hd_endDate.Value + "您的传真号码将于<span style='color:red;'>" + (Enddate - DateTime.Now).Days + "</span>天后到期，并且您的租用费账户余额可能不足以支付下一周期的费用，请联系管理员，以免影响您的正常使用。<br />&nbsp;&nbsp;&nbsp;";
                    else
                        this.hd_endDate.Value = this.hd_endDate.Value + "您的传真号码将于<span style='color:red;'>" + (Enddate - DateTime.Now).Days + "</span>天后到期，并且您的租用费账户余额可能不足以支付下一周期的费用，请及时续费，以免影响您的正常使用。<br />&nbsp;&nbsp;&nbsp;";
                    
              
            }
                      
            // Both checks append to hd_endDate.Value, so the rental and balance warnings can
            // appear together.
            if (Balance < LimitedBalance)
            {
                if (SessionInfo.getUserType() == 4 && accountflag == -1)
                    this.hd_endDate.Value = this.hd_endDate.Value + "您的通信费账户余额不足<span style='color:red;'>" + LimitedBalance + "</span>元，请联系管理员，以免影响您的正常使用。<br />&nbsp;&nbsp;&nbsp;";
                else
                    this.hd_endDate.Value = this.hd_endDate.Value + "您的通信费账户余额不足<span style='color:red;'>" + LimitedBalance + "</span>元，请及时充值，以免影响您的正常使用。<br />&nbsp;&nbsp;&nbsp;";
            }
        }

    }

    public void LogoInit()
    {
        string appCode = SessionInfo.getAppCode().ToString();
        string logo = "../Images/tellogo.gif";
        // The comparison ignores case. Only this app code gets the fixed logo, and all others look
        // up their app record.
        if (appCode.ToLower() == "renravex")
        {
            logo = "../Images/logo.gif";
        }
        else
        {
            try
            {
                var appInf = Global.Get_Sys_Common_AppInf_Model(appCode);
                if (appInf != null)
                {
                    string s = System.Configuration.ConfigurationManager.AppSettings["logoPath"].ToString().Trim();
                    // The logo URL is the logoPath setting followed by LogoFile, or the default
                    // image when LogoFile is empty. A missing logoPath setting throws and falls
                    // through to the catch, which also uses the default.
                    logo = string.IsNullOrEmpty(appInf.LogoFile) ? "../Images/tellogo.gif" : s + appInf.LogoFile;
                }
            }
            catch (Exception ex)
            {
                logo = "../Images/tellogo.gif";
                log.Error(ex.ToString());
            }
        }
        LogoPic.ImageUrl = logo;
        
    }

    protected void LinkLoginOut_Click(object sender, EventArgs e)
    {
        Session["faxLoginInf"] = null;
        Session.Clear();
        // Abandon ends the session once this request finishes, so the next request starts with a
        // new one.
        Session.Abandon();
        Response.Redirect("../User/LoginOut.aspx");
    }
}

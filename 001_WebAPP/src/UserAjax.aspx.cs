/*
 * Builds the HTML fragments for a user settings page and saves the values that page sends back,
 * through AjaxPro methods called from client script. GetPageInit returns the tab menu, and each
 * tab calls ClickInit with a type string that GetPageHTML maps to one fragment builder, so those
 * strings must stay in step on both sides. The save methods take the values of inputs whose ids
 * the builders emit and write them through the UserParameter_SetBl business layer. Every call
 * reads the user's identity from SessionInfo: SeqNoE keys the service-user records and SeqNo keys
 * the company, fax-user and reminder-list records. The email flags are stored together as one
 * tagged string built from the four tag fields.
 */
using System;
using Fax.BLL;
using Fax.Model;
using System.Configuration;
using System.Text;
using System.Data;


using System.Web;

using System.Security.Cryptography;

public partial class UserAjax : BasePage
{
	/// <summary>
	/// Shared business-layer instance used by most methods here. UpUsersInfo, UpUsersInfoE,
	/// FaxUserInfoEmailRepeat and FaxUserRejectNumExist each declare a local bll that hides this
	/// field for that call.
	/// </summary>
	Fax.BLL.UserParameter_SetBl bll = new Fax.BLL.UserParameter_SetBl();

    /// <summary>
    /// Opening and closing tags around the forward-to-email flag inside EmailValue.
    /// UpdateEmailSendFax and UpUseridEmail both write the from-flag pair first and this pair
    /// second, so the two writers produce the same layout.
    /// </summary>
    private string needTo = "<toemail>";
    private string needTo_ = "</toemail>";
    /// <summary>
    /// Tags around the email-to-fax flag. For example, a from flag "1" and a to flag "0" give
    /// "&lt;email&gt;&lt;IsFromEmail&gt;1&lt;/IsFromEmail&gt;&lt;toemail&gt;0&lt;/toemail&gt;&lt;/email&gt;".
    /// </summary>
    private string needFrom = "<IsFromEmail>";
    private string needFrom_ = "</IsFromEmail>";
#region Ajax

	
	/// <summary>
    /// 根据类型获取设置页面HTML
	/// </summary>
	/// <param name="Types"></param>
	/// <returns></returns>
	[AjaxPro.AjaxMethod]
    public string GetPageHTML(string Types)
	{
		// Stays empty when Types matches no branch, so an unknown tab name yields an empty
		// fragment rather than an error.
		string StrPageHtml = "";

		// A null Types fails the == "" test, then matches Types == null, and the || stops there
		// before ToLower would throw. Null, empty and "basicinfo" in any letter case all open the
		// personal-info tab.
		if (Types == "" || Types == null || Types.ToLower() == "basicinfo")
		{
			StrPageHtml = GetUserSetBasicInfo();
		}
		else if (Types.ToLower() == "passinfo")
		{
			StrPageHtml = GetUserSetPassInfo();
		}
		else if (Types.ToLower() == "smsinfo")
		{
			StrPageHtml = GetUserSetSMSInfo();
		}
		else if (Types.ToLower() == "emailinfo")
		{
			StrPageHtml = GetUserSetEmailInfo();
		}
		else if (Types.ToLower() == "rejectfaxinfo")
		{
			StrPageHtml = GetUserSetRejectFaxNumInfo();
		}
        else if (Types.ToLower() == "voiceinfo")
        {
            StrPageHtml = GetUserSetVoiceInfo();
        }
        else if (Types.ToLower() == "emailsendfaxinfo")
        {
            // "emailsendfaxinfo" renders the email-to-fax form, which is driven by the IsFromEmail
            // flag.
            StrPageHtml = this.GetEmailSendFaxInfo();
        }
        else if (Types.ToLower() == "upemailinfo")
        {
            // "upemailinfo" renders the forwarding form with the checkbox forced on, whatever
            // IsToEmail holds in the record.
            StrPageHtml = this.UpUserEmailInfo();
        }
		// The fragment goes back to the AjaxPro caller as a plain string for the client to insert
		// into the page.
		return StrPageHtml;
	}

	#region 个人信息HTML

	/// <summary>
    /// 获取个人信息HTML
	/// </summary>
	/// <returns></returns>
	[AjaxPro.AjaxMethod]
    public string GetUserSetBasicInfo()
	{
		// Collects the fragment. If an exception is raised, the error text is added after whatever
		// HTML was built before the failure.
		StringBuilder sbHtml = new StringBuilder();
		try
		{
			// SeqNoE loads the service-user records (the account and its details). SeqNo below
			// loads the company and fax-user records. The two session ids are different keys and
			// must not be swapped.
			int SeqNoE = SessionInfo.getSeqNoE();
			Fax.Model.IB_SerUserInfoInf SerUserInfoInf = bll.GetIBSerUserInfoInfo(SeqNoE);
			Fax.Model.IB_SerUserInf SerUserInf = bll.GetIBSerUserInfo(SeqNoE);

            int SeqNo = SessionInfo.getSeqNo();
			Fax.Model.IB_CompanyInf CompanyInf = bll.GetIBCompanyInfo(SeqNo);
			Fax.Model.IB_CompanyInfoInf CompanyInfoInf = bll.GetIBCompanyInfoInfo(SeqNo);
			// FaxUserInfo supplies the sender fields in both sections and is read without a null
			// test. A missing record therefore raises an exception, which the catch below turns
			// into the error message.
			Fax.Model.Fax_UserInfoInf FaxUserInfo=bll.GetFaxUserInfoInfo(SeqNo);  //获取发件人资料

            // CompID and the user type together decide which of the two sections is rendered.
            int CompID=SessionInfo.getCompID();
            int Utype = SessionInfo.getUserType();

			// Personal section: users with no company (CompID 0), or company users of type 6. The
			// company block below needs CompID > 0 and a type other than 6, so at most one block
			// is built. With CompID = 5 and type 6 only this one appears; with CompID = 5 and type
			// 2 only the company one appears.
			if (SerUserInf != null &&  ( CompID==0 ||(CompID>0 && Utype==6) ))
			{
				// Both service-user records must exist. Otherwise nothing is appended and the
				// result is an empty string.
				if (SerUserInfoInf != null)
				{
					sbHtml.Append("<div class=\"u_tab_title\">[个人信息]</div>");
					sbHtml.Append("<div class=\"u_tab_sub_title\">个人信息设置</div>");
					sbHtml.Append("<table width=\"100%\" border=\"0\" cellpadding=\"5\" autocomplete=\"off\" cellspacing=\"1\" class=\"color_bg_fccb75\" >");
					sbHtml.Append("<tr>");
					sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">用户帐号：</td>");
					// The account name is shown grey and read-only. Most fields in this table are
					// read-only; only the two sender inputs further down can be edited.
					sbHtml.Append("<td class=\"color_bg_ffffff\"><input style=\"background-color:#CCCCCC;\" readonly=\"readonly\" value=\"" + SerUserInf.UserAccount + "\" type=\"text\" class=\"textbox\"  id=\"UserAccount\"></td>");
					sbHtml.Append("</tr>");
					sbHtml.Append("<tr>");
					sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">姓名： </td>");
                    sbHtml.Append("<td class=\"color_bg_ffffff\"><input  maxlength=\"30\" type=\"text\" class=\"textbox\"   style=\"background-color:#CCCCCC;\" readonly=\"readonly\" value=\"" + SerUserInf.UserName + "\" id=\"UserName\"></td>");
					sbHtml.Append("</tr>");
					sbHtml.Append("<tr>");
					sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">邮政编码： </td>");
					sbHtml.Append("<td class=\"color_bg_ffffff\"><input   maxlength=\"6\" type=\"text\" class=\"textbox\"    id=\"PostCode\" readonly=\"readonly\"  style=\"ime-mode:disabled;background-color:#CCCCCC;\"  onkeyup=\"this.value=this.value.replace(/[^\\d]+/g,'')\"  onafterpaste=\"this.value=this.value.replace(/[^\\d]+/g,'')\" value=\"" + SerUserInfoInf.PostCode + "\"></td>");
					sbHtml.Append("</tr>");
					sbHtml.Append("<tr>");
					sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">地址： </td>");
                    sbHtml.Append("<td class=\"color_bg_ffffff\"><input   maxlength=\"50\" type=\"text\" class=\"textbox\"  style=\"background-color:#CCCCCC;\" id=\"Address\" readonly=\"readonly\" value=\"" + SerUserInfoInf.Address + "\"></td>");
					sbHtml.Append("</tr>");
					sbHtml.Append("<tr>");
					sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">身份证号码： </td>");
					sbHtml.Append("<td class=\"color_bg_ffffff\"><input   type=\"text\" class=\"textbox\"  id=\"IdentityCard\"  style=\"background-color:#CCCCCC;\" readonly=\"readonly\"  MaxLength=\"18\" value=\"" + SerUserInfoInf.IdentityCard + "\"><img src='../Images/TreeView/margin_exclaim.gif' alt='身份证号码，此处可录入带x身份证号！' /></td>");
					sbHtml.Append("</tr>");
					sbHtml.Append("<tr>");
					sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">手机： </td>");
                    sbHtml.Append("<td class=\"color_bg_ffffff\"><input  maxlength=\"11\" type=\"text\" class=\"textbox\"  id=\"Mobile\"  readonly=\"readonly\"  style=\"ime-mode:disabled;background-color:#CCCCCC;\"    MaxLength=\"11\" onkeyup=\"this.value=this.value.replace(/[^\\d]+/g,'')\"  onafterpaste=\"this.value=this.value.replace(/[^\\d]+/g,'')\" value=\"" + SerUserInfoInf.Mobile + "\"></td>");
					sbHtml.Append("</tr>");
					sbHtml.Append("<tr>");
					sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">家庭电话： </td>");
                    sbHtml.Append("<td class=\"color_bg_ffffff\"><input  type=\"text\" class=\"textbox\"  id=\"HomePhone\"  maxlength=\"22\" readonly=\"readonly\" style=\"ime-mode:disabled;background-color:#CCCCCC;\"  value=\"" + SerUserInfoInf.HomePhone + "\"></td>");
					sbHtml.Append("</tr>");
					sbHtml.Append("<tr>");
					sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">工作电话： </td>");
					sbHtml.Append("<td class=\"color_bg_ffffff\"><input  type=\"text\" class=\"textbox\"  id=\"JobPhone\"   readonly=\"readonly\"  maxlength=\"22\" style=\"ime-mode:disabled;background-color:#CCCCCC;\"  value=\"" + SerUserInfoInf.JobPhone + "\"></td>");
					sbHtml.Append("</tr>");
					sbHtml.Append("<tr>");
					sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">电子邮件（Email）： </td>");
					sbHtml.Append("<td class=\"color_bg_ffffff\"><input   type=\"text\" class=\"textbox\"  id=\"Email\"  readonly=\"readonly\"  style=\"ime-mode:disabled;background-color:#CCCCCC;\"  value=\"" + SerUserInfoInf.Email + "\"></td>");
					sbHtml.Append("</tr>");
					sbHtml.Append("<tr>");
					sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">传 真： </td>");
					sbHtml.Append("<td class=\"color_bg_ffffff\"><input   type=\"text\" class=\"textbox\"  id=\"Fax\"  readonly=\"readonly\" style=\"ime-mode:disabled;background-color:#CCCCCC;\"  maxlength=\"22\" value=\"" + SerUserInfoInf.Fax + "\"></td>");
					sbHtml.Append("</tr>");

                    //发件人设置
                    sbHtml.Append("<tr>");
                    sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">发件人设置： </td>");
                    // Sender values go through HtmlEncode, so a quote or angle bracket in the
                    // stored text cannot close the value attribute. The ids sender and
                    // sendercompany match the last two parameters of UpUsersInfo.
                    sbHtml.Append("<td class=\"color_bg_ffffff\"><input type=\"text\" class=\"textbox\"  id=\"sender\" value=\"" + HttpUtility.HtmlEncode(FaxUserInfo.Sender) + "\"></td>");
                    sbHtml.Append("</tr>");
                    sbHtml.Append("<tr>");
                    sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">发件人单位设置： </td>");
                    sbHtml.Append("<td class=\"color_bg_ffffff\"><input type=\"text\" class=\"textbox\"  id=\"sendercompany\" value=\"" + HttpUtility.HtmlEncode(FaxUserInfo.SenderCompany) + "\"></td>");
                    sbHtml.Append("</tr>");
					sbHtml.Append("<tr align=\"center\">");
					// The confirm button calls the client function UpdateUsersInfo. The reset
					// button restores the values this fragment was built with.
					sbHtml.Append("<td colspan=\"2\" class=\"color_bg_e6eef7\"><input type=\"button\" id=\"dontP\" value=\"确定\"  class=\"button\"   onclick=\"UpdateUsersInfo()\" OnClientClick=\"return UpdateUsersInfo()\">");
					sbHtml.Append("&nbsp;<input type=\"reset\" id=\"Submit2\" value=\"重置\"  class=\"button\"  ></td>");
					sbHtml.Append("</tr>");
					sbHtml.Append("</table>");
				}
			}

			// Company section for company users other than type 6. A negative CompID satisfies
			// neither condition, so no section is shown.
			if (SerUserInf != null && CompID > 0 && Utype!=6)
			{
				// Both company records loaded by SeqNo must exist for the company table to render.
				if (CompanyInf != null && CompanyInfoInf != null)
				{
					sbHtml.Append("<div class=\"u_tab_title\">[信息修改]</div>");
					sbHtml.Append("<div  class=\"u_tab_sub_title\">企业信息设置</div>");
					sbHtml.Append("<table width=\"100%\" border=\"0\" cellpadding=\"5\" autocomplete=\"off\" cellspacing=\"1\" class=\"color_bg_fccb75\" >");
					sbHtml.Append("<tr>");
					sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">公司编号：</td>");
					sbHtml.Append("<td class=\"color_bg_ffffff\"><input style=\"background-color:#CCCCCC;\" readonly=\"readonly\" value=\"" + CompanyInf.CompanyNo + "\" type=\"text\" class=\"textbox\"  id=\"CompanyNo\"></td>");
					sbHtml.Append("</tr>");
					sbHtml.Append("<tr>");
					sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">公司名称： </td>");
					sbHtml.Append("<td class=\"color_bg_ffffff\"><input  style=\"background-color:#CCCCCC;\" type=\"text\" class=\"textbox\"  readonly=\"readonly\" value=\"" + CompanyInf.CompanyName + "\" id=\"CompanyName\"></td>");
					sbHtml.Append("</tr>");
					sbHtml.Append("<tr>");
					sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">公司营业执照编号： </td>");
					sbHtml.Append("<td class=\"color_bg_ffffff\"><input  style=\"background-color:#CCCCCC;\" readonly=\"readonly\"  type=\"text\" class=\"textbox\"  id=\"LicenseID\" value=\"" + CompanyInfoInf.LicenseID + "\"></td>");
					sbHtml.Append("</tr>");
					sbHtml.Append("<tr>");
					sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">公司地址： </td>");
					sbHtml.Append("<td class=\"color_bg_ffffff\"><input  style=\"background-color:#CCCCCC;\" readonly=\"readonly\"  type=\"text\" class=\"textbox\"  id=\"AddressE\" value=\"" + CompanyInfoInf.Address + "\"></td>");
					sbHtml.Append("</tr>");
					sbHtml.Append("<tr>");
					sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">邮编： </td>");
                    sbHtml.Append("<td class=\"color_bg_ffffff\"><input  readonly=\"readonly\"  maxlength=\"6\" type=\"text\" class=\"textbox\"  id=\"PostCodeE\" style=\"ime-mode:disabled;background-color:#CCCCCC;\"   onkeyup=\"this.value=this.value.replace(/[^\\d]+/g,'')\"  onafterpaste=\"this.value=this.value.replace(/[^\\d]+/g,'')\" value=\"" + CompanyInfoInf.PostCode + "\"></td>");
					sbHtml.Append("</tr>");
					sbHtml.Append("<tr>");
					sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">公司网页地址： </td>");
                    sbHtml.Append("<td class=\"color_bg_ffffff\"><input readonly=\"readonly\"  type=\"text\" class=\"textbox\"  id=\"Url\"  style=\"ime-mode:disabled;background-color:#CCCCCC;\" value=\"" + CompanyInfoInf.Url + "\"></td>");
					sbHtml.Append("</tr>");
					sbHtml.Append("<tr>");
					sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">联系电话： </td>");
                    sbHtml.Append("<td class=\"color_bg_ffffff\"><input readonly=\"readonly\"  maxlength=\"22\" type=\"text\" class=\"textbox\"  id=\"Phone\"  style=\"ime-mode:disabled;background-color:#CCCCCC;\"  value=\"" + CompanyInfoInf.Phone + "\"></td>");
					sbHtml.Append("</tr>");
					sbHtml.Append("<tr>");
					sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">传 真： </td>");
                    sbHtml.Append("<td class=\"color_bg_ffffff\"><input readonly=\"readonly\"  maxlength=\"22\" type=\"text\" class=\"textbox\"  id=\"FaxE\"  style=\"ime-mode:disabled;background-color:#CCCCCC;\"  value=\"" + CompanyInfoInf.Fax + "\"></td>");
					sbHtml.Append("</tr>");

                    // Type 3 users see the read-only company data but get no sender inputs and no
                    // save buttons. The table is still closed below in both cases.
                    if (SessionInfo.getUserType() != 3)
                    {
                        sbHtml.Append("<tr>");
                        sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">发件人设置： </td>");
                        // The ids SenderE and SenderCompanyE match the last two parameters of
                        // UpUsersInfoE. Here both inputs are limited to 30 characters.
                        sbHtml.Append("<td class=\"color_bg_ffffff\"><input maxlength=\"30\" type=\"text\" class=\"textbox\"  id=\"SenderE\" value=\"" + HttpUtility.HtmlEncode(FaxUserInfo.Sender) + "\"></td>");
                        sbHtml.Append("</tr>");
                        sbHtml.Append("<tr>");
                        sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">发件人单位设置： </td>");
                        sbHtml.Append("<td class=\"color_bg_ffffff\"><input maxlength=\"30\" type=\"text\" class=\"textbox\"  id=\"SenderCompanyE\" value=\"" + HttpUtility.HtmlEncode(FaxUserInfo.SenderCompany) + "\"></td>");
                        sbHtml.Append("</tr>");
                        sbHtml.Append("<tr align=\"center\">");
                        sbHtml.Append("<td colspan=\"2\" class=\"color_bg_e6eef7\"><input type=\"button\" id=\"dont\" value=\"确定\" onclick=\"UpdateUsersInfoE()\" OnClientClick=\"return UpdateUsersInfoE()\"  class=\"button\"  >");
                        sbHtml.Append("&nbsp;<input type=\"reset\"  class=\"button\"   id=\"Submit2\" value=\"重置\"></td>");
                        sbHtml.Append("</tr>");
                    }

					sbHtml.Append("</table>");
				}
			}
		}
		catch (Exception ex)
		{
			// Any failure in the lookups or in the rendering ends here. The exception is logged
			// and the caller receives the error text appended to the partial HTML.
			sbHtml.Append("程序出错！错误代码01－－执行存储过程出错");
			log.Error(ex);
			return sbHtml.ToString();
		}
		return sbHtml.ToString();
	}
	#endregion

	#region 密码修改
	/// <summary>
    /// 获取密码修改界面HTML
	/// </summary>
	/// <returns></returns>
	[AjaxPro.AjaxMethod]
    public string GetUserSetPassInfo()
	{
		// The password form needs no data. Its input ids oldpass, password1 and password2 line up
		// with the parameters of UpUseridPass, and each input is capped at 20 characters.
		StringBuilder sbHtml = new StringBuilder();

		sbHtml.Append("<div class=\"u_tab_title\">[密码修改]</div>");
		sbHtml.Append("<div class=\"u_tab_sub_title\">密码修改设置(密码最好使用字母(区分大小写)和数字的组合,保护您信息的安全。)</div>");
		sbHtml.Append("<table width=\"100%\"  border=\"0\" cellpadding=\"5\" cellspacing=\"1\" autocomplete=\"off\" class=\"color_bg_fccb75\" >");
		sbHtml.Append("<tr>");
		sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">原密码：</td>");
		sbHtml.Append("<td class=\"color_bg_ffffff\"><input value=\"\" type=\"password\"  class=\"textbox\"  id=\"oldpass\"  MaxLength=\"20\"></td>");
		sbHtml.Append("</tr>");
		sbHtml.Append("<tr>");
		sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">新密码： </td>");
		sbHtml.Append("<td class=\"color_bg_ffffff\"><input type=\"password\" class=\"textbox\"  value=\"\" id=\"password1\"  MaxLength=\"20\"></td>");
		sbHtml.Append("</tr>");
		sbHtml.Append("<tr>");
		sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">确认密码： </td>");
		sbHtml.Append("<td class=\"color_bg_ffffff\"><input type=\"password\" class=\"textbox\"   id=\"password2\" value=\"\"  MaxLength=\"20\"></td>");
		sbHtml.Append("</tr>");
		sbHtml.Append("<tr align=\"center\">");
		sbHtml.Append("<td colspan=\"2\" class=\"color_bg_e6eef7\"><input type=\"button\" id=\"dont\"  class=\"button\"   value=\"确定\" onclick=\"UpdateUserPass()\" OnClientClick=\"return UpdateUserPass()\">");
		sbHtml.Append("&nbsp;<input type=\"reset\"  class=\"button\"   id=\"Submit2\" value=\"清空\"></td>");
		sbHtml.Append("</tr>");
		sbHtml.Append("</table>");

		return sbHtml.ToString();
	}
	#endregion

	/// <summary>
    /// 获取页面顶部菜单
	/// </summary>
	/// <returns></returns>
	[AjaxPro.AjaxMethod]
    public string GetPageInit()
	{
		// Builds the tab menu. Each item's ClickInit argument must match one of the type strings
		// in GetPageHTML.
		StringBuilder sbHtml = new StringBuilder();

		// AppSettings returns null for a missing key, so ToString throws. All four feature flags
		// and NoEmailToSendFax must be present in the configuration.
		string smsflag = System.Configuration.ConfigurationManager.AppSettings["FaxParamter_SmsFlag"].ToString();
        string emailflag = System.Configuration.ConfigurationManager.AppSettings["FaxParamter_EmailFlag"].ToString();
        string emailsendfaxflag = System.Configuration.ConfigurationManager.AppSettings["FaxParamter_EmailSendFaxFlag"].ToString();
        string voiceflag = System.Configuration.ConfigurationManager.AppSettings["FaxParamter_VoiceFlag"].ToString();

         // BanList is trimmed and passed to Global.getBanState. When that returns true, the
         // email-to-fax tab is left out.
         string BanList=System.Configuration.ConfigurationManager.AppSettings["NoEmailToSendFax"].ToString().Trim();

        // Every user type except 3 gets the full menu. Type 3 gets only basic info, the password
        // tab (subject to the app-code check) and voice.
        if(SessionInfo.getUserType()!=3)
        {
            sbHtml.Append("<ul>");
            sbHtml.Append("<li style=\"background-image: url(../images/cs2_1.gif)\" onclick=\"ClickInit('basicinfo')\">个人信息</li>");
            // Under the app code "aliaepefax" the password tab is left out, and the else branch
            // repeats the same check.
            if (SessionInfo.getAppCode().ToString() != "aliaepefax")
            {
                sbHtml.Append("<li style=\"background-image: url(../images/cs2_2.gif)\" onclick=\"ClickInit('passinfo')\">密码修改</li>");
            }
            // Each flag must equal "1" exactly. Values such as "true", " 1" or "0" hide the tab.
            if (smsflag == "1")
            {
                sbHtml.Append("<li style=\"background-image: url(../images/cs2_3.gif)\" onclick=\"ClickInit('smsinfo')\">短信提醒</li>");
            }

            if (emailflag == "1")
            {
                // Type 7 users never get the email-reminder tab, even when the flag is on.
                if (!(SessionInfo.getUserType() == 7))
                {
                    sbHtml.Append("<li style=\"background-image: url(../images/cs2_4.gif)\" onclick=\"ClickInit('emailinfo')\">邮件提醒</li>");
                }
            }

            // Email-to-fax needs its flag on and getBanState to return false.
            if (emailsendfaxflag == "1")
            {
                if (!Global.getBanState(BanList))
                {
                    sbHtml.Append("<li style=\"background-image: url(../images/cs2_7.jpg)\" onclick=\"ClickInit('emailsendfaxinfo')\">&nbsp;&nbsp;邮件发传真</li>");
                }
            }

            // The blacklist tab is added for every user type except 3, with no configuration flag.
            sbHtml.Append("<li style=\"background-image: url(../images/cs2_5.gif)\" onclick=\"ClickInit('rejectfaxinfo')\">黑名单</li>");
            if (voiceflag == "1")
            {
                sbHtml.Append("<li style=\"background-image: url(../images/cs2_6.gif)\" onclick=\"ClickInit('voiceinfo')\">个性语音</li>");
            }
            sbHtml.Append("</ul>");
        }
        else
        {
            sbHtml.Append("<ul>");
            sbHtml.Append("<li style=\"background-image: url(../images/cs2_1.gif)\" onclick=\"ClickInit('basicinfo')\">个人信息</li>");
            if (SessionInfo.getAppCode().ToString() != "aliaepefax")
            {
                sbHtml.Append("<li style=\"background-image: url(../images/cs2_2.gif)\" onclick=\"ClickInit('passinfo')\">密码修改</li>");
            }
            if (voiceflag == "1")
            {
                sbHtml.Append("<li style=\"background-image: url(../images/cs2_6.gif)\" onclick=\"ClickInit('voiceinfo')\">个性语音</li>");
            }
            sbHtml.Append("</ul>");
        }
		return sbHtml.ToString();
	}

	#region 短信联系人管理
	/// <summary>
	/// 获取短信提醒设置界面HTML
	/// </summary>
	/// <returns></returns>
	[AjaxPro.AjaxMethod]
    public string GetUserSetSMSInfo()
	{
		// Every setting on this form is read from the fax-user record keyed by SeqNo. A null
		// record produces the reload message instead of the form.
		int SeqNo = SessionInfo.getSeqNo();
		Fax.Model.Fax_UserInfoInf userinfo = bll.GetFaxUserInfoInfo(SeqNo);
		StringBuilder sbHtml = new StringBuilder();

		if (userinfo != null)
		{
			sbHtml.Append("<div class=\"u_tab_title\">[短信提醒]</div>");
			sbHtml.Append("<div class=\"u_tab_sub_title\">发送信息设置</div>");
			sbHtml.Append("<table width=\"100%\"  border=\"0\" autocomplete=\"off\" cellpadding=\"5\" cellspacing=\"1\" class=\"color_bg_fccb75\" >");
			sbHtml.Append("<tr>");
			sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">发送传真成功提醒：</td>");
			// Only the exact string "1" renders a checked box. Null or any other value leaves it
			// unchecked.
			if (userinfo.Sendsuccses == "1")
			{
                sbHtml.Append("<td class=\"color_bg_ffffff\"><input value=\"\" type=\"checkbox\" checked=\"checked\" id=\"cb_sendfax\"><span id='spanSend1'>(目前只支持单发)</span></td>");
			}
			else
			{
                sbHtml.Append("<td class=\"color_bg_ffffff\"><input value=\"\" type=\"checkbox\" id=\"cb_sendfax\"><span id='spanSend1'>(目前只支持单发)</span></td>");
			}
			sbHtml.Append("</tr>");
			sbHtml.Append("<tr>");
			sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">发送传真失败提醒： </td>");
			if (userinfo.Sendfailed == "1")
			{
                sbHtml.Append("<td class=\"color_bg_ffffff\"><input type=\"checkbox\" checked=\"checked\" id=\"cb_sendfail\" value=\"\"><span id='spanSend2'>(目前只支持单发)</span></td>");
			}
			else
			{
                sbHtml.Append("<td class=\"color_bg_ffffff\"><input type=\"checkbox\" id=\"cb_sendfail\" value=\"\"><span id='spanSend2'>(目前只支持单发)</span></td>");
			}
			sbHtml.Append("</tr>");
            int UserType = SessionInfo.getUserType();
            // For type 7 the receive-fax row is still emitted with id cb_recivefax but hidden and
            // unchecked, so the element exists for every user type.
            if (UserType != 7)  //如果不是调度员就有 接收传真提醒
			{
				sbHtml.Append("<tr>");
				sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">接收传真提醒： </td>");
				if (userinfo.Recvsuccses == "1")
				{
					sbHtml.Append("<td class=\"color_bg_ffffff\"><input type=\"checkbox\" checked=\"checked\" value=\"\" id=\"cb_recivefax\"></td>");
				}
				else
				{
					sbHtml.Append("<td class=\"color_bg_ffffff\"><input type=\"checkbox\" value=\"\" id=\"cb_recivefax\"></td>");
				}
				sbHtml.Append("</tr>");
			}
            else
            {
                sbHtml.Append("<tr style=\"display:none\">");
                sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">接收传真提醒： </td>");
                sbHtml.Append("<td class=\"color_bg_ffffff\"><input type=\"checkbox\" value=\"\" id=\"cb_recivefax\"></td>");
                sbHtml.Append("</tr>");
            }

            // The expiry and low-balance rows are hidden, but their checkboxes are still rendered
            // with the stored state, so the page holds their ids and values.
            sbHtml.Append("<tr style=\"display:none\">");
			sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">到期前三天提醒： </td>");
			if (userinfo.Expired == "1")
			{
                sbHtml.Append("<td class=\"color_bg_ffffff\"><input type=\"checkbox\" checked=\"checked\" id=\"cb_beforethree\" value=\"\"></td>");
			}
			else
			{
                sbHtml.Append("<td class=\"color_bg_ffffff\"><input type=\"checkbox\" id=\"cb_beforethree\" value=\"\"></td>");
			}
			sbHtml.Append("<tr style=\"display:none\">");
			sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">余额小于1元提醒： </td>");
			if (userinfo.Littlemoney == "1")
			{
                sbHtml.Append("<td class=\"color_bg_ffffff\"><input type=\"checkbox\" checked=\"checked\" id=\"cb_belowone\" value=\"\"></td>");
			}
			else
			{
                sbHtml.Append("<td class=\"color_bg_ffffff\"><input type=\"checkbox\" id=\"cb_belowone\" value=\"\"></td>");
			}
			sbHtml.Append("</tr>");

			sbHtml.Append("");

			// Both counts are filled by the list call through ref. smsMaxCount goes into the
			// visible hint text, and userSmsCount goes into the hidden field hdSmsCount. For
			// example, 2 of 5 gives the text "5" and a hidden value of "2".
			int userSmsCount = 0;
			int smsMaxCount = 0;
			DataSet tmpDataSet = bll.FaxUserSmsList_GetList(SeqNo, ref userSmsCount, ref smsMaxCount);
			if (tmpDataSet != null)
			{
				sbHtml.Append("<table width=\"100%\" id=\"tableSmsList\" border=\"0\" cellpadding=\"5\" cellspacing=\"1\" autocomplete=\"off\" class=\"color_bg_fccb75\" >");
				sbHtml.Append("<tr align=\"left\">");
				sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">手机号码提醒列表： </td>");
				sbHtml.Append("<td class=\"color_bg_ffffff\">");
				sbHtml.Append("<table>");

				sbHtml.Append("<tr>");
                sbHtml.Append("<td colspan=\"2\" class=\"color_bg_e6eef7\"><input type=\"text\" class=\"textbox\"  alt=\"每次仅能输入一个,若添加多个,请多次添加操作!\" id=\"SmsList\" id=\"SmsList\" value=\"\">&nbsp;&nbsp;<input type=\"button\" id=\"dont\" value=\"添加\"  class=\"button\"   onclick=\"return FaxUserSmsList_Add();\"><span id='spanCount'>一共可添加" + smsMaxCount + "个手机号码,每次仅能输入一个,若添加多个,请多次添加操作。</span><input type=\"hidden\" id=\"hdSmsCount\" value=\"" + userSmsCount + "\" /></td>");
				sbHtml.Append("</tr>");

				// Each row shows the RemindItem column HTML-encoded. The delete argument is first
				// escaped for a single-quoted JavaScript string and then HTML-encoded, because the
				// browser decodes the attribute before running the script. O'Brien becomes
				// O\'Brien, is encoded for the attribute, and reaches the script as O\'Brien.
				if (tmpDataSet.Tables[0].Rows.Count > 0)
				{
					for (int i = 0; i < tmpDataSet.Tables[0].Rows.Count; i++)
					{
						sbHtml.Append("<tr>");
						sbHtml.Append("<td width=\"60%\" align=\"left\" class=\"color_bg_e6eef7\">" + HttpUtility.HtmlEncode(tmpDataSet.Tables[0].Rows[i]["RemindItem"].ToString()) + "</td>");
						sbHtml.Append("<td align='center' class=\"color_bg_e6eef7\"><a href=\"javascript:;\" onclick=\"FaxUserSmsList_Delete('" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(tmpDataSet.Tables[0].Rows[i]["RemindItem"].ToString())) + "');\">删除</a></td>");
						sbHtml.Append("</tr>");
					}
				}
				// The DataSet is released once its rows have been copied into the builder.
				tmpDataSet.Dispose();

				sbHtml.Append("</table>");
				sbHtml.Append("</td>");
				sbHtml.Append("</tr>");
				sbHtml.Append("</table>");
			}


			// Closes the row of the outer settings table after the nested list table.
			sbHtml.Append("</tr>");
			sbHtml.Append("<tr align=\"center\">");
            sbHtml.Append("<td colspan=\"2\" class=\"color_bg_e6eef7\"><span id='spanSms'>(短信提醒收费标准:0.1元/条)&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;</span><input type=\"button\" id=\"dont\"  class=\"button\"   value=\"确定\"  onclick=\"UpdateUserMsg()\" OnClientClick=\"return UpdateUserMsg()\">");
			sbHtml.Append("&nbsp;</td>");
			sbHtml.Append("</tr>");
			sbHtml.Append("</table>");

		}
		else
		{
			sbHtml.Append("<div align='center'>加载错误，请刷新本页重新加载！</div>");
		}

		return sbHtml.ToString();
	}
	#endregion

	#region 邮件联系人管理
	/// <summary>
    /// 获取邮件联系人管理界面HTML
	/// </summary>
	/// <returns></returns>
	[AjaxPro.AjaxMethod]
    public string GetUserSetEmailInfo()
	{
		StringBuilder sbHtml = new StringBuilder();
		int SeqNo = SessionInfo.getSeqNo();
		Fax.Model.Fax_UserInfoInf userinfo = bll.GetFaxUserInfoInfo(SeqNo);
		if (userinfo != null)
		{
            // isFromEmail here holds IsToEmail, the forwarding flag. GetEmailSendFaxInfo reads
            // IsFromEmail into a variable of the same name.
            string isFromEmail = userinfo.IsToEmail.ToString();
            string EmailAddr = userinfo.Email;

			sbHtml.Append("<div class=\"u_tab_title\">[邮件提醒](接收的传真文件以附件的形式转发到您的邮箱)</div>");

            #region 转发email

			int userEmailCount = 0;
			int EmailMaxCount = 0;
			// The same ref pattern as the SMS list: the current address count and the allowed
			// maximum come back next to the rows.
			DataSet tmpDataSet = bll.FaxUserEmailList_GetList(SeqNo, ref userEmailCount, ref EmailMaxCount);
			if (tmpDataSet != null)
			{
				sbHtml.Append("<table width=\"100%\" id=\"tableEmailList\" border=\"0\" cellpadding=\"5\" cellspacing=\"1\" autocomplete=\"off\" class=\"color_bg_fccb75\" >");
				sbHtml.Append("<tr>");
				sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">需要转发邮件设置：</td>");
				// The checkbox reflects the stored forwarding flag, and clicking it calls the
				// client function UpdateEmailSendFaxState.
				if (isFromEmail == "1")
				{
					sbHtml.Append("<td class=\"color_bg_ffffff\"><input value=\"\" type=\"checkbox\" checked=\"checked\" id=\"emailNeed\" onclick=\"UpdateEmailSendFaxState()\"></td>");
				}
				else
				{
					sbHtml.Append("<td class=\"color_bg_ffffff\"><input value=\"\" type=\"checkbox\" id=\"emailNeed\" onclick=\"UpdateEmailSendFaxState()\"></td>");
				}
				sbHtml.Append("</tr>");
				// Both branches emit the same ids (trAddEmail, EmailList, hdEmailCount, trEmail)
				// and the same rows. They differ only in display:none when forwarding is off.
				if (isFromEmail == "1")
				{
					sbHtml.Append("<tr align=\"left\" id=\"trAddEmail\" >");
					sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">添加Email： </td>");
                    sbHtml.Append("<td class=\"color_bg_e6eef7\"><input type=\"text\" class=\"textbox\"  alt=\"每次仅能输入一个,若添加多个,请多次添加操作!\" id=\"EmailList\" value=\"\">&nbsp;&nbsp;<input type=\"button\" id=\"dont\" value=\"添加\"  class=\"button\"   onclick=\"return FaxUserEmailList_Add();\"><span id='spanCount'>&nbsp;可添加" + EmailMaxCount.ToString() + "个邮箱,每次仅能输入一个,若添加多个,请多次添加操作。</span><input type=\"hidden\" id=\"hdEmailCount\" value=\"" + userEmailCount + "\" /></td>");
					sbHtml.Append("</tr>");

					sbHtml.Append("<tr align=\"left\" id=\"trEmail\">");
					sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">转发Email列表： </td>");
					sbHtml.Append("<td class=\"color_bg_ffffff\">");
					sbHtml.Append("<table>");
					if (tmpDataSet.Tables[0].Rows.Count > 0)
					{
						for (int i = 0; i < tmpDataSet.Tables[0].Rows.Count; i++)
						{
							sbHtml.Append("<tr>");
							// The same encoding as the SMS list: HtmlEncode for the visible text,
							// and JavaScriptStringEncode followed by HtmlEncode for the onclick
							// argument.
							sbHtml.Append("<td width=\"60%\" align=\"left\" class=\"color_bg_e6eef7\">" + HttpUtility.HtmlEncode(tmpDataSet.Tables[0].Rows[i]["RemindItem"].ToString()) + "</td>");
							sbHtml.Append("<td align='center' class=\"color_bg_e6eef7\"><a href=\"javascript:;\" onclick=\"FaxUserEmailList_Delete('" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(tmpDataSet.Tables[0].Rows[i]["RemindItem"].ToString())) + "');\">删除</a></td>");
							sbHtml.Append("</tr>");
						}
					}
					// This Dispose and the one in the else branch release the list on whichever
					// path runs.
					tmpDataSet.Dispose();

					sbHtml.Append("</table>");
					sbHtml.Append("</td>");
					sbHtml.Append("</tr>");
				}
				else
				{
					sbHtml.Append("<tr align=\"left\" id=\"trAddEmail\" style=\"display:none\">");
					sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">添加Email： </td>");
                    sbHtml.Append("<td class=\"color_bg_e6eef7\"><input type=\"text\" class=\"textbox\"  id=\"EmailList\" value=\"\">&nbsp;&nbsp;<input type=\"button\" id=\"dont\" value=\"添加\"  class=\"button\"   onclick=\"return FaxUserEmailList_Add();\"><span id='spanCount'>&nbsp;可添加" + EmailMaxCount.ToString() + "个邮箱；每次只允许添加一个,若添加多个,请多次添加操作。</span><input type=\"hidden\" id=\"hdEmailCount\" value=\"" + userEmailCount + "\" /></td>");
					sbHtml.Append("</tr>");

					sbHtml.Append("<tr align=\"left\" id=\"trEmail\" style=\"display:none\">");
					sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">转发Email列表： </td>");
					sbHtml.Append("<td class=\"color_bg_ffffff\">");
					sbHtml.Append("<table>");
					if (tmpDataSet.Tables[0].Rows.Count > 0)
					{
						for (int i = 0; i < tmpDataSet.Tables[0].Rows.Count; i++)
						{
							sbHtml.Append("<tr>");
							sbHtml.Append("<td width=\"60%\" align=\"left\" class=\"color_bg_e6eef7\">" + HttpUtility.HtmlEncode(tmpDataSet.Tables[0].Rows[i]["RemindItem"].ToString()) + "</td>");
							sbHtml.Append("<td align='center' class=\"color_bg_e6eef7\"><a href=\"javascript:;\" onclick=\"FaxUserEmailList_Delete('" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(tmpDataSet.Tables[0].Rows[i]["RemindItem"].ToString())) + "');\">删除</a></td>");
							sbHtml.Append("</tr>");
						}
					}
					tmpDataSet.Dispose();

					sbHtml.Append("</table>");
					sbHtml.Append("</td>");
					sbHtml.Append("</tr>");
				}

				sbHtml.Append("<tr align=\"center\">");
				sbHtml.Append("<td class=\"color_bg_e6eef7\">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;</td>");
				// The confirm button calls UpdateUserEmail on the client, and the blank cell to
				// its left fills the label column.
				sbHtml.Append("<td class=\"color_bg_e6eef7\">&nbsp;&nbsp;&nbsp;&nbsp;<input type=\"button\"  class=\"button\"   id=\"dont\" value=\"确定\" onclick=\"UpdateUserEmail()\"  OnClientClick=\"return UpdateUserEmail()\" >");
				sbHtml.Append("&nbsp;</td>");
				sbHtml.Append("</tr>");
				sbHtml.Append("</table>");
			}
#endregion
		}
		else
		{
			sbHtml.Append("<div align='center'>加载错误，请刷新本页重新加载！</div>");
		}

		return sbHtml.ToString();
	}

    /// <summary>
    /// 获取邮件联系人管理界面HTML2
    /// </summary>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string UpUserEmailInfo()
    {
        // The body matches GetUserSetEmailInfo, except that the forwarding checkbox is always
        // checked and the add and list rows are always visible, whatever the stored flag.
        StringBuilder sbHtml = new StringBuilder();
        int SeqNo = SessionInfo.getSeqNo();
        Fax.Model.Fax_UserInfoInf userinfo = bll.GetFaxUserInfoInfo(SeqNo);
        if (userinfo != null)
        {
            string EmailAddr = userinfo.Email;

            sbHtml.Append("<div class=\"u_tab_title\">[邮件提醒](接收的传真文件以附件的形式转发到您的邮箱)</div>");

            #region 转发email

            int userEmailCount = 0;
            int EmailMaxCount = 0;
            // A null list skips the whole table, so only the title div is returned.
            DataSet tmpDataSet = bll.FaxUserEmailList_GetList(SeqNo, ref userEmailCount, ref EmailMaxCount);
            if (tmpDataSet != null)
            {
                sbHtml.Append("<table width=\"100%\" id=\"tableEmailList\" border=\"0\" cellpadding=\"5\" cellspacing=\"1\" autocomplete=\"off\" class=\"color_bg_fccb75\" >");
                sbHtml.Append("<tr>");
                sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">需要转发邮件设置：</td>");
                // Forced to checked, unlike GetUserSetEmailInfo, which follows IsToEmail.
                sbHtml.Append("<td class=\"color_bg_ffffff\"><input value=\"\" type=\"checkbox\" checked=\"checked\" id=\"emailNeed\" onclick=\"UpdateEmailSendFaxState()\"></td>");
                sbHtml.Append("</tr>");

                    sbHtml.Append("<tr align=\"left\" id=\"trAddEmail\" >");
                    sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">添加Email： </td>");
                    sbHtml.Append("<td class=\"color_bg_e6eef7\"><input type=\"text\" class=\"textbox\"  id=\"EmailList\" value=\"\">&nbsp;&nbsp;<input type=\"button\" id=\"dont\" value=\"添加\"  class=\"button\"   onclick=\"return FaxUserEmailList_Add();\"><span id='spanCount'>&nbsp;可添加" + EmailMaxCount.ToString() + "个邮箱；每次只允许添加一个,若添加多个,请多次添加操作。</span><input type=\"hidden\" id=\"hdEmailCount\" value=\"" + userEmailCount + "\" /></td>");
                    sbHtml.Append("</tr>");

                    sbHtml.Append("<tr align=\"left\" id=\"trEmail\">");
                    sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">转发Email列表： </td>");
                    sbHtml.Append("<td class=\"color_bg_ffffff\">");
                    sbHtml.Append("<table>");
                    if (tmpDataSet.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < tmpDataSet.Tables[0].Rows.Count; i++)
                        {
                            sbHtml.Append("<tr>");
                            sbHtml.Append("<td width=\"60%\" align=\"left\" class=\"color_bg_e6eef7\">" + HttpUtility.HtmlEncode(tmpDataSet.Tables[0].Rows[i]["RemindItem"].ToString()) + "</td>");
                            sbHtml.Append("<td align='center' class=\"color_bg_e6eef7\"><a href=\"javascript:;\" onclick=\"FaxUserEmailList_Delete('" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(tmpDataSet.Tables[0].Rows[i]["RemindItem"].ToString())) + "');\">删除</a></td>");
                            sbHtml.Append("</tr>");
                        }
                    }
                    // Released after the loop. No later step reads the DataSet.
                    tmpDataSet.Dispose();

                    sbHtml.Append("</table>");
                    sbHtml.Append("</td>");
                    sbHtml.Append("</tr>");
                

                 sbHtml.Append("<tr align=\"center\">");
                sbHtml.Append("<td class=\"color_bg_e6eef7\">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;</td>");
                sbHtml.Append("<td class=\"color_bg_e6eef7\">&nbsp;&nbsp;&nbsp;&nbsp;<input type=\"button\"  class=\"button\"   id=\"dont\" value=\"确定\" onclick=\"UpdateUserEmail()\"  OnClientClick=\"return UpdateUserEmail()\" >");
                sbHtml.Append("&nbsp;</td>");
                sbHtml.Append("</tr>");

                sbHtml.Append("</table>");
            }
            #endregion
        }
        else
        {
            sbHtml.Append("<div align='center'>加载错误，请刷新本页重新加载！</div>");
        }

        return sbHtml.ToString();
    }

        /// <summary>
        /// Builds the email-to-fax form from the IsFromEmail flag and the stored Email address. A
        /// null record gives the reload message.
        /// </summary>
        [AjaxPro.AjaxMethod]
    public string GetEmailSendFaxInfo()
    {
        StringBuilder sbHtml = new StringBuilder();
        int SeqNo = SessionInfo.getSeqNo();
        Fax.Model.Fax_UserInfoInf userinfo = bll.GetFaxUserInfoInfo(SeqNo);
        if (userinfo != null)
        {
            string isFromEmail = userinfo.IsFromEmail.ToString();
            string EmailAddr = userinfo.Email;

            sbHtml.Append("<div class=\"u_tab_title\">[邮件发传真](使用邮件即可发送传真)&nbsp;&nbsp;<a href='../Doc/emailfax/EmailToFax.html' target=\"_blank\">使用帮助</a></div>");
            sbHtml.Append("<table width=\"100%\"  border=\"0\" autocomplete=\"off\" cellpadding=\"5\" cellspacing=\"1\" class=\"color_bg_fccb75\" >");
            //需要邮件发传真
            sbHtml.Append("<tr>");
            sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">需要邮件发传真：</td>");
            // The checkbox follows IsFromEmail converted to a string, and clicking it calls the
            // client function UpdateEmailState.
            if (isFromEmail == "1")
            {
                sbHtml.Append("<td class=\"color_bg_ffffff\"><input value=\"\" type=\"checkbox\" checked=\"checked\" id=\"emailNeed\" onclick=\"UpdateEmailState()\"></td>");
            }
            else
            {
                sbHtml.Append("<td class=\"color_bg_ffffff\"><input value=\"\" type=\"checkbox\" id=\"emailNeed\" onclick=\"UpdateEmailState()\"></td>");
            }
            sbHtml.Append("</tr>");

            if (isFromEmail == "1")
            {
                sbHtml.Append("<tr id=\"trEmail\">");
                sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">Email地址： </td>");
                // A single address field with id email_addr, filled from the stored Email. It is
                // rendered in both branches and only hidden when the feature is off.
                sbHtml.Append("<td class=\"color_bg_ffffff\"><input style=\"width:300px\" type=\"text\" class=\"textbox\"  id=\"email_addr\" value=\"" + EmailAddr + "\">&nbsp;&nbsp;(仅能输入一个email地址)</td>");
                sbHtml.Append("</tr>");
            }
            else
            {
                sbHtml.Append("<tr id=\"trEmail\" style=\"display:none\">");
                sbHtml.Append("<td width=\"20%\" align=\"right\" class=\"color_bg_e6eef7\">Email地址： </td>");
                sbHtml.Append("<td class=\"color_bg_ffffff\"><input style=\"width:300px\" type=\"text\" class=\"textbox\"  class=\"textbox\"  id=\"email_addr\" value=\"" + EmailAddr + "\">&nbsp;&nbsp;(仅能输入一个email地址)</td>");
                sbHtml.Append("</tr>");
            }

            sbHtml.Append("<tr align=\"center\">");
            sbHtml.Append("<td class=\"color_bg_e6eef7\">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;</td>");
            // Calls the client function UpdateEmailSendFax. The server method of the same name
            // takes the flag and the address as its two parameters.
            sbHtml.Append("<td class=\"color_bg_e6eef7\">&nbsp;&nbsp;&nbsp;&nbsp;<input type=\"button\"  class=\"button\"   id=\"dont\" value=\"确定\" onclick=\"UpdateEmailSendFax()\"  OnClientClick=\"return UpdateEmailSendFax()\" >");
            sbHtml.Append("&nbsp;</td>");
            sbHtml.Append("</tr>");
            sbHtml.Append("</table>");
        }
        else
        {
            sbHtml.Append("<div align='center'>加载错误，请刷新本页重新加载！</div>");
        }

        return sbHtml.ToString();
    }
	#endregion

	#region 黑名单管理

	/// <summary>
    /// 获取拒收号码
	/// </summary>
	/// <returns></returns>
	[AjaxPro.AjaxMethod]
    public string GetUserSetRejectFaxNumInfo()
	{
		// Renders the caller's blocked fax numbers with delete links and an input for adding one.
		StringBuilder sbHtml = new StringBuilder();
		
		try
		{
            int seqNo = SessionInfo.getSeqNo();

            Fax.BLL.UserParameter_SetBl bllParam = new Fax.BLL.UserParameter_SetBl();
            // Lists only the numbers belonging to the session's SeqNo.
            DataSet RejectFaxNumDataSet = bll.GetFaxUserRejectNumListDbList(seqNo);

            sbHtml.Append("<div class=\"u_tab_title\">[黑名单](黑名单下的号码接收的传真将直接放在“垃圾箱--接收”里)</div>");
            sbHtml.Append("<div class=\"u_tab_sub_title\">黑名单设置</div>");
            sbHtml.Append("<table width=\"100%\"  border=\"0\" cellpadding=\"5\" cellspacing=\"1\" autocomplete=\"off\" class=\"color_bg_fccb75\" >");
            sbHtml.Append("<tr align=\"left\">");
            sbHtml.Append("<td colspan=\"2\" class=\"color_bg_ffffff\">");
            sbHtml.Append("<table>");
            sbHtml.Append("<tr>");
            sbHtml.Append("<td width=\"50%\" align=\"right\" class=\"color_bg_e6eef7\">拒收传真号：</td>");
            sbHtml.Append("<td align='center' class=\"color_bg_e6eef7\">操作</td>");
            sbHtml.Append("</tr>");
            if (RejectFaxNumDataSet != null)
            {
                if (RejectFaxNumDataSet.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < RejectFaxNumDataSet.Tables[0].Rows.Count; i++)
                    {
                        sbHtml.Append("<tr>");
                        // Column 2 holds the blocked number shown to the user. Column 0 is the row
                        // id, written unquoted as a numeric argument for the delete link. These
                        // positions depend on the column order the list query returns.
                        sbHtml.Append("<td width=\"40%\" align=\"right\" class=\"color_bg_e6eef7\">" + RejectFaxNumDataSet.Tables[0].Rows[i][2].ToString() + "</td>");
                        sbHtml.Append("<td align='center' class=\"color_bg_e6eef7\"><a href=\"javascript:;\" onclick=\"DeleteRejectFaxNum(" + RejectFaxNumDataSet.Tables[0].Rows[i][0].ToString() + ")\">删除</a></td>");
                        sbHtml.Append("</tr>");
                    }
                }
            }
            RejectFaxNumDataSet.Dispose();
            sbHtml.Append("</table>");
            sbHtml.Append("</td>");
            sbHtml.Append("</tr>");
            sbHtml.Append("<tr align=\"center\">");
            // The input removes every character other than digits and commas while typing or
            // pasting, and takes at most 20 characters.
            sbHtml.Append("<td colspan=\"2\" class=\"color_bg_e6eef7\"><input type=\"text\" class=\"textbox\"  class=\"textbox\"  maxlength=\"20\" onkeyup=\"this.value=this.value.replace(/[^\\d,]+/g,'')\" onafterpaste=\"this.value=this.value.replace(/[^\\d,]+/g,'')\" id=\"line_num\" value=\"\">&nbsp;&nbsp;<input type=\"button\" id=\"dont\" value=\"添加\" onclick=\"AddRejectFax_Num()\"  class=\"button\"   OnClientClick=\"return AddRejectFax_Num()\"></td>");
            sbHtml.Append("</tr>");
            sbHtml.Append("</table>");
		}
		catch
		{
			// Any exception in the block appends the reload message after the HTML built so far.
			// The exception itself is not logged here.
			sbHtml.Append("<div align='center'>加载错误，请刷新本页重新加载！</div>");
		}
		return sbHtml.ToString();
	}
	#endregion

    #region 语音设置
    /// <summary>
    /// 获取语音设置编辑界面
    /// </summary>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string GetUserSetVoiceInfo()
    {
        int seqNo = SessionInfo.getSeqNo();
        StringBuilder sbHtml = new StringBuilder();
        // The voice settings live on a separate page loaded in a 500-pixel iframe, so this method
        // returns only the frame markup.
        sbHtml.Append("<iframe frameborder=\"0\"  src=\"../ParamterSet/UpLoadVoice.aspx\" marginheight=\"0\" marginwidth=\"0\" id=\"mainFrame\" id=\"mainFrame\" scrolling=\"auto\" width=\"100%\" height=\"500\"></iframe>");
        return sbHtml.ToString();
    }
    #endregion

	#region 更新用户资料信息

	/// <summary>
	/// 更新个人资料
	/// </summary>
	/// <param name="UserName"></param>
	/// <param name="PostCode"></param>
	/// <param name="Address"></param>
	/// <param name="IdentityCard"></param>
	/// <param name="Mobile"></param>
	/// <param name="HomePhone"></param>
	/// <param name="JobPhone"></param>
	/// <param name="Email"></param>
	/// <param name="Fax"></param>
	/// <returns></returns>
	[AjaxPro.AjaxMethod]
    public string UpUsersInfo(string UserName, 
                            string PostCode, 
                            string Address, 
                            string IdentityCard, 
                            string Mobile,
                            string HomePhone, 
                            string JobPhone, 
                            string Email, 
                            string Fax,
                            string sender,
                            string sendercompany
                            )
	{
		// The personal-profile save. Which records are written is keyed by the session's SeqNo.
		int SeqNo = SessionInfo.getSeqNo();
		global::Fax.BLL.UserParameter_SetBl bll = new global::Fax.BLL.UserParameter_SetBl();
		global::Fax.Model.IB_SerUserInf IBSerUserInfo = new global::Fax.Model.IB_SerUserInf();
		global::Fax.Model.IB_SerUserInfoInf IBSerUserInfoInf = new global::Fax.Model.IB_SerUserInfoInf();
        // The fax-user record is loaded first so that only Sender, SenderCompany and SeqNo change
        // and its other fields keep their stored values. The two service-user objects are new and
        // carry only the fields set below. A null record makes the sender assignments throw.
        global::Fax.Model.Fax_UserInfoInf FaxUserInfo = bll.GetFaxUserInfoInfo(SeqNo);
		// Every parameter except PostCode is trimmed, so each must be non-null or Trim throws.
		// PostCode is stored as sent.
		IBSerUserInfo.UserName = UserName.Trim();
		IBSerUserInfo.SeqNo = SeqNo;
		// The modification time is the server's local clock.
		IBSerUserInfo.LastModifyedTime = DateTime.Now;
		IBSerUserInfoInf.PostCode = PostCode;
		IBSerUserInfoInf.Address = Address.Trim();
		IBSerUserInfoInf.IdentityCard = IdentityCard.Trim();
		IBSerUserInfoInf.Mobile = Mobile.Trim();
		IBSerUserInfoInf.HomePhone = HomePhone.Trim();
		IBSerUserInfoInf.JobPhone = JobPhone.Trim();
		IBSerUserInfoInf.Email = Email.Trim();
		IBSerUserInfoInf.Fax = Fax.Trim();
		IBSerUserInfoInf.SeqNo = SeqNo;

        FaxUserInfo.Sender = sender.Trim();
        FaxUserInfo.SenderCompany = sendercompany.Trim();
        FaxUserInfo.SeqNo = SeqNo;

        // A result of 0 from UpdateIBSerUser maps to "success". Any other value maps to "fail".
        if (bll.UpdateIBSerUser(IBSerUserInfoInf, IBSerUserInfo, FaxUserInfo) == 0)
		{
			return "success";
		}
		else
		{
			return "fail";
		}
	}

	/// <summary>
	///  更新企业资料
	/// </summary>
	/// <param name="CompanyName"></param>
	/// <param name="LicenseID"></param>
	/// <param name="AddressE"></param>
	/// <param name="PostCodeE"></param>
	/// <param name="Url"></param>
	/// <param name="Phone"></param>
	/// <param name="FaxE"></param>
	/// <returns></returns>
	[AjaxPro.AjaxMethod]
    public string UpUsersInfoE(string CompanyName, 
                                string LicenseID, 
                                string AddressE,
                                string PostCodeE,
                                string Url,
                                string Phone,
                                string FaxE,
                                string SenderE,
                                string SenderCompanyE
                                )
	{
		// The company-profile save. The local bll hides the shared field for this call.
		Fax.BLL.UserParameter_SetBl bll = new Fax.BLL.UserParameter_SetBl();
		// The company key is taken from getSeqNo, the same value GetUserSetBasicInfo uses to load
		// the company records shown in this form.
		int CompID = SessionInfo.getSeqNo();
		Fax.Model.IB_CompanyInf CompanyInf = new Fax.Model.IB_CompanyInf();
		Fax.Model.IB_CompanyInfoInf CompanyInfoInf = new Fax.Model.IB_CompanyInfoInf();
        // A new fax-user object that holds only Sender, SenderCompany and SeqNo. Unlike
        // UpUsersInfo, nothing is loaded from storage first.
        Fax.Model.Fax_UserInfoInf FaxUserInfo = new Fax.Model.Fax_UserInfoInf();

		// Every string parameter is trimmed, so each must be non-null.
		CompanyInf.CompanyName = CompanyName.Trim();
		CompanyInf.CompID = CompID;
		CompanyInfoInf.LicenseID = LicenseID.Trim();
		CompanyInfoInf.Address = AddressE.Trim();
		CompanyInfoInf.PostCode = PostCodeE.Trim();
		CompanyInfoInf.Url = Url.Trim();
		CompanyInfoInf.Phone = Phone.Trim();
		CompanyInfoInf.Fax = FaxE.Trim();
		CompanyInfoInf.CompID = CompID;

        FaxUserInfo.Sender = SenderE.Trim();
        FaxUserInfo.SenderCompany = SenderCompanyE.Trim();
        FaxUserInfo.SeqNo = CompID;

        // The same mapping as UpUsersInfo: 0 from the business layer means "success".
        if (bll.UpdateIBCompany(CompanyInfoInf, CompanyInf, FaxUserInfo) == 0)
		{
			return "success";
		}
		else
		{
			return "fail";
		}


	}
	#endregion

	#region 更新密码资料信息

	/// <summary>
	///  更新密码资料
	/// </summary>
	/// <param name="oldpass"></param>
	/// <param name="password1"></param>
	/// <param name="password2"></param>
	/// <returns></returns>
	[AjaxPro.AjaxMethod]
    public int UpUseridPass(string oldpass, string password1, string password2)
	{
		// The password is checked against and saved to the service-user record keyed by SeqNoE,
		// the same record GetUserSetBasicInfo loads.
		int SeqNoE = SessionInfo.getSeqNoE();
		Fax.Model.IB_SerUserInf currentUserInf = bll.GetIBSerUserInfo(SeqNoE);
		// Returns 1 when the record or its stored hash is missing, when oldpass is null, when the
		// MD5 of oldpass differs from the trimmed stored value (hex letter case is ignored), when
		// password1 is null, or when the confirmation differs. Two empty new passwords pass this
		// check.
		if (currentUserInf == null || currentUserInf.UserPassword == null || oldpass == null
			|| !string.Equals(currentUserInf.UserPassword.Trim(), Global.GetMD5String(oldpass), StringComparison.OrdinalIgnoreCase)
			|| password1 == null || password1 != password2)
		{
			return 1;
		}
		Fax.Model.IB_SerUserInf serUserInfo = new Fax.Model.IB_SerUserInf();
        // Hashed with Global.GetMD5String, the same function used in the comparison above, so a
        // later check compares values produced the same way.
        serUserInfo.UserPassword = Global.GetMD5String(password1);
		serUserInfo.SeqNo = SeqNoE;
		serUserInfo.LastModifyedTime = DateTime.Now;
		// The business layer's status is returned unchanged to the client.
		int status = bll.UpdateIBSerUserInfo(serUserInfo);
		return status;
	}

	/// <summary>
	/// 获取原密码
	/// </summary>
	/// <returns></returns>
	[AjaxPro.AjaxMethod]
    public string GetOldPassWord()
	{
		// Returns the stored password value, trimmed. A missing record makes the property access
		// throw.
		int SeqNoE = SessionInfo.getSeqNoE();
		Fax.Model.IB_SerUserInf tmpIBSerUserInf = bll.GetIBSerUserInfo(SeqNoE);
		return tmpIBSerUserInf.UserPassword.Trim();
	}

	#endregion

	#region 增加或更新短信提示设置

	/// <summary>
	/// 增加或更新短信提示设置
	/// </summary>
	/// <param name="msg_value"></param>
	/// <returns></returns>
	[AjaxPro.AjaxMethod]
    public int UpUseridMsg(string msg_value)
	{
		// Loads the fax-user record, replaces only MsgValue with the client's string, and saves it
		// back. A null record throws on the assignment.
		int SeqNo = SessionInfo.getSeqNo();
		Fax.Model.Fax_UserInfoInf saveinfo = bll.GetFaxUserInfoInfo(SeqNo);
		saveinfo.MsgValue = msg_value;
		// The mapping is inverted relative to the business layer: an update result of 0 returns 1
		// to the client, and anything else returns 0.
		if (bll.UpdateFaxUserInfoInfo(saveinfo) == 0)
		{
			return 1;
		}
		else
		{
			return 0;
		}
	}
	#endregion

    [AjaxPro.AjaxMethod]
    public int UpdateEmailSendFax(string fromEmail,string email_addr)    //增加或更新email
    {
        // Saves the email-to-fax settings. The address goes into Email, and EmailValue is rebuilt
        // with the new from flag while the stored IsToEmail is kept as the to flag. For example,
        // fromEmail "1" with a stored IsToEmail of 0 produces the layout shown at the needFrom
        // field.
        int SeqNo = SessionInfo.getSeqNo();
        Fax.Model.Fax_UserInfoInf saveinfo = bll.GetFaxUserInfoInfo(SeqNo);
        saveinfo.Email = email_addr;
        string ToEmail = saveinfo.IsToEmail.ToString();
        string emailValue = "<email>" + needFrom + fromEmail + needFrom_ + needTo + ToEmail + needTo_ + "</email>";
        saveinfo.EmailValue = emailValue;
        // The same inversion as UpUseridMsg: 1 to the client means the update returned 0.
        if (bll.UpdateFaxUserInfoInfo(saveinfo) == 0)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
	#region 增加或更新邮件提示设置

	/// <summary>
    /// 增加或更新邮件提示设置
	/// </summary>
	/// <param name="toemail"></param>
	/// <returns></returns>
	[AjaxPro.AjaxMethod]
	public int UpUseridEmail(string toemail)    //增加或更新toemail
	{
		// The mirror of UpdateEmailSendFax. The client supplies the forward flag, and the stored
		// IsFromEmail fills the from flag, so each writer keeps the other's value as the record
		// currently holds it.
		int SeqNo = SessionInfo.getSeqNo();
		Fax.Model.Fax_UserInfoInf saveinfo = bll.GetFaxUserInfoInfo(SeqNo);
        string isFromEmail = saveinfo.IsFromEmail.ToString();
        // The tags are built in the same order as in UpdateEmailSendFax, from flag first and then
        // to flag. toemail is inserted as given.
        string emailValue = "<email>" + needFrom + isFromEmail + needFrom_ + needTo + toemail + needTo_ + "</email>";
        saveinfo.EmailValue = emailValue;
        if (bll.UpdateFaxUserInfoInfo(saveinfo) == 0)
		{
			return 1;
		}
		else
		{
			return 0;
		}
	}
	#endregion

	#region 验证邮箱是否重复
	/// <summary>
	/// 验证邮箱是否重复
	/// </summary>
	/// <param name="Email"></param>
	/// <returns></returns>
	[AjaxPro.AjaxMethod]
    public int FaxUserInfoEmailRepeat(string Email)
	{
		// status starts at 2 and is returned as is unless the business call assigns it through
		// ref. The meaning of each code is decided by that call.
		int SeqNo = SessionInfo.getSeqNo();
		int status = 2;
		Fax.BLL.UserParameter_SetBl bll = new Fax.BLL.UserParameter_SetBl();
		Fax.Model.Fax_UserInfoInf FaxUserInfo = new Fax.Model.Fax_UserInfoInf();
		FaxUserInfo.SeqNo = SeqNo;
		FaxUserInfo.Email = Email;
		bll.FaxUserInfoEmailRepeat(FaxUserInfo, ref status);
		return status;
	}
	#endregion

	#region 添加拒收的传真号码
	/// <summary>
    /// 添加拒收的传真号码
	/// </summary>
	/// <param name="callernum"></param>
	/// <returns></returns>
	[AjaxPro.AjaxMethod]
    public int AddRefuseFaxNum(string callernum)
	{
		// Builds the blocked-number record from the session's SeqNo, line number and extension
		// plus the number as typed, and returns the business layer's result directly.
		Fax.Model.Fax_UserRejectNum_ListInf fruInf = new Fax.Model.Fax_UserRejectNum_ListInf();
		fruInf.SeqNo = SessionInfo.getSeqNo();
		fruInf.LineNum = SessionInfo.getLineNum();
		fruInf.Extension = SessionInfo.getExtension();
		fruInf.CallerNum = callernum;
		return bll.AddFaxUserRejectNumListDbNum(fruInf);
	}


	/// <summary>
    /// 验证该号是否已存在
	/// </summary>
	/// <param name="line_num">传真号</param>
	/// <returns>0 存在 1 不存在</returns>
    [AjaxPro.AjaxMethod]
	public int FaxUserRejectNumExist(string line_num)
	{
		// Returns 0 when line_num is already blocked and 1 otherwise. Each row's id in column 0 is
		// parsed with int.Parse and its full record fetched separately, so a list of N rows makes
		// N lookups. The match uses String.Equals: exact, case-sensitive and untrimmed.
		int SeqNo = SessionInfo.getSeqNo();
		Fax.BLL.UserParameter_SetBl bll = new Fax.BLL.UserParameter_SetBl();
		DataSet ds = bll.GetFaxUserRejectNumListDbList(SeqNo);
		if (ds != null)
		{
			if (ds.Tables[0].Rows.Count > 0)
			{
				for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
				{
					Fax.Model.Fax_UserRejectNum_ListInf FaxUserRejectNumInfo = bll.FaxUserRejectNumExist(int.Parse(ds.Tables[0].Rows[i][0].ToString()));
					if (FaxUserRejectNumInfo.CallerNum.Equals(line_num))
					{
						// Returns on the first match, so the rest of the list is not fetched.
						return 0;
					}
				}
			}
		}
		ds.Dispose();
		return 1;
	}
	#endregion

	#region 删除用户的拒收传真列表
	/// <summary>
    /// 删除用户的拒收传真列表
	/// </summary>
	/// <param name="ID"></param>
	/// <returns></returns>
	[AjaxPro.AjaxMethod]
    public int DeleteRefuseFaxNum(int ID)
	{
		// Before deleting, the id must appear in the caller's own list, so an id from another
		// user's list is refused. The check compares the string forms of column 0 and ID.
		bool owned = false;
		DataSet ownDs = bll.GetFaxUserRejectNumListDbList(SessionInfo.getSeqNo());
		if (ownDs != null)
		{
			foreach (DataRow row in ownDs.Tables[0].Rows)
			{
				if (row[0].ToString() == ID.ToString())
				{
					owned = true;
					break;
				}
			}
			ownDs.Dispose();
		}
		if (!owned)
		{
			// An id not found in the caller's list and a failed delete both return 0, so the
			// client cannot tell the two apart.
			return 0;
		}

		if (bll.DeleteFaxUserRejectNumListDbNum(ID))
		{
			return 1;
		}
		else
		{
			return 0;
		}
	}
	#endregion

	#region 用户邮件联系人处理Email

	/// <summary>
	/// 删除邮件提醒地址
	/// </summary>
	/// <param name="RemindItem"></param>
	/// <returns></returns>
	[AjaxPro.AjaxMethod]
    public int DeleteFaxUserEmail(string RemindItem)
	{
		// status defaults to 0 and is set by the business call through ref. The address is matched
		// within the session's SeqNo exactly as the client sent it.
		int status = 0;
		bll.FaxUserEmailList_Delete(SessionInfo.getSeqNo(), RemindItem, ref status);
		return status;
	}

	/// <summary>
	/// 添加邮件地址
	/// </summary>
	/// <param name="RemindItem"></param>
	/// <returns></returns>
	[AjaxPro.AjaxMethod]
    public int AddFaxUserEmail(string RemindItem)
	{
		// Like the delete call, this returns whatever status the add call assigns. Limits such as
		// the maximum count are not checked in this method.
		int status = 0;
		bll.FaxUserEmailList_Add(SessionInfo.getSeqNo(), RemindItem, ref status);
		return status;
	}
#endregion

	#region 用户短信联系人处理sms

	/// <summary>
	/// 删除短信提醒号码
	/// </summary>
	/// <param name="RemindItem"></param>
	/// <returns></returns>
	[AjaxPro.AjaxMethod]
    public int DeleteFaxUserSms(string RemindItem)
	{
		// Removes one SMS reminder number for the session's SeqNo and returns the status the
		// business call assigns.
		int status = 0;
		bll.FaxUserSmsList_Delete(SessionInfo.getSeqNo(), RemindItem, ref status);
		return status;
	}

	/// <summary>
	/// 添加短信提醒
	/// </summary>
	/// <param name="RemindItem"></param>
	/// <returns></returns>
	[AjaxPro.AjaxMethod]
    public int AddFaxUserSms(string RemindItem)
	{
		// Adds one SMS reminder number. The result is the status code from the business call,
		// defaulting to 0.
		int status = 0;
		bll.FaxUserSmsList_Add(SessionInfo.getSeqNo(), RemindItem, ref status);
		return status;
	}

	#endregion

	#region MD5加密
	/// <summary>
    /// 密码加密
	/// </summary>
	/// <param name="NotEncryptString"></param>
	/// <returns></returns>
	[AjaxPro.AjaxMethod]
	public static string GetMD5String(string NotEncryptString)
	{
		// A static helper exposed to AjaxPro. HashPasswordForStoringInConfigFile with "MD5"
		// returns uppercase hex. Any exception, such as the one thrown for a null argument, yields
		// an empty string. UpUseridPass calls Global.GetMD5String, not this method.
		string EncryptString;
		try
		{
			EncryptString = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(NotEncryptString, "MD5");
		}
		catch
		{
			EncryptString = "";
		}
		return EncryptString;
	}
	#endregion
	#endregion
}

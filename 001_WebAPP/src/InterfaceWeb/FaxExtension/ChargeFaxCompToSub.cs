/*
 * Lets the logged-in company, or the session's own sequence number when the company id is 0,
 * recharge a fax extension account and read its balance through AjaxPro calls. On first load the
 * page checks the "ext" query value against the company's extensions and fills the dropdown. It
 * also stores an encoded key of the caller's identity in a hidden field. The browser sends that
 * key back to ClientRecharge, which rejects it unless it decodes to the same identity.
 * GetExtClientBalance first confirms the extension belongs to the session company.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace InterfaceWeb.FaxExtension
{
    public partial class ChargeFaxCompToSub : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both types must be registered before the client script can call the AjaxMethod
            // members below.
            AjaxPro.Utility.RegisterTypeForAjax(typeof(InterfaceWeb.FaxExtension.ChargeFaxCompToSub));
            AjaxPro.Utility.RegisterTypeForAjax(typeof(InterfaceWeb_Globals));
            if (!IsPostBack)
            {
                string extension = "";
                if (!CheckParameter(out extension))
                {
                    // Stops the response when the extension is not related to the company, so no
                    // form is rendered.
                    Response.End();
                }
                else
                {
                    string SeqNo = "";
                    // A company id of 0 falls back to the session sequence number; ClientRecharge
                    // applies the same rule when it checks the returned key.
                    if (SessionInfo.getCompID() != 0)
                    {
                        SeqNo = SessionInfo.getCompID().ToString();
                    }
                    else
                    {
                        SeqNo = SessionInfo.getSeqNo().ToString();
                    }
                    hdSeqNo.Value = Renravex.Comm.InterfaceValidate.Validate.SetKey(SeqNo);
                }
            }
        }

        protected bool CheckParameter(out string extension)
        {
            extension = "";
            bool result = false;
            try
            {
                extension = Request.QueryString["ext"];
                // Returns the extensions linked to the session company for the given ext value;
                // null is treated as failure.
                System.Collections.Generic.IList<InterfaceDAL.ExtensionInfo> _EInfo = InterfaceDAL.IClientCostDB.CheckRelation_FaxCompany_Extension(SessionInfo.getCompID(), extension);
                if (null == _EInfo)
                {
                    return result;
                }
                ddlExt.DataSource = _EInfo;
                ddlExt.DataTextField = "Extension";
                ddlExt.DataValueField = "SeqNo";
                ddlExt.DataBind();
                // If no item has the requested text, FindByText yields null and this line throws.
                // The catch logs it and the method returns false.
                ddlExt.Items.FindByText(extension).Selected = true;
                result = true;
            }
            catch (Exception e)
            {
                Renravex.Comm.SysUtility.SysLog.Error("参数转换异常。异常信息为：" + e.Message.ToString());
            }
            return result;
        }

        /// <summary>
        /// 分机代理商充值
        /// </summary>
        /// <param name="_subSeqNo"></param>
        /// <param name="_CompID"></param>
        /// <param name="_Account_Out"></param>
        /// <param name="_ChargeMoney"></param>
        /// <returns></returns>
        [AjaxPro.AjaxMethod]
        public int ClientRecharge(string _subSeqNo, string _CompID, string _Account_Out, string _ChargeMoney)
        {
            int SubSeqNo = Convert.ToInt32(Renravex.Comm.InterfaceValidate.Validate.GetKey(_subSeqNo));
            int CompSeqNo = Convert.ToInt32(Renravex.Comm.InterfaceValidate.Validate.GetKey(_CompID));
            int AccountOut = Convert.ToInt32(Renravex.Comm.InterfaceValidate.Validate.GetKey(_Account_Out));
            // decimal.Parse runs outside the try block, so a malformed amount throws to the
            // AjaxPro caller instead of returning a code.
            long Fee = InterfaceWeb_Globals.ChangeRateToDb(decimal.Parse(_ChargeMoney));
            int myrecode = 0;
            string myerr = "";
            // The decoded company key must equal the current session identity; otherwise 0 is
            // returned without touching the database.
            if (CompSeqNo != (SessionInfo.getCompID() != 0 ? SessionInfo.getCompID() : SessionInfo.getSeqNo()))
            {
                return myrecode;
            }

            try
            {
                // The stored procedure reports its outcome through myrecode and myerr, and this
                // method returns that code unchanged.
                InterfaceDAL.IClientCostDB.ClientAccountRecharge(SubSeqNo, CompSeqNo, AccountOut, Fee, ref myrecode, ref myerr);
            }
            catch (Exception e)
            {
                Renravex.Comm.SysUtility.SysLog.Error("代理商充值异常：" + e.ToString() + "数据库消息：" + myerr);
            }
            return myrecode;
        }
        /// <summary>
        /// 查询分机账户余额
        /// </summary>
        /// <param name="_subSeqNo"></param>
        /// <returns></returns>
        [AjaxPro.AjaxMethod]
        public string GetExtClientBalance(string _subSeqNo)
        {
            string ret = "0";
            int SubSeqNo = Convert.ToInt32(Renravex.Comm.InterfaceValidate.Validate.GetKey(_subSeqNo));
            int myrecode = 0;
            string myerr = "";
            // An extension not found for this company gives the default "0" without querying the
            // balance.
            if (new Fax.BLL.ExtensionUser().GetExtensionModel(SubSeqNo, SessionInfo.getCompID()).Tables[0].Rows.Count == 0)
            {
                return ret;
            }

            try
            {
                ret = InterfaceDAL.IClientCostDB.GetClientAccountBalance(SubSeqNo, 50, 1, -1, ref myrecode, ref myerr).ToString();
                // A code of -1 replaces the balance with an "error:" string carrying the database
                // message.
                if (myrecode == -1)
                {
                    ret = "error:" + myerr;
                }
            }
            catch (Exception e)
            {
                // After an exception ret keeps its last value, normally the default "0".
                Renravex.Comm.SysUtility.SysLog.Error("分机账户余额查询：" + e.ToString() + "数据库消息：" + myerr);
            }
            return ret;
        }
    }
}

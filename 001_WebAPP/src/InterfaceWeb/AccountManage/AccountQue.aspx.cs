/*
 * Entry page for direct links whose query string carries a session ID, a session key, an encoded
 * product ID and a signature. CheckParameter rebuilds the signature with Validate.GetParam and
 * compares it with the one received. If they match, it loads the login record for the session and
 * stores it in Session["UserInfo"]. Page_Load reads that record back, picks the parent account's
 * number for sub-accounts, stores it encoded in a hidden field and fills the product dropdown. A
 * failed check logs the received values with the key masked and ends the response with an error
 * text.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Renravex.Comm.InterfaceValidate;
using Renravex.Comm.SysUtility;
using Renravex.YtAgent.Model;
using Renravex.YtAgent.SQLServerDAL;
using System.Collections.Generic;
using InterfaceDAL;

namespace InterfaceWeb.AccountManage
{
    public partial class AccountQue : System.Web.UI.Page
    {
        /// <summary>
        /// Account number used for the product list; for a sub-account this is the parent's CompID,
        /// not the user's own number.
        /// </summary>
        protected int SeqNo = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string sessionID = "";
                string sessionKey = "";
                string productID = "";
                string sign = "";
                if (CheckParameter(out sessionID, out sessionKey, out productID, out sign))
                {
                    // CheckParameter set this just before returning true, so it is present here.
                    InterfaceDAL.LoginInfo info = Session["UserInfo"] as InterfaceDAL.LoginInfo;
                    LTAccount.Text = info.UserName;
                    //判断seqno是否为母帐户
                    if (info.CompID != 0)  //上级不为0为子帐户
                    {
                        this.SeqNo = info.CompID;
                    }
                    else
                    {
                        this.SeqNo = info.SeqNo;
                    }

                    // The value is written through Validate.SetKey rather than as plain digits.
                    this.HidSeqNo.Value = Renravex.Comm.InterfaceValidate.Validate.SetKey(this.SeqNo.ToString());

                    BingDDlprdocutlist(this.SeqNo);

                    // productID was already decoded by CheckParameter. "0" matches the dropdown's
                    // placeholder, so only a real product is preselected and locked.
                    if (productID != "" && productID !="0")
                    {
                        DDLProductlist.SelectedValue = productID;
                        DDLProductlist.Enabled = false;
                    }
                }
                else
                {
                    string msg = "参数转换错误。接收参数为：【sessionID：" + sessionID + "】，【sessionKey：" + (string.IsNullOrEmpty(sessionKey) ? "" : "***") + "】，【productID：" + productID + "】，【验证票：" + sign + "】。参数存在空值。";
                    SysLog.Error(msg);

                    Response.Write("非法访问，请重试！");
                    Response.End();
                    return;
                }
            }


        }


        /// <summary>
        /// 直联参数验证
        /// </summary>
        /// <param name="sessionID"></param>
        /// <param name="sessionKey"></param>
        /// <param name="productID"></param>
        /// <param name="sign"></param>
        /// <returns></returns>
        protected bool CheckParameter(out string sessionID, out string sessionKey, out string productID, out string sign)
        {
            sessionID = "";
            sessionKey = "";
            productID = "";
            bool flag = false;
            sign = "";
            try
            {
                // A missing query key makes ToString throw; the catch below logs it and the method
                // returns false.
                sessionID = Request.QueryString["i_wert"].ToString();
                sessionKey = Request.QueryString["k_asdz"].ToString();
                productID = Renravex.Comm.InterfaceValidate.Validate.GetKey(Request.QueryString["p_jklrw"].ToString());
                sign = Request.QueryString["s_qwesd"].ToString();                                
                if (sessionID == "" || sessionKey == "" || productID =="" || sign =="" )
                {
                    return flag;
                }

                // Convert.ToInt32 throws on a non-numeric decoded product ID, which also ends in
                // the catch.
                string enc=Renravex.Comm.InterfaceValidate.Validate.GetParam(sessionID,sessionKey,Convert.ToInt32(productID),"");
                // Only the text after "&s_qwesd=" in the rebuilt query is the signature, so it is
                // cut out and compared with the one received.
                enc = enc.Substring(enc.IndexOf("&s_qwesd=") + "&s_qwesd=".Length);
                if (enc != sign)
                {
                    return flag;
                }

                InterfaceDAL.LoginInfo info = InterfaceDAL.ClientUserDb.GetLoginUserInfoBySession(sessionID, sessionKey);
                if (info == null)
                {
                    return flag;
                }
                Session["UserInfo"] = info;
                flag = true;
            }
            catch (Exception ex)
            {
                SysLog.Error("参数转换异常。异常信息为：" + ex.Message.ToString());
            }

            return flag;
        }

        protected void BingDDlprdocutlist(int seqNo)
        {
            IList<ClientProductList> list = null;
            try
            {
                list = GetProductsList.GetClientProductList(seqNo);
            }
            catch (Exception ex)
            {
                SysLog.Error("InterfaceWeb.AccountManage.AccountQue Method Exception " + ex.ToString());
            }
            // If loading fails or returns nothing, the dropdown stays unbound with no placeholder
            // item.
            if (list != null && list.Count > 0)
            {
                DDLProductlist.DataSource = list;
                DDLProductlist.DataTextField = "ProductName";
                DDLProductlist.DataValueField = "ProductID";
                DDLProductlist.DataBind();
                DDLProductlist.Items.Insert(0, new ListItem("- 请选择", "0"));
            }
        }

    }
}

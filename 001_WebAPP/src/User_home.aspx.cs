/*
 * Builds the user home page: the latest notice, account dates and code, the balance and, for users
 * other than type 3, counts of new received faxes and of single and group send jobs. Page_Load
 * runs InitNotice and ShowInfo on every request. The public string fields carry the notice title,
 * content and footer and a scroll percentage for the page to render.
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;


public partial class User_home : BasePage
{
    public string notice = "";
    /// <summary>
    /// This default title is kept when get_Notice returns no rows.
    /// </summary>
    public string title = "公 告";
    public string foot = "";
    public string scroll_value = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        Fax.BLL.Fax_HomeBll fax_homeBll = new Fax.BLL.Fax_HomeBll();
        InitNotice();
        ShowInfo();
    }
    #region 初始化公告变量
    private void InitNotice()
    {
        Fax.BLL.Fax_HomeBll fax_homeBll = new Fax.BLL.Fax_HomeBll();
        // Only the first returned row is used; the 5 is passed to get_Notice together with the
        // service id.
        DataSet ds = fax_homeBll.get_Notice(SessionInfo.getServiceID(), 5);
        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                title = ds.Tables[0].Rows[0]["Title"].ToString();
                notice = ds.Tables[0].Rows[0]["Content"].ToString();
                foot = ds.Tables[0].Rows[0]["Foot"].ToString();
            }
        }
    }
    #endregion

    #region 显示帐户信息
    private void ShowInfo()
    {
        getContrlState(true);
        Fax.BLL.ExtensionUser extensionUser = new Fax.BLL.ExtensionUser();
        lt_Open_Date.Text = SessionInfo.getBegindate() + "";
        lt_Term_Date.Text = SessionInfo.getEnddate() + "";
        string AppCode =SessionInfo.getAppCode();
        int SeqNo = SessionInfo.getSeqNo();
        int compID = SessionInfo.getCompID();
        int userType = SessionInfo.getUserType();
        Fax.Model.Fax_ParameterInf fax_parameterInf = extensionUser.get_Fax_Parameter_Model(SeqNo);
        // Returning here, or when the account list below is null, skips every later label,
        // including the bottom info text.
        if (fax_parameterInf == null)
            return;

        int paraFlag = fax_parameterInf.AccountFlag;
        string accountcode = "";
        // A failed account lookup is ignored, and the account label then shows an empty string.
        try
        {
            accountcode = extensionUser.Get_UserAccountBySeqNo(SeqNo);
        }
        catch
        {

        }
        LiteralUserAccount.Text = accountcode;
        


        long dAmt = 0;
        long dFreezeAmt = 0;
        Fax.BLL.User_LoginBl bll = new Fax.BLL.User_LoginBl();

        //金额信息
        IList<Fax.Model.IB_AccountInfo> modelList = bll.Get_IB_Account_Model(SeqNo, 50, 0, -1, out dAmt, out dFreezeAmt);
        if (modelList == null)
            return;
        // The full account list is kept in the session under "IB_AccountInfo_Fax"; the balance
        // shown is the sum of the amount and the frozen amount returned through the out
        // parameters.
        Session["IB_AccountInfo_Fax"] = modelList;
        lt_Balance.Text = Global.ChangeRateFromDb((dAmt + dFreezeAmt)).ToString();//余额可能为负值，所以也应该转换一下。


        int RecvNum = 0, SingleSend = 0, MulitSend = 0;

        // User type 3 skips the three counts, and getContrlState(false) hides the labels and panel
        // that getContrlState(true) made visible at the start.
        if (userType != 3)
        {
            panelShow.Visible = true;
            //新收传真
            Fax.BLL.Fax_Recv_BillBl fax_recBll = new Fax.BLL.Fax_Recv_BillBl();
            fax_recBll.GetRecvFax_TotalRows(AppCode, SeqNo, 0, 0, out RecvNum);
            lt_RecvNew.Text = RecvNum + "";

            //单发任务
            Fax.BLL.Fax_Send_BillBl fax_sendBll = new Fax.BLL.Fax_Send_BillBl();
            fax_sendBll.GetSingleSend_TotalRows(AppCode, SeqNo, 3, 0, out SingleSend);
            lt_SendSingle.Text = SingleSend + "";

            //群发任务
            Fax.BLL.Fax_Send_Job_BillBl fax_sendJobBll = new Fax.BLL.Fax_Send_Job_BillBl();
            fax_sendJobBll.GetMutilSend_TotalRows(AppCode, SeqNo, 3, 0, out MulitSend);
            lt_SendMulit.Text = MulitSend + "";

            // Integer division: 250 new faxes give 2, so scroll_value becomes "2%"; fewer than 100
            // give "0%".
            string a = Convert.ToString(RecvNum / 100);

            scroll_value = a + "%";
        }
        else
        {
            getContrlState(false);
        }
        //底部信息
        lbl_mark.Text = System.Configuration.ConfigurationManager.AppSettings["bottominfo"].Trim();
    }
    #endregion

    /// <summary>
    /// Applies one visibility value to a fixed set of labels and panelShow.
    /// </summary>
    private void getContrlState(bool Flag)
    {
        Label4.Visible = Flag;
        Label5.Visible = Flag;
        Label6.Visible = Flag;
        Label7.Visible = Flag;
        Label8.Visible = Flag;
        Label9.Visible = Flag;
        Label10.Visible = Flag;
        Label1.Visible = Flag;
        Label11.Visible = Flag;
        panelShow.Visible = Flag;

    }
}

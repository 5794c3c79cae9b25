/*
 * Provides AjaxPro methods that tell the send page whether the session user's balance allows
 * sending without an extra confirmation. Both methods read the balance through
 * GetUserAccountBalance, where -1 marks a failed lookup and becomes result 2.
 */
using System;
using System.Web.UI;
using System.Configuration;

public class SendFaxAjax : BasePage
{
    private  Fax.BLL.Fax_Send_BillBl fax_Send_BillBl = new Fax.BLL.Fax_Send_BillBl();
    public SendFaxAjax()
	{
	}

    #region 判断是否需要用户继续确认
    /// <summary>
    /// 判断是否需要用户继续确认
    /// </summary>
    /// <returns>1-不需要用户确认发送    2-获取账户金额有问题 3-账户余额低于5页以上多页阀值</returns>
    [AjaxPro.AjaxMethod]
    public int BalanceIsFull_5()
    {
     
        int IsCanSend = 1;

        //用户ID
        int mSeqNo = SessionInfo.getSeqNo();

        //帐户金额
        long AccountBalance = GetUserAccountBalance(mSeqNo);
        if (AccountBalance == -1)
            return 2;
      
        //5页以上多页阀值
        string FiveSend = System.Configuration.ConfigurationManager.AppSettings["EnoughBalance_5"].ToString().Trim();
        //5页以上多页阀值是否开启
        if (Global.getBanState(FiveSend))
        {
            // Applies only when the EnoughBalance_5 switch is on; with it off, any readable
            // balance returns 1.
            if (AccountBalance < 50000)
            {                
                return 3;
            }
        }


        return IsCanSend;
    }


     /// <summary>
    /// 判断是否需要用户继续确认
     /// </summary>
    /// <returns>1-不需要用户确认发送    2-获取账户金额有问题 3-账户余额小于3000 4-用户帐户余额不足</returns>
    [AjaxPro.AjaxMethod]
    public int BalanceIsFull(int count, float percent)
    {
        int IsCanSend = 0;

        //用户ID
        int mSeqNo = SessionInfo.getSeqNo();

        //帐户金额
        long AccountBalance = GetUserAccountBalance(mSeqNo);
        if (AccountBalance == -1)
            return 2;
        decimal AccountBalanceDecimal = Convert.ToDecimal(AccountBalance);

        //获取单价
        string unitPerSend = System.Configuration.ConfigurationManager.AppSettings["unitFaxPrice"].ToString().Trim();

        //转换为账户币种
        decimal areafeedecimal = (decimal)count * Convert.ToDecimal(percent) * Convert.ToDecimal(Global.ChangeRateToDb(Convert.ToDecimal(unitPerSend)));

       

        // The 3000 floor is tested before the cost. With count 10, percent 1 and a converted price
        // of 200 (cost 2000), a balance of 2500 returns 3 even though it covers the cost, and 5000
        // returns 1; a cost of 4000 against a balance of 3500 returns 4.
        if (AccountBalanceDecimal < 3000)
        {
            return 3;
        }

        if (AccountBalanceDecimal < areafeedecimal)
        {
            return 4;
        }

        IsCanSend = 1;
        return IsCanSend;
    }

    #endregion
    #region 获取账户金额
    /// <summary>
    /// 获取客户账户金额
    /// </summary>
    /// <param name="SeqNo">用户ID</param>
    /// <returns>
    /// -1 有问题 包括财务好router连接已断开，返回值为0
    /// </returns>
    public long GetUserAccountBalance(int SeqNo)
    {
        long m_AccountBalance = 0;
        long m_CreditBalance = 0; ;
        try
        {
            Fax.BLL.User_LoginBl login = new Fax.BLL.User_LoginBl();
            login.Get_IB_Account_Model(SeqNo, 50, 1, -1, out m_AccountBalance, out m_CreditBalance);

        }
        catch(Exception ex)
        {
            log.Error(ex.ToString());
            return -1;
        }
        // The amount checked is the account balance plus the credit balance; any exception from
        // the lookup is logged and turned into -1.
        return m_AccountBalance + m_CreditBalance;
    }
    #endregion
}

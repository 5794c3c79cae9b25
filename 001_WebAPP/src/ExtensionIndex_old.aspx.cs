/*
 * Lists the extensions under the logged-in fax line and, when the company's AccountFlag is -2,
 * lets the user move balance from the enterprise account to one extension. Page_Load runs on every
 * request, postbacks included. It reloads the company parameters, stores the flag in
 * HiddenFieldAccountFlag for GridView1_RowDataBound1, sets the recharge panel's visibility and
 * rebinds through getData. btnRecharge_Click checks the enterprise balance and puts a stock record
 * plus two balance changes into one Hashtable for ExtensionUser.Fax_Recharge. After a success it
 * rebinds and shows the new balance.
 */
using System;
using System.Collections;
using System.Data;
using System.Web.UI.WebControls;
using Fax.BLL;
using Fax.Model;

public partial class Extension_ExtensionIndex_old : BasePage
{
    /// <summary>
    /// Shared by Page_Load and getData for the parameter lookup and the extension queries.
    /// </summary>
    private ExtensionUser extensionUser = new ExtensionUser();
    #region 页面加载
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache); //不缓存页面
        // The box is read-only only on the client; its posted text is still parsed in
        // btnRecharge_Click as the balance before the recharge.
        txtBalance.Attributes.Add("readonly", "true");
        
        string FaxUser = SessionInfo.getLineNum();
        int SeqNo = SessionInfo.getSeqNo();
        int CompID=SessionInfo.getCompID();
        //获取设置信息
        Fax_ParameterInf faxParameterModel = extensionUser.get_Fax_Parameter_Model(CompID);
        int cFlag =faxParameterModel.AccountFlag ;
        //客户端分机充值权限
        if (cFlag == -2)
        {
            HiddenFieldAccountFlag.Value = "-2";
            panelRecharge.Visible = true;
        }
        else
        {
            HiddenFieldAccountFlag.Value = "0";
            panelRecharge.Visible = false;
        }
        // Runs before any click or change handler on a postback, so the grid is bound once here
        // and again after a successful recharge.
        getData();
    }
    #endregion

    protected void btnRecharge_Click(object sender, EventArgs e)
    {
        // IsValid reflects the page validators, such as txtAddBalanceRegular, which must accept
        // txtAddBalance before Convert.ToDecimal parses it.
        if (!IsValid) return;
        int CompID = SessionInfo.getCompID();
        int SeqNoE = SessionInfo.getSeqNoE();
        int SeqNo = Convert.ToInt32(DropDownListRecharge.SelectedValue.ToString());
        long addBalance = Global.ChangeRateToDb(Convert.ToDecimal(txtAddBalance.Text));
        long balance = Global.ChangeRateToDb(Convert.ToDecimal(txtBalance.Text)); 
        //企业账号余额检查
        Fax.BLL.User_LoginBl f = new User_LoginBl();
        IB_AccountInf CAccount = f.Get_IB_Account_Model(CompID);
        long accountBalance = CAccount.Balance; ;
        int enterpriseAcctSeqNo = CAccount.AccountID;
        //余额不足不充值
        if (addBalance > accountBalance)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "balance", "<script>window.alert('企业帐户余额不足！');</script>");
            return;
        }
        Hashtable hTable = new Hashtable();
        //入库信息
        IB_UserStockListInf iB_UserStockListInf = new IB_UserStockListInf();
        iB_UserStockListInf.SeqNo = SeqNo; //更新账号是分机的账号！id
        iB_UserStockListInf.StockType = 0;//预充
        iB_UserStockListInf.StockMode = 2;//2代表分机充值,1代表预充
        iB_UserStockListInf.StockAmount = addBalance;
        iB_UserStockListInf.BfAmout = balance;
        // Before and after amounts are in the units from Global.ChangeRateToDb, e.g. balance 500
        // plus 200 added gives 700.
        iB_UserStockListInf.AfAmout = balance + addBalance;
        iB_UserStockListInf.ShipmentID = SeqNoE;
        iB_UserStockListInf.CreateTime = System.DateTime.Now;
        iB_UserStockListInf.InvoiceState = 0;
        hTable.Add("iB_UserStockListInf", iB_UserStockListInf);
        //账号余额修改
        IB_AccountInf iB_AccountInf = new IB_AccountInf();
        iB_AccountInf.AddedBalance = addBalance; //通过触发器累加当前账户余额信息
        iB_AccountInf.ModifyTime = System.DateTime.Now;
        // The extension's account is found from the SeqNo chosen in DropDownListRecharge, not from
        // the session.
        iB_AccountInf.AccountID = f.Get_IB_Account_Model(SeqNo).AccountID;
        hTable.Add("iB_AccountInf", iB_AccountInf);

        IB_AccountInf iB_CAccountInf = new IB_AccountInf();
        // The enterprise account gets the same amount with the opposite sign, so the two
        // AddedBalance values sum to zero.
        iB_CAccountInf.AddedBalance = addBalance * -1;//通过触发器减少当前账户余额信息
        iB_CAccountInf.ModifyTime = System.DateTime.Now;
        iB_CAccountInf.AccountID = enterpriseAcctSeqNo;
        hTable.Add("iB_AccountInf1", iB_CAccountInf);
        ExtensionUser exUser = new ExtensionUser();
        // Only a return value of 1 counts as success; any other value shows the failure alert and
        // leaves the input as typed.
        int i = exUser.Fax_Recharge(hTable);
        if (i == 1)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "Recharge", "<script>window.alert('充值成功！');</script>");
            txtAddBalance.Text = "";
            getData();

            //更新余额
            int newseqNo = Convert.ToInt32(DropDownListRecharge.SelectedValue.ToString());
            IB_AccountInf newaccountInf = f.Get_IB_Account_Model(newseqNo);
            // After a recharge the box shows Balance plus DonatedBalance;
            // DropDownListRecharge_SelectedIndexChanged shows Balance alone.
            txtBalance.Text = (Global.ChangeRateFromDb(newaccountInf.Balance + newaccountInf.DonatedBalance)).ToString();
            hdAccountID.Value = newaccountInf.AccountID.ToString();
                
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "Recharge", "<script>window.alert('充值失败！');</script>");
        }
    }
    protected void DropDownListRecharge_SelectedIndexChanged(object sender, EventArgs e)
    {
        // This handler runs after Page_Load's getData. That call leaves the list alone unless
        // hdReturnFlag is "1", so the user's choice is still selected here.
        int SeqNo = Convert.ToInt32(DropDownListRecharge.SelectedValue.ToString());
        Fax.BLL.User_LoginBl f = new User_LoginBl();
        IB_AccountInf iB_AccountInf = f.Get_IB_Account_Model(SeqNo);
        txtBalance.Text = (Global.ChangeRateFromDb(iB_AccountInf.Balance)).ToString();
        hdAccountID.Value = iB_AccountInf.AccountID.ToString();            
    }
    protected void GridView1_RowDataBound1(object sender, GridViewRowEventArgs e)
    {
        if (HiddenFieldAccountFlag.Value != "-2")
        {
            // Column visibility is set again for every bound row. The index is a fixed position,
            // so adding or removing a column before it changes which column is hidden.
            GridView1.Columns[12].Visible = false;
        }
        else
        {
            GridView1.Columns[12].Visible = true;
        }
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=''");
            e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor='#aaeeff'");
        }
    }
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        getData();
        
    }
    /// <summary>
    /// 绑定数据
    /// </summary>
    private void getData()
    {
        string loginSeqNo = SessionInfo.getLineNum();
        int SeqNo = SessionInfo.getSeqNo();
        int CompID=SessionInfo.getCompID();
        Fax_ParameterInf faxParameterModel = extensionUser.get_Fax_Parameter_Model(CompID);
        // MaxSubFaxNum is the extension limit shown in the message and checked at the end.
        int MaxRecords = faxParameterModel.MaxSubFaxNum;
        int recordCount = 0;
        int queryFlag = 1;
        int pageCount = 0;
        // recordCount comes back by ref as the total number of extensions, not just those on this
        // page.
        DataSet dsCList = extensionUser.GetExtensionList(loginSeqNo,
             Convert.ToInt32(AspNetPager1.PageSize)
             , Convert.ToInt32(AspNetPager1.CurrentPageIndex), queryFlag, ref recordCount);
        if (dsCList != null)
        {
            if (dsCList.Tables[0].Rows.Count > 0)
            {
                lblMessage.Text = "   您现在可以开通的分机数量是:" + MaxRecords.ToString() + "个　　当前分机数量：" +
                    recordCount.ToString() + "个";
                Public.BindGridView(GridView1, dsCList);
                // Example: 25 records with page size 10 gives 2, then 20 < 25 raises it to 3. With
                // 5 records it stays 0, because the first test needs pageCount times PageSize
                // above zero.
                pageCount = recordCount / AspNetPager1.PageSize;
                if (0 < pageCount * AspNetPager1.PageSize && pageCount * AspNetPager1.PageSize < recordCount) pageCount++;
                Global.pagerbind(AspNetPager1, recordCount, pageCount);
                if (panelRecharge.Visible)
                {
                    // The list is rebound on the first load or when hdReturnFlag is "1". The flag
                    // is reset to "0" afterward, so later postbacks keep the user's selection.
                    if (hdReturnFlag.Value == "1" || !IsPostBack)
                    {
                        //充值分机
                        DropDownListRecharge.DataTextField = "Extension";
                        DropDownListRecharge.DataValueField = "SeqNo";
                        DropDownListRecharge.DataSource = extensionUser.GetPhoneList(loginSeqNo);
                        DropDownListRecharge.DataBind();
                        // After DataBind the first phone is selected; an empty list gives an empty
                        // SelectedValue, which Convert.ToInt32 cannot parse.
                        int newseqNo = Convert.ToInt32(DropDownListRecharge.SelectedValue.ToString());
                        Fax.BLL.User_LoginBl f = new User_LoginBl();
                        IB_AccountInf newaccountInf = f.Get_IB_Account_Model(newseqNo);
                        txtBalance.Text =(Global.ChangeRateFromDb(newaccountInf.Balance + newaccountInf.DonatedBalance)).ToString();
                        hdAccountID.Value = newaccountInf.AccountID.ToString();
                        hdReturnFlag.Value = "0";
                    }
                }
            }
            else
            {
                lblMessage.Text = "   您的传真号：" + loginSeqNo + "   可开分机数量:" + MaxRecords.ToString()
                    + "   当前没有分机";
            }
        }
        // This runs whether or not rows came back, so it replaces either message. BtnAdd is only
        // ever disabled here, never enabled.
        if (recordCount >= MaxRecords)
        {
            lblMessage.Text = "   您的传真号：" + loginSeqNo + "   分机个数：" + recordCount.ToString()
                + " 已达到最大分机数";
            BtnAdd.Enabled = false;
            }
    }
}

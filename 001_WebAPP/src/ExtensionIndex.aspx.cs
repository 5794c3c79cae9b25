/*
 * Shows the logged-in line's fax extensions in a paged repeater and reports how many more may be
 * opened. Page_Load reads the company's parameter record and copies its AccountFlag into a hidden
 * field before calling getData. That order matters because Rpt_ExtList_ItemDataBound reads the
 * field while the repeater binds, and hides the charge columns when it is "-1". getData runs again
 * on each pager change. A charge link posts back to lkbtn_Charge_Click, which hands a parameter
 * string to a client-side script.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;
using Wuqi.Webdiyer;
using Renravex.Comm.InterfaceValidate;
using Renravex.Authentication.Web;
using FileTran.FaxWeb;


public partial class Extension_ExtensionIndex : BasePage
{
    Fax.BLL.ExtensionUser extensionUser = new Fax.BLL.ExtensionUser();
   
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        string LineNum = SessionInfo.getLineNum();
        int SeqNo = SessionInfo.getSeqNo();
        int compid = SessionInfo.getCompID();
        Fax.Model.Fax_ParameterInf fax_parameterInf = extensionUser.get_Fax_Parameter_Model(compid);
        int accountflag = fax_parameterInf.AccountFlag;
        // Any flag other than -2 or -1 is stored as "0", so the hidden field only ever holds one
        // of three values.
        if (accountflag == -2)
        {
            this.HiddenFieldAccountFlag.Value = "-2";
        }
        else
            if (accountflag == -1)
            {
                this.HiddenFieldAccountFlag.Value = "-1";
            }
            else
                this.HiddenFieldAccountFlag.Value = "0";




        getData();
    }
    protected void lkbtn_Charge_Click(object sender, EventArgs e)
    {
        string SessionID = "";
        string SessionKey = "";
        // Fills SessionID and SessionKey through ref parameters; both start empty and are passed
        // to Validate.GetParam together with the row's contract number, which comes from
        // CommandArgument.
        UserAuthentication.GetSessionKey(ref SessionID, ref SessionKey);
        LinkButton lkbtn_Charge = (LinkButton)sender;
        string strContrNo = lkbtn_Charge.CommandArgument;
        string Paras = Renravex.Comm.InterfaceValidate.Validate.GetParam(SessionKey, SessionID, strContrNo, "");
        // The built string is placed between single quotes in the script call, so the client-side
        // Btn_Charge_Click receives it as its one argument.
        ClientScript.RegisterStartupScript(this.GetType(), "charge", "Btn_Charge_Click('" + Paras + "')", true);
    }
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        getData();
    }
    private void getData()
    {
        string LineNum = SessionInfo.getLineNum();
        int SeqNo = SessionInfo.getSeqNo();
        int compID = SessionInfo.getCompID();
        Fax.Model.Fax_ParameterInf extensionInfo = extensionUser.get_Fax_Parameter_Model(compID);
        int extMax = extensionInfo.MaxSubFaxNum;
        int totalrecord = 0;
        // Status value passed to GetExtensionList with the pager's size and current page index;
        // totalrecord comes back through the out parameter as the full record count, not the count
        // on this page.
        int state = 1;

        int totalPageCount = 0;

        DataSet ds = extensionUser.GetExtensionList(LineNum, Convert.ToInt32(AspNetPager1.PageSize), Convert.ToInt32(AspNetPager1.CurrentPageIndex), state, out totalrecord);
        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                lblMessage.Text = "   您现在可以开通的分机数量是:" + extMax + "个　　当前分机数量：" + totalrecord + "个";
                Rpt_ExtList.DataSource = ds;
                Rpt_ExtList.DataBind();
                // Rounds the page count up: 25 records at 10 per page gives 25 / 10 = 2, and since
                // 20 < 25 it becomes 3; 20 records gives exactly 2 and is left alone.
                totalPageCount = totalrecord / AspNetPager1.PageSize;
                if (0 < (totalPageCount * AspNetPager1.PageSize) && (totalPageCount * AspNetPager1.PageSize) < totalrecord)
                    totalPageCount = totalPageCount + 1;

                Global.pagerbind(AspNetPager1, totalrecord, totalPageCount);
            }
            else
            {
                lblMessage.Text = "   您的传真号：" + LineNum + "   可开分机数量:" + extMax + "   当前没有分机";
            }
        }
        // This check runs even when ds is null, and then totalrecord is still 0; once the count
        // reaches MaxSubFaxNum, the message set above is replaced and BtnAdd is disabled.
        if (totalrecord >= extMax)
        {
            lblMessage.Text = "   您的传真号：" + LineNum + "   分机个数：" + totalrecord + " 已达到最大分机数";
            BtnAdd.Enabled = false;
        }
    }
    /// <summary>
    /// 此方法是为充值功能的项目用
    /// </summary>
    protected void Rpt_ExtList_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        // Only the "-1" account flag hides the charge and charge-history cells; the header row and
        // each item or alternating-item row are handled separately because they hold differently
        // named cells.
        if (HiddenFieldAccountFlag.Value == "-1")
        {
            if (e.Item.ItemType == ListItemType.Header)
            {
                HtmlTableCell hh_Charge = e.Item.FindControl("th_Charge") as HtmlTableCell;
                HtmlTableCell hh_ChargeHistory = e.Item.FindControl("th_ChargeHistory") as HtmlTableCell;
                hh_Charge.Attributes["style"] = "display:none";
                hh_ChargeHistory.Attributes["style"] = "display:none";
            }
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                HtmlTableCell td_Charge = e.Item.FindControl("td_Charge") as HtmlTableCell;
                HtmlTableCell td_ChargeHistory = e.Item.FindControl("td_ChargeHistory") as HtmlTableCell;
                td_Charge.Attributes["style"] = "display:none";
                td_ChargeHistory.Attributes["style"] = "display:none";
            }
        }
    }
}

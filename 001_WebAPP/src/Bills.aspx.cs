/*
 * Shows the logged-in user's yearly totals for single and group fax sending. On the first load the
 * year list is filled and getBills runs, and the select button runs it again. Users of type 3 are
 * queried by session number and line number, and all others by session number only.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fax.BLL;
using Fax.Model;

public partial class MoreService_Bills : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Global.BindDropDownList(DropDownListYear, 1);//绑定年份
            getBills();
        }
    }
    protected void BtnSelect_Click(object sender, EventArgs e)
    {
        getBills();
    }
    private void getBills()
    {
        Fax_MoreServiceBll moreBiilsBll = new Fax_MoreServiceBll();
        DataSet ds = new DataSet();
        int SYear = Convert.ToInt32(DropDownListYear.SelectedValue);
        int SeqNo = SessionInfo.getSeqNo();
        string singleSendFeeSum = "0.00";
        string GroupSendFeeSum = "0.00";
        // User type 3 uses the overload that also takes the line number, so it gets totals for
        // that line only.
        if (SessionInfo.getUserType() != 3)
        {
            ds = moreBiilsBll.Get_SendFax_SumMoney(SeqNo, SYear);
        }
        else
        {
            string lineNum = SessionInfo.getLineNum();
            ds = moreBiilsBll.Get_SendFax_SumMoney(SeqNo, lineNum, SYear);
        }
        if (ds != null)
        {
            if (ds.Tables.Count > 0)
            {
                // When no row comes back, the literals keep their earlier text and the "0.00"
                // defaults are never shown.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    singleSendFeeSum = ds.Tables[0].Rows[0]["Single_OriAmount"].ToString();
                    GroupSendFeeSum = ds.Tables[0].Rows[0]["Group_OriAmount"].ToString();
                    // Both raw amount columns pass through Public.ChangeMoney before display.
                    singleSendFeeSum = Public.ChangeMoney(singleSendFeeSum);
                    GroupSendFeeSum = Public.ChangeMoney(GroupSendFeeSum);
                    lt_SingleFax.Text = singleSendFeeSum.ToString();
                    lt_GroupFax.Text = GroupSendFeeSum.ToString();
                }
            }
        }
    }
}

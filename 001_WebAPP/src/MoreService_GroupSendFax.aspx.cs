/*
 * Lists the signed-in account's group-send fax bills in a paged grid, optionally for one month,
 * and exports them to CSV. On the first request, the month is read from the query string into
 * hdYYYYMM and the grid is bound with isTotal 1, which also fetches the total row count into
 * hdTotalRows. Later page changes rebind with isTotal 0 and reuse that stored count. Users of type
 * 3 get queries that also filter by their line number.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using log4net;
using Fax.BLL;

public partial class MoreService_GroupSendFax : BasePage
{
    /// <summary>
    /// Shared by the grid binding and the export, so both read bills through the same business
    /// layer.
    /// </summary>
    Fax_MoreServiceBll fax_MoreServiceBll = new Fax_MoreServiceBll();
    
    #region 函数
    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ReceiveFaxAjax));
        if (!IsPostBack)
        {
            // Must run before the first bind, because the bind takes its month filter from
            // hdYYYYMM.
            getRequestQuery();
            GroupSendBoxBind(1);
        }
    }
    private void GroupSendBoxBind(int isTotal)
    {
        int YYYYMM = 0;
        int pageCnt = 0;
        int outCnt = 0;
        // An empty hidden field leaves YYYYMM at 0, and that 0 is passed to the query as is.
        if (hdYYYYMM.Value != "")
        {
            YYYYMM = Convert.ToInt32(hdYYYYMM.Value);
        }
        DataSet ds = new DataSet();
        int seqNo = SessionInfo.getSeqNo();
        string lineNum = SessionInfo.getLineNum();

        if (SessionInfo.getUserType() != 3)
        {
            ds = fax_MoreServiceBll.Get_GroupSendFaxBills(seqNo,YYYYMM,Convert.ToInt32(this.AspNetPager1.PageSize), Convert.ToInt32(this.AspNetPager1.CurrentPageIndex), isTotal, ref outCnt);
        }
        else
        {
            ds = fax_MoreServiceBll.Get_GroupSendFaxBills(seqNo, lineNum, YYYYMM, Convert.ToInt32(this.AspNetPager1.PageSize), Convert.ToInt32(this.AspNetPager1.CurrentPageIndex), isTotal, ref outCnt);
        }
        // The total is kept in a hidden field so that later postbacks can skip recounting; with
        // isTotal 0 the stored value is read back instead.
        if (isTotal == 1)
        {
            hdTotalRows.Value = outCnt.ToString();
        }
        else
        {
            outCnt = Convert.ToInt32(hdTotalRows.Value);
        }
        if (ds != null && ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                selexport.Enabled = true;
                Public.BindGridView(GroupSendList, ds);
                // Page count is a ceiling division: 45 rows with page size 20 gives 45/20 = 2, and
                // since 2*20 = 40 < 45 it becomes 3.
                pageCnt = Convert.ToInt32(outCnt )/ AspNetPager1.PageSize;
                if (pageCnt * AspNetPager1.PageSize < Convert.ToInt32(outCnt)) pageCnt++;
                Global.pagerbind(this.AspNetPager1, Convert.ToInt32(outCnt), pageCnt);
            }
            else
            {
                // With no rows, the grid is cleared, the pager is reset to zero records and export
                // is disabled.
                GroupSendList.DataSource = null;
                GroupSendList.DataBind();
                AspNetPager1.RecordCount = 0;
                AspNetPager1.DataBind();
                selexport.Enabled = false;
            }
            ds.Dispose();
        }
    }
    protected void selexport_Click(object sender, EventArgs e)
    {
        int YYYYMM = 0;
        if (hdYYYYMM.Value != "")
        {
            YYYYMM = Convert.ToInt32(hdYYYYMM.Value);
        }
        try
        {
            DataSet newds = new DataSet();
            int seqNo = SessionInfo.getSeqNo();
            
            string lineNum = SessionInfo.getLineNum();
            if (SessionInfo.getUserType() != 3)
            {
                // Same month filter and user-type split as the grid, but this call takes no paging
                // arguments.
                newds = fax_MoreServiceBll.Get_GroupSendFaxBill_Export(seqNo, YYYYMM);
            }
            else
            {
                newds = fax_MoreServiceBll.Get_GroupSendFaxBill_Export(seqNo, lineNum, YYYYMM);
            }
            if (newds != null)
            {
                if (newds.Tables[0].Rows.Count > 0)
                {
                    MyExportFile.ExportToCSV(newds, "GroupFaxBill_" + DateTime.Now.ToShortDateString(), this.Page, 2);
                }
                else
                {
                    // No rows means nothing is written and only a browser alert is shown.
                    ClientScript.RegisterStartupScript(this.GetType(), "export2", "<script>alert('没有任何记录，不能导出！');</script>");
                }
            }
            else
            {
                Public.MessageBox("系统错误！");
                return;
            }
            newds.Dispose();
        }
        catch (Exception ex)
        {
            // Any exception raised while querying or exporting ends in this generic message.
            Public.MessageBox("程序出错！");
            return;
        }
        finally
        {
        }
    }

    #endregion
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        // Passes 0 so the total saved on the first bind is reused.
        GroupSendBoxBind(0);
    }
    protected void GroupSendList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=''");
            e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor='#F8F7F7'");
        }
    }


    #region "基本查询参数获取"
    /// <summary>
    /// 获取基本查询参数信息
    /// </summary>
    private void getRequestQuery()
    {
        // A value such as yyyy-MM has its dashes removed to give the yyyyMM digits that the bind
        // converts to an integer.
        if (Request.QueryString["yyyyMM"] != null && Request.QueryString["yyyyMM"].ToString() != "")
        {
            string strYM = Request.QueryString["yyyyMM"].ToString();
            hdYYYYMM.Value = strYM.Replace("-", "").ToString();
        }
    }
    #endregion

}

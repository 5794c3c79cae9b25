/*
 * Lists single-send fax bill rows for one month with paging, and exports them as CSV. AjaxPro
 * registers ReceiveFaxAjax on every load. On the first request the month comes from the query
 * string into hdYYYYMM, and the list is bound with isTotal 1, which stores the total row count in
 * hdTotalRows. Page changes bind with isTotal 0 and reuse that stored total. User type 3 gets
 * queries and exports filtered by line number as well.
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
using Wuqi.Webdiyer;

public partial class MoreService_SingleSend : BasePage
{
    Fax_MoreServiceBll fax_MoreServiceBll = new Fax_MoreServiceBll();
    #region 页面加载
    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ReceiveFaxAjax));
        if (!IsPostBack)
        {
            getRequestQuery();
            SingleSendBoxBind(1);
        }
    }     

    #endregion

    /// <summary>
    /// 绑定列表
    /// </summary>
    /// <param name="isTotal"></param>
    private void SingleSendBoxBind(int isTotal)
    {
        int recordcount = 0;
        int total = 0;
        int yyyyMM = 0;
        // With no month set, 0 is passed to the query.
        if (hdYYYYMM.Value != "")
        {
            yyyyMM = System.Convert.ToInt32(hdYYYYMM.Value);
        }

        DataSet ds = new DataSet();
        int SeqNo = SessionInfo.getSeqNo();
        string lineNum = SessionInfo.getLineNum();
        if (SessionInfo.getUserType() != 3)
        {
            ds = fax_MoreServiceBll.Get_SingleSendFaxBills(SeqNo, yyyyMM,
             Convert.ToInt32(AspNetPager1.PageSize)
             , Convert.ToInt32(AspNetPager1.CurrentPageIndex), isTotal, ref total);
        }
        else
        {
            ds = fax_MoreServiceBll.Get_SingleSendFaxBills(SeqNo, lineNum, yyyyMM,
               Convert.ToInt32(AspNetPager1.PageSize)
               , Convert.ToInt32(AspNetPager1.CurrentPageIndex), isTotal, ref total);
        }
        // With isTotal 1 the query's total is saved. Otherwise the total saved on the first load
        // is read back, so paging keeps the first count.
        if (isTotal == 1)
        {
            hdTotalRows.Value = total.ToString();
        }
        else
        {
            total = System.Convert.ToInt32(hdTotalRows.Value);
        }
        if (ds != null && ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                selexport.Enabled = true;
                Public.BindGridView(SingleSendList, ds);
                recordcount = System.Convert.ToInt32(total) / AspNetPager1.PageSize;
                // Example: 25 rows with page size 10 gives 2, raised to 3; 5 rows gives 0, raised
                // to 1.
                if (recordcount * AspNetPager1.PageSize < System.Convert.ToInt32(total)) recordcount++;
                Global.pagerbind(AspNetPager1, System.Convert.ToInt32(total), recordcount);

            }
            else
            {
                // An empty month clears the grid and pager and disables export, so selexport only
                // works after rows have been shown.
                SingleSendList.DataSource = null;
                SingleSendList.DataBind();
                AspNetPager1.RecordCount = 0;
                AspNetPager1.DataBind();
                selexport.Enabled = false;
            }
        }
        ds.Dispose();
    }
    /// <summary>
    /// 导出发送传真的清单
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void selexport_Click(object sender, EventArgs e)
    {
        int yyyyMM = 0;
        // The export reads the same hidden month as the list, so it covers what was listed, across
        // all pages.
        if (hdYYYYMM.Value != "")
        {
            yyyyMM = System.Convert.ToInt32(hdYYYYMM.Value);
        }
        try
        {
            DataSet ds = new DataSet();
            int SeqNo = SessionInfo.getSeqNo();
            string lineNum = SessionInfo.getLineNum();
            if (SessionInfo.getUserType() != 3)
            {
                ds = fax_MoreServiceBll.Get_SingleSendFaxBill_Export(SeqNo, yyyyMM);
                
            }
            else
            {
                ds = fax_MoreServiceBll.Get_SingleSendFaxBill_Export(SeqNo,lineNum,yyyyMM);
            }
            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The file name ends with the server's short date string, so its format
                    // follows the server culture.
                    MyExportFile.ExportToCSV(ds, "Single_Fax_" + System.DateTime.Now.ToShortDateString(), this.Page, 2);
                }
                else
                    ClientScript.RegisterStartupScript(this.GetType(), "export2", "<script>alert('没有任何记录，不能导出！');</script>");
            }
            else
            {
                Public.MessageBox("系统错误！");
            }
            ds.Dispose();
        }
        catch
        {
            Public.MessageBox("程序出错！");
        }
        finally
        {
        }
    }
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        SingleSendBoxBind(0);
    }
    protected void SingleSendList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=''");
            e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor='#F8D7E7'");
        }
    }
    /// <summary>
    /// 获取传入的参数
    /// </summary>
    private void getRequestQuery()
    {
        if (Request.QueryString["yyyyMM"] != null
            && Request.QueryString["yyyyMM"].ToString() != "")
        {
            string yyyyMM = Request.QueryString["yyyyMM"].ToString();
            // Dashes are removed so the value parses with Convert.ToInt32 in SingleSendBoxBind;
            // anything non-numeric left over makes that parse throw.
            hdYYYYMM.Value = yyyyMM.Replace("-", "").ToString();
        }
    }
}

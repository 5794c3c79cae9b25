/*
 * Shows one page of detail rows for a group fax batch in a paged grid. The batch is the first
 * comma-separated part of the BatchNo query string. Page_Load binds page one on the first request
 * and asks the business layer to count the rows as well. Later pager clicks call PageInit(0),
 * which skips the count and reads the total back from the hdTotalRows hidden field saved by that
 * first call.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common.Logging;
using Wuqi.Webdiyer;
using Fax.BLL;
using Fax.Model;

public class SendFax_GroupSendFaxDetailE : System.Web.UI.Page
{
    protected HtmlHead Head1;
    protected HtmlForm form1;
    protected GridView GroupSendDetailList;
    protected Literal TipDiv;
    protected AspNetPager AspNetPager1;
    protected HiddenField hdTotalRows;

    /// <summary>
    /// Sent as the IsDelete filter of the query; nothing in this class changes it from 0.
    /// </summary>
    int IsDelete = 0;
    protected string msg = "";
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            PageInit(1);
        }
    }

    /// <summary>
    /// With isTotal 1 the query also returns the total row count, which is saved in hdTotalRows.
    /// With 0 the saved total is reused, so paging keeps the right page count without recounting.
    /// </summary>
    private void PageInit(int isTotal)
    {
        SendBox_Sing_GroupBl bll = new SendBox_Sing_GroupBl();
        SingleGroupSendData pagedata = new SingleGroupSendData();
        pagedata.IAppCode = "";
        pagedata.IsDelete = IsDelete;
        pagedata.SeqNo = SessionInfo.getSeqNo();
        pagedata.Linenum = SessionInfo.getLineNum();
        pagedata.PageSize = AspNetPager1.PageSize;
        pagedata.PageIndex = AspNetPager1.CurrentPageIndex;

        pagedata.IsTotal = isTotal;


        //获取明细记录
        string tmp = Request.QueryString["BatchNo"].ToString();
        // Only the text before the first comma is used as the batch number, e.g. "B12,3" gives
        // "B12".
        string[] str = tmp.Split(',');
        pagedata.BatchNo = str[0].ToString();

        int lRowcount = 0;
        System.Data.DataTable dt = bll.GetSendGroup_Fax_Num_Detail_E(pagedata, ref lRowcount);
        if (isTotal == 1)
        {
            hdTotalRows.Value = lRowcount.ToString();
        }
        else 
        {
            lRowcount = Convert.ToInt32(hdTotalRows.Value);
        }
        if (dt != null)
        {
            if (dt.Rows.Count > 0)
            {
                Public.BindGridViewDt(GroupSendDetailList, dt);
                // The page count rounds up. With 45 rows and a page size of 20, 45/20 gives 2, and
                // 2*20 = 40 < 45, so it becomes 3.
                int lcount = Convert.ToInt32(lRowcount) / AspNetPager1.PageSize;
                if (lcount * AspNetPager1.PageSize < Convert.ToInt32(lRowcount))
                    lcount++;
                Global.pagerbind(AspNetPager1, Convert.ToInt32(lRowcount), lcount);
            }
            else
            {
                GroupSendDetailList.DataSource = null;
                GroupSendDetailList.DataBind();
                AspNetPager1.RecordCount = 0;
                AspNetPager1.DataBind();
                msg = "<div align=\"center\">没有任何记录！</div>";
                TipDiv.Text = "没有任何记录！";
            }
        }
        else
        {
            // A null table sets only msg; TipDiv and the grid are left as they were.
            msg = "<div align=\"center\">程序执行超时，请刷新重新加载！</div>";
        }
        if (dt != null)
            dt.Dispose();
    }

    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        PageInit(0);
    }
}

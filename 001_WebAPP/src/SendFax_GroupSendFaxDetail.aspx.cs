/*
 * Shows the detail rows of one group-send fax batch in a paged grid, either as the outbox view or
 * as the trash view. Page_Load reads IsDelete from the query string on every request and sets the
 * back link and hdIsDelete from it. PageInit then queries SendBox_Sing_GroupBl for one page of the
 * batch and stores the total in hdTotalRows so that page changes can reuse it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Fax.BLL;
using Fax.Model;
using Wuqi.Webdiyer;

public partial class SendFax_GroupSendFaxDetail : BasePage
{
    #region 变量声明
    public string returnback = "";
    private int IsDelete = 0;
    protected string msg = "";
    #endregion

    #region 页面装载
    /// <summary>
    /// 页面装载
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //获取传入是否删除的参数
        try
        {
            // A missing or non-numeric IsDelete makes int.Parse throw, so the value falls back to
            // 0 and the outbox title.
            IsDelete = int.Parse(Request.QueryString["IsDelete"]);
        }
        catch
        {
            IsDelete = 0;
        }

        //根据是否删除给返回按钮和列表标题赋值
        if (IsDelete == 1)
        {
            returnback = "<a id=\"A1\" href=\"#\" ID=\"goback\">返回</a>&nbsp;(垃圾箱--群发)";
        }
        else
        {
            returnback = "<a id=\"A1\" href=\"#\" ID=\"goback\">返回</a>&nbsp;(发件箱--群发)";
        }


        hdIsDelete.Value = IsDelete.ToString();

        if (!IsPostBack)
        {


            PageInit(1);
        }
    }
    #endregion

    #region 页面初始化
    /// <summary>
    /// 页面初始化
    /// </summary>
    private void PageInit(int isTotal)
    {
        int Pagecount;
        SendBox_Sing_GroupBl send = new SendBox_Sing_GroupBl();
        SingleGroupSendData data = new SingleGroupSendData();
        data.IAppCode = "";
        data.IsDelete = IsDelete;
        data.SeqNo = SessionInfo.getSeqNo();
        data.Sts = 0;
        data.PageSize = AspNetPager1.PageSize;
        data.PageIndex = AspNetPager1.CurrentPageIndex;
        data.IsTotal = isTotal;
        // The BatchNo query value must be present. When it lists several comma-separated batches,
        // only the first is queried, so "x,y" queries x.
        string BatchNos = Request.QueryString["BatchNo"].ToString();
        string[] BatchNo = BatchNos.Split(',');
        data.BatchNo = BatchNo[0].ToString();
        int total = 0;
        DataTable dt = send.GetSendGroup_Fax_Num_Detail(data, out total);

        // isTotal 1 saves the new count; paging passes 0 and reads back the saved count.
        if (isTotal == 1)
        {
            hdTotalRows.Value = total.ToString();
        }
        else
        {
            total = Convert.ToInt32(hdTotalRows.Value);
        }

        if (dt != null)
        {
            if (dt.Rows.Count > 0)
            {
                Public.BindGridViewDt(GroupSendDetailList, dt);
                Pagecount = Convert.ToInt32(total) / AspNetPager1.PageSize;
                // Rounds up as in the other lists: 45 records at 20 per page give 3 pages.
                if (Pagecount * AspNetPager1.PageSize < Convert.ToInt32(total))
                    Pagecount++;
                Global.pagerbind(AspNetPager1, Convert.ToInt32(total), Pagecount);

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
            // A null table only sets msg; the grid and pager keep whatever they showed before.
            msg = "<div align=\"center\">程序执行超时，请刷新重新加载！</div>";
        }

        if (dt != null)
        {
            dt.Dispose();
        }

    }
    #endregion
    #region 翻页
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        PageInit(0);
    }
    #endregion

   
}

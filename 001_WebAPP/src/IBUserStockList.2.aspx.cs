/*
 * Shows the current user's records for one month as a paged repeater list. Every route in (first
 * visit, page change, search click, month change) calls getData. getData reads the selected month
 * from the dropdown and turns it into a start and end time. It then asks ExtensionUser for one
 * page of rows plus the total row count, and rebinds the repeater and the pager. Users of type 4
 * whose account flag is -1 get the empty-list message instead of a query.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Fax.Model;
using Fax.BLL;

public partial class MoreService_IBUserStockList : BasePage
{
    Fax.BLL.ExtensionUser extensionUser = new Fax.BLL.ExtensionUser();

    public string appcode = "";
    public string UserName = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The dropdown must be filled before getData runs, because getData parses its
            // SelectedValue.
            Global.BindDropDownList(ddl_dateSpan, 0);
            getData();
        }
    }

    /// <summary>
    /// 换页
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        getData();
    }

    //获取数据并绑定
    private void getData()
    {
        Fax_ParameterInf parameter = extensionUser.get_Fax_Parameter_Model(SessionInfo.getSeqNo());
        // With no parameter record, nothing is bound and no message is set.
        if (parameter == null) return;
        int account = parameter.AccountFlag;

        if (SessionInfo.getUserType() == 4 && account == -1)
        {
            lt_notes.Text = "当前没有任何记录！  ";
            return;
        }

        //根据下拉列表选择时间段
        string strBtime, strEtime;
        // The selected value holds the year in its first four characters and the month in the next
        // two.
        int year = Convert.ToInt32(ddl_dateSpan.SelectedValue.Substring(0, 4));
        int month = Convert.ToInt32(ddl_dateSpan.SelectedValue.Substring(4, 2));

        strBtime = year + "-" + month + "-01 00:00:00";
        DateTime d = new DateTime(year, month, 1);
        DateTime d2 = d.AddMonths(1);
        // Subtracting one tick from the next month's first instant makes the range end at the last
        // moment of the selected month.
        d2 = d2.Subtract(new TimeSpan(1));
        strEtime = d2.ToString();

        int seqNo = SessionInfo.getSeqNo1();
        int totalRows = 0;
        int pageCount = 0;

        DataSet ds = extensionUser.GetClientCostRechargeList(seqNo, "50", strBtime, strEtime, AspNetPager1.PageSize, AspNetPager1.CurrentPageIndex, 1,out totalRows);
        if (ds != null)
        {
            UserName = SessionInfo.getUseraccount();
            Rpt_UserStockList.DataSource = ds;
            Rpt_UserStockList.DataBind();

            // The count is rounded up. For example, 45 rows with a page size of 20 give 45/20 = 2,
            // and since 0 < 40 < 45 the count becomes 3.
            pageCount = totalRows / AspNetPager1.PageSize;
            if (0 < pageCount * AspNetPager1.PageSize && pageCount * AspNetPager1.PageSize < totalRows)
            {
                pageCount = pageCount + 1;
            }
            Global.pagerbind(AspNetPager1, totalRows, pageCount);
            lt_notes.Text = "";
        }
        else
        {
            lt_notes.Text = "当前没有任何记录！  ";
            Global.pagerbind(AspNetPager1, 0, 0);
            Rpt_UserStockList.DataSource = null;
            Rpt_UserStockList.DataBind();
           
        }
    }

    /// <summary>
    /// 查找点击事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_Search_Click(object sender, EventArgs e)
    {
        getData();
    }

    protected void ddl_dateSpan_SelectedIndexChanged(object sender, EventArgs e)
    {
        getData();
    }
}

/*
 * Shows the logged-in user's stock records in a paged grid for the month chosen in
 * DropDownListYear. getData reads the year and month from the selected value and asks
 * ExtensionUser for one page. It keeps the total in hdTotalRows so page changes can reuse it, and
 * writes a status text into Output.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using Wuqi.Webdiyer;
using Fax.BLL;

public partial class MoreService_IBUserStockList_old : BasePage
{
    public string Output = "";
    public string appcode = "";
    public string UserName = "";

    Fax.BLL.ExtensionUser extensionUser = new Fax.BLL.ExtensionUser();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Global.BindDropDownList(DropDownListYear, 0);
            getData(1);
        }
    }

    #region GridView绑定事件
    /// <summary>
    /// GridView绑定事件
    /// </summary>
    protected void GridViewUserStockList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=''");
            e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor='#F8F7F7'");
        }
    }
    #endregion

    #region 翻页
    /// <summary>
    /// 翻页
    /// </summary>
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        getData(0);
    }
    #endregion

	/// <summary>
	/// Passing 1 recounts the total for the new month; the current page index is not reset here.
	/// </summary>
	protected void DropDownListYear_SelectedIndexChanged(object sender, EventArgs e)
    {
        getData(1);
    }

    #region 查询数据
    /// <summary>
    /// 查询数据
    /// </summary>
    private void getData(int isTotal)
    {
        // Any exception in parsing, querying or binding is caught below and only sets Output to
        // the failure text, leaving the grid as it was.
        try
        {
            int seqNO = SessionInfo.getSeqNo();
            // The selected value is read as four year digits followed by two month digits, so
            // "201405" gives year 2014 and month 5. A shorter or non-numeric value throws and ends
            // in the failure text.
            int Year = Convert.ToInt32(DropDownListYear.SelectedValue.Substring(0,4));;
            int month = Convert.ToInt32(DropDownListYear.SelectedValue.Substring(4,2));
            int Total = 0;
            int pageCount = 0;

            DataSet ds = extensionUser.GetIB_UserStockList(seqNO, month, Year, Convert.ToInt32(AspNetPager1.PageSize), Convert.ToInt32(AspNetPager1.CurrentPageIndex), isTotal, out Total);

            if (isTotal == 1)
            {
                hdTotalRows.Value = Total.ToString();
            }
            else
            {
                Total = Convert.ToInt32(hdTotalRows.Value);
            }

            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    Output = "以下是您查询的记录：  ";
                    //绑定gridview用户信息列表
                    UserName = SessionInfo.getUseraccount();
                    Public.BindGridView(GridViewUserStockList, ds);

                    pageCount = Total / AspNetPager1.PageSize;
                    // Rounds up: Total 45 with PageSize 20 gives 2, and 40 lies between 0 and 45,
                    // so pageCount becomes 3; a Total of 40 stays at 2.
                    if (0 < pageCount * AspNetPager1.PageSize && pageCount * AspNetPager1.PageSize < Total)
                        pageCount++;

                    //重新设置分页控件属性
                    Global.pagerbind(AspNetPager1, Total, pageCount);
                }
                else
                {
                    Output = "当前没有任何记录！  ";
                    Global.pagerbind(AspNetPager1, 0, 0);
                    GridViewUserStockList.DataSource = null;
                    GridViewUserStockList.DataBind();
                }
            }
        }
        catch
        { Output = "查询失败！  "; }
    }
    #endregion
}

/*
 * Shows a paged list of stock records for one extension user, chosen by the seqNo query-string
 * value and filtered by a month and year picked from two drop-down lists. Page_Load fills the
 * lists only on the first request. Then, on every request with a usable seqNo, it calls getData,
 * which checks that the user belongs to the session's company, fetches one page of rows and binds
 * both the grid and the AspNetPager. Moving through the pager calls getData again with the new
 * page index, and Output carries a status message for the page.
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

public partial class Extension_IBUserStockList : BasePage
{
    public string Output = "";
    private Fax.BLL.ExtensionUser extensionUser = new Fax.BLL.ExtensionUser();
    /// <summary>
    /// The drop-downs are filled only on the first load so postbacks keep the user's month and
    /// year; on a postback the posted selections are already applied when Page_Load runs, so
    /// getData sees the new choice.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            getDropDownListInit();
        }
        string seqNo = Request.QueryString["seqNo"].ToString();
        int month = Convert.ToInt32(DropDownListMonth.SelectedValue);
        int year = Convert.ToInt32(DropDownListYear.SelectedValue);
        if (seqNo != "0" && seqNo != "")
        {
            getData();
        }
        

    }

    protected void GridViewUserStockList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Only data rows get the hover highlight; header and footer rows are left alone.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=''");
            e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor='#aaeeff'");
        }
    }
    private void getDropDownListInit()
    {
        DropDownListMonth.Items.Clear();
        for (int i = 1; i < 13; i++)
        {
            ListItem li = new ListItem();
            li.Text = i.ToString();
            li.Value = i.ToString();
            DropDownListMonth.Items.Add(li);
        }

        DropDownListMonth.Items[DateTime.Now.Month - 1].Selected = true;
        DropDownListYear.Items.Clear();
        // Years run from 2008 to the later of 2019 and the current year, so the current year is
        // always in the list and its index is the year minus 2008, which the selection below
        // relies on.
        for (int i = 2008; i < Math.Max(2020, DateTime.Now.Year + 1); i++)
        {
            ListItem li = new ListItem();
            li.Text = i.ToString();
            li.Value = i.ToString();
            DropDownListYear.Items.Add(li);
        }
        DropDownListYear.Items[DateTime.Now.Year - 2008].Selected = true;

    }
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        getData();
    }
    protected void DropDownListMonth_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    protected void DropDownListYear_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    private void getData()
    {
        string seqNo = Request.QueryString["seqNo"].ToString();
        int month = Convert.ToInt32(DropDownListMonth.SelectedValue);
        int year = Convert.ToInt32(DropDownListYear.SelectedValue);
        // Stops without touching the grid when the seqNo has no extension record for the session's
        // company.
        if (extensionUser.GetExtensionModel(Convert.ToInt32(seqNo), SessionInfo.getCompID()).Tables[0].Rows.Count == 0)
        {
            return;
        }

        int totalRows = 0;
        int getType = 1;
        int pageCount = 0;

        DataSet ds = extensionUser.GetIB_UserStockList(Convert.ToInt32(seqNo), month, year, Convert.ToInt32(AspNetPager1.PageSize), Convert.ToInt32(AspNetPager1.CurrentPageIndex), getType, ref totalRows);
        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                Output = "以下是您查询的记录：  ";
                Public.BindGridView(GridViewUserStockList, ds);

                // Rounds the page count up when rows spill past full pages: 25 rows at 10 per page
                // gives 2, and since 20 is below 25 it becomes 3.
                pageCount = totalRows / AspNetPager1.PageSize;
                if (0 < pageCount * AspNetPager1.PageSize && pageCount * AspNetPager1.PageSize < totalRows)
                {
                    pageCount = pageCount + 1;
                }

                Global.pagerbind(AspNetPager1, totalRows, pageCount);
            }
            else
            {
                Output = "当前没有任何记录！  ";
                Global.pagerbind(AspNetPager1, 0, 0);
                this.GridViewUserStockList.DataSource = null;
                this.GridViewUserStockList.DataBind();
            }
        }
    }
}

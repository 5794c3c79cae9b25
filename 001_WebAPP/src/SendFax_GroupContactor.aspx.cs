/*
 * Shows one address-book group's members in a paged grid, with a drop-down to switch groups. Each
 * request copies the session's sessionID and sessionKey into fields, and every
 * AddressBook.GetAddressInfo call passes them on. InitPage runs only on the first load. After
 * that, the pager and the group list each fetch one page and hand it to PageBind.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using log4net;

public partial class SendFax_GroupContactor : System.Web.UI.Page
{
    private static readonly ILog log = LogManager.GetLogger("FileDefault");
    /// <summary>
    /// These tables and totalRows live for one request; each GetAddressInfo call fills totalRows
    /// through its out parameter before PageBind reads it.
    /// </summary>
    private DataTable dtGroup = null;
    private DataTable dtPerson = null;
    private AddressBook addr = new AddressBook();
    private int totalRows = 0;
    private string SessionID = "";
    private string SessionKey = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        SessionID = Session["sessionID"].ToString();
        SessionKey = Session["sessionKey"].ToString();
        if (!IsPostBack)
        {
            try
            {
                InitPage();
            }
            catch (Exception ex)
            {
                log.Error("通讯录异常：" + ex.ToString());
            }
        }
    }
    private void InitPage()
    {
        // Fetches up to 1000 groups starting at row 1 with group id -1, then selects the first
        // group so that its id can be parsed for the member query.
        dtGroup = addr.GetAddressInfo("application/yt-addrCode-getSGroup", 1, 1000, "0", "", -1, out totalRows, SessionID, SessionKey);
        ddlGroup.DataTextField = "GroupName";
        ddlGroup.DataValueField = "GroupID";
        ddlGroup.DataSource = dtGroup.DefaultView;
        ddlGroup.DataBind();
        ddlGroup.SelectedIndex = 0;

        dtPerson = addr.GetAddressInfo("application/yt-addrCode-getSGroupDetail", 1, AspNetPager1.PageSize, "0", "", int.Parse(ddlGroup.SelectedValue), out totalRows, SessionID, SessionKey);
        PageBind(dtPerson, totalRows);
    }
    private void PageBind(DataTable dt, int totalRows)
    {
        // A null or empty table clears the grid, sets the record count to 0 and shows the
        // no-records message; otherwise the info text shows the total, the page count and the
        // current page.
        if (dt != null && dt.Rows.Count > 0)
        {
            gvGroupList.DataSource = dt.DefaultView;
            gvGroupList.DataBind();
            AspNetPager1.RecordCount = Convert.ToInt32(totalRows);//只在初始化时设置
            AspNetPager1.CustomInfoHTML = "记录总数：<font color=\"blue\"><b>" + AspNetPager1.RecordCount.ToString() + "</b></font>";
            AspNetPager1.CustomInfoHTML += " 总页数：<font color=\"blue\"><b>" + AspNetPager1.PageCount.ToString() + "</b></font>";
            AspNetPager1.CustomInfoHTML += " 当前页：<font color=\"red\"><b>" + AspNetPager1.CurrentPageIndex.ToString() + "</b></font>";
            TipDiv.Text = "";//记录一定有，所以隐藏提示文字！！！
        }
        else
        {
            gvGroupList.DataSource = null;
            gvGroupList.DataBind();
            AspNetPager1.RecordCount = 0;
            AspNetPager1.DataBind();
            TipDiv.Text = "没有任何传真号码记录！";
        }
    }

    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        // The second argument is the 1-based first row of the page: page size 10 on page 3 gives
        // 10 * (3 - 1) + 1 = 21.
        dtPerson = addr.GetAddressInfo("application/yt-addrCode-getSGroupDetail", AspNetPager1.PageSize * (AspNetPager1.CurrentPageIndex - 1) + 1, AspNetPager1.PageSize, "0", "", int.Parse(ddlGroup.SelectedValue), out totalRows, SessionID, SessionKey);
        PageBind(dtPerson, totalRows);
    }
    protected void ddlGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The pager is reset to page 1 before the query, so the start row becomes 1 for the newly
        // chosen group.
        AspNetPager1.CurrentPageIndex = 1;
        dtPerson = addr.GetAddressInfo("application/yt-addrCode-getSGroupDetail", AspNetPager1.PageSize * (AspNetPager1.CurrentPageIndex - 1) + 1, AspNetPager1.PageSize, "0", "", int.Parse(ddlGroup.SelectedValue), out totalRows, SessionID, SessionKey);
        PageBind(dtPerson, totalRows);
    }
}

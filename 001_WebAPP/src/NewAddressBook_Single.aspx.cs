/*
 * Shows the current user's contacts as a searchable, paged list. Page_Load reads the company and
 * user numbers from the session on every request and binds page 1 only on the first visit. A
 * search rebinds page 1; a pager change passes 0, which bindSingleList reads as "take the pager's
 * current page". Each bind sends the search type, the trimmed search text and the page size to the
 * data layer, which returns one page of rows and reports the total match count through a ref
 * argument.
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
using Fax.Model;
using Fax.BLL;
using Fax.SQLServerDAL;
using com.renravex.user;
using Wuqi.Webdiyer;



public partial class SendFax_NewAddressBook_Single : BasePage
{
    protected string searchContent;
    protected int compID = 0;
    protected int seqNo = 0;
    protected int searchType = 0;
    protected DataSet ds = null;
    protected string Msg = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        
        compID = SessionInfo.getCompID1();
        seqNo = SessionInfo.getSeqNo1();
        if (!IsPostBack)
        {
            bindSingleList(1);
        }
    }

    public void bindSingleList(int currentPageIndex)
    {
        searchType = Convert.ToInt32(ddlsearchType.SelectedValue);
        searchContent = txtSearch.Value.Trim();
        if (currentPageIndex == 0)
        {
            currentPageIndex = AspNetPager1.CurrentPageIndex;
        }
        int count = 0;
        try
        {
            // count receives the total number of matches across all pages, not the rows in ds, and
            // it sets the pager's RecordCount only when rows come back.
            ds = Fax_SingleSend_Addr.GetContractorList(seqNo, compID, searchType, searchContent, currentPageIndex, AspNetPager1.PageSize, ref count);
            
            if (ds != null)
            {
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    DataListSingle.DataSource = ds;
                    DataListSingle.DataKeyField = "ContactorID";
                    DataListSingle.DataBind();

                    AspNetPager1.RecordCount = count;
                }
                else
                {
                    // An empty result unbinds the list and sets the pager to zero records, so no
                    // page links stay from an earlier search; Msg then holds the empty-list text.
                    DataListSingle.DataSource = null;
                    DataListSingle.DataBind();
                    AspNetPager1.RecordCount = 0;
                    AspNetPager1.DataBind(); 
                    ds.Clear();
                    Msg = "没有任何成员！";
                }
            }
            else
            {
                Msg = "程序出现异常！";
            }

        }
        catch (Exception ex)
        {
            // Any exception is written into the response and not rethrown, so the page still
            // renders.
            Response.Write(ex);
        }
    }

    protected void btnSearch_ServerClick(object sender, EventArgs e)
    {
        bindSingleList(1);
    }
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        bindSingleList(0);
    }
}

/*
 * Backs a paged list of received faxes. Searches, flag filters, refreshes and page changes all go
 * through GetAll, which reads the filter controls, builds an HTML summary of the active filters
 * into DIVTIP, maps the read-state flag in hidtype to a number and asks Fax_Recv_BillBl for one
 * page of rows. The hidden field hdTotalRows carries the matching record count between postbacks,
 * so a call with isTotal 1 must store it before any page change with isTotal 0 reads it back.
 * exportexcel_Click reads the same filters and maps the flag the same way, then exports the result
 * as CSV. Session values give the app code, sequence number and line number for both queries.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using Fax.BLL;

public partial class ReceiveBox_ReceiveFaxListP : BasePage
{
    protected string msg = "";
    /// <summary>
    /// Nothing in this class changes this value, so both the list query and the export query
    /// receive 0.
    /// </summary>
    private int IsDelete = 0;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers these types with AjaxPro so that page script can call their methods.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ReceiveFaxAjax));
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Global));
        AjaxPro.Utility.RegisterTypeForAjax(typeof(PublicAjax));
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        // On the first load an empty type leaves hidtype unchanged, and 1 asks for a fresh total
        // count.
        if (!this.Page.IsPostBack)
        {
            GetAll("",1);
        }
    }
    protected void btnGetflag_Click(object sender, CommandEventArgs e)
    {
        // The button's CommandName is the flag key that GetAll stores in hidtype, such as "all",
        // "noread" or "read".
        string type = e.CommandName;
        // The flag changes the result set, so paging restarts at page 1 before the count is
        // redone.
        AspNetPager1.CurrentPageIndex = 1;
        GetAll(type, 1);
    }
    protected void HistoryList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=''");
            e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor='#F8F7F7'");
            // Needs at least eight cells in each data row, or the index throws.
            e.Row.Cells[7].ToolTip = "点击可进行查看";
        }
    }
    protected void HistoryList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "updown")
        {
            string argmentid = e.CommandArgument.ToString();
            // The command argument is trimmed before it is passed on.
            BrowseFile(argmentid.Trim());
        }

    }
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        // Passes 0 so the stored hdTotalRows count is reused instead of counting again on each
        // page turn.
        GetAll(hidtype.Value, 0);
    }
    protected void resf_Click(object sender,EventArgs e)
    {
        // Keeps the current page index but recounts, because matching records may have been added
        // or changed.
        GetAll(hidtype.Value, 1);
    }
    protected void searchbut_Click(object sender,EventArgs e)
    {
        // New filters can shrink the result, so the pager goes back to page 1 before the recount.
        AspNetPager1.CurrentPageIndex = 1;

        GetAll(hidtype.Value, 1);
    }
    /// <summary>
    /// 导出到excel
    /// </summary>
    protected void exportexcel_Click(object sender, EventArgs e)
    {
        Fax_Recv_BillBl bl = new Fax_Recv_BillBl();
        string selTimevalue = selTime.SelectedItem.Value;
        string beginTime = "";
        if (txtBeginTime.Value.Trim() != "")
        {
            beginTime = txtBeginTime.Value.Trim();
        }
        string endTime = "";
        if (txtEndTime.Value.Trim() != "")
        {
            endTime = txtEndTime.Value.Trim();
        }
        string SubjectInfo = "";
        if (txtSub.Text.Trim() != "")
        {
            SubjectInfo = txtSub.Text.Trim();
        }
        string FaxNum = "";
        if (txtFax.Text.Trim() != "")
        {
            FaxNum = txtFax.Text.Trim();
        }
        string strAutoNo = "";
        if (txtExtention.Text.Trim() != "")
        {
            strAutoNo = txtExtention.Text.Trim();
        }
        string strAccount = "";
        if (txtUserAcount.Text.Trim() != "")
        {
            strAccount = txtUserAcount.Text.Trim();
        }
        string appCode = SessionInfo.getAppCode();
        int SeqNo =SessionInfo.getSeqNo();
        string LineNum = SessionInfo.getLineNum();
        string type="";
        // Same mapping as in GetAll: "all" and any unknown value become -1, "noread" becomes 0 and
        // "read" becomes 1.
        if (hidtype.Value.Equals("all"))
        {
            type = "-1";
        }
        else if (hidtype.Value.Equals("noread"))
        {
            type = "0";
        }
        else if (hidtype.Value.Equals("read"))
        {
            type = "1";
        }
        else
            type = "-1";
        // If selTime's value is not numeric, int.Parse throws here. So does a DataSet with no
        // tables. Either error is only logged, and the user sees no message.
        try
        {
            DataSet Myds = bl.GetRecv_Fax_Num_Excel_E(appCode, SeqNo,LineNum, FaxNum, int.Parse(selTimevalue), beginTime, endTime,strAutoNo, strAccount,SubjectInfo, int.Parse(type), IsDelete);
            if (Myds!= null)
            {
                if (Myds.Tables[0].Rows.Count > 0)
                {
                     // Exports every matching row rather than one page, because this query takes
                     // no page size or page index.
                     MyExportFile.ExportToCSV(Myds, "Recv_" + DateTime.Now.ToShortDateString(), this.Page, 1);
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "export2", "<script>alert('没有任何记录，不能导出！');</script>");
                }
            }
            else
            {
                Public.MessageBox("系统错误！");
            }
            if (Myds != null)
            {
                // Releases the DataSet once the export or the alert has been handled.
                Myds.Dispose();
            }
        }
        catch (Exception ex)
        {
            BasePage.log.Error("", ex);
        }
        finally
        {
            bl = null;
        }
    }

    protected void GetAll(string type, int isTotal)
    {
        // An empty type keeps the flag from earlier postbacks, so paging and refresh keep the same
        // filter.
        if (type != "")
        {
            hidtype.Value = type;
        }
        DIVTIP.Text = "";
        // Any non-empty text filter, or a time choice other than "4", opens the summary div.
        if (txtBeginTime.Value.Trim() != "" || txtEndTime.Value.Trim() != "" || txtFax.Text.Trim() != "" || txtSub.Text.Trim() != ""
|| txtExtention.Text.Trim() != "" || txtUserAcount.Text.Trim() != ""
            || selTime.SelectedItem.Value!="4")
        {
            DIVTIP.Text += "<div id=\"DivLookType\">当前搜索的关键词是：";
            if (selTime.SelectedItem.Value != "4")
            {

                DIVTIP.Text += "&nbsp;查看时间为：" + HttpUtility.HtmlEncode(selTime.SelectedItem.Text);
            }
            // Start and end dates are shown only when selTime is "4"; for any other choice the
            // option text is shown instead.
            if (txtBeginTime.Value.Trim() != "" && selTime.SelectedItem.Value == "4")
            {

                DIVTIP.Text += "&nbsp;起始日期为：" + HttpUtility.HtmlEncode(txtBeginTime.Value.Trim());
            }
            if (txtEndTime.Value.Trim() != "" && selTime.SelectedItem.Value == "4")
            {
                DIVTIP.Text += "&nbsp;截止日期为：" + HttpUtility.HtmlEncode(txtEndTime.Value.Trim());
            }
            if (txtSub.Text.Trim() != "")
            {
                DIVTIP.Text += "&nbsp;主题为：" + HttpUtility.HtmlEncode(txtSub.Text.Trim());
            }
            if (txtExtention.Text.Trim() != "")
            {
                DIVTIP.Text += "&nbsp;分机号为：" + HttpUtility.HtmlEncode(txtExtention.Text.Trim());
            }
            if (txtUserAcount.Text.Trim() != "")
            {
                DIVTIP.Text += "&nbsp;用户账号为：" + HttpUtility.HtmlEncode(txtUserAcount.Text.Trim());
            }
            if (txtFax.Text.Trim() != "")
            {
                DIVTIP.Text += "&nbsp;传真号为：" + HttpUtility.HtmlEncode(txtFax.Text.Trim());
            }
        }
        // With no flag set, the div is closed here; otherwise the flag text below appends the
        // closing tag.
        if (DIVTIP.Text != "" && hidtype.Value == "")
        {
            DIVTIP.Text += @"</div>";
        }
        // A flag with no text filters still needs the div opened before its label is added.
        if (DIVTIP.Text == "" && hidtype.Value != "")
        {
            DIVTIP.Text = @"<div id=""DivLookType"">";
        }
        if (hidtype.Value.Equals("all"))
        {
            DIVTIP.Text += "&nbsp;&nbsp;当前查看的标记是：全部</div>";
        }
        else if (hidtype.Value.Equals("noread"))
        {
            DIVTIP.Text += "&nbsp;&nbsp;当前查看的标记是：未读</div>";
        }
        else if (hidtype.Value.Equals("read"))
        {
            DIVTIP.Text += "&nbsp;&nbsp;当前查看的标记是：已读</div>";
        }

        int pageCnt = 0;
        Fax_Recv_BillBl bl = new Fax_Recv_BillBl();
        string selTimevalue = selTime.SelectedItem.Value;
        string beginTime = "";
        if (txtBeginTime.Value.Trim() != "")
        {
            beginTime = txtBeginTime.Value.Trim();
        }
        string endTime = "";
        if (txtEndTime.Value.Trim() != "")
        {
            endTime = txtEndTime.Value.Trim();
        }
        string SubjectInfo = "";
        if (txtSub.Text.Trim() != "")
        {
            SubjectInfo = txtSub.Text.Trim();
        }
        string AutoNoInfo = "";
        if (txtExtention.Text.Trim() != "")
        {
            AutoNoInfo = txtExtention.Text.Trim();
        }
        string FaxNum = "";
        if (txtFax.Text.Trim() != "")
        {
            FaxNum = txtFax.Text.Trim();
        }
        string AccountInfo = "";
        if (txtUserAcount.Text.Trim() != "")
        {
            AccountInfo = txtUserAcount.Text.Trim();
        }
        int RecordCnt = 0;

        string appCode = SessionInfo.getAppCode();
        int SeqNo = SessionInfo.getSeqNo();
        string LineNum = SessionInfo.getLineNum();
        string faxType = "";
        if (hidtype.Value.Equals("all"))
        {
            faxType = "-1";
        }
        else if (hidtype.Value.Equals("noread"))
        {
            faxType = "0";
        }
        else if (hidtype.Value.Equals("read"))
        {
            faxType = "1";
        }
        else 
            faxType = "-1"; 
        DataSet myDs = bl.GetRecvFaxE(appCode, SeqNo, LineNum, FaxNum, Convert.ToInt32(selTimevalue), beginTime, endTime,  AutoNoInfo, AccountInfo, SubjectInfo,
            Convert.ToInt32(faxType), IsDelete, Convert.ToInt32(AspNetPager1.PageSize), Convert.ToInt32(AspNetPager1.CurrentPageIndex), isTotal, ref RecordCnt);

        // With isTotal 1 the service returns the count through RecordCnt and it is saved; with 0
        // the saved hdTotalRows value is used.
        if (isTotal == 1)//如果符合条件条数发生变化 把返回值赋给隐藏字段，并用于前台控制提示
        {
            hdTotalRows.Value = RecordCnt.ToString();
        }
        else
        {
            RecordCnt = Convert.ToInt32(hdTotalRows.Value);
        }

        if (myDs != null)
        {
            if (myDs.Tables[0].Rows.Count > 0)
            {
                Public.BindGridView(RecvBoxList, myDs);
                // Integer division rounds down, and a partial last page adds one more. For
                // example, 25 records at page size 10 give 2, and since 20 < 25 this becomes 3.
                pageCnt = RecordCnt / AspNetPager1.PageSize;
                if (0 < pageCnt * AspNetPager1.PageSize && pageCnt * AspNetPager1.PageSize < RecordCnt)
                {
                    pageCnt = pageCnt + 1;
                }
                Global.pagerbind(AspNetPager1, RecordCnt, pageCnt);
            }
            else
            {
                // Clears both the grid and the pager so that rows from an earlier search are not
                // left on screen.
                RecvBoxList.DataSource = null;
                RecvBoxList.DataBind();
                AspNetPager1.RecordCount = 0;
                AspNetPager1.DataBind();
                msg = "<div align=\"center\">没有任何记录！</div>";
            }
        }
        else
        {
            // A null DataSet is reported to the user as a timeout, with a prompt to refresh.
            msg = "<div align=\"center\">程序执行超时，请刷新重新加载！</div>";
        }
    }
}

/*
 * Lists group-send fax batches for the logged-in line in a paged GridView, and exports batch
 * details to CSV. Every bind builds a SingleGroupSendData from the filter controls and pager
 * through GetPageParameter, adds session values from SessionInfo, and queries
 * SendBox_Sing_GroupBl. The total row count is fetched on the first bind, a refresh or a search
 * and is kept in the hdTotalRows hidden field, so page changes reuse it. Grid row commands show a
 * fax, browse a file or export a single batch by its batch number.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using Fax.BLL;
using Fax.Model;

public class SendFax_GroupSendFaxE : BasePage
{
    protected HtmlHead Head1;
    protected HtmlForm form1;
    protected DropDownList selectTime;
    protected TextBox subject;
    protected TextBox txtExtension;
    protected TextBox txtUserAccount;
    protected Button searchbut;
    protected Label PanelDate;
    protected HtmlInputText txtStartTime;
    protected HtmlInputText txtEndTime;
    protected LinkButton LinkButton2;
    protected LinkButton resf;
    protected DropDownList selectArea;
    protected Button selexport;
    protected GridView GroupSendList;
    protected Literal TipDiv;
    protected AspNetPager AspNetPager1;
    protected HiddenField hdTotalRows;

    /// <summary>
    /// Holds an HTML message set when a bind finds no rows or gets no table back.
    /// </summary>
    protected string msg = "";
    /// <summary>
    /// Static, so one value is shared by every instance of the page; every bind in this class
    /// passes it as the record type.
    /// </summary>
    static string Types = "allrecords";
    private int IsDelete = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every load, postbacks included, so ReceiveFaxAjax stays callable from client
        // script.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ReceiveFaxAjax));

        if (!IsPostBack)
        {
            // Only the first request binds here; postbacks rebind from their own event handlers.
            GroupSendBoxBind(Types, 1);
        }
    }

    /// <summary>
    /// isTotal 1 asks for the total row count and stores it in hdTotalRows; isTotal 0 reads the
    /// count already stored there, so a call with 0 relies on an earlier call with 1 on the same
    /// page.
    /// </summary>
    private void GroupSendBoxBind(string mytypes, int isTotal)
    {
        SendBox_Sing_GroupBl re = new SendBox_Sing_GroupBl();
        SingleGroupSendData model = GetPageParameter(isTotal);

        // GetPageParameter does not fill Linenum, so the session's line number is added here.
        model.Linenum = SessionInfo.getLineNum();

        string strTotal = "";
        int nPageCount = 0;
        DataSet ds = new DataSet();
        //如果是全部记录
        if (mytypes == "" || mytypes == null || mytypes.ToLower() == "allrecords")
        {
            TipDiv.Text = "";
            ds = re.GetGroupSendListE(model, ref strTotal);

        }
        if (isTotal == 1)
        {
            hdTotalRows.Value = strTotal.ToString();
        }
        else
        {
            strTotal = hdTotalRows.Value;
        }

        if (ds != null && ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                Public.BindGridView(GroupSendList, ds);
                // Page count is total over page size rounded up: with a total of 45 and PageSize
                // 20, 45 / 20 gives 2, 2 * 20 = 40 is below 45, so it becomes 3.
                nPageCount = Convert.ToInt32(strTotal) / AspNetPager1.PageSize;
                if (nPageCount * AspNetPager1.PageSize < Convert.ToInt32(strTotal))
                    nPageCount++;
                Global.pagerbind(AspNetPager1, Convert.ToInt32(strTotal), nPageCount);

            }
            else
            {
                // Clearing the grid and setting the pager to zero records keeps rows and page
                // links from the previous bind off the page.
                GroupSendList.DataSource = null;
                GroupSendList.DataBind();
                AspNetPager1.RecordCount = 0;
                AspNetPager1.DataBind();

                msg = "<div align=\"center\">没有任何记录！</div>";
                TipDiv.Text = "没有任何记录！";

            }
        }
        else
        {
            msg = "<div align=\"center\">程序执行超时，请刷新重新加载！</div>";
        }

        ds.Dispose();

    }
    /// <summary>
    /// Copies the date, subject, extension and account filters, the pager position and the session
    /// sequence number into a new query model; Sts and IsDelete are fixed at 0 here and callers may
    /// overwrite fields afterwards.
    /// </summary>
    protected SingleGroupSendData GetPageParameter(int isTotal)
    {
        SingleGroupSendData model = new SingleGroupSendData();
        model.BeginTime = txtStartTime.Value.Trim();
        model.EndTime = txtEndTime.Value.Trim();
        model.Subject = subject.Text.Trim();
        model.Sts = 0;
        model.Extension = txtExtension.Text.Trim();
        model.UserAccount = txtUserAccount.Text.Trim();
        model.PageSize = AspNetPager1.PageSize;
        model.PageIndex = AspNetPager1.CurrentPageIndex;
        model.SeqNo = SessionInfo.getSeqNo();
        model.IsDelete = 0;
        model.IsTotal = isTotal;
        // selectTime's selected value must parse as an integer, or Convert.ToInt32 throws.
        model.ClsID = Convert.ToInt32(this.selectTime.SelectedItem.Value);
        model.IAppCode = "";//只有万一才调用此查询的时候,需要设置应用编码为"5"
        return model;
    }

    protected void resf_Click(object sender, EventArgs e)
    {
        GroupSendBoxBind(Types, 1);
    }
    /// <summary>
    /// Exports send details for the batches whose CheckBox2 is ticked, running one query per batch
    /// number and collecting the non-empty tables into one DataSet.
    /// </summary>
    protected void selexport_Click(object sender, EventArgs e)
    {
        SendBox_Sing_GroupBl bl = new SendBox_Sing_GroupBl();
        SingleGroupSendData model = new SingleGroupSendData();
        model = GetPageParameter(0);

        string Ids = "";
        foreach (GridViewRow row in GroupSendList.Rows)
        {
            if (((CheckBox)row.FindControl("CheckBox2")).Checked)
            {
                // The batch number is read from the row's last cell, so the grid's final column
                // must hold it; each number is followed by a comma.
                Ids += row.Cells[row.Cells.Count - 1].Text.ToString().Trim() + ",";
            }
        }
        model.Linenum = SessionInfo.getLineNum();
        model.IsDelete = 0;
        model.SeqNo = SessionInfo.getSeqNo();
        // Unlike the list bind, which keeps Sts at 0, the export takes its status from selectArea.
        model.Sts = int.Parse(this.selectArea.SelectedItem.Value);
        model.ClsID = int.Parse(this.selectTime.SelectedItem.Value);

        DataSet ds = new DataSet();
        if (Ids.Length > 0)
        {
            // Dropping the trailing comma first keeps Split from yielding an empty last batch:
            // "B1,B2," becomes "B1,B2" and then {"B1","B2"}.
            string[] BatchNO = Ids.Substring(0, Ids.Length - 1).Split(',');

            for (int i = 0; i < BatchNO.Length; i++)
            {

                model.BatchNo = BatchNO[i];//发送详细信息只查询对应批次号的记录
                DataTable tables = bl.GetSendGroup_Fax_Num_Excel_E(model);
                if (tables != null)
                {
                    if (tables.Rows.Count > 0)
                    {
                        ds.Tables.Add(tables);
                    }
                }
            }
        }
        // With no ticked rows or no rows returned there are no tables and the alert is shown; the
        // 500-row limit is checked on the first table only, and above it nothing is exported and
        // no message appears.
        if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
        {
            if (ds.Tables[0].Rows.Count <= 500)
            {
                MyExportFile.ExportToCSV(ds, "Send_" + DateTime.Now.ToShortDateString(), this.Page, 2);
            }
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "export1", "<script>alert('没有任何记录，不能导出！');</script>");
        }
    }
    /// <summary>
    /// Show expects a comma-separated argument whose third field is the fax file passed to FaxShow;
    /// updown passes the whole trimmed argument to BrowseFile; Out exports one batch taken from the
    /// first field.
    /// </summary>
    protected void GroupSendList_RowCommand(object sender, GridViewCommandEventArgs e)
    {

        if (e.CommandName == "Show")
        {
            string ids = e.CommandArgument.ToString();
            string[] fields = ids.Split(',');
            string batchno = fields[0].ToString();
            string draftactfiler = fields[2].ToString();
            FaxShow(draftactfiler);
        }
        if (e.CommandName == "updown")
        {
            string faxpath = e.CommandArgument.ToString();
            BrowseFile(faxpath.Trim());
        }

        if (e.CommandName == "Out")
        {
            string ids = e.CommandArgument.ToString();
            string[] fields = ids.Split(',');
            string batchno = fields[0].ToString();
            SendBox_Sing_GroupBl bl = new SendBox_Sing_GroupBl();
            SingleGroupSendData model = new SingleGroupSendData();
            // Starts from the current filters with isTotal 0, then narrows the query to this one
            // batch.
            model = GetPageParameter(0);
            model.Linenum = SessionInfo.getLineNum();
            model.BatchNo = batchno;
            model.IsDelete = 0;
            model.SeqNo = SessionInfo.getSeqNo();
            try
            {
                DataTable tables = bl.GetSendGroup_Fax_Num_Excel_E(model);
                if (tables.Rows.Count > 0)
                {
                    DataSet ds = new DataSet();
                    ds.Tables.Add(tables);
                    // The CSV name is the batch number with "0" appended, so batch 1203 gives
                    // 12030.
                    string excelname = batchno + "0";
                    MyExportFile.ExportToCSV(ds, excelname, this.Page, 2);
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "export2", "<script>alert('没有任何记录，不能导出！');</script>");
                }

            }
            catch
            {
                // Any failure in the query or the export, including a null table reaching Rows,
                // ends here with a generic error message.
                Public.MessageBox("程序出错！");
            }
            finally
            {
            }

        }


    }
    /// <summary>
    /// Adds hover highlighting to each data row and tooltips on cells 10 and 7, so those indexes
    /// must match the grid's column order.
    /// </summary>
    protected void GroupSendList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=''");
            e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor='#F8F7F7'");
            e.Row.Cells[10].ToolTip = "点击可进行查看";
            e.Row.Cells[7].ToolTip = "成功/失败/未能发送";
            if (IsDelete == 1)
            {
                GroupSendList.Columns[12].Visible = false;
            }
        }
    }
    /// <summary>
    /// Resets the pager to index 0 before a bind that recounts the total, so a new search does not
    /// open on a page beyond its results.
    /// </summary>
    protected void searchbut_Click(object sender, EventArgs e)
    {
        AspNetPager1.CurrentPageIndex = 0;
        GroupSendBoxBind(Types, 1);
    }
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        // Rebinds with isTotal 0, reusing the total stored by the last full bind.
        GroupSendBoxBind(Types, 0);
    }

}

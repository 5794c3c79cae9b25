/*
 * Code-behind for a merchant-side page that lists group-send fax batches, pages through them and
 * exports selected batches' fax-number details to CSV. Every listing path goes through
 * GroupSendBoxBind, which builds its query from the filter controls via GetPageParameter, fills
 * the GridView and sizes the pager. The row count is kept in the hdTotalRows hidden field between
 * requests: a search or refresh asks the business layer for a fresh total, while a page change
 * reuses the stored one. Exports reuse the same filter parameters but query each batch number
 * separately through GetSendGroup_Fax_Num_Excel_E.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Fax.BLL;
using Fax.Model;
using Wuqi.Webdiyer;

/// <summary>
/// 商户端指定上海和成都的群发传真
/// </summary>
public class SendFax_GroupSendFaxE1 : BasePage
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
    /// HTML message text set for the "no records" and "timeout" cases, separate from the TipDiv
    /// literal.
    /// </summary>
    protected string msg = "";
    /// <summary>
    /// 是否已删除
    /// </summary>
    private int IsDelete = 0;

    /// <summary>
    /// Static, so it is shared by every request and user of this page type; every caller passes it
    /// as the list type.
    /// </summary>
    private static string Types = "allrecords";

    #region "Page_Load"
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registered on every request, including postbacks, so the client-side ReceiveFaxAjax
        // proxy stays available.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ReceiveFaxAjax));
        if (!IsPostBack)
        {
            // The first GET binds page data with a fresh total; postbacks rely on the event
            // handlers to rebind.
            GroupSendBoxBind(Types, 1);
        }
    }
    #endregion

    #region "GroupSendBoxBind()"
    /// <summary>
    /// 绑定列表数据
    /// </summary>
    /// <param name="mytypes"></param>
    /// <param name="isTotal"></param>
    private void GroupSendBoxBind(string mytypes, int isTotal)
    {
        SendBox_Sing_GroupBl s = new SendBox_Sing_GroupBl();
        SingleGroupSendData searchSingleBox = GetPageParameter(isTotal);
        searchSingleBox.Linenum = SessionInfo.getLineNum();
        string totalRows = "";
        int pageCout = 0;
        DataSet resultDataSet = new DataSet();
        if (mytypes == "" || mytypes == null || mytypes.ToLower() == "allrecords")
        {
            TipDiv.Text = "";
            // totalRows is filled through the ref parameter by the business layer.
            resultDataSet = s.GetGroupSendListE(searchSingleBox, ref totalRows);
        }

        // isTotal 1 stores the new total in the hidden field; isTotal 0, used when paging, reads
        // back the total kept from the last search so it is not recounted.
        if (isTotal == 1)
        {
            hdTotalRows.Value = totalRows.ToString();
        }
        else
        {
            totalRows = hdTotalRows.Value;

        }
        if (resultDataSet != null && resultDataSet.Tables.Count > 0)
        {
            if (resultDataSet.Tables[0].Rows.Count > 0)
            {
                Public.BindGridView(GroupSendList, resultDataSet);
                // Page count is rounded up, e.g. 45 rows with PageSize 20 gives 45/20 = 2, and
                // 2*20 = 40 < 45, so it becomes 3. Convert.ToInt32 throws if totalRows is empty or
                // not numeric.
                pageCout = Convert.ToInt32(totalRows) / AspNetPager1.PageSize;
                if (pageCout * AspNetPager1.PageSize < Convert.ToInt32(totalRows)) pageCout++;
                Global.pagerbind(AspNetPager1, Convert.ToInt32(totalRows), pageCout);
            }
            else
            {
                // Clears the grid and zeroes the pager so stale rows and page links from an
                // earlier search do not remain.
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
        resultDataSet.Dispose();
    }

    #endregion

    #region  "GetPageParameter"
    /// <summary>
    /// 组装查询参数
    /// </summary>
    protected SingleGroupSendData GetPageParameter(int isTotal)
    {
        SingleGroupSendData fEsg = new SingleGroupSendData();
        fEsg.BeginTime = txtStartTime.Value.Trim();
        fEsg.EndTime = txtEndTime.Value.Trim();
        fEsg.Subject = subject.Text.Trim();
        fEsg.Sts = 0;
        fEsg.Extension = txtExtension.Text.Trim();
        fEsg.UserAccount = txtUserAccount.Text.Trim();
        fEsg.PageSize = AspNetPager1.PageSize;
        fEsg.PageIndex = AspNetPager1.CurrentPageIndex;
        fEsg.SeqNo = SessionInfo.getSeqNo();
        fEsg.IsDelete = 0;
        fEsg.IsTotal = isTotal;
        // Parsed from the selected time option's value, so each option value must be an integer.
        fEsg.ClsID = Convert.ToInt32(selectTime.SelectedItem.Value);
        fEsg.IAppCode = "";
        return fEsg;
    }
    #endregion

    #region "resf_Click（刷新按钮）"
    /// <summary>
    /// 刷新form重绑
    /// </summary>
    protected void resf_Click(object sender, EventArgs e)
    {
        GroupSendBoxBind(Types, 1);
    }
    #endregion

    #region "selexport_Click(导出)"
    /// <summary>
    /// 群发详情页面点击按钮导出
    /// </summary>
    protected void selexport_Click(object sender, EventArgs e)
    {
        SendBox_Sing_GroupBl sendBoxSingleBl = new SendBox_Sing_GroupBl();
        SingleGroupSendData sg = new SingleGroupSendData();
        sg = GetPageParameter(0);
        string batchNo = "";
        foreach (GridViewRow gr in GroupSendList.Rows)
        {
            // Each row's batch number is read from its last cell, and the checked rows' numbers
            // are joined into a comma-terminated list.
            if (((CheckBox)gr.FindControl("CheckBox2")).Checked)
            {
                batchNo += gr.Cells[gr.Cells.Count - 1].Text.ToString().Trim() + ",";
            }
        }
        sg.Linenum = SessionInfo.getLineNum();
        sg.IsDelete = 0;
        sg.SeqNo = SessionInfo.getSeqNo();
        // Overrides the Sts of 0 from GetPageParameter with the area selection, which must be an
        // integer.
        sg.Sts = int.Parse(selectArea.SelectedItem.Value);
        sg.ClsID = int.Parse(selectTime.SelectedItem.Value);
        DataSet resultDataSet = new DataSet();
        if (batchNo.Length > 0)
        {
            // Drops the trailing comma before splitting, so no empty batch number is queried.
            string[] list = batchNo.Substring(0, batchNo.Length - 1).Split(',');
            for (int i = 0; i < list.Length; i++)
            {
                sg.BatchNo = list[i];
                DataTable dt = sendBoxSingleBl.GetSendGroup_Fax_Num_Excel_E(sg);
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        // Each non-empty result becomes its own table, so the CSV export receives
                        // one table per batch.
                        resultDataSet.Tables.Add(dt);
                    }
                }
            }
        }
        // Only the first table's row count is checked for both the empty test and the 500-row
        // limit. If it has more than 500 rows, neither the export nor the alert runs.
        if (resultDataSet.Tables.Count > 0 && resultDataSet.Tables[0].Rows.Count > 0)
        {
            if (!(resultDataSet.Tables[0].Rows.Count > 500))
            {
                MyExportFile.ExportToCSV(resultDataSet, "Send_" + DateTime.Now.ToShortDateString(), this.Page, 2);
            }
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "export1", "<script>alert('没有任何记录，不能导出！');</script>");
        }
    }
    #endregion
    #region "群发事件"
    /// <summary>
    /// 群发查看按钮,及下载他
    /// </summary>
    protected void GroupSendList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // CommandArgument for "Show" and "Out" is a comma-separated string: index 0 is the batch
        // number and index 2 is the fax file path passed to FaxShow.
        if (e.CommandName == "Show")
        {
            string args = e.CommandArgument.ToString();
            string[] gvs = args.Split(',');
            string batchNo = gvs[0].ToString();
            string faxUri = gvs[2].ToString();
            FaxShow(faxUri);
        }

        if (e.CommandName == "updown")
        {
            // For "updown", the whole argument is the merged file name handed to BrowseFile.
            string Merged_File_Name = e.CommandArgument.ToString();
            BrowseFile(Merged_File_Name.Trim());
        }

        if (e.CommandName == "Out")
        {
            string args = e.CommandArgument.ToString();
            string[] gvs = args.Split(',');
            string batchNo = gvs[0].ToString();
            SendBox_Sing_GroupBl sendBoxSingleBl = new SendBox_Sing_GroupBl();
            SingleGroupSendData sg = new SingleGroupSendData();
            // Single-batch export reuses the filter parameters with Sts left at 0 and ClsID taken
            // from the time selection, unlike the bulk export, which applies selectArea.
            sg = GetPageParameter(0);
            sg.Linenum = SessionInfo.getLineNum();
            sg.BatchNo = batchNo;
            sg.IsDelete = 0;
            sg.SeqNo = SessionInfo.getSeqNo();
            try
            {
                DataTable dt = sendBoxSingleBl.GetSendGroup_Fax_Num_Excel_E(sg); if (dt.Rows.Count > 0)
                {
                    DataSet ds = new DataSet();
                    ds.Tables.Add(dt);
                    // The file name is the batch number with "0" appended.
                    string FileName = batchNo + "0";
                    MyExportFile.ExportToCSV(ds, FileName, this.Page, 2);
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "export2", "<script>alert('没有任何记录，不能导出！');</script>");
                }
            }
            catch
            {
                Public.MessageBox("程序出错！");
            }
        }
    }
    #endregion

    /// <summary>
    /// 添加提示信息
    /// </summary>
    protected void GroupSendList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=''");
            e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor='#F8F7F7'");
            // Fixed column indexes: 10 is the clickable view cell and 7 shows
            // success/failure/unsent counts. Reordering the grid's columns requires updating these
            // indexes.
            e.Row.Cells[10].ToolTip = "点击可进行查看";
            e.Row.Cells[7].ToolTip = "成功/失败/未能发送";
            if (IsDelete == 1)
            {
                GroupSendList.Columns[12].Visible = false;
            }
        }
    }

    /// <summary>
    /// 查询绑定选择项
    /// </summary>
    protected void searchbut_Click(object sender, EventArgs e)
    {
        // Resets the pager position before rebinding with a fresh total, so a new search does not
        // start from the previous page index.
        AspNetPager1.CurrentPageIndex = 0;
        GroupSendBoxBind(Types, 1);
    }

    /// <summary>
    /// 单击分页控件的"转到"按钮时触发该事件
    /// </summary>
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        // Passes 0 so the stored total in hdTotalRows is reused instead of being requested again.
        GroupSendBoxBind(Types, 0);
    }
}

/*
 * Lists the session user's group-send fax batches in a paged grid and lets the user search,
 * resend, export to CSV, move to the trash or delete them, one at a time or in bulk.
 * GroupSendBoxBind is the one path that loads data. It builds query parameters with
 * GetPageParameter from the filter controls, pager and session, calls the business layer, then
 * binds the grid and pager. The IsDelete query value switches the page between the normal list and
 * the trash view, and it is passed on to the business calls. Bulk actions read the batch number
 * from the last cell of each checked row, and most actions rebind afterwards.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Configuration;
using System.Web.UI.HtmlControls;
using Fax.BLL;
using Fax.Model;

public partial class SendFax_GroupSendFax : BasePage
{
    /// <summary>
    /// Set to an HTML notice when the query returns no rows or no tables; it stays empty otherwise.
    /// </summary>
    protected string msg = "";
    /// <summary>
    /// Parsed again on every request; 1 selects the trash view, and any other number, a missing
    /// value or an unparsable value gives the normal list.
    /// </summary>
    private int IsDelete = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers ReceiveFaxAjax with AjaxPro so client script on this page can call it.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ReceiveFaxAjax));
        try
        {
            // int.Parse throws on a missing or non-numeric value, and the catch turns that into 0;
            // for example "?IsDelete=abc" gives 0.
            IsDelete = int.Parse(Request.QueryString["IsDelete"]);
        }
        catch
        {
            IsDelete = 0;
        }
        if (IsDelete == 1)
        {
            Title = "垃圾箱--群发";
            // In the trash view the bulk move-to-trash button is hidden.
            BatchToGabage.Visible = false;

        }

        // FaxVirtualPath is static on BasePage, so this default of "FaxFile" is set once and is
        // then seen by every later request.
        if (BasePage.FaxVirtualPath == null)
        {
            BasePage.FaxVirtualPath = @"FaxFile";
        }         
        // Only the first load binds here, asking for the total count; postbacks rebind from their
        // own event handlers.
        if (!IsPostBack)
        {
            GroupSendBoxBind(Types, 1);
        }
    }
    /// <summary>
    /// Static and only ever "allrecords" here, so GroupSendBoxBind always takes its query branch.
    /// </summary>
    private static string Types = "allrecords";
    private void GroupSendBoxBind(string mytypes, int isTotal)
    {
        SendBox_Sing_GroupBl myB = new SendBox_Sing_GroupBl();
        SingleGroupSendData g = GetPageParameter(isTotal);
        string totrows = "";
        int pagecount;
        DataSet ds = new DataSet();

        // Any other type leaves ds as an empty DataSet with no tables, which ends in the timeout
        // message below.
        if (mytypes == "" || mytypes == null || mytypes.ToLower() == "allrecords")
        {
            TipDiv.Text = "";
            ds = myB.GetGroupSendList(g, ref totrows);
        }
        // With isTotal 1 the total from this query is kept in hdTotalRows; a page change passes 0
        // and reuses the total stored by an earlier bind.
        if (isTotal == 1)
        {
            hdTotalRows.Value = totrows.ToString();
        }
        else
        {
            totrows = hdTotalRows.Value;
        }
        if(ds != null && ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                Public.BindGridView(GroupSendList, ds);
                // Rounds up. For example, 45 rows with a PageSize of 20 gives 45/20 = 2, and since
                // 40 < 45 the next line makes it 3.
                pagecount = Convert.ToInt32(totrows) / AspNetPager1.PageSize;
                if (pagecount * AspNetPager1.PageSize < Convert.ToInt32(totrows)) pagecount++;

                Global.pagerbind(AspNetPager1, Convert.ToInt32(totrows), pagecount);
            }
            else
            {
                // Clears both grid and pager so rows from a previous search don't remain.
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
        if (ds != null)
        {
            ds.Dispose();
        }
    }

    protected SingleGroupSendData GetPageParameter(int isTotal)
    {
        // Sts is fixed at 0, SeqNo comes from the session, and ClsID comes from the selectTime
        // dropdown.
        SingleGroupSendData g = new SingleGroupSendData();
        g.BeginTime = txtStartTime.Value.Trim();
        g.EndTime = txtEndTime.Value.Trim();
        g.Subject = subject.Text.Trim();
        g.Sts = 0;
        //根据分页控件得到 PageIndex 和 PageSize
        g.PageSize = AspNetPager1.PageSize;
        g.PageIndex = AspNetPager1.CurrentPageIndex;
        g.SeqNo = SessionInfo.getSeqNo();
        if (IsDelete == 1)
        {
            g.IsDelete = 1;
        }
        else
        {
            g.IsDelete = 0;
        }
        // Tells the query whether to also produce the total row count that GroupSendBoxBind
        // stores.
        g.IsTotal = isTotal;
        g.ClsID = Convert.ToInt32(selectTime.SelectedValue);
        return g;
    }



    protected void resf_Click(object sender, EventArgs e)
    {
        GroupSendBoxBind(Types, 1);
    }
    /// <summary>
    /// Resends every checked batch one by one, summing the records resent. The first argument is
    /// the empty Error string and ip is empty, unlike the per-row resend.
    /// </summary>
    protected void Comim_ReSend_Click(object sender, EventArgs e)
    {
        SendBox_Sing_GroupBl mybox = new SendBox_Sing_GroupBl();
        string btno = "";
        string Error = "";
        int seqno = SessionInfo.getSeqNo();
        int stype = Convert.ToInt32(selectArea.SelectedValue);
        int Eid = 0;//引用判断
        int totcount = 0;
        int Total = 0;

        // Convert.ToInt32 returns 0 when the query value is absent, but throws on non-numeric
        // text.
        IsDelete = Convert.ToInt32(Request.QueryString["IsDelete"]);

        foreach (GridViewRow gr in GroupSendList.Rows)
        {
            if (((CheckBox)gr.FindControl("CheckBox2")).Checked)
            {
                // The last cell of a row holds its batch number; each one is followed by a comma.
                btno += gr.Cells[gr.Cells.Count - 1].Text.ToString().Trim() + ",";
            }
        }

        if (btno.Length == 0)
        {
            MsgBox("批量重发失败！");
            return;
        }
        // Drops the trailing comma before splitting: "A1,B2," becomes "A1,B2" and then
        // ["A1","B2"].
        string rbatchno = btno.Substring(0, btno.Length - 1);
        string[] batchnos = rbatchno.Split(',');
        string ip = "";
        for (int i = 0; i < batchnos.Length; i++)
        {
            mybox.Batch_ReSendFax_Single(Error, batchnos[i], seqno, stype, IsDelete, ip, ref Eid, ref totcount);
            // Eid is overwritten by each call, so the check below sees only the last batch's Eid
            // while Total counts every batch.
            Total += totcount;
        }
        if (Eid == 0 && Total > 0)
        {
            MsgBox("批量重发成功" + Total + "条记录！");
        }
        else
        {
            MsgBox("批量重发失败！");
        }
    }


    /// <summary>
    /// Exports the checked batches into one CSV. Each batch's table is added to one DataSet, with
    /// Sts taken from selectArea.
    /// </summary>
    protected void selexport_Click(object sender, EventArgs e)
    {
        string tiname = "";//选中过的组
        foreach (GridViewRow gr in GroupSendList.Rows)
        {
            if (((CheckBox)gr.FindControl("CheckBox2")).Checked)
            {
                tiname += gr.Cells[gr.Cells.Count - 1].Text.ToString().Trim() + ",";
            }
        }

        SendBox_Sing_GroupBl mybl = new SendBox_Sing_GroupBl();
        SingleGroupSendData sinpara = new SingleGroupSendData();
        sinpara.IAppCode = "";
        sinpara.IsDelete = IsDelete;
        sinpara.SeqNo = SessionInfo.getSeqNo();
        sinpara.Sts = int.Parse(selectArea.SelectedItem.Value);

        DataSet myds = new DataSet();
        if (tiname.Length > 0)
        {
            string[] rbno = tiname.Substring(0, tiname.Length - 1).Split(',');
            for (int j = 0; j < rbno.Length; j++)
            {
                sinpara.BatchNo = rbno[j];
                DataTable dt = mybl.GetSendGroup_Fax_Num_Excel(sinpara);
                
                if (dt != null)
                {
                    myds.Tables.Add(dt);
                }
            }

        }
        // myds is never null here; it has no tables when nothing was checked or every lookup
        // returned null.
        if (myds != null && myds.Tables.Count > 0)
        {
            // Only the first table's row count decides whether the export runs.
            if (myds.Tables[0].Rows.Count >= 1)
            {
                // The file name ends with the short date string, so its format follows the server
                // culture.
                MyExportFile.ExportToCSV(myds, "GroupSend_" + DateTime.Now.ToShortDateString(), this.Page, 2);
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "export1", "<script>alert('没有需要导出的记录！');</script>");
            }
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "export2", "<script>alert('没有需要导出的记录！');</script>");
        }
        myds.Dispose();
    }
    /// <summary>
    /// Deletes the checked batches in a single call. isdo 2 means delete and isdo 1 means move to
    /// trash, going by the matching messages; the batch list keeps its trailing comma.
    /// </summary>
    protected void batchdelete_Click(object sender, EventArgs e)
    {

        SendBox_Sing_GroupBl mybox = new SendBox_Sing_GroupBl();
        string batchno = "";

        foreach (GridViewRow gr in GroupSendList.Rows)
        {
            if (((CheckBox)gr.FindControl("CheckBox2")).Checked)
            {
                batchno += gr.Cells[gr.Cells.Count - 1].Text.ToString().Trim() + ",";
            }
        }
        string iappcode = SessionInfo.getAppCode();
        int seqno = SessionInfo.getSeqNo();
        int isdo = 2;
        int stype = Convert.ToInt32(selectArea.SelectedValue);
        int ret = 0;
        // ret receives the number of records affected; 0 gives the "nothing deleted" message.
        mybox.DeleteGroup(iappcode, seqno, isdo, stype, batchno, ref ret, IsDelete);

        if (ret == 0)
        {
            MsgBox("没有批量删除任何记录！");
        }
        else
        {
            MsgBox("成功批量删除" + ret + "条记录！");
        }
        GroupSendBoxBind(Types, 1);

    }
    protected void BatchReSend_Click(object sender, EventArgs e)
    {
        // Resends first, then rebinds so the grid shows the new state.
        Comim_ReSend_Click(sender, e);
        GroupSendBoxBind(Types, 1);
    }
    protected void GroupSendList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        Control ctr = e.CommandSource as Control;
        // The row is found from the control that raised the command, since the command argument
        // does not carry it.
        GridViewRow row = ctr.NamingContainer as GridViewRow;
        if (e.CommandName == "updown")
        {
            string faxid = e.CommandArgument.ToString();
            // The command argument is used as the fax id to open.
            BrowseFile(faxid.Trim());
        }
        if (e.CommandName == "Resend")
        {
            IsDelete = Convert.ToInt32(Request.QueryString["IsDelete"]);
            string bno = e.CommandArgument.ToString().Trim();
            DropDownList box_stype = (DropDownList)row.FindControl("R_BatchTypes_");
            SendBox_Sing_GroupBl mybox = new SendBox_Sing_GroupBl();
            string iappcode = SessionInfo.getAppCode();
            int seqno = SessionInfo.getSeqNo();
            // The send type comes from this row's own R_BatchTypes_ dropdown, not from the
            // page-level selectArea.
            int stype = int.Parse(box_stype.SelectedItem.Value.ToString());
            // The recvip setting must exist in appSettings, because ToString is called on it
            // directly.
            string ip = System.Configuration.ConfigurationManager.AppSettings["recvip"].ToString();

            int ret = 0;
            int totcount = 0;
            mybox.Batch_ReSendFax_Single(iappcode, bno, seqno, stype, IsDelete, ip, ref ret, ref totcount);


            // ret 0 with records resent means success, and ret 5 is reported as insufficient
            // balance; anything else means nothing was resent.
            if (ret == 0 && totcount > 0)
            {
                MsgBox("重发成功" + totcount + "条记录！");
            }
            else if (ret == 5)
            {
                MsgBox("因余额不足,重发失败！");
            }
            else
            {
                MsgBox("没有重发成功任何记录！");
            }
            GroupSendBoxBind(Types, 1);

        }
        if (e.CommandName == "Delete_")
        {
            string bno = e.CommandArgument.ToString().Trim();
            DropDownList box_stype = (DropDownList)row.FindControl("R_BatchTypes_");

            SendBox_Sing_GroupBl mybox = new SendBox_Sing_GroupBl();
            string batchno = bno;
            string iappcode = SessionInfo.getAppCode();
            int seqno = SessionInfo.getSeqNo();
            int isdo = 2;
            int stype = int.Parse(box_stype.SelectedItem.Value.ToString());
            int ret = 0;

            // If ret is 0 the handler returns without rebinding, so the grid keeps showing its
            // current rows.
            mybox.DeleteGroup(iappcode, seqno, isdo, stype, batchno, ref ret, IsDelete);
            if (ret == 0)
            {
                MsgBox("没有删除任何记录！");
                return;
            }
            else
            {
                MsgBox("成功删除" + ret + "条记录！");
            }
            GroupSendBoxBind(Types, 1);
        }
        if (e.CommandName == "DeleteToGabage")
        {
            string bno = e.CommandArgument.ToString().Trim();
            DropDownList box_stype = (DropDownList)row.FindControl("R_BatchTypes_");

            SendBox_Sing_GroupBl mybox = new SendBox_Sing_GroupBl();
            string batchno = bno;
            string iappcode = SessionInfo.getAppCode();
            int seqno = SessionInfo.getSeqNo();
            // isdo 1 moves the batch to the trash instead of deleting it.
            int isdo = 1;
            int stype = int.Parse(box_stype.SelectedItem.Value.ToString());
            int ret = 0;

            mybox.DeleteGroup(iappcode, seqno, isdo, stype, batchno, ref ret, IsDelete);
            if (ret == 0)
            {
                MsgBox("没有放入垃圾箱任何记录！");
                return;
            }
            else
            {
                MsgBox("成功放入垃圾箱" + ret + "条记录！");
            }
            GroupSendBoxBind(Types, 1);
        }
        if (e.CommandName == "out")
        {
            SendBox_Sing_GroupBl mybl = new SendBox_Sing_GroupBl();
            SingleGroupSendData sinpara = new SingleGroupSendData();

            sinpara.IAppCode = "";
            sinpara.IsDelete = IsDelete;
            sinpara.SeqNo = SessionInfo.getSeqNo();
            // Reads the dropdown in cell 9 as its second child control, so this depends on that
            // column's layout.
            string val=((DropDownList)row.Cells[9].Controls[1]).SelectedValue;
            if (val.Equals("0"))
            {
                sinpara.Sts = 0;
            }
            else
            {
                sinpara.Sts = Convert.ToInt32(val);
            }

            DataSet myds = new DataSet();
            // Appending a comma and then stripping it leaves the argument unchanged; reno[0] is
            // the text up to the first comma, so "B7" gives "B7".
            string tiname = e.CommandArgument.ToString() + ",";
            string rbno = tiname.Substring(0, tiname.Length - 1);
            string[] reno = rbno.Split(',');

            string batchno = reno[0].ToString();

            sinpara.BatchNo = batchno;
            DataTable dt = mybl.GetSendGroup_Fax_Num_Excel(sinpara);

            if (dt != null)
            {
                myds.Tables.Add(dt);
            }

            if (myds != null)
            {
                if (myds.Tables[0].Rows.Count > 0)
                {
                    // The file name is the batch number followed by the status value, for example
                    // "B7" and "3" give "B73".
                    string filename=batchno + val;
                    MyExportFile.ExportToCSV(myds, filename, this.Page, 2);
                }
                else
                {
                    MsgBox("没有任何记录，不能导出！");
                }
            }
            else
            {
                MsgBox("没有任何记录，不能导出！");
            }
        }
    }
    protected void GroupSendList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("onmouseout", "style.backgroundColor=''");
            e.Row.Attributes.Add("onmouseover", "style.backgroundColor='#F8F7F7'");
            // Clicking the subject cell calls client-side changeText with the row's batch number
            // from the last cell.
            e.Row.Cells[2].Attributes.Add("onclick", "changeText(this,'" + e.Row.Cells[e.Row.Cells.Count-1 ].Text.ToString() + "')");
            e.Row.Cells[2].ToolTip = "点击可进行修改主题，空白处再点击实现更新主题";
            e.Row.Cells[5].ToolTip = "成功/失败/未能发送";
            if (IsDelete == 1)
            {
                // This runs for every data row, though it only needs to hide column 12 once in the
                // trash view.
                GroupSendList.Columns[12].Visible = false;
            }
        }
    }
    protected void searchbut_Click(object sender, EventArgs e)
    {
        // Resets the pager so a new search starts from the first page.
        AspNetPager1.CurrentPageIndex = 0;
        GroupSendBoxBind(Types, 1);
    }
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        // Passes 0 so the stored total is reused instead of being counted again.
        GroupSendBoxBind(Types, 0);
    }
    /// <summary>
    /// Same as batchdelete but with isdo 1, which moves the checked batches to the trash.
    /// </summary>
    protected void BatchToGabage_Click(object sender, EventArgs e)
    {
        SendBox_Sing_GroupBl mybox = new SendBox_Sing_GroupBl();
        string batchno = "";

        foreach (GridViewRow gr in GroupSendList.Rows)
        {
            if (((CheckBox)gr.FindControl("CheckBox2")).Checked)
            {
                batchno += gr.Cells[gr.Cells.Count - 1].Text.ToString().Trim() + ",";
            }
        }
        string iappcode = SessionInfo.getAppCode();
        int seqno = SessionInfo.getSeqNo();
        int isdo = 1;
        int stype = Convert.ToInt32(selectArea.SelectedValue);
        int ret = 0;

        mybox.DeleteGroup(iappcode, seqno, isdo, stype, batchno, ref ret, IsDelete);

        if (ret == 0)
        {
            MsgBox("没有批量放入垃圾箱任何记录！");
        }
        else
        {
            MsgBox("成功批量放入垃圾箱" + ret + "条记录！");
        }
        GroupSendBoxBind(Types, 1);
    }
    protected void GroupSendList_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lbResend = e.Row.FindControl("lbResend") as LinkButton;
            // RowCreated runs whenever a row is built, including when rows are rebuilt on
            // postback, so these arguments are set even without a data bind.
            lbResend.CommandArgument = e.Row.RowIndex.ToString();
            LinkButton lbDelete = e.Row.FindControl("lbDelete") as LinkButton;
            lbDelete.CommandArgument = e.Row.RowIndex.ToString();
            LinkButton lbDeleteToGabage = e.Row.FindControl("lbDeleteToGabage") as LinkButton;
            lbDeleteToGabage.CommandArgument = e.Row.RowIndex.ToString();
        }
    }
}

/*
 * Code-behind for the list of group-sent fax batches. It pages the list and lets the user re-send,
 * delete, move to the trash or export batches. The IsDelete query value switches the page into
 * trash mode: move-to-trash controls are hidden and the flag goes into each business call.
 * GroupSendBoxBind does all listing: it builds query parameters from the filter controls and the
 * pager, and either asks for a fresh total row count or reuses the one kept in hdTotalRows when
 * only the page changes. Batch buttons gather batch numbers from checked rows into a
 * comma-terminated string, and row commands take one batch number from the command argument; most
 * actions then rebind the list.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Configuration;
using Fax.BLL;
using Fax.Model;
using System.Data.SqlClient;
using Wuqi.Webdiyer;

/// <summary>
/// 群发传真列表
/// </summary>
public class SendFax_GroupSendFax1 : BasePage
{
    protected HtmlHead Head1;
    protected HtmlForm form1;
    protected DropDownList selectTime;
    protected TextBox subject;
    protected Label PanelDate;
    protected HtmlInputText txtStartTime;
    protected HtmlInputText txtEndTime;
    protected Button searchbut;
    protected LinkButton LinkButton2;
    protected LinkButton resf;
    protected Repeater Rpt_GroupSendList;
    protected Literal TipDiv;
    protected AspNetPager AspNetPager1;
    protected DropDownList selectArea;
    protected Button selexport;
    protected Button batchdelete;
    protected Button BatchReSend;
    protected Button BatchToGabage;
    protected HiddenField hdTotalRows;

    protected string msg = "";
    /// <summary>
    /// An instance field, so it restarts at 0 on each request until Page_Load parses the query
    /// string.
    /// </summary>
    int IsDelete = 0;//是否是垃圾箱操作

    /// <summary>
    /// Static, so it is shared by all requests and users. Nothing here changes it, so
    /// GroupSendBoxBind always takes its all-records branch.
    /// </summary>
    static string Types = "allrecords";//全局变量

    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ReceiveFaxAjax));

        try
        {
            // int.Parse throws on a missing or non-numeric value, and the catch turns that into 0.
            // Only a value that parses to 1 switches on trash mode.
            IsDelete = int.Parse(Request.QueryString["IsDelete"]);
        }
        catch
        {
            IsDelete = 0;
        }
        if (IsDelete == 1)
        {
            this.Title = "垃圾箱--群发";
            BatchToGabage.Visible = false;
        }
        // Writes the shared static field from BasePage, so the default stays in place for the rest
        // of the application's lifetime.
        if (FaxVirtualPath == null) FaxVirtualPath = "FaxFile";
        if (!IsPostBack)
        {
            // Only the first load binds here and asks for a total count. On postbacks the repeater
            // is rebuilt from view state, and event handlers rebind when needed.
            GroupSendBoxBind(Types, 1);
        }
    }

    #region 对GridView数据加载
    /// <summary>
    /// 根据条件，获取符合条件的传真列表并在页面显示
    /// </summary>
    private void GroupSendBoxBind(string mytypes, int isTotal)
    {
        SendBox_Sing_GroupBl SendBoxbll = new SendBox_Sing_GroupBl();
        Fax.Model.SingleGroupSendData SendBoxdata = this.GetPageParameter(isTotal);
        string totolRowsNum = "";
        int pageCount;
        DataSet ds = new DataSet();
        // Only a null, empty or "allrecords" type runs the query. For any other value ds stays an
        // empty DataSet with no tables, and the timeout message is shown.
        if (mytypes == "" || mytypes == null || mytypes.ToLower() == "allrecords")
        {
            TipDiv.Text = "";
            ds = SendBoxbll.GetGroupSendList(SendBoxdata, out totolRowsNum);
        }

        // With isTotal 1 the fresh count is saved in the hidden field; with 0 the saved count is
        // read back. A page change therefore depends on an earlier full bind of the same page.
        if (isTotal == 1)
            hdTotalRows.Value = totolRowsNum.ToString(); 
        else
            totolRowsNum = hdTotalRows.Value;
        if (ds != null && ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                Rpt_GroupSendList.DataSource = ds;
                Rpt_GroupSendList.DataBind();
                {
                    // Ceiling division: 45 rows at a page size of 20 gives 45 / 20 = 2, and since
                    // 2 * 20 = 40 < 45 the page count rises to 3.
                    pageCount = Convert.ToInt32(totolRowsNum) / AspNetPager1.PageSize;
                    if (pageCount * AspNetPager1.PageSize < Convert.ToInt32(totolRowsNum)) 
                        pageCount++;

                    Global.pagerbind(AspNetPager1, Convert.ToInt32(totolRowsNum), pageCount);
                }
            }
            else
            {
                // Binding null clears the previous rows, and the pager is reset to zero records so
                // no stale page links remain.
                Rpt_GroupSendList.DataSource = null;
                Rpt_GroupSendList.DataBind();
                AspNetPager1.RecordCount = 0;
                AspNetPager1.DataBind();
                msg = "<div align=\"center\">没有任何记录！</div>";
                TipDiv.Text = "没有任何记录！";
            }
        }
        else
        {
            // Reached only when no table came back, which includes the case of an unrecognized
            // list type.
            msg = "<div align=\"center\">程序执行超时，请刷新重新加载！</div>";
        }
        ds.Dispose();
    }

    #endregion
    /// <summary>
    /// 获取查询参数
    /// </summary>
    /// <returns></returns>
    protected Fax.Model.SingleGroupSendData GetPageParameter(int isTotal)
    {
        // Sts is fixed at 0 for listing. Convert.ToInt32 throws if selectTime's selected value is
        // not numeric.
        Fax.Model.SingleGroupSendData param = new Fax.Model.SingleGroupSendData();
        param.BeginTime = txtStartTime.Value.Trim();
        param.EndTime = txtEndTime.Value.Trim();
        param.Subject = subject.Text.Trim();
        param.Sts = 0;
        param.PageSize = AspNetPager1.PageSize;
        param.PageIndex = AspNetPager1.CurrentPageIndex;
        param.SeqNo = SessionInfo.getSeqNo();
        if (IsDelete == 1)
            param.IsDelete = 1;
        else
            param.IsDelete = 0;
        param.IsTotal = isTotal;
        param.ClsID = Convert.ToInt32(this.selectTime.SelectedValue);
        return param;
    }

    /// <summary>
    /// 单击，查询按钮，执行查询操作
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void resf_Click(object sender, EventArgs e)
    {
        GroupSendBoxBind(Types, 1);//重新绑定不需页面
    }

    #region 批量重发
    /// <summary>
    /// Each checked batch is re-sent by a separate call. RowCount adds up every call's page count,
    /// but iSuccess keeps only the last call's result. For example, two batches returning 3 and 2
    /// pages, with the last result 0, report 5 records. Here an empty MsgType and an empty final
    /// argument are passed, where the row command passes the app code and recvip.
    /// </summary>
    protected void Comim_ReSend_Click(object sender, EventArgs e)
    {
        SendBox_Sing_GroupBl bll = new SendBox_Sing_GroupBl();
        string batchno = "", MsgType = "";
        int SeqNo = SessionInfo.getSeqNo();
        int iresend = Convert.ToInt32(selectArea.SelectedValue);
        int iSuccess = 0;
        int iPage_Num = 0;
        int RowCount = 0;//批量重发总记录数

        // Convert.ToInt32 gives 0 for a missing parameter but throws on a non-numeric one, unlike
        // the guarded parse in Page_Load.
        IsDelete = Convert.ToInt32(Request.QueryString["IsDelete"]);

        foreach (RepeaterItem item in Rpt_GroupSendList.Items)
        {
            // Every repeater item must contain a CheckBox2 checkbox and an hd_BatchNo table cell;
            // a missing one makes the cast or the member access throw.
            if (((CheckBox)item.FindControl("CheckBox2")).Checked)
            {
                batchno += ((HtmlTableCell)item.FindControl("hd_BatchNo")).InnerText + ",";
            }
        }
        // With no rows checked, the failure message is shown and nothing is sent.
        if (batchno.Length == 0)
        {
            MsgBox("批量重发失败！");
            return;
        }
        // Drops the trailing comma before splitting, so "A,B," becomes ["A", "B"].
        string[] id = batchno.Substring(0, batchno.Length - 1).Split(',');
        for (int i = 0; i < id.Length; i++)
        {
            bll.Batch_ReSendFax_Single(MsgType, id[i], SeqNo, iresend, IsDelete, "", out iSuccess, out iPage_Num);
            RowCount += iPage_Num;
        }
        if (iSuccess == 0 && RowCount > 0)
        {
            MsgBox("批量重发成功" + RowCount + "条记录！");
        }
        else
        {
            MsgBox("批量重发失败！");
        }
    }
    #endregion

    #region 列表操作

    #region 点击导出Excel按钮
    /// <summary>
    /// 单击，导出成Excel
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void selexport_Click(object sender, EventArgs e)
    {
        //获取批次号列表
        string BatchNo = "";
        // Same collection as the other batch buttons. If nothing is checked, no query runs and the
        // empty-result alert is shown.
        foreach (RepeaterItem item in Rpt_GroupSendList.Items)
        {
            if (((CheckBox)item.FindControl("CheckBox2")).Checked)
            {
                BatchNo += ((HtmlTableCell)item.FindControl("hd_BatchNo")).InnerText + ",";
            }
        }

        // 根据批次号和状态提取要导出的列表
        SendBox_Sing_GroupBl bll = new SendBox_Sing_GroupBl();
        Fax.Model.SingleGroupSendData p = new  SingleGroupSendData();
        p.IAppCode = "";
        p.IsDelete = IsDelete;
        p.SeqNo = SessionInfo.getSeqNo();
        // int.Parse throws when the selected status value is not numeric.
        p.Sts = int.Parse(selectArea.SelectedItem.Value);
        DataSet _dataSet = new DataSet();
        if (BatchNo.Length > 0)
        {
            string[] id = BatchNo.Substring(0, BatchNo.Length - 1).Split(',');
            for (int i = 0; i < id.Length; i++ )
            {
                p.BatchNo = id[i];
                // One query per batch, and each non-null table is added to the DataSet in batch
                // order.
                DataTable temp_dt = bll.GetSendGroup_Fax_Num_Excel(p);
                if( temp_dt != null ) 
                {
                    _dataSet.Tables.Add(temp_dt);
                }
            }
        }
        
        // 添加导出代码
        if (_dataSet != null && _dataSet.Tables.Count > 0)
        {
            // Only the first table's row count decides whether the export runs.
            if (_dataSet.Tables[0].Rows.Count >= 1)
            {
                MyExportFile.ExportToCSV(_dataSet, "GroupSend_" + DateTime.Now.ToShortDateString(), this.Page, 2);
            }
            else
            {
                // The two alerts use different keys, so each can register on its own.
                ClientScript.RegisterStartupScript(this.GetType(), "export1", "<script>alert('没有需要导出的记录！');</script>");
            }
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "export2", "<script>alert('没有需要导出的记录！');</script>");
        }
        _dataSet.Dispose();
    }
    #endregion

    #region 点击批量删除按钮

    /// <summary>
    /// 批量删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void batchdelete_Click(object sender, EventArgs e)
    {
        
        // Unlike the batch re-send, the comma-terminated list goes to DeleteGroup unsplit, even
        // when it is empty. delType 2 here, against 1 in the trash actions, separates permanent
        // deletion from moving to the trash.
        SendBox_Sing_GroupBl bll = new SendBox_Sing_GroupBl();
        string BatchNo = "";
        foreach (RepeaterItem item in Rpt_GroupSendList.Items)
        {
            if (((CheckBox)item.FindControl("CheckBox2")).Checked)
            {
                BatchNo += ((HtmlTableCell)item.FindControl("hd_BatchNo")).InnerText + ",";
            }
        }
        string appCode = SessionInfo.getAppCode();
        int seqNo = SessionInfo.getSeqNo();
        int delType = 2;
        int sta = Convert.ToInt32(selectArea.SelectedValue);
        int delRow = 0;
        bll.DeleteGroup(appCode, seqNo, delType, sta, BatchNo, out delRow,IsDelete);
        if (delRow == 0)
        {
            MsgBox("没有批量删除任何记录！");
        }
        else
        {
            MsgBox("成功批量删除" + delRow + "条记录！");
        }

        GroupSendBoxBind(Types, 1);//重新绑定不需页面
    }
    #endregion

    #region 点击批量重发按钮
    protected void BatchReSend_Click(object sender, EventArgs e)
    {
        // The list is rebound whatever the outcome, so the refreshed rows show after the success
        // or failure alert.
        Comim_ReSend_Click(sender, e);
        GroupSendBoxBind(Types, 1);//重新绑定不需页面
    }
    #endregion

    #region Rpt_GroupSendList_ItemCommand listview上其他动作
    /// <summary>
    /// 列表行上的下载、重发、删除、放入垃圾箱和导出操作
    /// </summary>
    /// <param name="source"></param>
    /// <param name="e"></param>
    protected void Rpt_GroupSendList_ItemCommand(object source, RepeaterCommandEventArgs e)
    {
        // The row that raised the command is used to find that row's own ddl_ReSendTypes dropdown.
        Control c = e.CommandSource as Control;
        RepeaterItem ri = c.NamingContainer as RepeaterItem;

        if (e.CommandName == "updown")
        {
            string path = e.CommandArgument.ToString();
            // The argument is a path relative to FilePath, and BrowseFile applies the containment
            // check to it.
            this.BrowseFile(path.Trim());
        }

        //重发
        if (e.CommandName == "Resend")
        {
            IsDelete = Convert.ToInt32(Request.QueryString["IsDelete"]);
            string BatchNo = e.CommandArgument.ToString().Trim();
            DropDownList ddl = (DropDownList)ri.FindControl("ddl_ReSendTypes");
            SendBox_Sing_GroupBl bll = new SendBox_Sing_GroupBl();
            string appCode = SessionInfo.getAppCode();
            int seqNo = SessionInfo.getSeqNo();
            int iresend = int.Parse(ddl.SelectedItem.Value.ToString());
            int result = 0, page_Num = 0;

            // The recvip app setting must exist, because calling ToString on a missing key throws.
            string recvip = System.Configuration.ConfigurationManager.AppSettings["recvip"].ToString();
            bll.Batch_ReSendFax_Single(appCode, BatchNo, seqNo, iresend, IsDelete, recvip, out result, out page_Num);
            // Result 0 with at least one page counts as success, and result 5 is reported as
            // insufficient balance. Every other outcome gets the generic failure message.
            if (result == 0 && page_Num > 0)
            {
                MsgBox("重发成功" + page_Num + "条记录！");
            }
            else if (result == 5)
            {
                MsgBox("因余额不足,重发失败！");
            }
            else
            {
                MsgBox("没有重发成功任何记录！");
            }
            GroupSendBoxBind(Types, 1);
        }

        // Deletes one batch using the status chosen in that row. When nothing is deleted it
        // returns before rebinding, so the list is left as it was.
        if (e.CommandName == "Delete_")
        {
            string BatchNo = e.CommandArgument.ToString().Trim();
            DropDownList ddl = (DropDownList)ri.FindControl("ddl_ReSendTypes");
            SendBox_Sing_GroupBl bll = new SendBox_Sing_GroupBl();
            string batchNoList = BatchNo;
            string appCode = SessionInfo.getAppCode();
            int seqNo = SessionInfo.getSeqNo();
            int delType = 2;
            int sta = int.Parse(ddl.SelectedItem.Value.ToString());
            int delRow = 0;
            bll.DeleteGroup(appCode, seqNo, delType, sta, batchNoList, out delRow, IsDelete);
            if (delRow == 0)
            {
                MsgBox("没有删除任何记录！");
                return;
            }
            else
            {
                MsgBox("成功删除" + delRow + "条记录！");
            }

            GroupSendBoxBind(Types,1);
        }
        // Same flow as Delete_, but with delType 1, which moves the batch to the trash.
        if (e.CommandName == "DeleteToGabage")
        {
            string BatchNo = e.CommandArgument.ToString().Trim();
            DropDownList ddl = (DropDownList)ri.FindControl("ddl_ReSendTypes");
            SendBox_Sing_GroupBl bll = new SendBox_Sing_GroupBl();
            string batchNoList = BatchNo;
            string appCode = SessionInfo.getAppCode();
            int seqNo = SessionInfo.getSeqNo();
            int delType = 1;
            int sta = int.Parse(ddl.SelectedItem.Value.ToString());
            int delRow = 0;
            bll.DeleteGroup(appCode, seqNo, delType, sta, batchNoList, out delRow, IsDelete);
            if (delRow == 0)
            {
                MsgBox("没有放入垃圾箱任何记录！");
                return;
            }
            else
            {
                MsgBox("成功放入垃圾箱" + delRow + "条记录！");
            }

            GroupSendBoxBind(Types, 1);
        }

        // Only the first comma-separated part of the argument is used. The all-records label
        // clears BatchNo so the whole set is exported; any other value is used as a batch number.
        if (e.CommandName == "out")
        {
            SendBox_Sing_GroupBl SendBoxbll = new SendBox_Sing_GroupBl();
            Fax.Model.SingleGroupSendData p = new SingleGroupSendData();
            p.IAppCode = "";
            p.IsDelete = IsDelete;
            p.SeqNo = SessionInfo.getSeqNo();

            DropDownList ddl = (DropDownList)ri.FindControl("ddl_ReSendTypes");
            string values = ddl.SelectedValue;
            // Maps "0" to 0, which is the same value Convert.ToInt32 would give.
            if (values.Equals("0"))
            {
                p.Sts = 0;
            }
            else
            {
                p.Sts = Convert.ToInt32(values);
            }

            DataSet _dataSet = new DataSet();
            string str = e.CommandArgument.ToString();            
            string strArry = str;
            string[] s = strArry.Split(',');
            string type = s[0].ToString();

            DataTable temp_dt;
            switch (type)
            {
                case "全部记录":
                    {
                        p.BatchNo = "";
                        temp_dt = SendBoxbll.GetSendGroup_Fax_Num_Excel(p);
                        if (temp_dt != null)
                        {
                            _dataSet.Tables.Add(temp_dt);
                        }
                        break;
                    }
                default:
                    {
                        p.BatchNo = type;
                        temp_dt = SendBoxbll.GetSendGroup_Fax_Num_Excel(p);
                        if (temp_dt != null)
                        {
                            _dataSet.Tables.Add(temp_dt);
                        }
                        break;
                    }
            }
            if (_dataSet != null && _dataSet.Tables.Count > 0)
            {
                if (_dataSet.Tables[0].Rows.Count > 0)
                {
                    // The export name comes from the argument's first part, so "B123" gives
                    // "B123_GroupList".
                    string path = type + "_GroupList";
                    MyExportFile.ExportToCSV(_dataSet, path, this.Page, 2);//生成Excel文件显示在页面
                }
                else
                {
                    MsgBox("没有任何记录，不能导出！");
                }
            }
            else
                MsgBox("没有任何记录，不能导出！");
        }
    }
    #endregion

    #region Rpt_GroupSendList_ItemDataBound

    /// <summary>
    ///  Rpt_GroupSendList ItemDataBound
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Rpt_GroupSendList_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        // Only plain items are handled here, not alternating ones. ItemCreated hides the trash
        // cell for every item type anyway.
        if (e.Item.ItemType == ListItemType.Item) 
        {           
            if (IsDelete == 1)
            {
                Control GabageTd = e.Item.FindControl("gabageTd");
                if (GabageTd != null)
                    ((HtmlTableCell)GabageTd).Attributes["style"] = "display:none";
            }
        }
    } //--Rpt_GroupSendList_ItemDataBound
    #endregion

    #region aspnetPage AspNetPager1_PageChanged[start]
    /// <summary>
    /// aspnetPage AspNetPager1_PageChanged
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void searchbut_Click(object sender, EventArgs e)
    {
        // Moves the pager back to the first page so the new filter does not open on a page that
        // may no longer exist, then gets a fresh total.
        AspNetPager1.CurrentPageIndex = 0;
        GroupSendBoxBind(Types, 1);//重新绑定不需页面
    }

    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        // Passes 0 so the total saved in hdTotalRows is reused instead of being counted again.
        GroupSendBoxBind(Types, 0);
    }

    #endregion aspnetPage AspNetPager1_PageChanged[end]

    #endregion

    #region 点击批量放入垃圾箱按钮

    /// <summary>
    /// 批量放入垃圾箱
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void BatchToGabage_Click(object sender, EventArgs e)
    {

        // Same as batchdelete_Click except for delType 1, which moves the checked batches to the
        // trash.
        SendBox_Sing_GroupBl bll = new SendBox_Sing_GroupBl();
        string BatchNo = "";
        foreach (RepeaterItem item in Rpt_GroupSendList.Items)
        {
            if (((CheckBox)item.FindControl("CheckBox2")).Checked)
            {
                BatchNo += ((HtmlTableCell)item.FindControl("hd_BatchNo")).InnerText + ",";
            }
        }
        string appCode = SessionInfo.getAppCode();
        int seqNo = SessionInfo.getSeqNo();
        int delType = 1;
        int sta = Convert.ToInt32(selectArea.SelectedValue);
        int delRow = 0;
        bll.DeleteGroup(appCode, seqNo, delType, sta, BatchNo, out delRow, IsDelete);
        if (delRow == 0)
        {
            MsgBox("没有批量放入垃圾箱任何记录！");
        }
        else
        {
            MsgBox("成功批量放入垃圾箱" + delRow + "条记录！");
        }

        GroupSendBoxBind(Types, 1);//重新绑定不需页面
    }
    #endregion

    /// <summary>
    /// Runs whenever items are created, including when they are rebuilt from view state on a
    /// postback, so the trash cell stays hidden on requests that do not rebind.
    /// </summary>
    protected void Rpt_GroupSendList_ItemCreated(object sender, RepeaterItemEventArgs e)
    {
        //此处未进行重发操作，但通过此达到在垃圾箱中按钮隐藏效果
        Control GabageTd = e.Item.FindControl("gabageTd");

        if (IsDelete == 1 && GabageTd != null)
        {
            ((HtmlTableCell)GabageTd).Attributes.Add("style", "display:none");
        }
    }
}

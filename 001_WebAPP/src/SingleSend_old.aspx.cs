/*
 * Lists single-send fax records in a paged grid filtered by send status. The same page also serves
 * a bin view when the IsDelete query value is 1. Checked rows can be moved to the bin, resent,
 * deleted or resent in batch, or exported. Their keys, taken from each row's last cell, are joined
 * into a list of quoted literals. Move and delete report their effect by counting rows before and
 * after the business call. The boundSts field records the status the grid was bound with, so
 * RowDataBound can repeat the same query and read Subject, Receiver and ReceiverCompany for
 * tooltips.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Common.Logging;
using Wuqi.Webdiyer;
using Fax.BLL;
using Fax.Model;


public class SendFax_SingleSend_old : BasePage
{
    protected HtmlHead Head1;
    protected HtmlForm form1;
    protected DropDownList selectTime;
    protected TextBox fax_num;
    protected TextBox receiver;
    protected TextBox subject;
    protected Button searchbut;
    protected TextBox recieverCompany;
    protected Label PanelDate;
    protected HtmlInputText txtStartTime;
    protected HtmlInputText txtEndTime;
    protected LinkButton LinkButton2;
    protected LinkButton resf;
    protected LinkButton all;
    protected LinkButton success;
    protected LinkButton faild;
    protected Label line;
    protected LinkButton sending;
    protected LinkButton notsend;
    protected Button putIntoGabage;
    protected Button Comim_ReSend;
    protected Label lblType;
    protected Label lblCurPage;
    protected Literal TipDiv;
    protected GridView SingleSendList;
    protected AspNetPager AspNetPager1;
    protected DropDownList exporttype;
    protected Button selexport;
    protected DropDownList D_BatchTypes;
    protected Button batchdelete;
    protected DropDownList R_BatchTypes;
    protected Button BatchReSend;
    protected HiddenField hiddType;
    protected HiddenField hdTotalRows;
    protected HiddenField HiddenFieldTip;

    /// <summary>
    /// Set from the IsDelete query value on every request; 1 selects the bin view.
    /// </summary>
    int IsDelete = 0;
    int boundSts = 0; //the status filter of the rows being bound

    protected string msg = "";

    protected void Page_Load(object sender, EventArgs e)
    {

        AjaxPro.Utility.RegisterTypeForAjax(typeof(ReceiveFaxAjax));
        AjaxPro.Utility.RegisterTypeForAjax(typeof(SendFaxAjax));

        string myTypes = "allrecords";
        try
        {
            // A missing or non-numeric value lands in the catch and falls back to 0.
            IsDelete = int.Parse(Request.QueryString["IsDelete"]);
        }
        catch
        {
            IsDelete = 0;
        }

        // In the bin view the sending filter, its separator label and the move-to-bin button are
        // hidden, and the title changes.
        if (IsDelete == 1)
        {
            Title = "垃圾箱--单发";
            sending.Visible = false;
            line.Visible = false;
            putIntoGabage.Visible = false;
        }

        // Defaults the fax virtual path to "FaxFile" when it is null.
        if (FaxVirtualPath == null)
        {
            FaxVirtualPath = "FaxFile";
        }

        if (!IsPostBack)
        {
            SingleSendBoxBind(myTypes, 1);
        }
    }

    /// <summary>
    /// 查询条件
    /// </summary>
    /// <returns></returns> 
    private void SingleSendBoxBind(string mytypes,int isTotal)
    {
        // Uses the same keyword mapping as before: allrecords or empty 0, successrecords 1,
        // faildrecords 2, sendingrecords 3, notsendrecords 4. It calls GetSingleSendList, and an
        // unknown keyword leaves ds empty.
        SendBox_Sing_GroupBl bll = new SendBox_Sing_GroupBl();
        SingleGroupSendData pagedata = GetPageParameter(isTotal);

        string lRowcount = "";
        int pagecount = 0;

        DataSet ds = new DataSet();

        if (mytypes == "" || mytypes == null || mytypes.ToLower() == "allrecords")
        {
            TipDiv.Text = "";
            hiddType.Value = "allrecords";
            pagedata.Sts = 0;
            ds = bll.GetSingleSendList(pagedata, ref lRowcount); //全部
        }
        else if (mytypes.ToLower() == "successrecords")
        {
            TipDiv.Text = "<div id=\"DivLookType\">当前查看的标记是：发送成功</div>";
            pagedata.Sts = 1;
            hiddType.Value = "successrecords";
            ds = bll.GetSingleSendList(pagedata, ref lRowcount);
        }
        else if (mytypes.ToLower() == "faildrecords")
        {
            TipDiv.Text = "<div id=\"DivLookType\">当前查看的标记是：发送失败</div>";
            pagedata.Sts = 2;
            hiddType.Value = "faildrecords";
            ds = bll.GetSingleSendList(pagedata, ref lRowcount);
        }
        else if (mytypes.ToLower() == "sendingrecords")
        {
            TipDiv.Text = "<div id=\"DivLookType\">当前查看的标记是：正在发送中</div>";
            pagedata.Sts = 3;
            hiddType.Value = "sendingrecords";
            ds = bll.GetSingleSendList(pagedata, ref lRowcount);
        }
        else if (mytypes.ToLower() == "notsendrecords")
        {
            TipDiv.Text = "<div id=\"DivLookType\">当前查看的标记是：未能发送</div>";
            pagedata.Sts = 4;
            hiddType.Value = "notsendrecords";
            ds = bll.GetSingleSendList(pagedata, ref lRowcount);
        }

        // This must be set before BindGridView below, because RowDataBound runs during that
        // binding and reads boundSts to repeat the query.
        boundSts = pagedata.Sts;
        if (isTotal == 1)
        {
            hdTotalRows.Value = lRowcount.ToString();
        }
        else
        {
            lRowcount = hdTotalRows.Value;
        }
        if (ds != null && ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                Public.BindGridView(SingleSendList, ds);
                // Rounds up. With 45 rows and a page size of 20 the result is 3 pages.
                pagecount = Convert.ToInt32(lRowcount) / AspNetPager1.PageSize;
                if (pagecount * AspNetPager1.PageSize < Convert.ToInt32(lRowcount))
                    pagecount++;
                Global.pagerbind(AspNetPager1, Convert.ToInt32(lRowcount), pagecount);
            }
            else
            {
                SingleSendList.DataSource = null;
                SingleSendList.DataBind();
                AspNetPager1.RecordCount = 0;
                AspNetPager1.DataBind();
                msg = "<div align=\"center\">没有任何记录！</div>";
            }
        }
        ds.Dispose();
    }

    /// <summary>
    /// Builds the query from the trimmed search fields, the pager position and the session sequence
    /// number. IsDelete is folded to 1 or 0, so any value other than 1 queries the normal list. Sts
    /// is left for the caller.
    /// </summary>
    protected Fax.Model.SingleGroupSendData GetPageParameter(int isTotal)
    {
        SingleGroupSendData pagedata = new SingleGroupSendData();
        pagedata.BeginTime = txtStartTime.Value.Trim();
        pagedata.EndTime = txtEndTime.Value.Trim();
        pagedata.FaxNum = fax_num.Text.Trim();
        pagedata.Receiver = receiver.Text.Trim();
        pagedata.Subject = subject.Text.Trim();
        pagedata.ReceiverCompany = recieverCompany.Text.Trim();

        pagedata.PageSize = AspNetPager1.PageSize;
        pagedata.PageIndex = AspNetPager1.CurrentPageIndex;
        pagedata.SeqNo = SessionInfo.getSeqNo();

        if (IsDelete == 1)
        { pagedata.IsDelete = 1; }
        else
        { pagedata.IsDelete = 0; }
        pagedata.IsTotal = isTotal;
        pagedata.ClsID = Convert.ToInt32(selectTime.SelectedValue);
        return pagedata;
    }

    protected void resf_Click(object sender, EventArgs e)
    {
        SingleSendBoxBind(hiddType.Value, 1);
    }

    /// <summary>
    /// Doubles single quotes so a key can sit inside a '...' literal, e.g. O'Neil becomes O''Neil.
    /// A null value becomes an empty string.
    /// </summary>
    private static string QuoteLiteral(string value)
    {
        return (value ?? "").Replace("'", "''");
    }

    //放入垃圾箱
    protected void putIntoGabage_Click(object sender, EventArgs e)
    {
        SendBox_Sing_GroupBl putintoGBll = new SendBox_Sing_GroupBl();
        // The list starts with a quote, and each checked key adds the key plus "','", then a
        // closing quote is appended. Keys 7 and 9 give '7','9','' and no selection gives ''.
        string l_Nums = "'";
        foreach (GridViewRow gr in SingleSendList.Rows)
        {
            if (((CheckBox)gr.FindControl("CheckBox2")).Checked == true)
            {
                l_Nums = l_Nums + QuoteLiteral(gr.Cells[gr.Cells.Count - 1].Text.ToString().Trim()) + "','";
            }
        }
        l_Nums += "'";
        string strAppCode = SessionInfo.getAppCode();
        int seqNo = SessionInfo.getSeqNo();
        int isDelete = 1;
        int batchType = 3;
        int totalRows = 0;
        
        // The row counts before and after use the page's IsDelete. The local isDelete of 1 is what
        // is passed to DeleteSingle.
        putintoGBll.GetSingleSend_TotalRows(seqNo, IsDelete, ref totalRows);
        int lastRows = totalRows;

        putintoGBll.DeleteSingle(strAppCode, seqNo, isDelete, batchType, l_Nums, IsDelete);
        

        putintoGBll.GetSingleSend_TotalRows(seqNo, IsDelete, ref totalRows);
        int sendboxRows = totalRows;
        // Equal counts mean the call changed nothing, which also covers the case where no row was
        // checked.
        if (lastRows == sendboxRows)
        {
            MsgBox("没有放入垃圾箱任何记录！");
        }
        else
        {
            MsgBox("成功放入垃圾箱" + (lastRows - sendboxRows) + "条记录！");
        }
        SingleSendBoxBind(hiddType.Value, 1);
        putintoGBll = null;
    }

    //重发
    protected void Comim_ReSend_Click(object sender, EventArgs e)
    {
        // Resends the checked rows, passing the quoted list with its trailing empty literal and an
        // empty gabageType. The message comes from the iSucceed and iFail out values, with success
        // taking priority.
        SendBox_Sing_GroupBl reBll = new SendBox_Sing_GroupBl();
        string l_Nums = "'";
        string appCode = SessionInfo.getAppCode();
        int seqNo = SessionInfo.getSeqNo();

        // Folded the other way from GetPageParameter: 0 stays 0 and any other value becomes 1.
        int isDelete = -1;
        if (IsDelete == 0)
        { isDelete = 0; }
        else
        { isDelete = 1; }

        int batchType = 3;
        int iSucceed = -1;
        int iFail = -1;
        foreach (GridViewRow gr in SingleSendList.Rows)
        {
            if (((CheckBox)gr.FindControl("CheckBox2")).Checked == true)
            {
                l_Nums = l_Nums + QuoteLiteral(gr.Cells[gr.Cells.Count - 1].Text.ToString().Trim()) + "','";
            }
        }
        l_Nums += "'";
        int totalRows = 0;
        reBll.GetSingleSend_TotalRows(seqNo, IsDelete, ref totalRows);
        string gabageType = "";
        reBll.ReSendFax(appCode, seqNo, isDelete, batchType, l_Nums, gabageType, ref iSucceed, ref iFail);
        reBll.GetSingleSend_TotalRows(seqNo, IsDelete, ref totalRows);
        if (iSucceed != -1 && iSucceed != 0)
        {
            MsgBox("重发成功" + iSucceed + "条记录！");
        }
        else if (iFail != -1 && iFail != 0)
        {
            MsgBox("重发失败" + iFail + "条记录！");
        }
        else
        {
            MsgBox("没有重发成功任何记录！");
        }
        SingleSendBoxBind(hiddType.Value, 1);
        reBll = null;

    }

    //导出
    protected void selexport_Click(object sender, EventArgs e)
    {
        SendBox_Sing_GroupBl bll = new SendBox_Sing_GroupBl();
        
        try
        {
            // The export list value is parsed as an integer and used directly as Sts. Value 3
            // instead exports only the checked rows, whose keys go into area.
            int exportType = Convert.ToInt32(exporttype.SelectedItem.Value.ToString());
            SingleGroupSendData pagedata = GetPageParameter(0);
            pagedata.Sts = exportType;
            string area = "";
            if (exportType == 3)
            {
                area = "'";
                foreach (GridViewRow gr in SingleSendList.Rows)
                {
                    if (((CheckBox)gr.FindControl("CheckBox2")).Checked == true)
                    {
                        area = area + QuoteLiteral(gr.Cells[gr.Cells.Count - 1].Text.ToString().Trim()) + "','";
                    }
                }
                area += "'";
            }

            // This can only be true for type 3 with nothing checked; other types leave area as "".
            if (area == "''")
            {
                MsgBox("请从列表中选择要导出的传真记录！");
                return;
            }

            DataSet ds = bll.GetSendSingle_Fax_Num_Excel(pagedata, area);
            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    MyExportFile.ExportToCSV(ds, "Send_" + DateTime.Now.ToShortDateString(), Page,2);
                }
                else
                {
                    ClientScript.RegisterStartupScript(GetType(), "export2", "<script>alert('没有任何记录，不能导出！');</script>");
                }
            }
            else
            {
                Public.MessageBox("系统错误！");
            }
            ds.Dispose();
        }
        catch (Exception ex)
        {
            // Failures are only logged, and the user sees no message.
            log.Error(ex);
        }
        finally
        {
            bll = null;
        }

    }

    //批量删除
    protected void batchdelete_Click(object sender, EventArgs e)
    {
        // Type 3 deletes the checked rows. Every other type passes an empty key string and relies
        // on the type value alone.
        int type = int.Parse(D_BatchTypes.SelectedItem.Value.ToString());
        SendBox_Sing_GroupBl batchdeleteBll = new SendBox_Sing_GroupBl();
        int totalRows = 0;
        int seqNo = SessionInfo.getSeqNo();
        string area = "";

        if (type == 3)
        {
            area = "'";
            foreach (GridViewRow gr in SingleSendList.Rows)
            {
                if (((CheckBox)gr.FindControl("CheckBox2")).Checked == true)
                {
                    area = area + QuoteLiteral(gr.Cells[gr.Cells.Count - 1].Text.ToString().Trim()) + "','";

                }
            }
            area += "'";
        }

        int lastRows, lastRows2;

        // "''" means type 3 with no row checked, so no delete call is made, but the grid is still
        // rebound below.
        if (area == "''")
        {
            MsgBox("没有选中任何记录！");
        }
        else
        {
            if (IsDelete == 1)
            {
                batchdeleteBll.GetSingleSend_TotalRows(seqNo, IsDelete, ref totalRows);
                lastRows = totalRows;

                if (area.Length > 0)
                {
                    // Substring(0, Length - 3) drops the trailing empty literal: '7','9',''
                    // becomes '7','9'. For types other than 3 area is "", so the else branch
                    // passes "".
                    batchdeleteBll.DeleteSingle("", seqNo, 2, type, area.Substring(0, area.Length - 3), IsDelete);
                }
                else
                {
                    batchdeleteBll.DeleteSingle("", seqNo, 2, type, "", IsDelete);
                }

                batchdeleteBll.DeleteSingle("", seqNo, 2, type, area, IsDelete);

                batchdeleteBll.GetSingleSend_TotalRows(seqNo, IsDelete, ref totalRows);
                lastRows2 = totalRows;
                if (lastRows == lastRows2)
                {
                   MsgBox("没有删除任何记录！");
                }
                else
                {
                   MsgBox("成功删除" + (lastRows - lastRows2) + "条记录！");
                }

            }
            else if (IsDelete == 0)
            {
                // For the normal list the trimming depends on the type rather than on area's
                // length. As in the bin branch, the result message comes from the drop in the row
                // count.
                batchdeleteBll.GetSingleSend_TotalRows(seqNo, IsDelete, ref totalRows);
                lastRows = totalRows;

                if (type == 3)
                {
                    batchdeleteBll.DeleteSingle("", seqNo, 2, type, area.Substring(0, area.Length - 3), IsDelete);
                }
                else
                {
                    batchdeleteBll.DeleteSingle("", seqNo, 2, type, "", IsDelete);
                }
                batchdeleteBll.GetSingleSend_TotalRows(seqNo, IsDelete, ref totalRows);
                lastRows2 = totalRows;
                if (lastRows == lastRows2)
                {
                    MsgBox("没有删除任何记录！");
                }
                else
                {
                    MsgBox("成功删除" + (lastRows - lastRows2) + "条记录！");
                }
            }

            batchdeleteBll = null;
        }
        // Always rebinds with a recount, whether or not anything was deleted.
        SingleSendBoxBind(hiddType.Value, 1);
    }

    //批量重发
    protected void BatchReSend_Click(object sender, EventArgs e)
    {
        // Batch resend reads its mode from R_BatchTypes. Type 3 resends the checked rows; other
        // types pass an empty list and an empty gabageName.
        string gabageName = "";
        SendBox_Sing_GroupBl reBll = new SendBox_Sing_GroupBl();
        string l_Nums = "";
        string appCode = SessionInfo.getAppCode();
        int seqNo = SessionInfo.getSeqNo();

        int isDelete = -1;
        if (IsDelete == 0)
        { isDelete = 0; }
        else
        { isDelete = 1; }
        // The selected value must be an integer string, because Convert.ToInt32 throws otherwise.
        int batchType = Convert.ToInt32(R_BatchTypes.SelectedItem.Value);

        if (batchType == 3)
        {
            l_Nums = "'";
            foreach (GridViewRow gr in SingleSendList.Rows)
            {
                if (((CheckBox)gr.FindControl("CheckBox2")).Checked == true)
                {
                    l_Nums = l_Nums + QuoteLiteral(gr.Cells[gr.Cells.Count - 1].Text.ToString().Trim()) + "','";
                }
            }
            l_Nums += "'";
        }

        // This can only match for type 3 with nothing checked; other types leave l_Nums as "".
        if (l_Nums == "''")
        {
            MsgBox("没有选中任何记录！");
        }
        else
        {
            int iSucceed = -1;
            int iFail = -1;

            if (batchType == 3)
            {
                // The trailing empty literal is trimmed the same way as in batch delete, so
                // '7','9','' becomes '7','9'.
                reBll.ReSendFax(appCode, seqNo, isDelete, batchType, l_Nums.Substring(0, l_Nums.Length - 3), gabageName, ref iSucceed, ref iFail);
            }
            else
            {
                reBll.ReSendFax(appCode, seqNo, isDelete, batchType, l_Nums, gabageName, ref iSucceed, ref iFail);
            }

            if (iSucceed != -1 && iSucceed != 0)
            {
                MsgBox("重发成功" + iSucceed + "条记录！");
            }
            else if (iFail != -1 && iFail != 0)
            {
                MsgBox("重发失败" + iFail + "条记录！");
            }
            else
            {
                MsgBox("没有重发成功任何记录！");
            }

        }
        SingleSendBoxBind(hiddType.Value, 1);
    }

    //文件下载
    protected void SingleSendList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Only the updown command is handled here; its trimmed argument goes to BrowseFile.
        if (e.CommandName == "updown")
        {
            string info = e.CommandArgument.ToString();
            BrowseFile(info.Trim());
        }
    }

    //修改主题
    protected void SingleSendList_RowDataBound(Object sender, GridViewRowEventArgs e)
    {
        // Each row event reruns the current page's query with boundSts and isTotal 0. It then
        // reads the data row at the same RowIndex, so the tooltips are right only while that query
        // returns the bound rows in the same order.
        SendBox_Sing_GroupBl bll = new SendBox_Sing_GroupBl();
        SingleGroupSendData pagedata = GetPageParameter(0);
        pagedata.Sts = boundSts;
        string rows = null;
        DataSet ds = bll.GetSingleSendList(pagedata, ref rows);
        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=''");
                    e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor='#F8F7F7'");
                    // Clicking cell 4 calls the client function changeText with the row's key from
                    // the last cell, which the tooltips use for editing the subject in place.
                    e.Row.Cells[4].Attributes.Add("onclick", "changeText(this,'" + e.Row.Cells[e.Row.Cells.Count - 1].Text.ToString() + "')");
                    // An empty subject gets the plain edit hint, while a non-empty one is quoted
                    // in the tooltip.
                    if (ds.Tables[0].Rows[e.Row.RowIndex]["Subject"].ToString().Equals(""))
                    {
                        e.Row.Cells[4].ToolTip = "点击可进行修改主题，空白处再点击实现更新主题";
                    }
                    else
                    {
                        e.Row.Cells[4].ToolTip = "主题为'" + ds.Tables[0].Rows[e.Row.RowIndex]["Subject"].ToString() + "',点击可进行修改主题，空白处再点击实现更新主题";
                    }
                    // Cells 10 and 11 get tooltips only when the receiver or the receiver company
                    // is non-empty.
                    if (!ds.Tables[0].Rows[e.Row.RowIndex]["Receiver"].ToString().Equals(""))
                    {
                        e.Row.Cells[10].ToolTip = "收件人为'" + ds.Tables[0].Rows[e.Row.RowIndex]["Receiver"].ToString() + "'";
                    }
                    if (!ds.Tables[0].Rows[e.Row.RowIndex]["ReceiverCompany"].ToString().Equals(""))
                    {
                        e.Row.Cells[11].ToolTip = "收件人单位为'" + ds.Tables[0].Rows[e.Row.RowIndex]["ReceiverCompany"].ToString() + "'";
                    }
                }
            }
        }

    }

    //查询
    protected void searchbut_Click(object sender, EventArgs e)
    {
        // A new search moves the pager back to its start and recounts the rows.
        AspNetPager1.CurrentPageIndex = 0;
        SingleSendBoxBind(hiddType.Value, 1);
    }

    //分页
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        // A page change keeps the filter and reuses the total cached in hdTotalRows.
        SingleSendBoxBind(hiddType.Value, 0);
    }
    //点击事件
    protected void GetRecord_Click(object sender, CommandEventArgs e)
    {
        hiddType.Value = e.CommandName;
        // Besides storing the keyword as the filter, the raw CommandName is shown in lblType.
        lblType.Text = e.CommandName;        
        AspNetPager1.CurrentPageIndex = 1;
        SingleSendBoxBind(hiddType.Value, 1);
    }
}

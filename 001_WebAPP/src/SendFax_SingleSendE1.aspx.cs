/*
 * Lists single-send fax records in a paged GridView filtered by send status, and lets the user
 * resend ticked records or export records to CSV. The current status filter lives in the hiddType
 * hidden field, so refresh, search and paging rebind with the same filter, and GetRecord_Click
 * switches it from a link button's CommandName. SingleSendBoxBind turns the filter into a Sts code
 * on the model from GetPageParameter, queries SendBox_Sing_GroupBl and stores the total row count
 * in hdTotalRows when isTotal is 1. Resend and export also go through SendBox_Sing_GroupBl, with
 * identifiers and account values from SessionInfo.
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
using Common;

public class SendFax_SingleSendE1 : BasePage
{
    protected HtmlHead Head1;
    protected HtmlForm form1;
    protected DropDownList selectTime;
    protected TextBox subject;
    protected TextBox fax_num;
    protected TextBox txtExtension;
    protected TextBox txtUserAcount;
    protected TextBox receiver;
    protected TextBox recieverCompany;
    protected Button searchbut;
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
    protected DropDownList exporttype;
    protected Button selexport;
    protected HiddenField hiddType;
    protected Literal TipDiv;
    protected GridView SingleSendList;
    protected AspNetPager AspNetPager1;
    protected HiddenField hdTotalRows;

    protected string msg = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        // The first view always shows all records; later views read the filter back from hiddType.
        string mytype = "allrecords";
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ReceiveFaxAjax));
        if (!IsPostBack)
        {
            SingleSendBoxBind(mytype, 1);
        }
    }

    /// <summary>
    /// Maps the filter name, compared in lower case, to a status code and a banner: allrecords,
    /// empty or null give 0, successrecords 1, faildrecords 2, sendingrecords 3 and notsendrecords
    /// 4; each branch also writes the name back into hiddType.
    /// </summary>
    private void SingleSendBoxBind(string mytypes, int isTotal)
    {
        SendBox_Sing_GroupBl re = new SendBox_Sing_GroupBl();
        SingleGroupSendData model = GetPageParameter(isTotal);
        string strTotal = "";
        int nPageCount = 0;
        DataSet ds = new DataSet();
        //如果是全部记录
        if (mytypes == "" || mytypes == null || mytypes.ToLower() == "allrecords")
        {
            TipDiv.Text = "";
            hiddType.Value = "allrecords";
            model.Sts = 0;
            ds = re.GetSingleSendListE(model, ref strTotal);

        }
        else if (mytypes.ToLower() == "successrecords")//如果是发送成功
        {
            TipDiv.Text = "<div id=\"DivLookType\">当前查看的标记是：发送成功</div>";
            model.Sts = 1;
            hiddType.Value = "successrecords";
            ds = re.GetSingleSendListE(model, ref strTotal);
        }
        else if (mytypes.ToLower() == "faildrecords")//如果是发送失败
        {
            TipDiv.Text = "<div id=\"DivLookType\">当前查看的标记是：发送失败</div>";
            model.Sts = 2;
            hiddType.Value = "faildrecords";
            ds = re.GetSingleSendListE(model, ref strTotal);
        }
        else if (mytypes.ToLower() == "sendingrecords")//如果是发送中
        {
            TipDiv.Text = "<div id=\"DivLookType\">当前查看的标记是：正在发送中</div>";
            model.Sts = 3;
            hiddType.Value = "sendingrecords";
            ds = re.GetSingleSendListE(model, ref strTotal);
        }
        else if (mytypes.ToLower() == "notsendrecords")//如果是未能发送
        {
            TipDiv.Text = "<div id=\"DivLookType\">当前查看的标记是：未能发送</div>";
            model.Sts = 4;
            hiddType.Value = "notsendrecords";
            ds = re.GetSingleSendListE(model, ref strTotal);
        }
        // isTotal 1 saves the freshly returned total; isTotal 0 reads the saved one, so paging
        // needs an earlier bind with 1.
        if (isTotal == 1)
        {
            hdTotalRows.Value = strTotal.ToString();
        }
        else
        {
            strTotal = hdTotalRows.Value;
        }
        // An unmatched filter name leaves ds as an empty DataSet with no tables, so neither branch
        // runs and the grid keeps what it showed before.
        if (ds != null && ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                Public.BindGridView(SingleSendList, ds);
                // Page count is total over page size rounded up: total 41 with PageSize 10 gives
                // 4, 4 * 10 = 40 is below 41, so 5 pages.
                nPageCount = Convert.ToInt32(strTotal) / AspNetPager1.PageSize;
                if (nPageCount * AspNetPager1.PageSize < Convert.ToInt32(strTotal))
                    nPageCount++;
                Global.pagerbind(AspNetPager1, Convert.ToInt32(strTotal), nPageCount);
            }
            else
            {
                // An empty result clears both grid and pager so rows from the previous bind are
                // not left on screen.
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
    /// Builds the query model from the search boxes, pager state and session values, including
    /// Linenum; Sts is not set here and callers set it.
    /// </summary>
    protected SingleGroupSendData GetPageParameter(int isTotal)
    {
        SingleGroupSendData model = new SingleGroupSendData();
        model.BeginTime = txtStartTime.Value.Trim();
        model.EndTime = txtEndTime.Value.Trim();
        model.FaxNum = fax_num.Text.Trim();
        model.Receiver = receiver.Text.Trim();
        model.Subject = subject.Text.Trim();
        model.ReceiverCompany = recieverCompany.Text.Trim();
        model.PageSize = AspNetPager1.PageSize;
        model.PageIndex = AspNetPager1.CurrentPageIndex;
        model.SeqNo = SessionInfo.getSeqNo();
        model.Extension = txtExtension.Text.Trim();
        model.UserAccount = txtUserAcount.Text.Trim();
        model.Linenum = SessionInfo.getLineNum();
        model.IsDelete = 0;
        model.IAppCode = "";//只有万一才调用此查询的时候,需要设置应用编码为"5"
        model.IsTotal = isTotal;
        // selectTime's value must parse as an integer, or Convert.ToInt32 throws.
        model.ClsID = Convert.ToInt32(this.selectTime.SelectedValue);
        return model;
    }

    protected void resf_Click(object sender, EventArgs e)
    {
        // Refresh keeps the current filter from hiddType and recounts the total.
        SingleSendBoxBind(hiddType.Value, 1);
    }
    /// <summary>
    /// Resends the records whose CheckBox2 is ticked, each identified by the text of its row's last
    /// cell, as one comma-separated list.
    /// </summary>
    protected void Comim_ReSend_Click(object sender, EventArgs e)
    {
        SendBox_Sing_GroupBl bl = new SendBox_Sing_GroupBl();
        bool MsgLabeal = false;

        string Linenum = SessionInfo.getLineNum();
        string Ids = "";
        string cAppCode = SessionInfo.getAppCode();
        int Seqno = SessionInfo.getSeqNo();
        int iIsIntel = 0;
        // The channel code comes from Constant.send_channel_internet and must convert to an
        // integer.
        int cMyChannel = Convert.ToInt32(Constant.send_channel_internet);
        int nSuccessCount = -1;
        int nFailCount = -1;

        foreach (GridViewRow row in SingleSendList.Rows)
        {
            if (((CheckBox)row.FindControl("CheckBox2")).Checked)
            {
                MsgLabeal = true;
                Ids += row.Cells[row.Cells.Count - 1].Text.ToString().Trim() + ",";
            }
        }
        // With nothing ticked the method stops after the prompt; otherwise the grid is rebound
        // once before the resend and again after it.
        if (MsgLabeal)
        {
            SingleSendBoxBind(hiddType.Value, 1);
        }
        else
        {
            MsgBox("请从列表中选择要重发的传真记录！");
            return;
        }

        // Ids is non-empty here and ends with a comma, which Substring removes, so "17,18,"
        // becomes "17,18"; both counts start at -1 and come back through ref.
        bl.ReSendFaxE(cAppCode,Seqno, Linenum, iIsIntel, cMyChannel, Ids.Substring(0, Ids.Length - 1), ref nSuccessCount, ref nFailCount);
        // The success count is reported when it is neither -1 nor 0; otherwise the failure count
        // is reported under the same test, so success 0 and failure 3 reports three failures.
        if (nSuccessCount != -1 && nSuccessCount != 0)
        {
            MsgBox("重发成功" + nSuccessCount + "条记录！");
        }
        else if (nFailCount != -1 && nFailCount != 0)
        {
            MsgBox("重发失败" + nFailCount + "条记录！");
        }
        else
        {
            MsgBox("没有重发成功任何记录！");
        }
        SingleSendBoxBind(hiddType.Value, 1);
        bl = null;
    }

    /// <summary>
    /// Exports records matching the current filters to CSV, with the status from exporttype: all
    /// gives 0, success 1, fail 2 and any other value 4.
    /// </summary>
    protected void selexport_Click(object sender, EventArgs e)
    {
        string img = this.exporttype.SelectedItem.Value;
        SendBox_Sing_GroupBl bl = new SendBox_Sing_GroupBl();
        SingleGroupSendData model = GetPageParameter(0);


        if (img == "all")
        {
            model.Sts = 0;
        }
        else if (img == "success")
        {
            model.Sts = 1;
        }
        else if (img == "fail")
        {
            model.Sts = 2;
        }
        else
        {
            model.Sts = 4;
        }

        // Failures in the query, in reading Tables[0] from a set with no tables, or in the export
        // all end in the catch with a generic error message.
        try
        {
            DataSet ds = bl.GetSendSingle_Fax_Num_Excel_E(model);
            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    MyExportFile.ExportToCSV(ds, "Send_" + DateTime.Now.ToShortDateString(), this.Page, 2);
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "export4", "<script>alert('没有任何记录，不能导出！');</script>");
                }               
            }
            else
            {
                Public.MessageBox("系统错误！");
            }
            ds.Dispose();
        }
        catch
        {
            Public.MessageBox("系统错误！");
        }
        finally
        {
            bl = null;
        }
    }
    /// <summary>
    /// Show reads the fax file from the third comma-separated field of the argument; updown passes
    /// the trimmed argument to BrowseFile.
    /// </summary>
    protected void SingleSendList_RowCommand(object sender, GridViewCommandEventArgs e)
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
    }
    /// <summary>
    /// Adds hover colouring to data rows; the tooltip's cell index 9 must match the grid's column
    /// layout.
    /// </summary>
    protected void SingleSendList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=''");
            e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor='#F8F7F7'");
            e.Row.Cells[9].ToolTip = "点击可进行查看";
        }
    }
    protected void searchbut_Click(object sender, EventArgs e)
    {
        // A new search returns to page index 0 and recounts under the current filter.
        AspNetPager1.CurrentPageIndex = 0;
        SingleSendBoxBind(hiddType.Value, 1);
    }
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        // Page changes keep the filter and reuse the stored total through isTotal 0.
        SingleSendBoxBind(hiddType.Value, 0);
    }
    /// <summary>
    /// Link buttons carry a filter name as CommandName, which replaces hiddType; the bind then
    /// starts at page index 1, while the search button starts at 0.
    /// </summary>
    protected void GetRecord_Click(object sender, CommandEventArgs e)
    { 
        hiddType.Value = e.CommandName;
        AspNetPager1.CurrentPageIndex = 1;
        SingleSendBoxBind(hiddType.Value,1);
    }

}

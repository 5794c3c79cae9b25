/*
 * Lists single-send fax records for the session's account and line in a paged grid filtered by
 * send status. The user can search, resend checked rows, export to CSV, and view or download a
 * fax. The status filter travels between postbacks in hiddType as one of five keywords.
 * SingleSendBoxBind turns that keyword into a Sts code, builds the query with GetPageParameter,
 * and binds the grid and pager. Searches, status switches, refreshes and resends recount rows
 * (isTotal 1) and cache the total in hdTotalRows; pager changes reuse it.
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


public class SendFax_SingleSendE : BasePage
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
        // The first load always shows every status.
        string myTypes = "allrecords";

        // Lets client script on the page call ReceiveFaxAjax through AjaxPro.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ReceiveFaxAjax));
        
        if (!IsPostBack)
        {
            SingleSendBoxBind(myTypes, 1);            
        }        
    }

    /// <summary>
    /// 查询条件
    /// </summary>
    /// <returns></returns> 
    private void SingleSendBoxBind(string mytypes, int isTotal)
    {
        // The keyword maps to Sts as follows: allrecords 0, successrecords 1, faildrecords 2,
        // sendingrecords 3, notsendrecords 4. Empty or null also counts as all, and matching
        // ignores case. The matched keyword is written back to hiddType in lower case. An unknown
        // keyword matches no branch, so ds stays the empty new DataSet and nothing is rebound.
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
            ds = bll.GetSingleSendListE(pagedata, ref lRowcount); //全部
        }
        else if (mytypes.ToLower() == "successrecords")
        {
            TipDiv.Text = "<div id=\"DivLookType\">当前查看的标记是：发送成功</div>";
            pagedata.Sts = 1;
            hiddType.Value = "successrecords";
            ds = bll.GetSingleSendListE(pagedata, ref lRowcount);
        }
        else if (mytypes.ToLower() == "faildrecords")
        {
            TipDiv.Text = "<div id=\"DivLookType\">当前查看的标记是：发送失败</div>";
            pagedata.Sts = 2;
            hiddType.Value = "faildrecords";
            ds = bll.GetSingleSendListE(pagedata, ref lRowcount);
        }
        else if (mytypes.ToLower() == "sendingrecords")
        {
            TipDiv.Text = "<div id=\"DivLookType\">当前查看的标记是：正在发送中</div>";
            pagedata.Sts = 3;
            hiddType.Value = "sendingrecords";
            ds = bll.GetSingleSendListE(pagedata, ref lRowcount);
        }
        else if (mytypes.ToLower() == "notsendrecords")
        {
            TipDiv.Text = "<div id=\"DivLookType\">当前查看的标记是：未能发送</div>";
            pagedata.Sts = 4;
            hiddType.Value = "notsendrecords";
            ds = bll.GetSingleSendListE(pagedata, ref lRowcount);
        }

        // Either way lRowcount ends up as a string holding the total, which Convert.ToInt32 parses
        // below.
        if (isTotal == 1)
        {
            hdTotalRows.Value = lRowcount.ToString();
        }
        else 
        {
            lRowcount = hdTotalRows.Value;
        }
        // A result with no tables leaves the grid and pager as they were.
        if (ds != null && ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                Public.BindGridView(SingleSendList, ds);
                // Rounds up. With 101 rows and a page size of 10, 101/10 gives 10, and 100 < 101,
                // so there are 11 pages.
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
    /// Copies the trimmed search fields, the pager position and the session's sequence and line
    /// numbers into a new query object. Sts is not set here, so each caller sets it before
    /// querying.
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
        pagedata.Extension = txtExtension.Text.Trim();
        pagedata.UserAccount = txtUserAcount.Text.Trim();
        pagedata.Linenum = SessionInfo.getLineNum();
        pagedata.IsDelete = 0;
        pagedata.IAppCode = "";
        pagedata.IsTotal = isTotal;
        // The selected value of selectTime must be an integer string, because Convert.ToInt32
        // throws otherwise.
        pagedata.ClsID = Convert.ToInt32(selectTime.SelectedValue);
        return pagedata;
    }

    protected void resf_Click(object sender, EventArgs e)
    {
        // Refresh keeps the current status filter and pager position but recounts the rows.
        SingleSendBoxBind(hiddType.Value, 1);
    }

    //重发
    protected void Comim_ReSend_Click(object sender, EventArgs e)
    {
        // The session's line number is what goes into the appCode argument of ReSendFaxE; the app
        // code goes in strAppCode.
        SendBox_Sing_GroupBl reBll = new SendBox_Sing_GroupBl();
        bool f = false;
        string appCode = SessionInfo.getLineNum();
        string sqlString = "";
        string strAppCode = SessionInfo.getAppCode();
        int seqNo = SessionInfo.getSeqNo();
        int isDelete = 0;
        int batchType = 3;
        int iSucceed = -1;
        int iFail = -1;
        foreach (GridViewRow gr in SingleSendList.Rows)
        {
            if (((CheckBox)gr.FindControl("CheckBox2")).Checked == true)
            {
                f = true;
                // The last grid cell holds the record key. Checked keys 7 and 9 build "7,9,", and
                // the trailing comma is cut off before the call.
                sqlString = sqlString + gr.Cells[gr.Cells.Count - 1].Text.ToString().Trim() + ",";
            }
        }
        // The selection has already been copied into sqlString, so rebinding here does not lose
        // it. With nothing checked, the handler stops before the resend call.
        if (f)
        {
            SingleSendBoxBind(hiddType.Value, 1);
        }
        else
        {
            MsgBox("请从列表中选择要重发的传真记录！");
            return;
        }

        reBll.ReSendFaxE(strAppCode, seqNo, appCode, isDelete, batchType,
            sqlString.Substring(0, sqlString.Length - 1),
            ref iSucceed, ref iFail);
        // A success count takes priority; the failure count is shown only when nothing succeeded.
        // A value of -1 means the out argument kept its starting value.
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
        // Rebinding after the call shows the updated statuses and recounts the rows.
        SingleSendBoxBind(hiddType.Value, 1);
        reBll = null;

    }

    //导出
    protected void selexport_Click(object sender, EventArgs e)
    {
        // Export maps the list value to Sts: all 0, success 1, fail 2, anything else 4. The query
        // runs with isTotal 0.
        string exportsendType = exporttype.SelectedItem.Value;

        SendBox_Sing_GroupBl bll = new SendBox_Sing_GroupBl();
        SingleGroupSendData pagedata = GetPageParameter(0);

        if (exportsendType == "all")
        { pagedata.Sts = 0; }
        else if (exportsendType == "success")
        { pagedata.Sts = 1; }
        else if (exportsendType == "fail")
        { pagedata.Sts = 2; }
        else { pagedata.Sts = 4; }

        try
        {
            DataSet ds = bll.GetSendSingle_Fax_Num_Excel_E(pagedata);
            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The CSV file is named "Send_" plus the current short date.
                    MyExportFile.ExportToCSV(ds, "Send_" + DateTime.Now.ToShortDateString(), Page,2);
                }
                else
                {
                    ClientScript.RegisterStartupScript(GetType(), "export4", "<script>alert('没有任何记录，不能导出！');</script>");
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
            // Any exception during the query or the export ends up as the generic system error
            // message.
            Public.MessageBox("系统错误！");
        }
        finally
        {
            bll = null;
        }

    }


    //文件下载
    protected void SingleSendList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Show")
        {
            // The Show argument is comma-separated, and its third element (index 2) is the record
            // number passed to FaxShow.
            string info = e.CommandArgument.ToString();
            string[] infoArr = info.Split(',');
            string sendtime = infoArr[0].ToString();
            string l_num = infoArr[2].ToString();
            FaxShow(l_num);
        }

        if (e.CommandName == "updown")
        {
            string info = e.CommandArgument.ToString();
            // For updown the trimmed argument goes to BrowseFile.
            BrowseFile(info.Trim());
        }
    }

    protected void SingleSendList_RowDataBound(Object sender, GridViewRowEventArgs e)
    {
        // Only data rows get the hover highlight and the tooltip on column 9; header and footer
        // rows are left alone.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=''");
            e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor='#F8F7F7'");

            e.Row.Cells[9].ToolTip = "点击可进行查看";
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
        // The clicked link's CommandName is the status keyword, so it becomes the new filter.
        hiddType.Value = e.CommandName;
        AspNetPager1.CurrentPageIndex = 1;
        SingleSendBoxBind(hiddType.Value, 1);
    }
}

/*
 * Serves the single-send fax list. Each request reads the IsDelete query flag to choose between
 * the normal list and the trash view, then binds one page of records from SendBox_Sing_GroupBl
 * into the repeater and pager. The filter fields, the current status filter (hiddType) and the
 * total row count (hdTotalRows) survive postbacks in controls. The trash, resend, export and
 * delete handlers build their criteria from these controls and then rebind. Checked rows become a
 * quoted, comma-separated list of batch numbers read from each row's hd_BatchNo cell. Counts taken
 * before and after an operation give the number reported to the user.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Fax.BLL;
using Fax.Model;
using System.Data.SqlClient;
using Wuqi.Webdiyer;
using IXDAVO.FaxServer;
public partial class SendFax_SingleSend : BasePage
{
    /// <summary>
    /// HTML fragment for the page; it stays empty unless binding finds no rows.
    /// </summary>
    protected  string msg = "";
    /// <summary>
    /// A value of 1 selects the trash view. Any other value is treated as the normal list in
    /// GetPageParameter. It is re-read from the query string on every request, because the field is
    /// not kept between postbacks.
    /// </summary>
    private int IsDelete = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ReceiveFaxAjax));
        AjaxPro.Utility.RegisterTypeForAjax(typeof(SendFaxAjax));
        string type = "allrecords";      
        try
        {
            // A missing or non-numeric IsDelete throws here and falls back to 0, the normal list.
            IsDelete = int.Parse(Request.QueryString["IsDelete"]);
        }
        catch
        {
            IsDelete = 0;
        }
        // The trash view hides the sending link, the separator and the move-to-trash button, since
        // those act on the normal list.
        if (IsDelete == 1)
        {
            Title = "垃圾箱--单发";
            sending.Visible = false;
            line.Visible = false;
            putIntoGabage.Visible = false;
        } 
        // This is a shared static, so the first request that finds it unset fills it in for every
        // later request in the application.
        if (BasePage.FaxVirtualPath == null)
        {
            BasePage.FaxVirtualPath = "FaxFile";
        }
        // Postback handlers rebind on their own, so the initial 'allrecords' bind with a fresh
        // total happens only on first load.
        if (!IsPostBack)
        {
            SingleSendBoxBind(type,1);
        }

    }
    #region 把列表中检索的数据绑定到GRIDVIEW中
    /// <summary>
    /// mytypes picks the status filter. isTotal controls the total: 1 stores the count returned by
    /// the query in hdTotalRows, and 0 reuses the stored count, which is what paging does.
    /// </summary>
    private void SingleSendBoxBind(string mytypes,int isTotal)
    {
        SendBox_Sing_GroupBl ReceiveFaxBox = new SendBox_Sing_GroupBl();

        SingleGroupSendData ReceivePageData = GetPageParameter(isTotal);
        string strTotalRows = "";
        int currentPageIndex = 0;

        DataSet dataset = new DataSet();

        

        // Each recognised type maps to a Sts code (all 0, success 1, failed 2, sending 3, not sent
        // 4). The type is written back to hiddType so later postbacks keep the same filter. An
        // unrecognised type runs no query and leaves an empty DataSet with no tables, so nothing
        // is rebound.
        if (mytypes == "" || mytypes == null || mytypes.ToLower() == "allrecords")
        {
            this.TipDiv.Text = "";
            this.hiddType.Value = "allrecords";
            ReceivePageData.Sts = 0;
            dataset = ReceiveFaxBox.GetSingleSendList(ReceivePageData, out strTotalRows);
        }
        else if (mytypes.ToLower() == "successrecords")
        {
            this.TipDiv.Text = "<div id=\"DivLookType\">当前查看的标记是：发送成功</div>";
            ReceivePageData.Sts = 1;
            this.hiddType.Value = "successrecords";
            dataset = ReceiveFaxBox.GetSingleSendList(ReceivePageData, out strTotalRows);
        }
        else if (mytypes.ToLower() == "faildrecords")
        {
            this.TipDiv.Text = "<div id=\"DivLookType\">当前查看的标记是：发送失败</div>";
            ReceivePageData.Sts = 2;
            this.hiddType.Value = "faildrecords";
            dataset = ReceiveFaxBox.GetSingleSendList(ReceivePageData, out strTotalRows);
        }
        else if (mytypes.ToLower() == "sendingrecords")
        {
            this.TipDiv.Text = "<div id=\"DivLookType\">当前查看的标记是：正在发送中</div>";
            ReceivePageData.Sts = 3;
            this.hiddType.Value = "sendingrecords";
            dataset = ReceiveFaxBox.GetSingleSendList(ReceivePageData, out strTotalRows);
        }
        else if (mytypes.ToLower() == "notsendrecords")
        {
            this.TipDiv.Text = "<div id=\"DivLookType\">当前查看的标记是：未能发送</div>";
            ReceivePageData.Sts = 4;
            this.hiddType.Value = "notsendrecords";
            dataset = ReceiveFaxBox.GetSingleSendList(ReceivePageData, out strTotalRows);
        }       

        if (isTotal == 1)
        {
            this.hdTotalRows.Value = strTotalRows.ToString();
        }
        else
        {
            strTotalRows = this.hdTotalRows.Value;
        }


        if (dataset != null)
        {
            if (dataset.Tables.Count > 0)
            {
                if (dataset.Tables[0].Rows.Count > 0)
                {
                    this.Rpt_SingleSendList.DataSource = dataset;
                    this.Rpt_SingleSendList.DataBind();

                    // The page count is the ceiling of total divided by page size. For 45 rows
                    // with PageSize 20, 45/20 = 2, and since 2*20 = 40 < 45 it rises to 3.
                    currentPageIndex = Convert.ToInt32(strTotalRows) / AspNetPager1.PageSize;
                    if ((currentPageIndex) * AspNetPager1.PageSize < Convert.ToInt32(strTotalRows))
                        currentPageIndex++;
                    Global.pagerbind(this.AspNetPager1, Convert.ToInt32(strTotalRows), currentPageIndex);
                }
                else
                {
                    // Clearing the source and zeroing RecordCount empties both the repeater and
                    // the pager, instead of leaving the previous page on screen.
                    this.Rpt_SingleSendList.DataSource =null;
                    this.Rpt_SingleSendList.DataBind();

                    this.AspNetPager1.RecordCount = 0;
                    this.AspNetPager1.DataBind();
                    msg = "<div align=\"center\">没有任何记录！</div>";
                }
            }

        }
        dataset.Dispose();
    }
    #endregion
    #region 获取页面查询条件
    /// <summary>
    /// Copies the search form, pager position, session SeqNo and view flags into one query object.
    /// Sts is left for the caller to set. ClsID comes from selectTime, whose selected value must
    /// parse as an integer or this throws.
    /// </summary>
    protected SingleGroupSendData GetPageParameter(int isTotal)
    {
        SingleGroupSendData myReceiveFaxData = new SingleGroupSendData();

        myReceiveFaxData.BeginTime = txtStartTime.Value.Trim();
        myReceiveFaxData.EndTime = txtEndTime.Value.Trim();
        myReceiveFaxData.FaxNum = this.fax_num.Text.Trim();
        myReceiveFaxData.Receiver = this.receiver.Text.Trim();
        myReceiveFaxData.Subject = this.subject.Text.Trim();
        myReceiveFaxData.ReceiverCompany = this.recieverCompany.Text.Trim();
        myReceiveFaxData.PageSize = AspNetPager1.PageSize;
        myReceiveFaxData.PageIndex = AspNetPager1.CurrentPageIndex;
        myReceiveFaxData.SeqNo = SessionInfo.getSeqNo();

        // Only IsDelete == 1 queries trash records; anything else queries the normal list.
        if (IsDelete == 1)
        {
            myReceiveFaxData.IsDelete = 1;
        }
        else
        {
            myReceiveFaxData.IsDelete = 0;
        }
        myReceiveFaxData.IsTotal = isTotal;
        myReceiveFaxData.ClsID = Convert.ToInt32(this.selectTime.SelectedValue);
        return myReceiveFaxData;

    }
    #endregion
    //刷新
    protected void resf_Click(object sender, EventArgs e)
    {
        SingleSendBoxBind(this.hiddType.Value, 1);

    }
    #region  放入垃圾箱
    protected void putIntoGabage_Click(object sender, EventArgs e)
    {
        SendBox_Sing_GroupBl batchBl = new SendBox_Sing_GroupBl();

        // Checked batch numbers become a quoted list. With batches A and B checked, the string
        // grows from "'" to "'A','B','", and the closing quote gives "'A','B',''". With nothing
        // checked it is "''".
        string s = "'";

        foreach (RepeaterItem i in Rpt_SingleSendList.Items)
        {
            if (((CheckBox)i.FindControl("CheckBox2")).Checked)
            {
                s = s + ((HtmlTableCell)(i.FindControl("hd_BatchNo"))).InnerText + "','";
            }
        }
        s += "'";

        string appcode = SessionInfo.getAppCode();
        int seqno = SessionInfo.getSeqNo();
        int deletetype = 1;  //删除类型分为4类：1，放入垃圾箱。2，彻底删除。3，根据标记批量删除    
        int rlltype = 3;   //根据标记批量删除的时候的类型。0：all 1：成功。2：失败 3：根据批号选择
        int all = 0;

        // The totals before and after the move give the count reported to the user.
        batchBl.GetSingleSend_TotalRows(seqno, IsDelete, out all);
        int myall = all;

        batchBl.DeleteSingle(appcode, seqno, deletetype, rlltype, s, IsDelete);


        batchBl.GetSingleSend_TotalRows(seqno, IsDelete, out all);
        int now = all;

        if (myall == now)
        {
            MsgBox("没有放入垃圾箱任何记录！");
        }
        else
        {
            MsgBox("成功放入垃圾箱" + (myall - now) + "条记录！");
        }

        SingleSendBoxBind(this.hiddType.Value, 1);
        batchBl = null;


    }
    #endregion  

    #region 重发选中的记录
    protected void Comim_ReSend_Click(object sender, EventArgs e)
    {
        SendBox_Sing_GroupBl batchBl = new SendBox_Sing_GroupBl();

        string id = "'";

        string appcode = SessionInfo.getAppCode();
        int seqno = SessionInfo.getSeqNo();


        // st tells ReSendFax which set to resend from: 0 for the normal list, 1 for the trash.
        int st = -1;
        if (IsDelete == 0)
        {
            st = 0;
        }
        else
        {
            st = 1;
        }
        int rlltype = 3;
        int success = -1;
        int fail = -1;


        foreach (RepeaterItem i in this.Rpt_SingleSendList.Items)
        {
            if (((CheckBox)i.FindControl("CheckBox2")).Checked)
            {
                id = id + ((HtmlTableCell)(i.FindControl("hd_BatchNo"))).InnerText + "','";
            }
        }

        id += "'";




        int all = 0;
        batchBl.GetSingleSend_TotalRows(seqno, IsDelete, out all);
        string strStart = "";
        batchBl.ReSendFax(appcode, seqno, st, rlltype, id, strStart, out success, out fail);

        batchBl.GetSingleSend_TotalRows(seqno, IsDelete, out all);

        // Success takes priority. The failure count is reported only when no record succeeded, and
        // the final message appears when both are 0 or still -1.
        if (success != -1 && success != 0)
        {
            MsgBox("重发成功" + success + "条记录！");

        }
        else if (fail != -1 && fail != 0)
        {
            MsgBox("重发失败" + fail + "条记录！");
        }
        else
        {
            MsgBox("没有重发成功任何记录！");
        }

        SingleSendBoxBind(this.hiddType.Value, 1);
        batchBl = null;

    }
    #endregion 

    #region  按发送状态导出
    protected void selexport_Click(object sender, EventArgs e)
    {
        SendBox_Sing_GroupBl batchBl = new SendBox_Sing_GroupBl();

        try
        {
            // Export type 3 exports only the checked batches. Other values export every record
            // matching the current filters, with Sts set to that type, and leave sbatchno empty so
            // the selection check below is skipped.
            int exportType = Convert.ToInt32(this.exporttype.SelectedItem.Value.ToString());
            SingleGroupSendData ReceivePageData = GetPageParameter(0);
            ReceivePageData.Sts = exportType;
            string sbatchno = "";
            if (exportType == 3)
            {
                sbatchno = "'";
                foreach (RepeaterItem i in Rpt_SingleSendList.Items)
                {
                    if (((CheckBox)i.FindControl("CheckBox2")).Checked)
                    {
                        sbatchno = sbatchno + ((HtmlTableCell)(i.FindControl("hd_BatchNo"))).InnerText + "','";
                    }
                }
                sbatchno += "'";
            }


            // "''" means type 3 was chosen with no row checked.
            if (sbatchno == "''")
            {
                MsgBox("请从列表中选择要导出的传真记录！");
            }
            else
            {
                DataSet dataSet = batchBl.GetSendSingle_Fax_Num_Excel(ReceivePageData, sbatchno);

                if (dataSet != null)
                {
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        // Writes the rows as a CSV file named Send_ followed by the current short
                        // date.
                        MyExportFile.ExportToCSV(dataSet, "Send_" + DateTime.Now.ToShortDateString(), this.Page,2);
                    }
                    else
                    {
                        this.ClientScript.RegisterStartupScript(this.GetType(), "export2", "<script>alert('没有任何记录，不能导出！');</script>");
                    }
                }
                else
                {
                    Public.MessageBox("系统错误！");
                }
                dataSet.Dispose();
            }

        }
        catch (Exception exp)
        {
            log.Error(exp);
        }
        finally
        {
            batchBl = null;
        }
    }
    #endregion 
    #region 批量删除 按照标记 rule 0-10 当Rule为3 时，id 为 batchid 多个中间以','分隔
    protected void batchdelete_Click(object sender, EventArgs e)
    {

        // t is the deletion rule from D_BatchTypes. Only rule 3 builds a batch list from the
        // checked rows; other rules pass an empty list.
        int t = int.Parse(D_BatchTypes.SelectedItem.Value.ToString());

        SendBox_Sing_GroupBl batchBl = new SendBox_Sing_GroupBl();

        int all;

        int seqno = SessionInfo.getSeqNo();


        string s = "";
        if (t == 3)
        {
            s = "'";

            foreach (RepeaterItem i in Rpt_SingleSendList.Items)
            {
                if (((CheckBox)i.FindControl("CheckBox2")).Checked)
                {
                    s = s + ((HtmlTableCell)(i.FindControl("hd_BatchNo"))).InnerText + "','";
                }
            }
            s += "'";
        }

        if (s == "''")
        {
            MsgBox("没有选中任何记录！");
        }
        else
        {
            // Both branches delete permanently (type 2) and report the drop in the total count. An
            // IsDelete other than 0 or 1 skips deletion but still rebinds.
            if (IsDelete == 1)
            {
                batchBl.GetSingleSend_TotalRows(seqno, IsDelete, out all);
                int myall = all;
                //此处注意：首先是彻底删除，这时要加上删除类型，最后删除条件类型，最后是删除主键
                if (s.Length > 0)
                {
                    batchBl.DeleteSingle("", seqno, 2, t, s.Substring(0, s.Length - 3), IsDelete);
                }
                else
                {
                    batchBl.DeleteSingle("", seqno, 2, t, "", IsDelete);
                }
                batchBl.DeleteSingle("", seqno, 2, t, s, IsDelete);              
             
              
                batchBl.GetSingleSend_TotalRows(seqno, IsDelete,out all);
                int now = all; 
                
                if (myall == now)
                {
                    MsgBox("没有删除任何记录！");
                }
                else
                {
                    MsgBox("成功删除" + (myall - now) + "条记录！");
                }
               
                
                
            }
            else if (IsDelete == 0)
            {
                batchBl.GetSingleSend_TotalRows(seqno, IsDelete, out all);
                int myall = all; 
                //此处注意：首先是彻底删除，这时要加上删除类型，最后删除条件类型，最后是删除主键
                if (t == 3)
                {
                    batchBl.DeleteSingle("", seqno, 2, t, s.Substring(0, s.Length - 3), IsDelete);
                }
                else
                {
                    batchBl.DeleteSingle("", seqno, 2, t, "", IsDelete);
                }
                
                batchBl.GetSingleSend_TotalRows(seqno, IsDelete, out all);
                int now = all;

                if (myall == now)
                {
                    MsgBox("没有删除任何记录！");
                }
                else
                {
                    MsgBox("成功删除" + (myall - now) + "条记录！");
                }           
                
               
            }
            batchBl = null;
        }

        SingleSendBoxBind(this.hiddType.Value, 1);
    }
    #endregion

    #region 批量重发 按照标记 rule 0-10 当Rule为3 时，id 为 batchid 多个中间以','分隔
    protected void BatchReSend_Click(object sender, EventArgs e)
    {
        string strStart = "";

        SendBox_Sing_GroupBl batchBl = new SendBox_Sing_GroupBl();

        string s = "";

        string appcode = SessionInfo.getAppCode();
        int seqno = SessionInfo.getSeqNo();

        int st = -1;
        if (IsDelete == 0)
        {
            st = 0;
        }
        else
        {
            st = 1;
        }


        // rlltype is the resend rule from R_BatchTypes. Only rule 3 collects checked batches, and
        // only then is the list trimmed before the call.
        int rlltype = Convert.ToInt32(R_BatchTypes.SelectedItem.Value);
        if (rlltype == 3)
        {
            s = "'";

            foreach (RepeaterItem i in Rpt_SingleSendList.Items)
            {
                if (((CheckBox)i.FindControl("CheckBox2")).Checked)
                {
                    s = s + ((HtmlTableCell)(i.FindControl("hd_BatchNo"))).InnerText + "','";
                }
            }
            s += "'";
        }
        if (s == "''")
        {
            MsgBox("没有选中任何记录！");
        }
        else
        {
            int success = -1;
            int fail = -1;

            if (rlltype == 3)
            {
                batchBl.ReSendFax(appcode, seqno, st, rlltype, s.Substring(0, s.Length - 3), strStart, out success, out fail);

            }
            else
            {
                batchBl.ReSendFax(appcode, seqno, st, rlltype, s, strStart, out success, out fail);
            }

            if (success != -1 && success != 0)
            {
                MsgBox("重发成功" + success + "条记录！");

            }
            else if (fail != -1 && fail != 0)
            {
                MsgBox("重发失败" + fail + "条记录！");
            }
            else
            {
                MsgBox("没有重发成功任何记录！");
            }
        }

        SingleSendBoxBind(this.hiddType.Value, 1);
    }
    #endregion

    /// <summary>
    /// Only the "updown" command is handled. Its argument is the fax file name, which is trimmed
    /// and passed to BrowseFile.
    /// </summary>
    protected void SingleSendList_ItmCommand(object sender, RepeaterCommandEventArgs e)
    {
        if (e.CommandName == "updown")
        {
            string serverFaxName = e.CommandArgument.ToString();
            BrowseFile(serverFaxName.Trim());
        }
    }
    protected void SingleSendList_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {


        SendBox_Sing_GroupBl BL = new SendBox_Sing_GroupBl();
        SingleGroupSendData ReceivePageData = GetPageParameter(0);
        ReceivePageData.Sts = 0;
        string count;
        DataSet dataset = BL.GetSingleSendList(ReceivePageData, out count);
    }

    #region 根据条件检索传真记录
    /// <summary>
    /// A new search resets the pager and fetches a fresh total under the current status filter.
    /// </summary>
    protected void searchbut_Click(object sender, EventArgs e)
    {
        AspNetPager1.CurrentPageIndex = 0;
        SingleSendBoxBind(this.hiddType.Value,1);
    }
    #endregion



    #region 点分页控件时传真记录
    /// <summary>
    /// Paging reuses the total stored in hdTotalRows instead of counting again.
    /// </summary>
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        SingleSendBoxBind(this.hiddType.Value, 0);
    }
    #endregion

    /// <summary>
    /// The link's CommandName is the status type, such as allrecords or successrecords. It is
    /// stored in hiddType so that search, refresh and paging stay on that status, and the list
    /// restarts at page 1 with a fresh total.
    /// </summary>
    protected void GetRecord_Click(object sender, CommandEventArgs e)
    {
        this.hiddType.Value = e.CommandName;
        this.lblType.Text = e.CommandName;
        AspNetPager1.CurrentPageIndex = 1;
        SingleSendBoxBind(this.hiddType.Value, 1);
    }
}

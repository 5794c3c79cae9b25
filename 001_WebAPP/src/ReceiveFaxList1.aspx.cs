/*
 * Code-behind for a received-fax list page that renders through a Repeater and handles filtering,
 * paging, CSV export, move-to-trash and deletion for the logged-in account; an IsDelete query
 * value of 1 switches it to the trash view. GetAll is the central routine: it builds the HTML
 * filter summary in DIVTIP, gathers the time option, date range, fax number, subject and read
 * flag, fetches one page from Fax_Recv_BillBl and binds the Repeater and pager. Hidden fields
 * carry state between postbacks: hidtype holds the read flag, hidList the selected IDs and
 * hdTotalRows the last counted total. Handlers that change the result reset the page or recount
 * before calling GetAll.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using AjaxPro;
using System.Data.SqlClient;
using Fax.Model;

public class ReceiveBox_ReceiveFaxList1 : BasePage
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.DropDownList selTime;
    protected System.Web.UI.WebControls.TextBox txtFax;
    protected System.Web.UI.WebControls.TextBox txtSub;
    protected System.Web.UI.WebControls.Button searchbut;
    protected System.Web.UI.WebControls.Label PanelDate;
    protected System.Web.UI.HtmlControls.HtmlInputText txtBeginTime;
    protected System.Web.UI.HtmlControls.HtmlInputText txtEndTime;
    protected System.Web.UI.WebControls.LinkButton LinkButton1;
    protected System.Web.UI.WebControls.LinkButton btnAll;
    protected System.Web.UI.WebControls.LinkButton btnNoRead;
    protected System.Web.UI.WebControls.LinkButton btnRead;
    protected System.Web.UI.WebControls.Button btnDele;
    protected System.Web.UI.WebControls.Button exportexcel;
    protected System.Web.UI.WebControls.HiddenField hidList;
    protected System.Web.UI.WebControls.HiddenField hidtype;
    protected System.Web.UI.WebControls.Literal DIVTIP;
    /// <summary>
    /// The Repeater is bound only when the first table has rows; otherwise GetAll clears it.
    /// </summary>
    protected System.Web.UI.WebControls.Repeater Rpt_RecvBoxList;
    protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected System.Web.UI.WebControls.DropDownList selDel;
    protected System.Web.UI.WebControls.Button batchdelete;
    /// <summary>
    /// Parsed from the query string on every request, falling back to 0; it feeds the list query,
    /// the export and the delete type.
    /// </summary>
    private int IsDelete = 0;//根据传入的值显示垃圾箱
    /// <summary>
    /// Receives an HTML notice from GetAll when the data set is null or the first table is missing
    /// or empty.
    /// </summary>
    public string msg = "";
    /// <summary>
    /// Stores the total from the last call with isTotal 1, and page changes read it back to size
    /// the pager.
    /// </summary>
    protected System.Web.UI.WebControls.HiddenField hdTotalRows;
    /// <summary>
    /// Both appSettings keys are read during type initialization; if either is missing, ToString on
    /// its null value throws and the page type cannot load.
    /// </summary>
    public static string recFilePath = System.Configuration.ConfigurationManager.AppSettings["RecFilePath"].ToString();
    public static string recvList = ConfigurationManager.AppSettings["RecvList"].ToString();

    protected void Page_Load(object sender, EventArgs e)
    {
        // AjaxPro registration runs on every request so client script can call these server types.
        Utility.RegisterTypeForAjax(typeof(ReceiveFaxAjax));
        Utility.RegisterTypeForAjax(typeof(Global));

        Utility.RegisterTypeForAjax(typeof(PublicAjax));
        Utility.RegisterTypeForAjax(typeof(UserAjax));
        try
        {
            // A missing or non-numeric IsDelete makes int.Parse throw, and the catch maps both
            // cases to the inbox view.
            IsDelete = int.Parse(Request.QueryString["IsDelete"]);
        }
        catch
        {
            IsDelete = 0;
        }

        // The trash view hides the move-to-trash button and uses the trash title.
        if (IsDelete == 1)
        {
            btnDele.Visible = false;
            this.Title = "垃圾箱--接收";
        }


        // The initial load uses no flag and recounts; later requests reload only through their
        // handlers.
        if (!IsPostBack)
        {
            GetAll("",1);
        }

        // Falls back to FaxFile when the base page's FaxVirtualPath has not been set.
        if (FaxVirtualPath == null)
        {
            FaxVirtualPath = "FaxFile";
        }

    }

    protected void btnGetflag_Click(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        // The clicked link's CommandName, such as all, noread or read, replaces the flag stored in
        // hidtype.
        string strFlag = e.CommandName;//获得的参数

        // Going back to page 1 keeps the index within the new, possibly smaller, result.
        AspNetPager1.CurrentPageIndex = 1;//设置为第一页
        GetAll(strFlag,1);
    }
    protected void HistoryList_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
    {

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // This handler takes GridView row arguments; for data rows it adds a hover colour and
            // puts the last column's text into a changeText call on cell index 5.
            e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=''");
            e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor='#F8F7F7'");
            //修改主题
            e.Row.Cells[5].Attributes.Add("onclick", "changeText(this," + e.Row.Cells[e.Row.Cells.Count - 1].Text.ToString() + ")");
            e.Row.Cells[5].ToolTip = "点击可进行修改主题，空白处再点击实现更新主题";
        }
    }
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        // Passes isTotal 0 so the pager is sized from hdTotalRows instead of a new count.
        GetAll(hidtype.Value,0);
    }

    protected void DelItems_Click(object sender, EventArgs e)
    {
        // Runs the same delete routine as batchdelete_Click.
        DelRev();
    }
    protected void resf_Click(object sender, EventArgs e)
    {
        // Reloads with a recount but keeps the current page index.
        GetAll(hidtype.Value,1);
    }

    protected void searchbut_Click(object sender, EventArgs e)
    {
        // Resets to page 1 because new criteria can leave the old page index past the end.
        AspNetPager1.CurrentPageIndex = 1;
        GetAll(hidtype.Value,1);
    }

    protected void Button3_Click(object sender, EventArgs e)
    {
        Fax.BLL.Fax_Recv_BillBl objFax = new Fax.BLL.Fax_Recv_BillBl();
        string strAppCode = SessionInfo.getAppCode();
        int nSeqNo = SessionInfo.getSeqNo();
        // This handler always sends type 1 with mode 2 and the hidList IDs, while DelRev sends
        // type 2 or 3 and takes its mode from selDel.
        int nType=1;//放入垃圾箱 1
        int nRecoveryRows = 0;
        int nDelType = 2;

        string strRealCallIDs = hidList.Value.Trim();
        // A list holding only "&nbsp;" counts as no selection.
        if (strRealCallIDs.Trim() == ("&nbsp;"))
        {
            MsgBox("请选择需要删除的记录！");
        }
        else
        {
            // The "&nbsp;," entries are stripped, e.g. "&nbsp;,12,15" becomes "12,15".
            objFax.DelRecvFax(strAppCode, nSeqNo, nType, nDelType, strRealCallIDs.Replace("&nbsp;,", ""), ref nRecoveryRows);
            // The count comes back through the ref argument; zero gives the nothing-deleted
            // message.
            if (nRecoveryRows == 0)
            {
                MsgBox("没有删除任何记录！");

            }
            else
            {
                MsgBox("成功放入垃圾箱" + nRecoveryRows + "条记录！");
            }

        }
        // hidList is emptied whether or not anything was sent, and the list then reloads with a
        // fresh count.
        hidList.Value = "";
        GetAll(hidtype.Value,1);
    }

    protected void exportexcel_Click(object sender, System.EventArgs e)
    {
        Fax.BLL.Fax_Recv_BillBl Recv_Bill = new Fax.BLL.Fax_Recv_BillBl();

        // Export gathers the same filters as GetAll but passes no paging arguments.
        string strChecktime = selTime.SelectedItem.Value;//获得查看时间
        string strBeginTime = "";
        if (txtBeginTime.Value.Trim() != "")
        {
            strBeginTime = txtBeginTime.Value.Trim();
        }

        string strEndTime = "";
        if (txtEndTime.Value.Trim() != "")
        {
            strEndTime = txtEndTime.Value.Trim();
        }

        string strTopic = "";
        if (txtSub.Text.Trim() != "")
        {
            strTopic = txtSub.Text.Trim();

        }

        string strFax = "";
        if (txtFax.Text.Trim() != "")
        {
            strFax = txtFax.Text.Trim();

        }

        string strAppCode = SessionInfo.getAppCode();
        int nSeqNo = SessionInfo.getSeqNo();
        string strAllot;
        // Maps the flag to all (-1), unread (0) or read (1); an empty or unknown flag falls back
        // to -1.
        if (hidtype.Value.Equals("all"))
        {
            strAllot = "-1";//已读和未读的全部记录
        }
        else if (hidtype.Value.Equals("noread"))
        {
            strAllot = "0";//未分配的记录
        }
        else if (hidtype.Value.Equals("read"))
        {
            strAllot = "1"; //已分配的记录
        }
        else
        {
            strAllot = "-1";//已读和未读的全部记录
        }

        try
        {

            // Parsing or query failures are caught below and shown as a generic error message.
            DataSet dsRecvFaxList = Recv_Bill.GetRecv_Fax_Num_Excel(strAppCode, nSeqNo, strFax, int.Parse(strChecktime), strBeginTime, strEndTime, strTopic, int.Parse(strAllot), IsDelete);
            if (dsRecvFaxList != null)
            {
                if (dsRecvFaxList.Tables[0].Rows.Count > 0)
                {
                    // The file is named Recv_ plus the short date string, so its format depends on
                    // the server culture; an empty first table only triggers an alert.
                    MyExportFile.ExportToCSV(dsRecvFaxList, ("Recv_" + System.DateTime.Now.ToShortDateString()), this.Page, 1);
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "export2", "<script>alert('没有任何记录，不能导出！');</script>");
                }

                // The data set is disposed after exporting or alerting, but only when the query
                // returned one.
                dsRecvFaxList.Dispose();
            }
            else
            {
                Public.MessageBox("系统错误！");
            }

        }
        catch
        {
             Public.MessageBox("程序出错！");
        }
        finally
        {
            Recv_Bill = null;
        }
    }

    protected void batchdelete_Click(object sender, EventArgs e)
    {
        DelRev();
    }



    /// <summary>
    /// 获得列表
    /// <paramref name="isTotal">首次进入查询，需要重新计算总量，其它日期查询不需要重新计算总量</paramref>
    /// </summary>
    protected void GetAll(string type, int isTotal)
    {
        //获得标记 hidtype
        if (type != "")
        {
            // Passing an empty string keeps the flag already stored in hidtype.
            hidtype.Value = type;
        }
        DIVTIP.Text = "";
        // Any filled text filter, or a time option other than 4, starts the summary div.
        if (txtBeginTime.Value.Trim() != "" || txtEndTime.Value.Trim() != "" || txtFax.Text.Trim() != "" || txtSub.Text.Trim() != "" || selTime.SelectedItem.Value != "4")
        {
            DIVTIP.Text = "<div id=\"DivLookType\">当前搜索的关键词是：";
            if (selTime.SelectedItem.Value != "4")
            {
                DIVTIP.Text += "&nbsp;查看时间为：" + selTime.SelectedItem.Text;
            }
            // The begin and end dates appear only when the time option is 4; for other options the
            // option's text is shown.
            if (txtBeginTime.Value.Trim() != "" && selTime.SelectedItem.Value == "4")
            {
                DIVTIP.Text += "&nbsp;起始日期为：" + HttpUtility.HtmlEncode(txtBeginTime.Value.Trim());
            }
            if (txtEndTime.Value.Trim() != "" && selTime.SelectedItem.Value == "4")
            {
                DIVTIP.Text += "&nbsp;截止日期为：" + HttpUtility.HtmlEncode(txtEndTime.Value.Trim());
            }

            if (txtFax.Text.Trim() != "")
            {
                DIVTIP.Text += "&nbsp;传真号为：" + HttpUtility.HtmlEncode(txtFax.Text.Trim());
            }
            if (txtSub.Text.Trim() != "")
            {
                DIVTIP.Text += "&nbsp;主题为：" + HttpUtility.HtmlEncode(txtSub.Text.Trim());
            }
        }

        // The div is closed here only when no flag is set; a flag caption below carries its own
        // closing tag, and if no filter opened the div, the next step opens it first. Example:
        // flag noread with no filters gives the opening tag followed by the unread caption and
        // closing tag.
        if (DIVTIP.Text != "" && hidtype.Value == "")
        {
            DIVTIP.Text += "</div>";
        }

        if (DIVTIP.Text == "" && hidtype.Value != "")
        {
            DIVTIP.Text += "<div id=\"DivLookType\">";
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

        int dataCount = 0;
        Fax.BLL.Fax_Recv_BillBl Recv_Bill = new Fax.BLL.Fax_Recv_BillBl();
        string strChecktime = selTime.SelectedItem.Value;//获得查看时间
        string strBeginTime = "";//获得传真起始日期
        if (txtBeginTime.Value.Trim() != "")
        {
            strBeginTime = txtBeginTime.Value.Trim();
        }

        string strEndTime = "";//获得传真截止日期
        if (txtEndTime.Value.Trim() != "")
        {
            strEndTime = txtEndTime.Value.Trim();
        }
        string strTopic = "";
        if (txtSub.Text.Trim() != "")
        {
            strTopic = txtSub.Text.Trim();//获得传真主题
        }
        string strFax = "";
        if (txtFax.Text.Trim() != "")
        {
            strFax = txtFax.Text.Trim();//获得传真号
        }    
        // 获得已经登陆用户的ApplicationID, B_SEQNO
         int nRecordCount = 0;
        string strAppCode = SessionInfo.getAppCode();
        int nSeqNo = SessionInfo.getSeqNo();
        string strAllot;
        if (hidtype.Value.Equals("all"))
        {
            strAllot = "-1";//已读和未读的全部记录
        }
        else if (hidtype.Value.Equals("noread"))
        {
            strAllot = "0";//未分配的记录
        }
        else if (hidtype.Value.Equals("read"))
        {
            strAllot = "1"; //已分配的记录
        }
        else
        {
            strAllot = "-1";//已读和未读的全部记录
        }
        #region
        // Requests one page at the pager's size and 1-based index; when isTotal is 1 the total
        // also comes back through nRecordCount.
        DataSet dsRecvFaxList = Recv_Bill.GetRecvFax(strAppCode, nSeqNo, strFax, Convert.ToInt32(strChecktime), strBeginTime, strEndTime, strTopic, Convert.ToInt32(strAllot), IsDelete, Convert.ToInt32(AspNetPager1.PageSize), Convert.ToInt32(AspNetPager1.CurrentPageIndex),isTotal,ref nRecordCount);
        // Paging calls read the total that an earlier counting call stored, so both must use the
        // same filters.
        if (isTotal == 1)
        {
            hdTotalRows.Value = nRecordCount.ToString();
        }
        else
        {
            nRecordCount = Convert.ToInt32(hdTotalRows.Value);
        }
        if (dsRecvFaxList != null)
        {
            // Unlike a check on tables alone, this also requires rows in the first table, so an
            // empty result goes to the no-records branch.
            if (dsRecvFaxList.Tables.Count > 0 && dsRecvFaxList.Tables[0].Rows.Count > 0)
            {
                Rpt_RecvBoxList.DataSource = dsRecvFaxList;
                Rpt_RecvBoxList.DataBind();

                // Rounds the page count up: 45 records at 20 per page give 2, and since 40 is less
                // than 45 it becomes 3. For 5 records the product is 0 and the count stays 0.
                dataCount = nRecordCount / AspNetPager1.PageSize;
                //处理页码的总数
                if (0 < dataCount * AspNetPager1.PageSize && dataCount * AspNetPager1.PageSize < nRecordCount)
                {
                    dataCount += 1;
                }
                Global.pagerbind((Wuqi.Webdiyer.AspNetPager)AspNetPager1, nRecordCount, dataCount);
            }
            else
            {
                // The Repeater and pager are cleared and msg gets the no-records notice.
                Rpt_RecvBoxList.DataSource = null;
                Rpt_RecvBoxList.DataBind();
              AspNetPager1.RecordCount = 0; 
              AspNetPager1.DataBind(); 

                this.msg = "<div align=\"center\">没有任何记录！</div>";
            }
        }
        else
        {
            // A null data set gets the timeout notice, and the Repeater is not rebound.
            this.msg = "<div align=\"center\">程序执行超时，请刷新重新加载！</div>";
        }

        #endregion

    }
    //删除记录
    protected void DelRev()
    {
        Fax.BLL.Fax_Recv_BillBl Recv_Bill = new Fax.BLL.Fax_Recv_BillBl();

        string strAppCode = SessionInfo.getAppCode();
        int nSeqNo = SessionInfo.getSeqNo();
        int nType;//放入垃圾箱 1 永久删除2
        int nRecoveryRows=0;
        // Only mode 2 sends the IDs from hidList; any other mode leaves the ID list empty.
        int nDelType=Convert.ToInt32(selDel.SelectedItem.Value.Trim());
        string strRealCallIDs = "";
        if (nDelType==2)
        {
            strRealCallIDs = hidList.Value;
        }

        // Permanent deletion type 3 is used in the trash view, type 2 elsewhere.
        if (IsDelete == 1)//已删除的记录永久删除
        {
            nType = 3;
        }
        else
        {
            nType = 2;
        }
        // A list equal to &nbsp; after trimming is refused; an empty list is not, and goes on to
        // DelRecvFax.
        if (strRealCallIDs.Trim() == ("&nbsp;"))
        {
            MsgBox("请选择需要删除的记录！");
        }
        else
        {
            // Removes the &nbsp;, markers before sending, the same way as in Button3_Click.
            Recv_Bill.DelRecvFax(strAppCode, nSeqNo, nType, nDelType, strRealCallIDs.Replace("&nbsp;,", ""), ref nRecoveryRows);
            hidList.Value = "";
            if (nRecoveryRows == 0)
            {
                MsgBox("没有删除任何记录！");
            }
            else
            {
                MsgBox("成功删除" + nRecoveryRows + "条记录！");
            }
        }
        // Clearing hidList again also resets the refused case before the recount reload.
        hidList.Value = "";
        GetAll(hidtype.Value,1);
    }
}

/*
 * Lists the current user's group-send fax batches for audit in a paged grid, and lets each row be
 * approved or rejected. Every bind goes through GroupSendBoxBind, which builds the query from the
 * pager and session and asks SendBox_Sing_GroupBl for one page. It keeps the record total in
 * hdTotalRows so that page changes can reuse it. Row commands send the audit result through the
 * same business class and rebind.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Configuration;
using Fax.BLL;
using Fax.Model;
using Wuqi.Webdiyer;

public partial class GroupSendFax_Audit : System.Web.UI.Page
{
    #region 变量声明
    /// <summary>
    /// Static, so it is read from appSettings once per application domain and shared by every
    /// request.
    /// </summary>
    public static string FaxVirtualPath = System.Configuration.ConfigurationManager.AppSettings["FaxPath"];
    protected string msg = "";
    /// <summary>
    /// Shared by all requests; the shown code only reads it, so every bind uses the all-records
    /// query.
    /// </summary>
    static string Types = "allrecords";
    #endregion

    #region 页面装载
    protected void Page_Load(object sender, EventArgs e)
    {
        //将公有方法注册到页面
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ReceiveFaxAjax));
        
        // The grid is bound only on first load; on postbacks view state keeps it and the event
        // handlers rebind.
        if (!IsPostBack)
        {
           GroupSendBoxBind(Types, 1);            
        }
    }

    #endregion

    #region 群发数据数据绑定
    /// <summary>
    /// 群发数据数据绑定
    /// </summary>
    private void GroupSendBoxBind(string mytypes, int isTotal)
    {
        SendBox_Sing_GroupBl Sendbox = new SendBox_Sing_GroupBl();
        SingleGroupSendData data = GetPageParameter(isTotal);
        string Total = "";
        int Pagecount;
        DataSet ds = new DataSet();
        // The query runs only when the type is empty, null or "allrecords" in any letter case. Any
        // other value leaves ds as an empty DataSet with no tables, so the no-records branch runs
        // and Total stays empty.
        if (mytypes == "" || mytypes == null || mytypes.ToLower() == "allrecords")
        {
            TipDiv.Text = "";
            ds = Sendbox.GetGroupSendInnerList_Audit(data, out Total);
        }

        // isTotal 1 saves the freshly counted total in hdTotalRows. isTotal 0, used for paging,
        // reads back the value saved by the last counting bind, so the total is only counted when
        // the list may have changed.
        if (isTotal == 1)
        {
            hdTotalRows.Value = Total.ToString();
        }
        else
        {
            Total = hdTotalRows.Value.ToString();
        }

        if (ds != null)
        {
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    Public.BindGridView(GroupSendList, ds);

                    // Rounds up: with Total 45 and PageSize 20, 45/20 is 2, and 2*20=40 is below
                    // 45, so Pagecount becomes 3; a Total of 40 stays at 2.
                    Pagecount = Convert.ToInt32(Total) / AspNetPager1.PageSize;
                    if (Pagecount * AspNetPager1.PageSize < Convert.ToInt32(Total))
                        Pagecount++;

                    Global.pagerbind(AspNetPager1, Convert.ToInt32(Total), Pagecount);

                    TipDiv.Text = "";                    
                }
                else
                {
                    // Clearing the grid and zeroing the pager keeps rows and page links from an
                    // earlier bind off the page.
                    GroupSendList.DataSource = null;
                    GroupSendList.DataBind();
                    AspNetPager1.RecordCount = 0;
                    AspNetPager1.DataBind();

                    TipDiv.Text = "没有任何记录！";                   
                }
            }
            else
            {
                GroupSendList.DataSource = null;
                GroupSendList.DataBind();
                AspNetPager1.RecordCount = 0;
                AspNetPager1.DataBind();

                TipDiv.Text = "没有任何记录！";
                

            }
        }
        else
        {
            GroupSendList.DataSource = null;
            GroupSendList.DataBind();
            AspNetPager1.RecordCount = 0;
            AspNetPager1.DataBind();

            TipDiv.Text = "没有任何记录！";
           

        }

        if (ds != null)
        {
            ds.Dispose();
        }
    }
    #endregion

    #region 获取查询条件

    /// <summary>
    /// 获取查询条件
    /// </summary>
    /// <returns>数据条件包含:Sts,PageSize,PageIndex,SeqNo,IsDelete,IsTotal</returns>
    protected SingleGroupSendData GetPageParameter(int isTotal)
    {
        SingleGroupSendData data = new SingleGroupSendData();

        // Sts 0 and IsDelete 0 are fixed here, so only the pager position, the session user and
        // isTotal vary between binds.
        data.Sts = 0; //0 为查询状态
        data.PageSize = AspNetPager1.PageSize;
        data.PageIndex = AspNetPager1.CurrentPageIndex;
        data.SeqNo = SessionInfo.getSeqNo();
        data.IsDelete = 0;
        data.IsTotal = isTotal;

        return data;
    }
    #endregion

    #region 刷新

    /// <summary>
    /// 刷新按钮
    /// </summary>
    protected void resf_Click(object sender, EventArgs e)
    {
        GroupSendBoxBind(Types, 1);
    }
    #endregion

    #region 群发信息操作
    /// <summary>
    /// 群发信息操作
    /// </summary>
    protected void GroupSendList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // CommandArgument carries the row's key. audit_ok sends 2 and audit_no sends 1, the same
        // values that RowDataBound later reads from hd_doflag to pick the status label.
        if (e.CommandName == "audit_ok")
        {
            SendBox_Sing_GroupBl sendBox_Sing_GroupBl = new SendBox_Sing_GroupBl();
            if (sendBox_Sing_GroupBl.MultiSendInternal_Audit(e.CommandArgument.ToString(), 2))
            {
                ClientScript.RegisterStartupScript(typeof(string), "alert", "alert('审核已通过！');", true);
                GroupSendBoxBind(Types,1);
            }
            else
            {
                ClientScript.RegisterStartupScript(typeof(string), "alert", "alert('操作失败！');", true);
            }
        }
        if (e.CommandName == "audit_no")
        {
             SendBox_Sing_GroupBl sendBox_Sing_GroupBl = new SendBox_Sing_GroupBl();
             if (sendBox_Sing_GroupBl.MultiSendInternal_Audit(e.CommandArgument.ToString(), 1))
             {
                 ClientScript.RegisterStartupScript(typeof(string), "alert", "alert('审核已拒绝！');", true);
                 GroupSendBoxBind(Types,1);
             }
             else
             {
                 ClientScript.RegisterStartupScript(typeof(string), "alert", "alert('操作失败！');", true);
             }
        }
        
    }
    #endregion

    #region GridView绑定数据
    /// <summary>
    /// GridView绑定数据
    /// </summary>
    protected void GroupSendList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("onmouseout", "style.backgroundColor=''");
            e.Row.Attributes.Add("onmouseover", "style.backgroundColor='#F8F7F7'");

            HiddenField doflag = (HiddenField)e.Row.FindControl("hd_doflag");
            // With hd_doflag 0, the action controls in cell 5 stay. With 1, cell 5 shows the
            // rejected label, and with any other value it shows the approved label.
            if (doflag.Value != "0")
            {
               e.Row.Cells[5].Controls.Clear();

               Label lbl = new Label();
               lbl.Text = doflag.Value == "1" ?"审核已拒绝" : "审核已通过";
               e.Row.Cells[5].Controls.Add(lbl);
            }
        }
    }
    #endregion

    #region 查询
    /// <summary>
    /// 查询
    /// </summary>
    protected void searchbut_Click(object sender, EventArgs e)
    {
        // Resetting the index first makes a new search start at the pager's first page, not the
        // page last viewed.
        AspNetPager1.CurrentPageIndex = 0;
        GroupSendBoxBind(Types, 1);
    }
    #endregion

    #region 翻页
    /// <summary>
    /// 翻页
    /// </summary>
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        // Passes 0 so the total saved in hdTotalRows is reused instead of counted again.
        GroupSendBoxBind(Types, 0);
    }
    #endregion


    /// <summary>
    /// 通过
    /// </summary>    
    protected void lkbtn_ok_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// 拒绝
    /// </summary>    
    protected void lkbtn_no_Click(object sender, EventArgs e)
    {

    }
}

/*
 * Lists the user's send groups and lets the user expand a group to see its members. Group data
 * comes from Fax_SingleSend_Addr and is bound to both a dropdown and a DataList. Picking a
 * dropdown entry narrows the DataList to that group by name. Expanding or collapsing a group
 * toggles a hidden field inside that DataList item, and expanding loads the members with the
 * current search type and text. hidflag records whether a specific group is chosen and is kept in
 * Session across postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.XPath;
using Fax.Model;
using Fax.BLL;
using Fax.SQLServerDAL;

public partial class SendFax_NewAddressBook : BasePage
{
    protected int compID = 0;
    protected int seqNo = 0;
    protected int searchType = 0;
    protected DataSet ds = null;
    protected DataSet dstemp = null;
    protected DataTable dt = null;
    protected int hidflag = 0;

    protected string searchContent;
    protected string msg;                                   //提示信息


    #region PageLoad
    protected void Page_Load(object sender, EventArgs e)
    {
        // Fields are reset on each request, so the account numbers are read again every time,
        // postbacks included.
        compID = SessionInfo.getCompID1();
        seqNo = SessionInfo.getSeqNo1();
        if (!IsPostBack)
        {
            // A fresh visit starts with no group chosen.
            Session.Remove("hidflag");
            BindGroup("-1");
            BindDDLGroup();
        }

        if (Session["hidflag"] != null)
        {
            hidflag = Convert.ToInt32(Session["hidflag"].ToString());
        }
    }
    #endregion

    //绑定下拉列表群发组组名
    public void BindDDLGroup()
    {
        try
        {
            ds = Fax_SingleSend_Addr.GetSendGroupList(seqNo, compID);
            if (ds != null && ds.Tables.Count > 0)
            {
                ddlGroup.DataSource = ds.Tables[0].DefaultView;
                ddlGroup.DataTextField = "GroupName";
                ddlGroup.DataValueField = "SendGroupID";
                ddlGroup.DataBind();
                // The "-1" placeholder sits at index 0, which the handlers below test with
                // SelectedIndex == 0.
                ddlGroup.Items.Insert(0, new ListItem("请选择群发组", "-1"));
            }
            else
            {
                ds.Clear();
            }
        }
        catch (Exception ex)
        {
            log.Error("", ex);
        }
    }

    public void BindGroup(string groupname)
    {
        // dstemp is null at the start of every request, so the groups are fetched anew on each
        // call.
        if (dstemp == null)
        {
            ds = Fax_SingleSend_Addr.GetSendGroupList(seqNo, compID);
            dstemp = ds;
        }

        if (dstemp != null)
        {
            DataView dv = dstemp.Tables[0].DefaultView;
            if (!groupname.Equals("-1"))           //为-1代表是“请选择群发组的群发，显示全部组名”
            {
                // Doubling single quotes keeps a group name that contains ' from breaking the
                // RowFilter expression.
                dv.RowFilter = "GroupName ='" + groupname.Replace("'", "''") + "'";    //按组名过滤群发组
            }
            if (dv.Count > 0)
            {
                DataListGroup.DataSource = dv;
                DataListGroup.DataBind();
                msg = "";
            }
            else
            {
                DataListGroup.DataSource = null;
                DataListGroup.DataBind();
                msg = "没有找到任何组！";
            }
        }
        else
        {
            msg = "程序出现异常！";
        }
    }

    //下拉列表筛选
    protected void ddlGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ddlGroup.SelectedIndex == 0)
        {
            hidflag = 0;
            BindGroup("-1");
        }
        else
        {
            hidflag = 1;
            BindGroup(ddlGroup.SelectedItem.Text);

        }
        // Stored so the flag survives to later postbacks, where Page_Load restores it.
        Session["hidflag"] = hidflag;
    }
    //搜索
    protected void btnSearch_ServerClick(object sender, EventArgs e)
    {
        if (ddlGroup.SelectedIndex == 0)   //选择整体
        {
            // With no group chosen, the search text is used as an exact group-name filter, not as
            // a member search.
            BindGroup(txtSearch.Value.Trim());
        }
        else
        {
            if (DataListGroup.Items.Count > 0)
            {
                // The DataList was narrowed to the chosen group, so its first item is that group.
                bindGroupSigleList("1");
            }
           
        }

    }

    //重构成员列表按钮
    protected void DataListGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        bindGroupSigleList("");
    }

    protected void bindGroupSigleList(string hidden)
    {
        string id;//组id
        DataListItem item;

        // "1" comes from the search button. It forces the expand branch below by writing "1" into
        // the item's hidden field; otherwise the clicked item is toggled.
        if (hidden == "1")
        {
            id = ddlGroup.SelectedValue;
            item = DataListGroup.Items[0];
        }
        else
        {
            id = DataListGroup.DataKeys[DataListGroup.SelectedIndex].ToString();//组的id
            item = DataListGroup.SelectedItem;
        }

        #region
        HiddenField hid = (HiddenField)item.FindControl("hiddimg");//记录
        if (hidden == "1")
        {
            hid.Value = hidden; 
        }
        #endregion

        ImageButton imgb = (ImageButton)item.FindControl("ImageButton1");

        DataList dlg = (DataList)item.FindControl("DataListGroupSingle");
        Label lbl = (Label)item.FindControl("lblMsg");

        // "0" marks an expanded item, so this branch collapses it; the expand branch sets "0".
        if (hid.Value.Equals("0"))
        {
            imgb.ImageUrl = "../Images/darkblue/add.jpg";
            dlg.Visible = false;
            lbl.Visible = false;
            hid.Value = "1";
        }
        else
        {
            imgb.ImageUrl = "../Images/darkblue/minus.jpg";
            dlg.Visible = true;
            lbl.Visible = true;
            hid.Value = "0";
           
            searchContent = txtSearch.Value.Trim();
            // Search text applies to members only when a single group is chosen.
            if (ddlGroup.SelectedIndex == 0)
            {
                searchContent = "";
            }
            searchType = Convert.ToInt32(ddlsearchType.SelectedValue);      
            ds = Fax_SingleSend_Addr.GetMemberBySendGroupID(seqNo, compID, Convert.ToInt32(id),searchType,searchContent);
            
            if (ds != null)
            {
                DataView dv = ds.Tables[0].DefaultView;
                dv.RowFilter = "PhoneNo<>null or PhoneNo<>''";
                if (dv.Count > 0)
                {
                    dlg.DataSource = dv;
                    dlg.DataBind();
                    lbl.Visible = false;
                }
                else
                {
                    dlg.DataSource = null;
                    dlg.DataBind();
                    lbl.Visible = true;
                    lbl.Text = "没有任何成员！";
                }
            }
            else
            {
                lbl.Visible = true;
                lbl.Text = "程序出现异常！";
            }
        }
    }
}

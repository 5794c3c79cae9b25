/*
 * Forwards an existing fax file, named by the FaxFile query string, to up to five recipient
 * numbers entered on the page. Page_Load reads the query string on every request and, on first
 * load, fills sender and resend defaults from the user's stored settings. On send, btnSend_Click
 * checks the file path and hands off to SendSingleFax, which splits the entered numbers and calls
 * SetPublicFax once per number to build a bill from the form and session. The bills are saved
 * together through Fax_Send_BillBl, and the user is redirected on success. The instance fields
 * strFaxFile and sendTimeErrorMsg carry state between these steps within one request.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Collections.Generic;


using Fax.BLL;
using AjaxPro;
using Fax.Model;

public partial class SendFax_TransFax : BasePage
{
    private Fax_LoginInf loginInf = new Fax_LoginInf();
    /// <summary>
    /// Rebuilt by SetPublicFax for each recipient, so each entry that SendSingleFax adds to its
    /// list is a separate object.
    /// </summary>
    private Fax_Send_BillInf obj_fax = new Fax_Send_BillInf();
    private Fax_Send_BillBl obj_Send_Bill = new Fax_Send_BillBl();
    private Sys_Server_Tran_ListInf ServerInfo = new Sys_Server_Tran_ListInf();
    /// <summary>
    /// Set to "sendTimeError" by SetPublicFax when checkTime returns 2. Fields start fresh on each
    /// request, so the flag only lasts through one postback.
    /// </summary>
    string sendTimeErrorMsg = "";
    string strFaxFile = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(SendFaxAjax));
        Utility.RegisterTypeForAjax(typeof(ReceiveFaxAjax));
        // Read on every request, postbacks included, because strFaxFile is not kept between
        // requests and the send path needs it. Forward slashes become backslashes, so a/b.tif
        // becomes a\b.tif.
        strFaxFile = Request.QueryString["FaxFile"].Trim().Replace("/", "\\");
        this.txtFaxFile.Text = System.IO.Path.GetFileName(strFaxFile);
        this.HiddenField1.Value = Request.QueryString["SysID"].Trim();
        Global.addHead();
        if (!this.Page.IsPostBack)
        {
            // The click posts back only if the client function transFax returns true.
            this.btnSend.Attributes.Add("onclick", "return transFax();");
            this.txtHeadInfo.Attributes.Add("onmousedown", "ClearHeadInfo(this)");
            this.ShowUserSetInfo();
        }
    }
    /// <summary>
    /// 初始化个人用户设置标签
    /// </summary>
    private void ShowUserSetInfo()
    {
        int seqNo = SessionInfo.getSeqNo();
        string appCode=SessionInfo.getAppCode();
        DataTable dt = obj_Send_Bill.GetFaxUserAllInfo(appCode, seqNo);
        if (dt != null && dt.Rows.Count != 0)
        {
            int resendTimes = Convert.ToInt32(dt.Rows[0]["ResendTimes"]);
            if (resendTimes != 0)
            {
                // The current item is deselected first because a DropDownList with two selected
                // items throws when it renders. Index resendTimes - 1 assumes the items run 1, 2,
                // 3…, so a stored 2 selects the second item, and a value outside the item range
                // throws.
                this.ddlResendTime.Items[this.ddlResendTime.SelectedIndex].Selected = false;
                this.ddlResendTime.Items[resendTimes - 1].Selected = true;
            }
            this.hdResendTime.Value = resendTimes.ToString();
            this.txtCSender.Text = dt.Rows[0]["Sender"].ToString();
            this.txtCSCompany.Text = dt.Rows[0]["SenderCompany"].ToString();
            this.hdCSender.Value = dt.Rows[0]["Sender"].ToString();
            this.hdCSCompany.Value = dt.Rows[0]["SenderCompany"].ToString();
        }
        else
        {
            // With no stored settings, the sender fields are cleared and the resend count is
            // reported as 0.
            this.txtCSender.Text = "";
            this.txtCSCompany.Text = "";
            this.hdCSender.Value = "";
            this.hdCSCompany.Value = "";
            this.hdResendTime.Value = "0";
        }
    }

    protected void btnSend_Click(object sender, EventArgs e)
    {
        // Disabled for this request. Each error path turns it back on, and success leaves the page
        // by redirect.
        this.btnSend.Enabled = false;

        if (sendTimeErrorMsg == "sendTimeError")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "sendTimeErrorMsg", "<script>alert('发送时间没有按照要求,请更改');</script>");
            this.btnSend.Enabled = true;
            return;
        }
        else if (!IsWithinFilePath(FilePath + strFaxFile))
        {
            // Reached when IsWithinFilePath rejects FilePath joined with strFaxFile.
            ClientScript.RegisterStartupScript(this.GetType(), "faxFileErrorMsg", "<script>alert('文件不存在!');</script>");
            this.btnSend.Enabled = true;
            return;
        }
        else
        {
            SendSingleFax();
            return;
        }
    }
    /// <summary>
    /// 设置公共信息
    /// </summary>
    private void SetPublicFax()
    {
        // A new object on each call, so SendSingleFax gets distinct bills rather than one object
        // added several times.
        obj_fax = new Fax_Send_BillInf();
        obj_fax.SysID = Convert.ToInt32(this.HiddenField1.Value); //系统号
        obj_fax.SeqNo = SessionInfo.getSeqNo();                     //用户唯一号
        obj_fax.Priority = 0; //优先级
        obj_fax.IAppCode = SessionInfo.getAppCode(); //应用服务号
        obj_fax.RefID = ""; //参考信息
        obj_fax.AreaID = SessionInfo.getAreacode(); //区域号
        obj_fax.RemoteCSID = " "; //用户自定义
        obj_fax.CompID = SessionInfo.getCompID();   //cti接口号
        // The caller number is the session line number, plus ",extension" when an extension is
        // set. For example, 8800 and 12 give 8800,12.
        string senderNum = SessionInfo.getLineNum();
        if (SessionInfo.getExtension() != "")
        {
            senderNum = senderNum + "," + SessionInfo.getExtension();
        }
        obj_fax.CallerNum = senderNum;//主叫线号

        // Header and footer come from the text boxes only when the page-head box is checked.
        // LocalCSID is empty on that path, while the unchecked path sets LocalCSID, header and
        // footer to a single space.
        if (this.chkPageHead.Checked)
        {
            obj_fax.LocalCSID = "";
            obj_fax.Header = Global.ReplaceToDB(Public.ByteSubString(this.txtHeadInfo.Text.Trim(), 0, 80)); //传真头
            obj_fax.Footer = Global.ReplaceToDB(Public.ByteSubString(this.txtFootInfo.Text.Trim(), 0, 80)); //传真脚
        }
        else
        {
            obj_fax.LocalCSID = " ";
            obj_fax.Header = " "; //传真头
            obj_fax.Footer = " "; //传真脚
        }
        string resenddelay;
        if (this.chkResend.Checked)
        {
            // A blank delay falls back to 3. The resend count is taken from the dropdown's text,
            // not its index.
            resenddelay = txtResenddelay.Text.Trim();
            if (resenddelay == "")
            {
                resenddelay = "3";
            }
            obj_fax.ResendTimes = Convert.ToInt32(this.ddlResendTime.SelectedItem.Text.Trim());  //超时重发总次数
            obj_fax.ResendDelay = Convert.ToInt32(resenddelay); //重发间隔
        }
        else
        {
            obj_fax.ResendTimes = 0;    //超时重发总次数
            obj_fax.ResendDelay = 0;    //重发间隔
        }
        string rreceiverName;
        string rFaxNum;
        string rCompany;
        string sender;
        string sCompany;
        string subject;
        string sendTime;

        if (this.chkCoverPageTest.Checked)
        {
            rreceiverName = Global.ReplaceToDB(Public.ByteSubString(this.txtCRecver.Text.Trim(), 0, 30));
            rFaxNum = Global.ReplaceToDB(Public.ByteSubString(this.txtCRFaxNum.Text.Trim(), 0, 30));
            rCompany = Global.ReplaceToDB(Public.ByteSubString(this.txtCRCompany.Text.Trim(), 0, 30));
            sender = Global.ReplaceToDB(Public.ByteSubString(this.txtCSender.Text.Trim(), 0, 30));
            sCompany = Global.ReplaceToDB(Public.ByteSubString(this.txtCSCompany.Text.Trim(), 0, 30));
            subject = Global.ReplaceToDB(Public.ByteSubString(this.txtCSubject.Text.Trim(), 0, 30));


            // The six cover fields, each cut by ByteSubString with 0 and 30, are joined with NUL
            // separators in this fixed order: receiver, fax number, receiver company, sender,
            // sender company, subject. When the box is unchecked, the cover, subject and receiver
            // fields keep the new object's defaults.
            obj_fax.CoverPage = rreceiverName + "\0" + rFaxNum + "\0" + rCompany + "\0" + sender + "\0" + sCompany + "\0" + subject; //传真封面----接口方现无

            obj_fax.Subject = subject;      //封面主题
            obj_fax.Receiver = rreceiverName;    //接收方
            obj_fax.ReceiverCompany = rCompany;           //接收方的单位
        }
        if (this.chkConcelPageLimit.Checked)
        {
            obj_fax.AuditingFlag = 1;         //1 校验页数
        }
        else
        {
            obj_fax.AuditingFlag = 0;         //0 不校验页数
        }
        sendTime = this.txtSendTime.Text.Trim();
        // A blank box or the placeholder 定时发送 means send now, and the box is reset to the
        // placeholder.
        if (sendTime == "定时发送" || sendTime == "")
        {
            this.txtSendTime.Text = "定时发送";
            obj_fax.SendTime = DateTime.Now;
        }
        else
        {
            // checkTime codes: 1 (time already past) sends now, 2 sets the error flag, and 6 or 8
            // use the parsed time.
            switch (this.checkTime(sendTime))
            {
                case 1:
                    obj_fax.SendTime = DateTime.Now;
                    break;
                case 2:
                    sendTimeErrorMsg = "sendTimeError";
                    break;
                default:
                    obj_fax.SendTime = Convert.ToDateTime(sendTime);
                    break;
            }
            if (sendTimeErrorMsg == "sendTimeError")
            {
                // Returning here leaves SubmitTime, Sts, the file and the later fields at their
                // defaults. SendSingleFax checks the flag and stops before it uses the object.
                return;
            }
        }
        obj_fax.SubmitTime = DateTime.Now; //提交时间
        obj_fax.Sts = 111; //状态 
        if (this.chkMobile.Checked)
        {
            obj_fax.MobileList = Global.ReplaceToDB(this.txtMobile.Text.Trim());
        }
        obj_fax.TranServerName = ServerInfo.ServerIP;
        obj_fax.EmailList = " ";

        obj_fax.FaxFile = Global.ReplaceToDB(strFaxFile);
        obj_fax.UserFile = Global.ReplaceToDB(strFaxFile);

    }
    /// <summary>
    /// 发送单个传真
    /// </summary>
    private void SendSingleFax()
    {
        // Entry 0 is always included, even when blank. Entries 1 to 4 are added only when their
        // line number is non-empty, each as line,extension joined by '/'. For example, 123 with no
        // extension and 456 with extension 8 give 123,/456,8.
        string strSendNum = Request.Form["txtLinenum0"].ToString().Trim() + "," + Request.Form["txtExtention0"].ToString().Trim();

        if (Request.Form["txtLinenum1"].ToString().Trim() != "")
        {
            strSendNum = strSendNum + "/" + Request.Form["txtLinenum1"].ToString().Trim() + "," + Request.Form["txtExtention1"].ToString().Trim();
        }
        if (Request.Form["txtLinenum2"].ToString().Trim() != "")
        {
            strSendNum = strSendNum + "/" + Request.Form["txtLinenum2"].ToString().Trim() + "," + Request.Form["txtExtention2"].ToString().Trim();
        }
        if (Request.Form["txtLinenum3"].ToString() != "")
        {
            strSendNum = strSendNum + "/" + Request.Form["txtLinenum3"].ToString().Trim() + "," + Request.Form["txtExtention3"].ToString().Trim();
        }
        if (Request.Form["txtLinenum4"].ToString() != "")
        {
            strSendNum = strSendNum + "/" + Request.Form["txtLinenum4"].ToString().Trim() + "," + Request.Form["txtExtention4"].ToString().Trim();
        }
        // Splitting on '/' yields one item per recipient: ["123,", "456,8"].
        string[] numArrary = strSendNum.Split('/');

        int numberCount = numArrary.Length;
        IList<Fax_Send_BillInf> ilist_fax = new List<Fax_Send_BillInf>();
        for (int i = 0; i < numberCount; i++)
        {
            // The time check runs on each pass, so an invalid time stops the loop on the first
            // pass and nothing is saved.
            SetPublicFax();
            if (sendTimeErrorMsg == "sendTimeError")
            {
                break;
            }
            string sendNum = numArrary[i];  //循环发送
            string[] oneFaxNum = sendNum.Split(',');
            obj_fax.FaxNum = sendNum;  //发送方第i个发送号码		线号,分机号
            //发送方手动输入的号码
            if (oneFaxNum[1].Trim() == "" || oneFaxNum[1].Trim() == null)
            {
                obj_fax.FaxNum = oneFaxNum[0].Trim();
            }
            //批次号

            obj_fax.BatchNo = obj_Send_Bill.GetCommonCodeByClsID("13");
            // Each bill gets its own batch number from GetCommonCodeByClsID before it is added.
            ilist_fax.Add(obj_fax);

        }

        if (sendTimeErrorMsg == "sendTimeError")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "sendTimeErrorMsg", "<script>alert('发送时间没有按照要求,请更改');</script>");
            this.btnSend.Enabled = true;
            return;
        }
        else
        {
            // All bills are saved in one call. A false result shows a message and goes back;
            // otherwise the user is redirected to the send-info page.
            if (!obj_Send_Bill.AddFax_Send_Bill(ilist_fax))
            {
                MsgBoxGoBack("传真发送失败！请检查后重试！");

            }
            else
            {
                Redirect("showsendinfo1.aspx?sendTag=3");
            }

        }
    }

    #region 检查默认值

    /// 检查时间
    private int checkTime(string sendTime)
    {
        int timeFlag = 0;
        try
        {
            // An unparseable string makes Convert.ToDateTime throw, and the catch turns that into
            // 2.
            DateTime inputTime = Convert.ToDateTime(sendTime);
            DateTime localTime = DateTime.Now;
            if (inputTime.CompareTo(localTime) < 0)
            {
                timeFlag = 1;
            }
            else if (inputTime.CompareTo(localTime) == 0)
            {
                timeFlag = 6;
            }
            else
            {
                // Only whole days count. A time 30 days 23 hours ahead gives Days 30 and code 8,
                // while 31 days ahead gives 2.
                TimeSpan ts = inputTime - DateTime.Now;
                int offsetDay = ts.Days;
                if (offsetDay > 30)//设置允许发送的时间范围（仅限30天内）
                {
                    timeFlag = 2;
                }
                else
                {
                    timeFlag = 8;
                }
            }
        }
        catch
        {
            timeFlag = 2;
        }
        return timeFlag;
    }
    #endregion

}

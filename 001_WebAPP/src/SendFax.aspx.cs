/*
 * Handles the fax-sending page. On the first load it fills the group-send list and the user's
 * saved sender and resend settings. A send starts from the button or from a posted do_btnSend
 * value of "true". bt_Send_Click checks upload sizes and parses any address text file, then
 * SendFax builds the job list. SetPublicFax fills obj_Fax_Job from the session and the form and
 * writes the fax content to disk, and the list goes to AddFax_Send_Job_Bill. The steps pass data
 * through shared fields: tempBatchNo must be set before UpAddrFile or SetPublicFax runs, and
 * AddrPath, fullPath and sendTimeErrorMsg are set early and read later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Fax.BLL;
using Fax.Model;
using System.IO;
using System.Data.SqlClient;
using AjaxPro;
using YtUser.Utils;
using System.Diagnostics;

public partial class SendFax_SendFax : BasePage
{
    /// <summary>
    /// Client file name of the "addrFile" upload, set in bt_Send_Click; it is empty when no address
    /// file was picked.
    /// </summary>
    private string fileaddr;
    /// <summary>
    /// Disk path where UpAddrFile saved the address text file; readAddrText reads it, and the
    /// imported-number job stores it as addrTextPath.
    /// </summary>
    string AddrPath;
    Fax.Model.Fax_LoginInf loginInf = new Fax.Model.Fax_LoginInf();
    /// <summary>
    /// Receives the batch number, cover-page fields and the file type flag; unlike obj_Fax_Job it
    /// is not recreated for each job.
    /// </summary>
    Fax.Model.Fax_Send_BillInf obj_fax = new Fax.Model.Fax_Send_BillInf();
    /// <summary>
    /// Replaced by a new instance on every SetPublicFax call, so each entry that SendFax adds to
    /// its list is a separate object.
    /// </summary>
    Fax.Model.Fax_Send_Job_BillInf obj_Fax_Job = new Fax.Model.Fax_Send_Job_BillInf();
    //定义发送类
    Fax.BLL.Fax_Send_BillBl obj_Send_Bill = new Fax.BLL.Fax_Send_BillBl();
    Fax.BLL.Fax_Send_Job_BillBl objSendJobBill = new Fax.BLL.Fax_Send_Job_BillBl();
    /// <summary>
    /// One string array per accepted line of the address file; only its count is used here, for the
    /// empty and limit checks.
    /// </summary>
    ArrayList addrList = new ArrayList();
    /// <summary>
    /// Read while the page object is built, so the AddrMaxNum app setting must exist and hold an
    /// integer or page construction throws.
    /// </summary>
    protected int AddrMaxCount = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["AddrMaxNum"].ToString().Trim());//文件地址最大的个数
    /// <summary>
    /// Balance plus credit in the account's unit, loaded by BalanceIsFull while getBalanceFlag is 0
    /// and then reduced by each passed check.
    /// </summary>
    long balance = 0;
    int getBalanceFlag = 0;//获取帐号余额的标识
    /// <summary>
    /// Batch number from GetCommonCodeByClsID("2"); it names the saved address file and every fax
    /// file of the current job.
    /// </summary>
    string tempBatchNo;
    /// <summary>
    /// Set to "sendTimeError" by SetPublicFax when checkTime returns 2; SendFax checks it to stop
    /// building jobs and to show the alert.
    /// </summary>
    private string sendTimeErrorMsg = "";//发送时间是否正确
    Fax.Model.Sys_Server_Tran_ListInf ServerInfo = new Fax.Model.Sys_Server_Tran_ListInf();
    /// <summary>
    /// 存放带传真文件路径
    /// </summary>
    string mainPath = System.Configuration.ConfigurationManager.AppSettings["FilePath"];
    /// <summary>
    /// Set by UpLoadText, UpLoadFile and UpAddrFile; fullPath (mainPath + subPath) is the folder
    /// that DeleteFaxFile is given after a failed send.
    /// </summary>
    string subPath = "";
    string fullPath = "";
    protected void Page_Load(object sender, System.EventArgs e)
    {
        try
        {
            // Registers the AjaxPro classes so the page's client script can call their server
            // methods.
            Utility.RegisterTypeForAjax(typeof(SendFaxAjax));
            Utility.RegisterTypeForAjax(typeof(ReceiveFaxAjax));

            Global.addHead();
            btnAddExcel.Attributes.Add("onclick", "return SelectOneExcel();"); //导入资源
            btnDelExcel.Attributes.Add("onclick", "return DelOneExcel();"); //删除资源

            lb_ExcelAddr.Attributes.Add("onDblClick", "return SelectOneExcel();"); //导入资源
            lb_ExcelList.Attributes.Add("onDblClick", "return DelOneExcel();"); //删除资源

            txtHeadInfo.Attributes.Add("onmousedown", "ClearHeadInfoM(this)");
            txtFootInfo.Attributes.Add("onmousedown", "ClearFootInfoM(this)");
            // Binding runs only on the first request; postbacks keep the posted selections instead
            // of rebuilding the lists.
            if (!IsPostBack)
            {
                BindAddressBooks();
                ShowUserSetInfo();//初始化客户属性

            }

            // A hidden field posted as "true" runs the same send as the button. The field is then
            // reset to "false" in the returned page, so the next postback does not send again.
            if (Request.Form["do_btnSend"] != null && Request.Form["do_btnSend"] == "true")
            {
                bt_Send_Click(null, null);
                do_btnSend.Value = "false";
            }
        }
        catch (Exception ex)
        {
            // Errors are only logged, so the page renders without any alert to the user.
            log.Error(ex.Message);
        }
    }
    /// <summary>
    /// 客户信息初始化显示
    /// </summary>
    private void ShowUserSetInfo()
    {
        DataTable dt;
        // Saved settings are looked up by the session's SeqNo and AppCode; only the first row is
        // used.
        int SeqNo = SessionInfo.getSeqNo();
        string AppCode = SessionInfo.getAppCode();
        dt = obj_Send_Bill.GetFaxUserAllInfo(AppCode, SeqNo);

        if (dt != null && dt.Rows.Count != 0)
        {
            // ResendTimes is used as a 1-based position in ddlResendTime: 3 selects the item at
            // index 2, and 0 leaves the current selection. The old item is unselected first
            // because a DropDownList cannot render with two selected items.
            int iResendTimes = Convert.ToInt32(dt.Rows[0]["ResendTimes"]);

            if (iResendTimes != 0)
            {
                    ddlResendTime.Items[ddlResendTime.SelectedIndex].Selected = false;
                    ddlResendTime.Items[iResendTimes - 1].Selected = true;
            }

            this.hdResendTime.Value = iResendTimes.ToString();

            txtCSender.Text = dt.Rows[0]["Sender"].ToString();
            txtCSCompany.Text = dt.Rows[0]["SenderCompany"].ToString();

            hdCSender.Value = dt.Rows[0]["Sender"].ToString();
            hdCSCompany.Value = dt.Rows[0]["SenderCompany"].ToString();
        }
        else
        {
            // With no settings row, every sender field is blank and the resend count is "0".
            txtCSender.Text = "";
            txtCSCompany.Text = "";

            hdFaxID.Value = "";
            hdCSender.Value = "";
            hdCSCompany.Value = "";

            hdResendTime.Value = "0";

        }
    }
    /// <summary>
    /// 绑定群发录列表
    /// </summary>
    private void BindAddressBooks()
    {
        //定义一个的业务类 

        Fax.BLL.Fax_AddressBooksBl forderN = new Fax.BLL.Fax_AddressBooksBl();
        try
        {
            //定义一个公用DataSetv
            log.Debug("通讯录SeqNo=" + SessionInfo.getSeqNo1().ToString());
            // The group list is keyed by the getSeqNo1/getCompID1 session values, not by
            // getSeqNo/getCompID as used for sending.
            int seqno = SessionInfo.getSeqNo1();
            int CompID = SessionInfo.getCompID1();
            DataSet objDataSet;
            //取得所有记录
            objDataSet = forderN.GetSendGroupList(seqno, CompID);
            // An empty or null result leaves the list box unbound; Tables[0] must exist whenever
            // the DataSet is returned.
            if (objDataSet != null && objDataSet.Tables[0].Rows.Count != 0)
            {
                //在表中添加一笔记录
                DataColumn objColumn = new DataColumn("Group_Name", typeof(System.String));
                objDataSet.Tables[0].Columns.Add(objColumn);
                for (int i = 0; i < objDataSet.Tables[0].Rows.Count; i++)
                {
                    objDataSet.Tables[0].Rows[i]["Group_Name"] = objDataSet.Tables[0].Rows[i]["GroupName"].ToString() + "(" + objDataSet.Tables[0].Rows[i]["JobFaxCount"].ToString() + "条)";
                }
                //根据权限表将数据绑定在DropDownList中
                //分别是显示值，取出值，与数据库中可选值
                lb_ExcelAddr.DataTextField = "Group_Name";
                lb_ExcelAddr.DataValueField = "SendGroupID";
                lb_ExcelAddr.DataSource = objDataSet.Tables[0].DefaultView;
                lb_ExcelAddr.DataBind();
            }
        }
        catch (Exception ex)
        {
            // A failure is logged at Debug level only, and the group list stays empty.
            log.Debug("显示群发录错误:" + ex.ToString());
        }
    }
    /// <summary>
    /// Runs the checks in order: total attachment size, address-file size, a batch number, address
    /// parsing and the count limit. SendFax runs only when a group is selected or an address file
    /// was given. getFileSize returns true when the total is too large.
    /// </summary>
    protected void bt_Send_Click(object sender, System.EventArgs e)
    {

        if (!getFileSize())
        {
            if (sendTimeErrorMsg == "sendTimeError")
            {
                ClientScript.RegisterStartupScript(this.GetType(), "sendTimeErrorMsg", "<script>alert('发送时间没有按照要求,请更改');closeDlg();</script>");
            }
            else
            {
                //从文本框得到excel是否有传真号码 
                HttpFileCollection hfc = HttpContext.Current.Request.Files;
                fileaddr = hfc["addrFile"].FileName;
                if (!fileaddr.Equals(""))
                {
                    //判断选择的excel文件中存放的传真号码个数
                    if (getFileTextSize())
                    {
                        MsgBox("上传文本大小应该小于3MB！");
                        ClientScript.RegisterStartupScript(this.GetType(), "sendenable", "<script>closeDlg();</script>");
                        return;
                    }

                    //获取文件批次号 加锁  解锁
                    Application.Lock();
                    tempBatchNo = obj_Send_Bill.GetCommonCodeByClsID("2");
                    Application.UnLock();

                    // Saves and parses the address file into addrList; a parse error ends the
                    // response through MsgBoxGoBack.
                    readAddrText();
                    if (addrList.Count > 0)//通过传真文本文件导入通讯录
                    {
                        // With AddrMaxNum at 1000, a file with 1001 valid numbers is rejected, and
                        // 1000 passes.
                        if (addrList.Count > AddrMaxCount)
                        {
                            MsgBox("文本导入传真号码个数已超限，一次最多可导入" + AddrMaxCount.ToString() + "个有效号码！");
                            ClientScript.RegisterStartupScript(this.GetType(), "sendenable", "<script>closeDlg();</script>");
                            return;
                        }
                    }
                    else
                    {
                        MsgBox("导入文件没有合法的传真号码！");
                        ClientScript.RegisterStartupScript(this.GetType(), "sendenable", "<script>closeDlg();</script>");
                        return;
                    }
                }
                // Hid_Excel carries the selected SendGroupIDs separated by '|'; when it is not
                // empty, SendFax uses the group path even if an address file was also given.
                string AddressID = Hid_Excel.Value;
                if (AddressID != "" || !fileaddr.Equals(""))
                {
                    SendFax();
                }
                else
                {
                    MsgBox("请选择群发录或导入号码！");
                }
            }
        }
        else
        {
            // Total of the fax attachments exceeded 3145728 bytes (3 × 1024 × 1024).
            string response = "<Script language='JavaScript'> alert('您上传的文件过大,上传的文件总大小应该小于3M!');</Script>";
            ClientScript.RegisterStartupScript(this.GetType(), "filesize", response);
        }
    }
    /// <summary>
    /// 设置公共模型
    /// </summary>
    private void SetPublicFax()
    {

        // The job takes tempBatchNo, so a batch number must be fetched before each call.
        obj_Fax_Job = new Fax.Model.Fax_Send_Job_BillInf();
        obj_Fax_Job.BatchNo = tempBatchNo;
        obj_Fax_Job.SeqNo = SessionInfo.getSeqNo();
        obj_Fax_Job.IAppCode = SessionInfo.getAppCode();
        obj_Fax_Job.RefID = "";
        obj_Fax_Job.RemoteCSID = "";
        obj_Fax_Job.MobileList = "";
        obj_Fax_Job.CompID = SessionInfo.getCompID();
        // CallerNum is the line number, with ",extension" added when an extension is set:
        // "88886666" and "201" give "88886666,201".
        string phone = SessionInfo.getLineNum();
        if (SessionInfo.getExtension() != "")
        {
            phone = phone + "," + SessionInfo.getExtension();
        }
        obj_Fax_Job.CallerNum = phone;
        //设置表头信息
        if (this.chkPageHead.Checked == true)
        {
            obj_Fax_Job.HasHeader = 1;
            obj_Fax_Job.LocalCSID = "";
            // Header and footer count as empty while the box still holds its preset label text;
            // otherwise the text goes through ByteSubString(…, 0, 30) and ReplaceToDB.
            obj_Fax_Job.Header = Global.ReplaceToDB(Public.ByteSubString(this.txtHeadInfo.Text.Trim() == "收件人" ? "" : this.txtHeadInfo.Text.Trim(), 0, 30));
            obj_Fax_Job.Footer = Global.ReplaceToDB(Public.ByteSubString(this.txtFootInfo.Text.Trim() == "发件人" ? "" : this.txtFootInfo.Text.Trim(), 0, 30));
        }
        else
        {
            obj_Fax_Job.HasHeader = 0;
            obj_Fax_Job.LocalCSID = "";
            obj_Fax_Job.Header = "";
            obj_Fax_Job.Footer = "";
        }


        // A blank delay defaults to "3"; the count comes from the dropdown text. A non-numeric
        // delay throws FormatException from Convert.ToInt32.
        if (this.chkResend.Checked == true)
        {
            string resendDelay = this.txtResenddelay.Text.Trim();
            if (resendDelay == "")
                resendDelay = "3";
            obj_Fax_Job.ResendTimes = Convert.ToInt32(ddlResendTime.SelectedItem.Text.Trim());
            obj_Fax_Job.ResendDelay = Convert.ToInt32(resendDelay);
        }
        else
        {
            obj_Fax_Job.ResendTimes = 0;
            obj_Fax_Job.ResendDelay = 0;
        }

        //保存封面信息
        if (this.chkCoverPageTest.Checked == true)
        {
            string sender = Global.ReplaceToDB(Public.ByteSubString(this.txtCSender.Text.Trim(), 0, 30));//发送者
            string sendcompany = Global.ReplaceToDB(Public.ByteSubString(this.txtCSCompany.Text.Trim(), 0, 30));//发送单位
            string subject = Global.ReplaceToDB(Public.ByteSubString(this.txtCSubject.Text.Trim(), 0, 30));//邮件主题
            // Packs three NUL characters, then sender, NUL, company, NUL, subject: sender "A",
            // company "B" and subject "C" give "\0\0\0A\0B\0C".
            obj_Fax_Job.CoverPage = Global.ReplaceToDB("\0\0\0" + sender + "\0" + sendcompany + "\0" + subject);

            obj_Fax_Job.Subject = subject;
            obj_fax.Subject = subject;
            obj_fax.CoverPageFlag = 1;
            obj_fax.Sender = sender;
            obj_fax.SenderCompany = sendcompany;
        }
        else
        {
            obj_fax.CoverPageFlag = 0;
            obj_Fax_Job.CoverPage = "";
            obj_Fax_Job.Subject = "";
        }
        if (this.chkConcelPageLimit.Checked == true)
            obj_Fax_Job.AuditingFlag = 1;
        else
            obj_Fax_Job.AuditingFlag = 0;
        //定时 即时
        string sendTime = txtSendTime.Text.Trim();
        // An empty box or the preset label text means send now.
        if (sendTime == "定时发送" || sendTime == "")
        {
            txtSendTime.Text = "定时发送";
            obj_Fax_Job.SendTime = DateTime.Now;
        }
        else
        {
            // Code 1 (past) sends now. Code 2 (unparsable or more than 30 days ahead) sets the
            // error flag and returns before any file is written. Codes 6 and 8 use the parsed
            // time.
            switch (checkTime(sendTime))
            {
                case 1://传真的发送时间小于系统当前的发送时间，设当前时间为发送时间
                    obj_Fax_Job.SendTime = DateTime.Now;   //传真的发送时间				
                    break;
                case 2:        //发送时间不合法或大于30天
                    sendTimeErrorMsg = "sendTimeError";
                    break;
                default:
                    obj_Fax_Job.SendTime = Convert.ToDateTime(sendTime);   //传真的发送时间
                    break;
            }
            if (sendTimeErrorMsg == "sendTimeError")
                return;
        }

        obj_Fax_Job.SubmitTime = DateTime.Now;				//传真任务提交时间
        obj_Fax_Job.Sts = 111;			//待发准备
        obj_Fax_Job.TranServerName = "";	//端口对应的传真板通道名称
        obj_Fax_Job.EmailList = " ";//email为一个空格，国际版本中过滤服务没有使用空格过滤

        // Text mode writes the HTML-decoded hidtext as BatchNo.html; file mode saves the posted
        // attachments.
        if (this.rbText.Checked == true)
        {
            //直接录入文本
            string content = hidtext.Value;
            if (!content.Equals(""))
            {
                bool flag = UpLoadText(System.Web.HttpUtility.HtmlDecode(content));
                if (!flag)
                {
                    MsgBoxGoBack("对不起,发送失败！");
                }
            }
            else
            {
                MsgBoxGoBack("对不起,发送失败！输入了空文本或路径错误。");
            }
        }
        else
        {
            // An empty result means nothing was saved or saving failed; MsgBoxGoBack ends the
            // response there.
            string hasFile = UpLoadFile();
            if (hasFile == "")
            {
                MsgBoxGoBack("上传文件出错！");
                Response.End();
            }

            // UpLoadFile returns entries "userName|ext|path" joined by '/'. FaxFile gets every
            // path (index 2) joined by ',', and UserFile keeps the user name of the last entry.
            string[] strTemp = hasFile.Split('/');
            string FaxName = "";
            string FileName = "";
            for (int i = 0; i < strTemp.Length; i++)
            {
                string strFile = strTemp[i];
                string[] FileAddr = strFile.Split('|');
                if (FaxName != "")
                {
                    FaxName += ",";
                }
                FaxName += FileAddr[2];
                FileName = FileAddr[0];
            }
            obj_Fax_Job.FaxFile = FaxName;
            obj_Fax_Job.UserFile = FileName;
        }
    }
    /// <summary>
    /// 文件内容类型转文件
    /// </summary>
    /// <param name="content"></param>
    /// <returns></returns>
    private bool UpLoadText(string content)
    {
        // Writes the text into the dated folder from SysFile.GetFilePath (type 5) as BatchNo.html,
        // overwriting any same-named file. FaxFile stores only subPath + name, without mainPath.
        // Exceptions are rethrown to the caller.
        bool result = false;

        try
        {
            subPath = SysFile.GetFilePath(SessionInfo.getSeqNo(), SessionInfo.getCompID(), 5);//获取客户号及日期组成的目录
            fullPath = mainPath + subPath;
            if (!Directory.Exists(fullPath))
            {
                Directory.CreateDirectory(fullPath);
            }

            string batchno = obj_Fax_Job.BatchNo;
            //将文本内容类型转文件类型
            string fileName = batchno + ".html";
            //写文件
            Encoding encoding = Encoding.GetEncoding("gb2312");
            using (StreamWriter writer = new StreamWriter(fullPath + fileName, false, encoding))
            {
                writer.Write(content);
                writer.Flush();//刷新数据
            }
            obj_Fax_Job.FaxFile = subPath + fileName;
            obj_Fax_Job.UserFile = fileName;
            result = true;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        return result;
    }
    /// <summary>
    /// 从界面得到文件流，存在本地，数据库中存传真文件地址到群发主表中
    /// </summary>
    /// <returns></returns>
    private string UpLoadFile()
    {
        // Saves every posted file except addrFile into the type-5 dated folder, named from the
        // batch number. It returns the '/'-joined entry list, or "" when nothing was saved or an
        // exception occurred.
        string fileAddr = "";
        HttpFileCollection hfc = HttpContext.Current.Request.Files;
        int filecount = hfc.Count;
        try
        {

            //固定传真文件存储路径 加上用户号 日期  +  客户传真文件名存储目录  
            subPath = SysFile.GetFilePath(SessionInfo.getSeqNo(), SessionInfo.getCompID(), 5);//获取客户号及日期组成的目录
            fullPath = mainPath + subPath;
            if (!Directory.Exists(fullPath))
            {
                Directory.CreateDirectory(fullPath);
            }


            string batchno = obj_Fax_Job.BatchNo;
            for (int i = 0; i < filecount; i++)
            {
                //从表单中得到文件名
                if (hfc[i].Equals(hfc["addrFile"]))
                {
                    continue;
                }
                HttpPostedFile hpf = hfc[i];

                //过滤单引号、双引号
                string filenameFilter = Path.GetFileName(hpf.FileName).Replace('\'', 'a');
                string FileName = filenameFilter.Replace('\"', 'b');
                if (FileName != string.Empty)//有附件
                {
                    string extMask = Path.GetExtension(FileName);
                    // ".tiff" is stored as ".tif"; the match is case-sensitive, so ".TIFF" stays
                    // as it is.
                    if (extMask == ".tiff")//后缀名转换
                    {
                        extMask = ".tif";
                    }

                    // An exact match on .docx, .pptx or .xlsx sets obj_fax.FileType to 2; other
                    // extensions leave FileType unchanged.
                    string[] ppt = new string[] { ".docx", ".pptx", ".xlsx" };
                    foreach (string ext in ppt)
                    {
                        if (ext.Equals(extMask))
                        {
                            obj_fax.FileType = 2;
                        }
                    }

                    //文件名A数规则 = 批次号 + 传真文件数（多传真文件时）

                    string addName = batchno;
                    // hfc.Count includes the addrFile input, so the suffix is added whenever both
                    // inputs are posted. The suffix is the collection index plus one: a fax file
                    // at index 1 with batch B and .pdf is saved as B-2.pdf.
                    if (hfc.Count > 1)
                    { addName = batchno + '-' + (i + 1).ToString(); }//如果大于1个文件的话会自动加上-1

                    string fileName = addName + extMask;
                    string saveFileAddr = fullPath + fileName;
                    hpf.SaveAs(saveFileAddr); 

                    //保存附件名到数据库，以备扩展用
                    if (fileAddr == "")
                    {

                        //用户传真文件名|传真文件类型|传真文件全路径(目录加文件名 ../.?FaxFile/YYYYMMDD/1232/BatchNo.tif)
                        fileAddr = fileAddr + FileName + "|" + extMask + "|" + subPath + fileName;

                    }
                    else
                    {
                        fileAddr = fileAddr + "/" + FileName + "|" + extMask + "|" + subPath + fileName;
                    }

                }

            }

        }
        catch
        {
            // On failure it removes the files listed in obj_Fax_Job.FaxFile under fullPath and
            // returns "", so SetPublicFax reports the upload error.
            DeleteFaxFile(obj_Fax_Job.FaxFile, fullPath);
            fileAddr = "";
        }
        return fileAddr;
    }

    /// <summary>
    /// 发送传真
    /// </summary>
    private void SendFax()
    {
        string addr = Hid_ExcelText.Value.Trim();//文件地址

        // Hid_Excel holds group IDs joined by '|'; "12|15" produces two jobs with AddID 12 and 15.
        string ExcelName = Hid_Excel.Value.Trim();

        //文件地址传过来的文件地址是由｜连接每一个地址，所以要过滤出文件名
        string[] ExcelAddr = addr.Split('|'); //文件地址
        string[] ExcelName1 = ExcelName.Split('|'); //文件名
        int excelCount = ExcelName1.Length;
        var FaxJobList = new List<Fax.Model.Fax_Send_Job_BillInf>();
        if (!ExcelName.Equals(""))//群发录传真群发
        {
            // Each group gets its own batch number under the application lock and its own
            // SetPublicFax call, so the fax content is written again for every job.
            for (int i = 0; i < excelCount; i++)
            {
                if (sendTimeErrorMsg == "sendTimeError") break;
                Application.Lock();
                tempBatchNo = obj_fax.BatchNo = obj_Send_Bill.GetCommonCodeByClsID("2");
                // An empty batch number ends the response through MsgBoxGoBack.
                if (tempBatchNo == "")
                {
                    MsgBoxGoBack("获取文件批次号出错！");
                    return;
                }
                Application.UnLock();

                SetPublicFax();
                obj_Fax_Job.AddID = Convert.ToInt32(ExcelName1[i]);
                FaxJobList.Add(obj_Fax_Job);
            }

        }
        else//导入传真号码发送
        {
            // Imported-number mode: a single job with AddID -1 and isAddrText -1, pointing at the
            // address file that bt_Send_Click saved through UpAddrFile.
            SetPublicFax();
            obj_Fax_Job.isAddrText = -1;
            obj_Fax_Job.addrTextPath = AddrPath.Trim();
            obj_Fax_Job.AddID = -1;
            FaxJobList.Add(obj_Fax_Job);
        }

        //此处加判断,检查时间是否小于31天
        if (sendTimeErrorMsg == "sendTimeError")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "sendTimeErrorMsg", "<script>alert('发送时间没有按照要求,请更改');closeDlg();</script>");

        }
        else
        {
            // All jobs are submitted in one call. On failure it deletes the files of the last
            // built job and ends the response. On success the redirect passes false, so the
            // current request is not ended.
            if (!objSendJobBill.AddFax_Send_Job_Bill(FaxJobList))
            {
                DeleteFaxFile(obj_Fax_Job.FaxFile, fullPath); //发送失败时删除上传的文件
                MsgBoxGoBack("传真发送失败！请检查后重试！");
            }
            else
            {
                Response.Redirect(@"showsendinfo1.aspx?sendTag=2", false);
            }
        }
    }
    /// <summary>
    /// 发送传真失败删除文件
    /// </summary>
    /// <param name="faxFileNameList"></param>
    /// <param name="directoryPath"></param>
    private void DeleteFaxFile(string faxFileNameList, string directoryPath)
    {
        // Splits the list on ',' and deletes each name joined to directoryPath; a trailing
        // backslash is added once, before the first name. File.Delete does not throw when a file
        // is absent.
        string[] faxFileNameArry = faxFileNameList.Split(',');
        int faxCount = faxFileNameArry.Length;
        for (int i = 0; i < faxCount; i++)
        {
            if (!directoryPath.EndsWith("\\"))
            {
                directoryPath = directoryPath + "\\";
            }
            string ZipFileAddr = directoryPath + faxFileNameArry[i];
            File.Delete(ZipFileAddr);
        }
    }
    /// <summary>
    /// 检测文件大小
    /// </summary>
    /// <returns></returns>
    private bool getFileSize()
    {

        // Sums ContentLength over all files except addrFile and stops once the total exceeds
        // 3145728 bytes: 2 MB plus 1.5 MB returns true. An exception returns false, so the send
        // goes on.
        bool result = false;
        int fileSize = 0;
        HttpFileCollection hfc = HttpContext.Current.Request.Files;
        int filecount = hfc.Count;
        try
        {

            for (int i = 0; i < filecount; i++)
            {
                if (hfc[i].Equals(hfc["addrFile"]))
                {
                    continue;
                }
                HttpPostedFile NewFiles = hfc[i];
                fileSize += NewFiles.ContentLength;//总文件长度
                if (fileSize > 3145728)
                {
                    result = true;
                    break;
                }
            }
        }
        catch
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Each non-empty line is either "number" or "name;number[;…]". The number is checked with
    /// VerifyHelper.IsFax and the name is cut to 30 characters: "Alice;12345678" is kept when IsFax
    /// accepts 12345678.
    /// </summary>
    public void readAddrText()
    {
        try
        {
            UpAddrFile();
            FileStream stream = new FileStream(AddrPath, FileMode.Open, FileAccess.Read);
            // Encoding.Default is the system ANSI code page.
            StreamReader sr = new StreamReader(stream, Encoding.Default);//Default---Ansi	
            string strLine = sr.ReadLine();//此文本行
                                           //如果文本为空，则提示
            if (strLine == null)
            {
                // An empty file stops here; addrList stays empty, so bt_Send_Click then shows the
                // no-valid-numbers message.
                MsgBox("对不起，上传文本内容不能为空！");
                ClientScript.RegisterStartupScript(this.GetType(), "sendenable", "<script>closeDlg();</script>");
                return;
            }

            while (strLine != null)
            {
                if (strLine != "")
                {
                    string[] strArray = strLine.Split(';');
                    if (strArray.Length == 1)
                    {
                        if (VerifyHelper.IsFax(strArray[0].Trim()))
                        {
                            addrList.Add(strArray);
                        }
                    }
                    else if (strArray.Length >= 2)
                    {
                        if (VerifyHelper.IsFax(strArray[1].Trim()))
                        {
                            strArray[0] = strArray[0].Length > 30 ? strArray[0].Substring(0, 30) : strArray[0];
                            addrList.Add(strArray);
                        }
                    }

                }
                strLine = sr.ReadLine();
            }
            sr.Close();
            stream.Close();
        }
        catch
        {
            // MsgBoxGoBack ends the response, so the caller's code after readAddrText does not
            // run.
            MsgBoxGoBack("对不起，导入通讯录文本失败！");
            ClientScript.RegisterStartupScript(this.GetType(), "sendenable", "<script>closeDlg();</script>");
        }
    }
    /// <summary>
    /// Saves addrFile as "ADDR" + tempBatchNo + extension in the type-8 dated folder: batch B with
    /// ".txt" gives ADDRB.txt. It also overwrites subPath. On failure it deletes the file and
    /// rethrows into readAddrText.
    /// </summary>
    protected void UpAddrFile()
    {
        try
        {
            HttpFileCollection hfc = HttpContext.Current.Request.Files;
            HttpPostedFile UploadFile = hfc["addrFile"];
            string extMask = Path.GetExtension(UploadFile.FileName.Trim());//附件扩展名
            string AddrFileName = "ADDR" + tempBatchNo + extMask;

            subPath = SysFile.GetFilePath(SessionInfo.getSeqNo(), SessionInfo.getCompID(), 8);//获取客户号及日期组成的目录
            string addrFullPath = mainPath + subPath;
            if (!Directory.Exists(addrFullPath))
            {
                Directory.CreateDirectory(addrFullPath);
            }
            AddrPath = addrFullPath + AddrFileName;
            UploadFile.SaveAs(AddrPath);
        }
        catch (Exception ex)
        {
            File.Delete(AddrPath);
            throw ex;
        }
    }
    /// <summary>
    /// 判断导入的文件大小
    /// </summary>
    /// <returns></returns>
    private bool getFileTextSize()
    {

        // Returns true when the address file is larger than 3145728 bytes; a missing addrFile
        // input is caught and returns false.
        bool result = false;
        HttpFileCollection hfc = HttpContext.Current.Request.Files;
        try
        {
            HttpPostedFile hpf = hfc["addrFile"];
            if (hpf.ContentLength > 3145728)
            {
                result = true;
            }
        }
        catch
        {
            result = false;
        }
        return result;
    }
    /// <summary>
    /// 判断帐户余额是否不够
    /// </summary>
    /// <param name="Count"></param>
    /// <returns></returns>
    private bool BalanceIsFull(int Count)
    {
        // Balance is loaded as account balance plus credit amount while getBalanceFlag is 0.
        if (getBalanceFlag == 0)
        {
            int seqNo = SessionInfo.getSeqNo();
            Int64 tempBalance = 0;
            Int64 tempCreditAmt = 0;

            Fax.BLL.User_LoginBl l_User = new Fax.BLL.User_LoginBl();
            int r_code = l_User.Get_IB_Account_Model(seqNo, Convert.ToInt32(Fax.Common.DeviceType.Fax), (int)IB_UNIT.元, -1, ref tempBalance, ref tempCreditAmt);
            balance = tempBalance + tempCreditAmt;
        }

        bool result = false;
        string appCode = SessionInfo.getAppCode();//增加群发判断金额
        
        // For this AppCode the check passes when balance ≥ Count × 0.2 × price, and it then
        // deducts Count × price. With a converted price of 100 and Count 10, it needs 200 and
        // deducts 1000. Other codes must also have at least one unit price.
        if (appCode == "aliaepefax")//该用户传真22.8
        {
            if (balance < Count * 0.2 * Global.ChangeRateToDb(Convert.ToDecimal(ConfigurationManager.AppSettings["unitFaxPrice"])))
            {
                result = false;
            }
            else
            {
                balance = balance - Count * Global.ChangeRateToDb(Convert.ToDecimal(ConfigurationManager.AppSettings["unitFaxPrice"]));
                result = true;
            }
        }
        else
        {
            if (balance < Global.ChangeRateToDb(Convert.ToDecimal(ConfigurationManager.AppSettings["unitFaxPrice"])))
            {
                result = false;
            }
            else
            {
                if (balance < (Count * 0.2 * Global.ChangeRateToDb(Convert.ToDecimal(ConfigurationManager.AppSettings["unitFaxPrice"]))))
                {
                    result = false;
                }
                else
                {
                    balance = balance - Count * Global.ChangeRateToDb(Convert.ToDecimal(ConfigurationManager.AppSettings["unitFaxPrice"]));
                    result = true;
                }
            }
        }

        return result;
    }
    /// <summary>
    /// 判断发送时间是否合法
    /// </summary>
    /// <param name="sendTime"></param>
    /// <returns></returns>
    private int checkTime(string sendTime)
    {

        // Returns 1 for a past time and 6 for exactly now. It returns 2 for an unparsable time or
        // more than 30 whole days ahead, and 8 otherwise. ts.Days truncates, so 30 days and 23
        // hours counts as 30 and returns 8.
        int result = 0;
        try
        {
            DateTime dt1 = Convert.ToDateTime(sendTime);//发送时间
            DateTime dt2 = DateTime.Now;
            if (dt1.CompareTo(dt2) < 0)
            {
                result = 1;//传真的发送时间小于系统当前的发送时间，设当前时间为发送时间
            }
            else if (dt1.CompareTo(dt2) == 0)
            {
                result = 6;
            }
            else
            {
                TimeSpan ts = dt1 - DateTime.Now;
                int days = ts.Days;
                if (days > 30)
                {
                    result = 2;
                }
                else
                {
                    result = 8;
                }
            }
        }
        catch
        {
            result = 2;
        }

        return result;
    }
    /// <summary>
    /// Shows an alert, then navigates to url. It shares the key "g" with DoUrl, and only the first
    /// script registered under a type and key is emitted.
    /// </summary>
    public void MsgBox(string strMsg, String url)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("<Script language='JavaScript'>");
        sb.Append("alert('" + strMsg + "');");
        sb.Append("window.self.location='" + url + "';");
        sb.Append("</Script>");
        this.ClientScript.RegisterStartupScript(this.GetType(), "g", sb.ToString());
    }
    /// <summary>
    /// Every call uses the empty key, so only the first MsgBox alert of a response is emitted.
    /// </summary>
    public void MsgBox(string strMsg)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("<Script language='JavaScript'>");
        sb.Append("alert('" + strMsg + "');");
        sb.Append("</Script>");
        this.ClientScript.RegisterStartupScript(this.GetType(), "", sb.ToString());
    }
    /// <summary>
    /// Writes the alert and a history.go(-1) directly and ends the response, so no code after the
    /// call runs.
    /// </summary>
    public void MsgBoxGoBack(string strMsg)
    {
        HttpContext.Current.Response.Write("<script>alert('" + strMsg + "');</script>");
        HttpContext.Current.Response.Write("<SCRIPT language=JavaScript>JavaScript:history.go(-1)</SCRIPT>");
        HttpContext.Current.Response.End();
    }
    /// <summary>
    /// Shares the key "g" with MsgBox(strMsg, url), so only one of them takes effect on a page.
    /// </summary>
    public void DoUrl(String url)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("<Script language='JavaScript'>");
        sb.Append("window.self.location='" + url + "';");
        sb.Append("</Script>");
        this.ClientScript.RegisterStartupScript(this.GetType(), "g", sb.ToString());
    }
}

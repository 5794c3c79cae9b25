/*
 * Builds fax jobs from one set of content and options and submits one job per entered fax number.
 * Page_Load registers the Ajax types, turns off caching, fills the sender and resend defaults from
 * the user's stored settings on the first visit, and runs btnSend_Click whenever the posted
 * do_btnSend field is "true". btnSend_Click rejects uploads over 3 MB and then calls
 * SendSingleFax, which gathers up to five number/extension pairs. For each pair it takes a new
 * batch number under the Application lock and calls SetPublicFax, which builds a new obj_fax from
 * session values and form options and saves the content as an existing stored file, typed text
 * written to HTML, or uploaded files. The jobs go to the business layer in one call. obj_fax,
 * tempBatchNo, subPath, fullPath and sendTimeErrorMsg are fields that carry state between these
 * steps within one request.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Suggestadd;
using System.Configuration;
using Fax.Model;
using Fax.BLL;
using YtUserUtility;
using System.IO;
using System.Text;
using com.renravex.user;
using com.renravex.security;
using Fax.SQLServerDAL;

public partial class SendFax_SendSingleFax : BasePage
{
    private Fax_LoginInf loginInf = new global::Fax.Model.Fax_LoginInf();

    /// <summary>
    /// SetPublicFax replaces this on every call, so after the loop in SendSingleFax it refers to
    /// the last number's job; DeleteFaxFile uses its FaxFile.
    /// </summary>
    private global::Fax.Model.Fax_Send_BillInf obj_fax = new Fax.Model.Fax_Send_BillInf();
    private global::Fax.BLL.Fax_Send_BillBl obj_Send_Bill = new Fax.BLL.Fax_Send_BillBl();
    /// <summary>
    /// SetPublicFax sets this to "sendTimeError" when checkTime returns 2; SendSingleFax then stops
    /// adding jobs and shows the alert instead of submitting.
    /// </summary>
    private string sendTimeErrorMsg = "";//为1时则发送时间不按要求填写

    /// <summary>
    /// Set once per fax number in SendSingleFax; SetPublicFax copies it into BatchNo, which also
    /// names the files that are saved.
    /// </summary>
    private string tempBatchNo;  //传真批次号
    private global::Fax.Model.Sys_Server_Tran_ListInf ServerInfo = new Fax.Model.Sys_Server_Tran_ListInf();
    /// <summary>
    /// Root directory for all stored fax files; job paths are relative to it and are joined by
    /// plain string concatenation. If the setting is missing, the ToString call throws when the
    /// page is created.
    /// </summary>
    private string mainPath = System.Configuration.ConfigurationManager.AppSettings["FilePath"].ToString();
    /// <summary>
    /// Set by UpLoadText or UpLoadFile; SendSingleFax reuses fullPath to delete files after a
    /// failed submit.
    /// </summary>
    private string subPath = "";
    private string fullPath = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registered on every request so client script can call the AjaxPro methods of these
        // types.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(SendFaxAjax));
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ReceiveFaxAjax));
        AjaxPro.Utility.RegisterTypeForAjax(typeof(SendFax_SendSingleFax));
        Global.addHead();
        //在ASPX页面回传之前发送的任何输出，更改为使缓存效果失效
        Context.Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            txtHeadInfo.Attributes.Add("onmousedown", "ClearHeadInfo(this)");
            ShowUserSetInfo();
        }
        
        // Client script can start a send by posting do_btnSend as "true"; setting it back to
        // "false" stops the value that is echoed back from sending again on the next postback.
        if (Request.Form["do_btnSend"] != null && Request.Form["do_btnSend"] == "true")
        {
            btnSend_Click(null, null);
            do_btnSend.Value = "false"; 
        }
            

    }
    /// <summary>
    /// If the AppKey cookie is not empty, CheckKey fills the ref strings, and the login record for
    /// the returned sequence number is stored in Session["faxLoginInf"]; failures are only logged.
    /// </summary>
    public void DoInitUser(int SendType)
    {
        YtCookies obj_cookies = new YtCookies();
        User_LoginBl objYt = new User_LoginBl();
        string strAppKey = obj_cookies.GetCookiesValue("AppKey");
        if (strAppKey != "")
        {
            string m_ConnectString = "";
            string strSeqNo = "0";
            string strAppName = "";
            string strAppCode = "";
            string strLoginName = "";
            string strLoginPwd = "";
            string strSmsUrl = "";
            string strStDate = "";
            string strFaxMaxCount = "";
            try
            {
                AppKey.CheckKey(strAppKey, ref strAppName, ref strAppCode, ref strSeqNo, ref strLoginName, ref strLoginPwd, ref strSmsUrl, ref strStDate, ref m_ConnectString, ref strFaxMaxCount);
                Fax_LoginInf loginInf = objYt.GetLogin_InfoBySeqNo(Convert.ToInt32(strSeqNo));
                Session["faxLoginInf"] = loginInf;
            }
            catch (Exception e)
            {
                log.Debug("健全用户信息错误DoChange" + e.ToString());
            }
        }
    }

    #region 显示用户的默认首选项

    private void ShowUserSetInfo()
    {
        try
        {
            DataTable dt;
            int seqNo = SessionInfo.getSeqNo();
            string appCode = SessionInfo.getAppCode();

            dt = obj_Send_Bill.GetFaxUserAllInfo(appCode, seqNo);

            if (dt != null && dt.Rows.Count != 0)
            {
                // A stored value n selects dropdown item n-1, so 3 selects index 2. The current
                // item is deselected first because a DropDownList may not have two selected items.
                // 0 leaves the default, and hdResendTime keeps the raw value.
                int resendTime = Convert.ToInt32(dt.Rows[0]["ResendTimes"]);
                if (resendTime != 0)
                {
                    ddlResendTime.Items[ddlResendTime.SelectedIndex].Selected = false;
                    ddlResendTime.Items[resendTime - 1].Selected = true;
                }
                hdResendTime.Value = resendTime.ToString();
                txtCSender.Text = dt.Rows[0]["Sender"].ToString();
                txtCSCompany.Text = dt.Rows[0]["SenderCompany"].ToString();
                hdCSender.Value = dt.Rows[0]["Sender"].ToString();//修改默认封面中的发件人名称文本框
                hdCSCompany.Value = dt.Rows[0]["SenderCompany"].ToString();
            }
            else
            {
                txtCSender.Text = "";
                txtCSCompany.Text = "";
                hdCSender.Value = "";//修改默认封面中的发件人名称文本框
                hdCSCompany.Value = "";
                hdResendTime.Value = "0";
            }
        }
        catch (Exception e)
        {
            log.Debug("传真单发ShowUserSetInfo()异常：" + e.ToString());
        }
    }
    #endregion

    /// <summary>
    /// getFileSize returns true when the upload is too large, so sending happens only on false.
    /// </summary>
    protected void btnSend_Click(object sender, EventArgs e)
    {
        if (!getFileSize())
        {
            if (sendTimeErrorMsg == "sendTimeError")
            {
                ClientScript.RegisterStartupScript(this.GetType(), "sendTimeErrorMsg", "<script>alert('发送时间没有按照要求,请更改');closeDlg();</script>");
            }
            else
                SendSingleFax();
        }
        else
        {
            string strScript = "<Script language='JavaScript'> alert('您上传的文件过大,上传的文件总大小应该小于3M!');</Script>";
            ClientScript.RegisterStartupScript(this.GetType(), "filesize", strScript);
        }
    }

    /// <summary>
    /// 赋值通用的传真属性
    /// </summary>
    private void SetPublicFax()
    {
        try
        {
            // Creating a new object on each call gives every fax number its own entry in the list,
            // not the same reference added several times.
            obj_fax = new Fax_Send_BillInf();

            obj_fax.BatchNo = tempBatchNo;                             //传真批次号
            obj_fax.SeqNo = SessionInfo.getSeqNo();                         //用户序号
            obj_fax.Priority = 0;                                           //优先级
            obj_fax.IAppCode = SessionInfo.getAppCode();                     //应用程序代码
            obj_fax.RefID = "";                                     //与业务系统建立的关系
            obj_fax.AreaID = SessionInfo.getAreacode(); //用户地区编码
            obj_fax.RemoteCSID = "";                                 //本次收到的传真对方识别码
            obj_fax.CompID = SessionInfo.getCompID();

            // CallerNum is the line number, with ",extension" added when the session has one, e.g.
            // "5550100" and "801" give "5550100,801".
            string txtLineCall = SessionInfo.getLineNum();
            if (SessionInfo.getExtension() != "")
            {
                txtLineCall = txtLineCall + "," + SessionInfo.getExtension();
            }
            obj_fax.CallerNum = txtLineCall;

            if (chkPageHead.Checked)
            {
                obj_fax.HasHeader = 1;
                obj_fax.Header = Global.ReplaceToDB(Public.ByteSubString(txtHeadInfo.Text.Trim(), 0, 80)); //页眉
                obj_fax.Footer = Global.ReplaceToDB(Public.ByteSubString(txtFootInfo.Text.Trim(), 0, 80)); //页脚
            }
            else
            {
                // With page headers off, LocalCSID, Header and Footer are stored as single spaces.
                obj_fax.LocalCSID = " ";
                obj_fax.HasHeader = 0;
                obj_fax.Header = " ";                                    //页眉
                obj_fax.Footer = " ";                                    //页脚
            }

            string resendTime;

            // When resending is on and the delay box is empty, the delay defaults to 3. The count
            // comes from the dropdown item's text, and non-numeric input makes Convert throw out
            // of this method.
            if (chkResend.Checked)
            {
                resendTime = txtResenddelay.Text.Trim();
                if (resendTime == "")
                {
                    resendTime = "3";
                }
                obj_fax.ResendTimes = Convert.ToInt32(ddlResendTime.SelectedItem.Text.Trim()); //重发次数
                obj_fax.ResendDelay = Convert.ToInt32(resendTime); //重发间隔
            }
            else
            {
                obj_fax.ResendTimes = 0;
                obj_fax.ResendDelay = 0;
            }


            if (chkCoverPageTest.Checked)
            {
                string strReceiver = Global.ReplaceToDB(Public.ByteSubString(txtCRecver.Text.Trim(), 0, 30));
                string strReceiverFax = Global.ReplaceToDB(Public.ByteSubString(txtCRFaxNum.Text.Trim(), 0, 30));
                string strReceiverCompany = Global.ReplaceToDB(Public.ByteSubString(txtCRCompany.Text.Trim(), 0, 30));
                string strSender = Global.ReplaceToDB(Public.ByteSubString(txtCSender.Text.Trim(), 0, 30));
                string strSenderCompany = Global.ReplaceToDB(Public.ByteSubString(txtCSCompany.Text.Trim(), 0, 30));
                string strSubject = Global.ReplaceToDB(Public.ByteSubString(txtCSubject.Text.Trim(), 0, 30));

                //传真csid　发送方,接收方,主题
                obj_fax.CoverPage = strReceiver + (char)0 + strReceiverFax + (char)0 + strReceiverCompany + (char)0 + strSender + (char)0 + strSenderCompany + (char)0 + strSubject;
                obj_fax.Subject = strSubject;                            //标题
                obj_fax.CoverPageFlag = 1;                          //是否发制作封面
                obj_fax.Sender = strSender;
                obj_fax.SenderCompany = strSenderCompany;
                obj_fax.Receiver = strReceiver;
                obj_fax.ReceiverCompany = strReceiverCompany;
            }
            else
            {
                obj_fax.CoverPageFlag = 0;
            }

            if (chkConcelPageLimit.Checked)                                 //审核标志
            {
                obj_fax.AuditingFlag = 1;                                    //需要审核
            }
            else
            {
                obj_fax.AuditingFlag = 0;                                    //不需要审核
            }

            // An empty box or the placeholder text means send now. Otherwise checkTime decides: 1
            // (past) sends now, 2 sets the error flag and returns before any content is saved, and
            // 6 or 8 use the parsed time.
            string sendTime = txtSendTime.Text.Trim();
            if (sendTime == "定时发送" || sendTime == "")
            {
                txtSendTime.Text = "定时发送";
                obj_fax.SendTime = DateTime.Now;
            }
            else
            {
                switch (checkTime(sendTime))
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
                    return;
                }
            }

            obj_fax.SubmitTime = DateTime.Now;                             //传真提交时间
            obj_fax.Sts = 111;                                              //传真状态

            if (chkMobile.Checked)
            {
                obj_fax.MobileList = Global.ReplaceToDB(txtMobile.Text.Trim());
            }
            obj_fax.TranServerName = "";                          //传真发送服务器
            obj_fax.EmailList = " ";                              //邮件通知信息
            // hd_ViewModel "1" means reuse a file already stored under mainPath. The path is
            // accepted only when it stays under mainPath and the file exists. UserFile is the part
            // after the last backslash. Any other case alerts and ends the request.
            if (Request.Form["hd_ViewModel"] != null && Request.Form["hd_ViewModel"] == "1")
            {
                if (Request.Form["hd_tifUrl"] != null && Request.Form["hd_tifUrl"] != "")
                {
                    string tif1 = Request.Form["hd_tifUrl"].Trim();
                    if (IsUnderMainPath(tif1) && System.IO.File.Exists(mainPath + tif1))
                    {
                        obj_fax.FaxFile = tif1;
                        obj_fax.UserFile = tif1.Substring(tif1.LastIndexOf("\\") + 1);
                    }
                    else
                    {
                        string strErr = "对不起,上传文件路径不对或文件没有上传成功！";
                        MsgBoxGoBack(strErr);
                        throw new Exception(strErr);
                    }
                }
                else
                {
                    string strErr = "对不起,上传文件路径不对！";
                    MsgBoxGoBack(strErr);
                    throw new Exception(strErr);
                }
            }

            else
                if (rbText.Checked)  //选择文本发送
                {
                    // hidtext carries HTML-encoded text, which is decoded before it is written to
                    // the file.
                    string strText = hidtext.Value;
                    if (!strText.Equals(""))
                    {
                        bool uploadText = UpLoadText(System.Web.HttpUtility.HtmlDecode(strText));
                        if (!uploadText)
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
                    //上传附件

                    string fileinfo = UpLoadFile();
                    // UpLoadFile returns "" when no file was saved, e.g. when every file input was
                    // left empty.
                    if (fileinfo == "")
                    {
                        MsgBoxGoBack("上传文件出错！");
                        Response.End();
                    }
                    // Entries are separated by '/' and each has the form original|extension|saved
                    // relative path. FaxFile gets the saved paths joined with commas, the format
                    // DeleteFaxFile splits; UserFile gets the last entry's original name. Example:
                    // a.doc and b.pdf saved as sub/B-1.doc and sub/B-2.pdf give FaxFile
                    // "sub/B-1.doc,sub/B-2.pdf" and UserFile "b.pdf".
                    string[] infolist = fileinfo.Split('/');

                    string userFile = "";
                    string faxFile = "";
                    for (int i = 0; i < infolist.Length; i++)
                    {
                        string imageinfo = infolist[i];
                        string[] imageonly = imageinfo.Split('|');
                        if (userFile != "")
                        {
                            userFile += ",";
                        }
                        userFile += imageonly[2];
                        faxFile = imageonly[0];
                    }


                    obj_fax.FaxFile = userFile;
                    obj_fax.UserFile = faxFile;
                }
        }
        catch (Exception e)
        {
            // Exceptions go to the caller; SendSingleFax catches, logs and alerts them.
            throw e;
        }
    }


    /// <summary>
    /// 判断相对路径拼接后是否仍位于文件根目录下
    /// </summary>
    private bool IsUnderMainPath(string relativePath)
    {
        try
        {
            // Both paths are made absolute, which collapses ".." segments; an empty mainPath means
            // the current directory. The base gets a trailing separator so a sibling such as
            // "D:\fax2" cannot match "D:\fax". Example: mainPath "D:\fax\" with "..\x.tif"
            // resolves to "D:\x.tif" and returns false. Invalid path characters make GetFullPath
            // throw, which also returns false.
            string basePath = Path.GetFullPath(mainPath == "" ? "." : mainPath);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            string targetPath = Path.GetFullPath(mainPath + relativePath);
            return targetPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// 将手填文本生成文件并上传
    /// </summary>
    /// <returns></returns>
    /// 
    private bool UpLoadText(string content)
    {
        bool success = false;
        try
        {
            // The relative directory is derived from the user and company numbers and is created
            // under mainPath if it does not exist.
            subPath = SysFile.GetFilePath(SessionInfo.getSeqNo(), SessionInfo.getCompID(), 5);
            fullPath = mainPath + subPath;

            if (!Directory.Exists(fullPath))
            {
                Directory.CreateDirectory(fullPath);
            }

            // The file is named after the batch number with ".html" and written in the GB2312
            // encoding, replacing any file of the same name. FaxFile stores the relative path and
            // UserFile the bare name.
            string fileName = obj_fax.BatchNo; //文件名
            string fileNameType = fileName + ".html"; //扩展名
            Encoding UTF8 = Encoding.GetEncoding("gb2312");
            StreamWriter sw = new StreamWriter(fullPath + fileNameType, false, UTF8);
            sw.Write(content);
            sw.Flush();
            sw.Close();

            obj_fax.FaxFile = subPath + fileNameType;
            obj_fax.UserFile = fileNameType;
            success = true;

        }
        catch (Exception e)
        {
            throw e;
        }
        return success;
    }

    /// <summary>
    /// 文件上传
    /// </summary>
    /// <returns></returns>
    private string UpLoadFile()
    {
        string fileinfos = "";
        HttpFileCollection files = HttpContext.Current.Request.Files;
        int fileCount = files.Count;
        try
        {
            subPath = SysFile.GetFilePath(SessionInfo.getSeqNo(), SessionInfo.getCompID(), 5);
            fullPath = mainPath + subPath;

            if (!Directory.Exists(fullPath))
            {
                Directory.CreateDirectory(fullPath);
            }

            string fileName = obj_fax.BatchNo; //文件名
            for (int i = 0; i < fileCount; i++)
            {
                HttpPostedFile file = files[i];
                // GetFileName strips any client-side directory, quotes become 'a' and 'b', and
                // inputs with no file chosen are skipped.
                string filename = Path.GetFileName(file.FileName);
                filename = filename.Replace('\'', 'a');
                filename = filename.Replace('\"', 'b');
                if (filename != string.Empty)
                {
                    // Extension checks are case-sensitive: ".tiff" becomes ".tif" but ".TIFF" does
                    // not, and only lowercase .docx, .pptx or .xlsx set FileType to 2.
                    string fileNameType = Path.GetExtension(filename); //扩展名
                    if (fileNameType == ".tiff")
                    {
                        fileNameType = ".tif";
                    }
                    string[] officetype = { ".docx", ".pptx", ".xlsx" };
                    foreach (string type in officetype)
                    {
                        if (type.Equals(fileNameType))
                        {
                            obj_fax.FileType = 2;
                        }
                    }


                    // With more than one file input posted, including empty ones, saved names get
                    // "-1", "-2" and so on by input position. For example, batch B with two inputs
                    // gives B-1.pdf and B-2.doc.
                    string saveName = fileName;//保存的文件名
                    if (files.Count > 1)
                    {
                        saveName = fileName + "-" + (i + 1).ToString();
                    }
                    string saveName1 = saveName + fileNameType;
                    string saveFullPath = fullPath + saveName1;

                    file.SaveAs(saveFullPath);     //保存文件
                    if (fileinfos == "")
                        fileinfos = fileinfos + filename + "|" + fileNameType + "|" + subPath + saveName1;
                    else
                        fileinfos = fileinfos + "/" + filename + "|" + fileNameType + "|" + subPath + saveName1;


                }
            }
        }
        catch (Exception ex)
        {
            log.Error(ex.ToString());
            // A failure logs the error, tries to delete the files, clears the result and rethrows.
            DeleteFaxFile(obj_fax.FaxFile, fullPath);    //删除已经存过的文件 
            fileinfos = "";
            throw ex;
        }
        return fileinfos;
    }

    private void SendSingleFax()
    {
        // The first number/extension pair is always included; later pairs only when their number
        // is not empty. Pairs are "number,extension" joined by '/', e.g. "5550100,12/5550101,".
        string alllinenum = Request.Form["txtLinenum0"].ToString().Trim() + "," + Request.Form["txtExtention0"].ToString().Trim();
        if (Request.Form["txtLinenum1"].ToString().Trim() != "")
        {
            alllinenum = alllinenum + "/" + Request.Form["txtLinenum1"].ToString().Trim() + "," + Request.Form["txtExtention1"].ToString().Trim();
        }
        if (Request.Form["txtLinenum2"].ToString().Trim() != "")
        {
            alllinenum = alllinenum + "/" + Request.Form["txtLinenum2"].ToString().Trim() + "," + Request.Form["txtExtention2"].ToString().Trim();
        }
        if (Request.Form["txtLinenum3"].ToString() != "")
        {
            alllinenum = alllinenum + "/" + Request.Form["txtLinenum3"].ToString().Trim() + "," + Request.Form["txtExtention3"].ToString().Trim();
        }
        if (Request.Form["txtLinenum4"].ToString() != "")
        {
            alllinenum = alllinenum + "/" + Request.Form["txtLinenum4"].ToString().Trim() + "," + Request.Form["txtExtention4"].ToString().Trim();
        }
        try
        {
            string[] jarroynum = alllinenum.Split('/');
            int arrynum = jarroynum.Length;
            IList<Fax.Model.Fax_Send_BillInf> list = new List<Fax.Model.Fax_Send_BillInf>();
            for (int n = 0; n < arrynum; n++)
            {
                // The Application lock serialises batch-number fetches across requests, and each
                // fax number gets its own batch number.
                Application.Lock();
                tempBatchNo = obj_Send_Bill.GetCommonCodeByClsID("1");

                if (tempBatchNo == "")
                {
                    MsgBoxGoBack("获取文件批次号出错！");
                    return;
                }
                Application.UnLock();

                // SetPublicFax runs once per number, so the content is saved again under each
                // batch number.
                SetPublicFax();

                if (sendTimeErrorMsg == "sendTimeError")
                {
                    break;
                }
                string beijinjilai = jarroynum[n];
                string[] jarrynum = beijinjilai.Split(',');
                // FaxNum keeps "number,extension" unless the extension is empty: "5550100,12"
                // stays as is, and "5550101," becomes "5550101".
                obj_fax.FaxNum = beijinjilai;
                if (jarrynum[1].Trim() == "" || jarrynum[1].Trim()==null)
                {
                    obj_fax.FaxNum = jarrynum[0].Trim();
                }
                list.Add(obj_fax);
            }

            if (sendTimeErrorMsg == "sendTimeError")
            {
                ClientScript.RegisterStartupScript(this.GetType(), "sendTimeErrorMsg", "<script>alert('发送时间没有按照要求,请更改');closeDlg();</script>");
                return;
            }
            // All jobs are submitted in one call. On failure the last job's files are deleted and
            // the browser goes back; on success the redirect passes false, so the current request
            // is not ended.
            if (!obj_Send_Bill.AddFax_Send_Bill(list))  //提交传真发送
            {
                
                DeleteFaxFile(obj_fax.FaxFile,fullPath);
                MsgBoxGoBack("传真发送失败！请检查后重试！");
            }
            else
            {
                Response.Redirect("showsendinfo1.aspx?sendTag=1", false);
            }
        }
        catch (Exception ex)
        {
            log.Error("传真单发SendSingleFax()出现异常：" + ex.ToString());
            MsgBox("传真发送失败！请检查后重试！");
        }
    }

    #region 检查时间是否在需要范围内

    /// <summary>
    /// 检查时间是否在需要范围内
    /// </summary>
    /// <param name="sendTime"></param>
    /// <returns></returns>
    /// 返回值1表示时间小于现在时间
    /// 返回值2表示发送日期超出范围30天或时间格式错误
    /// 返回值6表示发送时间是当前时间，那么则是立即发送
    /// 返回值8表示是定制发送日期在30天以内
    private int checkTime(string sendTime)
    {
        // An unparseable time gives 2. Only a value equal to DateTime.Now to the tick gives 6.
        // ts.Days truncates, so 30 days 23 hours ahead counts as 30 and gives 8, while 31 days
        // gives 2.
        int returnValue = 0;
        try
        {
            DateTime subdate = Convert.ToDateTime(sendTime);
            DateTime today = DateTime.Now;
            if (subdate.CompareTo(today) < 0)//小于当前时间
            {
                returnValue = 1;
            }
            else
            {
                if (subdate.CompareTo(today) == 0)
                {
                    returnValue = 6;
                }
                else
                {
                    TimeSpan ts = subdate - DateTime.Now;
                    int days = ts.Days;
                    if (days > 30)
                    {
                        returnValue = 2;
                    }
                    else
                    {
                        returnValue = 8;
                    }
                }
            }
        }
        catch
        {
            returnValue = 2;
        }
        return returnValue;

    }
    #endregion

    /// <summary>
    /// 删除文件
    /// </summary>
    /// <param name="faxFileNameList"></param>
    /// <param name="directoryPath"></param>
    private void DeleteFaxFile(string faxFileNameList, string directoryPath)
    {
        try
        {
            // Each comma-separated entry is appended to directoryPath, with a trailing backslash
            // added. The first exception stops the loop, logs the error and queues an alert.
            string[] faxFileArray = faxFileNameList.Split(',');
            int faxFileCount = faxFileArray.Length;
            for (int i = 0; i < faxFileCount; i++)
            {
                if (!directoryPath.EndsWith("\\"))
                {
                    directoryPath += "\\";
                }
                string fullFileName = directoryPath + faxFileArray[i];
                File.Delete(fullFileName);
            }
        }
        catch (Exception ex)
        {
            log.Error("传真单发：" + ex.ToString());
            MsgBox("无法找到请求服务器，操作失败！");
        }
    }

    #region 检查本传真附件总和文件大小

    /// <summary>
    /// 检查本传真附件总和文件大小
    /// </summary>
    /// <returns></returns>
    private bool getFileSize()
    {
        bool flag = false;
        int fileSize = 0;
        HttpFileCollection files = HttpContext.Current.Request.Files;
        int fileCount = files.Count;
        try
        {
            // ContentLength is summed over all posted files, and the result turns true once the
            // total passes 3 MB (3,145,728 bytes); exactly 3 MB is allowed. An exception returns
            // false.
            for (int i = 0; i < fileCount; i++)
            {
                HttpPostedFile file = files[i];
                fileSize = fileSize + file.ContentLength;
                if (fileSize > 3 * 1024 * 1024)
                {
                    flag = true;
                    break;
                }
            }
        }
        catch
        {
            flag = false;
        }
        return flag;
    }

    #endregion

    /*MsgBox用处：显示出错误信息*/
    public void MsgBox(string strMsg)
    {
        // The alert runs when the page renders and the request goes on. Scripts registered with
        // the same type and key appear only once, so the empty key here, like "g" shared by DoUrl
        // and the two-argument MsgBox, lets only the first registration in a request run.
        StringBuilder strB = new StringBuilder();
        strB.Append("<Script language='JavaScript'>");
        strB.Append("alert('" + strMsg + "');");
        strB.Append("</Script>");
        ClientScript.RegisterStartupScript(this.GetType(), "", strB.ToString());
    }
    public void MsgBoxGoBack(string strMsg)
    {
        // The alert and history.go(-1) are written straight into the response, and Response.End
        // stops the request, so code after a call does not run.
        HttpContext.Current.Response.Write("<script>alert('" + strMsg + "');</script>");
        HttpContext.Current.Response.Write("<SCRIPT language=JavaScript>JavaScript:history.go(-1)</SCRIPT>");
        HttpContext.Current.Response.End();
    }
    public void DoUrl(string url)
    {
        StringBuilder strB = new StringBuilder();
        strB.Append("<Script language='JavaScript'>");
        strB.Append("window.self.location='" + url + "';");
        strB.Append("</Script>");
        ClientScript.RegisterStartupScript(this.GetType(), "g", strB.ToString());
    }
    public void MsgBox(string strMsg, string url)
    {
        StringBuilder strB = new StringBuilder();
        strB.Append("<Script language='JavaScript'>");
        strB.Append("alert('" + strMsg + "');");
        strB.Append("window.self.location='" + url + "';");
        strB.Append("</Script>");
        ClientScript.RegisterStartupScript(this.GetType(), "g", strB.ToString());
    }


}

/*
 * Lets a user add voice files, either by uploading a WAV file that Global.IsMyWaveFile accepts or
 * by requesting text-to-speech synthesis, and shows the files they can choose from. Both submit
 * paths take a voice number from GetCommonCodeByClsID("6") and build a stored file name from that
 * number plus a timestamp. Each then registers a Fax_Voice_ListInf record through
 * Add_FaxVoiceFile_Submit before any file or synthesis work happens. LoadVoiceFile rebuilds the
 * repeater and the recording and pop-up drop-downs from the database. It runs on the first load
 * and again after each submit or delete, because Page_Load does not reload it on post-backs.
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FileTran.FaxWeb;

/// <summary>
/// 内容摘要：语音文件提交功能     
/// </summary>
public partial class ParamterSet_UpLoadVoice1 : BasePage
{
    #region 初始化业务BLL实体
	Fax.Model.FileTranInf fileTranInf = new Fax.Model.FileTranInf(); 
	Fax.BLL.UserParameter_SetBl userParameter_SetBl = new Fax.BLL.UserParameter_SetBl();
    Fax.BLL.Fax_VoiceFileBl fax_VoiceFileBl = new Fax.BLL.Fax_VoiceFileBl();
    string mainPath = System.Configuration.ConfigurationManager.AppSettings["FilePath"].ToString();
    #endregion
    #region Page_Load
    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Global));
        AjaxPro.Utility.RegisterTypeForAjax(typeof(SessionInfo));
        // The client-side chkform and checkBeenVoice functions run first; when they return false,
        // the post-back to btnSubmit_Click or btnBeen_Click does not happen.
        btnSubmit.Attributes.Add("onclick", "return chkform();");
        btnBeen.Attributes.Add("onclick", "return checkBeenVoice();");
        // Registered on every request, post-backs included, so the voice-type script is emitted
        // again after each button event.
        ClientScript.RegisterStartupScript(this.GetType(), "voicetype", "<script>loadVoiceType();</script>");
        if (!Page.IsPostBack)
        {
            LoadVoiceFile();
        }
    }
    #endregion

    #region btnSubmit_Click
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // Each failed check sets resultFlag and registers an alert, but all three alerts share the
        // empty key, and ASP.NET emits only the first startup script registered for a given type
        // and key, so the user sees the first failing check only.
        bool resultFlag=false;
        string s = voiceFileUpload.PostedFile.FileName;
        // Takes everything after the last dot, so "Hello.WAV" gives "WAV" and passes the
        // lower-case comparison; a name with no dot yields the whole name.
        string ext = s.Substring(s.LastIndexOf(".") + 1);
        if (ext.ToLower() != "wav")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('对不起,当前系统只支持Wav的音频文件！');</script>");            
            resultFlag=true;
        }
        int fileSize = voiceFileUpload.PostedFile.ContentLength;
        // 1048576 bytes is the 1 MB limit named in the alert text.
        if (fileSize > 1048576)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('对不起,当前上传的文件超过1M，无法上传请重新选择！');</script>");
            resultFlag = true;
        }
        // Global.IsMyWaveFile inspects the posted stream; this check runs whatever the results of
        // the two checks above.
        if (!Global.IsMyWaveFile(voiceFileUpload.PostedFile.InputStream))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('对不起,你所上传的语音文件不是Alaw 8K Wav文件！');</script>");
            resultFlag=true;
        }
        try
        {
            if (resultFlag == false)
            {
                Hashtable inHas = new Hashtable();
                Fax.BLL.Fax_Send_BillBl bll = new Fax.BLL.Fax_Send_BillBl();
                string voiceNo = bll.GetCommonCodeByClsID("6");
                int seqNo = SessionInfo.getSeqNo();
                DateTime sysDate = DateTime.Now;
                // Gives a fourteen-digit stamp, where "hh" is the 12-hour clock hour; newfilename
                // is then the voice number, these digits and the uploaded file's extension.
                string timeStr = sysDate.ToString("yyyyMMddhhmmss");
                string fileName = voiceFileUpload.FileName.Trim();
                string voiceName = Public.ByteSubString(fileName, 0, 24);
                //获取语音文件相关配置
                string SrcServerName =System.Configuration.ConfigurationManager.AppSettings["SrcServerName"].ToString();//只有发送的时候用到
                string FaxWeb_NodeCode = System.Configuration.ConfigurationManager.AppSettings["FaxWeb_NodeCode"].ToString();
                string filepath =System.Configuration.ConfigurationManager.AppSettings["SrcFilePath"].ToString();
                string newfilename = voiceNo + timeStr + System.IO.Path.GetExtension(fileName);
                // SaveAs later writes to filepath + newfilename by plain string concatenation, so
                // SrcFilePath has to end with a directory separator; the directory is created here
                // if it is absent.
                if (!System.IO.Directory.Exists(filepath))
                {
                    System.IO.Directory.CreateDirectory(filepath);
                }
                //调用提交接口进行语音文件基本信息存储及语音文件上传
                Fax.Model.Fax_Voice_ListInf model = new Fax.Model.Fax_Voice_ListInf();
                model.VoiceNo = voiceNo;
                model.SeqNo = seqNo;
                model.SrcServerName = SrcServerName;
                model.SrcFilePath = filepath;
                model.SrcFileName = newfilename;
                model.FileName = voiceName;
                model.CrDate = sysDate;
                model.DelDate = sysDate;
                model.IsDelete = 0;
                model.CrDate = sysDate;
                // VoiceState is 1 only for user type 3 with ChkRecVoice ticked, otherwise 2;
                // VoiceType 1 marks an uploaded file, while btnBeen_Click uses 2 for synthesized
                // ones.
                model.VoiceState = getVoiceState(); //成功后需要讲录音状态设置为1
                model.VoiceType = 1;
                // Result codes, as the alerts describe them: 2 means the voice file already
                // exists, 3 the file count limit is reached, -1 a transfer error and 0 a submit
                // error; any other value means the record was accepted.
                int result = fax_VoiceFileBl.Add_FaxVoiceFile_Submit(model);
                if(result==2)
                {
                   ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('提交失败,语音文件已存在');</script>"); 
                }
                else if(result==3)
                    ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('提交失败,语音文件数量已达到上限');</script>"); 
                else if(result==-1)
                    ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('提交失败,语音文件传输错误');</script>");
                else if(result==0)
                    ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('提交失败,语音文件提交出错');</script>");
                else
                {
                    // The database record already exists before the file is written, so a failed
                    // SaveAs deletes that record by voiceNo and rethrows, letting the outer catch
                    // log the error and show the failure alert.
                    try
                    {
                        voiceFileUpload.PostedFile.SaveAs(filepath + newfilename);
                    }
                    catch
                    {
                        fax_VoiceFileBl.Delete_FaxUserVoiceFile(voiceNo);
                        throw;
                    }
                    ClientScript.RegisterStartupScript(this.GetType(), "update", "<script language=javascript>alert('提交成功!');</script>");
                }
           }
        }
        catch (Exception err)
        {
            log.Debug(err.ToString());
            ClientScript.RegisterStartupScript(this.GetType(), "error", "<script>alert('提交失败,语音文件提交出错');</script>");
        }
        finally
        {
            // Runs on every path, including failed validation and exceptions, so the lists are
            // rebuilt after each submit attempt.
            ClientScript.RegisterStartupScript(this.GetType(), "voicetype", "<script>loadVoiceType();</script>");
            LoadVoiceFile();
        }
    }
   #endregion
   #region 语音合成按钮
    /// <summary>
    /// 保存按钮事件
    /// </summary>
    protected void btnBeen_Click(object sender, EventArgs e)
    {
         try
         {
             
             Hashtable inHas = new Hashtable();
             Fax.BLL.Fax_Send_BillBl bll = new Fax.BLL.Fax_Send_BillBl();
             string voiceNo = bll.GetCommonCodeByClsID("6");
             int seqNo = SessionInfo.getSeqNo();
             DateTime sysDate = DateTime.Now;
             string timeStr = sysDate.ToString("yyyyMMddhhmmss");
             string SrcServerName = System.Configuration.ConfigurationManager.AppSettings["SrcServerName"].ToString();
             string filepath = System.Configuration.ConfigurationManager.AppSettings["SrcFilePath"].ToString();
             // The typed name goes through Public.ByteSubString with 0 and 20 and gets ".wav"
             // appended, so GetExtension below always returns ".wav".
             string fileName = Public.ByteSubString(txtFileName.Text.Trim(), 0, 20) + ".wav";
             string txtFileContent2 = txtFileContent.Text.Trim();
             // The selected drop-down value must parse as an integer; otherwise Convert.ToInt32
             // throws, and the catch below only logs the error.
             int txtFileContent3 = Convert.ToInt32(DropDownListVoiceType.SelectedValue.ToString());
             //获取语音文件相关配置
             string newfilename = voiceNo + timeStr + System.IO.Path.GetExtension(fileName);
             if (!System.IO.Directory.Exists(filepath))
             {
                 System.IO.Directory.CreateDirectory(filepath);
             }
             //调用提交接口进行语音文件基本信息存储及语音文件上传
             Fax.Model.Fax_Voice_ListInf model = new Fax.Model.Fax_Voice_ListInf();
             model.VoiceNo = voiceNo;
             model.SeqNo = seqNo;
             model.SrcServerName = SrcServerName;
             model.SrcFilePath = filepath;
             model.SrcFileName = newfilename;
             model.FileName = fileName;
             model.CrDate = sysDate;
             model.DelDate = sysDate;
             model.IsDelete = 0;
             model.CrDate = sysDate;
             model.VoiceState = getVoiceState(); //成功后需要讲录音状态设置为1
             model.VoiceType = 2;
             int result = fax_VoiceFileBl.Add_FaxVoiceFile_Submit(model);
            
             if (result == 2)
             {
                 ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('提交失败,语音文件已存在');</script>"); 
             }
             else if (result == 3)
                 ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('提交失败,语音文件数量已达到上限');</script>"); 
             else if (result == 0)
                 ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('提交失败,语音文件提交出错');</script>"); 
             else
             {
                 //给所有发送服务器发送 合成语音请求               
                 DataSet ds = fax_VoiceFileBl.GetSendServerList();
                 // Joins every send server's NodeCode with commas and no trailing comma: rows A, B
                 // and C give "A,B,C", and no rows leave the string empty. Add_SaveTTSQuest then
                 // stores this list with the chosen voice type, the text to speak and the file
                 // name reserved above.
                 int dscount = ds.Tables[0].Rows.Count;
                 string fs_NdCode = "";
                 for (int i = 0; i < dscount; i++)
                 {
                     if (i == dscount - 1)
                     {
                         fs_NdCode += ds.Tables[0].Rows[i]["NodeCode"].ToString();
                     }
                     else
                     {
                         fs_NdCode += ds.Tables[0].Rows[i]["NodeCode"].ToString() + ",";
                     }
                 }
                 ///保存合成请求
                 bool t = fax_VoiceFileBl.Add_SaveTTSQuest(fs_NdCode, txtFileContent3, txtFileContent2, newfilename);
            
                 if (t == true)
                 {
                     ClientScript.RegisterStartupScript(this.GetType(), "been", "<script language=javascript>alert('语音合成请求提交成功!');</script>"); 
                 }
                 else
                 {
                      ClientScript.RegisterStartupScript(this.GetType(), "been", "<script language=javascript>alert('语音合成请求提交失败!');</script>"); 
                     // Returns before clearing txtFileName and reloading the lists, so a failed
                     // request leaves the form as the user typed it.
                     return;
                 }

                 txtFileName.Text = "";
                 LoadVoiceFile();
             }
         }
         catch (Exception err)
         {
             // Exceptions in this handler are only logged and no alert is registered, so the user
             // sees no failure message.
             log.Debug(err.ToString());
         }
    }
    #endregion
   #region 加载语音文件
    /// <summary>
    /// 加载语音文件
    /// </summary>
    private void LoadVoiceFile()
    {
        // The second argument 0 fills the repeater, while 1 and 2 below fill the recording and
        // pop-up drop-downs; all three calls pass the session's sequence number, user type and
        // line number.
        DataSet ds = fax_VoiceFileBl.Get_FaxUserVoiceFile_List(SessionInfo.getSeqNo(), 0, SessionInfo.getUserType(), SessionInfo.getLineNum());
        if (ds != null)
        {                      
            Rpt_FaxVoiceList.DataSource = ds;
            Rpt_FaxVoiceList.DataBind();
        }
        else {
            Rpt_FaxVoiceList.DataSource = null;
            Rpt_FaxVoiceList.DataBind();
      }
        
        //提交语音文件列表
        ds = fax_VoiceFileBl.Get_FaxUserVoiceFile_Set(SessionInfo.getSeqNo());
        // Only the first row of the settings result is read; with no rows, all four values stay
        // empty, and that later selects the default entry in both lists.
        string recState = "";
        string recVoiceNo = "";
        string sendVoiceNo = "";
        string sendState = "";
        if (ds.Tables[0].Rows.Count > 0)
        {
            recState = ds.Tables[0].Rows[0]["RecState"].ToString();
            recVoiceNo = ds.Tables[0].Rows[0]["RecVoiceNo"].ToString();
            sendVoiceNo = ds.Tables[0].Rows[0]["SendVoiceNo"].ToString();
            sendState = ds.Tables[0].Rows[0]["SendState"].ToString();
        }


        ds = fax_VoiceFileBl.Get_FaxUserVoiceFile_List(SessionInfo.getSeqNo(), 1, SessionInfo.getUserType(), SessionInfo.getLineNum());
        DropDownListRec.Items.Clear();
        ListItem li = new ListItem();
        int count = ds.Tables[0].Rows.Count;
        int i = 0;
        for (int j = 0; j < count; j++)
        {
            li = new ListItem();
            // The display text is lower-cased and then has ".wav" removed, so "Hello.WAV" shows as
            // "hello"; the item value is the VoiceNo used for selection.
            string voiceName = ds.Tables[0].Rows[j]["FileName"].ToString().ToLower().Replace(".wav", "");
            string voiceNo = ds.Tables[0].Rows[j]["VoiceNo"].ToString();
            li.Text = voiceName;
            li.Value = voiceNo;
            // Preselects the voice currently set for recording, but only when RecState is "1"; the
            // pop-up list below applies the same rule with SendState.
            if (recState == "1" && recVoiceNo == voiceNo)
            {
                li.Selected = true;
            }
            else
                i++;
            DropDownListRec.Items.Add(li);
        }
        // The default entry has an empty value and is appended last; it is selected when no
        // recording voice number is stored.
        li = new ListItem();
        li.Text = "系统默认语音";
        li.Value = "";
        if (recVoiceNo == "")
        {
            li.Selected = true;
        }
        DropDownListRec.Items.Add(li);
        ///弹屏语音文件列表

        ds = fax_VoiceFileBl.Get_FaxUserVoiceFile_List(SessionInfo.getSeqNo(), 2, SessionInfo.getUserType(), SessionInfo.getLineNum());
        DropDownListSend.Items.Clear();
        ListItem li2 = new ListItem();
        int count2 = ds.Tables[0].Rows.Count;
        i = 0;
        for (int j = 0; j < count2; j++)
        {
            li2 = new ListItem();
            string voiceName = ds.Tables[0].Rows[j]["FileName"].ToString().ToLower().Replace(".wav", "");
            string voiceNo = ds.Tables[0].Rows[j]["VoiceNo"].ToString();
            li2.Text = voiceName;
            li2.Value = voiceNo;
            if (sendState == "1" && sendVoiceNo == voiceNo)
            {
                li2.Selected = true;
            }
            else
                i++;
            DropDownListSend.Items.Add(li2);
        }
        li2 = new ListItem();
        li2.Text = "系统默认语音";
        li2.Value = "";
        if (sendVoiceNo == "")
        {
            li2.Selected = true;
        }
        DropDownListSend.Items.Add(li2);
    }
   #endregion
    #region 录音状态
    /// <summary>
    /// 录音状态取值
    /// </summary>
    /// <returns></returns>
    private int getVoiceState()
    {
        // Defaults to 2; only user type 3 with ChkRecVoice checked gets 1.
        int result = 2;
        if (SessionInfo.getUserType() == 3)
        {
            if (ChkRecVoice.Checked)        
                result = 1;
        }
        return result;
    }
    #endregion
    #region 放音 停止放音 修改语音名称
    protected void Rpt_FaxVoiceList_ItemCommand(object source, RepeaterCommandEventArgs e)
    {
        if (e.CommandName == "updown")
        {           
            string fileNo = e.CommandArgument.ToString();
            FileUpDown(fileNo);
        }

        if (e.CommandName == "delete")
        {
            string arg = e.CommandArgument.ToString();            
            string[] args;
            // The argument has the form "voiceNo,seqNo", e.g. "V100,42"; the file is deleted only
            // when 42 equals the session's sequence number, and Delete_FaxUserVoiceFile returning
            // 1 counts as success.
            args=arg.Split(',');
            string voiceNo = args[0].ToString();
            string seqNo = args[1].ToString();
            if (seqNo == SessionInfo.getSeqNo().ToString())
            {
                if (fax_VoiceFileBl.Delete_FaxUserVoiceFile(voiceNo) == 1)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "delete", "<script language=javascript>alert('删除成功!');</script>");
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "delete", "<script language=javascript>alert('操作失败!');</script>");
                }
            }
            else
                ClientScript.RegisterStartupScript(this.GetType(), "delete", "<script language=javascript>alert('您没有权限删除该语音文件!');</script>");
            LoadVoiceFile();
        }
    }
    protected void FaxVoiceList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
 
    }
    protected void FaxVoiceList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Cell 1 gets a click handler that passes the text of the row's last cell to the
            // client-side changeText; the tooltip describes this as renaming the voice file in
            // place.
            e.Row.Cells[1].Attributes.Add("onclick", "changeText(this,'" + e.Row.Cells[e.Row.Cells.Count - 1].Text + "')");
            e.Row.Cells[1].ToolTip = "点击可进行修改语音文件名，空白处再点击实现更新语音文件名";
        }
    }
    #endregion
}

/*
 * Manages a user's voice files. It can upload a WAV file, submit typed text for speech synthesis,
 * list existing files in a grid and fill receive and send selection lists, and delete files. Both
 * submit paths draw a voice number from common code class "6" and register a Fax_Voice_ListInf
 * record through Add_FaxVoiceFile_Submit. They read its result code, and then either save the
 * uploaded file under a generated name or queue a synthesis request for every send server.
 * LoadVoiceFile rebinds the grid and both lists after every change, so each handler ends by
 * calling it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AjaxPro;

using Fax.BLL;
using Fax.Model;
using Fax.SQLServerDAL;
using System.IO;


public partial class ParamterSet_UpLoadVoice : BasePage
{

    #region 变量
    FileTranInf fileTranInf=new FileTranInf();
    UserParameter_SetBl userParameter_SetBl=new UserParameter_SetBl();
    /// <summary>
    /// Handles voice records: submit, delete, the lists, the send server list and the synthesis
    /// request.
    /// </summary>
    Fax_VoiceFileBl fax_VoiceFileBl=new Fax_VoiceFileBl();
    string mainPath = System.Configuration.ConfigurationManager.AppSettings["FilePath"].ToString();
    #endregion
    #region  方法
    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Global));
        AjaxPro.Utility.RegisterTypeForAjax(typeof(SessionInfo));
        // The client-side checks run before the postback, and a false return cancels it.
        btnSubmit.Attributes.Add("onclick", "return chkform();");
        btnBeen.Attributes.Add("onclick", "return checkBeenVoice();");
        // Registered on every request; the finally block in btnSubmit_Click reuses the key
        // "voicetype", so the script manager keeps only one copy.
        ClientScript.RegisterStartupScript(this.GetType(), "voicetype", "<script>loadVoiceType();</script>");
        if (!this.Page.IsPostBack)
        {
            LoadVoiceFile();
        }
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // All three checks run even after one fails. They share the empty script key, so when
        // several fail only the first alert is emitted.
        bool flag = false;
        string strVoiceFileName = voiceFileUpload.PostedFile.FileName;

        // The extension is the text after the last dot, so "greeting.WAV" gives "WAV" and passes
        // once lowercased. A name with no dot yields the whole name.
        string trueFileName = strVoiceFileName.Substring(strVoiceFileName.LastIndexOf(".")+1);
        if (trueFileName.ToLower() != "wav")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('对不起,当前系统只支持Wav的音频文件！');</script>");
            flag = true;
        }
        int voiceFileUnLen = voiceFileUpload.PostedFile.ContentLength;
        // The limit is 1048576 bytes, that is 1 MiB.
        if (voiceFileUnLen > 1048576)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('对不起,当前上传的文件超过1M，无法上传请重新选择！');</script>");
            flag = true;
        }
        // The file content is also checked through Global.IsMyWaveFile, so a renamed non-WAV file
        // is rejected here.
        if (!Global.IsMyWaveFile(voiceFileUpload.PostedFile.InputStream))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('对不起,你所上传的语音文件不是Alaw 8K Wav文件！');</script>");
            flag = true;
        }
        try
        {
            if (!flag)
            {
                Hashtable hashTable = new Hashtable();

                Fax_Send_BillBl fax = new Fax_Send_BillBl();
                string voiceNo = fax.GetCommonCodeByClsID("6"); ;
                int seqNo = SessionInfo.getSeqNo();
                DateTime crDate = DateTime.Now;
                // The stored file name is the voice number, then this timestamp, then the uploaded
                // file's own extension. The name the user uploaded is kept only as the displayed
                // FileName.
                string getCrDate = crDate.ToString("yyyyMMddhhmmss");
                string SrcFileName = voiceFileUpload.FileName.Trim();
                // The original name is passed through Public.ByteSubString with 0 and 24 before it
                // is stored as the display name.
                string strSrcFileName = Public.ByteSubString(SrcFileName, 0, 24);

                string SrcServerName = System.Configuration.ConfigurationManager.AppSettings["SrcServerName"].ToString();
                string strNodeCode = System.Configuration.ConfigurationManager.AppSettings["FaxWeb_NodeCode"].ToString();
                string SrcFilePath = System.Configuration.ConfigurationManager.AppSettings["SrcFilePath"].ToString();
                string strFileName = voiceNo + getCrDate + Path.GetExtension(SrcFileName);
                // Creates the target folder up front so the later SaveAs has a directory to write
                // into.
                if (!Directory.Exists(SrcFilePath))
                {
                    Directory.CreateDirectory(SrcFilePath);
                }


                Fax_Voice_ListInf model = new Fax_Voice_ListInf();
                model.VoiceNo = voiceNo;
                model.SeqNo = seqNo;
                model.SrcServerName = SrcServerName;
                model.SrcFilePath = SrcFilePath;
                model.SrcFileName = strFileName;
                model.FileName = strSrcFileName;
                model.CrDate = crDate;
                // DelDate starts equal to CrDate, with IsDelete 0 marking the record as live.
                model.DelDate = crDate;
                model.IsDelete = 0;
                model.CrDate = crDate;
                model.VoiceState = getVoiceState();
                // Type 1 marks an uploaded file; btnBeen_Click registers synthesized voices with
                // type 2.
                model.VoiceType = 1;

                int result = fax_VoiceFileBl.Add_FaxVoiceFile_Submit(model);
                // Result codes, as the alerts read them: 2 means already exists, 3 means at the
                // limit, -1 a transfer error and 0 a submit error. Any other value counts as
                // success.
                if (result == 2)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('提交失败,语音文件已存在');</script>");
                }
                else if (result == 3)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('提交失败,语音文件数量已达到上限');</script>");
                }
                else if (result == -1)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('提交失败,语音文件传输错误');</script>");
                }
                else if (result == 0)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('提交失败,语音文件提交出错');</script>");
                }
                else
                {
                    // The database record exists before the file is written. If saving fails, the
                    // record is deleted again and the exception is rethrown to the outer catch,
                    // which logs it and alerts.
                    try
                    {
                        // The folder and name are joined by plain concatenation, so the
                        // SrcFilePath setting must end with a path separator.
                        voiceFileUpload.PostedFile.SaveAs(SrcFilePath + strFileName);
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
        catch (Exception ex)
        {
            // The exception is logged at debug level and the user sees only a generic failure
            // alert.
            log.Debug(ex.ToString());
            ClientScript.RegisterStartupScript(this.GetType(), "submiterror", "<script>alert('提交失败,语音文件提交出错');</script>");
        }
        finally
        {
            // The finally block runs on every outcome, including failed validation, so the
            // voice-type script and the lists are always refreshed.
            ClientScript.RegisterStartupScript(this.GetType(), "voicetype", "<script>loadVoiceType();</script>");
            LoadVoiceFile();
        }
    }

    /// <summary>
    /// 播音
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnBeen_Click(object sender, EventArgs e)
    {
        // Registers a type 2 record with no uploaded file, then asks the send servers to
        // synthesize txtFileContent into a file with the generated name.
        try
        {

            #region "保存语音文件到数据库,等待通知文件服务器端下载语音文件"
            Hashtable hashTable = new Hashtable();

            Fax_Send_BillBl fax = new Fax_Send_BillBl();
            string voiceNo = fax.GetCommonCodeByClsID("6"); ;
            int seqNo = SessionInfo.getSeqNo();
            DateTime crDate = DateTime.Now;
            string getCrDate = crDate.ToString("yyyyMMddhhmmss");
            string SrcServerName = System.Configuration.ConfigurationManager.AppSettings["SrcServerName"].ToString();
            string SrcFilePath = System.Configuration.ConfigurationManager.AppSettings["SrcFilePath"].ToString();
            // The typed name is shortened through Public.ByteSubString with 0 and 20, and ".wav"
            // is always appended, so Path.GetExtension below yields ".wav".
            string SrcFileName = Public.ByteSubString(txtFileName.Text.Trim(), 0, 20) + ".wav";
            string strVoiceText = txtFileContent.Text.Trim();
            // The selected value must parse as an integer; if it does not, Convert throws and the
            // outer catch only logs.
            int strVoiceType = System.Convert.ToInt32(DropDownListVoiceType.SelectedValue.ToString());
            string strFileName = voiceNo + getCrDate + Path.GetExtension(SrcFileName);
            if (!Directory.Exists(SrcFilePath))
            {
                Directory.CreateDirectory(SrcFilePath);
            }

            Fax_Voice_ListInf model = new Fax_Voice_ListInf();
            model.VoiceNo = voiceNo;
            model.SeqNo = seqNo;
            model.SrcServerName = SrcServerName;
            model.SrcFilePath = SrcFilePath;
            model.SrcFileName = strFileName;
            model.FileName = SrcFileName;
            model.CrDate = crDate;
            model.DelDate = crDate;
            model.IsDelete = 0;
            model.CrDate = crDate;
            model.VoiceState = getVoiceState();
            model.VoiceType = 2;

            int result = fax_VoiceFileBl.Add_FaxVoiceFile_Submit(model);
            // Only results 2, 3 and 0 stop here. Any other result, -1 included, goes on to the
            // synthesis request.
            if (result == 2)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('提交失败,语音文件已存在');</script>");
                return;
            }
            else if (result == 3)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('提交失败,语音文件数量已达到上限');</script>");
                return;
            }
            else if (result == 0)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('提交失败,语音文件提交出错');</script>");
                return;
            }
            #endregion
            #region "发送语音请求文件"
            // Joins every NodeCode with commas and no trailing comma: rows A, B and C give
            // "A,B,C", and no rows give "".
            DataSet ds = fax_VoiceFileBl.GetSendServerList();
            int rowsCnt = ds.Tables[0].Rows.Count;
            string strServers = "";
            for (int i = 0; i < rowsCnt; i++)
            {
                if (i == rowsCnt - 1)
                {
                    strServers += ds.Tables[0].Rows[i]["NodeCode"].ToString();
                }
                else
                {
                    strServers = strServers + ds.Tables[0].Rows[i]["NodeCode"].ToString() + ",";
                }
            }
            bool sendResult = fax_VoiceFileBl.Add_SaveTTSQuest(strServers, strVoiceType, strVoiceText, strFileName);
            if (sendResult)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "been", "<script language=javascript>alert('语音合成请求提交成功!');</script>");
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "been", "<script language=javascript>alert('语音合成请求提交失败!');</script>");
                // Returning here leaves the name box filled and the lists unreloaded.
                return;
            }
            #endregion
            txtFileName.Text = "";
            LoadVoiceFile();
        }
        catch (Exception ex)
        {
            // Exceptions here are only logged; no alert reaches the user.
            log.Debug(ex.ToString());
        }
    }

    /// <summary>
    /// 更新语音文件
    /// </summary>
    private void LoadVoiceFile()
    {
        // List kind 0 feeds the grid. Kinds 1 and 2 below feed the receive and send drop-downs,
        // each filtered by seq no, user type and line number.
        DataSet ds = fax_VoiceFileBl.Get_FaxUserVoiceFile_List(SessionInfo.getSeqNo(), 0, SessionInfo.getUserType(), SessionInfo.getLineNum());
        if (ds != null)
        {
            FaxVoiceList.DataSource = ds;
            FaxVoiceList.DataBind();
        }
        else
        {
            FaxVoiceList.DataSource = null;
            FaxVoiceList.DataBind();
        }
        ds = fax_VoiceFileBl.Get_FaxUserVoiceFile_Set(SessionInfo.getSeqNo());
        string strRecState = "";
        string strRecVoice = "";
        string strSendVoice = "";
        string strSendState = "";
        // Only the first settings row is read. With no row, all four values stay empty, so neither
        // list preselects a stored voice and both default entries are selected.
        if (ds.Tables[0].Rows.Count > 0)
        {
            strRecState = ds.Tables[0].Rows[0]["RecState"].ToString();
            strRecVoice = ds.Tables[0].Rows[0]["RecVoiceNo"].ToString();
            strSendVoice = ds.Tables[0].Rows[0]["SendVoiceNo"].ToString();
            strSendState = ds.Tables[0].Rows[0]["SendState"].ToString();
        }

        //播音
        ds = fax_VoiceFileBl.Get_FaxUserVoiceFile_List(SessionInfo.getSeqNo(), 1, SessionInfo.getUserType(), SessionInfo.getLineNum());
        DropDownListRec.Items.Clear();
        ListItem ListRec = new ListItem();
        int intRecCnt = ds.Tables[0].Rows.Count;
        int intRecIndex = 0;
        for (int i = 0; i < intRecCnt; i++)
        {
            ListRec = new ListItem();
            // The shown name is lowercased with ".wav" removed, so "Hello.WAV" displays as
            // "hello", while the value stays the voice number.
            string voiceName = ds.Tables[0].Rows[i]["FileName"].ToString().ToLower().Replace(".wav", "");
            string voiceNo = ds.Tables[0].Rows[i]["VoiceNo"].ToString();
            ListRec.Text = voiceName;
            ListRec.Value = voiceNo;
            // An entry is preselected only when the saved state is "1" and its voice number
            // matches the saved one.
            if (strRecState == "1" && strRecVoice == voiceNo)
            {
                ListRec.Selected = true;
            }
            else
            {
                intRecIndex++;
            }
            DropDownListRec.Items.Add(ListRec);
        }
        // A default entry with an empty value is always appended last. It is selected when no
        // receive voice number is saved.
        ListRec = new ListItem();
        ListRec.Text = "系统默认语音";
        ListRec.Value = "";
        if (strRecVoice == "")
        {
            ListRec.Selected = true;
        }
        DropDownListRec.Items.Add(ListRec);

        //发送
        ds = fax_VoiceFileBl.Get_FaxUserVoiceFile_List(SessionInfo.getSeqNo(), 2, SessionInfo.getUserType(), SessionInfo.getLineNum());
        DropDownListSend.Items.Clear();
        ListItem ListSend = new ListItem();
        int intSendCnt = ds.Tables[0].Rows.Count;
        intRecIndex = 0;
        for (int i = 0; i < intSendCnt; i++)
        {
            ListSend = new ListItem();
            string voiceName = ds.Tables[0].Rows[i]["FileName"].ToString().ToLower().Replace(".wav", "");
            string voiceNo = ds.Tables[0].Rows[i]["VoiceNo"].ToString();
            ListSend.Text = voiceName;
            ListSend.Value = voiceNo;
            if (strSendState == "1" && strSendVoice == voiceNo)
            {
                ListSend.Selected = true;
            }
            else
            {
                intRecIndex++;
            }
            DropDownListSend.Items.Add(ListSend);
        }
        // Same default entry for the send list, selected when no send voice number is saved.
        ListSend = new ListItem();
        ListSend.Text = "系统默认语音";
        ListSend.Value = "";
        if (strSendVoice == "")
        {
            ListSend.Selected = true;
        }
        DropDownListSend.Items.Add(ListSend);
    }

    /// <summary>
    /// 获取语音上传可以播音还是接收确认状态
    /// </summary>
    /// <returns></returns>
    private int getVoiceState()
    {
        // Returns 2 unless the user is type 3 and ChkRecVoice is checked, in which case it returns
        // 1.
        int intRe = 2;
        if (SessionInfo.getUserType() == 3)
        {
            if (ChkRecVoice.Checked)
            {
                intRe = 1;
            }
        }
        return intRe;
    }
    #endregion

    protected void FaxVoiceList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "updown")
        {
            string id = e.CommandArgument.ToString();
            FileUpDown(id);
        }
        if (e.CommandName == "delete")
        {
            string deleteId = e.CommandArgument.ToString();

            //语音编号和用户编号一并传入，加强权限控制
            string[] ids =deleteId.Split(',');
            string voiceNo=ids[0].ToString();
            string voiceUser=ids[1].ToString();
            if (voiceUser == SessionInfo.getSeqNo().ToString())
            {
                // A return of 1 counts as success; any other value shows the failure alert.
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
            {
                ClientScript.RegisterStartupScript(this.GetType(), "delete", "<script language=javascript>alert('您没有权限删除该语音文件!');</script>");
            }
            LoadVoiceFile();
        }
    }
    /// <summary>
    /// Left empty because a "delete" row command also makes the GridView raise RowDeleting, and
    /// with no handler or data source control the GridView would throw.
    /// </summary>
    protected void FaxVoiceList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        
    }
    protected void FaxVoiceList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //为可以进行名字更新信息添加更新语音文件名称时需要的处理
            e.Row.Cells[1].Attributes.Add("onclick", "changeText(this,'" + e.Row.Cells[e.Row.Cells.Count - 1].Text + "')");
            e.Row.Cells[1].ToolTip = "点击可进行修改语音文件名，空白处再点击实现更新语音文件名";
        }
    }
}

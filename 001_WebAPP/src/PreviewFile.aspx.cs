/*
 * Builds a one-off fax preview from a posted send form. Page_Load copies the posted fields into
 * the page controls on the first request only, then calls FaxPreview. FaxPreview rejects uploads
 * over the size limit and has SetPublicFax build a fresh obj_fax. It submits obj_fax through
 * AddFaxPreview, then polls GetFaxTifUri until a tif location appears or the configured time runs
 * out. SetPublicFax fills the header, cover page and audit flag. It then writes the content
 * through UpLoadText for typed text or UpLoadFile for uploads. Both write under mainPath plus
 * subPath, fields they share with DeleteFaxFile.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Web;
using Fax.Model;
using Fax.BLL;

public partial class BrowseFile_PreviewFile : BasePage
{
    /// <summary>
    /// Replaced by SetPublicFax, so the instance made here is not the one submitted.
    /// </summary>
    Fax_Send_BillInf obj_fax = new Fax_Send_BillInf();
    Fax_Send_BillBl obj_Send_Bill = new Fax_Send_BillBl();
    /// <summary>
    /// Read when the page object is created; a missing FilePath setting makes ToString throw before
    /// Page_Load.
    /// </summary>
    private string mainPath = ConfigurationManager.AppSettings["FilePath"].ToString();
    private string subPath = "";
    private string fullPath = "";
    /// <summary>
    /// Stays 0 unless hd_ViewModel is posted and parses as a short.
    /// </summary>
    private short viewModel = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            #region
            // A parse error on hd_ViewModel is only logged, and FaxPreview still runs with
            // viewModel at its default.
            try
            {
                if (Request.Form["txtHeadInfo"] != null)
                    this.txtHeadInfo.Text = Request.Form["txtHeadInfo"];
                if (Request.Form["txtFootInfo"] != null)
                    this.txtFootInfo.Text = Request.Form["txtFootInfo"];
                if (Request.Form["txtCSubject"] != null)
                    this.txtCSubject.Text = Request.Form["txtCSubject"];
                if (Request.Form["txtCSender"] != null)
                    this.txtCSender.Text = Request.Form["txtCSender"];
                if (Request.Form["txtCSCompany"] != null)
                    this.txtCSCompany.Text = Request.Form["txtCSCompany"];
                if (Request.Form["txtCRFaxNum"] != null)
                    this.txtCRFaxNum.Text = Request.Form["txtCRFaxNum"];
                if (Request.Form["txtCRecver"] != null)
                    this.txtCRecver.Text = Request.Form["txtCRecver"];
                if (Request.Form["txtCRCompany"] != null)
                    this.txtCRCompany.Text = Request.Form["txtCRCompany"];
                // Text mode is chosen only when the posted radio value is exactly "rbText";
                // anything else takes the file-upload path.
                if (Request.Form["content"] != null)
                    this.rbText.Checked = Request.Form["content"].Equals("rbText");
                // Browsers post "on" for a checked checkbox without a value attribute, so any
                // other value leaves it unchecked.
                if (Request.Form["chkPageHead"] != null)
                    this.chkPageHead.Checked = Request.Form["chkPageHead"].Equals("on");
                if (Request.Form["chkCoverPageTest"] != null)
                    this.chkCoverPageTest.Checked = Request.Form["chkCoverPageTest"].Equals("on");
                if (Request.Form["chkConcelPageLimit"] != null)
                    this.chkConcelPageLimit.Checked = Request.Form["chkConcelPageLimit"].Equals("on");
                if (Request.Form["hidtext"] != null)
                    hidtext.Value = Request.Form["hidtext"];
                if (Request.Form["hdFaxSendType"] != null)
                    hdFaxSendType.Value = Request.Form["hdFaxSendType"];
                if (Request.Form["hd_ViewModel"] != null)
                    this.viewModel = short.Parse(Request.Form["hd_ViewModel"]);
            }
            catch (Exception ex)
            {
                log.Debug(ex.ToString());
            }
            #endregion
            //调用获取Tif虚拟路径
            FaxPreview();
        }
    }

    protected void FaxPreview()
    {
        IList<Fax_Send_BillInf> faxList = new List<Fax_Send_BillInf>();//存储后面要预发的传真 
        //检测是否超过3M
        if (getFileSize())
        {
            MsgBox("您上传的文件过大,上传的文件总大小应该小于3M!");
            return;
        }
        //设置传真的公共属性
        SetPublicFax();
        // Added after SetPublicFax because that method replaces obj_fax; adding it earlier would
        // submit the discarded instance.
        faxList.Add(obj_fax);
        ////生成传真数据对象
        Fax_Send_BillBl send_faxBll = new Fax_Send_BillBl();
        send_faxBll.AddFaxPreview(faxList);

        Fax_Send_BillBl faxBll = new Fax_Send_BillBl();
        string flag = string.Empty;
        //显示时间的间隔
        double showOutTime = Convert.ToDouble(ConfigurationManager.AppSettings["FaxShowOutTime"].ToString());
        DateTime nowTime = DateTime.Now.AddSeconds(showOutTime);
        // The loop queries again straight away with no pause until a non-empty result comes back
        // or the deadline passes.
        while (nowTime > DateTime.Now)
        {
            //检查转换文件TIF是否已生成
            flag = faxBll.GetFaxTifUri(obj_fax.BatchNo);
            // An empty result means the tif is not ready yet.
            if (!flag.Equals(""))//存在生成的tif文件
                break;
        }
        if (flag.Equals(""))
        {
            MsgBox("无法生成预览！");
        }
        else
        {
            FaxShow(flag, viewModel);
        }
    }
    /// <summary>
    /// 设置公共属性
    /// </summary>
    private void SetPublicFax()
    {
        #region 客户数据的正式传值
        obj_fax = new Fax_Send_BillInf();
        obj_fax.BatchNo = "";
        obj_fax.SeqNo = SessionInfo.getSeqNo();
        obj_fax.Priority = 0;
        obj_fax.IAppCode = SessionInfo.getAppCode();
        obj_fax.RefID = "";
        obj_fax.AreaID = SessionInfo.getAreacode();
        obj_fax.RemoteCSID = "";
        obj_fax.CompID = SessionInfo.getCompID();
        string callnum = SessionInfo.getLineNum();
        // The extension is joined with a comma, e.g. line "12345" and extension "801" give
        // "12345,801".
        if (SessionInfo.getExtension() != "")
        {
            callnum = callnum + "," + SessionInfo.getExtension();
        }
        obj_fax.CallerNum = callnum;
        if (chkPageHead.Checked)
        {
            obj_fax.HasHeader = 1;
            // A field still holding its placeholder word is treated as empty.
            string headInfo = txtHeadInfo.Text.Trim().Equals("收件人") ? "" : txtHeadInfo.Text.Trim();
            string footInfo = txtFootInfo.Text.Trim().Equals("发件人") ? "" : txtFootInfo.Text.Trim();
            // A footer is kept only when there is a header.
            if (headInfo.Equals(""))
                footInfo = "";
            // Both strings are cut to 80 with Public.ByteSubString and then passed through
            // Global.ReplaceToDB.
            obj_fax.Header = Global.ReplaceToDB(Public.ByteSubString(headInfo, 0, 80));
            obj_fax.Footer = Global.ReplaceToDB(Public.ByteSubString(footInfo, 0, 80));
        }
        else
        {
            // LocalCSID is set only on this branch, together with single-space header and footer
            // values.
            obj_fax.LocalCSID = " ";
            obj_fax.HasHeader = 0;
            obj_fax.Header = " ";
            obj_fax.Footer = " ";
        }
        #endregion
        #region 封面
        if (chkCoverPageTest.Checked)
        {
            string receiver = Global.ReplaceToDB(Public.ByteSubString(txtCRecver.Text.Trim(), 0, 30));
            string receiverendNum = Global.ReplaceToDB(Public.ByteSubString(txtCRFaxNum.Text.Trim(), 0, 30));
            string receiverCompany = Global.ReplaceToDB(Public.ByteSubString(txtCRCompany.Text.Trim(), 0, 30));
            string sender = Global.ReplaceToDB(Public.ByteSubString(txtCSender.Text.Trim(), 0, 30));
            string senderCompany = Global.ReplaceToDB(Public.ByteSubString(txtCSCompany.Text.Trim(), 0, 30));
            string subject = Global.ReplaceToDB(Public.ByteSubString(txtCSubject.Text.Trim(), 0, 30));
            // The six cover fields are joined in a fixed order with NUL separators: receiver, fax
            // number, receiver company, sender, sender company, subject.
            obj_fax.CoverPage = receiver + "\0" + receiverendNum + "\0" + receiverCompany + "\0" +
                sender + "\0" + senderCompany + "\0" + subject;
            obj_fax.Subject = subject;
            obj_fax.CoverPageFlag = 1;
            obj_fax.Sender = sender;
            obj_fax.SenderCompany = senderCompany;
            obj_fax.Receiver = receiver;
            obj_fax.ReceiverCompany = receiverCompany;
        }
        else
            obj_fax.CoverPageFlag = 0;
        #endregion
        #region 撤销计费限制
        // Checking the cancel-limit box sets AuditingFlag to 1; unchecked gives 0.
        if (chkConcelPageLimit.Checked)
        {
            obj_fax.AuditingFlag = 1;
        }
        else
        {
            obj_fax.AuditingFlag = 0;
        }
        #endregion
        obj_fax.TranServerName = "";
        obj_fax.EmailList = " ";
        //文本文件处理
        if (this.rbText.Checked)
        {
            string textContent = hidtext.Value;
            //若输入不为空
            if (!textContent.Equals(""))
            {
                // hidtext carries HTML-encoded text, which is decoded before it is written to the
                // file.
                bool flag = UpLoadText(System.Web.HttpUtility.HtmlDecode(textContent));
                if (!flag)
                {
                    MsgBox("对不起,发送失败！");
                    // Response.End ends the request by throwing, so FaxPreview never reaches
                    // AddFaxPreview after a failed upload.
                    Response.End();
                }
            }
            else
            {
                MsgBox("对不起,发送失败！输入了空文本或路径错误。");
                Response.End();
                return;
            }
        }
        else//上传文件处理
        {
            // The result is a "/"-separated list of entries "originalName|extension|storedPath";
            // an empty string means failure.
            string fileUri = UpLoadFile();
            if (fileUri == "")
            {
                MsgBox("上传文件出错！");
                Response.End();
                return;
            }
            // Example: "a.doc|.doc|Sx-1.doc/b.pdf|.pdf|Sx-2.pdf" gives FaxFile "Sx-1.doc,Sx-2.pdf"
            // and UserFile "b.pdf".
            string[] files = fileUri.Split('/');
            string FaxFileNameList = "";
            string userFile = "";
            #region
            for (int i = 0; i < files.Length; i++)
            {
                string file = files[i];
                string[] fileInfo = file.Split('|');
                if (FaxFileNameList != "")
                {
                    FaxFileNameList += ",";
                }
                FaxFileNameList += fileInfo[2];
                // Each pass overwrites userFile, so only the last file's original name is kept.
                userFile = fileInfo[0];
            }
            obj_fax.FaxFile = FaxFileNameList; //保存于存放的文件名
            obj_fax.UserFile = userFile;  //保存用户原始的文件名(传真预览）
            #endregion
        }
    }
    /// <summary>
    /// 将文本内容生成文件
    /// </summary>
    /// <param name="content"></param>
    private bool UpLoadText(string content)
    {
        bool flag = false;
        try
        {
            //获取年月日
            subPath = SysFile.GetFilePath(SessionInfo.getSeqNo(), SessionInfo.getCompID(), 5);
            fullPath = mainPath + subPath;
            if (!System.IO.Directory.Exists(fullPath))
            {
                System.IO.Directory.CreateDirectory(fullPath);
            }
            string batchNo = obj_fax.BatchNo;
            // The file is named after obj_fax.BatchNo with an .html extension.
            string fileName = batchNo + ".html";
            // The text is written as gb2312, and any existing file of that name is overwritten
            // because append is false.
            System.Text.Encoding code = System.Text.Encoding.GetEncoding("gb2312");
            using (StreamWriter sw = new StreamWriter(fullPath + fileName, false, code))
            {
                sw.Write(content);
                sw.Flush();
            }
            obj_fax.FaxFile = subPath + fileName;
            obj_fax.UserFile = fileName;
            flag = true;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        return flag;
    }
    /// <summary>
    /// 上传文件
    /// </summary>
    /// <returns></returns>
    private string UpLoadFile()
    {
        string tifFile = "";
        string batchNo = "";
        HttpFileCollection attchment = Request.Files;
        int count = attchment.Count;
        try
        {
            subPath = SysFile.GetFilePath(SessionInfo.getSeqNo(), SessionInfo.getCompID(), 5);
            fullPath = mainPath + subPath;
            if (!System.IO.Directory.Exists(fullPath))
            {
                System.IO.Directory.CreateDirectory(fullPath);
            }
            batchNo = obj_fax.BatchNo;
            for (int i = 0; i < count; i++)
            {
                // The upload field named "addrFile" is skipped, so it never becomes fax content.
                if (attchment[i].Equals(attchment["addrFile"]))
                    continue;
                HttpPostedFile postedFile = attchment[i];
                string fileName, fileExt;
                // In the original name, single quotes become 'a' and double quotes become 'b'.
                string fn = System.IO.Path.GetFileName(postedFile.FileName).Replace('\'', 'a');
                fileName = fn.Replace('"', 'b');
                // Empty file inputs are skipped, but i still advances, so the numeric suffixes can
                // have gaps.
                if (fileName != System.String.Empty)
                {
                    fileExt = System.IO.Path.GetExtension(fileName);
                    // The match is case-sensitive, so only the lower-case ".tiff" becomes ".tif".
                    if (fileExt == ".tiff")
                    {
                        fileExt = ".tif";
                    }
                    string[] ext = { ".docx", ".pptx", ".xlsx" };
                    // Office Open XML files set FileType to 2; other types leave FileType as it
                    // was.
                    foreach (string item in ext)
                        if (item.Equals(fileExt)) obj_fax.FileType = 2;
                    #region

                    string filePostfix = batchNo;
                    // Count includes every input, addrFile too. With more than one, the third file
                    // of batch "B" is stored as "B-3.pdf"; with one, it is "B.pdf".
                    if (attchment.Count > 1)
                        filePostfix = batchNo + "-" + (i + 1).ToString();
                    string fileName_BatchNo = filePostfix + fileExt;
                    string serverFileUri = fullPath + fileName_BatchNo;
                    postedFile.SaveAs(serverFileUri);
                    if (tifFile == "")
                        tifFile = fileName + "|" + fileExt + "|" + subPath + fileName_BatchNo;
                    else
                        tifFile = tifFile + "/" + fileName + "|" + fileExt + "|" + subPath + fileName_BatchNo;
                    #endregion
                }
            }
        }
        catch
        {
            // On any failure the method tries to delete the files named in FaxFile and returns "",
            // which SetPublicFax treats as an upload error.
            DeleteFaxFile(obj_fax.FaxFile, fullPath);
            tifFile = "";
        }
        return tifFile;
    }

    private void DeleteFaxFile(string faxFileNameList, string directoryPath)
    {
        try
        {
            // The list is comma-separated. Each name is joined to the directory after a trailing
            // backslash is added once.
            string[] FaxFileList = faxFileNameList.Split(',');
            int FaxFileCount = FaxFileList.Length;
            for (int i = 0; i < FaxFileCount; i++)
            {
                if (!directoryPath.EndsWith("\\"))
                {
                    directoryPath += "\\";
                }
                string fileUri = directoryPath + FaxFileList[i];
                System.IO.File.Delete(fileUri);
            }
        }
        catch
        {
            // The first delete that throws shows the message and stops the remaining deletions.
            MsgBox("操作失败,无法生成预览！");
        }
    }
    /// <summary>
    /// 检查大小是否超过3M
    /// </summary>
    /// <returns></returns>
    private bool getFileSize()
    {
        bool flag = false;
        int fileSize = 0;
        HttpFileCollection attchment = Request.Files;
        int count = attchment.Count;
        try
        {
            // Sizes add up across all files, addrFile included. Example: two 2 MB files reach
            // 4194304 bytes, which is over 3145728, so the result is true.
            for (int i = 0; i < count; i++)
            {
                HttpPostedFile postedFile = attchment[i];
                fileSize += postedFile.ContentLength;
                if (fileSize > 1024 * 1024 * 3)
                {
                    flag = true;
                    break;
                }
            }
        }
        catch
        {
            // An exception counts as not too large, so the preview goes ahead.
            flag = false;
        }
        return flag;
    }

}

/*
 * Restores the fax login record into session before each page loads and offers shared helpers to
 * derived pages: alert and redirect scripts, a TIFF viewer popup and file download. OnInit hooks
 * PreLoad, so PreLoadInit runs after initialization and before a derived page's Page_Load; when
 * the record is missing and no authenticated user is found, the session is discarded and the
 * response ended. Page_PreInit takes the stylesheet path from session. Some message helpers
 * register a startup script that runs once the page renders, while others write straight to the
 * response and end it, so nothing after them executes.
 */
using System;
using System.Runtime.Serialization.Json;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Net.Mail;
using System.Web;
using System.Diagnostics;
using IntelModel;
using System.Configuration;
using log4net;

/// <summary>
/// 页面基类
/// </summary>
public class BasePage : System.Web.UI.Page
{
    /// <summary>
    /// （1）log4Net日志管理实例化
    /// </summary>
    public static readonly ILog log = LogManager.GetLogger("FileDefault");
    /// <summary>
    /// 文件存储路径
    /// </summary>
    public static string FilePath = ConfigurationManager.AppSettings["FilePath"];
    /// <summary>
    /// 传真文件存储路径
    /// </summary>
    public static string FaxVirtualPath = ConfigurationManager.AppSettings["FaxPath"];

    /// <summary>
    /// Default stylesheet path; Page_PreInit replaces it from Session["css"] on every request, and
    /// derived pages may set it again.
    /// </summary>
    public string css = "../Styles/Default.css";

    public BasePage()
    {
    }

    protected void Page_PreInit(object sender, EventArgs e)
    {
        if (Session["css"] != null)
        {
            css = Session["css"].ToString();
        }
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        // Subscribing here makes PreLoadInit run on every request, postbacks included, ahead of
        // any Page_Load in a derived class.
        PreLoad += new EventHandler(BasePage_PreLoad);
    }

    private void BasePage_PreLoad(object sender, EventArgs e)
    {
        PreLoadInit();
    }

    /// <summary>
    /// 处理Session为空的问题
    /// </summary>
    public void PreLoadInit()
    {
        com.renravex.user.YtCookies ytCookies = new com.renravex.user.YtCookies();
        // The record is rebuilt only when it is missing; an existing session value is left as is.
        if ((Session["faxLoginInf"]) == null)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Session[\"faxLoginInf\"]为空！");
            }
            if (log.IsDebugEnabled)
            {
                log.Debug("Session[\"faxLoginInf\"] is null");
            }

            Renravex.User.UserBaseEntity userBase = Renravex.Authentication.Web.UserAuthentication.GetUserBaseEntity();
            if (userBase != null)
            {
                Fax.BLL.User_LoginBl blLogin = new Fax.BLL.User_LoginBl();
                // Convert.ToInt32 throws when UserSeqNo is not numeric or is out of int range.
                Fax.Model.Fax_LoginInf Fax_LoginInf = blLogin.GetLogin_InfoBySeqNo(Convert.ToInt32(userBase.UserSeqNo));
                Session["faxLoginInf"] = Fax_LoginInf;

                if (log.IsDebugEnabled)
                {
                    log.Debug("Session[\"faxLoginInf\"]= fax_LoginInf重新获取！");
                }
            }
            else
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("UserAuthentication.GetUserBaseEntity() is not user");
                }

                // Response.End stops the request at once, so the derived page's Page_Load and
                // events never run, and the client gets only what was written before this point.
                Session.Clear();
                Session.Abandon();
                this.Response.End();
            }
        }
    }

    ///<summary>   
    ///弹出提示信息框   
    ///</summary>   
    ///<param name="strMsg">要写入的提示信息</param>   
    public void MsgBox(string strMsg)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<Script language='JavaScript'>");
        sb.Append("alert('" + strMsg + "');");
        
        sb.Append("</Script>");
        // The key is empty. RegisterStartupScript keeps only the first script for a given type and
        // key, so a second MsgBox(string) call in the same request shows nothing.
        ClientScript.RegisterStartupScript(this.GetType(), "", sb.ToString());
    }

    public void MsgBox_(string strMsg)
    {
        // Uses key "c", the same key as MsgBoxGoBack2, so whichever of the two registers first is
        // the only one emitted.
        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "c", "<script>alert('" + strMsg + "');</script>"); 
    }


    ///<summary>   
    ///弹出提示信息框   
    ///</summary>   
    ///<param name="strMsg">要写入的提示信息</param>   
    public void MsgBox(string strMsg,string url)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<Script language='JavaScript'>");
        sb.Append("alert('" + strMsg + "');");


        sb.Append("window.self.location='" + url + "';");
        
        sb.Append("</Script>");
        // Shares key "g" with DoUrl; only the first of the two registered in a request is emitted.
        // The alert runs first, then the browser navigates to url.
        ClientScript.RegisterStartupScript(this.GetType(), "g", sb.ToString()); 
    }
    /// <summary>
    /// 弹出窗口
    /// </summary>
    /// <param name="strMsg"></param>
    public void MsgBox(string strMsg, int type)
    {
        // The type argument is not read. The script goes straight into the response ahead of the
        // page markup, and ending the response stops the rest of the page lifecycle.
        System.Web.HttpContext.Current.Response.Write("<script>alert('" + strMsg + "');</script>");
        System.Web.HttpContext.Current.Response.Write("<SCRIPT language=JavaScript>JavaScript:history.go(-1)</SCRIPT>");
        System.Web.HttpContext.Current.Response.End();
    }

    /// <summary>
    /// 弹出窗口
    /// </summary>
    /// <param name="strMsg"></param>
    public void MsgBoxGoBack(string strMsg)
    {
        System.Web.HttpContext.Current.Response.Write("<script>alert('" + strMsg + "');</script>");
        System.Web.HttpContext.Current.Response.Write("<SCRIPT language=JavaScript>JavaScript:history.go(-1)</SCRIPT>");
        System.Web.HttpContext.Current.Response.End();
    }
    public void MsgBoxGoBack2(string strMsg)
    {
        // Unlike MsgBoxGoBack, this only registers a script, so the page keeps processing and
        // renders before the alert and the history step run in the browser.
        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "c", "<script>alert('" + strMsg + "');history.go(-1)</script>");
    }

    /// <summary>   
    /// URL重定向
    /// </summary>   
    /// <param name="strUrl">重定向新URL</param>
    public void Redirect(string strUrl)
    {
        // Response.Redirect(string) ends the current response after sending the redirect.
        System.Web.HttpContext.Current.Response.Redirect(strUrl);
    }

    /// <summary>   
    /// URL重定向
    /// </summary>   
    /// <param name="url">重定向新URL</param>
    public void DoUrl(string url)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<Script language='JavaScript'>");
        sb.Append("window.self.location='" + url + "';");

        sb.Append("</Script>");
        ClientScript.RegisterStartupScript(this.GetType(), "g", sb.ToString());
    }

    public void MsgBox_Block(string strMsg)
    {
        StringBuilder sb = new StringBuilder();

        sb.Append("alert('" + strMsg + "');");

        // A client script block is emitted near the start of the form, before the page's controls,
        // so the alert fires before those elements exist in the browser.
        this.Page.ClientScript.RegisterClientScriptBlock(GetType(), "msg", sb.ToString(), true);
    }

    public void MsgBoxFaxShow(string strMsg, int type)
    {
        // A type of 1 alerts in place; any other value alerts and then steps back in history.
        if (type == 1)
        {
            MsgBox(strMsg);
        }
        else
        {
            MsgBoxGoBack2(strMsg);
        }

    }

    public void FaxShow(string fileName)
    {
        this.FaxShow(fileName, (short)0);
    }

    public void FaxShow(string fileName, short viewModel)
    {
        // Reads the setting again rather than FaxVirtualPath, so the "FaxFile" default that
        // GroupSendFax1 sets does not apply here.
        string virtualDir = System.Configuration.ConfigurationManager.AppSettings["FaxPath"];     
        string sourceUrl = fileName.Replace('\\', '/');
        int seqNo = SessionInfo.getSeqNo1();
        string filePath = string.Empty;
        string saveUrl = string.Empty;
        // Only view mode 1 gets a save target: a new GUID-named .tif in the folder that
        // SysFile.GetFilePath returns, with separators switched to "/". For example, "D:\fax\"
        // becomes "D:/fax/<guid>.tif". In other modes saveUrl stays empty.
        if (viewModel==1)
        {
            filePath = SysFile.GetFilePath(SessionInfo.getSeqNo(), SessionInfo.getCompID(), 5);
             saveUrl = filePath + System.Guid.NewGuid().ToString() + ".tif";
             saveUrl = saveUrl.Replace('\\', '/');
        }
        BasePage.log.Info("seqNo:" + seqNo + "  virtualDir:" + virtualDir + "  saveUrl:" + saveUrl + "  sourceUrl:" + sourceUrl);

        // Opens TiffViewer.Html in a window named 'showPic'. Because the name is reused, later
        // calls load into the same popup instead of opening new ones.
        this.ClientScript.RegisterStartupScript(this.GetType(), "open", 
        "<script>var win=window.open('../TiffViewer.Html?isSn="+viewModel+"&sourceUrl=" + sourceUrl + "&saveUrl=" + saveUrl + "&virtualDir=" + virtualDir + "&seqNo=" + seqNo + "', 'showPic' , 'height=642,   width=838,   top=30,   left=100,toolbar=no, menubar=no,   scrollbars=no,   resizable=yes,   location=no,   status=no');</script>");
    }


    /// <summary>
    /// 文件下载
    /// </summary>
    /// <param name="filename"></param>
    protected void BrowseFile(string filename)
    {
        // For example, FilePath "D:/files/" and filename " sub\a.tif " give "D:/files/sub/a.tif";
        // browseFullName is then "a.tif", the name offered to the client.
        string fileUri = FilePath + filename.Trim().Replace('\\', '/');
        string browseFullName = System.IO.Path.GetFileName(fileUri);

        // The containment check comes first, so paths that resolve outside FilePath are reported
        // as missing without testing whether they exist.
        if (IsWithinFilePath(fileUri) && File.Exists(fileUri))
        {
            try
            {
                UpDownFile.FileUpDown(HttpContext.Current, fileUri, browseFullName);
            }
            catch
            {
                // Any exception while streaming becomes this alert. It only appears if the page
                // still renders after the failure.
                this.MsgBox("文件下载失败!");
            }
        }
        else
        {
            MsgBox("文件不存在!");
        }
    }

    /// <summary>
    /// Returns true when the fully resolved fileUri lies under folder, compared without regard to
    /// case. Any exception from path resolution, such as invalid characters or a null fileUri,
    /// gives false. For example, with baseDir "D:\files\", "D:/files/../x.txt" resolves to
    /// "D:\x.txt" and fails the check. A relative fileUri resolves against the process's current
    /// directory.
    /// </summary>
    internal static bool IsWithinFilePath(string fileUri, string folder = null)
    {
        try
        {
            // The folder defaults to FilePath; an empty or missing one falls back to the current directory. A trailing
            // separator is added so that "D:\files" does not also match "D:\files2\a.tif". Backslashes count
            // as separators, as they do when the file is opened.
            folder = folder ?? FilePath;
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseDir += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(fileUri.Replace('\\', '/')).StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Takes a full path as given and does not apply IsWithinFilePath; any streaming error becomes
    /// the download-failed alert.
    /// </summary>
    protected void FileUpDown(string fileUri)
    {
        string browseFullName = System.IO.Path.GetFileName(fileUri);
        if (File.Exists(fileUri))
        {
            try
            {
                UpDownFile.FileUpDown(HttpContext.Current, fileUri, browseFullName);
            }
            catch
            {
                this.MsgBox("文件下载失败!");
            }
        }
        else
        {
            this.MsgBox("文件不存在!");
        }
    }
}

/*
 * Page class whose AjaxPro methods let client script change and read fax subjects, count inbox
 * items and mark a fax as viewed. Others check whether a batch can be resent, warn about a low
 * balance and fetch a remote fax file into local storage. Instance methods identify the user by
 * the sequence number and app code from SessionInfo and pass both to the fax business-logic
 * classes. In both subject methods the fax type text "rec", "send" or "sends" maps to 1, 2 or 3,
 * and any other value is sent as 0.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using System.IO;
using System.Configuration;
using Fax.BLL;
using Fax.Model;

public class ReceiveFaxAjax : BasePage
{
    Fax_Recv_BillBl fax_Recv_BillBl = new Fax_Recv_BillBl();
    Fax_LoginInf faxLoginInf = new Fax_LoginInf();
    private string fullPath = "";
    //根据系统标识修改传真主题
    [AjaxPro.AjaxMethod]
    public string UpdateFaxSubject(string faxType, string SysID, string Subject)
    {
        int SeqNo = SessionInfo.getSeqNo();
        string AppCode = SessionInfo.getAppCode();
        int intfaxType = 0;
        if (faxType == "rec") { intfaxType = 1; }
        else if (faxType == "sends") { intfaxType = 3; }
        else if (faxType == "send") { intfaxType = 2; }
        // The placeholder text the page shows for an empty subject is saved as an empty subject.
        if (Subject == null || Subject.Trim() == "" || Subject.Trim().Equals("添加主题")) { Subject = ""; }
        // Any exception from the update is reported to the caller as "fail" instead of
        // propagating.
        try
        {
            fax_Recv_BillBl.UpdateFaxSubject(intfaxType, AppCode, SeqNo, SysID, Subject);
            return "success";

        }
        catch
        {
            return "fail";
        }


    }

    //根据系统标识获取传真主题
    [AjaxPro.AjaxMethod]
    public string GetSubject(string faxType, string SysID)
    {
        int SeqNo = SessionInfo.getSeqNo();
        string AppCode = SessionInfo.getAppCode();
        int intfaxType = 0;
        if (faxType == "rec") { intfaxType = 1; }
        else if (faxType == "sends") { intfaxType = 3; }
        else if (faxType == "send") { intfaxType = 2; }
        DataTable ds = fax_Recv_BillBl.GetSubject(intfaxType, AppCode, SeqNo, SysID);
        // Only the first matching row is used; no row gives an empty string.
        if (ds != null && ds.Rows.Count > 0)
            return ds.Rows[0]["Subject"].ToString();
        else
            return string.Empty;

    }
    //获取未读取收件箱和电子信封数量
    [AjaxPro.AjaxMethod]
    public string GetNoReadCount()
    {
        string fax = "";
        int SeqNo = SessionInfo.getSeqNo();
        string AppCode = SessionInfo.getAppCode();
        Fax_Recv_BillBl bllRF = new Fax_Recv_BillBl();
        int totalRows = 0;
        int hasCount = 0;
        bllRF.GetRecvFax_TotalRows(AppCode, SeqNo, 0, 0, out totalRows); //接收收件箱的总数
        bllRF.GetRecvFax_TotalRows(AppCode, SeqNo, 0, 1, out hasCount);  //接收的电子信封总数
        // Returns the two counts joined with a trailing comma, e.g. "12,3,", for the client script
        // to split.
        fax = totalRows + "," + hasCount + ",";
        return fax;
    }

    //修改浏览状态
    [AjaxPro.AjaxMethod]
    public void UpdateFaxViewSts(string sysID)
    {
        int isysNo = -1;
        int SeqNo = SessionInfo.getSeqNo();
        string AppCode = SessionInfo.getAppCode();
        // The output number is not used.
        fax_Recv_BillBl.UpdateFaxViewSts(AppCode, SeqNo, sysID, out isysNo);
    }

    /// <summary>
    /// 获取传真是否可以再次发送。
    /// </summary>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public static int Get_DoReSend_Condition(string batchNo)
    {
        Fax_Send_Job_BillBl objj = new Fax_Send_Job_BillBl();
        int v_subNum = 0;
        // Returns the business layer's result; the sub-count output is discarded.
        return objj.Get_DoReSend_Condition(SessionInfo.getSeqNo(), batchNo, out v_subNum);
    }

    [AjaxPro.AjaxMethod]
    public static int Get_UserBalance()
    {
        int resultValue = 0; //余额足够，默认不给予提醒
        long v_new_new_balance = 0;
        long v_new_gift_balance = 0;
        User_LoginBl ObjLoginBll = new User_LoginBl();
        // The new and gift balances come back through out parameters and are added together for
        // the checks below.
        ObjLoginBll.Get_IB_Account_Model(SessionInfo.getSeqNo(), 50, 0, -1, out v_new_new_balance, out v_new_gift_balance);
        long v_all_balance = v_new_new_balance + v_new_gift_balance;
        // One specific app code is warned below 50000 and gets code 1; all others are warned below
        // 3000 with code 2; otherwise the result stays 0.
        if (SessionInfo.getAppCode() == "aliaepefax")
        {

            if (v_all_balance < 50000)
            {
                resultValue = 1;//资费不够，给予提示
            }
            else
            {
                resultValue = 0;//资费够，无需提示
            }
        }
        else
        {
            if (v_all_balance < 3000)
            {
                resultValue = 2;
            }
        }
        return resultValue;
    }

    /// <summary>
    /// Read once when the class is first used; a missing "FilePath" setting makes ToString throw
    /// there.
    /// </summary>
    private static string MainPath = System.Configuration.ConfigurationManager.AppSettings["FilePath"].ToString();

    /// <summary>
    /// 调用电信物理fax转发接口 
    /// </summary>
    /// <param name="filename"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public static bool checkFile(string filename, string telFaxUri)
    {
        bool flag = false;
        try
        {
            // Web-style slashes become backslashes and GetFullPath resolves any ".." segments
            // before the containment check.
            string fullPath = Path.GetFullPath(MainPath + filename.Replace("/", "\\"));
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(MainPath) ? "." : MainPath);
            // The trailing separator stops a sibling folder such as "files2" from matching a base
            // of "files".
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            // A path that resolves outside MainPath returns false without any download.
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                return flag;
            }
            // A file that already exists is left alone and the method returns false, so true means
            // a new copy was just downloaded.
            if (!File.Exists(fullPath))
            {
                System.IO.Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
                System.Net.WebClient web = new System.Net.WebClient();
                web.DownloadFile(telFaxUri, fullPath);
                flag = true;
            }
        }
        catch (Exception ex)
        {
            log.Debug("传真转发拷贝远程文件出错：" + ex.Message);
        }
        return flag;
    }
}

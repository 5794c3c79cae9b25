/*
 * Stores a fax body for a send bill, either as the editor text written to an .html file or as the
 * files posted with the request, in a per-user directory under the configured FilePath.
 * UpFaxContent picks the branch from rbText. Both upload helpers name the stored files with a code
 * fetched from the bill layer while the Application lock is held. The results go into FaxFile,
 * UserFile and NodeID on the shared obj_fax. On failure MsgBoxGoBack writes an alert and a
 * history-back script, then ends the response.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.IO;
using System.Text;
using Fax.BLL;
using Microsoft.VisualBasic;


public class Control_AddFaxContent : System.Web.UI.UserControl
{
    protected RadioButton rbFile;
    protected RadioButton rbText;
    protected mpckeditor Mpckeditor1;

    /// <summary>
    /// int.Parse runs when the control is constructed, so a missing or non-integer NodeID setting
    /// throws before any handler runs.
    /// </summary>
    private int nodeID = int.Parse(System.Configuration.ConfigurationManager.AppSettings["NodeID"]);
    private string shareName = System.Configuration.ConfigurationManager.AppSettings["ShareName"];
    private string mainPath = System.Configuration.ConfigurationManager.AppSettings["FilePath"];
    private string subPath = "";
    /// <summary>
    /// Both helpers set subPath and fullPath, and fullPath is plain concatenation, so any separator
    /// between the two parts must come from FilePath itself or from the sub-path.
    /// </summary>
    private string fullPath = "";
    /// <summary>
    /// UpFaxContent returns nothing, so this object is the only place its results end up.
    /// </summary>
    private Fax.Model.Fax_Send_BillInf obj_fax = new Fax.Model.Fax_Send_BillInf();
    private Fax.BLL.Fax_Send_BillBl obj_Send_Bill = new Fax.BLL.Fax_Send_BillBl();

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    public void UpFaxContent()
    {
        if (rbText.Checked)
        {
            ///文本传真
            string src = Mpckeditor1.value;
            if (!src.Equals(""))
            {
                // The editor value is HTML-decoded first, so the saved file holds markup rather
                // than entity-escaped text.
                bool b = UpLoadText(HttpUtility.HtmlDecode(src));
                if (!b)
                    MsgBoxGoBack("对不起,发送失败！");
            }
            else
            {
                MsgBoxGoBack("对不起,发送失败！输入了空文本或路径错误。");
            }
        }
        else
        {
            ///文件传真
            string strResult = UpLoadFile();
            if (strResult == "")
            {
                MsgBoxGoBack("上传文件出错！");
                return;
            }
            // strResult holds entries joined by '/', and each entry has the form
            // originalName|extension|storedPath. For example,
            // "a.doc|.doc|P1.doc/b.tif|.tif|P2.tif" gives FaxFile "P1.doc,P2.tif" and UserFile
            // "b.tif".
            string[] a1 = strResult.Split('/');
            string userFilePath = "";
            string fname = "";
            for (int a2 = 0; a2 < a1.Length; a2++)
            {
                string i = a1[a2];
                string[] a3 = i.Split('|');
                if (userFilePath != "")
                    userFilePath += ",";
                userFilePath += a3[2];
                // fname is overwritten on every pass, so UserFile ends up holding the original
                // name of the last file only.
                fname = a3[0];
            }
            obj_fax.FaxFile = userFilePath;
            obj_fax.UserFile = fname;
        }
        obj_fax.NodeID = nodeID;
    }

    /// <summary>
    /// Response.End stops the request by raising ThreadAbortException, so no caller code after this
    /// call runs in the same request.
    /// </summary>
    public void MsgBoxGoBack(string strMsg)
    {
        HttpContext.Current.Response.Write("<script>alert('" + strMsg + "');</script>");
        HttpContext.Current.Response.Write("<SCRIPT language=JavaScript>JavaScript:history.go(-1)</SCRIPT>");
        HttpContext.Current.Response.End();
    }

    private bool UpLoadText(string content)
    {
        bool ret = false;
        try
        {

            //获取文件保存路径
            
            subPath = SysFile.GetFilePath(SessionInfo.getSeqNo(), SessionInfo.getCompID(), 5);
            fullPath = mainPath + subPath;

            //当路径不存在时需要创建
            if (!Directory.Exists(fullPath))
            {
                Directory.CreateDirectory(fullPath);
            }

            //文件标识
            
            Application.Lock();
            // The code fetched here becomes the base of the file name. It is read between
            // Application.Lock and UnLock, so requests in the same application take turns around
            // it.
            string xlE = obj_Send_Bill.GetCommonCodeByClsID("7");
            if (xlE == "")
            {

                MsgBoxGoBack("获取文本传真批次号出错！");
                return ret;
            }
            Application.UnLock();

            string fname = xlE + ".html";


            // GB2312 bytes are written, and characters it cannot encode are replaced by the
            // encoding's fallback.
            Encoding encodinge = Encoding.GetEncoding("gb2312");

            StreamWriter sw = new StreamWriter(fullPath + fname, false, encodinge);
            sw.Write(content);

            sw.Flush();

            // FaxFile keeps the path relative to FilePath (subPath plus name), while UserFile
            // keeps only the name.
            obj_fax.FaxFile = subPath + fname + "";
            obj_fax.UserFile = fname + "";

            ret = true;
        }
        catch (Exception exp)
        {
            throw exp;
        }
        return ret;

    }

    private string UpLoadFile()
    {
        string result = "";

        HttpFileCollection files = HttpContext.Current.Request.Files;
        
        int intCount = files.Count;

        try
        {
            
            subPath = SysFile.GetFilePath(SessionInfo.getSeqNo(), SessionInfo.getCompID(), 5);
            fullPath = mainPath + subPath;

            //当路径不存在时需要创建
            if (!Directory.Exists(fullPath))
            {
                Directory.CreateDirectory(fullPath);
            }

            
            Application.Lock();
            string xlE = obj_Send_Bill.GetCommonCodeByClsID("7");
            if (xlE == "")
            {
                MsgBoxGoBack("获取上传文件批次号出错！");
                return "";
            }
            Application.UnLock();

            for (int i = 0; i < intCount; i++)
            {
                HttpPostedFile file = files[i];

                string filename, fileExtension;

                // Only the base name is kept, with single quotes turned into 'a' and double quotes
                // into 'b'. For example, O'Neil.doc becomes OaNeil.doc.
                string filename1 = Path.GetFileName(file.FileName).Replace('\'', 'a');
                filename = filename1.Replace('"', 'b');
                if (filename != string.Empty)
                {
                    fileExtension = Path.GetExtension(filename);
                    // ".tiff" is stored as ".tif". Any other extension is kept exactly as
                    // uploaded.
                    if (fileExtension == ".tiff") fileExtension = ".tif";

                    string newFilename = xlE;
                    // With a single input, the stored name is the code alone. With more than one,
                    // it gets the suffix -1, -2, and so on from the input position, so with code K
                    // the second input is saved as K-2 plus its extension.
                    if (files.Count > 1) newFilename = xlE + "-" + (i + 1).ToString();
                    string fname = newFilename + fileExtension;
                    string fnameTemp = fullPath + fname;
                    file.SaveAs(fnameTemp);
                    if (result == "")
                    {
                        result = result + filename + "|" + fileExtension + "|" + subPath + fname;
                    }
                    else
                    {
                        result = result + "/" + filename + "|" + fileExtension + "|" + subPath + fname;
                    }
                }
            }
        }
        catch
        {
            DeleteFaxFile(obj_fax.FaxFile,fullPath);
            // An empty result makes UpFaxContent show its upload error.
            result = "";
        }
        return result;
    }

    /// <summary>
    /// Splits the comma-separated list, adds a trailing backslash to the directory when it lacks
    /// one, and deletes each entry under that directory. File.Delete does not throw when a file is
    /// already missing.
    /// </summary>
    private void DeleteFaxFile(string faxFileNameList, string directoryPath)
    {
        string[] strArr = faxFileNameList.Split(',');
        int count = strArr.Length;
        for (int i = 0; i < count; i++)
        {

            if (!directoryPath.EndsWith("\\"))
            {
                directoryPath += "\\";
            }
            string temp = directoryPath + strArr[i];
            System.IO.File.Delete(temp);
        }
    }







}

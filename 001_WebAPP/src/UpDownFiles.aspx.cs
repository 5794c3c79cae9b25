/*
 * Streams a file from disk to the browser as a download, after Page_Load checks that the path in
 * the url query value lies inside the configured RecFilePath folder. ResponseFile writes the file
 * in 10 KB chunks with a pause after each and honours the start offset of a Range request. It
 * returns false on any failure so Page_Load can write an error message, and exceptions that reach
 * Page_Load are only logged. fileDown is a simpler variant that loads the whole file into memory
 * and ends the response.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using log4net;

public partial class BrowseFile_UpDownFiles : System.Web.UI.Page
{
    private static readonly ILog log = LogManager.GetLogger("FileDefault");

    protected void Page_Load(object sender, EventArgs e)
    {

        try
        {
            string filePath = Request.QueryString["url"].ToString();//获取要下载的文件  
            string filename = Request.QueryString["filename"].ToString();//获取要下载的文件  
            HttpContext hc = new HttpContext(this.Page.Request, this.Page.Response);
            // The path check comes first, so ResponseFile is not called for a path outside
            // RecFilePath; 1024000 is the speed in bytes per second.
            if (!BasePage.IsWithinFilePath(filePath, System.Configuration.ConfigurationManager.AppSettings["RecFilePath"]) || !ResponseFile(hc, filename, filePath, 1024000))
            {
                Response.Write("下载文件出错!");
            }

        }
        catch (Exception ex)
        {
            log.Debug("文件下载出现异常：" + ex.ToString());
        }

    }
    public void fileDown(string url, string filename)
    {
        FileStream streamFile = File.Open(url, FileMode.Open, FileAccess.Read);
        byte[] buff = new byte[streamFile.Length];
        streamFile.Read(buff, 0, (int)streamFile.Length);
        streamFile.Close();
        Response.ContentType = "application/octet-stream";
        Response.AddHeader("Content-Disposition", "attachment;FileName=" + filename);
        Response.BinaryWrite(buff);
        Response.End();
    }

    /// <summary>
   /// 分段读取文件
   /// </summary>
   /// <param name="context"></param>
   /// <param name="_fileName"></param>
   /// <param name="_fullPath"></param>
   /// <param name="_speed"></param>
   /// <returns></returns>
    public static bool ResponseFile(HttpContext context, string _fileName, string _fullPath, long _speed)
    {
        HttpRequest _Request = context.Request;
        HttpResponse _Response = context.Response;
        // The download name is the caller's name plus the extension of the file on disk, e.g.
        // "report" and "a/1.wav" give "report.wav".
        string _fullPathWithEXT = _fileName + Path.GetExtension(_fullPath);
        try
        {
            FileStream myFile = new FileStream(_fullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            BinaryReader br = new BinaryReader(myFile);
            try
            {
                _Response.AddHeader("Accept-Ranges", "bytes");
                // With buffering off, each Flush below sends its chunk to the client at once,
                // which the throttling depends on.
                _Response.Buffer = false;
                long fileLength = myFile.Length;
                long startBytes = 0;
                double pack = 10240; //10K bytes
                // Pause per chunk in milliseconds: at 1024000 bytes per second, 1000*10240/1024000
                // = 10, plus 1 gives 11 ms, about 0.93 MB per second.
                int sleep = (int)Math.Floor(1000 * pack / (double)_speed) + 1;
                if (_Request.Headers["Range"] != null)
                {
                    _Response.StatusCode = 206;
                    // For "bytes=500-" the split gives "bytes", "500" and an empty string, so only
                    // the start offset is read and the response always runs to the end of the
                    // file.
                    string[] range = _Request.Headers["Range"].Split(new char[] { '=', '-' });
                    startBytes = Convert.ToInt64(range[1]);
                }
                _Response.AddHeader("Content-Length", (fileLength - startBytes).ToString());
                if (startBytes != 0)
                {
                    _Response.AddHeader("Content-Range", string.Format(" bytes {0}-{1}/{2}", startBytes, fileLength - 1, fileLength));
                }
                _Response.AddHeader("Connection", "Keep-Alive");
                _Response.ContentType = "application/octet-stream";
                _Response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(_fullPathWithEXT, System.Text.Encoding.UTF8));


                br.BaseStream.Seek(startBytes, SeekOrigin.Begin);
                // One more read than whole 10 KB blocks: 25000 remaining bytes give 3 reads, the
                // last returning only what is left.
                int maxCount = (int)Math.Floor((fileLength - startBytes) / pack) + 1;

                for (int i = 0; i < maxCount; i++)
                {
                    if (_Response.IsClientConnected)
                    {
                        _Response.BinaryWrite(br.ReadBytes(Convert.ToInt32(pack)));
                        _Response.Flush();
                        System.Threading.Thread.Sleep(sleep);
                    }
                    else
                    {
                        // A disconnected client ends the loop at once instead of reading the rest
                        // of the file.
                        i = maxCount;
                    }
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                // The reader and stream are closed on success and failure alike; the outer catch
                // covers a file that cannot be opened.
                br.Close();
                myFile.Close();
            }
        }
        catch
        {
            return false;
        }
        return true;
    }
}

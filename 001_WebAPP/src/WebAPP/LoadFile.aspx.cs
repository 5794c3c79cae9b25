/*
 * Sends the file named by the "file" query string as a download, but only if it exists and its
 * full path lies inside the FilePath app-setting folder. Page_Load clears the response, lets
 * DownLoadFile stream the bytes, then ends the response; on false it writes a script that steps
 * the browser back.
 */
#region 命名空间
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Supervision.Biz.Common;
using System.Data.OracleClient;
using Supervision.Common;
using System.IO;
using System.Data.OleDb;
using Supervision.Biz.Security;

using System.Security.Cryptography;
#endregion

namespace WebApp
{
    public class LoadFile : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Response.Clear();

            bool success = DownLoadFile(Request.QueryString["file"]);
            if (!success)
            {
                Response.Write("<script>history.go(-1);</script>");
            }
            this.Page.Response.End();
        }

        /// <summary>
        /// The folder gets exactly one trailing separator, so a folder "files" does not admit
        /// "files2". The download name is the text after the last "/", or the whole string if there
        /// is none.
        /// </summary>
        private bool DownLoadFile(string file)
        {
            //创建返回结果
            bool returnResult = false;
            //创建要下载文件的绝对路径及文件名

            string URLFile = Server.MapPath(file);
            //下载目录（FilePath）
            string folder = Path.GetFullPath(Server.MapPath(System.Configuration.ConfigurationManager.AppSettings["FilePath"])).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            //定义文件名
            string filenameWithoutPath = file.Substring(file.LastIndexOf("/") + 1);
            //判断文件是否存在，且在下载目录内
            if (File.Exists(URLFile) && Path.GetFullPath(URLFile).StartsWith(folder, StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    //通知浏览器下载文件而不是打开。
                    Response.AddHeader("Accept-Ranges", "bytes");
                    // Unbuffered output sends each chunk as it is written instead of holding the
                    // whole file.
                    Response.Buffer = false;

                    using (FileStream myFile = new FileStream(URLFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (BinaryReader br = new BinaryReader(myFile))
                    {

                    long chunkSize = myFile.Length;
                    long startPos = 0;
                    double fildsise = 1024 * 10; //10K
                    // With 10240 bytes this gives floor(10)+1 = 11 milliseconds of sleep per
                    // chunk.
                    int sleeptime = (int)Math.Floor(1000 * fildsise / 1024f / 1000) + 1;
                    if (Request.Headers["Range"] != null)
                    {
                        Response.StatusCode = 206;
                        // "bytes=500-" splits into "bytes", "500" and "", so the start offset is
                        // 500 and Content-Length is the file length minus 500.
                        string[] range = Request.Headers["Range"].Split(new char[] { '=', '-' });
                        startPos = Convert.ToInt64(range[1]);
                    }

                    Response.AddHeader("Content-Length", (chunkSize - startPos).ToString());
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(filenameWithoutPath, System.Text.Encoding.UTF8));
                    br.BaseStream.Seek(startPos, SeekOrigin.Begin);

                    // For 25000 remaining bytes this is floor(2.44)+1 = 3 reads; ReadBytes returns
                    // fewer or no bytes at the end of the stream.
                    int maxcount = (int)Math.Floor((chunkSize - startPos) / fildsise) + 1;

                    int i;
                    for (i = 0; i < maxcount; i++)
                    {
                        if (Response.IsClientConnected)
                        {
                            Response.BinaryWrite(br.ReadBytes(int.Parse(fildsise.ToString())));
                            System.Threading.Thread.Sleep(sleeptime);
                        }
                        else
                        {
                            // Setting i to maxcount ends the loop once the client has
                            // disconnected.
                            i = maxcount;
                        }
                    }
                    }

                    returnResult = true;
                }
                catch
                {
                    //返回失败
                    returnResult = false;
                }
            }
            else
            {
                returnResult = false;
            }

            return returnResult;
        }
    }
}

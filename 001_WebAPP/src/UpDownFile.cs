/*
 * Sends a file on disk to the browser as a download attachment. The first overload reads the whole
 * file into memory, writes it in one go and ends the response. The second streams the file in 10
 * KB chunks with a pause after each to cap the rate. It also honours a start offset from a Range
 * header and returns whether it finished without an exception.
 */
using System;
using System.Web;
using System.Threading;
using System.IO;

public class UpDownFile
{
    private static readonly log4net.ILog log = log4net.LogManager.GetLogger("FileDefault");

	public UpDownFile()
	{
	}
    /// <summary>
    /// 文件下载
    /// </summary>
    /// <param name="context">Httpcontext</param>
    /// <param name="url">文件路径</param>
    /// <param name="filename">文件名称</param>
    public static void FileUpDown(HttpContext context, string url, string filename)
    {
        try
        {
            HttpRequest request = context.Request;
            HttpResponse response = context.Response;

            response.Clear();
            response.ClearHeaders();
            // Any failure, such as a missing file, is swallowed by the empty catch, and the caller
            // gets no signal.
            FileStream fs = System.IO.File.Open(url, FileMode.Open, FileAccess.Read);
            byte[] bytes = new byte[fs.Length];
            fs.Read(bytes, 0, (int)fs.Length);
            fs.Close();
            response.ContentType = "application/octet-stream";
            response.AddHeader("Content-Disposition", "attachment;FileName=" + filename);
            response.BinaryWrite(bytes);
            response.Flush();
            response.SuppressContent = true; // drops the page's later output: Mono's End() stops the page only when it can abort the thread
            response.End();
        }
        catch
        { }
    }



    /// <summary>
    /// 文件下载
    /// </summary>
    /// <param name="context">htpp上下文</param>
    /// <param name="_fullPath">文件路径</param>
    /// <param name="_fileName">文件名</param>
    /// <param name="_speed">下载速度</param>
    /// <returns></returns>
    public static bool FileUpDown(HttpContext context, string _fullPath, string _fileName, long _speed)
    {
        HttpRequest _Request = context.Request;
        HttpResponse _Response = context.Response;
        string _fileNewName = _fileName;
        try
        {


            using (FileStream _streamFile = new FileStream(_fullPath, FileMode.Open,
           FileAccess.Read, FileShare.ReadWrite))
            {

                using (BinaryReader _reader = new BinaryReader(_streamFile))
                {

                    _Response.AddHeader("Accept-Ranges", "bytes");

                    // With buffering off, each chunk goes to the client as soon as it is written,
                    // which is what lets the sleep limit the rate.
                    _Response.Buffer = false;

                    Int64 fileLength = _streamFile.Length;

                    Int64 startBytes = 0;

                    double pack = 10240; //10K bytes

                    // Gives the milliseconds to wait per 10240-byte chunk: a _speed of 102400
                    // bytes per second gives floor(100)+1 = 101 ms, about ten chunks a second.
                    int sleep = (int)Math.Floor((double)(1000 * pack) / _speed) + 1;

                    if (_Request.Headers["Range"] != null)
                    {

                        _Response.StatusCode = 206;

                        // A header of bytes=500- splits into "bytes", "500" and an empty part, so
                        // startBytes is 500. Any end position in the header is ignored, and the
                        // rest of the file is sent.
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

                    _Response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(_fileNewName, System.Text.Encoding.UTF8));

                    _reader.BaseStream.Seek(startBytes, SeekOrigin.Begin);


                    // Divides the remaining bytes by the chunk size, rounds down and adds one:
                    // 25000 bytes from offset 0 gives floor(2.44)+1 = 3 chunks of 10240, 10240 and
                    // 4520 bytes.
                    int maxCount = (int)Math.Floor((fileLength - startBytes) / pack) + 1;

                    for (int i = 0; i < maxCount; i++)
                    {

                        if (_Response.IsClientConnected)
                        {

                            _Response.BinaryWrite(_reader.ReadBytes(Convert.ToInt32(pack)));
                            Thread.Sleep(sleep);

                        }

                        else
                        {
                            // Setting i to maxCount stops the loop once the client disconnects;
                            // the method still returns true.
                            i = maxCount;
                        }
                    }

                }
            }
        }
        catch
        {

            // Any exception, including a missing file or a non-numeric Range start, yields false.
            return false;
        }
        return true;
    }
}

/*
 * Writes the raw request body to a file at FilePath plus the savepath query value, replacing any
 * existing file there. It answers with plain text starting with "ok:" on success or "error:"
 * followed by the exception message on failure.
 */
using System;
using System.Configuration;
using System.IO;
namespace WebAPP
{
    public class UpLoadStreamHandler : System.Web.IHttpHandler
    {

        public string mainPath = System.Configuration.ConfigurationManager.AppSettings["FilePath"].ToString();//存放路径

        public void ProcessRequest(System.Web.HttpContext context)
        {
            string filepath = "";
            Stream mystream = null;

            try
            {
                if (context.Request.QueryString["savepath"] != null)
                {
                    // Forward slashes become backslashes. The resolved full path must start with
                    // the full FilePath, compared without regard to case, or the throw lands in
                    // the catch and the client gets an error response.
                    filepath = mainPath + context.Request.QueryString["savepath"].Replace("/", "\\");
                    if (!Path.GetFullPath(filepath).StartsWith(Path.GetFullPath(mainPath), StringComparison.OrdinalIgnoreCase))
                        throw new UnauthorizedAccessException("savepath");
                }
                mystream = context.Request.InputStream;
                Byte[] data = new Byte[4096];
                int l = 0;


                // Without savepath, filepath stays empty and the path call here throws, which also
                // produces an error response.
                if (!Directory.Exists(Path.GetDirectoryName(filepath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(filepath));
                }
                if (File.Exists(filepath))
                {
                    File.Delete(filepath);
                }

                using (FileStream fs = File.Create(filepath, 4096))
                {
                    // Copies the body in chunks of up to 4096 bytes until Read returns 0.
                    while ((l = mystream.Read(data, 0, data.Length)) > 0)
                    {
                        fs.Write(data, 0, l);
                    }
                    fs.Close();
                }

                context.Response.ContentType = "text/plain";
                context.Response.Write("ok:上传成功");
            }
            catch (System.Exception ex)
            {
                context.Response.ContentType = "text/plain";
                context.Response.Write("error:" + ex.Message);
            }
            finally
            {
                mystream?.Dispose();
            }
        }

        /// <summary>
        /// Returning false makes ASP.NET create a new handler for each request.
        /// </summary>
        public bool IsReusable
        {
            get { return false; }
        }
    }
}

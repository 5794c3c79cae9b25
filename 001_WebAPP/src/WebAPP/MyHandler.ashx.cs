/*
 * HTTP handler that reads the request body into a buffer sized by ContentLength and decodes it
 * with the request's encoding. It then URL-decodes the text and writes it back HTML-encoded,
 * prefixed with "stream:".
 */
using System.Text;
using System.Web;

namespace WebApp
{
    /// <summary>
    /// Summary description for MyHandler
    /// </summary>
    public class MyHandler : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/html";
            var reader = context.Request.InputStream.CanRead;

            var byt = new byte[context.Request.ContentLength];
            context.Request.InputStream.Read(byt, 0, byt.Length);

            // URL-decoding turns form-style escapes such as %20 or + back into characters before
            // the text is HTML-encoded for output.
            var content = HttpUtility.UrlDecode(context.Request.ContentEncoding.GetString(byt));

            var sb = new StringBuilder();
            sb.AppendFormat("stream: {0}<br/>",HttpUtility.HtmlEncode(content));

            context.Response.Write(sb.ToString());
        }

        public bool IsReusable
        {
            get
            {
                // Returning false makes ASP.NET create a new handler instance for every request.
                return false;
            }
        }
    }
}

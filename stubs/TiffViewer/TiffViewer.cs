// Stand-in for the TIFF viewer the fax pages open (TiffViewer.Html, a browser plug-in page): the page in
// the web root shows the pages of a fax as images; this handler (TiffViewer.ashx?file=&page=) turns one
// page of a TIFF under AppSettings["FilePath"] into a PNG and tells the page count in the header X-Pages.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;

namespace TiffViewer
{
    public class TiffPageHandler : IHttpHandler
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            string root = Path.GetFullPath(System.Configuration.ConfigurationManager.AppSettings["FilePath"]);
            string file = Path.GetFullPath(root + (context.Request.QueryString["file"] ?? "").TrimStart('/'));
            if (!file.StartsWith(root) || !File.Exists(file)) { context.Response.StatusCode = 404; return; }
            int page;
            int.TryParse(context.Request.QueryString["page"], out page);
            using (Image img = Image.FromFile(file))
            {
                int count = img.GetFrameCount(FrameDimension.Page);
                img.SelectActiveFrame(FrameDimension.Page, Math.Min(Math.Max(page, 0), count - 1));
                using (Bitmap png = new Bitmap(img))
                using (MemoryStream ms = new MemoryStream())
                {
                    png.Save(ms, ImageFormat.Png);
                    context.Response.ContentType = "image/png";
                    context.Response.AddHeader("X-Pages", count.ToString());
                    ms.WriteTo(context.Response.OutputStream);
                }
            }
        }
    }
}

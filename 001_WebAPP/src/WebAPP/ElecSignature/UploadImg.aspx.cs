/*
 * Handles image uploads when the query string has act=upload. Each posted file with an image
 * extension is saved into the TmpImages folder. The page then calls back into its parent window
 * with the relative path of the last saved file.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Timers;

namespace WebAPP.ElecSignature
{
    public partial class UploadImg : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["act"] != null && Request.QueryString["act"] == "upload")
            {
                //获取所有上传文件的集合对象(HttpFileCollection)
                HttpFileCollection fileCollection = Request.Files;
                string imgFilePath = Server.MapPath("TmpImages");
                
                // Any exception while saving skips the callback, since the catch does nothing.
                try
                {
                    //遍历HttpFileCollection集合
                    String filename = "", fullName = "";
                    for (int i = 0; i < fileCollection.Count; i++)
                    {
                        HttpPostedFile file = fileCollection[i];//获取单个文件
                        // GetFileName keeps only the name part of the client's path, so files land
                        // directly in TmpImages.
                        string name = Path.GetFileName(file.FileName);
                        string ext = Path.GetExtension(name).ToLowerInvariant();
                        if (ext != ".jpg" && ext != ".jpeg" && ext != ".png" && ext != ".gif" && ext != ".bmp")
                            continue;
                        filename = name;
                        fullName = imgFilePath + "\\" + filename;
                        file.SaveAs(fullName);//保存到服务器指定路径
                    }
                    // If no file passed the extension check, filename is empty and the callback
                    // gets the bare folder path.
                    this.ClientScript.RegisterStartupScript(this.GetType(), "returnImgUrl", "parent.ajax_callback('TmpImages/" + HttpUtility.JavaScriptStringEncode(filename) + "')", true);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}

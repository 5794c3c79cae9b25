/*
 * Runs a method named in the request and sends its string result to the browser as a download
 * named export.xls. Page_Load first sets the charset and attachment header, then copies the
 * request collections into a RequestParams, then calls PageInvokeMethod.InvokeMethod with the
 * Class and Method request values.
 */
using System;
using System.Text;
using Supervision.Common.Web;
using System.Web.UI;

namespace WebApp
{
    public class LoadExportExcel : System.Web.UI.Page
    {
        string filename = "export.xls";

        /// <summary>
        /// 调用请求中指定类的方法，将返回结果以Excel附件形式输出到客户端。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Write("<meta http-equiv=\"Content-Type\" content=\"text/html;charset=" + "GB2312" + "\">");

            // Encoding.Default encodes the body with the server's system code page.
            Response.ContentEncoding = Encoding.Default;

            Response.AppendHeader("Content-Disposition", "attachment;filename=" + filename);

            RequestParams param = new RequestParams();
            param.RequestForm = Request.Form; param.QueryString = Request.QueryString; param.ServerVariables = Request.ServerVariables; param.Cookies = Request.Cookies; param.Files = Request.Files;
            if (!string.IsNullOrEmpty(Request.Params["Class"]) && !string.IsNullOrEmpty(Request.Params["Method"]))
            {
                // The as cast gives null for a non-string result, and then nothing is written;
                // with Class or Method missing, only the meta tag and header go out.
                string returnStuff = PageInvokeMethod.InvokeMethod(Request.Params["Class"].ToString(), Request.Params["Method"].ToString(), param) as string;
                Response.Write(returnStuff);
                Response.End();
            }
        }
    }
}

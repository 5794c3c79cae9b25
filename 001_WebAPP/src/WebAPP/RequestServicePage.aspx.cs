/*
 * Page_Load copies the form, query string, server variables, cookies and files into a
 * RequestParams. When both Class and Method are non-empty, it passes their names and that object
 * to PageInvokeMethod.InvokeMethod and writes the result. A non-string result becomes null through
 * the as cast, and nothing is written.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Supervision.Biz;
using Supervision.Common.Web;

namespace WebApp
{
    public partial class RequestServicePage : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            RequestParams RP = new RequestParams();
            RP.RequestForm = Request.Form;
            RP.QueryString = Request.QueryString;
            RP.ServerVariables = Request.ServerVariables;
            RP.Cookies = Request.Cookies;
            RP.Files = Request.Files;

            if (!string.IsNullOrEmpty(Request.Params["Class"]) && !string.IsNullOrEmpty(Request.Params["Method"]))
            {
                string sReturnValue = PageInvokeMethod.InvokeMethod(Request.Params["Class"].ToString(), Request.Params["Method"].ToString(), RP) as string;
                Response.Write(sReturnValue);
            }
        }
    }
}

/*
 * Test page for the interface site. One button redirects to ClientChargeApply.aspx with a session
 * id, a session key and a client key derived from both plus the configured "key" setting. Another
 * button writes an "Info" cookie holding a user id and a value encoded by
 * InterfaceWeb_Globals.SetKey. Every page load reads that cookie back, decodes it, splits it and
 * shows the parts in labels.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Renravex.Comm.InterfaceValidate;
using System;
namespace InterfaceWeb
{
    public partial class Test : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            ReadCookie();
        }

        protected void btnTest_Click(object sender, EventArgs e)
        {
            string sessionid = "YOUR_SESSION_ID";
            string sessionkey = "YOUR_SESSION_KEY";

            string key = System.Configuration.ConfigurationManager.AppSettings["key"];
            // The client key comes from Validate.SetKey over the session id, session key and
            // appSettings "key".
            string clientkey = Renravex.Comm.InterfaceValidate.Validate.SetKey(sessionid, sessionkey, key);


            Response.Redirect("ClientChargeApply.aspx?sessionid=" + sessionid + "&sessionkey=" + sessionkey + "&clientkey=" + clientkey);
        }

        protected void btnCookie_Click(object sender, EventArgs e)
        {
            WriteCookie("testuser");
        }
        /// <summary>
        /// 写Cookies
        /// </summary>
        /// <param name="info"></param>
        private void WriteCookie(string info)
        {
            //读出本机客户端的浏览器是否支持cookies,如果支持就使用cookies  
            if (Request.Browser.Cookies)
            {
                //创建HttpCookie对象 在Cookies中新建Info节点  
                HttpCookie hkCookie = new HttpCookie("Info");
                //添加用户的登陆名 Info节点下新建UID节点  
                hkCookie["UID"] = info;

                string Keyinfo = "$^_renravex_^$";

                // The format puts Keyinfo between seven values, giving "1k", Keyinfo, "2k" and so
                // on up to "6k"; that is six values and five separators, with the first argument
                // used only as the separator.
                string Source = "{1}{0}{2}{0}{3}{0}{4}{0}{5}{0}{6}";//利用占位符

                //占位符中的值;
                string Des = string.Format(Source, Keyinfo, "1k", "2k", "3k", "4k", "5k", "6k");

                //调用加密程序 生成动态密码;                 
                hkCookie["K"] = InterfaceWeb_Globals.SetKey(Des);
                //响应Cookies的请求  
                hkCookie.Path = "/";
                // The cookie lives for seven days from now and is sent for every path on the site.
                hkCookie.Expires = DateTime.Now.AddDays(7);
                Response.Cookies.Add(hkCookie);
            }
        }
        /// <summary>
        /// 读取Cookies
        /// </summary>
        private void ReadCookie()
        {
            //读出本机客户端的浏览器是否支持cookies,如果支持就使用cookies  
            if (HttpContext.Current.Request.Browser.Cookies)
            {
                //如果当前上下文的浏览器支持Cookies并且Info节点存在  
                if (HttpContext.Current.Request.Cookies["Info"] != null)
                {
                    HttpCookie cookie = HttpContext.Current.Request.Cookies["Info"];
                    // An empty K or UID value stops the read, leaving the labels unchanged.
                    if (cookie["K"].Equals("") || cookie["UID"].Equals(""))
                        return;

                    string Des = InterfaceWeb_Globals.GetKey(cookie["K"]);

                    //这就是原始串
                    string s = Des;

                    //原始串的分隔符 
                    string[] temp = s.Split(new string[] { "$^_renravex_^$" }, StringSplitOptions.None);

                    // Splitting the decoded string from WriteCookie gives exactly six parts; any
                    // other count is rejected.
                    if (temp.GetLength(0) != 6)
                        return;

                    lblUid.Text = cookie["UID"].ToString();
                    // temp[1] is the second value, "2k" as written by WriteCookie.
                    lblPwd.Text = temp[1].ToString();

                }
            }

        }
    }
}

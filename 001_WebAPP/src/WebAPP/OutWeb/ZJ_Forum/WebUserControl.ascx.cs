/*
 * User control that sets a forum heading from a page type and, when a user query parameter is
 * present, shows login or welcome links. The page type comes from the pagetype query string, then
 * the PageType cookie, then defaults to bath, and it selects the text in Label2. For a user
 * request, the control requires the supervision_UserName cookie, stores its decoded value in
 * session and points the link buttons at message, control-panel and search pages.
 */
using System;
using System.Data.OracleClient;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebApp.OutWeb.ZJ_Forum
{
    public partial class WebUserControl : System.Web.UI.UserControl
    {
        #region 参数
        private string pagetype = "";
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected System.Web.UI.WebControls.LinkButton LinkButton2;
        protected System.Web.UI.WebControls.LinkButton LinkButton3;
        private OracleConnection conn;
        private string str;
        #endregion

        #region 页面加载事件
        protected void Page_Load(object sender, EventArgs e)
        {
            if (HttpContext.Current.Request.QueryString["pagetype"] != null)
            {
                pagetype = HttpContext.Current.Request.QueryString["pagetype"];
            }
            else
            {
                // The query string wins over the cookie; with neither, bath is used.
                if (HttpContext.Current.Request.Cookies["PageType"] == null)
                {
                    pagetype = "bath";
                }
                else
                {
                    pagetype = HttpContext.Current.Request.Cookies["PageType"].Value;
                }
            }
            // An unknown page type leaves Label2 unchanged.
            switch (pagetype)
            {
                case "bath":
                    Label2.Text = "办案体会";
                    break;
                case "agfx":
                    Label2.Text = "案管分析";
                    break;
                case "ajzj":
                    Label2.Text = "案件总结";
                    break;
                case "ajpx":
                    Label2.Text = "案件剖析";
                    break;
                case "chsl":
                    Label2.Text = "忏悔实录";
                    break;
                case "jsjy":
                    Label2.Text = "警示教育";
                    break;
            }


            // Without a user query parameter, only the heading is set.
            if (HttpContext.Current.Request.QueryString["user"] == null) { }
            else
            {
                //检查是否已经登陆，如果没有跳出页面
                if (HttpContext.Current.Request.Cookies["supervision_UserName"] == null)
                {
                    // Redirect ends the response by aborting the thread, so the cookie read below
                    // runs only when the cookie exists.
                    Response.Redirect("msg.aspx?type=10");
                }

                conn = new OracleConnection(ConfigurationManager.ConnectionStrings["SupervisionLocal"].ConnectionString);
                conn.Open();

                // The cookie value is URL-decoded before it is stored and shown.
                string user11 = HttpUtility.UrlDecode(HttpContext.Current.Request.Cookies["supervision_UserName"].Value.ToString());

                // Because the name is stored just before the check, the welcome branch runs
                // whenever a name was read.
                Session.Add("user_name", user11);
                if (Session["user_name"] == null)
                {
                    Label1.Text = "";
                    LinkButton3.Text = "登陆";
                    LinkButton3.PostBackUrl = "login.aspx";
                }
                else
                {
                    Label1.Text = "欢迎您:";
                    Label3.Text = Session["user_name"].ToString();
                    LinkButton3.Text = "搜索";
                    LinkButton1.PostBackUrl = "msg.aspx?user=" + Session["user_name"] + "&type=3";
                    LinkButton2.PostBackUrl = "my_control.aspx?type=1";
                    // The search link carries the resolved page type forward.
                    LinkButton3.PostBackUrl = "look_leave.aspx?pagetype=" + pagetype;
                }
                conn.Close();
                conn.Dispose();
            }
        }
        #endregion
    }
}

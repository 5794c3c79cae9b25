/*
 * Shows the current date and time in Label1 when the control loads, and writes an alert script
 * into the response if setting the label throws.
 */
#region Using directives
using System;
using System.Drawing.Imaging;
using System.Web;
using System.Web.UI;
using System.Data.OleDb;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
#endregion

namespace WebApp.OutWeb.ZJ_Forum
{
    public class WebUserControl2 : System.Web.UI.UserControl
    {
        protected Label Label1;
        protected Label Label2;

        protected void Page_Load(object sender, EventArgs e)
        {
        
            try
            {
                // H is a 24-hour hour without a leading zero, so five minutes and three seconds
                // past nine reads 9:05:03 after the yyyy-MM-dd date.
                Label1.Text = "当前时间是：" + DateTime.Now.ToString("yyyy-MM-dd") + " " + DateTime.Now.ToString("H:mm:ss");
            }
            catch
            {
            Response.Write("<script>alert('链接数据库失败!')</script>");
            }
          
        }
    }
}

/*
 * Page that writes a formatted string on first load only. On every load it then passes a fixed
 * string to helper B and writes that string to the response.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WebApp
{
    public partial class JsonTest : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            { 
                
                Response.Write(string.Format("{0:}<br/>","asd"));
            }

            string str = "assadw33saasq";
            this.B(str);

            Response.Write(str);

        }

        private void B(string str)
        {
            str.Replace("a","A");
        }

    }
}

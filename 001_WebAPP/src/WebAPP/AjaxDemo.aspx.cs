/*
 * Page that binds two AjaxRepeater controls to empty lists on first load only. On callback
 * requests it routes both the repeater's and the button's callbacks to one shared handler.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Threading;

namespace WebApp
{
    public partial class AjaxDemo : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                ajaxRepeater.DataSource = new List<string>();
                ajaxRepeater.DataBind();

                AjaxRepeater1.DataSource = new List<string>();
                AjaxRepeater1.DataBind();
            }

            // Handlers are attached anew on each request and only for callbacks, so ordinary loads
            // and postbacks register none.
            if (IsCallback)
            {
                ajaxRepeater.CallbackEvent += new Web.AjaxControl.Callback(ajaxRepeater_DoCallback);
                btnAjax.CallbackEvent += new Web.AjaxControl.Callback(ajaxRepeater_DoCallback);
            }
        }

        private string ajaxRepeater_DoCallback(string arg)
        {
            // Holds the callback for 2000 ms, then returns the argument unchanged.
            System.Threading.Thread.Sleep(2000);
            return arg;
        }
    }
}

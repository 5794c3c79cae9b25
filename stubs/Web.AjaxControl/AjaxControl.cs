// Stand-in for the Web.AjaxControl control library (AjaxRepeater, AjaxButton, the Callback delegate) that
// AjaxDemo.aspx uses. Both controls are targets of ASP.NET's client callbacks (ICallbackEventHandler): the page
// sends an argument, the control raises CallbackEvent with it and the handler's answer is shown in the page.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Web.AjaxControl
{
    public delegate string Callback(string arg);

    static class ClientCallback
    {
        // Script that sends the value of the script expression argument to control and puts the answer into the element target.
        internal static string Reference(Control control, string argument, string target) =>
            control.Page.ClientScript.GetCallbackEventReference(control, argument, "function (r, id) { document.getElementById(id).innerHTML = r; }", "'" + target + "'", true);
    }

    /// <summary>A Repeater whose items sit in a div; the div's client function callback(arg) raises CallbackEvent
    /// and puts the answer in place of the items.</summary>
    public class AjaxRepeater : Repeater, ICallbackEventHandler
    {
        private string argument;
        public event Callback CallbackEvent;
        public void RaiseCallbackEvent(string eventArgument) => argument = eventArgument;
        public string GetCallbackResult() => CallbackEvent == null ? "" : CallbackEvent(argument);

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.ClientScript.RegisterStartupScript(GetType(), ClientID, "document.getElementById('" + ClientID + "').callback = function (arg) { "
                + ClientCallback.Reference(this, "arg", ClientID) + "; };", true);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div id=\"" + ClientID + "\">");
            base.Render(writer);
            writer.Write("</div>");
        }
    }

    /// <summary>A button whose click raises CallbackEvent with the value of the input ArgumentControl (an id) and
    /// shows the answer in the element ResultControl, without a postback.</summary>
    public class AjaxButton : Button, ICallbackEventHandler
    {
        private string argument;
        public event Callback CallbackEvent;
        public string ArgumentControl { get; set; }
        public string ResultControl { get; set; }
        public void RaiseCallbackEvent(string eventArgument) => argument = eventArgument;
        public string GetCallbackResult() => CallbackEvent == null ? "" : CallbackEvent(argument);

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            OnClientClick = ClientCallback.Reference(this, "document.getElementById('" + ArgumentControl + "').value", ResultControl) + "; return false;";
        }
    }
}

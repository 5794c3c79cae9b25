/*
 * Creates an authentication session for the user sequence number typed into TextBox1, using two
 * fresh GUIDs as session ID and key, then redirects to NewCommonLogin.aspx with both in the query
 * string.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Renravex.Authentication.Web;
using Renravex.User;

public class Test : System.Web.UI.Page
{
    protected HtmlForm form1;
    protected TextBox TextBox1;
    protected Button Button1;
  
    protected void Page_Load(object sender, EventArgs e)
    {
       
    }
   
    protected void Button1_Click(object sender, EventArgs e)
    {
        string sessionID = "";
        string sessionKey = "";
        
        sessionID = Guid.NewGuid().ToString(); 
        sessionKey = Guid.NewGuid().ToString();
        UserBaseEntity ube = new UserBaseEntity();
        // int.Parse throws on blank or non-numeric input, and it does so before any session is
        // created.
        ube.UserSeqNo = int.Parse(TextBox1.Text.ToString());
        
        UserAuthentication.CreateSession(ube, sessionID, sessionKey, 5, "", "");


        // The same two GUIDs given to CreateSession are passed on in the redirect URL.
        Response.Redirect("NewCommonLogin.aspx?SessionID=" + sessionID + "&SessionKey=" + sessionKey);
       
    }
}

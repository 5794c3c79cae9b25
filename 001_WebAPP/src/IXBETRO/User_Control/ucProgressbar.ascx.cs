/*
 * Code-behind for a user control whose page load does nothing.
 */
using System;

namespace IXBETRO.User_Control
{
    public partial class ucProgressbar : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e) { }
    }
}

/*
 * Empty page whose load handler does nothing, so only its markup renders.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WebAPP.ElecSignature {
    public partial class TmpTest : System.Web.UI.Page {
        protected void Page_Load(object sender, EventArgs e) {

        }
    }
}
